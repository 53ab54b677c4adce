namespace Evrefen.IDeviceLib.Data.ITunes.DB
{
    /// <summary>
    /// Some values combine others. VideoPodcast 6 is Video 2 | Podcast 4, and TVAndMusic 96 is 32 |
    /// 64.
    /// </summary>
    public enum MediaType : int
    {
        /// <summary>
        /// Used in "iPhoto.videos" database
        /// </summary>
        AudioAndVideo = 0,

        /// <summary>
        /// Used in "itunescdb"
        /// </summary>
        Audio = 1,

        Video = 2,

        Podcast = 4,

        VideoPodcast = 6,

        Audiobook = 8,

        MusicVideo = 32,

        TVShow = 64,

        TVAndMusic = 96,

        Ringtone = 0x4000
    }
}
