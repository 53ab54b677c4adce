/*
 * Maps one row of the generic asset table to a photo or video, and turns its stored type
 * identifier, creation time in seconds and trash state into typed values. File and thumbnail paths
 * are built from the row's directory and file name, the device's jailbreak state and
 * DeviceDirectories. Loading goes through a data access's serializer, while saving and deleting
 * use the base class's Manager. Deleting removes the linked additional attributes row first. The
 * thumbnail file name is looked up once and then shared by all instances.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Helper = Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS10
{
    [Table(TableName = "ZGENERICASSET")]
    internal class Photo : DataBase, IPhoto, ISerialize, IDestroy
    {
        /// <summary>
        /// These are the stored identifier values, and Type matches them exactly and
        /// case-sensitively.
        /// </summary>
        private const string JPEG_IMAGE = "public.jpeg";
        private const string PNG_IMAGE = "public.png";
        private const string GIF_IMAGE = "com.compuserve.gif";
        private const string QUICKTIME_MOVIE = "com.apple.quicktime-movie";
        private const string MP4_VIDEO = "public.mpeg-4";

        /// <summary>
        /// Shared by all instances: once GetThumbnailFileName fills it, every later photo on any
        /// device reuses this name without listing files again.
        /// </summary>
        private static string _thumbnailFileName;

        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "Z_ENT")]
        public uint AlbumNr { get; set; }

        [MappingField(FieldName = "ZUUID")]
        internal string UUID { get; set; }

        [MappingField(FieldName = "ZUNIFORMTYPEIDENTIFIER")]
        private string MediaType { get; set; }

        public PhotoMediaType Type
        {
            // The identifiers are checked in order. A null or empty identifier counts as
            // Quicktime, and any other unmatched string gives Unknown.
            get
            {
                if (string.Equals(MediaType, JPEG_IMAGE))
                {
                    return PhotoMediaType.Jpeg;
                }
                if (string.Equals(MediaType, PNG_IMAGE))
                {
                    return PhotoMediaType.PNG;
                }
                if (string.Equals(MediaType, GIF_IMAGE))
                {
                    return PhotoMediaType.GIF;
                }
                if (string.Equals(MediaType, QUICKTIME_MOVIE) || MediaType == null || MediaType == string.Empty)
                {
                    return PhotoMediaType.Quicktime;
                }
                if (string.Equals(MediaType, MP4_VIDEO))
                {
                    return PhotoMediaType.MP4;
                }

                return PhotoMediaType.Unknown;
            }
            set
            {
                switch (value)
                {
                    case PhotoMediaType.MP4:
                        MediaType = MP4_VIDEO; break;
                    case PhotoMediaType.GIF:
                        MediaType = GIF_IMAGE; break;
                    case PhotoMediaType.PNG:
                        MediaType = PNG_IMAGE; break;
                    case PhotoMediaType.Quicktime:
                        MediaType = QUICKTIME_MOVIE; break;
                    case PhotoMediaType.Jpeg:
                        MediaType = JPEG_IMAGE; break;

                    // Unknown and unlisted values leave MediaType as it was, so setting Unknown on
                    // a PNG row keeps it PNG.
                    default:
                        break;
                }
            }
        }

        [MappingField(FieldName = "ZDATECREATED", CastToSQLType = "real")]
        private double CaptureTimeInternal { get; set; }

        public DateTime CaptureTime
        {
            get
            {
                // The stored seconds count from the base date in UTC and are then converted to
                // local time; for example, 3600 is one hour past the base in UTC. If AddSeconds
                // throws because the value is outside the DateTime range, the base date comes back
                // without any time zone conversion.
                try
                {
                    var tmpDate = new DateTime(2001, 1, 1, 0, 0, 0);
                    tmpDate = (tmpDate.AddSeconds(CaptureTimeInternal));

                    tmpDate = DateTime.SpecifyKind(tmpDate, DateTimeKind.Utc);

                    return tmpDate.ToLocalTime();
                }
                catch (Exception)
                {
                    return new DateTime(2001, 1, 1, 0, 0, 0);
                }
            }
            set
            {
                // The setter converts the value to UTC before subtracting the base, so it inverts
                // the getter.
                var baseDate = new DateTime(2001, 1, 1, 0, 0, 0);
                CaptureTimeInternal = value.ToUniversalTime().Subtract(baseDate).TotalSeconds;
            }
        }

        [MappingField(FieldName = "ZWIDTH")]
        public int Width { get; private set; }

        [MappingField(FieldName = "ZHEIGHT")]
        public int Height { get; private set; }

        public Size Size
        {
            get { return new Size(Width, Height); }
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }

        public int UserRating
        {
            get;
            set;
        }

        [MappingField(FieldName = "ZORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        [MappingField(FieldName = "ZDIRECTORY")]
        public string Directory { get; set; }

        [MappingField(FieldName = "ZFILENAME")]
        public string FileName { get; set; }

        [MappingField(FieldName = "ZTRASHEDSTATE")]
        private int IsDeletedInternal { get; set; }

        public bool IsDeleted
        {
            // Any positive trashed state counts as deleted.
            get { return IsDeletedInternal > 0; }
        }

        public ulong FileSize
        {
            // The result is 0 when no additional attributes row is attached.
            get { return AdditionalInfo?.FileSize ?? 0; }
        }

        private string FullPath
        {
            get
            {
                // A non-blank Directory is relative to the media folder, so only jailbroken
                // devices get the absolute prefix; otherwise the null prefix leaves Directory
                // unchanged. A blank Directory falls back to the DCIM directory.
                if (!Directory.IsNullOrTrimmedEmpty())
                {
                    return (Device.IsJailbreak ? "/var/mobile/Media/" : null) + Directory;
                }
                else
                {
                    return DeviceDirectories.GetDCIMDir(Device);
                }
            }
        }

        public FilePathInfo FilePathInfo
        {
            get { return new FilePathInfo(FullPath, FileName, FileSize, FileType.Photo); }
        }

        private string ThumbnailFullPath
        {
            get
            {
                // Backslashes are used for Combine and then turned into forward slashes, since
                // device paths use '/'. The thumbnail folder lies under the media root, so the
                // part of FullPath below that root is combined with it.
                var mediaDir = DeviceDirectories.GetMediaDir(Device);
                // FullPath must begin with the media root, since that many leading characters are
                // cut off. If FullPath is the root plus '/DCIM/100A', the rest is trimmed to
                // 'DCIM/100A' and placed under the thumbnail folder.
                var path = System.IO.Path.Combine(mediaDir + "\\PhotoData\\Thumbnails\\V2", FullPath.Substring(mediaDir.Length).TrimStart('/'));

                if (FileName != null)
                {
                    path = System.IO.Path.Combine(path, FileName);
                }

                return path.Replace('\\', '/');
            }
        }

        public FilePathInfo Thumbnail
        {
            // The size is 0 because no thumbnail size is known here.
            get { return new FilePathInfo(ThumbnailFullPath, GetThumbnailFileName(Device, ThumbnailFullPath), 0, FileType.Photo); }
        }

        [MappingField(FieldName = "ZADDITIONALATTRIBUTES")]
        public uint AdditionalAttributePhotoNumber { get; set; }

        [MappingField(FieldName = "ZSORTTOKEN")]
        public decimal SortToken { get; set; }

        [MappingField(FieldName = "ZMOMENT")]
        public uint? MomentId { get; private set; }

        #region Navigation

        /// <summary>
        /// Neither navigation property is a mapped column, and nothing in this class assigns them.
        /// </summary>
        internal PhotoAdditional AdditionalInfo { get; set; }

        public PhotoAlbum Album { get; private set; }

        #endregion

        internal Photo(IDataAccess dataAccess)
         : base(dataAccess)
        {
        }

        #region Serialization

        public void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        /// <summary>
        /// Loads the row whose z_pk equals id.
        /// </summary>
        public static Photo Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            return dataAccess.Serializer.Deserialize<Photo>(new Helper.Filter("z_pk", id));
        }

        public static Photo[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            // The array is sorted by CaptureTime, so the newest asset comes first.
            return dataAccess.Serializer.DeserializeArray<Photo>().OrderByDescending(p => p.CaptureTime).ToArray();
        }

        public void Destroy()
        {
            if (AdditionalInfo != null)
            {
                AdditionalInfo.Destroy();
            }

            Manager.Serializer.Destroy(this);
        }
        #endregion

        private static string GetThumbnailFileName(Device device, string fileFullPath)
        {
            // Takes the first JPG in the given folder, or a fixed fallback name when there is
            // none. Because of the cache, the arguments only matter on the first call.
            return _thumbnailFileName ?? (_thumbnailFileName = device.FileSystem.GetFiles(fileFullPath, "*.JPG").FirstOrDefault() ?? "5005.JPG");
        }

    }
}
