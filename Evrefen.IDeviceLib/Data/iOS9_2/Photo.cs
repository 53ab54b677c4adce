namespace Evrefen.IDeviceLib.Data.iOS9_2
{
    #region Using directives.

    using System;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;
    using System.Drawing;

    #endregion Using directives.

    [Table(TableName = "ZGENERICASSET")]
    internal class Photo : DataBase, IPhoto, ISerialize, IDestroy
    {
        #region Constructors

        internal Photo(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        #endregion Constructors

        #region Properties

        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public UInt32? Id { get; private set; }

        [MappingField(FieldName = "Z_ENT")]
        public UInt32 AlbumNr { get; set; }

        [MappingField(FieldName = "ZUUID")]
        internal String UUID { get; set; }

        [MappingField(FieldName = "ZUNIFORMTYPEIDENTIFIER")]
        private String MediaType { get; set; }

        private const String JPEG_IMAGE = "public.jpeg";

        private const String PNG_IMAGE = "public.png";

        private const String GIF_IMAGE = "com.compuserve.gif";

        private const String QUICKTIME_MOVIE = "com.apple.quicktime-movie";

        private const String MP4_VIDEO = "public.mpeg-4";

        public PhotoMediaType Type
        {
            get
            {
                // The comparison is ordinal and case-sensitive, so a type identifier in another
                // case falls through to Unknown.
                if (String.Equals(MediaType, JPEG_IMAGE)) return PhotoMediaType.Jpeg;

                if (String.Equals(MediaType, PNG_IMAGE)) return PhotoMediaType.PNG;

                if (String.Equals(MediaType, GIF_IMAGE)) return PhotoMediaType.GIF;

                // A missing or empty type is treated as a QuickTime movie.
                if (String.Equals(MediaType, QUICKTIME_MOVIE) || (MediaType == null || string.Equals(MediaType, String.Empty)))
                    return PhotoMediaType.Quicktime;

                if (String.Equals(MediaType, MP4_VIDEO)) return PhotoMediaType.MP4;

                return PhotoMediaType.Unknown;
            }
            set
            {
                // Unknown has no case, so assigning it leaves the stored type unchanged.
                switch (value)
                {
                    case PhotoMediaType.Jpeg: MediaType = JPEG_IMAGE; break;
                    case PhotoMediaType.PNG: MediaType = PNG_IMAGE; break;
                    case PhotoMediaType.Quicktime: MediaType = QUICKTIME_MOVIE; break;
                    case PhotoMediaType.GIF: MediaType = GIF_IMAGE; break;
                    case PhotoMediaType.MP4: MediaType = MP4_VIDEO; break;
                }
            }
        }

        [MappingField(FieldName = "ZDATECREATED", CastToSQLType = "real")]
        private Double CaptureTimeInternal { get; set; }

        public DateTime CaptureTime
        {
            get
            {
                try
                {
                    // Stored capture times are seconds from 2001-01-01 UTC. For example, 86400
                    // reads as 2001-01-02 00:00 UTC before conversion to local time.
                    DateTime defaultDate = new DateTime(2001, 1, 1, 0, 0, 0);

                    defaultDate = defaultDate.AddSeconds(CaptureTimeInternal);

                    defaultDate = DateTime.SpecifyKind(defaultDate, DateTimeKind.Utc);

                    defaultDate = defaultDate.ToLocalTime();

                    return defaultDate;
                }
                catch (Exception)
                {
                }

                // Values that fall outside the DateTime range make AddSeconds throw, and the epoch
                // is returned in that case.
                return new DateTime(2001, 1, 1, 0, 0, 0);
            }
            set
            {
                DateTime date = new DateTime(2001, 1, 1, 0, 0, 0);
                // The getter converts to local time, so a local time written here is converted
                // back to UTC before the epoch is subtracted.
                DateTime utcValue = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : value;
                TimeSpan diff = utcValue.Subtract(date);

                CaptureTimeInternal = diff.TotalSeconds;
            }
        }

        [MappingField(FieldName = "ZWIDTH")]
        public Int32 Width { get; private set; }

        [MappingField(FieldName = "ZHEIGHT")]
        public Int32 Height { get; private set; }

        public Size Size
        {
            get { return new Size(Width, Height); }
            // Setting Size overwrites both dimensions at once, and they are written to ZWIDTH and
            // ZHEIGHT when the photo is serialized.
            set { Width = value.Width; Height = value.Height; }
        }        

        public Int32 UserRating { get; set; }
        
        [MappingField(FieldName = "ZORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        [MappingField(FieldName = "ZDIRECTORY")]
        public String Directory { get; set; }

        [MappingField(FieldName = "ZFILENAME")]
        public String FileName { get; set; }

        public Boolean IsDeleted { get { return false; } }

        public UInt64 FileSize { get { if (AdditionalInfo == null) return 0; return AdditionalInfo.FileSize; } }

        public FilePathInfo FilePathInfo => new FilePathInfo((Directory.IsNullOrTrimmedEmpty() ? DeviceDirectories.GetDCIMDir(Device) : (Device.IsJailbreak ? "/var/mobile/Media/" : null) + Directory), FileName, FileSize, FileType.File);

        public FilePathInfo Thumbnail => FilePathInfo;

        [MappingField(FieldName = "ZADDITIONALATTRIBUTES")]
        public UInt32 AdditionalAttributePhotoNumber { get; set; }

        [MappingField(FieldName = "ZSORTTOKEN")]
        public Decimal SortToken { get; set; }

        [MappingField(FieldName = "ZMOMENT")]
        public UInt32? MomentId { get; private set; }

        internal PhotoAdditional AdditionalInfo { get; set; }

        public PhotoAlbum Album { get; private set; }

        #endregion Properties

        #region Methods       

        public static Photo Deserialize(IDataAccess dataAccess, Int64 id)
        {
            if (dataAccess == null)
                throw new ArgumentNullException(nameof(dataAccess));

            // The filter matches the key column by its lowercase name; the result when no row
            // matches depends on the serializer.
            return dataAccess.Serializer.Deserialize<Photo>(
                new Evrefen.Serialization.Helper.Filter("z_pk", id)
            );
        }

        public static Photo[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
                throw new ArgumentNullException(nameof(dataAccess));

            return dataAccess.Serializer.DeserializeArray<Photo>();
        }

        public void Destroy()
        {
            // The additional attributes row is removed first so it is not left pointing at a photo
            // that no longer exists.
            if (AdditionalInfo != null) AdditionalInfo.Destroy();

            Manager.Serializer.Destroy<Photo>(this);
        }

        public void Serialize()
        {
            // No mode is given, so whether this inserts or updates is decided by the serializer.
            Manager.Serializer.Serialize<Photo>(this);
        }        

        #endregion Methods
    }
}
