/*
 * Maps one row of the Z_11ASSETS link table, joining an album to an asset through the composite
 * key of AlbumId and PhotoId. Callers choose Insert or Update explicitly instead of letting the
 * serializer decide, and Destroy deletes the link row.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Evrefen.Serialization.Serializer;

namespace Evrefen.IDeviceLib.Data.iOS7
{
    /// <summary>
    /// Verknüpft Alben mit Bildern
    /// </summary>
    [Table(TableName = "Z_11ASSETS")]
    internal class PhotoAlbumJoin : DataBase, IPhotoAlbumJoin, IDestroy
    {
        #region Type
        internal const string JPEG_IMAGE = "public.jpeg";
        internal const string PNG_IMAGE = "public.png";

        internal const string JPEG_LOCATION = "com.real.jpeg-location";
        internal const string GIF_IMAGE = "com.compuserve.gif";
        internal const string QUICKTIME_MOVIE = "com.apple.quicktime-movie";
        internal const string MP4_VIDEO = "public.mpeg-4";
        #endregion

        /// <summary>
        /// Erhält den Verknüpfungs-ID
        /// </summary>
        [MappingField(FieldName = "Z_11ALBUMS", IsPrimaryKey = true)]
        public uint AlbumId { get; internal set; }

        /// <summary>
        /// Together with AlbumId this forms the key, so one album and photo pair identifies exactly
        /// one row.
        /// </summary>
        [MappingField(FieldName = "Z_17ASSETS", IsPrimaryKey = true)]
        public uint PhotoId { get; internal set; }

        [MappingField(FieldName = "Z_FOK_17ASSETS")]
        public uint? Photo_FOK { get; internal set; }

        internal PhotoAlbumJoin(IDataAccess dataAccess) 
            : base(dataAccess)
        {}

        public static PhotoAlbumJoin[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");
            return dataAccess.Serializer.DeserializeArray<PhotoAlbumJoin>();
        }

        public static PhotoAlbumJoin Deserialize(IDataAccess dataAccess, uint photoId, uint albumId)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");
            // Both key columns are filtered, so the lookup matches the single link row for that
            // pair.
            return dataAccess.Serializer.Deserialize<PhotoAlbumJoin>(new Filter("Z_17ASSETS", photoId), new Filter("Z_11ALBUMS", albumId));
        }

        /// <summary>
        /// Insert forces an INSERT and Update forces an UPDATE, so the caller has to know whether
        /// the pair already exists.
        /// </summary>
        public void Insert()
        {
            this.Manager.Serializer.Serialize(this, SerializationMode.Insert);
        }

        public void Update()
        {
            this.Manager.Serializer.Serialize(this, SerializationMode.Update);
        }

        public void Destroy()
        {
            this.Manager.Serializer.Destroy(this);
        }
    }
}
