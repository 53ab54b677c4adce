/*
 * Maps ZGENERICALBUM rows to albums and converts the stored ZKIND number to and from
 * PhotoAlbumType. Kinds the enum does not define read as Generic. An album's photos live in an
 * in-memory list that is filled through AddPhoto and AddPhotos, not from the table. CreateNew
 * builds an unsaved album of a given kind, and Serialize writes it through the serializer.
 */
using System;
using System.Collections.Generic;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS10_1
{
    [Table(TableName = "ZGENERICALBUM")]
    internal class PhotoAlbum : DataBase, IPhotoAlbum
    {
        /// <summary>
        /// Created on first access to Photos.
        /// </summary>
        private List<IPhoto>                _photos;

        #region Properties

        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint?                        Id                  { get; internal set; }

        [MappingField]
        public uint                         Z_Ent               { get; set; }

        [MappingField]
        public uint                         Z_Opt               { get; set; }

        [MappingField(FieldName = "ZCACHEDCOUNT")]
        public uint                         CachedCount         { get; set; }

        [MappingField(FieldName = "ZCACHEDPHOTOSCOUNT")]
        public uint                         CachedPhotoCount    { get; set; }

        [MappingField(FieldName = "ZCACHEDVIDEOSCOUNT")]
        public uint                         CachedVideoCount    { get; set; }

        [MappingField(FieldName = "ZKIND")]
        private uint                   AlbumTypeNr         { get; set; }

        /// <summary>
        /// Reading goes through GetPhotoAlbumType and writing through GetAlbumAssetId. As a result,
        /// an undefined enum value is stored as 1601, and an undefined stored kind reads back as
        /// Generic.
        /// </summary>
        public PhotoAlbumType               AlbumType           {
            get => GetPhotoAlbumType(AlbumTypeNr);
            set => AlbumTypeNr = GetAlbumAssetId(value);
        }

        [MappingField(FieldName = "ZTITLE")]
        private string                      TitleInternal       { get; set; }

        public string                       Title
        {
            // A null stored title falls back to the enum name of AlbumType, so untitled albums
            // show their kind.
            get => TitleInternal ?? AlbumType.ToString();
            set => TitleInternal = value;
        }

        [MappingField(FieldName = "ZKEYASSET")]
        public uint?                        AssetKey            { get; set; }

        [MappingField(FieldName = "Z26_KEYASSET")]
        public uint?                        ParentAlbumNr       { get; set; }

        /// <summary>
        /// Never null. The list starts empty and is not filled by deserialization.
        /// </summary>
        public List<IPhoto>                  Photos              => _photos ?? (_photos = new List<IPhoto>());
        #endregion

        internal PhotoAlbum(IDataAccess dataAccess) : base(dataAccess) { }

        public static PhotoAlbum CreateNew(IDataAccess manager, PhotoAlbumType type)
        {
            // The kind is set through the AlbumType setter, so the stored number follows the same
            // fallback rule.
            return new PhotoAlbum(manager){AlbumType = type};
        }

        public static PhotoAlbum Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            return dataAccess.Serializer.Deserialize<PhotoAlbum>(new Filter("z_pk", id));
        }

        public static PhotoAlbum[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            return dataAccess.Serializer.DeserializeArray<PhotoAlbum>();
        }

        internal void AddPhotos(IEnumerable<IPhoto> photos)
        {
            // A null sequence is ignored. Duplicates are not filtered.
            if(photos != null)
                Photos.AddRange(photos);
        }

        internal void AddPhoto(IPhoto photo)
        {
            // A null photo is ignored, and the same photo can be added more than once.
            if(photo != null)
                Photos.Add(photo);
        }

        internal void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

#region Helper

        /// <summary>
        /// A kind number is cast to the enum only when the enum defines it.
        /// </summary>
        private static PhotoAlbumType GetPhotoAlbumType(uint fromKind)
        {
            if(Enum.IsDefined(typeof(PhotoAlbumType), fromKind))
                return (PhotoAlbumType)fromKind;
            return PhotoAlbumType.Generic;
        }

        private static uint GetAlbumAssetId(PhotoAlbumType type)
        {
            if(Enum.IsDefined(typeof(PhotoAlbumType), type))
                return (uint)type;

            // Fallback stored for enum values that the enum does not define.
            return 1601;
        }
#endregion
    }
}
