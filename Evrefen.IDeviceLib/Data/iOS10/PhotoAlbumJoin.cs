/*
 * Maps rows of a join table that links albums to photo assets. Each row pairs an album id with a
 * photo id and may carry an optional third value. Static Deserialize overloads read either every
 * row or the one row matching a given photo and album. Instances write themselves back through
 * their manager's serializer as inserts, updates or deletes.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS10
{
    [Table(TableName = "Z_18ASSETS")]
    internal class PhotoAlbumJoin : DataBase, IPhotoAlbumJoin, IDestroy
    {
        const string ZALBUM = "Z_18ALBUMS";
        const string ZASSERTS = "Z_25ASSETS";
        const string ZFOKASSERTS = "Z_FOK_25ASSETS";

        /// <summary>
        /// Both this and PhotoId are marked as primary key, so a row is identified by the album and
        /// photo ids together.
        /// </summary>
        [MappingField(FieldName = ZALBUM, IsPrimaryKey = true)]
        public uint AlbumId { get; internal set; }


        [MappingField(FieldName = ZASSERTS, IsPrimaryKey = true)]
        public uint PhotoId { get; internal set; }


        /// <summary>
        /// Nullable, so a row whose column holds no value maps to null rather than 0.
        /// </summary>
        [MappingField(FieldName = ZFOKASSERTS)]
        public uint ? Photo_FOK { get; internal set; }

        internal PhotoAlbumJoin(IDataAccess dataAccess) : base(dataAccess) { }

        public static PhotoAlbumJoin[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException("dataAccess");
            return dataAccess.Serializer.DeserializeArray<PhotoAlbumJoin>();
        }

        public static PhotoAlbumJoin Deserialize(IDataAccess dataAccess, uint photoId, uint albumId)
        {
            if (dataAccess == null) throw new ArgumentNullException("dataAccess");
            // Filters on both key columns, so at most the single link between this photo and this
            // album is matched.
            return dataAccess.Serializer.Deserialize<PhotoAlbumJoin>(new Filter(ZASSERTS, photoId), new Filter(ZALBUM, albumId));
        }

        public void Insert()
        {
            // Insert and Update share the same call and differ only in the serialization mode
            // passed.
            this.Manager.Serializer.Serialize<PhotoAlbumJoin>(this, Evrefen.Serialization.Serializer.SerializationMode.Insert);
        }
        public void Update()
        {
            this.Manager.Serializer.Serialize<PhotoAlbumJoin>(this, Evrefen.Serialization.Serializer.SerializationMode.Update);
        }

        public void Destroy()
        {
            // Removes the row for this link; the album and photo rows themselves are not touched
            // by this call.
            this.Manager.Serializer.Destroy<PhotoAlbumJoin>(this);
        }
    }
}
