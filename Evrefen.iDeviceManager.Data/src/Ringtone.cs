using System;
using System.Linq;

namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// Holds the file reference plus tag metadata for one ringtone. Duration is null when the
    /// length is not known, and the tag strings may be null when a field is absent.
    /// </summary>
    public sealed class Ringtone
    {
        /// <summary>
        /// Gets or sets the ringtone ID.
        /// </summary>
        public string Id{ get; set; }

        /// <summary>
        /// Gets or sets the ringtone file info.
        /// </summary>
        public FileInfo FileInfo{ get; set; }

        /// <summary>
        /// Gets or sets the title from the file.
        /// </summary>
        public string Title{ get; set; }

        /// <summary>
        /// Gets or sets the artist from the file.
        /// </summary>
        public string Artist{ get; set; }

        /// <summary>
        /// Gets or sets the album artist from the file.
        /// </summary>
        public string AlbumArtist{ get; set; }

        /// <summary>
        /// Gets or sets the album from the file.
        /// </summary>
        public string Album{ get; set; }

        /// <summary>
        /// Gets or sets the genre from the file.
        /// </summary>
        public string Genre{ get; set; }

        /// <summary>
        /// Gets or sets the duration of the audio from the file.
        /// </summary>
        public TimeSpan? Duration{ get; set; }
    }
}
