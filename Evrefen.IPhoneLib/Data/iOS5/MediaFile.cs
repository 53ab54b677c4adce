/*
 * Represents a base_location row joined in memory to a MediaData record. Name falls back to that
 * record's file name, and Size and CreatorNr read and write straight through it. The link is set
 * by the two-argument constructor or by Deserialize(manager, mediaData), so these members need it
 * in place. Deserialize by file name reaches a file through MediaData.File. Serialize chooses
 * insert or update, and CreateNewFromClone makes a keyless shallow copy.
 */
using System;
using System.IO;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Evrefen.Util;

namespace Evrefen.IPhoneLib.Data.iOS5
{
    /// <summary>
    /// Database access class to the base_location table
    /// </summary>
    [Serializable]
    [Evrefen.Serialization.Attributes.TableAttribute(TableName="base_location")]
    internal class MediaFile : DataBase, ICloneable, IMediaFile, ISerialize
    {
        #region MediaFile Properties
        
        /// <summary>
        /// Primary key
        /// </summary>
        [MappingFieldAttribute(FieldName="base_location_id", IsPrimaryKey=true, IsIdentity = true)]
        public long? ID { get; set; }

        /// <summary>
        /// Directory of the file
        /// </summary>
        [MappingFieldAttribute(FieldName="path")]
        public string Location { get; set; }

		/// <summary>
		/// filename of the file
		/// </summary>
		private string _name;
		/// <summary>
		/// Returns a locally assigned name if there is one. Otherwise it reads the linked
		/// MediaData's FileName, which requires the link.
		/// </summary>
		public string Name { get => _name ?? _mediaData.FileName;
			set
			{
				_name = value;
				// Keeps the linked record's FileName in step with the name; without a link, only
				// the local field changes.
				if (_mediaData != null)
					_mediaData.FileName = value;
			}
		}

        /// <summary>
        /// File extension
        /// </summary>
        public FileExtensionType ExtensionType
        {
			
			get
            {
                // The comparison ignores case, so "song.MP3" maps to MP3, while ".aac" or an empty
                // extension maps to Unknown.
                if (string.Equals(this.Extension, ".mp3", StringComparison.InvariantCultureIgnoreCase)) return FileExtensionType.MP3;
                if (string.Equals(this.Extension, ".m4a", StringComparison.InvariantCultureIgnoreCase)) return FileExtensionType.M4A;
                if (string.Equals(this.Extension, ".m4r", StringComparison.InvariantCultureIgnoreCase)) return FileExtensionType.M4R;

                return FileExtensionType.Unknown;
            }
            set
            {
                 
            }
        }

        public string Extension
        {
            get
            {
                // Path.GetExtension includes the dot, so "tone.m4r" gives ".m4r" and matches the
                // strings above; a name with no extension gives an empty string.
                return Path.GetExtension(Name);
            }
        }

        /// <summary>
        /// Media type
        /// </summary>
        public MediaFileFormat MediaFileFormat { get; set; }
      
        public int? SubID
        {
            get;
            set;
        }

        public long BaseLocationID
        {
            // Reports 0 when ID is null; setting this property writes ID directly.
            get { return ID ?? 0; }
            set { ID = value; }
        }

        public int LocationType
        {
            get;
            set;
        }

        /// <summary>
        /// Not mapped to a column; it is filled by the constructor or by Deserialize(manager,
        /// mediaData).
        /// </summary>
        private MediaData _mediaData;

     
        /// <summary>
        /// Size in bytes.
        /// </summary>
        public long? Size
        {
            get
            {
                // Size is stored on the linked MediaData, not in base_location.
                return _mediaData.Size;
            }
            set
            {
                _mediaData.Size = value;
            }
        }

        public int? CreatorNr
        {
            get
            {
                return _mediaData.CreatorNr;
            }
            set
            {
                _mediaData.CreatorNr = value;
            }
        }

        public string FullFilePath
        {
            get
            {
                // Ringtones use Location/Name as is. Other formats are prefixed with the device
                // media directory, so Location "F00" and Name "A.mp3" give "<mediaDir>/F00/A.mp3".
                if (MediaFileFormat != MediaFileFormat.Ringtone)
                    return string.Format("{0}/{1}/{2}", DeviceDirectories.GetMediaDir(DeviceManager), Location, Name);
                else
                    return string.Format("{0}/{1}", Location, Name);
            }
        }
        #endregion

        #region Construktors
        /// <summary>
        /// Default constructor
        /// </summary>
        public MediaFile(IDataAccess manager)
            : base(manager)
        {

        }
        /// <summary>
        /// Create a media file object and give it reference of the given media data
        /// </summary>
        /// <param name="manager">IDataAccess manager</param>
        /// <param name="mediaData">MediaData object</param>
        public MediaFile(IDataAccess manager, MediaData mediaData)
            : this(manager)
        {
            // Links the record that Name, Size and CreatorNr delegate to.
            this._mediaData = mediaData;
        }
        #endregion

        #region Deserialization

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
            if (mediaData == null) throw new ArgumentNullException("mediaData");

            
            // A media item with no BaseLocationId is looked up with key 0; the result can be null.
            var result = Deserialize(manager, mediaData.MediaItem.BaseLocationId ?? 0L);

            // The link is attached only when a row was found, and null is returned otherwise.
            if (result != null) result._mediaData = mediaData;

            return result;
        }

        internal static IMediaFile Deserialize(IDataAccess manager, string fileName)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");

            // Matches on part of the item location, so the first record whose location contains
            // fileName is used.
            var mediaData = manager.Serializer.Deserialize<MediaData>(new Filter("location", fileName, FilterType.PartOf));

            if (mediaData == null) return null;

            // Returns the file as reached through the MediaData record, not one built here.
            return mediaData.File;
        }

        internal static bool Exists(IDataAccess manager, string fileName)
        {
            // Queries item_extra rather than base_location; the result is true when at least one
            // location matches.
            return manager.Store.ExecuteScalarSQL<long?>("SELECT item_pid FROM item_extra WHERE location LIKE @location LIMIT 1", new Filter("location", fileName, FilterType.PartOf)).HasValue;
        }
        #endregion

        #region DbAction
        
        public void Serialize(bool isNew)
        {
            // isNew selects an insert of a new row or an update of the existing one.
            Manager.Serializer.Serialize<MediaFile>(this, isNew ? Evrefen.Serialization.Serializer.SerializationMode.Insert : Evrefen.Serialization.Serializer.SerializationMode.Update);
        }

        public override void Serialize()
        {
            // The parameterless form always performs an update.
            Serialize(false);
        }

        public void Destroy()
        {
            Manager.Serializer.Destroy<MediaFile>(this);
        }
        #endregion

        
        #region ICloneable Members

        public object Clone()
        {
            // The copy is shallow, so a clone shares the same MediaData object, and a Name set on
            // either one also changes the other's linked FileName.
            return this.MemberwiseClone();
        }

        public MediaFile CreateNewFromClone()
        {
            var result = (MediaFile)this.Clone();

            // Clears the key so the copy no longer carries the source row's identity.
            result.ID = null;

            return result;
        }
        #endregion
    }
}
