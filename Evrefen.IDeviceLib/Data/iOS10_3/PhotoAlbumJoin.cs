/*
 * Maps the Z_20ASSETS join table, which links albums to assets. The album and asset columns
 * together form the primary key. A row is found by giving both ids, and it is written with an
 * explicit insert or update mode instead of the serializer's default.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Serializer = Evrefen.Serialization.Serializer;

namespace Evrefen.IDeviceLib.Data.iOS10_3
{
    [Table(TableName = "Z_20ASSETS")]
    internal class PhotoAlbumJoin : DataBase, IPhotoAlbumJoin, IDestroy
    {
        private const string ZALBUM = "Z_20ALBUMS";
        private const string ZASSERTS = "Z_27ASSETS";
        private const string ZFOKASSERTS = "Z_FOK_27ASSETS";

        [MappingField(FieldName = ZALBUM, IsPrimaryKey = true)]
        public uint     AlbumId { get; internal set; }

        [MappingField(FieldName = ZASSERTS, IsPrimaryKey = true)]
        public uint     PhotoId { get; internal set; }

        /// <summary>
        /// Nullable extra column of the join row, kept with the link.
        /// </summary>
        [MappingField(FieldName = ZFOKASSERTS)]
        public uint?    Photo_FOK { get; internal set; }

        internal PhotoAlbumJoin(IDataAccess dataAccess) : base(dataAccess) { }

        public static PhotoAlbumJoin[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            return dataAccess.Serializer.DeserializeArray<PhotoAlbumJoin>();
        }

        public static PhotoAlbumJoin Deserialize(IDataAccess dataAccess, uint photoId, uint albumId)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            // Both filters are needed because a row is identified only by the pair of asset and
            // album ids.
            return dataAccess.Serializer.Deserialize<PhotoAlbumJoin>(
                new Filter(ZASSERTS, photoId),
                new Filter(ZALBUM, albumId));
        }

        public void Insert()
        {
            // Forces an insert, which is used for a new link between an album and an asset.
            Manager.Serializer.Serialize(this, Serializer.SerializationMode.Insert);
        }

        public void Update()
        {
            // Forces an update of an existing row, located by its composite key.
            Manager.Serializer.Serialize(this, Serializer.SerializationMode.Update);
        }

        public void Destroy()
        {
            Manager.Serializer.Destroy(this);
        }
    }
}
