/*
 * Maps rows of the Z_17ASSETS join table, which pair an album id with a photo id. Together those
 * two ids form the key. Static Deserialize methods load every row or one row. Insert, Update and
 * Destroy hand this object to its Manager's serializer in the matching mode.
 */
using System;

using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Helper = Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS8_3
{
    [Table(TableName = "Z_17ASSETS")]
    internal class PhotoAlbumJoin :
        DataBase,
        IPhotoAlbumJoin,
        IDestroy
    {
        /// <summary>
        /// Both key columns are marked as primary key, so a row is identified only by the album and
        /// photo pair.
        /// </summary>
        [MappingField(FieldName = "Z_17ALBUMS", IsPrimaryKey = true)]
        public uint AlbumId { get; internal set; }

        [MappingField(FieldName = "Z_24ASSETS", IsPrimaryKey = true)]
        public uint PhotoId { get; internal set; }

        /// <summary>
        /// This column is nullable and is not part of the key.
        /// </summary>
        [MappingField(FieldName = "Z_FOK_24ASSETS")]
        public uint? Photo_FOK { get; internal set;}


        internal PhotoAlbumJoin(IDataAccess dataAccess)
            : base(dataAccess)
        {}
        
        public static PhotoAlbumJoin[] Deserialize(IDataAccess dataAccess)
        {
            if(dataAccess == null)
            {
                throw new ArgumentNullException("dataAccess");
            }

            return dataAccess.Serializer.DeserializeArray<PhotoAlbumJoin>();
        }
        
        public static PhotoAlbumJoin Deserialize(IDataAccess dataAccess, uint photoId, uint albumId)
        {
            if(dataAccess == null)
            {
                throw new ArgumentNullException("dataAccess");
            }

            // The filters require both columns to match. The photo id comes first in the parameter
            // list, so swapped arguments query a different pair.
            return dataAccess.Serializer.Deserialize<PhotoAlbumJoin>(new Helper.Filter("Z_24ASSETS", photoId),
                                                                     new Helper.Filter("Z_17ALBUMS", albumId));
        }
        
        public void Insert()
        {
            Manager.Serializer.Serialize(this, Evrefen.Serialization.Serializer.SerializationMode.Insert);
        }
        
        public void Update()
        {
            Manager.Serializer.Serialize(this, Evrefen.Serialization.Serializer.SerializationMode.Update);   
        }
        
        public void Destroy()
        {
            Manager.Serializer.Destroy(this);
        }
    }
}
