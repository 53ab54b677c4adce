/*
 * Maps a row of the item table: a media item's type, ordering and section keys, track details, and
 * the ids of its album, artists, genre, composer, location kind and base location. The stored
 * media_type passes through a private mapped property, and the stored value 8 is translated to and
 * from MediaType.Song. The location kind is loaded lazily from its id and cached. The Deserialize
 * overloads read rows by id or by a MediaData, whose ID doubles as the item's primary key, and
 * Serialize and Destroy write back through the manager's serializer.
 */
using System;

using Evrefen.Serialization;
using Serializer = Evrefen.Serialization.Serializer;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS6
{
    [Serializable]
    [Table(TableName = "item")]
    internal class MediaItem : DataBase, IMediaItem, ISerialize
    {
        internal MediaItem(IDataAccess manager)
            : base(manager)
        {
            // Both constructors start DiscNumber at 1; every other mapped value keeps its type
            // default.
            DiscNumber = 1;
        }

        internal MediaItem(IDataAccess manager, long mediaDataId)
            : base(manager)
        {
            DiscNumber = 1;
            // The item key is taken from the MediaData id, the same link that Deserialize(manager,
            // mediaData) uses.
            ID = mediaDataId;
        }
        
        [MappingField(IsPrimaryKey = true, FieldName = "item_pid")]
        public long ID { get; set; }
        public MediaType MediaType
        {
            get
            {
                // A stored 8 is read as Song, whatever Song's own numeric value is. Any other
                // stored number is cast straight to MediaType, even one with no named member.
                if (MediaTypeInternal == 8)
                {
                    return MediaType.Song;
                }
                return (MediaType) MediaTypeInternal;
            }
            set
            {
                // Writing Song always stores 8, so Song survives a round trip; other values are
                // stored as their numeric cast.
                if (value == MediaType.Song)
                    MediaTypeInternal = 8;
                else 
                    MediaTypeInternal = (uint) value;
            }
        }

        /// <summary>
        /// Private but mapped, so it carries the raw column value that MediaType translates for
        /// callers.
        /// </summary>
        [MappingField(FieldName = "media_type")]
        private uint MediaTypeInternal { get; set; }

        [MappingField(FieldName = "genre_id")]
        public long GenreID { get; set; }

        [MappingField(FieldName = "category_id")]
        public long CategoryID { get; set; }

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

        // Sections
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
        
        // Other
        [MappingField(FieldName = "disc_number")]
        public int DiscNumber { get; set; }
        [MappingField(FieldName = "track_number")]
        public byte TrackNumber { get; set; }

        [MappingField(FieldName = "location_kind_id")]
        public long LocationKindId { get; set; }

        [MappingField(FieldName = "episode_sort_id")]
        public long EpisodeSortId { get; set; }
        
        [MappingField(FieldName = "store_link_id")]
        public long StoreLinkId { get; set; }

        [MappingField(FieldName = "base_location_id")]
        public long BaseLocationId { get; set; }

        [MappingField(FieldName = "exclude_from_shuffle")]
        public bool ExcludeFromShuffle { get; set; }

        /// <summary>
        /// Cache for GetLocationKind. It is not cleared when LocationKindId is set directly, so the
        /// two can disagree until SetLocationKind is called.
        /// </summary>
        private MediaFileKind _locationKind;

        #region Deserialization

        /// <summary>
        /// Deserializes this instance.
        /// </summary>
        /// <returns>Data.MediaItem[].</returns>
        internal static MediaItem[] Deserialize(IDataAccess manager)
        {
            return
                manager.Serializer.DeserializeArray<MediaItem>();
        }

        /// <summary>
        /// Deserializes the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>Data.MediaItem.</returns>
        internal static MediaItem Deserialize(IDataAccess manager, long id)
        {
            return
                manager.Serializer.Deserialize<MediaItem>(new Filter("item_pid", id));
        }

        /// <summary>
        /// Deserializes the specified media data.
        /// </summary>
        /// <param name="mediaData">The media data.</param>
        /// <returns>Data.MediaItem.</returns>
        /// <exception cref="ArgumentNullException">mediaData;The argument 'mediaData' can not be null.</exception>
        internal static MediaItem Deserialize(IDataAccess manager, MediaData mediaData)
        {
            if (mediaData == null) throw new ArgumentNullException("mediaData", "The argument 'mediaData' can not be null.");

            // Item and MediaData share a key, so mediaData.ID is searched as item_pid.
            return manager.Serializer.Deserialize<MediaItem>(new Filter("item_pid", mediaData.ID));
        }
        #endregion

        public MediaFileKind GetLocationKind()
        {
            // The first call loads by LocationKindId and keeps the result; a null result is not
            // cached, so later calls query again.
            return _locationKind ?? (_locationKind = iOS6.MediaFileKind.Deserialize(Manager, LocationKindId));
        }

        public void SetLocationKind(MediaFileKind mediaFileKind)
        {
            // Null is stored as well, which drops the cache so that the next GetLocationKind
            // reloads from LocationKindId.
            _locationKind = mediaFileKind;
            // A kind without an id only replaces the cached object and leaves LocationKindId, and
            // so the stored column, unchanged.
            if (mediaFileKind != null && mediaFileKind.ID != null)
                LocationKindId = mediaFileKind.ID.Value;
        }


        #region ISerializable

        public virtual void Serialize()
        {
            // Defaults to Auto mode, unlike MediaFile.Serialize(), which defaults to update; the
            // serializer chooses between insert and update.
            Serialize(Serializer.SerializationMode.Auto);
        }

        public virtual void Serialize(Serializer.SerializationMode mode)
        {
            Manager.Serializer.Serialize(this, mode);
        }

        #endregion

        public void Destroy()
        {
            Manager.Serializer.Destroy(this);
        }

    }
}
