/*
 * Maps a row of the ZGENERICASSET table to a photo or video on the device and back. Several
 * numeric columns read back a fixed default when the stored value is zero. The uniform type
 * identifier string is translated to and from PhotoMediaType, and the capture time is converted
 * between the stored object and a local DateTime. File size and duration come from a
 * PhotoAdditional record, which PostDeserialization loads by AdditionalAttributePhotoNumber. The
 * on-device path is built from Directory, FileName and the device, and it is cached until either
 * name changes.
 */
using System;
using System.Drawing;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS5
{
    [Table(TableName = "ZGENERICASSET")]
    internal class Photo : DataBase, IPhoto
    {
        #region Fields
        string _directory;
        string _fileName;
        FilePathInfo _filePathInfo;
        ushort _optimized;
        ushort _complete;
        ushort _savedAssetType;

        const string JPEG_IMAGE = "public.jpeg";
        const string PNG_IMAGE = "public.png";
        const string GIF_IMAGE = "com.compuserve.gif";
        const string QUICKTIME_MOVIE = "com.apple.quicktime-movie";
        const string MP4_VIDEO = "public.mpeg-4";
        #endregion

        #region Mapped Properties

        #region Common

        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "Z_ENT")]
        public uint AlbumAssetId { get; set; }

        [MappingField(FieldName = "Z_OPT")]
        ushort Optimized
        {
            get
            {
                // A stored zero reads back as 2; any other value passes through unchanged.
                return _optimized == 0 ? (ushort)2 : _optimized;
            }
            set
            {
                _optimized = value;
            }
        }

        [MappingField(FieldName = "ZCOMPLETE")]
        ushort Complete
        {
            get
            {
                // A stored zero reads back as 1; any other value passes through unchanged.
                return _complete == 0 ? (ushort)1 : _complete;
            }
            set
            {
                _complete = value;
            }
        }
        
        [MappingField(FieldName = "ZFLAGGED")]
        ushort Flagged { get; set; }

        [MappingField(FieldName = "ZKIND")]
        ushort Kind { get; set; } 

        [MappingField(FieldName = "ZSAVEDASSETTYPE")]
        ushort SavedAssetType
        {
            get
            {
                // A stored zero reads back as 3; any other value passes through unchanged.
                return _savedAssetType == 0 ? (ushort)3 : _savedAssetType;
            }
            set
            {
                _savedAssetType = value;
            }
        }

        [MappingField(FieldName = "ZTHUMBNAILINDEX")]
        ushort ThumbnailIndex { get; set; }

        [MappingField(FieldName = "ZUUID")]
        internal byte[] UUID { get; set; }

        [MappingField(FieldName = "ZUNIFORMTYPEIDENTIFIER")]
        string MediaType { get; set; }

        public PhotoMediaType Type
        {
            get
            {
                if (string.Equals(MediaType, JPEG_IMAGE)) return PhotoMediaType.Jpeg;
                if (string.Equals(MediaType, PNG_IMAGE)) return PhotoMediaType.PNG;
                else if(string.Equals(MediaType, GIF_IMAGE)) return PhotoMediaType.GIF;
                else if(string.Equals(MediaType, QUICKTIME_MOVIE) || MediaType == null || string.Equals(MediaType, string.Empty)) return PhotoMediaType.Quicktime;
                else if (string.Equals(MediaType, MP4_VIDEO)) return PhotoMediaType.MP4;
                return PhotoMediaType.Unknown;
            }
            set
            {
                // Unknown, or any other value not listed here, leaves MediaType as it was.
                if (value == PhotoMediaType.Jpeg) MediaType = JPEG_IMAGE;
                else if (value == PhotoMediaType.PNG) MediaType = PNG_IMAGE;
                else if (value == PhotoMediaType.Quicktime)MediaType = QUICKTIME_MOVIE;
                else if (value ==  PhotoMediaType.GIF) MediaType = GIF_IMAGE;
                else if (value == PhotoMediaType.MP4) MediaType = MP4_VIDEO;
            }
        }

        #endregion

        #region Info

        [MappingField(FieldName = "ZTITLE")]
        public string Title { get; set; }

        /// <summary>
        /// The column holds seconds after 2001-01-01 UTC and comes back as an object whose form
        /// depends on the stored value.
        /// </summary>
        [MappingField(FieldName = "ZDATECREATED")]
        object CaptureTimeInternal { get; set; } 

        public DateTime CaptureTime
        {
            get
            {
                // A missing value yields 2001-01-01 00:00 with Kind Unspecified, not shifted to
                // local time. The same value is returned when the conversion throws.
                if (CaptureTimeInternal == null)
                    return new DateTime(2001, 1, 1, 0, 0, 0);
                
                DateTime time;
                try
                {
                    time = new DateTime(2001, 1, 1, 0, 0, 0);
                    // Example: a stored 3600 gives 2001-01-01 01:00, which is marked UTC and then
                    // shifted to the machine's local zone.
                    time = time.AddSeconds(Convert.ToDouble(CaptureTimeInternal));
                    time = DateTime.SpecifyKind(time, DateTimeKind.Utc);
                    time = time.ToLocalTime();
                }
                catch (Exception)
                {
                    time = new DateTime(2001, 1, 1, 0, 0, 0);
                }
                return time;
            }
            set
            {
                // Stores seconds as a double. ToUniversalTime treats a DateTime of Unspecified
                // kind as local. Example: 2001-01-02 00:00 UTC stores 86400.
                CaptureTimeInternal = (value.ToUniversalTime() - new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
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

        /// <summary>
        /// Has no mapping attribute, so this value lives only on the object.
        /// </summary>
        public int UserRating { get; set; }

        [MappingField(FieldName = "ZORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        [MappingField(FieldName = "ZDIRECTORY")]
        public string Directory
        {
            get { return _directory; }
            set
            {
                _directory = value;
                // Clearing the cache forces FilePathInfo to be rebuilt with the new directory on
                // its next read. FileName does the same.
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
        #endregion

        #region Other
        public bool IsDeleted
        {
            get { return false; /* We know what we show. So for now we don't need this*/}
        }

        public ulong FileSize 
        {
            get
            {
                // Zero when no additional record was loaded.
                return AdditionalInfo == null ? 0 : AdditionalInfo.FileSize;
            }
        }

        public FilePathInfo FilePathInfo
        {
            get
            {
                if (_filePathInfo == null)
                {
                    // An empty directory falls back to the device's DCIM directory. Otherwise, on
                    // a jailbroken device the stored directory gets the media root as a prefix. On
                    // other devices it is used as stored, because concatenating null adds nothing.
                    string dir = Directory.IsNullOrTrimmedEmpty() ? DeviceDirectories.GetDCIMDir(Device) : (Device.IsJailbreak ? "/var/mobile/Media/" : null) + Directory;
                    // FileSize is captured at this moment, so the cached object keeps that size
                    // until Directory or FileName is set again.
                    _filePathInfo = new FilePathInfo(dir, FileName, FileSize, FileType.Photo);
                }
                return _filePathInfo;
            }
        }

        /// <summary>
        /// Returns the same cached object as FilePathInfo.
        /// </summary>
        public FilePathInfo Thumbnail { get { return FilePathInfo; /*this seems to be always the same*/} }
        #endregion

        #region v4x Compatibility

        public DateTime Duration
        {
            get
            {
                // Falls back to DateTime.MinValue when there is no additional record, and the
                // setter does nothing in that case.
                return AdditionalInfo == null ? DateTime.MinValue : AdditionalInfo.Duration.FromUnixDateTime();
            }
            set
            {
                if (AdditionalInfo != null)
                    AdditionalInfo.Duration= value.ToUnixDateTime();
            }
        }
        #endregion

        #region Reference Properties
        [MappingField(FieldName = "ZADDITIONALATTRIBUTES")] 
        public uint AdditionalAttributePhotoNumber { get; set; }

        [MappingField(FieldName = "ZSORTTOKEN")] 
        public decimal SortToken { get; set; }

        PhotoAdditional AdditionalInfo { get; set; }

        public PhotoAlbum Album { get; private set; }

        #endregion
        #endregion

        #region Constructor
        internal Photo(IDataAccess dataAccess)
            : base(dataAccess)
        { }
        #endregion

        #region Data
        public void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }
        public static Photo Deserialize(IDataAccess dataAccess, long id)
        {
            // Both static loaders reject a null data-access object with ArgumentNullException
            // before the serializer is touched.
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");
            return dataAccess.Serializer.Deserialize<Photo>("z_pk".GetFilter(id));
        }
        public static Photo[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");
            return dataAccess.Serializer.DeserializeArray<Photo>();
        }
        #endregion

        public void Destroy()
        {
            // The additional record is destroyed before the asset row itself.
            if (AdditionalInfo != null)
                AdditionalInfo.Destroy();
            Manager.Serializer.Destroy(this);
        }

        [PostDeserialization]
        void PostDeserialization()
        {
            // Runs after the serializer fills the mapped fields, so AdditionalAttributePhotoNumber
            // is already set when this lookup happens.
            AdditionalInfo = PhotoAdditional.Deserialize(Manager, AdditionalAttributePhotoNumber);
        }
    }
 
}
