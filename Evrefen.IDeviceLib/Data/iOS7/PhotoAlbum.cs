/*
 * Maps one row of ZGENERICALBUM to an album and gives it a typed AlbumType and a Title that falls
 * back to the type name. The raw ZKIND number is checked against PhotoAlbumType when read and when
 * written. Photos is an in-memory list with no mapping attribute, filled through AddPhoto and
 * AddPhotos.
 */
using System;
using System.Collections.Generic;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS7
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

        /// <summary>
        /// Conversion both ways goes through the two static helpers at the end of the class, so
        /// values outside the enum never reach the caller unchanged.
        /// </summary>
        public PhotoAlbumType AlbumType
        {
            get { return GetPhotoAlbumType(this.AlbumTypeNr); }
            set { this.AlbumTypeNr = GetAlbumAssetId(value); }
        }

        [MappingField(FieldName = "ZPENDINGITEMSCOUNT")]
        public uint PendingItemCount { get; set; }

        [MappingField(FieldName = "ZTITLE")]
        private string TitleInternal { get; set; }

        public string Title
        {
            // When ZTITLE is null, the enum name of AlbumType is shown. The setter passes the text
            // through the encoding converter before storing it, so reading it back returns the
            // converted form.
            get { return this.TitleInternal ?? this.AlbumType.ToString(); }
            set { this.TitleInternal = EncodingConverter.ConvertWindowsToApple(value, ContentEncoding.UTF8, true); }
        }

        [MappingField(FieldName = "ZKEYASSET")]
        public uint? AssetKey { get; set; }

        [MappingField(FieldName = "Z17_KEYASSET")]
        public uint? ParentAlbumNr { get; set; }

        private List<IPhoto> _photos;
        /// <summary>
        /// Created on first access, so callers never see null.
        /// </summary>
        public List<IPhoto> Photos
        {
            get { return this._photos ?? (this._photos = new List<IPhoto>()); }
        }

        internal PhotoAlbum(IDataAccess dataAccess) 
            : base(dataAccess)
        {}

        /// <summary>
        /// Assigns the type through the AlbumType setter, so an undefined enum value is stored as
        /// the fallback number.
        /// </summary>
        public static PhotoAlbum CreateNew(IDataAccess manager, PhotoAlbumType type)
        {
            return new PhotoAlbum(manager)
            {
                AlbumType = type
            };
        }

        public static PhotoAlbum Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");
            return dataAccess.Serializer.Deserialize<PhotoAlbum>(new Filter("z_pk", id));
        }

        public static PhotoAlbum[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");
            return dataAccess.Serializer.DeserializeArray<PhotoAlbum>();
        }

        internal void AddPhotos(IEnumerable<IPhoto> photos)
        {
            // A null sequence is ignored; null elements inside it are still added, unlike
            // AddPhoto, which skips a null photo.
            if (photos != null)
                this.Photos.AddRange(photos);
        }

        internal void AddPhoto(IPhoto photo)
        {
            if (photo != null)
                this.Photos.Add(photo);
        }

        internal void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        /// <summary>
        /// Example: if 1601 is a defined member it is returned as that member; a kind not defined
        /// in the enum reads as Generic.
        /// </summary>
        private static PhotoAlbumType GetPhotoAlbumType(uint fromKind)
        {
            if (Enum.IsDefined(typeof(PhotoAlbumType), fromKind))
                return (PhotoAlbumType)fromKind;
            return PhotoAlbumType.Generic;
        }

        /// <summary>
        /// A value not defined in PhotoAlbumType, such as an arbitrary cast integer, is stored as
        /// 1601.
        /// </summary>
        private static uint GetAlbumAssetId(PhotoAlbumType type)
        {
            if (Enum.IsDefined(typeof (PhotoAlbumType), type)) return (uint) type;
            return 1601;
        }
    }
}
