namespace Evrefen.IDeviceLib.Data.iOS9_2
{
    #region Using directives.

    using System;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;
    using Evrefen.Serialization.Serializer;

    #endregion Using directives.

    /// <summary>
    /// The photo album joins.
    /// </summary>
    [Table(TableName = "Z_15ASSETS")]
    internal class PhotoAlbumJoin : DataBase, IPhotoAlbumJoin, IDestroy
    {
        #region Properties

        /// <summary>
        /// Gets the photo album id.
        /// </summary>
        /// <value>
        /// The photo album id.
        /// </value>
        [MappingField(FieldName = "Z_15ALBUMS", IsPrimaryKey = true)]
        public uint AlbumId { get; internal set; }

        /// <summary>
        /// Gets the photo id.
        /// </summary>
        /// <value>
        /// The photo id.
        /// </value>
        [MappingField(FieldName = "Z_22ASSETS", IsPrimaryKey = true)]
        public uint PhotoId { get; internal set; }

        /// <summary>
        /// Gets the photo identifier.
        /// </summary>
        /// <value>
        /// The photo identifier.
        /// </value>
        [MappingField(FieldName = "Z_FOK_22ASSETS")]
        public uint? Photo_FOK { get; internal set; }

        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="PhotoAlbumJoin" /> class.
        /// </summary>
        /// <param name="dataAccess">The data access manager.</param>
        internal PhotoAlbumJoin(IDataAccess dataAccess) : base(dataAccess)
        {

        }

        /// <summary>
        /// Retrieves all photo album joins.
        /// </summary>
        /// <param name="dataAccess">The data access.</param>
        /// <returns>returns the join instances.</returns>
        /// <exception cref="System.ArgumentNullException">dataAccess</exception>
        public static PhotoAlbumJoin[] Deserialize(IDataAccess dataAccess)
        {
            // A null data access is rejected here so the failure names the argument instead of
            // surfacing later as a null dereference on its serializer.
            if (dataAccess == null)
                throw new ArgumentNullException(nameof(dataAccess));

            // No filter is passed, so every row of the join table comes back, one instance per
            // album and photo pair.
            return dataAccess.Serializer.DeserializeArray<PhotoAlbumJoin>();
        }      

        /// <summary>
        /// Retrieves a specific photo album join.
        /// </summary>
        /// <param name="dataAccess">The data access.</param>
        /// <param name="photoId">The photo id.</param>
        /// <param name="albumId">The album id.</param>
        /// <returns>
        /// returns the <see cref="PhotoAlbumJoin" />
        /// </returns>
        /// <exception cref="ArgumentNullException">dataAccess</exception>
        public static PhotoAlbumJoin Deserialize(IDataAccess dataAccess, uint photoId, uint albumId)
        {
            if (dataAccess == null)
                throw new ArgumentNullException(nameof(dataAccess));

            // Both key columns are filtered because the row's primary key is the pair of album id
            // and photo id; filtering on one alone could match several rows.
            return dataAccess.Serializer.Deserialize<PhotoAlbumJoin>(
                new Evrefen.Serialization.Helper.Filter("Z_22ASSETS", photoId),
                new Evrefen.Serialization.Helper.Filter("Z_15ALBUMS", albumId)
            );
        }

        /// <summary>
        /// Inserts a record into the database.
        /// </summary>
        public void Insert()
        {
            // Insert mode writes a new row; with a composite key, inserting a pair that already
            // exists is left to the serializer and the database to handle.
            Manager.Serializer.Serialize<PhotoAlbumJoin>(this, SerializationMode.Insert);
        }

        /// <summary>
        /// Updates a record into the database.
        /// </summary>
        public void Update()
        {
            // Update locates the row through the two primary key properties, so AlbumId and
            // PhotoId must still hold the stored values when this runs.
            Manager.Serializer.Serialize<PhotoAlbumJoin>(this, SerializationMode.Update);
        }

        /// <summary>
        /// Destroys this instance.
        /// </summary>
        public void Destroy()
        {
            // Only the join row is removed; the album and the photo it links are left in place.
            Manager.Serializer.Destroy<PhotoAlbumJoin>(this);
        }

    }
}
