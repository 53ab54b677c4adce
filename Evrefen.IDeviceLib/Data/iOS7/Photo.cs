/*
 * Maps one row of the ZGENERICASSET table to a photo or video object that the serializer fills and
 * writes back through the MappingField properties. Typed views sit on top of the raw columns: Type
 * turns the identifier string into an enum, CaptureTime turns stored seconds into a DateTime, and
 * Size pairs Width and Height. FilePathInfo builds the device path from Directory, FileName and
 * the size held in AdditionalInfo, and caches the result until Directory or FileName changes.
 * Serialize, Deserialize and Destroy all go through the serializer of the IDataAccess given to the
 * constructor.
 */
using System;
using System.Drawing;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Evrefen.Serialization.Serializer;

namespace Evrefen.IDeviceLib.Data.iOS7
{
    /// <summary>
    /// Foto auf dem IDevice
    /// </summary>
    [Table(TableName = "ZGENERICASSET")]
    internal class Photo : DataBase, IPhoto, ISerialize, IDestroy
    {
        private string _directory;
        private string _fileName;
        /// <summary>
        /// Cache for the FilePathInfo getter; the Directory and FileName setters set it back to
        /// null so the next read rebuilds it.
        /// </summary>
        private FilePathInfo _filePathInfo;
        private ushort _optimized;
        private ushort _complete;
        private ushort _savedAssetType;
        #region Type

        /// <summary>
        /// These are the exact strings stored in ZUNIFORMTYPEIDENTIFIER; the Type getter and setter
        /// compare and assign against them.
        /// </summary>
        private const string JPEG_IMAGE = "public.jpeg";
        private const string PNG_IMAGE = "public.png";
        private const string GIF_IMAGE = "com.compuserve.gif";
        private const string QUICKTIME_MOVIE = "com.apple.quicktime-movie";
        private const string MP4_VIDEO = "public.mpeg-4";

        /// <summary>
        /// Erhält die Datensatz-ID
        /// </summary>
        [MappingField(FieldName = "Z_PK", IsPrimaryKey = true, IsIdentity = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "Z_ENT")]
        public uint AlbumNr { get; set; }

        /// <summary>
        /// A stored zero is reported as 2, so a row the serializer writes from a fresh instance
        /// gets 2 in Z_OPT instead of 0.
        /// </summary>
        [MappingField(FieldName = "Z_OPT")]
        private ushort Optimized
        {
            get { return _optimized == 0 ? (ushort) 2 : _optimized; }
            set { _optimized = value; }
        }
        
        /// <summary>
        /// Same zero substitution as Optimized: an unset field reads back as 1.
        /// </summary>
        [MappingField(FieldName = "ZCOMPLETE")]
        private ushort Complete
        {
            get { return _complete == 0 ? (ushort) 1 : _complete; }
            set { _complete = value; }
        }

        [MappingField(FieldName = "ZKIND")]
        private ushort Kind { get; set; }
        
        /// <summary>
        /// Same zero substitution: an unset field reads back as 3.
        /// </summary>
        [MappingField(FieldName = "ZSAVEDASSETTYPE")]
        private ushort SavedAssetType
        {
            get { return _savedAssetType == 0 ? (ushort) 3 : _savedAssetType; }
            set { _savedAssetType = value; }
        }

        [MappingField(FieldName = "ZTHUMBNAILINDEX")]
        private ushort ThumbnailIndex { get; set; }

        [MappingField(FieldName = "ZUUID")]
        internal byte[] UUID { get; set; }
        
        /// <summary>
        /// Datenträgertyp des Fotos
        /// </summary>
        [MappingField(FieldName = "ZUNIFORMTYPEIDENTIFIER")]
        private String MediaType { get; set; }

        [MappingField(FieldName = "ZCLOUDPLACEHOLDERKIND")]
        private UInt32 CloudPlaceholderKind { get; set; }

        /// <summary>
        /// Erhält oder setzt den Typ des Fotos
        /// </summary>
        public PhotoMediaType Type
        {
            // Comparison is ordinal and case-sensitive, so "public.JPEG" falls through to Unknown;
            // a null or empty MediaType counts as Quicktime.
            get
            {
                if (String.Equals(this.MediaType, JPEG_IMAGE))
                    return PhotoMediaType.Jpeg;
                if (String.Equals(this.MediaType, PNG_IMAGE))
                    return PhotoMediaType.PNG;
                if (String.Equals(this.MediaType, GIF_IMAGE))
                    return PhotoMediaType.GIF;
                if (String.Equals(this.MediaType, QUICKTIME_MOVIE) || this.MediaType == null || String.Equals(this.MediaType, String.Empty))
                    return PhotoMediaType.Quicktime;
                if (String.Equals(this.MediaType, MP4_VIDEO))
                    return PhotoMediaType.MP4;
                
                return PhotoMediaType.Unknown;
            }
            // PhotoMediaType.Unknown, or any value not listed here, leaves MediaType as it was.
            set
            {
                if (value == PhotoMediaType.Jpeg)
                    this.MediaType = JPEG_IMAGE;
                else if (value == PhotoMediaType.PNG)
                    this.MediaType = PNG_IMAGE;
                else if (value == PhotoMediaType.Quicktime)
                    this.MediaType = QUICKTIME_MOVIE;
                else if (value == PhotoMediaType.GIF)
                    this.MediaType = GIF_IMAGE;
                else if (value == PhotoMediaType.MP4)
                    this.MediaType = MP4_VIDEO;
            }
        }

        /// <summary>
        /// Stored as a real number of seconds after the fixed origin used by CaptureTime.
        /// </summary>
        [MappingField(FieldName = "ZDATECREATED", CastToSQLType = "real")]
        private double CaptureTimeInternal { get; set; }

        /// <summary>
        /// Erhält oder setzt den Zeitpunkt der Erstellung der Aufnahme
        /// </summary>
        public DateTime CaptureTime
        {
            get
            {
                // Example: a stored 3600 gives origin plus one hour, marked as UTC and then
                // shifted to local time. If AddSeconds leaves the DateTime range, the catch
                // returns the origin itself with an unspecified Kind and no local conversion.
                try
                {
                    var result = new DateTime(2001, 1, 1, 0, 0, 0);
                    result = result.AddSeconds(CaptureTimeInternal);
                    result = DateTime.SpecifyKind(result, DateTimeKind.Utc);
                    return result.ToLocalTime();
                }
                catch (Exception) { return new DateTime(2001, 1, 1, 0, 0, 0); }
            }
            // A local time is converted to UTC before storing; any other Kind is taken as UTC.
            set
            {
                if (value.Kind == DateTimeKind.Local)
                    value = value.ToUniversalTime();
                // Example: a UTC value one day after the origin stores 86400; fractional seconds
                // are kept because TotalSeconds is a double.
                var originDate = new DateTime(2001, 1, 1, 0, 0, 0);
                CaptureTimeInternal = value.Subtract(originDate).TotalSeconds;
            }
        }

        [MappingField(FieldName = "ZWIDTH")]
        public int Width { get; private set; }

        [MappingField(FieldName = "ZHEIGHT")]
        public int Height { get; private set; }

        /// <summary>
        /// Width and Height have private setters, so outside the serializer this setter is the only
        /// way to change them.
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
        /// Nicht unterstützt!
        /// </summary>
        public int UserRating { get; set; }

        [MappingField(FieldName = "ZORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        #endregion


        /// <summary>
        /// Erhält das Verzeichnis des Fotos
        /// </summary>
        [MappingField(FieldName = "ZDIRECTORY")]
        public String Directory
        {
            get { return _directory; }
            set
            {
                _directory = value;
                _filePathInfo = null;
            }
        }

        [MappingField(FieldName = "ZFILENAME")]
        public String FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                _filePathInfo = null;
            }
        }
        
        /// <summary>
        /// Erhält den Wert, ob das Foto gelöscht wurde
        /// </summary>
        public bool IsDeleted
        {
            // Always false, whatever the row holds.
            get { return false; }
        }

        /// <summary>
        /// Erhält die Größe des Fotos
        /// </summary>
        public UInt64 FileSize
        {
            // 0 when no AdditionalInfo is attached.
            get { return this.AdditionalInfo == null ? 0UL : this.AdditionalInfo.FileSize; }
        }

        /// <summary>
        /// Erhält die Dateipfadinformationen zu diesem Foto
        /// </summary>
        public FilePathInfo FilePathInfo
        {
            get
            {
                if (this._filePathInfo == null)
                {
                    // A blank Directory uses the device DCIM directory. Otherwise a jailbroken
                    // device gets a fixed media-root prefix before Directory, and a normal device
                    // uses Directory alone, because concatenating null adds nothing.
                    var path = this.Directory.IsNullOrTrimmedEmpty() ?
                        DeviceDirectories.GetDCIMDir(this.Device) :
                        (this.Device.IsJailbreak ? "/var/mobile/Media/" : null) + this.Directory;
                    // FileSize is read only at build time, so changing AdditionalInfo later has no
                    // effect on the cached value until Directory or FileName is set again.
                    this._filePathInfo = new FilePathInfo(path, this.FileName, this.FileSize, FileType.Multimedia);
                }
                return this._filePathInfo;
            }
        }

        /// <summary>
        /// Returns the same cached FilePathInfo instance as the photo itself.
        /// </summary>
        public FilePathInfo Thumbnail
        {
            get { return this.FilePathInfo; }
        }

        /// <summary>
        /// Erhält oder setzt die Zeichenfolge der Dauer des Videos, nachdem es codiert wurde
        /// </summary>
        public DateTime Duration
        {
            // Reads DateTime.MinValue without AdditionalInfo; the setter then does nothing, so the
            // value is lost.
            get { return this.AdditionalInfo == null ? DateTime.MinValue : this.AdditionalInfo.Duration.FromUnixDateTime(); }
            set { if (this.AdditionalInfo != null) this.AdditionalInfo.Duration = value.ToUnixDateTime(); }
        }

        [MappingField(FieldName = "ZADDITIONALATTRIBUTES")]
        public uint AdditionalAttributePhotoNumber { get; set; }

        [MappingField(FieldName = "ZSORTTOKEN")]
        public Decimal SortToken { get; set; }

        [MappingField(FieldName = "ZMOMENT")]
        public uint? MomentId { get; private set; }

        /// <summary>
        /// Has no MappingField, so it is not part of this row; Destroy removes it separately.
        /// </summary>
        internal PhotoAdditional AdditionalInfo { get; set; }

        public PhotoAlbum Album { get; private set; } 

        internal Photo(IDataAccess dataAccess) 
            : base(dataAccess)
        {}

        /// <summary>
        /// Speichert diese Instanz in die Datenbank
        /// </summary>
        public void Serialize()
        {
            // Writes through the Manager of the base class, not through an IDataAccess argument.
            Manager.Serializer.Serialize(this);
        }

        public static Photo Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");
            // Looks the row up by primary key column z_pk.
            return dataAccess.Serializer.Deserialize<Photo>(new Filter("z_pk", id));
        }

        public static Photo[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");
            return dataAccess.Serializer.DeserializeArray<Photo>();
        }

        public void Destroy()
        {
            // The attached additional row is destroyed before this asset row.
            if (this.AdditionalInfo != null) this.AdditionalInfo.Destroy();
            this.Manager.Serializer.Destroy(this);
        }
    }
}
