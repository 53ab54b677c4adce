/*
 * Maps albums from ZGENERICALBUM and their photo membership rows from Z_6ASSETS. PhotoAlbum
 * translates the stored kind number to PhotoAlbumType and back, and shows the type name when no
 * title is stored. Its Photos list lives only in memory: it is not a mapped column and is filled
 * only through AddPhoto and AddPhotos. PhotoAlbumJoin links one album id to one asset id under a
 * two-column key, and it exposes insert, update and delete through the serializer.
 */
using System;
using System.Collections.Generic;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Serializer = Evrefen.Serialization.Serializer;

namespace Evrefen.IDeviceLib.Data.iOS5
{
    [Table(TableName = "ZGENERICALBUM")]
    class PhotoAlbum : DataBase, IPhotoAlbum
    {
        List<IPhoto> _photos;

        #region Mapped Properties
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField]
        public uint Z_Ent { get; set; }

        [MappingField]
        public uint Z_Opt { get; set; }

        [MappingField(FieldName = "ZCACHEDCOUNT")] public uint CachedCount { get; set; }

        [MappingField(FieldName = "ZCACHEDPHOTOSCOUNT")]
        public uint CachedPhotoCount { get; set; }
        
        [MappingField(FieldName = "ZKIND")]
        uint AlbumTypeNr { get; set; } 
        public PhotoAlbumType AlbumType
        {
            // A kind number with no matching PhotoAlbumType member reads as Generic. Setting a
            // value that is not a defined member stores 0x641, while defined members are stored as
            // their numeric value.
            get { return GetPhotoAlbumType(AlbumTypeNr); }
            set { AlbumTypeNr = GetAlbumAssetId(value); }
        }

        [MappingField(FieldName = "ZTITLE")]
        string TitleInternal { get; set; }
        public string Title
        {
            // With no stored title, the enum name is returned, for example Generic. The setter
            // stores the text after encoding conversion, so a later read returns the converted
            // form.
            get { return TitleInternal ?? AlbumType.ToString(); }
            set
            {
                TitleInternal = EncodingConverter.ConvertWindowsToApple(value, ContentEncoding.UTF8, true);
            }
        }

        [MappingField(FieldName= "ZKEYASSET")]
        public uint AssetKey { get; set; }

        [MappingField(FieldName = "Z11_KEYASSET")]
        public uint AlbumNr { get; set; }
        #endregion

        #region Reference Properties
        /// <summary>
        /// The list is created on first access, so Photos never returns null.
        /// </summary>
        public List<IPhoto> Photos { get { return _photos ?? (_photos = new List<IPhoto>()); } }
        #endregion

        #region Constructor
        internal PhotoAlbum(IDataAccess dataAccess)
            : base(dataAccess)
        { }

        public static PhotoAlbum CreateNew(IDataAccess manager, PhotoAlbumType type)
        {
            // Only the album type is set; Id stays null and the counters stay zero.
            return new PhotoAlbum(manager) { AlbumType = type };
        }
        #endregion

        #region Data
        public static PhotoAlbum Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");

            return dataAccess.Serializer.Deserialize<PhotoAlbum>("z_pk".GetFilter(id));
        }
        public static PhotoAlbum[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");
            return dataAccess.Serializer.DeserializeArray<PhotoAlbum>();
        }
        internal void AddPhotos(IEnumerable<IPhoto> photos)
        {
            // A null sequence is ignored, but null items inside a non-null sequence are added as
            // they are. AddPhoto, by contrast, skips a null photo.
            if(photos != null)
                Photos.AddRange(photos);
        }
        internal void AddPhoto(IPhoto photo)
        {
            if (photo != null)
                Photos.Add(photo);
        }
        internal void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }
        #endregion

        #region Helpers
        static PhotoAlbumType GetPhotoAlbumType(uint fromKind)
        {
            return Enum.IsDefined(typeof (PhotoAlbumType), fromKind) ? (PhotoAlbumType) fromKind : PhotoAlbumType.Generic;
        }

        static uint GetAlbumAssetId(PhotoAlbumType type)
        {
            return Enum.IsDefined(typeof (PhotoAlbumType), type) ? (uint) type : 0x641;
        }
        #endregion
    }

    [Table(TableName = "Z_6ASSETS")]
    class PhotoAlbumJoin : DataBase, IPhotoAlbumJoin
    {
        #region Mapped Properties
        /// <summary>
        /// Both columns are flagged as primary key, so a row is identified by the album and photo
        /// pair together.
        /// </summary>
        [MappingField(FieldName = "Z_6ALBUMS", IsPrimaryKey = true)]
        public uint AlbumId { get; internal set; }

        [MappingField(FieldName = "Z_11ASSETS", IsPrimaryKey = true)]
        public uint PhotoId { get; internal set; }
     
        [MappingField(FieldName = "Z_FOK_11ASSETS")]
        public uint? Photo_FOK { get; internal set; }
        #endregion

        #region Constructor
        internal PhotoAlbumJoin(IDataAccess dataAccess)
            : base(dataAccess)
        { }
        #endregion

        #region Data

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
            // The parameters take the photo first and the album second, the reverse of the key
            // declaration order. Both filters are passed to a single query.
            return dataAccess.Serializer.Deserialize<PhotoAlbumJoin>("Z_11ASSETS".GetFilter(photoId), "Z_6ALBUMS".GetFilter(albumId));
        }

        public void Insert()
        {
            // Insert uses Auto mode, while Update forces Update mode.
            Manager.Serializer.Serialize(this, Serializer.SerializationMode.Auto);
        }

        public void Update()
        {
            Manager.Serializer.Serialize(this, Serializer.SerializationMode.Update);
        }

        public void Destroy()
        {
            Manager.Serializer.Destroy(this);
        }
        #endregion
    }
}
