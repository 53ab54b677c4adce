using System;
using System.Collections.Generic;

namespace Evrefen.Media
{
    /// <summary>
    /// The ID3 data and stream properties of an audio file.
    /// </summary>
    public sealed class AudioTrack
    {
        /// <summary>
        /// The file this track's data belongs to.
        /// </summary>
        public string FilePath { get; set; }
        public string Title { get; set; }
        public string Artist { get; set; }
        public string Album { get; set; }
        public string AlbumArtist { get; set; }
        public string Genre { get; set; }
        public string Comment { get; set; }
        public string Composer { get; set; }
        public string Conductor { get; set; }
        public string Copyright { get; set; }
        public string Description { get; set; }
        public string OriginalAlbum { get; set; }
        public string OriginalArtist { get; set; }
        public string Publisher { get; set; }
        /// <summary>
        /// Nullable dates and numbers keep "no value" distinct from zero or DateTime.MinValue.
        /// </summary>
        public DateTime? Date { get; set; }
        public DateTime? PublishingDate { get; set; }
        public int? Year { get; set; }
        public int? TrackNumber { get; set; }
        public int? TrackTotal { get; set; }
        public int? DiscNumber { get; set; }
        public int? DiscTotal { get; set; }
        public float? Popularity { get; set; }
        /// <summary>
        /// Bitrate through Duration describe the audio stream rather than the tag.
        /// </summary>
        public int Bitrate { get; set; }
        public double SampleRate { get; set; }
        public bool IsVBR { get; set; }
        public int CodecFamily { get; set; }
        public TimeSpan Duration { get; set; }
        /// <summary>
        /// Tag fields that have no property above, keyed by field name. Can be null.
        /// </summary>
        public IDictionary<string, string> AdditionalFields { get; set; }
    }
}
