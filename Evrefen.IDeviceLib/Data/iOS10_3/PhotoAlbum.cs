using System;
using System.Collections.Generic;

using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Helper = Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS10_3
{
    /// <summary>
    /// Defines a photo album.
    /// </summary>
    [Table(TableName = "ZGENERICALBUM")]
    internal class PhotoAlbum : DataBase, IPhotoAlbum
    {
        private List<IPhoto> _photos;

        /// <summary>
        /// Gets the photo album id.
        /// </summary>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public UInt32? Id { get; internal set; }

        /// <summary>
        /// Gets the entity identifier.
        /// </summary>
        [MappingField]
        public UInt32 Z_Ent { get; set; }

        /// <summary>
        /// Gets the optimization counter.
        /// </summary>
        [MappingField]
        public UInt32 Z_Opt { get; set; }

        /// <summary>
        /// Cached album photos.
        /// </summary>
        [MappingField(FieldName = "ZCACHEDCOUNT")]
        public UInt32 CachedCount { get; set; }

        /// <summary>
        /// Cached photo count.
        /// </summary>
        [MappingField(FieldName = "ZCACHEDPHOTOSCOUNT")]
        public UInt32 CachedPhotoCount { get; set; }

        /// <summary>
        /// Cached video count.
        /// </summary>
        [MappingField(FieldName = "ZCACHEDVIDEOSCOUNT")]
        public UInt32 CachedVideoCount { get; set; }

        /// <summary>
        /// Raw kind number as stored; the typed view is AlbumType, which maps unknown numbers to
        /// Generic.
        /// </summary>
        [MappingField(FieldName = "ZKIND")]
        private UInt32 AlbumTypeNr { get; set; }

        /// <summary>
        /// Gets the photo album type.
        /// </summary>
        public PhotoAlbumType AlbumType
        {
            get { return GetPhotoAlbumType(this.AlbumTypeNr); }
            // Assigning an undefined enum value stores 1601 rather than the cast number, so only
            // defined kinds reach the table.
            set { this.AlbumTypeNr = GetAlbumAssetId(value); }
        }

        [MappingField(FieldName = "ZTITLE")]
        private string TitleInternal { get; set; }

        /// <summary>
        /// Gets the photo album title.
        /// </summary>
        public string Title
        {
            // A null title falls back to the album type name; an empty title is returned as is,
            // because only null triggers the fallback.
            get { return TitleInternal ?? this.AlbumType.ToString(); }
            set { this.TitleInternal = value; }
        }

        /// <summary>
        /// Gets the id of the first photo in the album.
        /// </summary>
        [MappingField(FieldName = "ZKEYASSET")]
        public UInt32? AssetKey { get; set; }

        /// <summary>
        /// Gets the Album Number (multiple Z_27 fields).
        /// </summary>
        [MappingField(FieldName = "Z27_KEYASSET")]
        public UInt32? ParentAlbumNr { get; set; }

        /// <summary>
        /// Gets the photos in the album.
        /// </summary>
        public List<IPhoto> Photos
        {
            // The list is created on first access, so Photos never returns null and an album read
            // from the table starts empty until photos are added.
            get { return _photos ?? (_photos = new List<IPhoto>()); }
        }

        internal PhotoAlbum(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="PhotoAlbum" /> class and sets the type.
        /// </summary>
        /// <param name="manager">The media manager in which context to operate.</param>
        /// <param name="type">The album type.</param>
        /// <returns>A new instance of <see cref="PhotoAlbum" /> class.</returns>
        public static PhotoAlbum CreateNew(IDataAccess manager, PhotoAlbumType type)
        {
            // The type goes through the AlbumType setter so that an undefined value is normalized
            // before it is stored.
            return new PhotoAlbum(manager) { AlbumType = type };
        }

        /// <summary>
        /// Deserialize a <see cref="PhotoAlbum" />.
        /// </summary>
        /// <param name="dataAccess">Media manager instance.</param>
        /// <param name="id">Photo album identifier.</param>
        /// <returns>Matching <see cref="PhotoAlbum"/>.</returns>
        public static PhotoAlbum Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null)
            {
                throw new ArgumentNullException(nameof(dataAccess));
            }
            return dataAccess.Serializer.Deserialize<PhotoAlbum>(new Helper.Filter("z_pk", id));
        }

        /// <summary>
        /// Deserialize all the photo albums
        /// </summary>
        /// <param name="dataAccess">Media manager instance.</param>
        /// <returns>Media album.</returns>
        public static PhotoAlbum[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));
            return dataAccess.Serializer.DeserializeArray<PhotoAlbum>();
        }

        internal void AddPhotos(IEnumerable<IPhoto> photos)
        {
            // A null sequence is ignored rather than throwing; null items inside a non-null
            // sequence are still added.
            if (photos != null) this.Photos.AddRange(photos);
        }

        internal void AddPhoto(IPhoto photo)
        {
            if (photo != null) this.Photos.Add(photo);
        }

        internal void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        private static PhotoAlbumType GetPhotoAlbumType(UInt32 fromKind)
        {
            // Enum.IsDefined needs the value in the enum's underlying type, so fromKind as UInt32
            // only matches if PhotoAlbumType is backed by uint.
            if (Enum.IsDefined(typeof(PhotoAlbumType), fromKind))
            {
                return (PhotoAlbumType)fromKind;
            }

            return PhotoAlbumType.Generic;
        }

        private static UInt32 GetAlbumAssetId(PhotoAlbumType type)
        {
            if (Enum.IsDefined(typeof(PhotoAlbumType), type))
            {
                return (UInt32)type;
            }

            // Fallback kind for values outside the enum.
            return 1601;
        }
    }
}
