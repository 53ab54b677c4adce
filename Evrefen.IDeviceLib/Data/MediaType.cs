/*
 * Int-backed media kinds: Other is 0 and every other value is a single distinct bit, up to
 * 0x100000.
 */
namespace Evrefen.IDeviceLib.Data
{
    public enum MediaType : int
    {
        
        Other = 0,

        Song = 1,

        Movie = 2,

        PodCast = 4,

        AudioBook = 8,

        MusicVideo = 0x20,

        TVShow = 0x40,

        MP4_Video = 0x400,

        MPEG4_Video = 0x800,

        Ringtone = 0x4000,

        Rental = 0x8000,

        VoiceMemo = 0x100000
    }
}
