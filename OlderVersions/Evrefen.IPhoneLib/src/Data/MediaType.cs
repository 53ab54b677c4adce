/*
 * Int codes for media kinds; apart from Other at zero, every value is a distinct power of two.
 */
namespace Evrefen.IPhoneLib.Data
{
    public enum MediaType : int
    {
        Other = 0,
        Song = 1,
        Movie = 2,
        PodCast = 4,
        AudioBook = 8,
        MusicVideo = 32,
        TVShow = 64,
        Ringtone = 16384,
        Rental = 32768,
        VoiceMemo = 1048576
    }
}
