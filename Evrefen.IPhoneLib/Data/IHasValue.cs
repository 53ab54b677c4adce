using System.Linq;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Interface that has all the fields with "has_value" from the Info.plist field of the media table.
    /// </summary>
    internal interface IHasValue
    {
        /// <summary>
        /// has_value_song
        /// </summary>
        bool HasSong { get; set; }

        /// <summary>
        /// has_value_audibleaudiobook
        /// </summary>
        bool HasAudioBook { get; set; }

        /// <summary>
        /// has_value_musicvideo
        /// </summary>
        bool HasMusicVideo { get; set; }

        /// <summary>
        /// has_value_movies
        /// </summary>
        bool HasMovie { get; set; }

        /// <summary>
        /// has_value_tvsows
        /// </summary>
        bool HasTVShow { get; set; }

        /// <summary>
        /// has_value_ringtones
        /// </summary>
        bool HasRingtone { get; set; }

        /// <summary>
        /// has_value_voicememos
        /// </summary>
        bool HasVoiceMemo { get; set; }

        /// <summary>
        /// has_value_rentals
        /// </summary>
        bool HasRental { get; set; }

        /// <summary>
        /// has_value_podcast
        /// </summary>
        bool HasPodCast { get; set; }

        /// <summary>
        /// has_value_audibleaudiobook
        /// </summary>
        bool HasAudibleAudioBook { get; set; }

        /// <summary>
        /// has_value_compilation
        /// </summary>
        bool HasCompilation { get; set; }
    }
}
