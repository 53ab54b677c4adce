namespace Evrefen.IDeviceLib.Data.iOS9
{
    #region Using directives.

    using System;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;
    using System.Drawing;

    #endregion Using directives.

    /// <seealso cref="Evrefen.IDeviceLib.Data.DataBase" />
    /// <seealso cref="Evrefen.IDeviceLib.IPhoto" />
    /// <seealso cref="Evrefen.Serialization.ISerialize" />
    /// <seealso cref="Evrefen.IDeviceLib.IDestroy" />   
    [Table(TableName = "ZGENERICASSET")]
    internal class Photo : DataBase, IPhoto, ISerialize, IDestroy
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Photo" /> class.
        /// </summary>
        /// <param name="dataAccess">The data access.</param>
        internal Photo(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the primary key of this instance
        /// </summary>
        /// <value>
        /// The primary key.
        /// </value>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public UInt32? Id { get; private set; }

        /// <summary>
        /// Gets the album number of the photo
        /// </summary>
        /// <value>
        /// The album number.
        /// </value>
        [MappingField(FieldName = "Z_ENT")]
        public UInt32 AlbumNr { get; set; }

        /// <summary>
        /// Gets or sets the UU id.
        /// </summary>
        /// <value>
        /// The UU id.
        /// </value>
        [MappingField(FieldName = "ZUUID")]
        internal String UUID { get; set; }

        /// <summary>
        /// Gets or sets the type identifier.
        /// </summary>
        /// <value>
        /// The type identifier.
        /// </value>
        [MappingField(FieldName = "ZUNIFORMTYPEIDENTIFIER")]
        private String MediaType { get; set; }

        /// <summary>
        /// The jpeg image
        /// </summary>
        private const String JPEG_IMAGE = "public.jpeg";

        /// <summary>
        /// The png image
        /// </summary>
        private const String PNG_IMAGE = "public.png";

        /// <summary>
        /// The gif image
        /// </summary>
        private const String GIF_IMAGE = "com.compuserve.gif";

        /// <summary>
        /// The quicktime movie
        /// </summary>
        private const String QUICKTIME_MOVIE = "com.apple.quicktime-movie";

        /// <summary>
        /// The MP4 video
        /// </summary>
        private const String MP4_VIDEO = "public.mpeg-4";

        /// <summary>
        /// Gets the type of the media.
        /// </summary>
        /// <value>
        /// The type of the media.
        /// </value>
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

        /// <summary>
        /// Gets or sets the date created.
        /// </summary>
        /// <value>
        /// The date created.
        /// </value>
        [MappingField(FieldName = "ZDATECREATED", CastToSQLType = "real")]
        private Double CaptureTimeInternal { get; set; }

        /// <summary>
        /// Gets the capture time.
        /// </summary>
        /// <value>
        /// The capture time.
        /// </value>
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

        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        [MappingField(FieldName = "ZWIDTH")]
        public Int32 Width { get; private set; }

        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        [MappingField(FieldName = "ZHEIGHT")]
        public Int32 Height { get; private set; }

        /// <summary>
        /// Gets the size of the media.
        /// </summary>
        /// <value>
        /// The size of the media.
        /// </value>
        public Size Size
        {
            get { return new Size(Width, Height); }
            // Setting Size overwrites both dimensions at once, and they are written to ZWIDTH and
            // ZHEIGHT when the photo is serialized.
            set { Width = value.Width; Height = value.Height; }
        }        

        /// <summary>
        /// Gets the rating.
        /// </summary>
        /// <value>
        /// The rating.
        /// </value>
        public Int32 UserRating { get; set; }
        
        /// <summary>
        /// Gets or sets the orientation.
        /// </summary>
        /// <value>
        /// The orientation.
        /// </value>
        [MappingField(FieldName = "ZORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        /// <summary>
        /// Gets or sets the directory.
        /// </summary>
        /// <value>
        /// The directory.
        /// </value>
        [MappingField(FieldName = "ZDIRECTORY")]
        public String Directory { get; set; }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        [MappingField(FieldName = "ZFILENAME")]
        public String FileName { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is deleted.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is deleted; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsDeleted { get { return false; } }

        /// <summary>
        /// Gets the size of the file.
        /// </summary>
        /// <value>
        /// The size of the file.
        /// </value>
        public UInt64 FileSize { get { if (AdditionalInfo == null) return 0; return AdditionalInfo.FileSize; } }

        /// <summary>
        /// Gets the file path info.
        /// </summary>
        /// <value>
        /// The media.
        /// </value>
        public FilePathInfo FilePathInfo => new FilePathInfo((Directory.IsNullOrTrimmedEmpty() ? DeviceDirectories.GetDCIMDir(Device) : (Device.IsJailbreak ? "/var/mobile/Media/" : null) + Directory), FileName, FileSize, FileType.File);

        /// <summary>
        /// Gets the thumbnail path info.
        /// </summary>
        /// <value>
        /// The thumbnail path info.
        /// </value>
        public FilePathInfo Thumbnail => FilePathInfo;

        /// <summary>
        /// Gets or sets the additional attributes photo number.
        /// </summary>
        /// <value>
        /// The additional attributes photo number.
        /// </value>
        [MappingField(FieldName = "ZADDITIONALATTRIBUTES")]
        public UInt32 AdditionalAttributePhotoNumber { get; set; }

        /// <summary>
        /// Gets or sets the sort token.
        /// </summary>
        /// <value>
        /// The sort token.
        /// </value>
        [MappingField(FieldName = "ZSORTTOKEN")]
        public Decimal SortToken { get; set; }

        /// <summary>
        /// Gets the moment identifier.
        /// </summary>
        /// <value>
        /// The moment identifier.
        /// </value>
        [MappingField(FieldName = "ZMOMENT")]
        public UInt32? MomentId { get; private set; }

        /// <summary>
        /// Gets the additional information
        /// </summary>
        /// <value>
        /// The information.
        /// </value>
        internal PhotoAdditional AdditionalInfo { get; set; }

        /// <summary>
        /// Gets or sets the album.
        /// </summary>
        /// <value>
        /// The album.
        /// </value>
        public PhotoAlbum Album { get; private set; }

        #endregion Properties

        #region Methods       

        /// <summary>
        /// Retrieves a specific photo by id.
        /// </summary>
        /// <param name="dataAccess">The data access.</param>
        /// <param name="id">The id.</param>
        /// <returns>
        /// returns the <see cref="Photo"/>
        /// </returns>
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

        /// <summary>
        /// Retrieves all photos.
        /// </summary>
        /// <param name="dataAccess">The data access.</param>
        /// <returns>returns the <see cref="Photo"/></returns>
        /// <exception cref="System.ArgumentNullException">dataAccess</exception>
        public static Photo[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
                throw new ArgumentNullException(nameof(dataAccess));

            return dataAccess.Serializer.DeserializeArray<Photo>();
        }

        /// <summary>
        /// Destroys this instance.
        /// </summary>
        public void Destroy()
        {
            // The additional attributes row is removed first so it is not left pointing at a photo
            // that no longer exists.
            if (AdditionalInfo != null) AdditionalInfo.Destroy();

            Manager.Serializer.Destroy<Photo>(this);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        public void Serialize()
        {
            // No mode is given, so whether this inserts or updates is decided by the serializer.
            Manager.Serializer.Serialize<Photo>(this);
        }        

        #endregion Methods
    }
}
