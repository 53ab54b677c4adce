/*
 * Maps an album row to properties and moves the stored kind number to and from PhotoAlbumType
 * through two static helpers, which replace values the enum does not define. The static
 * Deserialize overloads load one row by z_pk or every row through the serializer of the given data
 * access, and both reject a null dataAccess first. CreateNew only builds an album in memory with
 * its type set; nothing reaches the table until Serialize is called. AddPhoto and AddPhotos fill
 * Photos and drop null input.
 */
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using System;
using System.Collections.Generic;
using Helper = Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS6
{
    /// <summary>
    /// Maps one row of ZGENERICALBUM; Photos is an in-memory list that Serialize here does not
    /// write.
    /// </summary>
    [Table(TableName = "ZGENERICALBUM")]
    internal class PhotoAlbum : DataBase, IPhotoAlbum
    {
        /// <summary>
        /// Backing list for Photos; it stays null until Photos is first read.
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

        [MappingField(FieldName = "ZKIND")]
        private uint AlbumTypeNr { get; set; }

        /// <summary>
        /// Reading never changes AlbumTypeNr, so an undefined stored kind shows as Generic but
        /// keeps its stored number until AlbumType is set.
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
            // Untitled albums show the name of their album type.
            get { return TitleInternal ?? AlbumType.ToString(); }
            // The title is stored in the device's text form, not as passed in.
            set { this.TitleInternal = EncodingConverter.ConvertWindowsToApple(value, ContentEncoding.UTF8, true); }
        }

        [MappingField(FieldName = "ZKEYASSET")]
        public uint? AssetKey { get; set; }

        [MappingField(FieldName = "Z14_KEYASSET")]
        public uint? ParentAlbumNr { get; set; }

        public List<IPhoto> Photos
        {
            // Created on first access, so Photos is never null.
            get { return _photos ?? (_photos = new List<IPhoto>()); }
        }

        internal PhotoAlbum(IDataAccess dataAccess)
            :base(dataAccess)
        { }

        /// <summary>
        /// The type goes through the AlbumType setter, so an undefined enum value is stored as 1601
        /// from the start.
        /// </summary>
        public static PhotoAlbum CreateNew(IDataAccess manager, PhotoAlbumType type)
        {
            return new PhotoAlbum(manager){AlbumType = type};
        }

        /// <summary>
        /// Looks up one row by z_pk; the result when no row matches depends on the serializer.
        /// </summary>
        public new static PhotoAlbum Deserialize(IDataAccess dataAccess, Int64 id)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");

            return dataAccess.Serializer.Deserialize<PhotoAlbum>(new Helper.Filter("z_pk", id));
        }

        public new static PhotoAlbum[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");

            return dataAccess.Serializer.DeserializeArray<PhotoAlbum>();
        }

        #region methods

        /// <summary>
        /// A null sequence is ignored, but null items inside a non-null sequence are still added,
        /// because AddRange does not filter them.
        /// </summary>
        internal void AddPhotos(IEnumerable<IPhoto> photos)
        {
            if (photos != null)
                this.Photos.AddRange(photos);
        }

        /// <summary>
        /// A null photo is skipped, so this method never adds a null entry.
        /// </summary>
        internal void AddPhoto(IPhoto photo)
        {
            if (photo != null)
                this.Photos.Add(photo);
        }

        internal new void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        /// <summary>
        /// For example, a stored kind of 9999 that PhotoAlbumType does not define reads back as
        /// Generic.
        /// </summary>
        private static PhotoAlbumType GetPhotoAlbumType(uint fromKind)
        {
            // Kinds unknown to PhotoAlbumType read as Generic, so an unfamiliar album still loads.
            if (Enum.IsDefined(typeof(PhotoAlbumType), fromKind)) return (PhotoAlbumType)fromKind;
            
            return PhotoAlbumType.Generic;
        }

        private static uint GetAlbumAssetId(PhotoAlbumType type)
        {
            // Undefined enum values are saved as 1601 and not as their raw number.
            if (Enum.IsDefined(typeof(PhotoAlbumType), type)) return (uint)type;
            
            return 1601u;
        }
        #endregion
    }
}
