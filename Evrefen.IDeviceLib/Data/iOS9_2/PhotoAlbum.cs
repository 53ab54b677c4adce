/*
 * Maps rows of the ZGENERICALBUM table to album objects and keeps an in-memory list of photos
 * alongside the mapped columns. Albums come from the static Deserialize methods or from CreateNew,
 * and Serialize writes an instance through the base class's Manager. The raw ZKIND and ZTITLE
 * columns sit behind private properties. The public AlbumType and Title wrap them: kind numbers
 * are translated to and from the PhotoAlbumType enum, and titles are converted on assignment.
 */
using ExtensionMethods=System.ExtensionMethods;

namespace Evrefen.IDeviceLib.Data.iOS9_2
{
    #region Usings
    using System;
    using System.Collections.Generic;
    using Serialization;
    using Serialization.Attributes;
    using Serialization.Helper;
    #endregion

    [Table(TableName = "ZGENERICALBUM")]
    internal class PhotoAlbum : DataBase, IPhotoAlbum
    {
        /// <summary>
        /// Backing field for Photos, left null until Photos is first read.
        /// </summary>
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



        /// <summary>
        /// Kept private so callers go through AlbumType. An unknown number is translated only on
        /// read, and the stored value itself is left unchanged.
        /// </summary>
        [MappingField(FieldName = "ZKIND")]
        private uint AlbumTypeNr { get; set; }

        public PhotoAlbumType AlbumType
        {
            get { return GetPhotoAlbumType(this.AlbumTypeNr); }
            // Assigning a type that is not defined in PhotoAlbumType stores the fallback number
            // from GetAlbumAssetId instead of the cast value.
            set { this.AlbumTypeNr = GetAlbumAssetId(value); }
        }

        [MappingField(FieldName = "ZPENDINGITEMSCOUNT")]
        public uint PendingItemCount { get; set; }


        [MappingField(FieldName = "ZTITLE")]
        private string TitleInternal { get; set; }

        public string Title
        {
            // Only a null title falls back to the type's enum name. For example, an untitled album
            // with an undefined kind reads as "Generic", while an empty string is returned as is.
            get { return this.TitleInternal ?? this.AlbumType.ToString(); }
            // The value passes through ConvertWindowsToApple with UTF8 before being stored, so the
            // ZTITLE column holds the converted form rather than the raw argument.
            set { this.TitleInternal = EncodingConverter.ConvertWindowsToApple(value, ContentEncoding.UTF8, true); }
        }



        [MappingField(FieldName = "ZKEYASSET")]
        public uint? AssetKey { get; set; }

        [MappingField(FieldName = "Z22_KEYASSET")]
        public uint? ParentAlbumNr { get; set; }



        /// <summary>
        /// Created on first access and reused afterwards. It carries no MappingField attribute, and
        /// this class fills it only through AddPhoto and AddPhotos.
        /// </summary>
        public List<IPhoto> Photos
        {
            get { return this._photos ?? (this._photos = new List<IPhoto>()); }
        }



        internal PhotoAlbum(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        public static PhotoAlbum CreateNew(IDataAccess manager, PhotoAlbumType type)
        {
            // Only AlbumType is set; every other property keeps its default until it is assigned.
            return new PhotoAlbum(manager) { AlbumType = type };
        }

        public static PhotoAlbum Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            // Takes the key as a long here, whereas the Id property is a nullable uint.
            return dataAccess.Serializer.Deserialize<PhotoAlbum>(new Filter("z_pk", id));
        }

        public static PhotoAlbum[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            return dataAccess.Serializer.DeserializeArray<PhotoAlbum>();
        }

        internal void AddPhotos(IEnumerable<IPhoto> photos)
        {
            // A null sequence is ignored, but null items inside a non-null sequence are still
            // added, unlike AddPhoto, which skips a null photo.
            if (photos != null) this.Photos.AddRange(photos);
        }

        internal void AddPhoto(IPhoto photo)
        {
            if (photo != null) this.Photos.Add(photo);
        }

        internal void Serialize()
        {
            this.Manager.Serializer.Serialize<PhotoAlbum>(this);
        }



        private static PhotoAlbumType GetPhotoAlbumType(uint fromKind)
        {
            // Any kind number not defined in the enum reads as Generic, so different unknown kinds
            // look the same once read.
            return Enum.IsDefined(typeof(PhotoAlbumType), fromKind) ? (PhotoAlbumType)fromKind : PhotoAlbumType.Generic;
        }

        private static uint GetAlbumAssetId(PhotoAlbumType type)
        {
            // Defined members are stored as their numeric value. Anything else, such as an
            // out-of-range value cast to the enum, stores 1601 instead.
            return Enum.IsDefined(typeof(PhotoAlbumType), type) ? (uint)type : 1601;
        }
    }
}
