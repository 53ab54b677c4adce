/*
 * Maps rows of the Z_16ASSETS table, each pairing an album id with an asset id under a two-column
 * primary key. Rows can be loaded all at once or one at a time by that key pair. Each object is
 * then inserted, updated or destroyed through the serializer reached via Manager.
 */
namespace Evrefen.IDeviceLib.Data.iOS8
{
    using System;
    using Serialization;
    using Serialization.Attributes;
    using Serialization.Helper;
    using Serializer = Evrefen.Serialization.Serializer;

    [Table(TableName = "Z_16ASSETS")]
    internal class PhotoAlbumJoin : DataBase, IPhotoAlbumJoin, IDestroy
    {
        /// <summary>
        /// Together with PhotoId this forms the composite key, and the keyed Deserialize filters on
        /// both of these column names.
        /// </summary>
        [MappingField(FieldName = "Z_16ALBUMS", IsPrimaryKey = true)]
        public uint AlbumId { get; internal set; }

        [MappingField(FieldName = "Z_23ASSETS", IsPrimaryKey = true)]
        public uint PhotoId { get; internal set; }

        [MappingField(FieldName = "Z_FOK_23ASSETS")]
        public uint? Photo_FOK { get; internal set; }

        internal PhotoAlbumJoin(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        #region Deserialize
        public static PhotoAlbumJoin[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
            {
                throw new ArgumentNullException(nameof(dataAccess));
            }

            return dataAccess.Serializer.DeserializeArray<PhotoAlbumJoin>();
        }

        /// <summary>
        /// The photo id comes before the album id, which is the reverse of the property order. Both
        /// are uint, so the compiler will not catch swapped arguments.
        /// </summary>
        public static PhotoAlbumJoin Deserialize(IDataAccess dataAccess, uint photoId, uint albumId)
        {
            if (dataAccess == null)
            {
                throw new ArgumentNullException(nameof(dataAccess));
            }

            return dataAccess.Serializer.Deserialize<PhotoAlbumJoin>(new Filter("Z_23ASSETS", photoId), new Filter("Z_16ALBUMS", albumId));
        }
        #endregion

        #region Serialize
        public void Insert()
        {
            Manager.Serializer.Serialize(this, Serializer.SerializationMode.Insert);
        }

        public void Update()
        {
            Manager.Serializer.Serialize(this, Serializer.SerializationMode.Update);
        }

        #endregion

        #region IDestroy
        public void Destroy()
        {
            Manager.Serializer.Destroy(this);
        }
        #endregion
    }
}
