/*
 * Contract for objects that report which media kinds they contain, with one settable flag per
 * kind, such as songs, movies, ringtones, podcasts or compilations.
 */
namespace Evrefen.IPhoneLib.Data
{
    public interface IHasValue
    {
        bool HasSong { get; set; }
        bool HasAudioBook { get; set; }
        bool HasMusicVideo { get; set; }
        bool HasMovie { get; set; }
        bool HasTVShow { get; set; }
        bool HasRingtone { get; set; }
        bool HasVoiceMemo { get; set; }
        bool HasRental { get; set; }
        bool HasPodCast { get; set; }
        bool HasAudibleAudioBook { get; set; }
        bool HasCompilation { get; set; }
    }
}
