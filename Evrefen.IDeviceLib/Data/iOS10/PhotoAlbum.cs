/*
 * Maps a row of the album table, turns the stored kind number into a PhotoAlbumType and supplies a
 * title when none is stored. The Photos list is held only in memory: AddPhoto and AddPhotos fill
 * it, and it is not among the mapped columns. New albums come from CreateNew and are written by
 * Serialize, while existing ones are loaded through a data access's serializer.
 */
using System;
using System.Collections.Generic;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS10
{
    [Table(TableName = "ZGENERICALBUM")]
    internal class PhotoAlbum : DataBase, IPhotoAlbum
    {
        /// <summary>
        /// Photos creates this list on first access, so Photos never returns null.
        /// </summary>
        private List<IPhoto> _photos;

        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; internal set; }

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
        /// Kind numbers outside the enum read as Generic, so they are lost on a round trip: reading
        /// an unknown kind and setting the result back writes Generic's number.
        /// </summary>
        public PhotoAlbumType AlbumType
        {
            get { return GetPhotoAlbumType(AlbumTypeNr); }
            set { AlbumTypeNr = GetAlbumAssetId(value); }
        }

        [MappingField(FieldName = "ZPENDINGITEMSCOUNT")]
        public uint PendingItemCount { get; set; }

        [MappingField(FieldName = "ZTITLE")]
        private string TitleInternal { get; set; }

        public string Title
        {
            // A null stored title shows the album type's name, so Generic gives "Generic". An
            // empty string is returned as it is, and setting null brings the fallback back.
            get { return TitleInternal ?? AlbumType.ToString(); }
            set { TitleInternal = value; }
        }

        [MappingField(FieldName = "ZKEYASSET")]
        public uint? AssetKey { get; set; }

        [MappingField(FieldName = "Z25_KEYASSET")]
        public uint? ParentAlbumNr { get; set; }

        public List<IPhoto> Photos
        {
            get { return _photos ?? (_photos = new List<IPhoto>()); }
        }

        internal PhotoAlbum(IDataAccess dataAccess)
         : base(dataAccess)
        {
        }

        #region Methods

        /// <summary>
        /// Builds an album that exists only in memory until Serialize is called.
        /// </summary>
        public static PhotoAlbum CreateNew(IDataAccess manager, PhotoAlbumType type)
        {
            return new PhotoAlbum(manager) { AlbumType = type };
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

        /// <summary>
        /// A null sequence is ignored, and duplicates are not checked, so adding the same photo
        /// twice lists it twice.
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
            // A null photo is skipped, so the list never holds null entries from this method.
            if (photo != null)
            {
                Photos.Add(photo);
            }
        }

        internal void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        private static PhotoAlbumType GetPhotoAlbumType(uint fromKind)
        {
            if (Enum.IsDefined(typeof(PhotoAlbumType), fromKind))
            {
                return (PhotoAlbumType)fromKind;
            }

            return PhotoAlbumType.Generic;
        }

        /// <summary>
        /// An undefined type maps to a fixed kind number instead of its cast value.
        /// </summary>
        private static uint GetAlbumAssetId(PhotoAlbumType type)
        {
            if (Enum.IsDefined(typeof(PhotoAlbumType), type))
            {
                return (uint)type;
            }

            return 1601;
        }
        #endregion
    }
}
