/*
 * Maps rows of the ZGENERICASSET table to photo and video objects and turns the raw stored columns
 * into typed values: the media type string into PhotoMediaType, a seconds count into a local
 * DateTime, and the stored directory into on-device paths for the media file and its thumbnail.
 * Instances come from the static Deserialize methods through the caller's IDataAccess serializer.
 * They are written back with Serialize and removed with Destroy. AdditionalInfo, a PhotoAdditional
 * row, supplies FileSize and is destroyed together with the photo. The thumbnail file name is
 * looked up once, held in a static field, and reused for every later photo.
 */
using System;
using System.Drawing;
using System.Linq;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS10_1
{
    [Table(TableName = "ZGENERICASSET")]
    internal class Photo : DataBase, IPhoto, ISerialize, IDestroy
    {
        #region Fields

        private const string JPEG_IMAGE = "public.jpeg";
        private const string PNG_IMAGE = "public.png";
        private const string GIF_IMAGE = "com.compuserve.gif";
        private const string QUICKTIME_MOVIE = "com.apple.quicktime-movie";
        private const string MP4_VIDEO = "public.mpeg-4";

        /// <summary>
        /// Shared by every Photo instance: it is set on the first Thumbnail access and never reset,
        /// so all later calls return that same name.
        /// </summary>
        private static string _thumbnailFileName;

        #endregion

        #region Properties

        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint?            Id                          { get; private set; }

        [MappingField(FieldName = "Z_ENT")]
        public uint             AlbumNr                     { get; set; }

        [MappingField(FieldName = "ZUUID")]
        internal string         UUID                        { get; set; }

        [MappingField(FieldName = "ZUNIFORMTYPEIDENTIFIER")]
        private string          MediaType                   { get; set; }

        /// <summary>
        /// Converts between the stored type-identifier string and the enum using exact,
        /// case-sensitive comparison.
        /// </summary>
        public PhotoMediaType   Type
        {
            get
            {
                if(string.Equals(MediaType, JPEG_IMAGE))
                    return PhotoMediaType.Jpeg;
                if(string.Equals(MediaType, PNG_IMAGE))
                    return PhotoMediaType.PNG;
                if(string.Equals(MediaType, GIF_IMAGE))
                    return PhotoMediaType.GIF;
                // A null or empty stored identifier counts as Quicktime, so a row with no type is
                // treated as a movie and not as Unknown.
                if(string.Equals(MediaType, QUICKTIME_MOVIE) || MediaType == null || string.Equals(MediaType, string.Empty))
                        return PhotoMediaType.Quicktime;
                if(string.Equals(MediaType, MP4_VIDEO))
                    return PhotoMediaType.MP4;

                return PhotoMediaType.Unknown;
            }
            set
            {
                // Unknown, or any value without a case, leaves MediaType unchanged.
                switch (value)
                {
                    case PhotoMediaType.Jpeg:
                        MediaType = JPEG_IMAGE;
                        break;

                    case PhotoMediaType.PNG:
                        MediaType = PNG_IMAGE;
                        break;

                    case PhotoMediaType.Quicktime:
                        MediaType = QUICKTIME_MOVIE;
                        break;

                    case PhotoMediaType.GIF:
                        MediaType = GIF_IMAGE;
                        break;

                    case PhotoMediaType.MP4:
                        MediaType = MP4_VIDEO;
                        break;
                }
            }
        }

        /// <summary>
        /// Seconds counted from 2001-01-01 00:00 UTC, stored as a real.
        /// </summary>
        [MappingField(FieldName = "ZDATECREATED", CastToSQLType = "real")]
        private double           CaptureTimeInternal        { get; set; }

        public DateTime         CaptureTime
        {
            get
            {
                DateTime time;

                // If the stored seconds fall outside the DateTime range, AddSeconds throws and the
                // getter returns the bare 2001-01-01 value. For example, 86400 gives 2001-01-02
                // 00:00 UTC, shown in local time.
                try
                {
                    var tryTime = new DateTime(2001, 1, 1, 0, 0, 0);
                    tryTime = tryTime.AddSeconds(CaptureTimeInternal);
                    tryTime = DateTime.SpecifyKind(tryTime, DateTimeKind.Utc);
                    time = tryTime.ToLocalTime();
                }
                catch (Exception)
                {
                    time = new DateTime(2001, 1, 1, 0, 0, 0);
                }

                return time;
            }
            set
            {
                var baseTime = new DateTime(2001, 1, 1, 0, 0, 0);
                // A value of unspecified kind is treated as local time by ToUniversalTime, so
                // local and UTC inputs for the same instant store the same seconds.
                CaptureTimeInternal = value.ToUniversalTime().Subtract(baseTime).TotalSeconds;
            }
        }

        [MappingField(FieldName = "ZWIDTH")]
        public int              Width                       { get; private set; }

        [MappingField(FieldName = "ZHEIGHT")]
        public int              Height                      { get; private set; }

        public Size             Size
        {
            get => new Size(Width, Height);
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }

        /// <summary>
        /// Has no MappingField, so it is not read from or written to the table.
        /// </summary>
        public int              UserRating                  { get; set; }

        [MappingField(FieldName = "ZORIENTATION")]
        public PhotoMediaOrientation    Orientation         { get; set; }

        [MappingField(FieldName = "ZDIRECTORY")]
        public string           Directory                   { get; set; }

        [MappingField(FieldName = "ZFILENAME")]
        public string           FileName                    { get; set; }

        [MappingField(FieldName = "ZTRASHEDSTATE")]
        private int             IsDeletedInternal           { get; set; }

        public bool             IsDeleted                   => IsDeletedInternal > 0;

        /// <summary>
        /// Reads 0 when no PhotoAdditional row is attached.
        /// </summary>
        public ulong            FileSize                    => AdditionalInfo?.FileSize ?? 0;

        /// <summary>
        /// When IsNullOrTrimmedEmpty holds for Directory, the path is the DCIM folder. Otherwise
        /// the stored directory is used, with the media prefix added only on jailbroken devices.
        /// The + binds before ?:, so the prefix (or null) is joined only in the second branch.
        /// </summary>
        private string           FullPath                    => Directory.IsNullOrTrimmedEmpty() ? DeviceDirectories.GetDCIMDir(Device) : (Device.IsJailbreak ? "/var/mobile/Media/" : null) + Directory;

        public FilePathInfo     FilePathInfo                => new FilePathInfo(FullPath, FileName, FileSize, FileType.File);

        private string          ThumbnailFullPath
        {
            get
            {
                // Path.Combine works with backslashes on Windows, so the result is converted to
                // forward slashes for the device file system. The thumbnail folder lies under the
                // media root, so the part of FullPath below that root is combined with it.
                var mediaDir = DeviceDirectories.GetMediaDir(Device);
                // Requires FullPath to be at least as long as mediaDir, or Substring throws.
                // TrimStart stops Path.Combine from treating the remainder as rooted and dropping
                // the first part. For example, with mediaDir "/var/mobile/Media", FullPath
                // "/var/mobile/Media/DCIM/100APPLE" and FileName "IMG_1.JPG", the result is
                // "/var/mobile/Media/PhotoData/Thumbnails/V2/DCIM/100APPLE/IMG_1.JPG".
                var result = System.IO.Path.Combine(mediaDir + "\\PhotoData\\Thumbnails\\V2", FullPath.Substring(mediaDir.Length).TrimStart('/'));
                if(FileName != null)
                    result = System.IO.Path.Combine(result, FileName);
                return result.Replace('\\', '/');
            }
        }

        /// <summary>
        /// The photo's own file name becomes a folder, and the thumbnail is a JPG inside it. The
        /// size is set to 0 because it is not known here.
        /// </summary>
        public FilePathInfo     Thumbnail
        {
            get
            {
                var fullpath = ThumbnailFullPath;

                var result = new FilePathInfo(fullpath, GetThumbnailFileName(Device, fullpath), 0, FileType.File);

                return result;
            }
        }

        [MappingField(FieldName = "ZADDITIONALATTRIBUTES")]
        public uint             AdditionalAttributePhotoNumber      { get; set; }

        [MappingField(FieldName = "ZSORTTOKEN")]
        public decimal            SortToken        { get; set; }

        [MappingField(FieldName = "ZMOMENT")]
        public uint?            MomentId            { get; private set; }

        internal PhotoAdditional            AdditionalInfo      { get; set; }

        public PhotoAlbum       Album { get; private set; }

        #endregion

        #region CTOR

        internal Photo(IDataAccess dataAccess) : base(dataAccess) { }

        #endregion

        #region Methods

        public void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        public static Photo Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            return dataAccess.Serializer.Deserialize<Photo>(new Filter("z_pk", id));
        }

        public static Photo[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            // Sorted newest capture first, using the converted local CaptureTime.
            return dataAccess.Serializer.DeserializeArray<Photo>().OrderByDescending(p => p.CaptureTime).ToArray();
        }

        public void Destroy()
        {
            // The attached attribute row is destroyed before the asset row.
            if(AdditionalInfo != null)
                AdditionalInfo.Destroy();

            Manager.Serializer.Destroy(this);
        }

        #endregion

        /// <summary>
        /// Takes the first JPG in the thumbnail folder, or the fixed name when none is found. The
        /// result is then cached for all photos, whatever the device or path.
        /// </summary>
        private static string GetThumbnailFileName(Device device, string fileFullPath)
        {
            var result = _thumbnailFileName ??
                                   (_thumbnailFileName = device.FileSystem.GetFiles(fileFullPath, "*.JPG").FirstOrDefault() ??
                                   "5005.JPG");

            return result;
        }
    }
}
