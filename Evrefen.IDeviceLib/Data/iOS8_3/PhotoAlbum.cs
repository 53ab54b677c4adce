/*
 * Maps a row of ZGENERICALBUM to an album, turning the numeric ZKIND into a PhotoAlbumType and the
 * stored title into a display title. Photos are not read from this table. Instead, the list is
 * created on first access and filled through AddPhoto and AddPhotos. New albums come from
 * CreateNew with only their type set, while stored ones come from either Deserialize overload.
 */
namespace Evrefen.IDeviceLib.Data.iOS8_3
{
    using System;
    using System.Collections.Generic;
    using Serialization;
    using Serialization.Attributes;
    using Serialization.Helper;

    [Table(TableName = "ZGENERICALBUM")]
    internal class PhotoAlbum : DataBase, IPhotoAlbum
    {
        private List<IPhoto> _photos;

        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField]
        public uint Z_Ent { get; set; }

        [MappingField]
        public uint Z_Opt { get; set; }

        [MappingField(FieldName = "ZCACHEDCOUNT")]
        public uint CachedCount { get; set; }

        [MappingField(FieldName = "ZCACHEDPHOTOSCOUNT")]
        public uint CachedPhotoCount { get; set; }

        [MappingField(FieldName = "ZCACHEDVIDEOSCOUNT")]
        public uint CachedVideoCount { get; set; }

        [MappingField(FieldName = "ZKIND")]
        private uint AlbumTypeNr { get; set; }

        /// <summary>
        /// Reads go through GetPhotoAlbumType and writes through GetAlbumAssetId, so unknown kind
        /// numbers read as Generic and undefined types are stored as 1601.
        /// </summary>
        public PhotoAlbumType AlbumType
        {
            get
            {
                return GetPhotoAlbumType(this.AlbumTypeNr);
            }

            set
            {
                this.AlbumTypeNr = GetAlbumAssetId(value);
            }
        }

        [MappingField(FieldName = "ZPENDINGITEMSCOUNT")]
        public uint PendingItemCount { get; set; }

        [MappingField(FieldName = "ZTITLE")]
        private string TitleInternal { get; set; }

        public string Title
        {
            get
            {
                // With no stored title, the type's enum name is returned instead, e.g. "Generic".
                return TitleInternal ?? AlbumType.ToString();
            }

            set
            {
                // The setter stores the text only after EncodingConverter has converted it, so a
                // title set and read back may not match the input exactly.
                this.TitleInternal = EncodingConverter.ConvertWindowsToApple(value, ContentEncoding.UTF8, true);
            }
        }

        [MappingField(FieldName = "ZKEYASSET")]
        public uint? AssetKey { get; set; }
        
        [MappingField(FieldName = "Z24_KEYASSET")]
        public uint? ParentAlbumNr { get; set; }

        /// <summary>
        /// The list is created lazily and is never null, so callers can add to it directly.
        /// </summary>
        public List<IPhoto> Photos => _photos ?? (_photos = new List<IPhoto>());

        internal PhotoAlbum(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        public static PhotoAlbum CreateNew(IDataAccess manager, PhotoAlbumType type)
        {
            // Id is left null and only AlbumType is assigned, which stores its kind number through
            // the AlbumType setter.
            return new PhotoAlbum(manager) { AlbumType = type };
        }

        #region Deserialize
        public static PhotoAlbum Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null)
            {
                throw new ArgumentNullException(nameof(dataAccess));
            }

            return dataAccess.Serializer.Deserialize<PhotoAlbum>(new Filter("z_pk", id));
        }

        public static PhotoAlbum[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
            {
                throw new ArgumentNullException(nameof(dataAccess));
            }

            return dataAccess.Serializer.DeserializeArray<PhotoAlbum>();
        }
        #endregion

        internal void AddPhotos(IEnumerable<IPhoto> photos)
        {
            // A null sequence is ignored rather than thrown on. Null entries inside the sequence
            // are still added, unlike AddPhoto, which skips a null photo.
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

        #region Wrapper
        private static PhotoAlbumType GetPhotoAlbumType(uint fromKind)
        {
            // Enum.IsDefined requires the value to have the enum's underlying type, so this relies
            // on PhotoAlbumType being backed by uint. Any kind outside the defined members maps to
            // Generic.
            return !Enum.IsDefined(typeof(PhotoAlbumType), fromKind) ? PhotoAlbumType.Generic : (PhotoAlbumType)fromKind;
        }

        private static uint GetAlbumAssetId(PhotoAlbumType type)
        {
            // A value outside the defined members, such as an integer cast to PhotoAlbumType, is
            // stored as 1601 instead.
            return !Enum.IsDefined(typeof(PhotoAlbumType), type) ? 1601u : (uint)type;
        }
        #endregion
    }
}
