using System;
using System.Drawing;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS8
{
    /// <summary>
    /// Maps one row of ZGENERICASSET. Unset numeric fields fall back to fixed nonzero defaults, so
    /// a new photo is written with those values rather than zeros.
    /// </summary>
    [Table(TableName = "ZGENERICASSET")]
    internal class Photo : DataBase, IPhoto, ISerialize, IDestroy
    {
        #region Konstanten

        /// <summary>
        /// JPEG Bild
        /// </summary>
        private const string JPEG_IMAGE = "public.jpeg";

        /// <summary>
        /// PNG Bild
        /// </summary>
        private const string PNG_IMAGE = "public.png";

        /// <summary>
        /// GIF Bild
        /// </summary>
        private const string GIF_IMAGE = "com.compuserve.gif";

        /// <summary>
        /// Quicktime Film (auch für Bilder)
        /// </summary>
        private const string QUICKTIME_MOVIE = "com.apple.quicktime-movie";

        /// <summary>
        /// Mp4 Video
        /// </summary>
        private const string MP4_VIDEO = "public.mpeg-4";

        #endregion Konstanten

        #region Properties

        /// <summary>
        /// Z_PK
        /// </summary>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        /// <summary>
         /// z_ent
         /// </summary>
         [MappingField(FieldName = "Z_ENT")]
         public uint AlbumNr { get; set; }


        /// <summary>
        /// Z_OPT
        /// </summary>
        [MappingField(FieldName = "Z_OPT")]
        private ushort Optimized
        {
            get
            {
                // A stored 0 counts as unset and reads as 2. This means 0 itself can never be
                // written to Z_OPT.
                return _optimized == 0 ? (ushort)2 : _optimized;
            }
            set { _optimized = value; }
        }
        private ushort _optimized;

        /// <summary>
        /// ZCOMPLETE
        /// </summary>
        [MappingField(FieldName = "ZCOMPLETE")]
        private ushort Complete
        {
            get
            {
                // A stored 0 counts as unset and reads as 1, so ZCOMPLETE is never written as 0.
                return _complete == 0 ? (ushort)1 : _complete;
            }
            set { _complete = value; }
        }
        private ushort _complete;

        /// <summary>
        /// ZKIND
        /// </summary>
        [MappingField(FieldName = "ZKIND")]
        private ushort Kind { get; set; }


        /// <summary>
        /// ZSAVEDASSETTYPE
        /// </summary>
        [MappingField(FieldName = "ZSAVEDASSETTYPE")]
        private ushort SavedAssetType
        {
            get
            {
                // A stored 0 counts as unset and reads as 3, so ZSAVEDASSETTYPE is never written
                // as 0.
                return _savedAssetType == 0 ? (ushort)3 : _savedAssetType;
            }
            set { _savedAssetType = value; }
        }
        private ushort _savedAssetType;

        /// <summary>
        /// ZTHUMBNAILINDEX
        /// </summary>
        [MappingField(FieldName = "ZTHUMBNAILINDEX")]
        private ushort ThumbnailIndex { get; set; }

        /// <summary>
        /// ZUUID
        /// </summary>
        [MappingField(FieldName = "ZUUID")]
        internal string UUID { get; set; }

        /// <summary>
        /// ZUNIFORMTYPEIDENTIFIER
        /// </summary>
        [MappingField(FieldName = "ZUNIFORMTYPEIDENTIFIER")]
        private string MediaType { get; set; }

        /// <summary>
        /// Medien Type
        /// </summary>
        public PhotoMediaType Type
        {
            get
            {
                // Matching is ordinal and case-sensitive, so "PUBLIC.JPEG" falls through to
                // Unknown.
                if (string.Equals(MediaType, JPEG_IMAGE))
                    return PhotoMediaType.Jpeg;
                if (string.Equals(MediaType, PNG_IMAGE))
                    return PhotoMediaType.PNG;
                if (string.Equals(MediaType, GIF_IMAGE))
                    return PhotoMediaType.GIF;
                // A missing or empty type identifier is read as Quicktime, not Unknown.
                if (string.Equals(MediaType, QUICKTIME_MOVIE) || string.Equals(MediaType, null) || string.Equals(MediaType, string.Empty))
                    return PhotoMediaType.Quicktime;
                return string.Equals(MediaType, MP4_VIDEO) ? PhotoMediaType.MP4 : PhotoMediaType.Unknown;
            }
            set
            {
                // Unknown and any other unlisted value leave MediaType unchanged. Reading it back
                // then gives the old type, not Unknown.
                if (value == PhotoMediaType.Jpeg) MediaType = JPEG_IMAGE;
                else if (value == PhotoMediaType.PNG) MediaType = PNG_IMAGE;
                else if (value == PhotoMediaType.Quicktime) MediaType = QUICKTIME_MOVIE;
                else if (value == PhotoMediaType.GIF) MediaType = GIF_IMAGE;
                else if (value == PhotoMediaType.MP4) MediaType = MP4_VIDEO;
            }
        }


        /// <summary>
        /// ZDATECREATED as double
        /// </summary>
        [MappingField(FieldName = "ZDATECREATED", CastToSQLType = "real")]
        private double CaptureTimeInternal { get; set; }

        /// <summary>
        /// Aufnahmezeit
        /// </summary>
        public DateTime CaptureTime
        {
            get
            {
                try
                {
                    // ZDATECREATED holds seconds since 2001-01-01 00:00 UTC. For example, 86400
                    // gives 2001-01-02 00:00 UTC, which is then shown in local time.
                    var days = new DateTime(2001, 1, 1, 0, 0, 0);
                    // Fractional seconds are kept. A value outside the DateTime range throws here.
                    days = days.AddSeconds(CaptureTimeInternal);
                    days = DateTime.SpecifyKind(days, DateTimeKind.Utc);
                    return days.ToLocalTime();
                }
                catch (Exception)
                {
                    // On overflow the reference date itself is returned, with an unspecified kind
                    // and no local conversion.
                    return new DateTime(2001, 1, 1, 0, 0, 0);
                }
            }
            set
            {
                // The value is converted to UTC first, so the stored seconds are measured from
                // 2001-01-01 00:00 UTC.
                var days = new DateTime(2001, 1, 1, 0, 0, 0);
                CaptureTimeInternal = value.ToUniversalTime().Subtract(days).TotalSeconds;
            }
        }


        /// <summary>
        /// ZWIDTH
        /// </summary>
        [MappingField(FieldName = "ZWIDTH")]
        public int Width { get; private set; }

        /// <summary>
        /// ZHEIGHT
        /// </summary>
        [MappingField(FieldName = "ZHEIGHT")]
        public int Height { get; private set; }

        /// <summary>
        /// Größe
        /// </summary>
        public Size Size
        {
            get { return new Size(Width, Height); }
            set
            {
                // Width and Height are only set together through Size, or by the mapper.
                Width = value.Width;
                Height = value.Height;
            }
        }

        /// <summary>
        /// Nutzer Bewertung
        /// </summary>
        public int UserRating { get; set; }

        /// <summary>
        /// ZORIENTATION
        /// </summary>
        [MappingField(FieldName = "ZORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }


        /// <summary>
        /// ZDIRECTORY
        /// </summary>
        [MappingField(FieldName = "ZDIRECTORY")]
        public string Directory
        {
            get { return _directory; }
            set
            {
                _directory = value;
                // Clears the cached path so the next FilePathInfo read rebuilds it from the new
                // directory.
                _filePathInfo = null;
            }
        }
        private string _directory;

        /// <summary>
        /// ZFILENAME
        /// </summary>
        [MappingField(FieldName = "ZFILENAME")]
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                // Clears the cached path so the next FilePathInfo read rebuilds it from the new
                // file name.
                _filePathInfo = null;
            }
        }
        private string _fileName;

        /// <summary>
        /// Ist gelöscht
        /// </summary>
        /// <value><c>true</c> wenn Datensatz als gelöscht markiert ist.</value>

        public bool IsDeleted
        {
            get { return false; }
        }

        /// <summary>
        /// Dateigröße
        /// </summary>
        public ulong FileSize
        {
            // Without the additional attributes row the size is reported as 0.
            get { return (AdditionalInfo == null) ? 0 : AdditionalInfo.FileSize; }
        }

        /// <summary>
        /// Dateipfad
        /// </summary>
        public FilePathInfo FilePathInfo
        {
            get
            {
                if (_filePathInfo == null)
                {
                    // An empty or whitespace directory resolves to the device's DCIM directory. On
                    // a jailbroken device a relative directory such as "DCIM/100APPLE" becomes
                    // "/var/mobile/Media/DCIM/100APPLE". Otherwise the directory is used as
                    // stored, because null + string yields the string.
                    var path = Directory.IsNullOrTrimmedEmpty() ? DeviceDirectories.GetDCIMDir(Device) : (Device.IsJailbreak ? "/var/mobile/Media/" : null) + Directory;
                    // The result is cached. Only the Directory and FileName setters reset it, so
                    // later changes to the file size or device state are not picked up.
                    _filePathInfo = new FilePathInfo(path, FileName, FileSize, FileType.Photo);
                }
                return _filePathInfo;
            }
        }
        private FilePathInfo _filePathInfo;

        /// <summary>
        /// Vorschau Pfad
        /// </summary>
        public FilePathInfo Thumbnail
        {
            // The thumbnail resolves to the same path object as the full file.
            get { return FilePathInfo; }
        }

        /// <summary>
        /// ZADDITIONALATTRIBUTES
        /// </summary>
        [MappingField(FieldName = "ZADDITIONALATTRIBUTES")]
        public uint AdditionalAttributePhotoNumber { get; set; }

        /// <summary>
        /// ZSORTTOKEN
        /// </summary>
        [MappingField(FieldName = "ZSORTTOKEN")]
        public Decimal SortToken { get; set; }

        /// <summary>
        /// ZMOMENT
        /// </summary>
        [MappingField(FieldName = "ZMOMENT")]
        public uint? MomentId { get; private set; }

        //------------------------------------------------------------------------
        // weitere interne Informationen
        internal PhotoAdditional AdditionalInfo { get; set; }

        public PhotoAlbum Album { get; private set; }
        #endregion Properties

        #region Methods

        /// <summary>
         /// Initializes a new instance of the <see cref="Photo" /> class.
         /// </summary>
         /// <param name="dataAccess">Der Manager.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dataAccess"/>, der Wert ist <see langword="null" /></exception>
        internal Photo(IDataAccess dataAccess) : base(dataAccess) { ;}

        /// <summary>
        /// Serializiert die Instanz
        /// </summary>
        public void Serialize()
        {
            // Writes through the manager given to the constructor, not the dataAccess passed to
            // Deserialize.
            Manager.Serializer.Serialize(this);
        }

        /// <summary>
        /// Lädt Eigenschaften der Klasse Photo
        /// </summary>
        /// <param name="dataAccess">ADatabase</param>
        /// <param name="id">Die Id des gewünschen Fotos.</param>
        /// <returns>Die gewünschen Informationen.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dataAccess"/>, der Wert ist <see langword="null" /></exception>
        public static Photo Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null) throw new ArgumentNullException("dataAccess");
            // Loads by primary key.
            return dataAccess.Serializer.Deserialize<Photo>(new Filter("z_pk", id));
        }

        /// <summary>
        /// Lädt Eigenschaften der Klasse Photo
        /// </summary>
        /// <param name="dataAccess">ADatabase</param>
        /// <returns>Die gewünschen Informationen.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dataAccess"/>, der Wert ist <see langword="null" /></exception>
        public static Photo[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException("dataAccess");
            return dataAccess.Serializer.DeserializeArray<Photo>();
        }

        /// <summary>
        /// Löscht den Datensatz.
        /// </summary>
        public void Destroy()
        {
            // The additional attributes row is deleted before the photo row itself. A photo
            // without one skips that step.
            if (AdditionalInfo!=null)
                AdditionalInfo.Destroy();
            Manager.Serializer.Destroy(this);
        }
        #endregion
    }
}
