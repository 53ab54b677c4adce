/*
 * Maps a row of ZGENERICASSET to a photo or video by turning raw columns into typed values. The
 * type identifier string becomes a PhotoMediaType, stored seconds become a local DateTime, and
 * width and height become a Size. Directory and file name are combined into a FilePathInfo that is
 * cached until either of them changes. The file size is taken from the linked PhotoAdditional held
 * in AdditionalInfo, so that object should be attached before FilePathInfo is first read. Destroy
 * removes the linked row before this one.
 */
namespace Evrefen.IDeviceLib.Data.iOS8_3
{
    using System;
    using System.Drawing;
    using Serialization;
    using Serialization.Attributes;
    using Serialization.Helper;

    [Table(TableName = "ZGENERICASSET")]
    internal class Photo : DataBase, IPhoto, ISerialize, IDestroy
    {
        // ReSharper disable InconsistentNaming
        private const string JPEG_IMAGE = "public.jpeg";

        private const string PNG_IMAGE = "public.png";

        private const string GIF_IMAGE = "com.compuserve.gif";

        private const string QUICKTIME_MOVIE = "com.apple.quicktime-movie";

        private const string MP4_VIDEO = "public.mpeg-4";

        // ReSharper restore InconsistentNaming
        private string _directory;

        private string _fileName;

        private FilePathInfo _filePathInfo;

        #region Wrapped Data
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "Z_ENT")]
        public uint AlbumNr { get; set; }

        #region MediaType

        [MappingField(FieldName = "ZUUID")]
        internal string UUID { get; set; }

        /// <summary>
        /// This is the raw identifier string, which callers read and write through Type rather than
        /// directly.
        /// </summary>
        [MappingField(FieldName = "ZUNIFORMTYPEIDENTIFIER")]
        private string MediaType { get; set; }

        public PhotoMediaType Type
        {
            // The comparisons are ordinal and case-sensitive, so "PUBLIC.JPEG" reads as Unknown. A
            // null or empty identifier reads as Quicktime, so a row with no type is treated as a
            // movie.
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

                if (string.Equals(MediaType, QUICKTIME_MOVIE) || 
                    MediaType == null ||
                    string.Equals(MediaType, string.Empty))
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
                // Unknown, or any value without a case here, leaves MediaType unchanged, so
                // assigning Unknown does not clear a previously stored type.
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
        #endregion

        #region CaptureTime

        [MappingField(FieldName = "ZDATECREATED", CastToSQLType = "real")]
        private double CaptureTimeInternal { get; set; }

        public DateTime CaptureTime
        {
            // The stored value is seconds after the epoch built in the try block, taken as UTC and
            // then shown in the local zone. For example, 3600.0 reads as one hour past the epoch,
            // converted to local time. If AddSeconds leaves the DateTime range, the catch returns
            // the bare epoch without any zone conversion.
            get
            {
                DateTime dt;
                try
                {
                    dt = new DateTime(2001, 1, 1, 0, 0, 0);
                    dt = dt.AddSeconds(CaptureTimeInternal);
                    dt = DateTime.SpecifyKind(dt, DateTimeKind.Utc);
                    dt = dt.ToLocalTime();
                }
                catch (Exception)
                {
                    dt = new DateTime(2001, 1, 1, 0, 0, 0);
                }

                return dt;
            }

            // The getter converts to local time and the setter converts back to UTC before
            // subtracting the epoch, so a value read and written again keeps its stored seconds.
            set
            {
                // This epoch has Kind Unspecified, so Subtract compares plain ticks against the
                // UTC value, matching how the getter treats the same epoch as UTC.
                var dt = new DateTime(2001, 1, 1, 0, 0, 0);
                CaptureTimeInternal = value.ToUniversalTime().Subtract(dt).TotalSeconds;
            }
        }
        #endregion

        #region Size
        [MappingField(FieldName = "ZWIDTH")]
        public int Width { get; private set; }

        [MappingField(FieldName = "ZHEIGHT")]
        public int Height { get; private set; }

        /// <summary>
        /// Size is not mapped itself and both reads and writes go through Width and Height, which
        /// are the mapped columns.
        /// </summary>
        public Size Size
        {
            get
            {
                return new Size(Width, Height);
            }

            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }
        #endregion

        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public int UserRating { get; set; }

        [MappingField(FieldName = "ZORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        #region MediaFileInfo
        /// <summary>
        /// Both the Directory and FileName setters clear the cached FilePathInfo, so the next read
        /// rebuilds it from the new values.
        /// </summary>
        [MappingField(FieldName = "ZDIRECTORY")]
        public string Directory
        {
            get
            {
                return _directory;
            }

            set
            {
                _directory = value;
                _filePathInfo = null;
            }
        }

        [MappingField(FieldName = "ZFILENAME")]
        public string FileName
        {
            get
            {
                return _fileName;
            }

            set
            {
                _fileName = value;
                _filePathInfo = null;
            }
        }

        public bool IsDeleted => false;

        /// <summary>
        /// This returns 0 when no PhotoAdditional is attached. If FilePathInfo is built first, that
        /// 0 stays in the cached path info.
        /// </summary>
        public ulong FileSize
        {
            get
            {
                if (this.AdditionalInfo == null)
                {
                    return 0;
                }

                return this.AdditionalInfo.FileSize;
            }
        }

        public FilePathInfo FilePathInfo
        {
            get
            {
                if (_filePathInfo == null)
                {
                    // When IsNullOrTrimmedEmpty holds for the directory, the device DCIM directory
                    // is used. Otherwise the stored directory is used, prefixed with
                    // "/var/mobile/Media/" on a jailbroken device, and a null prefix concatenates
                    // as nothing. For example, "DCIM/100APPLE" becomes
                    // "/var/mobile/Media/DCIM/100APPLE" when jailbroken and stays "DCIM/100APPLE"
                    // otherwise.
                    var path = Directory.IsNullOrTrimmedEmpty() ? DeviceDirectories.GetDCIMDir(Device) : (Device.IsJailbreak ? "/var/mobile/Media/" : null) + Directory;
                    // The path info is built once and kept, so a later change to AdditionalInfo
                    // does not refresh the size held here.
                    _filePathInfo = new FilePathInfo(path, this.FileName, this.FileSize, FileType.iOSMedia);
                }

                return _filePathInfo;
            }
        }

        /// <summary>
        /// Thumbnail returns the same object as FilePathInfo, which points to the media file
        /// itself.
        /// </summary>
        public FilePathInfo Thumbnail => this.FilePathInfo;
        #endregion

        [MappingField(FieldName = "ZADDITIONALATTRIBUTES")]
        public uint AdditionalAttributePhotoNumber { get; set; }

        [MappingField(FieldName = "ZSORTTOKEN")]
        public decimal SortToken { get; set; }

        [MappingField(FieldName = "ZMOMENT")]
        public uint? MomentId { get; private set; }
        #endregion 
        /// <summary>
        /// This is not mapped to a column of this table. It supplies FileSize and is destroyed
        /// together with the photo.
        /// </summary>
        internal PhotoAdditional AdditionalInfo { get; set; }

        // ReSharper disable once MemberCanBePrivate.Global
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public PhotoAlbum Album { get; private set; }
        
        internal Photo(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        public void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        #region Deserialize
        public static Photo Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null)
            {
                throw new ArgumentNullException(nameof(dataAccess));
            }

            // The long id is handed to the z_pk filter unchanged, even though Id itself is a uint.
            return dataAccess.Serializer.Deserialize<Photo>(new Filter("z_pk", id));
        }

        public static Photo[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
            {
                throw new ArgumentNullException(nameof(dataAccess));
            }

            return dataAccess.Serializer.DeserializeArray<Photo>();
        }
        #endregion

        #region IDestroy
        public void Destroy()
        {
            // The linked PhotoAdditional is destroyed first and then this row. With no
            // AdditionalInfo attached, only this row is removed.
            if (AdditionalInfo != null)
            {
                AdditionalInfo.Destroy();
            }

            Manager.Serializer.Destroy(this);
        }
        #endregion
    }
}
