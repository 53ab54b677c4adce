// Stand-in for ATL.Track (z440.atl.core is not served): reads and saves the tag fields of an audio file through TagLibSharp.
using System;
using System.Collections.Generic;

namespace ATL
{
    public class Track
    {
        private readonly string _path;

        public Track(string path)
        {
            _path = path;
            using (var file = TagLib.File.Create(path))
            {
                var tag = file.Tag;
                var properties = file.Properties;
                Title = tag.Title;
                Artist = tag.FirstPerformer;
                Album = tag.Album;
                AlbumArtist = tag.FirstAlbumArtist;
                Genre = tag.FirstGenre;
                Comment = tag.Comment;
                Composer = tag.FirstComposer;
                Conductor = tag.Conductor;
                Copyright = tag.Copyright;
                Description = tag.Description;
                Publisher = tag.Publisher;
                Year = tag.Year == 0 ? (int?)null : (int)tag.Year;
                TrackNumber = tag.Track == 0 ? (int?)null : (int)tag.Track;
                TrackTotal = tag.TrackCount == 0 ? (int?)null : (int)tag.TrackCount;
                DiscNumber = tag.Disc == 0 ? (int?)null : (int)tag.Disc;
                DiscTotal = tag.DiscCount == 0 ? (int?)null : (int)tag.DiscCount;
                if (properties != null)
                {
                    DurationMs = properties.Duration.TotalMilliseconds;
                    Bitrate = properties.AudioBitrate;
                    SampleRate = properties.AudioSampleRate;
                }
            }
        }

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
        /// <summary>
        /// OriginalAlbum, OriginalArtist, Date, PublishingDate, Popularity and AdditionalFields are
        /// neither read nor saved in this stub; ATL fills them from the file.
        /// </summary>
        public string OriginalAlbum { get; set; }
        public string OriginalArtist { get; set; }
        public string Publisher { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? PublishingDate { get; set; }
        public int? Year { get; set; }
        public int? TrackNumber { get; set; }
        public int? TrackTotal { get; set; }
        public int? DiscNumber { get; set; }
        public int? DiscTotal { get; set; }
        public float? Popularity { get; set; }
        public int Bitrate { get; private set; }
        public double SampleRate { get; private set; }
        /// <summary>
        /// IsVBR and CodecFamily always stay false and 0 here, unlike ATL, which sets them from the
        /// audio data.
        /// </summary>
        public bool IsVBR { get; private set; }
        public int CodecFamily { get; private set; }
        public double DurationMs { get; private set; }
        public IDictionary<string, string> AdditionalFields { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Writes the tag fields back into the file.
        /// </summary>
        public bool Save()
        {
            using (var file = TagLib.File.Create(_path))
            {
                var tag = file.Tag;
                tag.Title = Title;
                tag.Performers = Artist == null ? new string[0] : new[] { Artist };
                tag.Album = Album;
                tag.AlbumArtists = AlbumArtist == null ? new string[0] : new[] { AlbumArtist };
                tag.Genres = Genre == null ? new string[0] : new[] { Genre };
                tag.Comment = Comment;
                tag.Composers = Composer == null ? new string[0] : new[] { Composer };
                tag.Conductor = Conductor;
                tag.Copyright = Copyright;
                tag.Description = Description;
                tag.Publisher = Publisher;
                tag.Year = (uint)(Year ?? 0);
                tag.Track = (uint)(TrackNumber ?? 0);
                tag.TrackCount = (uint)(TrackTotal ?? 0);
                tag.Disc = (uint)(DiscNumber ?? 0);
                tag.DiscCount = (uint)(DiscTotal ?? 0);
                file.Save();
            }
            return true;
        }
    }
}
