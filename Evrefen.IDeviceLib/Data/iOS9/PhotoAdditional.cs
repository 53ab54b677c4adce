namespace Evrefen.IDeviceLib.Data.iOS9
{
    #region Using directives.

    using Evrefen.Serialization;
    using System;
    using Evrefen.Serialization.Attributes;
    using Evrefen.Serialization.Serializer;

    #endregion Using directives.

    /// <seealso cref="Evrefen.IDeviceLib.Data.DataBase" />
    [Table(TableName = "ZADDITIONALASSETATTRIBUTES")]
    internal class PhotoAdditional : DataBase, ISerialize, IDestroy
    {
        #region Properties

        /// <summary>
        /// Gets the primary key of this instance
        /// </summary>
        /// <value>
        /// The primary key.
        /// </value>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public UInt32? Id { get; private set; }

        /// <summary>
        /// Gets or sets the album number.
        /// </summary>
        /// <value>
        /// The album number.
        /// </value>
        [MappingField(FieldName = "Z_ENT")]
        public UInt32 AlbumAssetId { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        [MappingField(FieldName = "ZORIGINALHEIGHT")]
        public Int32 OriginalHeight { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        [MappingField(FieldName = "ZORIGINALWIDTH")]
        public Int32 OriginalWidth { get; set; }

        /// <summary>
        /// Gets or sets the size of the file.
        /// </summary>
        /// <value>
        /// The size of the file.
        /// </value>
        [MappingField(FieldName = "ZORIGINALFILESIZE")]
        public UInt64 FileSize { get; set; }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        [MappingField(FieldName = "ZORIGINALFILENAME")]
        public String FileName { get; set; }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        [MappingField(FieldName = "ZORIGINALPATH")]
        public String Directory { get; set; }

        /// <summary>
        /// Gets the file path info.
        /// </summary>
        /// <value>
        /// The media.
        /// </value>
        public FilePathInfo FilePathInfo => new FilePathInfo((Directory.IsNullOrTrimmedEmpty() ? DeviceDirectories.GetDCIMDir(Device) : (Device.IsJailbreak ? "/var/mobile/Media/" : null) + Directory), FileName, FileSize, FileType.File);
        
        /// <summary>
        /// Gets or sets the creator bundle identifier.
        /// </summary>
        /// <value>
        /// The creator bundle identifier.
        /// </value>
        [MappingField(FieldName = "ZCREATORBUNDLEID")]
        public String CreatorBundleID { get; set; }

        /// <summary>
        /// Gets the photo identifier.
        /// </summary>
        /// <value>
        /// The photo identifier.
        /// </value>
        [MappingField(FieldName = "ZASSET")]
        public UInt32 PhotoId { get; set; }

        /// <summary>
        /// Gets or sets the album number.
        /// </summary>
        /// <value>
        /// The album number.
        /// </value>
        [MappingField(FieldName = "Z23_ASSET")]
        public UInt32 AlbumNr { get; set; }

        /// <summary>
        /// Gets or sets the orientation.
        /// </summary>
        /// <value>
        /// The orientation.
        /// </value>
        [MappingField(FieldName = "ZORIGINALORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        #endregion Properties

        #region Private methods

        /// <summary>
        /// Initializes a new instance of the <see cref="PhotoAdditional" /> class.
        /// </summary>
        /// <param name="dataAccess">The data access.</param>
        internal PhotoAdditional(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        /// <summary>
        /// Retrieves a specific photo addition by id.
        /// </summary>
        /// <param name="dataAccess">The data access.</param>
        /// <param name="id">The id.</param>
        /// <returns>
        /// returns the <see cref="PhotoAdditional"/>
        /// </returns>
        /// <exception cref="System.ArgumentNullException">dataAccess</exception>
        public static PhotoAdditional Deserialize(IDataAccess dataAccess, UInt32 id)
        {
            if (dataAccess == null)
                throw new ArgumentNullException(nameof(dataAccess));

            // The lookup uses this row's own primary key, not the photo id held in ZASSET.
            return dataAccess.Serializer.Deserialize<PhotoAdditional>(
                new Evrefen.Serialization.Helper.Filter("z_pk", id)
            );
        }

        /// <summary>
        /// Retrieves all photo additions.
        /// </summary>
        /// <param name="dataAccess">The data access.</param>
        /// <returns>
        /// returns the <see cref="PhotoAdditional"/>
        /// </returns>
        /// <exception cref="System.ArgumentNullException">dataAccess</exception>
        public static PhotoAdditional[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
                throw new ArgumentNullException(nameof(dataAccess));

            // All rows are returned; matching them to photos through PhotoId is up to the caller.
            return dataAccess.Serializer.DeserializeArray<PhotoAdditional>();
        }

        #endregion Private methods

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        public void Serialize()
        {
            // No mode is passed, matching Photo.Serialize, so insert or update is decided by the
            // serializer.
            Manager.Serializer.Serialize<PhotoAdditional>(this);
        }

        /// <summary>
        /// Destroys this instance.
        /// </summary>
        public void Destroy()
        {
            // Only this row is deleted; Photo.Destroy calls this before deleting its own row.
            Manager.Serializer.Destroy<PhotoAdditional>(this);
        }
    }
}
