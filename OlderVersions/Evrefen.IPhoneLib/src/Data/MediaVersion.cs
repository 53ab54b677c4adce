namespace Evrefen.IPhoneLib.Data {
    using System;
    using Serialization;
    using Serialization.Attributes;
    using Serialization.Helper;

    /// <summary>
    /// Represents the table version_info entry
    /// </summary>
    [Serializable, Table(TableName = "version_info")]
    public class MediaVersion : DataBase {
        /// <summary>
        /// Gets Id (auto incremental primary key)
        /// </summary>
        [MappingField(IsPrimaryKey = true, IsIdentity = true)]
        public uint? Id { get; private set; }
        /// <summary>
        /// Gets or sets major version
        /// </summary>
        [MappingField]
        public int Major { get; set; }
        /// <summary>
        /// Gets or sets minor version
        /// </summary>
        [MappingField]
        public int Minor { get; set; }
        /// <summary>
        /// Gets or sets compatibility
        /// </summary>
        [MappingField]
        public int Compatibility { get; set; }
        /// <summary>
        /// Gets or sets update level
        /// </summary>
        [MappingField(FieldName = "Update_Level")]
        public int UpdateLevel { get; set; }
        /// <summary>
        /// Gets or sets device update level
        /// </summary>
        [MappingField(FieldName = "Device_Update_Level")]
        public int DeviceUpdateLevel { get; set; }
        /// <summary>
        /// Gets or sets platform
        /// </summary>
        [MappingField]
        public int Platform { get; set; }

        /// <summary>
        /// Gets a value indicating whether the media minor version is above 46 (firmware 4 or upper)
        /// </summary>
        public bool IsFirmware4 {
            // Minor 47 or higher counts as firmware 4: 47 gives true, 46 gives false.
            get { return this.Minor > 46; }
        }

        /// <summary>
        /// Initializes a new instance of the MediaVersion class
        /// </summary>
        /// <param name="manager">The data access to the underlining data store</param>
        private MediaVersion(IDataAccess manager) : base(manager) { }

        /// <summary>
        /// Deserializes the version_info object for the given manager
        /// </summary>
        /// <param name="manager">The data access to the underlining data store</param>
        /// <returns>Returns a new MediaVersion object</returns>
        public static MediaVersion Deserialize(IDataAccess manager) {
            // Only the row with id 1 is read.
            return manager.Serializer.Deserialize<MediaVersion>(new Filter("id", 1));
        }

        /// <summary>
        /// Reads the minor number of the media version only (media version != firmware version)
        /// </summary>
        /// <param name="manager">The data access to the underlining data store</param>
        /// <returns>Return the minor version of the media version; 0 if none is stored</returns>
        public static int GetMediaMinorNr(IDataAccess manager) {
            // A missing row or a NULL Minor both yield 0, which IsFirmware4's threshold treats as
            // below firmware 4.
            int? result = manager.Store.ExecuteScalarSQL<int?>("SELECT [Minor] FROM [version_info] WHERE [Id] = 1");
            if (!result.HasValue) {
                return 0;
            }
            return result.GetValueOrDefault();
        }

        /// <summary>
        /// Determines whether the given minor version that has to be set onto this object is for firmwares
        /// 4/4+ only
        /// </summary>
        /// <param name="minor">The media versions minor number</param>
        /// <returns>Returns true if the minor number is above 46; otherwise false</returns>
        public bool IsMediaVersionOnFirmware4Device(int minor) {
            // Uses the same threshold as IsFirmware4, but tests the given value, not this object's
            // Minor.
            return minor > 46;
        }

        /// <summary>
        /// Writing the version information back is not supported
        /// </summary>
        public override void Serialize() {
            // Always throws, so version_info is never written through this class.
            throw new NotSupportedException();
        }
    }
}
