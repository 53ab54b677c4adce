/*
 * Maps a row of the ZGENERICALBUM table to a photo album object through attribute-driven
 * serialization, exposing raw columns alongside friendlier views of kind and title. Albums are
 * loaded by primary key or in bulk through the data access object's serializer, or built in memory
 * with CreateNew. Photos are collected in memory through AddPhoto and AddPhotos. Serialize writes
 * the object back through the manager held by the base class.
 */
using System;
using System.Collections.Generic;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS11
{
    [Table(TableName = "ZGENERICALBUM")]
    internal class PhotoAlbum : DataBase, IPhotoAlbum
    {
        /// <summary>
        /// Backing list for Photos, created on first access so albums that never hold photos
        /// allocate nothing.
        /// </summary>
        private List<IPhoto> _photos;

        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public UInt32? Id { get; internal set; }

        [MappingField()]
        public UInt32 Z_Ent { get; set; }

        [MappingField()]
        public UInt32 Z_Opt { get; set; }

        [MappingField(FieldName = "ZCACHEDCOUNT")]
        public UInt32 CachedCount { get; set; }

        [MappingField(FieldName = "ZCACHEDPHOTOSCOUNT")]
        public UInt32 CachedPhotoCount { get; set; }

        [MappingField(FieldName = "ZCACHEDVIDEOSCOUNT")]
        public UInt32 CachedVideoCount { get; set; }
        
        [MappingField(FieldName = "ZKIND")]
        private UInt32 AlbumTypeNr { get; set; }
        /// <summary>
        /// Reads and writes the mapped ZKIND column through the two static converters, so unknown
        /// stored kinds read as Generic.
        /// </summary>
        public PhotoAlbumType AlbumType
        {
            get { return GetPhotoAlbumType(AlbumTypeNr); }
            set { AlbumTypeNr = GetAlbumAssetId(value); }
        }

        [MappingField(FieldName = "ZTITLE")]
        private String TitleInternal { get; set; }

        public String Title
        {
            // When the stored title is null the enum name of the album type is returned, so Title
            // is never null.
            get { return TitleInternal ?? AlbumType.ToString(); }
            set { TitleInternal = value; }
        }
        
        [MappingField(FieldName = "ZKEYASSET")]
        public UInt32? AssetKey { get; set; }
        
        [MappingField(FieldName = "Z27_KEYASSET")]
        public UInt32? ParentAlbumNr { get; set; }

        public List<IPhoto> Photos => _photos ?? (_photos = new List<IPhoto>());

        #region init

        internal PhotoAlbum(IDataAccess dataAccess) : base(dataAccess) { }

        public static PhotoAlbum CreateNew(IDataAccess manager, PhotoAlbumType type)
        {
            return new PhotoAlbum(manager) { AlbumType = type };
        }

        /// <summary>
        /// Looks up a single album whose z_pk column equals id.
        /// </summary>
        public static PhotoAlbum Deserialize(IDataAccess dataAccess, Int64 id)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));
            return dataAccess.Serializer.Deserialize<PhotoAlbum>(new Filter("z_pk", id));
        }

        public static PhotoAlbum[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));
            return dataAccess.Serializer.DeserializeArray<PhotoAlbum>();
        }

        #endregion init

        /// <summary>
        /// A null sequence is ignored rather than raising an error; duplicates are not filtered.
        /// </summary>
        internal void AddPhotos(IEnumerable<IPhoto> photos)
        {
            if (photos != null)
            {
                Photos.AddRange(photos);
            }
        }

        internal void AddPhoto(IPhoto photo)
        {
            if (photo != null)
            {
                Photos.Add(photo);
            }
        }

        internal void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        private static PhotoAlbumType GetPhotoAlbumType(UInt32 fromKind)
        {
            // Any stored kind with no matching enum member, for example a newer value, reads as
            // PhotoAlbumType.Generic.
            return Enum.IsDefined(typeof(PhotoAlbumType), fromKind) ? (PhotoAlbumType)fromKind : PhotoAlbumType.Generic;
        }

        private static UInt32 GetAlbumAssetId(PhotoAlbumType type)
        {
            // An undefined enum value, such as an arbitrary cast integer, is stored as the fixed
            // kind 1601.
            return Enum.IsDefined(typeof(PhotoAlbumType), type) ? (UInt32)type : 1601;
        }
    }
}
