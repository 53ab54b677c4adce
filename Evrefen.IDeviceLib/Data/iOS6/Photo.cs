/*
 * Maps one row of the ZGENERICASSET table to an IPhoto and turns its raw columns into typed
 * values: the uniform type identifier into PhotoMediaType, seconds since 1 January 2001 into a
 * local DateTime, and width and height into a Size. After deserialization, the row named by
 * ZADDITIONALATTRIBUTES is loaded as a PhotoAdditional, which then supplies FileSize and Duration.
 * Directory and FileName build a file path that is cached until either of them changes. Several
 * private columns report a non-zero default while their backing field is zero, so a new record is
 * written with those values.
 */
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using System;
using System.Drawing;
using Helper = Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS6
{
    [Table(TableName = "ZGENERICASSET")]
    internal class Photo : DataBase, IPhoto, ISerialize, IDestroy
    {
        #region var
        private string _directory;
        private string _fileName;
        private FilePathInfo _filePathInfo;

        private ushort _optimized;
        private ushort _complete;
        private ushort _savedAssetType;

        private const string JPEG_IMAGE = "public.jpeg";
        private const string PNG_IMAGE = "public.png";
        private const string GIF_IMAGE = "com.compuserve.gif";
        private const string QUICKTIME_MOVIE = "com.apple.quicktime-movie";
        private const string MP4_VIDEO = "public.mpeg-4";

        #endregion

        #region prop
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "Z_ENT")]
        public uint Z14AlbumNr { get; set; }

        [MappingField(FieldName = "Z_OPT")]
        private ushort Optimized
        {
            get
            {
                // Zero means the value was never set; it reads as 2, so a row saved from a new
                // instance gets Z_OPT 2.
                if (this._optimized == 0)
                    return 2;

                return _optimized;
            }
            set { _optimized = value; }
        }

        [MappingField(FieldName = "ZCOMPLETE")]
        private ushort Complete
        {
            get
            {
                // An unset Complete reads as 1, in the same way as Optimized.
                if (_complete == 0)
                    return 1;

                return _complete;
            }
            set { _complete = value; }
        }

        [MappingField(FieldName = "ZFLAGGED")]
        private ushort Flagged { get; set; }

        [MappingField(FieldName = "ZKIND")]
        private ushort Kind { get; set; }

        [MappingField(FieldName = "ZSAVEDASSETTYPE")]
        private ushort SavedAssetType
        {
            get
            {
                // An unset SavedAssetType reads as 3.
                if (_savedAssetType == 0)
                    return 3;

                return _savedAssetType;
            }
            set { _savedAssetType = value; }
        }

        [MappingField(FieldName = "ZTHUMBNAILINDEX")]
        private ushort ThumbnailIndex { get; set; }

        [MappingField(FieldName = "ZUUID")]
        internal byte[] UUID { get; set; }

        [MappingField(FieldName = "ZUNIFORMTYPEIDENTIFIER")]
        private string MediaType { get; set; }

        [MappingField(FieldName = "ZCLOUDPLACEHOLDERKIND")]
        private uint CloudPlaceholderKind { get; set; }

        public PhotoMediaType Type
        {
            get
            {
                if (string.Equals(this.MediaType, JPEG_IMAGE)) return PhotoMediaType.Jpeg;
                if (string.Equals(this.MediaType, PNG_IMAGE)) return PhotoMediaType.PNG;
                if (string.Equals(this.MediaType, GIF_IMAGE)) return PhotoMediaType.GIF;
                // A null or empty identifier counts as Quicktime, so a new Photo whose MediaType
                // was never set reports Quicktime, not Unknown.
                if (string.Equals(this.MediaType, QUICKTIME_MOVIE) || this.MediaType == null || string.Equals(this.MediaType, string.Empty)) return PhotoMediaType.Quicktime;
                if (string.Equals(this.MediaType, MP4_VIDEO)) return PhotoMediaType.MP4;

                return PhotoMediaType.Unknown;
            }
            set
            {
                // Unknown matches no branch, so setting it leaves MediaType as it was; every other
                // value round-trips through the getter.
                if (value == PhotoMediaType.Jpeg) this.MediaType = JPEG_IMAGE;
                else if (value == PhotoMediaType.PNG) this.MediaType = PNG_IMAGE;
                else if (value == PhotoMediaType.Quicktime) this.MediaType = QUICKTIME_MOVIE;
                else if (value == PhotoMediaType.GIF) this.MediaType = GIF_IMAGE;
                else if (value == PhotoMediaType.MP4) this.MediaType = MP4_VIDEO;
            }
        }

        [MappingField(FieldName = "ZTITLE")]
        public string Title { get; set; }

        [MappingField(FieldName = "ZDATECREATED", CastToSQLType = "real")]
        private double CaptureTimeInternal { get; set; }

        public DateTime CaptureTime
        {
            get
            {
                try
                {
                    // Example: a CaptureTimeInternal of 86400 gives 2001-01-02 00:00 UTC, which is
                    // then shifted into the machine's local zone.
                    DateTime time = new DateTime(2001, 1, 1, 0, 0, 0);
                    time = time.AddSeconds(CaptureTimeInternal);
                    time = DateTime.SpecifyKind(time, DateTimeKind.Utc);
                    return time.ToLocalTime();
                }
                catch (Exception)
                {
                    // When the stored seconds fall outside the DateTime range, AddSeconds throws
                    // and the bare reference date is returned, with no zone conversion.
                    return new DateTime(2001, 1, 1, 0, 0, 0);
                }
            }
            // A local time is converted to UTC before saving, matching the getter; other values are
            // saved without conversion.
            set
            {
                DateTime dt = new DateTime(2001, 1, 1, 0, 0, 0);
                DateTime utc = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : value;
                // The subtraction compares ticks only, so a Utc or Unspecified value is treated as
                // UTC; for example, 2001-01-01 01:00 UTC stores 3600.
                CaptureTimeInternal = (utc.Subtract(dt)).TotalSeconds;
            }
        }

        [MappingField(FieldName = "ZWIDTH")]
        public Int32 Width { get; private set; }

        [MappingField(FieldName = "ZHEIGHT")]
        public Int32 Height { get; private set; }

        public Size Size
        {
            get { return new Size(Width, Height); }
            // Width and Height have private setters, so this setter is the outside way to change
            // the stored dimensions.
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }

        public Int32 UserRating { get; set; }

        [MappingField(FieldName = "ZORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        [MappingField(FieldName = "ZDIRECTORY")]
        public string Directory
        {
            get { return _directory; }
            set
            {
                _directory = value;
                // Drops the cached path so the next FilePathInfo read rebuilds it with the new
                // value.
                _filePathInfo = null;
            }
        }

        [MappingField(FieldName = "ZFILENAME")]
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                _filePathInfo = null;
            }
        }

        public bool IsDeleted
        {
            get { return false; }
        }

        public UInt64 FileSize
        {
            get
            {
                // Zero when no additional row was loaded.
                if (AdditionalInfo == null) return 0;
                else return AdditionalInfo.FileSize;
            }
        }

        public FilePathInfo FilePathInfo
        {
            get
            {
                // Built once and then reused; only the Directory and FileName setters clear it, so
                // the FileSize captured here stays until one of them is called.
                if (_filePathInfo == null)
                {
                    // An empty Directory falls back to the device's DCIM directory. Otherwise a
                    // jailbroken device gets the media root in front, so DCIM/100APPLE becomes
                    // /var/mobile/Media/DCIM/100APPLE, and other devices use Directory unchanged
                    // because concatenating null adds nothing.
                    string path = Directory.IsNullOrTrimmedEmpty() ?
                        DeviceDirectories.GetDCIMDir(Device) :
                        ((Device.IsJailbreak ? @"/var/mobile/Media/" : null) + Directory);

                    _filePathInfo = new FilePathInfo(path, FileName, FileSize, FileType.Photo);
                }
                return _filePathInfo;
            }
        }

        public FilePathInfo Thumbnail
        {
            // The photo file itself also serves as its thumbnail path.
            get { return FilePathInfo; }
        }

        public DateTime Duration
        {
            get
            {
                // Duration lives in the additional row as a Unix-time number; without that row the
                // getter returns MinValue and the setter does nothing.
                if (AdditionalInfo == null) return DateTime.MinValue;
                else return AdditionalInfo.Duration.FromUnixDateTime();
            }
            set
            {
                if (AdditionalInfo != null)
                    AdditionalInfo.Duration = value.ToUnixDateTime();
            }
        }

        [MappingField(FieldName = "ZADDITIONALATTRIBUTES")]
        public uint AdditionalAttributePhotoNumber { get; set; }

        [MappingField(FieldName = "ZSORTTOKEN")]
        public decimal SortToken { get; set; }

        private PhotoAdditional AdditionalInfo { get; set; }

        public PhotoAlbum Album { get; private set; }
        #endregion

        internal Photo(IDataAccess dataAccess)
            : base(dataAccess)
        { }

        public new void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        public new static Photo Deserialize(IDataAccess dataAccess, Int64 id)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");

            // Looks up the row whose z_pk equals id.
            return dataAccess.Serializer.Deserialize<Photo>(new Helper.Filter("z_pk", id));
        }

        public new static Photo[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");

            return dataAccess.Serializer.DeserializeArray<Photo>();
        }

        public new void Destroy()
        {
            // The additional attributes row is removed first, then this photo's own row.
            if (AdditionalInfo != null)
                AdditionalInfo.Destroy();

            Manager.Serializer.Destroy(this);
        }

        [PostDeserialization]
        private void PostDeserialization()
        {
            // Marked to run after deserialization, when AdditionalAttributePhotoNumber already
            // holds the z_pk of the ZADDITIONALASSETATTRIBUTES row to load.
            AdditionalInfo = PhotoAdditional.Deserialize(Manager, AdditionalAttributePhotoNumber);
        }
    }
}
