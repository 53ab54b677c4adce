using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization;
using Evrefen.Serialization.Helper;


namespace Evrefen.IDeviceLib.Data.iOS11
{
    [Table(TableName = "ZGENERICASSET")]
    internal class Photo : DataBase, IPhoto, ISerialize, IDestroy
    {
        #region media types
        /// <summary>
        /// The JPEG-Image type.
        /// </summary>
        private const string JPEG_IMAGE = "public.jpeg";

        /// <summary>
        /// The PNG-Image type.
        /// </summary>
        private const string PNG_IMAGE = "public.png";

        /// <summary>
        /// The GIF-movie type.
        /// </summary>
        private const string GIF_IMAGE = "com.compuserve.gif";

        /// <summary>
        /// The Quicktime-movie type.
        /// </summary>
        private const string QUICKTIME_MOVIE = "com.apple.quicktime-movie";

        /// <summary>
        /// The MP4-movie type.
        /// </summary>
        private const string MP4_VIDEO = "public.mpeg-4";

        #endregion


        private static string _thumbnailFileName;




        /// <summary>
        /// Gets the id number of this instance.
        /// </summary>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        /// <summary>
        /// Gets the album number of this instance.
        /// </summary>
        [MappingField(FieldName = "Z_ENT")]
        public uint AlbumNr { get; set; }

        /// <summary>
        /// Gets the unique id of the album in the Photos.sqlite file.
        /// </summary>
        [MappingField(FieldName = "ZUUID")]
        internal string UUID { get; set; }

        /// <summary>
        /// Gets the media type string of this instance.
        /// </summary>
        [MappingField(FieldName = "ZUNIFORMTYPEIDENTIFIER")]
        private string MediaType { get; set; }

        /// <summary>
        /// Gets the <see cref="PhotoMediaType"/> of this instance.
        /// </summary>
        public PhotoMediaType Type
        {
            // A null or empty type is reported as Quicktime. Any type not listed here gives
            // Unknown.
            get
            {
                if (string.Equals(MediaType, JPEG_IMAGE)) return PhotoMediaType.Jpeg;
                if (string.Equals(MediaType, PNG_IMAGE)) return PhotoMediaType.PNG;
                if (string.Equals(MediaType, GIF_IMAGE)) return PhotoMediaType.GIF;
                if (string.Equals(MediaType, QUICKTIME_MOVIE) || MediaType == null || string.Equals(MediaType, string.Empty)) return PhotoMediaType.Quicktime;
                if (string.Equals(MediaType, MP4_VIDEO)) return PhotoMediaType.MP4;

                return PhotoMediaType.Unknown;
            }
            // Unknown is ignored, so MediaType keeps its previous value.
            set
            {
                {
                    if (value == PhotoMediaType.Jpeg) MediaType = JPEG_IMAGE;
                    else if (value == PhotoMediaType.PNG) MediaType = PNG_IMAGE;
                    else if (value == PhotoMediaType.Quicktime) MediaType = QUICKTIME_MOVIE;
                    else if (value == PhotoMediaType.GIF) MediaType = GIF_IMAGE;
                    else if (value == PhotoMediaType.MP4) MediaType = MP4_VIDEO;
                }
            }
        }

        /// <summary>
        /// Gets the capture time of this instance in seconds since 2001-01-01 00:00:00 (UTC).
        /// </summary>
        [MappingField(FieldName = "ZDATECREATED", CastToSQLType = "real")]
        private double CaptureTimeInternal { get; set; }

        /// <summary>
        /// Gets the capture time of this instance.
        /// </summary>
        public DateTime CaptureTime
        {
            // The stored value counts seconds since 2001-01-01 UTC. For example, 86400 is
            // 2001-01-02 00:00 UTC, which is then shown in local time. If AddSeconds goes out of
            // range, the reference date itself is returned, without a kind set.
            get
            {
                try
                {
                    var refDate = new DateTime(2001, 1, 1, 0, 0, 0);
                    refDate = refDate.AddSeconds(CaptureTimeInternal);
                    refDate = DateTime.SpecifyKind(refDate, DateTimeKind.Utc);
                    return refDate.ToLocalTime();
                }
                catch
                {
                    return new DateTime(2001, 1, 1, 0, 0, 0);
                }
            }
            // The getter's conversion to local time is undone here. value is converted to UTC and
            // then subtracted against an unspecified-kind reference date.
            set
            {
                var refDate = new DateTime(2001, 1, 1, 0, 0, 0);
                CaptureTimeInternal = value.ToUniversalTime().Subtract(refDate).TotalSeconds;
            }
        }

        /// <summary>
        /// Gets the width of this instance in pixels.
        /// </summary>
        [MappingField(FieldName = "ZWIDTH")]
        public int Width { get; private set; }

        /// <summary>
        /// Gets the height of this instance in pixels.
        /// </summary>
        [MappingField(FieldName = "ZHEIGHT")]
        public int Height { get; private set; }

        /// <summary>
        /// Gets the size of this instance.
        /// </summary>
        public Size Size
        {
            get { return new Size(Width, Height); }
            set { Width = value.Width; Height = value.Height; }
        }

        /// <summary>
        /// Gets or sets the user rating assigned to this instance.
        /// </summary>
        public int UserRating { get; set; }

        /// <summary>
        /// Gets or sets the orientation of this instance.
        /// </summary>
        [MappingField(FieldName = "ZORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        /// <summary>
        /// Gets or sets the directory of this instance.
        /// </summary>
        [MappingField(FieldName = "ZDIRECTORY")]
        public string Directory { get; set; }

        /// <summary>
        /// Gets or sets the file name of this instance.
        /// </summary>
        [MappingField(FieldName = "ZFILENAME")]
        public string FileName { get; set; }

        /// <summary>
        /// Gets if this instance is deleted by the user.
        /// </summary>
        [MappingField(FieldName = "ZTRASHEDSTATE")]
        private int IsDeletedInternal { get; set; }

        /// <summary>
        /// Gets if this instance is deleted by the user.
        /// </summary>
        public bool IsDeleted => IsDeletedInternal > 0;


        /// <summary>
        /// Gets the file size of this instance.
        /// </summary>
        public ulong FileSize { get { return AdditionalInfo?.FileSize ?? 0; } }

        /// <summary>
        /// Gets the full path on the mobile device of this instance.
        /// </summary>
        private string FullPath
        {
            get
            {
                // A set ZDIRECTORY is used, with the media root in front of it on jailbroken
                // devices. An empty or whitespace directory falls back to the device DCIM folder.
                if (!Directory.IsNullOrTrimmedEmpty())
                    return (Device.IsJailbreak ? "/var/mobile/Media/" : null) + Directory;
                return DeviceDirectories.GetDCIMDir(Device);
            }
        }

        /// <summary>
        /// Gets the complete <see cref="FilePathInfo"/> build by <see cref="FullPath"/> and <see cref="FileName"/>.
        /// </summary>
        public FilePathInfo FilePathInfo
        {
            get
            {
                return new FilePathInfo(
                    FullPath,
                    FileName,
                    FileSize,
                    FileType.File
                );
            }
        }

        /// <summary>
        /// Gets the complete <see cref="FilePathInfo"/> build in Device.
        /// </summary>
        private string ThumbnailFullPath
        {
            get
            {
                // Path.Combine uses backslashes, which are then changed to forward slashes for the
                // device path. The thumbnail folder lies under the media root, so the part of
                // FullPath below that root is combined with it.
                var mediaDir = DeviceDirectories.GetMediaDir(Device);
                var fullPath = Path.Combine(mediaDir + @"\PhotoData\Thumbnails\V2", FullPath.Substring(mediaDir.Length).TrimStart('/'));
                if (FileName != null)
                {
                    fullPath = Path.Combine(fullPath, FileName);
                }
                return fullPath.Replace('\\', '/');
            }
        }

        public FilePathInfo Thumbnail
        {
            get
            {
                return new FilePathInfo(
                    ThumbnailFullPath,
                    GetThumbnailFileName(Device, ThumbnailFullPath),
                    0,
                    FileType.File
                );
            }
        }

        /// <summary>
        /// Gets or sets the photo number tracked in the <see cref="PhotoAdditional"/>.
        /// </summary>
        [MappingField(FieldName = "ZADDITIONALATTRIBUTES")]
        public uint AdditionalAttributePhotoNumber { get; set; }

        /// <summary>
        /// Gets or sets the ordering of the photo number.
        /// </summary>
        [MappingField(FieldName = "ZSORTTOKEN")]
        public decimal SortToken { get; set; }

        /// <summary>
        /// Gets the unique accessible id of a photomoment.
        /// </summary>
        [MappingField(FieldName = "ZMOMENT")]
        public uint? MomentId { get; private set; }

        /// <summary>
        /// Gets additional information about the photo.
        /// </summary>
        internal PhotoAdditional AdditionalInfo { get; set; }

        /// <summary>
        /// Gets the album.
        /// </summary>
        public PhotoAlbum Album { get; private set; }




        internal Photo(IDataAccess dataAccess) : base(dataAccess)
        {
        }



        public void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        /// <summary>
        /// Deserializes a single <see cref="Photo"/>.
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Photo Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null)
                throw new ArgumentNullException(nameof(dataAccess));

            return dataAccess.Serializer.Deserialize<Photo>(new Filter("z_pk", id));
        }

        /// <summary>
        /// Deserializes all visible <see cref="Photo"/> instances.
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <returns></returns>
        public static Photo[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
                throw new ArgumentNullException(nameof(dataAccess));

            // Only rows with ZVISIBILITYSTATE 0 are returned, newest capture first.
            return dataAccess.Serializer.DeserializeArray<Photo>(new Filter("ZVISIBILITYSTATE", 0)).OrderByDescending(p => p.CaptureTime).ToArray();
        }


        /// <summary>
        /// The additional-attributes row is removed before the photo row, so no row is left
        /// pointing at the deleted asset.
        /// </summary>
        public void Destroy()
        {
            // Destroy additional info from Z_ADDITIONALASSETATTRIBUTES table
            if (AdditionalInfo != null)
                AdditionalInfo.Destroy();

            Manager.Serializer.Destroy(this);
        }

        /// <summary>
        /// The name is cached in a static field, so the first lookup applies to every photo and
        /// every device afterwards. If no JPG is found, "5003.JPG" is used.
        /// </summary>
        private static string GetThumbnailFileName(Device device, string fileFullPath)
        {
            return _thumbnailFileName ?? (_thumbnailFileName = device.FileSystem.GetFiles(fileFullPath, "*.JPG").FirstOrDefault() ?? "5003.JPG");
        }
    }
}
