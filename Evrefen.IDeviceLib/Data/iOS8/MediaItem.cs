/*
 * Maps one row of the item table, which ties a media item by item_pid to its genre, album, artist,
 * composer and base location IDs and to its sort-order columns. MediaType translates between the
 * stored media_type value and the enum. Both constructors default the disc number to 1. The static
 * Deserialize overloads load every row, or one row by item_pid, taken either from an explicit id
 * or from a MediaData's ID, so an item and its MediaData share a key. Serialize defaults to Auto
 * mode.
 */
using Evrefen.Serialization;
using Serializer = Evrefen.Serialization.Serializer;
using Evrefen.Serialization.Attributes;
using System;

namespace Evrefen.IDeviceLib.Data.iOS8
{
    [Serializable]
    [Table(TableName = "item")]
    class MediaItem : DataBase, IMediaItem, ISerialize
    {
        #region Manager/Database objects

        [MappingField(IsPrimaryKey = true, FieldName = "item_pid")]
        public long ID { get; set; }

        public MediaType MediaType
        {
            get
            {
                // The stored value 8 reads as Song, and Song is written back as 8; every other
                // value passes through a plain cast, so those stored numbers must equal the enum
                // values.
                if (MediaTypeInternal == 8u) return Data.MediaType.Song;
                else return (MediaType)MediaTypeInternal;
            }
            set
            {
                if (value == Data.MediaType.Song) MediaTypeInternal = 8u;
                else MediaTypeInternal = (uint)value;
            }
        }

        /// <summary>
        /// Private yet mapped, so the serializer reads and writes the raw column here while callers
        /// go through the translating MediaType property.
        /// </summary>
        [MappingField(FieldName = "media_type")]
        private uint MediaTypeInternal { get; set; }

        [MappingField(FieldName = "genre_id")]
        public long GenreID { get; set; }

        [MappingField(FieldName = "album_pid")]
        public long AlbumID { get; set; }

        [MappingField(FieldName = "item_artist_pid")]
        public long ArtistID { get; set; }

        [MappingField(FieldName = "album_artist_pid")]
        public long AlbumArtistID { get; set; }

        [MappingField(FieldName = "composer_pid")]
        public long ComposerID { get; set; }

        [MappingField(FieldName = "title_order")]
        public long TitleOrder { get; set; }

        [MappingField(FieldName = "item_artist_order")]
        public long ArtistOrder { get; set; }

        [MappingField(FieldName = "album_order")]
        public long AlbumOrder { get; set; }

        [MappingField(FieldName = "genre_order")]
        public long GenreOrder { get; set; }

        [MappingField(FieldName = "composer_order")]
        public long ComposerOrder { get; set; }

        [MappingField(FieldName = "album_artist_order")]
        public long AlbumArtistOrder { get; set; }

        [MappingField(FieldName = "series_name_order")]
        public long SeriesNameOrder { get; set; }

        [MappingField(FieldName = "title_order_section")]
        public long TitleOrderSection { get; set; }

        [MappingField(FieldName = "item_artist_order_section")]
        public long ArtistOrderSection { get; set; }

        [MappingField(FieldName = "album_order_section")]
        public long AlbumOrderSection { get; set; }

        [MappingField(FieldName = "album_artist_order_section")]
        public long AlbumArtistOrderSection { get; set; }

        [MappingField(FieldName = "composer_order_section")]
        public long ComposerOrderSection { get; set; }

        [MappingField(FieldName = "genre_order_section")]
        public long GenreOrderSection { get; set; }

        [MappingField(FieldName = "series_name_order_section")]
        public long SeriesNameOrderSection { get; set; }

        [MappingField(FieldName = "disc_number")]
        public int DiscNumber { get; set; }

        [MappingField(FieldName = "track_number")]
        public byte TrackNumber { get; set; }

        [MappingField(FieldName = "episode_sort_id")]
        public long EpisodeSortId { get; set; }

        /// <summary>
        /// MediaFile.Deserialize(manager, mediaData) follows this value to find the matching
        /// base_location row.
        /// </summary>
        [MappingField(FieldName = "base_location_id")]
        public long BaseLocationId { get; set; }

        [MappingField(FieldName = "exclude_from_shuffle")]
        public bool ExcludeFromShuffle { get; set; }

        #endregion

        internal MediaItem(IDataAccess manager)
            : base(manager)
        {
            // A newly built item starts on disc 1 rather than 0.
            DiscNumber = 1;
        }

        internal MediaItem(IDataAccess manager, long mediaDataId)
            : base(manager)
        {
            DiscNumber = 1;
            // The given id becomes item_pid, so the new item shares its key with the MediaData of
            // that id.
            ID = mediaDataId;
        }

        internal static MediaItem[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<MediaItem>();
        }

        internal static MediaItem Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<MediaItem>(new Serialization.Helper.Filter("item_pid", id));
        }

        internal static MediaItem Deserialize(IDataAccess manager, MediaData mediaData)
        {
            if (mediaData == null)
                throw new ArgumentNullException("mediaData", "The argument 'mediaData' can not be null.");

            // Looks the item up by the MediaData's own ID, because both rows use the same
            // item_pid.
            return manager.Serializer.Deserialize<MediaItem>(new Serialization.Helper.Filter("item_pid", mediaData.ID));
        }

        public virtual void Serialize()
        {
            // Unlike MediaFile, which picks Insert or Update from a flag, this passes Auto mode to
            // the serializer.
            Serialize(Serializer.SerializationMode.Auto);
        }

        public virtual void Serialize(Serializer.SerializationMode mode)
        {
            Manager.Serializer.Serialize(this, mode);
        }

        public void Destroy()
        {
            Manager.Serializer.Destroy(this);
        }
    }
}
