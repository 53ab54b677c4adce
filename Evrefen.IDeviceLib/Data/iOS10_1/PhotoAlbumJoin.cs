/*
 * Maps one row of the table that joins albums to assets, keyed by the album id and the asset id
 * together. Rows are loaded through a data access's serializer. Insert, Update and Destroy act
 * through the base class's Manager, and Insert and Update name the serializer mode explicitly.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Helper = Evrefen.Serialization.Helper;
using Serializer = Evrefen.Serialization.Serializer;

namespace Evrefen.IDeviceLib.Data.iOS10_1
{
    [Table(TableName = "Z_19ASSETS")]
    internal class PhotoAlbumJoin : DataBase, IPhotoAlbumJoin, IDestroy
    {
        /// <summary>
        /// These column names are used both by the mapping attributes and by the Deserialize
        /// filters, so renaming one here keeps the two in step.
        /// </summary>
        private const string ZALBUM = "Z_19ALBUMS";
        private const string ZASSERTS = "Z_26ASSETS";
        private const string ZFOKASSERTS = "Z_FOK_26ASSETS";

        #region IPhotoAlbumJoin properties

        [MappingField(FieldName = ZALBUM, IsPrimaryKey = true)]
        public uint AlbumId { get; internal set; }

        [MappingField(FieldName = ZASSERTS, IsPrimaryKey = true)]
        public uint PhotoId { get; internal set; }

        [MappingField(FieldName = ZFOKASSERTS)]
        public uint? Photo_FOK { get; internal set; }

        #endregion

        internal PhotoAlbumJoin(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        public static PhotoAlbumJoin[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            return dataAccess.Serializer.DeserializeArray<PhotoAlbumJoin>();
        }

        public static PhotoAlbumJoin Deserialize(IDataAccess dataAccess, uint photoId, uint albumId)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            // Both filters are passed, so only the row matching both the photo id and the album id
            // is returned.
            return dataAccess.Serializer.Deserialize<PhotoAlbumJoin>(new Helper.Filter(ZASSERTS, photoId), new Helper.Filter(ZALBUM, albumId));
        }

        public void Insert()
        {
            Manager.Serializer.Serialize(this, Serializer.SerializationMode.Insert);
        }

        public void Update()
        {
            Manager.Serializer.Serialize(this, Serializer.SerializationMode.Update);
        }

        public void Destroy()
        {
            Manager.Serializer.Destroy(this);
        }
    }
}
