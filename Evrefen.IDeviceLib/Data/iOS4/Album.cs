/*
 * Maps one row of the album table to an object and fills it either from an ID3 tag set or from an
 * Artist. The static Deserialize overloads and the instance Serialize pick one of two exclude-tag
 * constants, depending on whether the device's product major version is below 4. They pass that
 * tag to the serializer together with any filters. The Name and ArtistName setters keep the sort
 * columns in step with the names. The SetArtist overloads copy artist identity and merge
 * media-kind flags. CreateNewFromClone gives a copy without a primary key.
 */
using System;
using ID3Lib;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    using Device = Evrefen.IDeviceLib.Device;

    [Table(TableName = "album")]
    internal class Album : DataBase, IHasValue, ICloneable, IAlbum, ISerialize
    {
        /// <summary>
        /// These back Name and ArtistName. Their setters never store null, so once a name is
        /// assigned it holds at least an empty string.
        /// </summary>
        private string _name;
        private string _artistName;

        /// <summary>
        /// Identity primary key. The setter is private, so only the serializer's population and
        /// CreateNewFromClone change it. Null marks an object that has no key.
        /// </summary>
        [MappingField(IsPrimaryKey = true, IsIdentity = true, FieldName = "pid")]
        public long? ID { get; private set; }

        [MappingField(FieldName = "kind")]
        public int KindID { get; set; }

        [MappingField(FieldName = "artwork_status")]
        public int ArtworkStatus { get; set; }

        [MappingField(FieldName = "artwork_item_pid")]
        public long ArtworkID { get; set; }

        [MappingField(FieldName = "artist_pid")]
        public long ArtistID { get; set; }

        [MappingField(FieldName = "user_rating")]
        public int UserRating { get; set; }

        /// <summary>
        /// Setting Name also overwrites SortName with the same text. If a different sort key is
        /// wanted, assign SortName after Name.
        /// </summary>
        [MappingField]
        public string Name
        {
            get => _name;
            set
            {
                if (value is null)
                {
                    value = string.Empty;
                }
                _name = value;
                SortName = value;
            }
        }

        [MappingField(FieldName = "name_order")]
        public int NameOrder { get; set; }

        [MappingField(FieldName = "all_compilations")]
        public int AllCompilations { get; set; }

        [MappingField(FieldName = "feed_url")]
        public string FeedUrl { get; set; }

        [MappingField(FieldName = "season_number")]
        public int SeasonNumber { get; set; }

        [MappingField(FieldName = "sort_name")]
        public string SortName { get; set; }

        /// <summary>
        /// The has_ flags and the section columns carry ExcludeTag "Firmware4", while the two
        /// order-section aliases below carry "Firmware3". Which group matters depends on the tag
        /// that Deserialize and Serialize pass to the serializer.
        /// </summary>
        [MappingField(FieldName = "has_song", ExcludeTag = "Firmware4")]
        public bool HasSong { get; set; }

        [MappingField(FieldName = "has_audio_book", ExcludeTag = "Firmware4")]
        public bool HasAudioBook { get; set; }

        [MappingField(FieldName = "has_music_video", ExcludeTag = "Firmware4")]
        public bool HasMusicVideo { get; set; }

        [MappingField(FieldName = "has_movie", ExcludeTag = "Firmware4")]
        public bool HasMovie { get; set; }

        [MappingField(FieldName = "has_tv_show", ExcludeTag = "Firmware4")]
        public bool HasTVShow { get; set; }

        [MappingField(FieldName = "has_ringtone", ExcludeTag = "Firmware4")]
        public bool HasRingtone { get; set; }

        [MappingField(FieldName = "has_voice_memo", ExcludeTag = "Firmware4")]
        public bool HasVoiceMemo { get; set; }

        [MappingField(FieldName = "has_rental", ExcludeTag = "Firmware4")]
        public bool HasRental { get; set; }

        [MappingField(FieldName = "has_podcast", ExcludeTag = "Firmware4")]
        public bool HasPodCast { get; set; }

        [MappingField(FieldName = "has_audible_audio_book", ExcludeTag = "Firmware4")]
        public bool HasAudibleAudioBook { get; set; }

        [MappingField(FieldName = "has_compilation", ExcludeTag = "Firmware4")]
        public bool HasCompilation { get; set; }

        [MappingField(FieldName = "name_blank", ExcludeTag = "Firmware4")]
        public bool NameBlank { get; set; }

        [MappingField(FieldName = "sort_name_section", ExcludeTag = "Firmware4")]
        public int SortNameSection { get; set; }

        /// <summary>
        /// Private alias for SortNameSection under the name_order_section column. Both columns read
        /// and write the same int, and each carries the opposite firmware tag, so one value serves
        /// whichever column the current tag keeps.
        /// </summary>
        [MappingField(FieldName = "name_order_section", ExcludeTag = "Firmware3")]
        private int NameOrderSection
        {
            get => SortNameSection;
            set => SortNameSection = value;
        }

        /// <summary>
        /// As with Name, a null artist becomes an empty string, and every set overwrites
        /// SortArtist.
        /// </summary>
        [MappingField(FieldName = "artist")]
        public string ArtistName
        {
            get => _artistName;
            set
            {
                if (value is null)
                {
                    value = string.Empty;
                }
                _artistName = value;
                SortArtist = value;
            }
        }

        [MappingField(FieldName = "sort_artist")]
        public string SortArtist { get; set; }

        [MappingField(FieldName = "sort_artist_section", ExcludeTag = "Firmware4")]
        public int SortArtistSection { get; set; }

        [MappingField(FieldName = "artist_order_section", ExcludeTag = "Firmware3")]
        private int ArtistOrderSection
        {
            get => SortArtistSection;
            set => SortArtistSection = value;
        }

        internal Album(IDataAccess manager) : base(manager) { }
        
        /// <summary>
        /// Every flag starts false here, so after SetArtist the flags reflect only this one media
        /// type.
        /// </summary>
        internal Album(IDataAccess manager, IID3 id3Object, MediaType mediaType) : this(manager)
        {
            SetArtist(id3Object, mediaType);
        }

        internal Album(IDataAccess manager, Artist artist) : this(manager)
        {
            SetArtist(artist);
        }

        /// <summary>
        /// Example: a device at ProductVersion 3.x gets FIRMWARE_3_EXCLUDE_TAG, and one at 4.x or
        /// later gets FIRMWARE_4_EXCLUDE_TAG. The other static overloads choose the same way.
        /// </summary>
        internal static Album[] Deserialize(IDataAccess manager)
        {
            return Device.GetInstance(null).ProductVersion.Major < 4
                       ? manager.Serializer.DeserializeArray<Album>(FIRMWARE_3_EXCLUDE_TAG)
                       : manager.Serializer.DeserializeArray<Album>(FIRMWARE_4_EXCLUDE_TAG);
        }

        /// <summary>
        /// Looks up a single album through the pid column.
        /// </summary>
        internal static Album Deserialize(IDataAccess manager, long id)
        {
            return Device.GetInstance(null).ProductVersion.Major < 4
                       ? manager.Serializer.Deserialize<Album>(FIRMWARE_3_EXCLUDE_TAG, new Filter("pid", id))
                       : manager.Serializer.Deserialize<Album>(FIRMWARE_4_EXCLUDE_TAG, new Filter("pid", id));
        }

        /// <summary>
        /// Both filters use FilterType.PartOf and are passed together, so a row is matched on
        /// partial name and partial artist text at once.
        /// </summary>
        internal static Album[] Deserialize(IDataAccess manager, string name, string artist)
        {
            return Device.GetInstance(null).ProductVersion.Major < 4
                       ? manager.Serializer.DeserializeArray<Album>(FIRMWARE_3_EXCLUDE_TAG,
                                                                    new Filter("Name", name, FilterType.PartOf),
                                                                    new Filter("Artist", artist, FilterType.PartOf))
                       : manager.Serializer.DeserializeArray<Album>(FIRMWARE_4_EXCLUDE_TAG,
                                                                    new Filter("Name", name, FilterType.PartOf),
                                                                    new Filter("Artist", artist, FilterType.PartOf));
        }

        /// <summary>
        /// Reads the major version through Device.ProductVersion rather than
        /// Device.GetInstance(null), but applies the same below-4 test to choose the tag.
        /// </summary>
        public virtual void Serialize()
        {
            Manager.Serializer.Serialize(this, Device.ProductVersion.Major < 4 ? FIRMWARE_3_EXCLUDE_TAG : FIRMWARE_4_EXCLUDE_TAG);
        }

        /// <summary>
        /// Links the album to a stored artist; the artist must already have an ID, because ArtistID
        /// is a non-nullable long. The flags below are only ever raised: a flag already true stays
        /// true, and a false one takes the artist's value, so the result is the OR of both.
        /// Example: HasSong true with artist.HasSong false leaves HasSong true.
        /// </summary>
        internal void SetArtist(Artist artist)
        {                                 
            if (artist is null)
            {
                throw new ArgumentNullException(nameof(artist), $"The parameter '{nameof(artist)}' cannot be null.");
            }

            if (!artist.ID.HasValue)
            {
                throw new ArgumentOutOfRangeException(nameof(artist), $"The property ID of the parameter '{nameof(artist)}' is null. That is not allowed.");
            }

            ArtistID = artist.ID.Value;
            // This goes through the ArtistName setter, so SortArtist is reset to the same name.
            ArtistName = artist.Name ?? string.Empty;

            if (!HasAudibleAudioBook)
            {
                HasAudibleAudioBook = artist.HasAudibleAudioBook;
            }

            if (!HasAudioBook)
            {
                HasAudioBook = artist.HasAudioBook;
            }

            if (!HasCompilation)
            {
                HasCompilation = artist.HasCompilation;
            }

            if (!HasMovie)
            {
                HasMovie = artist.HasMovie;
            }

            if (!HasMusicVideo)
            {
                HasMusicVideo = artist.HasMusicVideo;
            }

            if (!HasPodCast)
            {
                HasPodCast = artist.HasPodCast;
            }

            if (!HasRental)
            {
                HasRental = artist.HasRental;
            }

            if (!HasRingtone)
            {
                HasRingtone = artist.HasRingtone;
            }

            if (!HasSong)
            {
                HasSong = artist.HasSong;
            }

            if (!HasTVShow)
            {
                HasTVShow = artist.HasTVShow;
            }

            if (!HasVoiceMemo)
            {
                HasVoiceMemo = artist.HasVoiceMemo;
            }
        }

        /// <summary>
        /// Takes the album and artist names from the tag's Album and Artist fields, turning null
        /// into empty, which also resets SortName and SortArtist. Flags accumulate across calls:
        /// calling with Song and then with Movie leaves both HasSong and HasMovie true.
        /// </summary>
        internal void SetArtist(IID3 id3Object, MediaType mediaType)
        {                                 
            if (id3Object is null)
            {
                throw new ArgumentNullException(nameof(id3Object), $"The parameter '{nameof(id3Object)}' cannot be null.");
            }

            ArtistName = id3Object.Artist ?? string.Empty;
            Name = id3Object.Album ?? string.Empty;

            // A media type of AudioBook raises both the audible flag and the plain audio book
            // flag.
            if (!HasAudibleAudioBook)
            {
                HasAudibleAudioBook = mediaType == MediaType.AudioBook;
            }

            if (!HasAudioBook)
            {
                HasAudioBook = mediaType == MediaType.AudioBook;
            }

            // No media type raises the compilation flag, so this branch only ever leaves it false.
            if (!HasCompilation)
            {
                HasCompilation = false;
            }

            if (!HasMovie)
            {
                HasMovie = mediaType == MediaType.Movie;
            }

            if (!HasMusicVideo)
            {
                HasMusicVideo = mediaType == MediaType.MusicVideo;
            }

            if (!HasPodCast)
            {
                HasPodCast = mediaType == MediaType.PodCast;
            }

            if (!HasRental)
            {
                HasRental = mediaType == MediaType.Rental;
            }

            if (!HasRingtone)
            {
                HasRingtone = mediaType == MediaType.Ringtone;
            }

            if (!HasSong)
            {
                HasSong = mediaType == MediaType.Song;
            }

            if (!HasTVShow)
            {
                HasTVShow = mediaType == MediaType.TVShow;
            }

            if (!HasVoiceMemo)
            {
                HasVoiceMemo = mediaType == MediaType.VoiceMemo;
            }
        }
        /// <summary>
        /// MemberwiseClone makes a shallow copy, so reference-typed members are shared with the
        /// original rather than duplicated.
        /// </summary>
        public object Clone() => MemberwiseClone();

        /// <summary>
        /// Clears ID on the copy only, so the copy has no primary key while the original keeps its
        /// own.
        /// </summary>
        public Album CreateNewFromClone()
        {
            var newObj = (Album)Clone();
            newObj.ID = null;
            return newObj;
        }
    }
}
