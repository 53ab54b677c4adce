using System;
using System.Collections.Generic;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS8
{
    /// <summary>
    /// Eigenschaften eines Bildalbums der Klasse <see cref="PhotoAlbum"/>
    /// </summary>
    [Table(TableName = "ZGENERICALBUM")]
    internal class PhotoAlbum : DataBase, IPhotoAlbum
    {
        #region Properties

        /// <summary>
        ///   Z_PK
        /// </summary>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        /// <summary>
        /// Z_ENT
        /// </summary>
        [MappingField]
        public uint Z_Ent { get; set; }

        /// <summary>
        /// Z_OPT
        /// </summary>
        [MappingField]
        public uint Z_Opt { get; set; }


        /// <summary>
        /// ZCACHEDCOUNT
        /// </summary>
        [MappingField(FieldName = "ZCACHEDCOUNT")]
        public uint CachedCount { get; set; }


        /// <summary>
        /// ZCACHEDPHOTOSCOUNT
        /// </summary>
        [MappingField(FieldName = "ZCACHEDPHOTOSCOUNT")]
        public uint CachedPhotoCount { get; set; }


        /// <summary>
        /// ZCACHEDVIDEOSCOUNT
        /// </summary>
        [MappingField(FieldName = "ZCACHEDVIDEOSCOUNT")]
        public uint CachedVideoCount { get; set; }


        /// <summary>
        ///   ZKIND
        /// </summary>
        [MappingField(FieldName = "ZKIND")]
        private uint AlbumTypeNr { get; set; }


        /// <summary>
        /// Typ des Albums.
        /// </summary>
        public PhotoAlbumType AlbumType
        {
            // A ZKIND value not defined in PhotoAlbumType reads as Generic.
            get { return GetPhotoAlbumType(AlbumTypeNr); }
            // An undefined enum value is stored as 1601.
            set { AlbumTypeNr = GetAlbumAssetId(value); }
        }

        /// <summary>
        /// ZPENDINGITEMSCOUNT
        /// </summary>
        [MappingField(FieldName = "ZPENDINGITEMSCOUNT")]
        public uint PendingItemCount { get; set; }

        /// <summary>
        /// ZTITLE
        /// </summary>
        [MappingField(FieldName = "ZTITLE")]
        private string TitleInternal { get; set; }

        /// <summary>
        /// Titel des Albums, ersatzweise der Albumtyp.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            // A null title falls back to the album type's enum name. An empty string is kept as
            // the title.
            get { return TitleInternal ?? AlbumType.ToString(); }
            // The text is converted to the Apple-side UTF-8 form before being stored. The getter
            // returns the stored form without converting it back.
            set { TitleInternal = EncodingConverter.ConvertWindowsToApple(value, ContentEncoding.UTF8, true); }
        }

        /// <summary>
        /// ZKEYASSET
        /// </summary>
        [MappingField(FieldName = "ZKEYASSET")]
        public uint? AssetKey { get; set; }

        /// <summary>
        /// Z23_KEYASSET
        /// </summary>
        [MappingField(FieldName = "Z23_KEYASSET")]
        public uint? ParentAlbumNr { get; set; }


        List<IPhoto> _photos;
        public List<IPhoto> Photos
        {
            get
            {
                // Created on first access, so Photos is never null. The list is held in memory
                // only and is not written by Serialize.
                return _photos ?? (_photos = new List<IPhoto>());
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="PhotoAlbum" /> class.
        /// </summary>
        /// <param name="dataAccess">Der Manager.</param>
        /// <exception cref="System.ArgumentNullException">Parameter <paramref name="dataAccess"/>, der Wert ist <see langword="null" /></exception>
        internal PhotoAlbum(IDataAccess dataAccess)
            : base(dataAccess)
        { ;}


        /// <summary>
        /// Erzeugt ein neues Album.
        /// </summary>
        /// <param name="manager">Der Manager.</param>
        /// <param name="type">type des gesuchten Albums.</param>
        /// <returns>Das neue Album.</returns>
        public static PhotoAlbum CreateNew(IDataAccess manager, PhotoAlbumType type)
        {
            // A new album has no Id until it is serialized.
            return new PhotoAlbum(manager) { AlbumType = type };
        }


        /// <summary>
        /// Lädt die Informationen des entsprechenden Fotoalbums.
        /// </summary>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dataAccess"/>, der Wert ist <see langword="null" /></exception>
        public static PhotoAlbum Deserialize(IDataAccess dataAccess, long id)
        {
            if (dataAccess == null) throw new ArgumentNullException("dataAccess");
            return dataAccess.Serializer.Deserialize<PhotoAlbum>(new Filter("z_pk", id));
        }


        /// <summary>
        /// Lädt die Informationen des entsprechenden Fotoalbums.
        /// </summary>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dataAccess"/>, der Wert ist <see langword="null" /></exception>
        public static PhotoAlbum[] Deserialize(IDataAccess dataAccess)
        {

            if (dataAccess == null) throw new ArgumentNullException("dataAccess");
            return dataAccess.Serializer.DeserializeArray<PhotoAlbum>();
        }


        /// <summary>
        /// Fügt Fotos dem Album hinzu.
        /// </summary>
        /// <param name="photos">Die entsprechenden Fotos.</param>
        internal void AddPhotos(IEnumerable<IPhoto> photos)
        {
            // A null sequence is ignored. Duplicates are not filtered out.
            if (photos!=null)
                Photos.AddRange(photos);
        }


        /// <summary>
        /// Fügt ein Foto dem Album hinzu.
        /// </summary>
        /// <param name="photo">Das entsprechendes Foto.</param>
        internal void AddPhoto(IPhoto photo)
        {
            // A null photo is ignored. Adding the same photo twice adds it twice.
            if (photo != null)
                Photos.Add(photo);
        }


        /// <summary>
        /// Serializiert die Instanz
        /// </summary>
        internal void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }


        private static PhotoAlbumType GetPhotoAlbumType(uint fromKind)
        {
            // Maps a stored ZKIND to the enum, using Generic for any value the enum does not
            // define.
            return Enum.IsDefined(typeof(PhotoAlbumType), fromKind) ? (PhotoAlbumType)fromKind : PhotoAlbumType.Generic;
        }


        private static uint GetAlbumAssetId(PhotoAlbumType type)
        {
            // Maps the enum back to ZKIND, using 1601 for any value the enum does not define.
            return Enum.IsDefined(typeof(PhotoAlbumType), type) ? (uint)type : 1601u;
        }
        #endregion
    }
}
