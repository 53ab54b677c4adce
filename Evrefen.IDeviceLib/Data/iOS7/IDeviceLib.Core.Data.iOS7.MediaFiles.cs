/*
 * Maps rows of the base_location table to MediaFile objects and ties each one to an optional
 * MediaData record that holds the file name and size. Name and Size read through to that record
 * when it is attached. FullFilePath joins the device media directory, Location and Name, but
 * leaves out the media directory for the Ringtone format. The static Deserialize overloads load
 * files by key, by MediaData (attaching the record afterwards), or by a location fragment, which
 * returns the found MediaData's File. Serialize writes with Insert or Update, and
 * CreateNewFromClone prepares a copy without a key.
 */
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using System;
using System.IO;

namespace Evrefen.IDeviceLib.Data.iOS7
{
    [Serializable]
    [Table(TableName = "base_location")]
    class MediaFile : MediaCacheBase, ICloneable, IMediaFile, IFileInfo, ISerialize
    {
        /// <summary>
        /// Optional link to the media record. When it is null, Name can come only from _name and
        /// Size reads as zero.
        /// </summary>
        private MediaData _mediaData;
        private string _name;

        [MappingField(FieldName = "base_location_id", IsPrimaryKey = true, IsIdentity = true)]
        public long? ID
        {
            get;
            set;
        }

        [MappingField(FieldName = "path")]
        public String Location
        {
            get;
            set;
        }

        public String Name
        {
            get
            {
                // A name set through this property takes priority over the media record's
                // FileName. With neither present, the result is null.
                if (_name != null)
                {
                    return _name;
                }

                return _mediaData != null ? _mediaData.FileName : null;
            }
            set
            {
                // Keeps both copies in step, so later reads agree whichever source they use.
                _name = value;
                if (_mediaData != null)
                {
                    _mediaData.FileName = value;
                }
            }
        }

        public FileExtensionType ExtensionType
        {
            // Compares the extension case-insensitively, so "Track.M4A" gives ".M4A" and maps to
            // M4A. A null or unlisted extension gives Unknown.
            get
            {
                if (String.Equals(Extension, ".mp3", StringComparison.InvariantCultureIgnoreCase))
                {
                    return FileExtensionType.MP3;
                }

                if (String.Equals(Extension, ".m4a", StringComparison.InvariantCultureIgnoreCase))
                {
                    return FileExtensionType.M4A;
                }

                if (String.Equals(Extension, ".m4r", StringComparison.InvariantCultureIgnoreCase))
                {
                    return FileExtensionType.M4R;
                }

                if (String.Equals(Extension, ".m4b", StringComparison.InvariantCultureIgnoreCase))
                {
                    return FileExtensionType.M4B;
                }

                return FileExtensionType.Unknown;
            }
            // Assignments are ignored because the type is always derived from Name.
            set
            {
            }
        }

        public String Extension
        {
            get
            {
                // Path.GetExtension keeps the leading dot, so "a.mp3" gives ".mp3". It returns
                // null for a null Name.
                return Path.GetExtension(Name);
            }
        }

        public MediaFileFormat MediaFileFormat
        {
            get;
            set;
        }

        public int? SubID
        {
            get;
            set;
        }

        public long BaseLocationID
        {
            get
            {
                // A file with no key yet reports 0 rather than throwing.
                return ID.GetValueOrDefault();
            }
            set
            {
                ID = value;
            }
        }

        public Int32 LocationType
        {
            get;
            set;
        }

        public UInt64 Size
        {
            get
            {
                if (_mediaData == null)
                {
                    return 0;
                }

                return _mediaData.Size;
            }
            set
            {
                // Without a media record the size has nowhere to be stored, so the value is
                // dropped and Size stays 0.
                if (_mediaData != null)
                {
                    _mediaData.Size = value;
                }
            }
        }

        public String FullFilePath
        {
            get
            {
                // For Location "X" and Name "a.mp3", a non-ringtone gives "<media dir of
                // Device>/X/a.mp3", while a ringtone gives "X/a.mp3".
                if (this.MediaFileFormat != Evrefen.IDeviceLib.Data.MediaFileFormat.Ringtone)
                {
                    return String.Format("{0}/{1}/{2}", DeviceDirectories.GetMediaDir(this.Device), Location, Name);
                }

                return String.Format("{0}/{1}", Location, Name);
            }
        }

        public object Tag
        {
            get;
            set;
        }

        public FileType Type
        {
            get
            {
                return FileType.File;
            }
        }

        public MediaFile(IDataAccess manager)
            : base(manager)
        {
        }

        public MediaFile(IDataAccess manager, MediaData mediaData)
            : this(manager)
        {
            // Also sets the back-reference on the media record, so mediaData.File later returns
            // this instance. The fileName overload of Deserialize reads that property.
            _mediaData = mediaData;
            if (mediaData != null)
            {
                mediaData.File = this;
            }
        }

        internal static MediaFile[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<MediaFile>();
        }

        private static MediaFile Deserialize(IDataAccess manager, long baseLocationId)
        {
            return manager.Serializer.Deserialize<MediaFile>(new Filter("base_location_id", baseLocationId));
        }

        internal static MediaFile Deserialize(IDataAccess manager, MediaData mediaData)
        {
            if (mediaData == null)
            {
                throw new ArgumentNullException("mediaData");
            }

            // The file is found through the media record's item and its BaseLocationId, so
            // mediaData.MediaItem must be non-null. Unlike the constructor, this path does not set
            // mediaData.File.
            MediaFile file = Deserialize(manager, mediaData.MediaItem.BaseLocationId);
            if (file != null)
            {
                file._mediaData = mediaData;
            }

            return file;
        }

        internal static IMediaFile Deserialize(IDataAccess manager, string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            // The lookup goes through MediaData, matching its location column under the PartOf
            // filter rule. It returns whatever file that record links to, which may itself be
            // null.
            MediaData mediaData = manager.Serializer.Deserialize<MediaData>(new Filter("location", fileName, FilterType.PartOf));
            if (mediaData == null)
            {
                return null;
            }

            return mediaData.File;
        }

        internal static bool Exists(IDataAccess manager, string fileName)
        {
            // Returns true when the query finds any item_extra row whose location matches the
            // fragment. The item_pid value itself is only tested for presence.
            return manager.Store.ExecuteScalarSQL<long?>(
                "SELECT item_pid FROM item_extra WHERE location LIKE @location LIMIT 1",
                new Filter[] { new Filter("location", fileName, FilterType.PartOf) }).HasValue;
        }

        public void Serialize(bool isNew)
        {
            // isNew picks Insert for a file that is not stored yet and Update for an existing row.
            Manager.Serializer.Serialize<MediaFile>(this, isNew
                ? Evrefen.Serialization.Serializer.SerializationMode.Insert
                : Evrefen.Serialization.Serializer.SerializationMode.Update);
        }

        public virtual void Serialize()
        {
            // The parameterless form assumes the row already exists.
            Serialize(false);
        }

        public void Destroy()
        {
            Manager.Serializer.Destroy<MediaFile>(this);
        }

        internal void SetMediaData(MediaData mediaData)
        {
            _mediaData = mediaData;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public MediaFile CreateNewFromClone()
        {
            // The shallow copy shares _mediaData with its source, so setting Name or Size on the
            // copy also changes the source's media record. The key is cleared so the copy is no
            // longer tied to the original row.
            MediaFile file = (MediaFile)Clone();
            file.ID = null;
            return file;
        }
    }
}
