using System;
using System.Drawing;
using System.IO;
using System.Linq;

using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Helper = Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS10_3
{
    /// <summary>
    /// Defines an photo instance.
    /// </summary>
    [Table(TableName = "ZGENERICASSET")]
    internal class Photo : DataBase, IPhoto, ISerialize, IDestroy
    {
        private const string JPEG_IMAGE = "public.jpeg";
        private const string PNG_IMAGE = "public.png";
        private const string GIF_IMAGE = "com.compuserve.gif";
        private const string QUICKTIME_MOVIE = "com.apple.quicktime-movie";
        private const string MP4_VIDEO = "public.mpeg-4";
        private static string _thumbnailFileName;

        /// <summary>
        /// Gets the primary key.
        /// </summary>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public UInt32? Id { get; private set; }

        /// <summary>
        /// Gets the album number.
        /// </summary>
        [MappingField(FieldName = "Z_ENT")]
        public UInt32 AlbumNr { get; set; }

        /// <summary>
        /// Gets the photo UUID.
        /// </summary>
        [MappingField(FieldName = "ZUUID")]
        internal string UUID { get; set; }

        [MappingField(FieldName = "ZUNIFORMTYPEIDENTIFIER")]
        private string MediaType { get; set; }

        /// <summary>
        /// Gets the media type.
        /// </summary>
        public PhotoMediaType Type
        {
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

                // A null or empty type identifier counts as a QuickTime movie, so rows with no
                // identifier are treated as videos rather than Unknown.
                if (string.Equals(MediaType, QUICKTIME_MOVIE) || MediaType == null || string.Equals(MediaType, string.Empty))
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
                // Unknown and any other unlisted value leave MediaType unchanged instead of
                // clearing it.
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

        [MappingField(FieldName = "ZDATECREATED", CastToSQLType = "real")]
        private double CaptureTimeInternal { get; set; }

        /// <summary>
        /// Gets the capture time.
        /// </summary>
        public DateTime CaptureTime
        {
            get
            {
                try
                {
                    // The stored value counts seconds from 2001-01-01 UTC; for example 86400 gives
                    // 2001-01-02 00:00 UTC before conversion to local time.
                    var date = new DateTime(2001, 1, 1, 0, 0, 0);
                    date = date.AddSeconds(this.CaptureTimeInternal);
                    date = DateTime.SpecifyKind(date, DateTimeKind.Utc);
                    return date.ToLocalTime();
                }
                catch (Exception)
                {
                    // An out-of-range stored value makes AddSeconds throw; the epoch is returned
                    // instead so that sorting and listing still work.
                    return new DateTime(2001, 1, 1, 0, 0, 0);
                }
            }

            set
            {
                // The value is converted to UTC before subtraction, so a local time from the
                // getter is stored as the same instant.
                DateTime start = new DateTime(2001, 1, 1, 0, 0, 0);
                this.CaptureTimeInternal = value.ToUniversalTime().Subtract(start).TotalSeconds;
            }
        }

        /// <summary>
        /// Gets the pixels width.
        /// </summary>
        [MappingField(FieldName = "ZWIDTH")]
        public Int32 Width { get; private set; }

        /// <summary>
        /// Gets the pixels height.
        /// </summary>
        [MappingField(FieldName = "ZHEIGHT")]
        public Int32 Height { get; private set; }

        /// <summary>
        /// Gets the size of the image in pixels.
        /// </summary>
        public Size Size
        {
            get { return new Size(this.Width, this.Height); }
            set
            {
                this.Width = value.Width;
                this.Height = value.Height;
            }
        }

        /// <summary>
        /// Gets or sets the user rating for the photo.
        /// </summary>
        public Int32 UserRating { get; set; }

        /// <summary>
        /// Gets the photo orientation.
        /// </summary>
        [MappingField(FieldName = "ZORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        /// <summary>
        /// Gets the directory name.
        /// </summary>
        [MappingField(FieldName = "ZDIRECTORY")]
        public String Directory { get; set; }

        /// <summary>
        /// Gets the filename.
        /// </summary>
        [MappingField(FieldName = "ZFILENAME")]
        public String FileName { get; set; }

        [MappingField(FieldName = "ZTRASHEDSTATE")]
        private Int32 IsDeletedInternal { get; set; }

        /// <summary>
        /// Gets a value indicating whether the asset has been deleted.
        /// </summary>
        public bool IsDeleted
        {
            // Any positive trashed state counts as deleted; zero and negative values do not.
            get { return this.IsDeletedInternal > 0; }
        }

        /// <summary>
        /// Gets the original file-size.
        /// </summary>
        public ulong FileSize => this.AdditionalInfo?.FileSize ?? 0;

        private String FullPath
        {
            get
            {
                // Jailbroken devices need the absolute media root before the relative directory;
                // on other devices the directory is used as stored.
                if (!this.Directory.IsNullOrTrimmedEmpty())
                {
                    return (this.Device.IsJailbreak ? "/var/mobile/Media/" : null) + this.Directory;
                }

                // Rows with no directory fall back to the device's DCIM folder.
                return DeviceDirectories.GetDCIMDir(this.Device);
            }
        }

        /// <summary>
        /// Gets the photo file path.
        /// </summary>
        public FilePathInfo FilePathInfo => new FilePathInfo(this.FullPath, this.FileName, this.FileSize, FileType.Media);

        private String ThumbnailFullPath
        {
            get
            {
                // Built with Path.Combine on Windows and then converted to forward slashes for the
                // device path. The thumbnail folder lies under the media root, so the part of
                // FullPath below that root is combined with it.
                string mediaDir = DeviceDirectories.GetMediaDir(this.Device);
                string fullPath = Path.Combine(mediaDir + @"\PhotoData\Thumbnails\V2", this.FullPath.Substring(mediaDir.Length).TrimStart('/'));
                if (this.FileName != null) fullPath = Path.Combine(fullPath, this.FileName);
                return fullPath.Replace('\\', '/');
            }
        }

        /// <summary>
        /// Gets the thumbnail path info.
        /// </summary>
        public FilePathInfo Thumbnail => new FilePathInfo(this.ThumbnailFullPath, GetThumbnailFileName(Device, ThumbnailFullPath), 0, FileType.Media);

        /// <summary>
        /// Gets the additional attribute album number.
        /// </summary>
        [MappingField(FieldName = "ZADDITIONALATTRIBUTES")]
        public UInt32 AdditionalAttributePhotoNumber { get; set; }

        /// <summary>
        /// Gets or sets the asset sort token.
        /// </summary>
        [MappingField(FieldName = "ZSORTTOKEN")]
        public Decimal SortToken { get; set; }

        /// <summary>
        /// Gets the moment id.
        /// </summary>
        [MappingField(FieldName = "ZMOMENT")]
        public UInt32? MomentId { get; private set; }

        internal PhotoAdditional AdditionalInfo { get; set; }

        public PhotoAlbum Album { get; private set; }

        internal Photo(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        /// <summary>
        /// Serialize current instance.
        /// </summary>
        public void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        /// <summary>
        /// Deserialize as instance of the current photo instance.
        /// </summary>
        /// <param name="dataAccess">Media manager instance.</param>
        /// <param name="id">Photo table identifier.</param>
        /// <returns>Matching <see cref="Photo"/>.</returns>
        public static Photo Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null) throw new ArgumentNullException("dataAccess");

            return dataAccess.Serializer.Deserialize<Photo>(new Helper.Filter("z_pk", id));
        }

        /// <summary>
        /// Deserialize all the photo table rows.
        /// </summary>
        /// <param name="dataAccess">Media manager instance.</param>
        /// <returns>Media album rows.</returns>
        public static Photo[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException("dataAccess");
            // Results are returned newest first by capture time; rows whose date failed to convert
            // sort as the 2001 epoch.
            return dataAccess.Serializer.DeserializeArray<Photo>().OrderByDescending(p => p.CaptureTime).ToArray();
        }

        /// <summary>
        /// Destroys the instance.
        /// </summary>
        public void Destroy()
        {
            // The linked additional-attributes row is removed first, so it is not left pointing at
            // a deleted photo.
            if (this.AdditionalInfo != null)
            {
                this.AdditionalInfo.Destroy();
            }

            Manager.Serializer.Destroy(this);
        }

        static private string GetThumbnailFileName(Device device, string fileFullPath)
        {
            // The name is cached statically after the first lookup and reused for every photo and
            // device, even where that photo's folder holds a different file.
            string name = _thumbnailFileName;
            if (name == null)
            {
                // If the folder holds no JPG, a fixed default name is used.
                name = device.FileSystem.GetFiles(fileFullPath, "*.JPG").FirstOrDefault() ?? "5003.JPG";
                _thumbnailFileName = name;
            }

            return name;
        }
    }
}
