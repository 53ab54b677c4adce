using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.App;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Dtos;
using Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Mapper;
using Evrefen.MobileDevice;

namespace Evrefen.iDeviceManager.Data.Sqlite.MobileDevice
{
    /// <summary>
    /// The photos and albums of the device's photo library (Photos.sqlite copied from the device). A photo's id is
    /// made from its path on the device, as DevicePhotoProvider makes it, so both meet.
    /// </summary>
    public sealed class MobilePhotoFacade : IMobilePhotoFacade
    {
        private readonly MobileDeviceDatabaseContext _context;
        private readonly IFileSystem _fileSystem;
        private readonly ILogging _logging;

        public MobilePhotoFacade(MobileDeviceDatabaseContext context, IFileSystem fileSystem, ILogging logging)
        {
            _context = context;
            _fileSystem = fileSystem;
            _logging = logging;
        }

        /// <summary>
        /// The titles of the albums that are not in the trash.
        /// </summary>
        public async Task<IReadOnlyCollection<string>> LoadAlbumNamesAsync(CancellationToken token)
        {
            // Only albums with IsDeleted 0 and a title count. Two albums with the same title give
            // one name.
            var titles = await _context.PhotoAlbums
                .Where(a => a.IsDeleted == 0 && a.Title != null)
                .Select(a => a.Title)
                .Distinct()
                .ToListAsync(token)
                .ConfigureAwait(false);
            return titles.AsReadOnly();
        }

        public async Task<IReadOnlyCollection<PhotoFileInfo>> LoadPhotosAsync(DeviceInfo deviceInfo, CancellationToken token)
        {
            var photos = new PhotoTableMapper().Map(await _context.Photos.ToListAsync(token).ConfigureAwait(false));
            // GroupBy keeps ToDictionary from throwing on a repeated id; the first row's length
            // wins.
            var lengths = new PhotoAdditionalTableMapper().Map(await _context.PhotoAdditionals.ToListAsync(token).ConfigureAwait(false))
                .GroupBy(a => a.Id)
                .ToDictionary(g => g.Key, g => g.First().Length);
            _logging?.Debug($"MobilePhotoFacade.LoadPhotosAsync: {photos.Count} photos of {deviceInfo?.UUID}");

            return photos.Select(p => ToPhotoFileInfo(p, lengths)).ToList().AsReadOnly();
        }

        private static PhotoFileInfo ToPhotoFileInfo(Photo photo, IDictionary<int, long> lengths)
        {
            // "DCIM/100APPLE/" becomes "/DCIM/100APPLE", and a null directory becomes "/".
            var path = "/" + (photo.Directory ?? string.Empty).Trim('/');
            var result = new PhotoFileInfo
            {
                Name = photo.FileName,
                Path = path,
                Width = photo.Width,
                Height = photo.Height,
                Duration = photo.Duration,
                Latitude = photo.Latitude,
                Longitude = photo.Longitude,
                MarkedAsDeleted = photo.MarkedAsDeleted,
                Orientation = (Orientation)photo.Orientation,
                MediaFormat = ToMediaFormat(photo.MediaFormatType),
                CreateDate = CoreDataDate.ToDateTime(photo.CreateDate),
                ModifiedDate = CoreDataDate.ToDateTime(photo.ModifiedDate),
                Length = lengths.TryGetValue(photo.AdditionalId, out var length) && length > 0 ? (ulong)length : 0
            };
            // This runs after Name and Path are set, because the id is made from the absolute
            // path.
            result.Id = result.GetAbsoluteFilePath().ToGuid();
            return result;
        }

        private static MediaFormat ToMediaFormat(string uniformTypeIdentifier)
        {
            // Case does not matter here, and a null or unlisted type gives Unknown.
            switch (uniformTypeIdentifier?.ToLowerInvariant())
            {
                case "public.jpeg":
                    return MediaFormat.Jpeg;
                case "public.heic":
                // HEIC and HEIF both map to Heic.
                case "public.heif":
                    return MediaFormat.Heic;
                case "public.png":
                    return MediaFormat.Png;
                case "com.compuserve.gif":
                    return MediaFormat.Gif;
                case "public.mpeg-4":
                    return MediaFormat.Mp4;
                case "com.apple.quicktime-movie":
                    return MediaFormat.QuickTime;
                case "com.adobe.raw-image":
                    return MediaFormat.Dng;
                case "public.avi":
                    return MediaFormat.Avi;
                case "public.hevc":
                    return MediaFormat.Hevc;
                default:
                    return MediaFormat.Unknown;
            }
        }
    }
}
