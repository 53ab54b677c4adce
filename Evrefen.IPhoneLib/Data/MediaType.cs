namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Konstante as Integer or the <see cref="T:MediaData.MediaType" /> field in the data library of Apple ITunes.
    /// </summary>
    public enum MediaType
    {
        /// <summary>
        /// Each named value is a single bit, and Other is 0. Without [Flags], a combined value
        /// prints as its number.
        /// </summary>
        Other = 0,
        Song = 0x0001,
        Movie = 0x0002,
        PodCast = 0x0004,
        AudioBook = 0x0008,
        MusicVideo = 0x0020,
        TVShow = 0x0040,
        MPEG4_Video = 0x0800,
        Ringtone = 0x4000,
        Rental = 0x8000,
        VoiceMemo = 0x100000,
        None = Other,
        Audio = Song,
        // The video list asks for Music beside Movie and TVShow: the media library's music videos.
        Music = MusicVideo,
        Libary = Song,
        Video = Movie,
        Podcast = PodCast,
        PodcastMemo = PodCast,
        PopvoiceMemo = VoiceMemo,
        ITunesMemo = VoiceMemo,
        MediaTypeMovie = Movie,
        MediaTypeMusicVideo = MusicVideo,
        MediaTypeTVShow = TVShow,
        MediaTypeVideoPodcast = PodCast | Movie,
    }
}
