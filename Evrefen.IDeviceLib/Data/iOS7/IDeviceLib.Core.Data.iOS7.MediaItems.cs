/*
 * Maps the item table, keyed by item_pid, to MediaItem objects. Each object holds the ids of the
 * item's genre, album, artists and composer, its sort orders and sections, its disc and track
 * numbers, and the base_location_id of its file. The stored media_type column lives in a private
 * property and is translated by MediaType, with one stored value mapped specially to Song. Items
 * are loaded all at once, by key, or by a MediaData whose ID serves as the item key. Serialize
 * inserts unless another mode is given.
 */
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using System;

namespace Evrefen.IDeviceLib.Data.iOS7
{
    [Serializable]
    [Table(TableName = "item")]
    class MediaItem : DataBase, IMediaItem, ISerialize
    {        
        /// <summary>
        /// Stored media_type value that reads back as MediaType.Song. The setter writes this number
        /// for Song instead of Song's own enum number.
        /// </summary>
        private const UInt32 MediaTypeSongValue = 8;

        [MappingField(IsPrimaryKey = true, FieldName = "item_pid")]
        public long ID
        {
            get;
            set;
        }

        public MediaType MediaType
        {
            get
            {
                // A stored 8 becomes Song. Any other stored number, such as 2, is cast straight to
                // the enum, so values outside MediaType pass through unchanged.
                if (MediaTypeInternal == MediaTypeSongValue)
                {
                    return MediaType.Song;
                }

                return (MediaType)MediaTypeInternal;
            }
            set
            {
                // Song is written as 8 so that the getter round-trips it. Other members are stored
                // as their own numeric value.
                if (value == MediaType.Song)
                {
                    MediaTypeInternal = MediaTypeSongValue;
                }
                else
                {
                    MediaTypeInternal = (UInt32)value;
                }
            }
        }

        /// <summary>
        /// This is the raw column. Read or change it only through MediaType, so the Song mapping
        /// stays consistent.
        /// </summary>
        [MappingField(FieldName = "media_type")]
        private UInt32 MediaTypeInternal
        {
            get;
            set;
        }

        [MappingField(FieldName = "genre_id")]
        public long GenreID
        {
            get;
            set;
        }

        [MappingField(FieldName = "album_pid")]
        public long AlbumID
        {
            get;
            set;
        }

        [MappingField(FieldName = "item_artist_pid")]
        public long ArtistID
        {
            get;
            set;
        }

        [MappingField(FieldName = "album_artist_pid")]
        public long AlbumArtistID
        {
            get;
            set;
        }

        [MappingField(FieldName = "composer_pid")]
        public long ComposerID
        {
            get;
            set;
        }        

        [MappingField(FieldName = "title_order")]
        public long TitleOrder
        {
            get;
            set;
        }

        [MappingField(FieldName = "item_artist_order")]
        public long ArtistOrder
        {
            get;
            set;
        }

        [MappingField(FieldName = "album_order")]
        public long AlbumOrder
        {
            get;
            set;
        }

        [MappingField(FieldName = "genre_order")]
        public long GenreOrder
        {
            get;
            set;
        }

        [MappingField(FieldName = "composer_order")]
        public long ComposerOrder
        {
            get;
            set;
        }

        [MappingField(FieldName = "album_artist_order")]
        public long AlbumArtistOrder
        {
            get;
            set;
        }

        [MappingField(FieldName = "series_name_order")]
        public long SeriesNameOrder
        {
            get;
            set;
        }

        [MappingField(FieldName = "title_order_section")]
        public long TitleOrderSection
        {
            get;
            set;
        }

        [MappingField(FieldName = "item_artist_order_section")]
        public long ArtistOrderSection
        {
            get;
            set;
        }

        [MappingField(FieldName = "album_order_section")]
        public long AlbumOrderSection
        {
            get;
            set;
        }

        [MappingField(FieldName = "album_artist_order_section")]
        public long AlbumArtistOrderSection
        {
            get;
            set;
        }

        [MappingField(FieldName = "composer_order_section")]
        public long ComposerOrderSection
        {
            get;
            set;
        }

        [MappingField(FieldName = "genre_order_section")]
        public long GenreOrderSection
        {
            get;
            set;
        }

        [MappingField(FieldName = "series_name_order_section")]
        public long SeriesNameOrderSection
        {
            get;
            set;
        }        

        [MappingField(FieldName = "disc_number")]
        public Int32 DiscNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as a byte, so track numbers are limited to 0 through 255.
        /// </summary>
        [MappingField(FieldName = "track_number")]
        public Byte TrackNumber
        {
            get;
            set;
        }

        [MappingField(FieldName = "episode_sort_id")]
        public long EpisodeSortId
        {
            get;
            set;
        }

        /// <summary>
        /// Key of the base_location row for this item's file. MediaFile's MediaData overload of
        /// Deserialize loads the file through it.
        /// </summary>
        [MappingField(FieldName = "base_location_id")]
        public long BaseLocationId
        {
            get;
            set;
        }                        

        [MappingField(FieldName = "exclude_from_shuffle")]
        public Boolean ExcludeFromShuffle
        {
            get;
            set;
        }
        
        internal MediaItem(IDataAccess manager)
            : base(manager)
        {
            // New items default to disc 1 rather than 0.
            DiscNumber = 1;
        }

        internal MediaItem(IDataAccess manager, long mediaDataId)
            : base(manager)
        {
            DiscNumber = 1;
            // The item takes the media record's id as its own key, which is how Deserialize with a
            // MediaData finds it later.
            ID = mediaDataId;
        }

        internal static MediaItem[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<MediaItem>();
        }

        internal static MediaItem Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<MediaItem>(new Filter("item_pid", id));
        }

        internal static MediaItem Deserialize(IDataAccess manager, MediaData mediaData)
        {
            if (mediaData == null)
            {
                throw new ArgumentNullException("mediaData", "The argument 'mediaData' can not be null.");
            }

            // Matches item_pid against the media record's ID, so the item and the media record
            // share one key.
            return manager.Serializer.Deserialize<MediaItem>(new Filter("item_pid", mediaData.ID));
        }

        public virtual void Serialize()
        {
            // Defaults to Insert, unlike MediaFile, whose parameterless Serialize updates. Call
            // the mode overload to update an existing item.
            Serialize(Evrefen.Serialization.Serializer.SerializationMode.Insert);
        }

        public virtual void Serialize(Evrefen.Serialization.Serializer.SerializationMode mode)
        {
            Manager.Serializer.Serialize<MediaItem>(this, mode);
        }

        public void Destroy()
        {
            Manager.Serializer.Destroy<MediaItem>(this);
        }
    }
}
