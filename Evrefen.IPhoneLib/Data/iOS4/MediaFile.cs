/*
 * Maps one row of the media library's location table to an object that can also locate its file on
 * the device. Rows are loaded through the static Deserialize methods. PostDeserialize then looks
 * up the base location path, which FilePathUpToMediaPath and FullFilePath join with Location.
 * Every read and write picks a tag from the shared DeviceManager's firmware major version, below 4
 * or not, so loading and saving use the same tag. CreateNewMediaFilename queries the same table
 * through Exists to find a four-letter name not yet present in any location.
 */
using System;
using System.Linq;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Serializer = Evrefen.Serialization.Serializer;

using System.IO;

namespace Evrefen.IPhoneLib.Data.iOS4
{
    [Serializable]
    [Table( TableName = "location" )]
    internal class MediaFile : DataBase, ICloneable, IMediaFile, ISerialize
    {
        /// <summary>
        /// Together with SubID this forms the composite key. It is nullable so that
        /// CreateNewFromClone can clear it on a copy.
        /// </summary>
        [MappingField( IsPrimaryKey = true, FieldName = "item_pid", IsIdentity = false )]
        public long? ID { get; set; }
        [MappingField( IsPrimaryKey = true, FieldName = "sub_id", IsIdentity = false )]
        public int? SubID { get; set; }
        [MappingField( FieldName = "base_location_id" )]
        public long BaseLocationID { get; set; }
        private BaseLocation BaseLocation { get; set; }
        /// <summary>
        /// Set only by PostDeserialize. It stays null on objects built with the constructor, and
        /// the path properties then fall back to Location alone.
        /// </summary>
        private string LocationPath { get; set; }
        [MappingField( FieldName = "location_type" )]
        public int LocationType { get; set; }
        [MappingField]
        public string Location { get; set; }
        public string Name
        {
            get { return Path.GetFileName( Location ); }
            set { }
        }
        public string SubDirectory
        {
            get { return Path.GetDirectoryName( Location ); }
        }
        public string FilePathUpToMediaPath
        {
            // Example: LocationPath "A/B" and Location "x.mp3" give "A/B/x.mp3". A blank
            // LocationPath yields just Location.
            get { return LocationPath.IsNullOrTrimmedEmpty() ? Location : LocationPath + '/' + Location; }
        }
        [MappingField( FieldName = "extension" )]
        private int ExtensionID { get; set; }
        /// <summary>
        /// Exposes the stored extension integer as an enum; the cast neither checks nor maps
        /// values.
        /// </summary>
        public FileExtensionType ExtensionType
        {
            get { return (FileExtensionType)ExtensionID; }
            set { ExtensionID = (int)value; }
        }
        public string Extension
        {
            get { return Path.GetExtension( Location ); }
        }
        [MappingField( FieldName = "kind_id" )]
        public MediaFileFormat MediaFileFormat { get; set; }
        [MappingField( FieldName = "date_created" )]
        private double DateCreatedInternal { get; set; }
        /// <summary>
        /// Stored as a Unix-style double in date_created. The setter is private and is used only by
        /// Serialize when inserting.
        /// </summary>
        public DateTime DateCreated
        {
            get { return DateCreatedInternal.FromUnixDateTime(); }
            private set { DateCreatedInternal = value.ToUnixDateTime(); }
        }
        [MappingField( FieldName = "file_size" )]
        public long? Size { get; set; }
        [MappingField( FieldName = "file_creator" )]
        public int? CreatorNr { get; set; }
        [MappingField( FieldName = "file_type" )]
        public int? Type { get; set; }

        public string FullFilePath
        {
            get
            {
                // Path.GetDirectoryName returns the whole directory part, so this branch matches
                // only a Location one level under Recordings, such as Recordings/x.m4a. Those
                // paths skip LocationPath.
                if( String.Equals( SubDirectory, "Recordings", StringComparison.InvariantCultureIgnoreCase ) )
                {
                    return string.Format( "{0}/{1}", DeviceDirectories.GetMediaDir( DeviceManager ), Location );
                }
                else
                {
                    return string.Format( "{0}/{1}", DeviceDirectories.GetMediaDir( DeviceManager ), FilePathUpToMediaPath );
                }
            }
        }

        public MediaFile( IDataAccess manager )
            : base( manager )
        {
        }

        #region Static methods

        internal static MediaFile[] Deserialize( IDataAccess manager )
        {
            // The version comes from the shared DeviceManager instance, not from the manager
            // argument.
            var currentFirmwareVersion = DeviceManager.GetInstance();
            // The tag chosen here follows the same version test as in Serialize, so reads and
            // writes of one device use the same tag.
            if( currentFirmwareVersion.SystemVersion.ProductVersion.Major < 4 )
            {
                return manager.Serializer.DeserializeArray<MediaFile>( FIRMWARE_3_EXCLUDE_TAG );
            }
            else
            {
                return manager.Serializer.DeserializeArray<MediaFile>( FIRMWARE_4_EXCLUDE_TAG );
            }
        }

        /// <summary>
        /// Looks up by item_pid, the first half of the key.
        /// </summary>
        internal static MediaFile Deserialize( IDataAccess manager, long mediaDataID )
        {
            var currentFirmwareVersion = DeviceManager.GetInstance();
            if( currentFirmwareVersion.SystemVersion.ProductVersion.Major < 4 )
            {
                return manager.Serializer.Deserialize<MediaFile>( FIRMWARE_3_EXCLUDE_TAG, new Filter( "item_pid", mediaDataID ) );
            }
            else
            {
                return manager.Serializer.Deserialize<MediaFile>( FIRMWARE_4_EXCLUDE_TAG, new Filter( "item_pid", mediaDataID ) );
            }
        }

        internal static MediaFile Deserialize( IDataAccess manager, string fileName )
        {
            var currentFirmwareVersion = DeviceManager.GetInstance();
            if( currentFirmwareVersion.SystemVersion.ProductVersion.Major < 4 )
            {
                // This filter passes no FilterType, while GetItemId asks for PartOf.
                return manager.Serializer.Deserialize<MediaFile>( FIRMWARE_3_EXCLUDE_TAG, new Filter( "location", fileName ) );
            }
            else
            {
                return manager.Serializer.Deserialize<MediaFile>( FIRMWARE_4_EXCLUDE_TAG, new Filter( "location", fileName ) );
            }
        }

        internal static long? GetItemId( IDataAccess manager, string fileName )
        {
            // LIKE with a PartOf filter lets fileName match part of a stored location. LIMIT 1
            // returns the first hit's item_pid, or null when there is none.
            return manager.Store.ExecuteScalarSQL<long?>( "SELECT item_pid FROM location WHERE location LIKE @location LIMIT 1", new Filter( "location", fileName, FilterType.PartOf ) );
        }

        internal static bool Exists( IDataAccess manager, string fileName )
        {
            // True when any location matches fileName as GetItemId does, not only an exact one.
            return GetItemId( manager, fileName ).HasValue;
        }

        #endregion

        #region Methods & properties

        public void Serialize( bool isNew )
        {
            if( isNew )
            {
                // Stamped in UTC only on insert; updates keep the stored date.
                DateCreated = DateTime.UtcNow;
            }
            var currentFirmwareVersion = DeviceManager.GetInstance();
            if( currentFirmwareVersion.SystemVersion.ProductVersion.Major < 4 )
            {
                Manager.Serializer.Serialize<MediaFile>( this, FIRMWARE_3_EXCLUDE_TAG, isNew ? Serializer.SerializationMode.Insert : Serializer.SerializationMode.Update );
            }
            else
            {
                Manager.Serializer.Serialize<MediaFile>( this, FIRMWARE_4_EXCLUDE_TAG, isNew ? Serializer.SerializationMode.Insert : Serializer.SerializationMode.Update );
            }
        }

        /// <summary>
        /// The parameterless form always updates, never inserts.
        /// </summary>
        public override void Serialize()
        {
            Serialize( false );
        }

        /// <summary>
        /// Need to deserialize this from a new dataaccess object, as the original callingdataaccess 
        /// object will _still_ only return the sourcedatabase BaseLocations - even though we have created a new connection.
        /// </summary>
        internal MediaFileKind DeserializeMediaKind()
        {
            // Opens Library.itdb in the folder of the attached database file. The extra connection
            // is disposed once the kind has been read.
            var rootDir = Path.GetDirectoryName( Manager.Store.AttachDBFilename );
            using( var newmanager = Evrefen.Serialization.Manager.ConfigureForSQLite( String.Format( @"{0}\Library.itdb", rootDir ) ) )
            {
                return MediaFileKind.Deserialize( newmanager, this.MediaFileFormat );
            }
        }

        public void Destroy()
        {
            Manager.Serializer.Destroy<MediaFile>( this );
        }

        internal static string CreateNewMediaFilename( IDataAccess manager, string fileExtension, bool checkIfFileExists )
        {
            // Each pass builds four letters from this table. With checkIfFileExists the loop
            // repeats while Exists finds a location containing the name. fileExtension is appended
            // as is, with no dot added.
            var inputArr = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
            var random = new Random();

            string filename;
            do
            {
                filename = null;
                for( int i = 0; i < 4; i++ )
                {
                    filename += inputArr[random.Next( 1, 26 )];
                }
            }
            while( checkIfFileExists && Exists( manager, filename ) );

            if( !fileExtension.IsNullOrTrimmedEmpty() )
            {
                filename += fileExtension;
            }

            return filename;
        }

        #endregion

        #region Override methods

        [PostDeserialization]
        private void PostDeserialize()
        {
            // Runs after each load and reads the base location path that FilePathUpToMediaPath and
            // FullFilePath put in front of Location.
            LocationPath = BaseLocation.DeserializeOnlyPath( Manager, BaseLocationID );
        }

        #endregion

        #region ICloneable

        public object Clone()
        {
            // Shallow copy: members of reference type are shared with the source.
            return this.MemberwiseClone();
        }

        public MediaFile CreateNewFromClone()
        {
            var newMediaFile = (MediaFile)Clone();
            // Clearing ID leaves SubID and every other value, DateCreated included, as in the
            // source.
            newMediaFile.ID = null;

            return newMediaFile;
        }

        #endregion
    }
}
