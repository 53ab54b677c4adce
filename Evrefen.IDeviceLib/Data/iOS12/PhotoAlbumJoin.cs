/*
 * Maps the rows of a join table that link an album to a photo, with the album and photo columns
 * together as the key. The static Deserialize overloads read either every link or the single link
 * for one photo and album. Insert, Update and Destroy write the instance back through the
 * manager's serializer, and Insert and Update each pass an explicit mode.
 */
using System;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization;
using Evrefen.Serialization.Helper;


namespace Evrefen.IDeviceLib.Data.iOS12
{
    [Table(TableName = "Z_23ASSETS")]
    internal class PhotoAlbumJoin : DataBase, IPhotoAlbumJoin, IDestroy
    {
        private const string ZALBUM = "Z_23ALBUMS";
        private const string ZASSERTS = "Z_30ASSETS";
        private const string ZFOKASSERTS = "Z_FOK_30ASSETS";



        /// <summary>
        /// AlbumId and PhotoId are both marked as primary key, so only the pair identifies a row.
        /// </summary>
        [MappingField(FieldName = ZALBUM, IsPrimaryKey = true)]
        public uint AlbumId { get; internal set; }

        [MappingField(FieldName = ZASSERTS, IsPrimaryKey = true)]
        public uint PhotoId { get; internal set; }

        [MappingField(FieldName = ZFOKASSERTS)]
        public uint? Photo_FOK { get; internal set; }



        internal PhotoAlbumJoin(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }



        public static PhotoAlbumJoin[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
                throw new ArgumentNullException(nameof(dataAccess));

            return dataAccess.Serializer.DeserializeArray<PhotoAlbumJoin>();
        }

        public static PhotoAlbumJoin Deserialize(IDataAccess dataAccess, uint photoId, uint albumId)
        {
            if (dataAccess == null)
                throw new ArgumentNullException(nameof(dataAccess));

            // Both filters must match. The arguments are given photo first, album second.
            return dataAccess.Serializer.Deserialize<PhotoAlbumJoin>(new Filter(ZASSERTS, photoId), new Filter(ZALBUM, albumId));
        }

        public void Insert() => Manager.Serializer.Serialize(this, Evrefen.Serialization.Serializer.SerializationMode.Insert);

        public void Update() => Manager.Serializer.Serialize(this, Evrefen.Serialization.Serializer.SerializationMode.Update);

        public void Destroy() => Manager.Serializer.Destroy(this);
    }
}
