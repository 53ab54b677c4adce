/*
 * Maps a row of the ZGENERICALBUM table to an album object through attribute-mapped properties,
 * which are loaded and saved through the serializer of the data access object passed in. Wrapper
 * properties turn the raw stored kind and title into a typed album kind and a display title. The
 * photo list has no mapping attribute and is filled only through the internal add methods. Changes
 * are written back by calling Serialize.
 */
using System;
using System.Collections.Generic;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS9
{
    [Table(TableName = "ZGENERICALBUM")]
    internal class PhotoAlbum : DataBase, IPhotoAlbum
    {
        [MappingField(FieldName = "Z_PK", IsPrimaryKey = true, IsIdentity = true)]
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

        public PhotoAlbumType AlbumType
        {
            // Kinds not defined in PhotoAlbumType read back as Generic, so an unknown stored
            // number is not visible through this property.
            get { return GetPhotoAlbumType(AlbumTypeNr); }
            set { AlbumTypeNr = GetAlbumAssetId(value); }
        }

        [MappingField(FieldName = "ZPENDINGITEMSCOUNT")]
        public uint PendingItemCount { get; set; }

        [MappingField(FieldName = "ZTITLE")]
        private string TitleInternal { get; set; }

        public string Title
        {
            // With no stored title the enum name of the kind is shown, e.g. a Generic album with a
            // null title reads "Generic".
            get { return TitleInternal ?? AlbumType.ToString(); }
            // The assigned text is converted with UTF8 before storing, so the raw column can
            // differ from the value that was set.
            set { TitleInternal = EncodingConverter.ConvertWindowsToApple(value, ContentEncoding.UTF8, true); }
        }

        [MappingField(FieldName = "ZKEYASSET")]
        public uint? AssetKey { get; set; }

        [MappingField(FieldName = "Z23_KEYASSET")]
        public uint? ParentAlbumNr { get; set; }

        /// <summary>
        /// Created on first access, so callers never get null.
        /// </summary>
        public List<IPhoto> Photos => _photos ?? (_photos = new List<IPhoto>());

        #region Ctor

        internal PhotoAlbum(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        #endregion

        #region Public methods

        public static PhotoAlbum CreateNew(IDataAccess manager, PhotoAlbumType type)
        {
            return new PhotoAlbum(manager) { AlbumType = type };
        }

        public static PhotoAlbum Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));
            // Finds the album by its primary key column.
            return dataAccess.Serializer.Deserialize<PhotoAlbum>(new Filter("z_pk", id));
        }

        public static PhotoAlbum[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));
            return dataAccess.Serializer.DeserializeArray<PhotoAlbum>();
        }

        #endregion

        #region Internal methods

        internal void AddPhotos(IEnumerable<IPhoto> photos)
        {
            // A null sequence is ignored, and photos already in the list are not checked for
            // duplicates.
            if (photos != null) Photos.AddRange(photos);
        }

        internal void AddPhoto(IPhoto photo)
        {
            if (photo != null) Photos.Add(photo);
        }

        internal void Serialize()
        {
            // Writes the current property values through the serializer of the Manager from the
            // base class.
            Manager.Serializer.Serialize(this);
        }

        #endregion

        #region Private methods

        private static PhotoAlbumType GetPhotoAlbumType(uint fromKind)
        {
            if (Enum.IsDefined(typeof(PhotoAlbumType), fromKind))
                return (PhotoAlbumType)fromKind;
            return PhotoAlbumType.Generic;
        }

        private static uint GetAlbumAssetId(PhotoAlbumType type)
        {
            if (Enum.IsDefined(typeof(PhotoAlbumType), type))
                return (uint)type;

            // A value outside PhotoAlbumType is stored as 1601 instead.
            return 1601u;
        }

        #endregion
        private List<IPhoto> _photos;
    }
}
