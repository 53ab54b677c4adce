/*
 * Maps rows of the `location` table, keyed by item_pid plus sub_id, to media files on the device.
 * Each load and save first checks the device's major firmware version, and below 4 it passes the
 * firmware 3 exclude tag to the serializer, otherwise the firmware 4 tag. After a load, the
 * base-location path is resolved from BaseLocationCache, or else by a database query, and combined
 * with Location to give the path under the media directory. Static helpers look up item ids by
 * partial location match and create random four-letter file names that do not collide.
 */
using System;
using System.IO;
using Evrefen.Serialization;
using Serializer = Evrefen.Serialization.Serializer;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    [Table(TableName = "location"), Serializable]
    internal class MediaFile : MediaCacheBase, ICloneable, IMediaFile, IFileInfo, ISerialize, IDestroy
    {
        #region Serialized props

        [MappingField(IsPrimaryKey = true,FieldName = "item_pid", IsIdentity = false)]
        public long? ID { get; set; }
        [MappingField(IsPrimaryKey = true, FieldName = "sub_id", IsIdentity = false)]
        public int? SubID { get; set; }
        [MappingField(FieldName = "base_location_id")]
        public long BaseLocationID { get; set; }
        private string LocationPath { get; set; }
        [MappingField(FieldName = "location_type")]
        public int LocationType { get; set; }
        [MappingField]
        public string Location { get; set; }
        /// <summary>
        /// The setter does nothing, so the name always follows Location.
        /// </summary>
        public string Name { get { return Path.GetFileName(Location); } set { } }
        public string SubDirectory { get { return Path.GetDirectoryName(Location); } }
        public string FilePathUpToMediaPath
        {
            get
            {
                // Resolves the base path lazily when it has not been set yet but a base location
                // is referenced.
                if (BaseLocationID > 0 && LocationPath.IsNullOrTrimmedEmpty()) { PostDeserialize(); }

                // For example, LocationPath "F00" and Location "ABCD.mp3" give "F00/ABCD.mp3".
                // Without a base path, Location alone is returned.
                return LocationPath.IsNullOrTrimmedEmpty() ? Location : string.Format("{0}/{1}", LocationPath, Location);
            }
        }

        [MappingField(FieldName = "extension")]
        int ExtensionID { get; set; }
        public FileExtensionType ExtensionType { get { return (FileExtensionType)ExtensionID; } set { ExtensionID = (int)value; } }

        public string Extension { get { return Path.GetExtension(Location); } }
        [MappingField(FieldName = "kind_id")]
        public MediaFileFormat MediaFileFormat { get; set; }

        [MappingField(FieldName = "date_created")]
        double DateCreatedInternal { get; set; }
        public DateTime DateCreated
        {
            // Stored as a Unix-time double and converted on every read and write.
            get { return DateCreatedInternal.FromUnixDateTime(); }
            private set
            {
                DateCreatedInternal = value.ToUnixDateTime();
            }
        }
        [MappingField(FieldName = "file_size")]
        public ulong Size { get; set; }
        [MappingField(FieldName = "file_creator")]
        public int CreatorNr { get; set; }
        [MappingField(FieldName = "file_type")]
        int? FileType { get; set; }
        #endregion
        public string FullFilePath
        {
            get
            {
                // Files whose directory is Recordings sit directly under the media directory, so
                // the base location path is skipped for them.
                if (string.Equals(SubDirectory, "Recordings", StringComparison.InvariantCultureIgnoreCase))
                {
                    return string.Format("{0}/{1}", DeviceDirectories.GetMediaDir(Device), Location);
                }

                return string.Format("{0}/{1}", DeviceDirectories.GetMediaDir(Device), FilePathUpToMediaPath);
            }
        }

        public object Tag { get; set; }
        public FileType Type { get { return Evrefen.IDeviceLib.FileType.File; } }

        public MediaFile(IDataAccess manager) : base(manager) { }
        #region Internal Statics from Serialization Utility
        internal static MediaFile[] Deserialize(IDataAccess manager)
        {
            if (Device.GetInstance(null).ProductVersion.Major < 4) return manager.Serializer.DeserializeArray<MediaFile>(FIRMWARE_3_EXCLUDE_TAG);

            return manager.Serializer.DeserializeArray<MediaFile>(FIRMWARE_4_EXCLUDE_TAG);
        }

        internal static MediaFile Deserialize(IDataAccess manager, long mediaDataID)
        {
            if (Device.GetInstance(null).ProductVersion.Major < 4) return manager.Serializer.Deserialize<MediaFile>(FIRMWARE_3_EXCLUDE_TAG, new Filter("item_pid", mediaDataID));

            return manager.Serializer.Deserialize<MediaFile>(FIRMWARE_4_EXCLUDE_TAG, new Filter("item_pid", mediaDataID));
        }

        internal static MediaFile Deserialize(IDataAccess manager, string fileName)
        {
            if (Device.GetInstance(null).ProductVersion.Major < 4) return manager.Serializer.Deserialize<MediaFile>(FIRMWARE_3_EXCLUDE_TAG, new Filter("location", fileName));

            return manager.Serializer.Deserialize<MediaFile>(FIRMWARE_4_EXCLUDE_TAG, new Filter("location", fileName));
        }

        internal static long? GetItemId(IDataAccess manager, string fileName)
        {
            // Uses a LIKE match with the PartOf filter and returns the first item_pid found, or
            // null when no row matches.
            return manager.Store.ExecuteScalarSQL<long?>("SELECT item_pid FROM location WHERE location LIKE @location LIMIT 1", new Filter("location", fileName, FilterType.PartOf));
        }

        internal static Boolean Exists(IDataAccess manager, string fileName)
        {
            return GetItemId(manager, fileName).HasValue;
        }
        #endregion
        public void Serialize(bool isNew)
        {
            // A new row gets the current UTC time as its creation date, and an update keeps the
            // stored date.
            if (isNew) { DateCreated = DateTime.UtcNow; }

            if (Device.GetInstance(null).ProductVersion.Major < 4)
            {
                Manager.Serializer.Serialize(this, FIRMWARE_3_EXCLUDE_TAG, isNew ? Serializer.SerializationMode.Insert : Serializer.SerializationMode.Update);
            }
            else
            {
                Manager.Serializer.Serialize(this, FIRMWARE_4_EXCLUDE_TAG, isNew ? Serializer.SerializationMode.Insert : Serializer.SerializationMode.Update);
            }
        }

        /// <summary>
        /// The parameterless save always updates and never inserts.
        /// </summary>
        public virtual void Serialize() { Serialize(false); }

        internal MediaFileKind DeserializeMediaKind()
        {
            var myPath = Path.GetDirectoryName(Manager.Store.AttachDBFilename);
            // Opens a separate SQLite manager on Library.itdb, in the same directory as the
            // attached database, and disposes of it once the kind has been read.
            using (var myManager = Evrefen.Serialization.Manager.ConfigureForSQLite(myPath + "\\Library.itdb", false))
            {
                return MediaFileKind.Deserialize(myManager, MediaFileFormat);
            }
        }

        public void Destroy()
        {
            Manager.Serializer.Destroy(this);
        }

        #region Statics

        internal static string CreateNewMediaFilename(IDataAccess manager, string fileExtension, bool checkIfFileExists)
        {
            var myRandomChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();

            var myRndChars = new Random();
            var myRandomCharSign = string.Empty;

            const int myIterations = 4;

            for (int i = 0; i < myIterations; i++)
            {
                // Builds four random characters from the alphabet array.
                myRandomCharSign += myRandomChars[myRndChars.Next(1, 26)];
            }

            if (checkIfFileExists && Exists(manager, myRandomCharSign))
            {
                // On a collision it recurses to produce a new name. The check uses the name
                // without the extension.
                return CreateNewMediaFilename(manager, fileExtension, true);
            }

            if (!fileExtension.IsNullOrTrimmedEmpty()) { myRandomCharSign += fileExtension; }

            return myRandomCharSign;
        }
        #endregion

        /// <summary>
        /// Runs after deserialization, and is also called lazily from FilePathUpToMediaPath.
        /// </summary>
        [PostDeserialization]
        void PostDeserialize()
        {
            // Prefers the cached base locations and queries the database only when the id is not
            // found there.
            var myBaseLocation = BaseLocationCache == null ? null : Array.Find(BaseLocationCache, l => l.ID == BaseLocationID);
            LocationPath = myBaseLocation != null ? myBaseLocation.Path : BaseLocation.DeserializeOnlyPath(Manager, BaseLocationID);
        }

        public object Clone()
        {
            // Shallow copy, so reference-type members are shared with the source.
            return MemberwiseClone();
        }

        public MediaFile CreateNewFromClone()
        {
            var myFile = (MediaFile)Clone();
            // Clearing ID leaves a copy that still has to be given an item id. SubID and every
            // other field keep the source's values.
            myFile.ID = null;
            return myFile;
        }
    }
}
