/*
 * Wraps a base_location row that records where a media file sits on the device, and pairs it with
 * a MediaData object that supplies the file name, size and creator number. Name prefers a locally
 * set name and otherwise reads MediaData.FileName, and the extension type and full path are
 * derived from Name. The static Deserialize overloads load rows through the manager's serializer:
 * all at once, by base location id, from a MediaData's item, or by a partial location match.
 * Serialize and Destroy write back through the same serializer.
 */
using System;
using System.IO;

using Evrefen.Serialization;
using Serializer = Evrefen.Serialization.Serializer;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS6
{
    [Serializable]
    [Table(TableName = "base_location")]
    internal class MediaFile : MediaCacheBase, ICloneable, IMediaFile, IFileInfo, ISerialize
    {
        /// <summary>
        /// Companion data for this location. Size, CreatorNr and, when no name was set, Name all
        /// read through it, so those members throw NullReferenceException while it is null.
        /// </summary>
        private MediaData _mediaData;
        /// <summary>
        /// Name set on this object; when non-null it takes precedence over the MediaData file name.
        /// </summary>
        private string _name;
    
        
        /// <summary>
        /// Identity primary key; null marks a location with no row identity, as after
        /// CreateNewFromClone.
        /// </summary>
        [MappingField(FieldName = "base_location_id", IsPrimaryKey = true, IsIdentity = true)]
        public long? ID { get; set; }
        /// <summary>
        /// Gets the location.
        /// </summary>
        /// <value>The location.</value>
        [MappingField(FieldName = "path")]
        public string Location { get; set; }
        public string Name
        {
            get { return _name ?? _mediaData.FileName; }
            set
            {
                // The local field is set even without MediaData, so the name is kept and returned
                // later by the getter.
                _name = value;
                if (_mediaData != null)
                {
                    _mediaData.FileName = value;
                }
            }
        }

        public FileExtensionType ExtensionType
        {
            get
            {
                // The comparison ignores case, so "Song.MP3" maps to MP3; any other extension,
                // including an empty one, gives Unknown.
                if (string.Equals(Extension, ".mp3", StringComparison.InvariantCultureIgnoreCase)) return FileExtensionType.MP3;
                if (string.Equals(Extension, ".m4a", StringComparison.InvariantCultureIgnoreCase)) return FileExtensionType.M4A;
                if (string.Equals(Extension, ".m4r", StringComparison.InvariantCultureIgnoreCase)) return FileExtensionType.M4R;
                if (string.Equals(Extension, ".m4b", StringComparison.InvariantCultureIgnoreCase)) return FileExtensionType.M4B;

                return FileExtensionType.Unknown;
            }
            set
            {
                
            }
        }

        /// <summary>
        /// Path.GetExtension keeps the leading dot, e.g. "a/b.m4a" gives ".m4a", which matches the
        /// literals in ExtensionType.
        /// </summary>
        public string Extension { get { return Path.GetExtension(Name); } }

        public MediaFileFormat MediaFileFormat { get; set; }

        /// <summary>
        /// Gets or sets the sub id.
        /// </summary>
        /// <value>The sub id.</value>
        public int? SubID { get; set; }
        /// <summary>
        /// Gets or sets the base location ID.
        /// </summary>
        /// <value>The base location ID.</value>
        public long BaseLocationID { get { return ID.GetValueOrDefault(); } set { ID = value; } }
        /// <summary>
        /// Gets or sets the type of the location.
        /// </summary>
        /// <value>The type of the location.</value>
        public int LocationType { get; set; }
        /// <summary>
        /// Gets the size of the file in byte.
        /// </summary>
        /// <value>The size of the file in byte.</value>
        public ulong Size // in byte
        {
            get { return _mediaData.Size; }
            set { _mediaData.Size = value; }
        }
        /// <summary>
        /// Gets or sets the creator nr.
        /// </summary>
        /// <value>The creator nr.</value>
        public int CreatorNr
        {
            get { return _mediaData.CreatorNr; }
            set { _mediaData.CreatorNr = value; }
        }
        /// <summary>
        /// Gets the full file path.
        /// </summary>
        /// <value>The full file path.</value>
        public string FullFilePath
        {
            get
            {
                // Ringtones are addressed as Location/Name alone; every other format is prefixed
                // with the device media directory. For example, Location "d" and Name "x.mp3" give
                // "<media dir>/d/x.mp3", but "d/x.mp3" for a ringtone.
                return MediaFileFormat != MediaFileFormat.Ringtone ? string.Format("{0}/{1}/{2}", DeviceDirectories.GetMediaDir(Device), Location, Name) : string.Format("{0}/{1}", Location, Name);
            }
        }
        
        public object Tag { get; set; }
        public FileType Type { get { return FileType.File; } }

        
        public MediaFile(IDataAccess manager)
            : base(manager)
        {
            
        }

        /// <summary>
        /// Links both ways by pointing the MediaData's File back at this object, which
        /// Deserialize(manager, fileName) relies on to return the file from a MediaData.
        /// </summary>
        public MediaFile(IDataAccess manager, MediaData mediaData)
            : this(manager)
        {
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

        /// <summary>
        /// Deserializes this instance.
        /// </summary>
        /// <param name="baseLocationId">The base location id.</param>
        /// <returns>Data.MediaFile.</returns>
        private static MediaFile Deserialize(IDataAccess manager, long baseLocationId)
        {
            return
                manager.Serializer.Deserialize<MediaFile>(new Filter("base_location_id", baseLocationId));
        }

        /// <summary>
        /// Deserializes the specified media data.
        /// </summary>
        /// <param name="mediaData">The media data.</param>
        /// <returns>Data.MediaFile.</returns>
        /// <exception cref="System.ArgumentNullException">mediaData</exception>
        internal static MediaFile Deserialize(IDataAccess manager, MediaData mediaData)
        {
            if (mediaData == null)
            {
                throw new ArgumentNullException("mediaData");
            }

            // The location is found through the item that owns mediaData, so mediaData.MediaItem
            // must be non-null; the result is null when no base_location row has that id.
            MediaFile mediaFile = Deserialize(manager, mediaData.MediaItem.BaseLocationId);
            if (mediaFile != null)
            {
                // Unlike the two-argument constructor, this sets only the forward link and leaves
                // mediaData.File unchanged.
                mediaFile._mediaData = mediaData;
            }

            return mediaFile;
        }

        internal static IMediaFile Deserialize(IDataAccess manager, string fileName)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");

            // Matches on part of the stored location, so a bare file name finds a MediaData whose
            // location contains it; only one result is taken.
            MediaData mediaData = manager.Serializer.Deserialize<MediaData>(new Filter("location", fileName, FilterType.PartOf));

            return mediaData == null ? null : mediaData.File;
        }

        internal static bool Exists(IDataAccess manager, string fileName)
        {
            // Queries item_extra directly instead of building objects. The result is true once any
            // row's location matches the partial pattern and has a non-null item_pid.
            return manager.Store.ExecuteScalarSQL<long?>("SELECT item_pid FROM item_extra WHERE location LIKE @location LIMIT 1", new Filter("location", fileName, FilterType.PartOf)).HasValue;
        }

        public void Serialize(bool isNew)
        {
            // The caller must know whether the row exists: true inserts, false updates.
            Manager.Serializer.Serialize(this, (isNew ? Serializer.SerializationMode.Insert : Serializer.SerializationMode.Update));
        }

        public virtual void Serialize()
        {
            // Defaults to update, so a new location must be saved with Serialize(true).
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

        #region ICloneable

        public object Clone()
        {
            // Shallow copy, so the clone shares the same MediaData instance. Size, creator number
            // and file name changes made through one object then show in the other, unless that
            // one holds its own Name.
            return MemberwiseClone();
        }

        public MediaFile CreateNewFromClone()
        {
            MediaFile newClone = (MediaFile)Clone();
            // Clearing the identity key leaves the copy without a row id, and BaseLocationID then
            // reads 0.
            newClone.ID = null;

            return newClone;
        }

        #endregion
    }
}
