// Stand-in for ID3Lib.ID3Info's writing members: takes over edited tag values and saves a time
// range of the audio with the tags to a new file (over TagLibSharp).
using System;
using System.IO;

namespace ID3Lib
{
    public partial class ID3Info
    {
        /// <summary>Copies the tag values of the source into both ID3 tags of this file.</summary>
        public void UpdateID3Data(IID3 source)
        {
            foreach (IID3 tag in new IID3[] { ID3v1Info, ID3v2Info })
            {
                tag.Title = source.Title;
                tag.Artist = source.Artist;
                tag.AlbumArtist = source.AlbumArtist;
                tag.Album = source.Album;
                tag.Genre = source.Genre;
                tag.Comment = source.Comment;
                tag.TrackNumber = source.TrackNumber;
                tag.Year = source.Year;
            }
        }

        /// <summary>
        /// Writes the audio between start and end (cut in proportion to the playing time) to a new
        /// file and tags it with the ID3v2 (version 3 or 4) values of this info.
        /// </summary>
        public void SaveAs(int id3Version, string filePath, TimeSpan start, TimeSpan end)
        {
            long audioStart, audioEnd;
            TimeSpan duration;
            using (var file = TagLib.File.Create(FilePath))
            {
                audioStart = file.InvariantStartPosition;
                audioEnd = file.InvariantEndPosition;
                duration = file.Properties.Duration;
            }
            var source = File.ReadAllBytes(FilePath);
            long length = audioEnd - audioStart;
            long from = audioStart, to = audioEnd;
            if (duration > TimeSpan.Zero)
            {
                from = audioStart + (long)(length * Math.Max(0, start.TotalMilliseconds) / duration.TotalMilliseconds);
                to = audioStart + (long)(length * Math.Min(duration.TotalMilliseconds, end.TotalMilliseconds) / duration.TotalMilliseconds);
            }
            using (var output = File.Create(filePath))
                output.Write(source, (int)from, (int)Math.Max(0, to - from));

            using (var file = TagLib.File.Create(filePath, "audio/mpeg", TagLib.ReadStyle.None))
            {
                TagLib.Id3v2.Tag.DefaultVersion = (byte)id3Version;
                TagLib.Id3v2.Tag.ForceDefaultVersion = true;
                var tag = file.GetTag(TagLib.TagTypes.Id3v2, true);
                tag.Title = ID3v2Info.Title;
                tag.Performers = ID3v2Info.Artist == null ? new string[0] : new[] { ID3v2Info.Artist };
                tag.AlbumArtists = ID3v2Info.AlbumArtist == null ? new string[0] : new[] { ID3v2Info.AlbumArtist };
                tag.Album = ID3v2Info.Album;
                tag.Genres = ID3v2Info.Genre == null ? new string[0] : new[] { ID3v2Info.Genre };
                tag.Comment = ID3v2Info.Comment;
                tag.Track = ID3v2Info.TrackNumber ?? 0;
                tag.Year = (uint)(ID3v2Info.Year ?? 0);
                file.Save();
            }
        }
    }
}
