/*
 * Maps rows of the join table that links photo assets to albums, with one row per album-photo
 * pair. The two key columns together form the primary key. Static Deserialize methods read rows
 * through the Serializer, and instance methods insert, update or delete the row.
 */
namespace Evrefen.IDeviceLib.Data.iOS9
{
    using Evrefen.IDeviceLib.Data;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;
    using Evrefen.Serialization.Helper;
    using System;

    [Table(TableName="Z_16ASSETS")]
    internal class PhotoAlbumJoin : DataBase, IPhotoAlbumJoin, IDestroy
    {
        internal PhotoAlbumJoin(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        public static PhotoAlbumJoin[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
            {
                throw new ArgumentNullException("dataAccess");
            }
            return dataAccess.Serializer.DeserializeArray<PhotoAlbumJoin>(new Filter[0]);
        }

        /// <summary>
        /// Filters on both key columns at once, so it returns at most the single row for that
        /// photo-album pair.
        /// </summary>
        public static PhotoAlbumJoin Deserialize(IDataAccess dataAccess, uint photoId, uint albumId)
        {
            if (dataAccess == null)
            {
                throw new ArgumentNullException("dataAccess");
            }
            return dataAccess.Serializer.Deserialize<PhotoAlbumJoin>(new Filter[] { new Filter("Z_23ASSETS", photoId), new Filter("Z_16ALBUMS", albumId) });
        }

        /// <summary>
        /// Insert and Update pass an explicit SerializationMode, so the caller decides whether the
        /// row is new or already exists.
        /// </summary>
        public void Insert()
        {
            base.Manager.Serializer.Serialize<PhotoAlbumJoin>(this, Evrefen.Serialization.Serializer.SerializationMode.Insert);
        }

        public void Update()
        {
            base.Manager.Serializer.Serialize<PhotoAlbumJoin>(this, Evrefen.Serialization.Serializer.SerializationMode.Update);
        }

        public void Destroy()
        {
            base.Manager.Serializer.Destroy<PhotoAlbumJoin>(this);
        }

        [MappingField(FieldName="Z_16ALBUMS", IsPrimaryKey=true)]
        public uint AlbumId { get; internal set; }

        [MappingField(FieldName="Z_23ASSETS", IsPrimaryKey=true)]
        public uint PhotoId { get; internal set; }

        /// <summary>
        /// Nullable, so a row can carry no value in this column.
        /// </summary>
        [MappingField(FieldName="Z_FOK_23ASSETS")]
        public uint? Photo_FOK { get; internal set; }
    }
}
