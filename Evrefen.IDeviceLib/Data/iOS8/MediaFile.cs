/*
 * Maps one row of the base_location table to a media file and pairs it with a MediaData object
 * that supplies the file's name and size. Name and Size read through the attached MediaData when
 * it is present, and FullFilePath joins Location and Name into a path. The static Deserialize
 * overloads load every row, one row by base_location_id, the row named by a MediaData's item, or
 * the file whose MediaData location contains a given file name. Serialize and Destroy hand the
 * object to the manager's serializer.
 */
using System;
using System.IO;
using Evrefen.Serialization;
using Serializer = Evrefen.Serialization.Serializer;
using Helper = Evrefen.Serialization.Helper;
using Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data.iOS8
{
    [Serializable]
    [Table(TableName = "base_location")]
    class MediaFile : MediaCacheBase, ICloneable, IMediaFile, IFileInfo, ISerialize
    {
        /// <summary>
        /// Linked MediaData, set by the second constructor, SetMediaData or Deserialize(manager,
        /// mediaData); while it is null, Size reads 0 and ignores writes.
        /// </summary>
        private MediaData _mediaData;
        private string _name;

        [MappingField(FieldName = "base_location_id", IsPrimaryKey = true, IsIdentity = true)]
        public long? ID { get; set; }

        [MappingField(FieldName = "path")]
        public string Location { get; set; }

        public string Name
        {
            get
            {
                // A directly set name takes precedence over the MediaData file name.
                if (_name != null) return _name;

                if (_mediaData == null) return null;
                else return _mediaData.FileName;
            }

            set
            {
                _name = value;

                // Writes the new name through to the MediaData too, so both report the same name
                // afterwards.
                if (_mediaData != null) _mediaData.FileName = value;
            }
        }

        public FileExtensionType ExtensionType
        {
            get
            {
                // The match ignores case, so ".MP3" gives MP3; a null Extension matches nothing
                // and yields Unknown.
                if (string.Equals(Extension, ".mp3", StringComparison.InvariantCultureIgnoreCase)) return FileExtensionType.MP3;
                else if (string.Equals(Extension, ".m4a", StringComparison.InvariantCultureIgnoreCase)) return FileExtensionType.M4A;
                else if (string.Equals(Extension, ".m4r", StringComparison.InvariantCultureIgnoreCase)) return FileExtensionType.M4R;
                else if (string.Equals(Extension, ".m4b", StringComparison.InvariantCultureIgnoreCase)) return FileExtensionType.M4B;
                return FileExtensionType.Unknown;
            }

            set
            {
            }
        }

        public string Extension
        {
            // Path.GetExtension keeps the dot: "a/b.M4A" gives ".M4A", and a null Name gives null.
            get { return Path.GetExtension(Name); }
        }

        public MediaFileFormat MediaFileFormat { get; set; }

        public int? SubID { get; set; }

        public long BaseLocationID
        {
            // An unsaved file with a null ID reads as 0 here.
            get { return ID.GetValueOrDefault(); }
            set { ID = value; }
        }

        public int LocationType { get; set; }

        public ulong Size
        {
            get
            {
                if (_mediaData == null)
                    return 0;
                return _mediaData.Size;
            }
            set
            {
                if (_mediaData == null)
                    return;
                _mediaData.Size = value;
            }
        }

        public string FullFilePath
        { 
            get
            {
                switch (MediaFileFormat)
                {
                    // Ringtones use Location as given, e.g. Location "R" and Name "x.m4r" give
                    // "R/x.m4r"; every other format is placed under the device media directory as
                    // "{mediaDir}/{Location}/{Name}".
                    case MediaFileFormat.Ringtone: return String.Format("{0}/{1}", Location, Name);
                    default: return String.Format("{0}/{1}/{2}", DeviceDirectories.GetMediaDir(Device), Location, Name);
                }
            }
        }

        public object Tag { get; set; }

        public FileType Type
        {
            get { return FileType.File; }
        }

        public MediaFile(IDataAccess manager)
            : base(manager)
        { }

        public MediaFile(IDataAccess manager, MediaData mediaData)
            : this(manager)
        {
            // Sets the back-reference so mediaData.File returns this object, which the file-name
            // Deserialize overload relies on.
            _mediaData = mediaData;
            if (mediaData != null)
                mediaData.File = this;
        }

        internal static MediaFile[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<MediaFile>();
        }

        static MediaFile Deserialize(IDataAccess manager, long baseLocationId)
        {
            return manager.Serializer.Deserialize<MediaFile>(new Helper.Filter("base_location_id", baseLocationId));
        }

        internal static MediaFile Deserialize(IDataAccess manager, MediaData mediaData)
        {
            if (mediaData == null)
                throw new ArgumentNullException("mediaData");
            // Follows the base_location_id stored on the MediaData's MediaItem, so
            // mediaData.MediaItem must not be null.
            var result = Deserialize(manager, mediaData.MediaItem.BaseLocationId);
            if (result != null)
                result._mediaData = mediaData;

            return result;
        }

        internal static IMediaFile Deserialize(Serialization.IDataAccess manager, string fileName)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            // The PartOf filter matches rows whose location contains fileName, and the first
            // MediaData found supplies its linked File.
            MediaData mediaData = manager.Serializer.Deserialize<MediaData>(new Helper.Filter("location", fileName, Helper.FilterType.PartOf));
            if (mediaData == null) return null;
            else return mediaData.File;
        }

        internal static bool Exists(Serialization.IDataAccess manager, string fileName)
        {
            // Queries item_extra directly and only tests whether any row matched, without loading
            // an object.
            return manager.Store.ExecuteScalarSQL<long?>("SELECT item_pid FROM item_extra WHERE location LIKE @location LIMIT 1", new Helper.Filter("location", fileName, Helper.FilterType.PartOf)).HasValue;
        }

        public void Serialize(bool isNew)
        {
            // isNew selects Insert and false selects Update.
            Manager.Serializer.Serialize(this, isNew ? Serializer.SerializationMode.Insert : Serializer.SerializationMode.Update);
        }

        public virtual void Serialize()
        {
            Serialize(false);
        }

        public void Destroy()
        {
            Manager.Serializer.Destroy(this);
        }

        internal void SetMediaData(MediaData mediaData)
        {
            _mediaData = mediaData;
        }

        public object Clone()
        {
            // The copy is shallow, so the clone shares the same MediaData and Tag objects.
            return MemberwiseClone();
        }

        public MediaFile CreateNewFromClone()
        {
            var result = (MediaFile)Clone();

            // With ID null the clone carries no key, so saving it with Serialize(true) leaves the
            // identity column to assign a new one.
            result.ID = null;

            return result;
        }
    }
}
