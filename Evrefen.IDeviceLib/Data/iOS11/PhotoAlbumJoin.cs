using System;

using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Helper = Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS11
{
    /// <summary>
    /// Describes the rows of the album assert joint table.
    /// </summary>
    [Table(TableName = "Z_20ASSETS")]
    internal class PhotoAlbumJoin : DataBase, IPhotoAlbumJoin, IDestroy
    {
        /// <summary>
        /// The table name and the column names carry different numeric prefixes, so the columns are
        /// named here on their own rather than derived from the table name.
        /// </summary>
        private const string ZALBUM = "Z_20ALBUMS";
        private const string ZASSERTS = "Z_27ASSETS";
        private const string ZFOKASSERTS = "Z_FOK_27ASSETS";

        /// <summary>
        /// Gets the album id.
        /// </summary>
        [MappingField(FieldName = ZALBUM, IsPrimaryKey = true)]
        public UInt32 AlbumId { get; internal set; }

        /// <summary>
        /// Gets the photo id.
        /// </summary>
        [MappingField(FieldName = ZASSERTS, IsPrimaryKey = true)]
        public UInt32 PhotoId { get; internal set; }

        /// <summary>
        /// Gets the join counter (?)
        /// </summary>
        [MappingField(FieldName = ZFOKASSERTS)]
        public UInt32? Photo_FOK { get; internal set; }

        internal PhotoAlbumJoin(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        /// <summary>
        /// Deserialize all photo album join rows.
        /// </summary>
        /// <param name="dataAccess">Media manager instance.</param>
        /// <returns>Media album rows.</returns>
        public static PhotoAlbumJoin[] Deserialize(IDataAccess dataAccess)
        {
            // The null check comes before the serializer is touched, so a missing data access
            // fails with its parameter name instead of a null dereference.
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));
            return dataAccess.Serializer.DeserializeArray<PhotoAlbumJoin>();
        }

        /// <summary>
        /// Deserializes a <see cref="PhotoAlbumJoin"/> instance.
        /// </summary>
        /// <param name="dataAccess">Data manager instance.</param>
        /// <param name="photoId">Photo id.</param>
        /// <param name="albumId">Album id.</param>
        /// <returns>Photo album join instance.</returns>
        public static PhotoAlbumJoin Deserialize(IDataAccess dataAccess, UInt32 photoId, UInt32 albumId)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));
            // Both key columns are filtered because the row is identified only by the photo and
            // album pair; either id alone can match many rows.
            return dataAccess.Serializer.Deserialize<PhotoAlbumJoin>(
                new Helper.Filter(ZASSERTS, photoId),
                new Helper.Filter(ZALBUM, albumId));
        }

        /// <summary>
        /// Serialize.
        /// </summary>
        public void Insert()
        {
            // Insert and Update are separate because the row has no identity column; the caller
            // must know whether the pair already exists.
            Manager.Serializer.Serialize(this, Evrefen.Serialization.Serializer.SerializationMode.Insert);
        }

        /// <summary>
        /// Serialize.
        /// </summary>
        public void Update()
        {
            Manager.Serializer.Serialize(this, Evrefen.Serialization.Serializer.SerializationMode.Update);
        }

        /// <summary>
        /// Destroys the instance.
        /// </summary>
        public void Destroy()
        {
            // Removes only the link row; the photo and album rows are left in place.
            Manager.Serializer.Destroy(this);
        }
    }
}
