// Stand-in for the tag readers of ID3Lib (ID3v1Info, ID3v2Info, QTReader): each reads one kind of
// tag of a media file through TagLibSharp; the values are plain settable properties.
using System;
using System.IO;

namespace ID3Lib
{
    public abstract class TagReader : ID3Base, IID3, IDisposable
    {
        private readonly TagLib.TagTypes _type;

        protected TagReader(string filePath, bool load, TagLib.TagTypes type)
        {
            FilePath = filePath;
            _type = type;
            if (load)
                LoadData();
        }

        public string FilePath { get; private set; }
        public bool HaveTag { get; set; }
        public string Title { get; set; }
        public string Artist { get; set; }
        public string AlbumArtist { get; set; }
        public string Album { get; set; }
        public string Genre { get; set; }
        public string Comment { get; set; }
        public Byte? TrackNumber { get; set; }
        public int? Year { get; set; }
        public TimeSpan? TotalTime_Milliseconds { get; set; }

        public string YearAsString
        {
            get { return Year.HasValue ? Year.Value.ToString() : string.Empty; }
            set { int year; Year = int.TryParse(value, out year) ? year : (int?)null; }
        }

        /// <summary>
        /// Reads the tag; a file without this kind of tag (or of an unknown format) leaves HaveTag false.
        /// </summary>
        public void LoadData()
        {
            HaveTag = false;
            if (string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath))
                return;
            try
            {
                using (var file = TagLib.File.Create(FilePath))
                {
                    if (file.Properties != null && file.Properties.Duration > TimeSpan.Zero)
                        TotalTime_Milliseconds = file.Properties.Duration;
                    ReadMPEGHeader(file);
                    var tag = file.GetTag(_type, false);
                    if (tag == null || tag.IsEmpty)
                        return;
                    HaveTag = true;
                    Title = tag.Title;
                    Artist = tag.FirstPerformer;
                    AlbumArtist = tag.FirstAlbumArtist;
                    Album = tag.Album;
                    Genre = tag.FirstGenre;
                    Comment = tag.Comment;
                    TrackNumber = tag.Track > 0 && tag.Track <= Byte.MaxValue ? (Byte?)tag.Track : null;
                    Year = tag.Year > 0 ? (int?)tag.Year : null;
                }
            }
            catch (TagLib.UnsupportedFormatException)
            {
            }
            catch (TagLib.CorruptFileException)
            {
            }
        }

        public void Dispose()
        {
        }
    }

    public class ID3v1Info : TagReader
    {
        public ID3v1Info(string filePath, bool load) : base(filePath, load, TagLib.TagTypes.Id3v1) { }
    }

    public class ID3v2Info : TagReader
    {
        public ID3v2Info(string filePath, bool load) : base(filePath, load, TagLib.TagTypes.Id3v2) { }
    }
}

namespace ID3Lib.ID3.Quicktime
{
    /// <summary>Reads the tag of QuickTime/MPEG-4 files (m4a, m4r, mp4).</summary>
    public class QTReader : TagReader
    {
        public QTReader(object owner, string filePath, bool load) : base(filePath, load, TagLib.TagTypes.Apple) { }
    }
}
