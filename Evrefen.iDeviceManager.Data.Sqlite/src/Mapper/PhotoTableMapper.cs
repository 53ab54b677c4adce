/*
 * Converts photo records between the SQLite row type PhotoTable and the runtime PhotoFileInfo, in
 * both directions, one object at a time or for a whole sequence. Most fields are copied directly.
 * The length is converted between signed and unsigned, and enums are cast to and from their
 * numeric columns. The album list is stored as one comma-joined string, and the thumbnail as a
 * single path string that is split back into a name and a folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrefen.iDeviceManager.Data.Sqlite.Tables;

namespace Evrefen.iDeviceManager.Data.Sqlite.Mapper
{
    /// <summary>
    ///     Mapper that maps between database representation <see cref="PhotoTable" /> and runtime representation
    ///     <see cref="PhotoFileInfo" />
    /// </summary>
    internal sealed class PhotoTableMapper
    {
        internal PhotoFileInfo Map(PhotoTable source)
        {
            if (source == null)
            {
                return null;
            }

            var p = new PhotoFileInfo
            {
                Id = source.Id,
                Name = source.Name,
                Length = Convert.ToUInt64(source.Length),
                Path = source.MobileDevicePath,
                CreateDate = source.CreateDate,
                ModifiedDate = source.ModifiedDate,
                Width = source.Width,
                Height = source.Height,
                Orientation = (Orientation) source.Orientation,
                Longitude = source.Longitude,
                Latitude = source.Latitude,
                Duration = source.Duration,
                MediaFormat = (MediaFormat) source.MediaFormat,
                CopiedDate = source.CopiedDate,
                IsLivePhoto = source.IsLivePhoto,
                HasRawImage = source.HasRawImage,
                ImportedBy = source.ImportedBy,
                RawFilePath = source.RawFilePath,
                Thumbnail = UnFlattenThumbnailFilePath(source.ThumbnailFilePath),
                MarkedAsDeleted = source.MarkedAsDeleted
            };
            // Albums are added one at a time to p.InAlbums rather than assigned; a null column
            // produces no albums.
            UnFlattenAlbums(source.InAlbums).ForEach(p.InAlbums.Add);

            return p;
        }

        internal PhotoTable Map(PhotoFileInfo source)
        {
            if (source == null)
            {
                return null;
            }

            return new PhotoTable
            {
                Id = source.Id,
                Name = source.Name,
                Length = Convert.ToInt64(source.Length),
                MobileDevicePath = source.Path,
                CreateDate = source.CreateDate,
                ModifiedDate = source.ModifiedDate,
                Width = source.Width,
                Height = source.Height,
                Orientation = (int) source.Orientation,
                Longitude = source.Longitude,
                Latitude = source.Latitude,
                InAlbums = FlattenAlbums(source.InAlbums),
                Duration = source.Duration,
                MediaFormat = (long) source.MediaFormat,
                CopiedDate = source.CopiedDate,
                IsLivePhoto = source.IsLivePhoto,
                HasRawImage = source.HasRawImage,
                ImportedBy = source.ImportedBy,
                RawFilePath = source.RawFilePath,
                ThumbnailFilePath = FlattenThumbnailFilePath(source.Thumbnail),
                MarkedAsDeleted = source.MarkedAsDeleted
            };
        }

        internal List<PhotoFileInfo> Map(IEnumerable<PhotoTable> source)
        {
            var result = new List<PhotoFileInfo>();
            // A null sequence gives an empty list, and null elements are skipped, so the result
            // can be shorter than the input.
            if (source == null)
            {
                return result;
            }

            foreach (var p in source)
            {
                var photo = Map(p);
                if (photo != null)
                {
                    result.Add(photo);
                }
            }

            return result;
        }

        internal List<PhotoTable> Map(IEnumerable<PhotoFileInfo> source)
        {
            var result = new List<PhotoTable>();
            if (source == null)
            {
                return result;
            }

            foreach (var file in source)
            {
                var mapped = Map(file);
                if (mapped != null)
                {
                    result.Add(mapped);
                }
            }

            return result;
        }

        // [Restriction] need to use ',' to separate list of albums
        private string FlattenAlbums(IEnumerable<string> albums)
        {
            if (albums == null)
            {
                return null;
            }

            return string.Join(",", albums);
        }

        // [Restriction] need to use ',' to separate list of albums
        private List<string> UnFlattenAlbums(string albums)
        {
            if (albums == null)
            {
                return new List<string>();
            }

            return albums.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private string FlattenThumbnailFilePath(FileInfo fi)
        {
            // UnFlattenThumbnailFilePath rebuilds the FileInfo by splitting this string at its
            // last '/'.
            return fi.GetAbsoluteFilePath();
        }

        /// <summary>
        /// The input must contain a '/'. Example: for "photos/thumbs/a.jpg" the name is "a.jpg" (5
        /// chars), and Remove(19 - 5 - 1 = 13) leaves "photos/thumbs" as the path.
        /// </summary>
        private FileInfo UnFlattenThumbnailFilePath(string fi)
        {
            var name = fi.Split(new[] {'/'}).Last();
            var path = fi.Remove(fi.Length - name.Length - 1);

            return new FileInfo {Name = name, Path = path};
        }
    }
}
