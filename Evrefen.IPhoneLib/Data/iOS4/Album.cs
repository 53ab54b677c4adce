using System;
using System.Linq;
using Evrefen.IPhoneLib.Data;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using ID3Lib;

namespace Evrefen.IPhoneLib.Data.iOS4
{
    [Table(TableName = "album")]
    class Album : DataBase, IHasValue, ICloneable, IAlbum, ISerialize
    {
        #region Fields


        #region Non-Custom-Properties

        /// <summary>
        /// Backfield of the property 'Name'.
        /// </summary>
        private string _name;

        /// <summary>
        /// Backfield of the property 'ArtistName'.
        /// </summary>
        string _artistName;

        #endregion // Non-Custom-Properties


        #endregion // Fields


        #region Constructors
        internal Album(IDataAccess manager)
            : base(manager)
        {
        }

        internal Album(IDataAccess manager, IID3 id3Object, MediaType mediaType)
            : this(manager)
        {
            this.SetArtist(id3Object, mediaType);
        }

        internal Album(IDataAccess manager, Artist artist)
            : this(manager)
        {
            this.SetArtist(artist);
        }
        #endregion // Constructors


        #region Properties


        #region Non-Custom-Properties
        /// <summary>
        /// Primary key. This property hold the unique id.
        /// </summary>
        [MappingField(IsPrimaryKey = true, FieldName = "pid")]
        public long? ID
        {
            get;
            private set;
        }

        /// <summary>
        /// Seems to hold a kind of ID number. Song is 1 and audio book is 2.
        /// Voice memo is not assigned.
        /// </summary>
        [MappingField(FieldName = "kind")]
        public int KindID
        {
            get;
            set;
        }

        /// <summary>
        /// Seems to hold the status of the artwork. There are no conditions assigned to the values.
        /// </summary>
        [MappingField(FieldName = "artwork_status")]
        public int ArtworkStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Artwork centent id. 
        /// </summary>
        /// <remarks>
        /// The Artwork-ID are aquired from a id3 tag. The origin tag variable
        /// is a 64bit hash (integer). This integer is interpreted as a floating
        /// number by the sqlite library is the column data type and the value not be set.
        /// This has been detectet at runtime of the sqlite library.
        /// For that, in order to keep simple percision, store the float as a 64bit integer.
        /// </remarks>
        [MappingField(FieldName = "artwork_item_pid")]
        public long ArtworkID
        {
            // Stored as a 64-bit integer so the hash keeps full precision instead of being read as
            // a floating number by the SQLite library.
            get;
            set;
        }

        /// <summary>
        /// The id of the artist entry. This id have to be available in the table artist.
        /// </summary>
        [MappingField(FieldName = "artist_pid")]
        public long ArtistID
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the rating of the user. 
        /// </summary>
        [MappingField(FieldName = "user_rating")]
        public int UserRating
        {
            get;
            set;
        }

        /// <summary>
        /// Sets / Gets the name of this object.
        /// </summary>
        [MappingField]
        public string Name
        {
            // Name never holds null; a null assignment becomes an empty string.
            get { return this._name; }
            set
            {
                if (value == null)
                    value = string.Empty;

                this._name = value;
                // Setting Name always overwrites SortName, so a custom sort name has to be
                // assigned after Name.
                this.SortName = value;
            }
        }

        /// <summary>
        /// Seems to hold the sort number of the album if there are more then one albums.
        /// </summary>
        [MappingField(FieldName = "name_order")]
        public int NameOrder
        {
            get;
            set;
        }

        /// <summary>
        /// Seems to hold the number of compilation. No more information.
        /// </summary>
        [MappingField(FieldName = "all_compilations")]
        public int AllCompilations
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the RSS feed url.
        /// </summary>
        [MappingField(FieldName = "feed_url")]
        public string FeedUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of the season.
        /// </summary>
        [MappingField(FieldName = "season_number")]
        public int SeasonNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Sets or gets the name the the album for usage in a sort query.
        /// </summary>
        /// <remarks>
        /// Seems that this is the same as the property 'name_order_section'
        /// because the values of it are the same.
        /// </remarks>
        [MappingField(FieldName = "sort_name")]
        public string SortName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the information where this artist has titles from the type song.
        /// </summary>
        [MappingField(FieldName = "has_song", ExcludeTag = "Firmware4")]
        public bool HasSong
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the information where this artist has titles from the type audio book.
        /// </summary>
        [MappingField(FieldName = "has_audio_book", ExcludeTag = "Firmware4")]
        public bool HasAudioBook
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the information where this artist has titles from the type music video.
        /// </summary>
        [MappingField(FieldName = "has_music_video", ExcludeTag = "Firmware4")]
        public bool HasMusicVideo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the information where this artist has titles from the type movie.
        /// </summary>
        [MappingField(FieldName = "has_movie", ExcludeTag = "Firmware4")]
        public bool HasMovie
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the information where this artist has titles from the type tv show.
        /// </summary>
        [MappingField(FieldName = "has_tv_show", ExcludeTag = "Firmware4")]
        public bool HasTVShow
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the information where this artist has titles from the type ringtone.
        /// </summary>
        [MappingField(FieldName = "has_ringtone", ExcludeTag = "Firmware4")]
        public bool HasRingtone
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the information where this artist has titles from the type voice memo.
        /// </summary>
        [MappingField(FieldName = "has_voice_memo", ExcludeTag = "Firmware4")]
        public bool HasVoiceMemo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the information where this artist has titles from the type rental.
        /// </summary>
        [MappingField(FieldName = "has_rental", ExcludeTag = "Firmware4")]
        public bool HasRental
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the information where this artist has titles from the type podcast.
        /// </summary>
        [MappingField(FieldName = "has_podcast", ExcludeTag = "Firmware4")]
        public bool HasPodCast
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the information where this artist has titles from the type audible audio book.
        /// </summary>
        [MappingField(FieldName = "has_audible_audio_book", ExcludeTag = "Firmware4")]
        public bool HasAudibleAudioBook
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the information where this artist has titles from the type compilation.
        /// </summary>
        [MappingField(FieldName = "has_compilation", ExcludeTag = "Firmware4")]
        public bool HasCompilation
        {
            get;
            set;
        }

        /// <summary>
        /// Not yet clear.
        /// </summary>
        [MappingField(FieldName = "name_blank", ExcludeTag = "Firmware4")]
        public bool NameBlank
        {
            get;
            set;
        }

        /// <summary>
        /// Seems not have any usage, because the album is the last item.
        /// So every album entry has the same sort value.
        /// </summary>
        [MappingField(FieldName = "sort_name_section", ExcludeTag = "Firmware4")]
        public int SortNameSection
        {
            get;
            set;
        }

        /// <summary>
        /// The usage value for the album if it is a container. This is the same as the property SortNameSection.
        /// </summary>
        [MappingField(FieldName = "name_order_section", ExcludeTag = "Firmware3")]
        int NameOrderSection
        {
            // Maps the same value to the newer column name, so both firmware layouts read and
            // write one field.
            get { return this.SortNameSection; }
            set { this.SortNameSection = value; }
        }
        #endregion // Non-Custom-Properties


        #region Custom-Properties

        /// <summary>
        /// The name of the artist. This property also handles the sorting value.
        /// </summary>
        [MappingField(FieldName = "artist")]
        public string ArtistName
        {
            get { return this._artistName; }
            set
            {
                if (value == null)
                    value = string.Empty;

                this._artistName = value;

                // Also handle the artist sort field.
                this.SortArtist = value;
            }
        }

        /// <summary>
        /// The usage value for the artist if it is a container.
        /// Same as property SortArtistSection.
        /// </summary>
        [MappingField(FieldName = "sort_artist")]
        public string SortArtist
        {
            get;
            set;
        }

        /// <summary>
        /// Seems not have any usage, because the artist is the last item.
        /// So every artist entry has the same sort value.
        /// </summary>
        [MappingField(FieldName = "sort_artist_section", ExcludeTag = "Firmware4")]
        public int SortArtistSection
        {
            get;
            set;
        }

        /// <summary>
        /// This is the same as the 'SortArtistSection' 
        /// property but hold the value in the column 'artist_order_section'.
        /// </summary>
        [MappingField(FieldName = "artist_order_section", ExcludeTag = "Firmware3")]
        int ArtistOrderSection
        {
            // Same value under the column name used when the Firmware3 tag is not excluded.
            get { return this.SortArtistSection; }
            set { this.SortArtistSection = value; }
        }

        #endregion // Custom-Properties
        #endregion // Properties


        #region Methods
        internal static Album[] Deserialize(IDataAccess manager)
        {
            DeviceManager d = DeviceManager.GetInstance();

            // iOS 3 has no 'sort_name_section'.
            if (d.SystemVersion.ProductVersion.Major < 4)
                return manager.Serializer.DeserializeArray<Album>(FIRMWARE_3_EXCLUDE_TAG);

            // iOS = 4 has no 'name_order_section'.
            return manager.Serializer.DeserializeArray<Album>(FIRMWARE_4_EXCLUDE_TAG);
        }

        internal static Album Deserialize(IDataAccess manager, long id)
        {
            DeviceManager d = DeviceManager.GetInstance();

            // iOS 3 has no 'sort_name_section'.
            if (d.SystemVersion.ProductVersion.Major < 4)
                return manager.Serializer.Deserialize<Album>(FIRMWARE_3_EXCLUDE_TAG, new Filter("pid", id));

            // iOS 4 has no 'name_order_section'.
            return manager.Serializer.Deserialize<Album>(FIRMWARE_4_EXCLUDE_TAG, new Filter("pid", id));
        }

        internal static Album[] Deserialize(IDataAccess manager, string name, string artist)
        {
            DeviceManager d = DeviceManager.GetInstance();

            // iOS 3 has no 'sort_name_section'.
            if (d.SystemVersion.ProductVersion.Major < 4)
                return manager.Serializer.DeserializeArray<Album>(FIRMWARE_3_EXCLUDE_TAG,
                    new Filter("Name", name, FilterType.PartOf), new Filter("Artist", artist, FilterType.PartOf));

            // iOS 4 has no 'name_order_section'.
            return manager.Serializer.DeserializeArray<Album>(FIRMWARE_4_EXCLUDE_TAG,
                new Filter("Name", name, FilterType.PartOf), new Filter("Artist", artist, FilterType.PartOf));
        }

        public override void Serialize()
        {
            DeviceManager d = DeviceManager.GetInstance();

            // iOS 3 has no 'sort_name_section'.
            if (d.SystemVersion.ProductVersion.Major < 4)
                Manager.Serializer.Serialize<Album>(this, FIRMWARE_3_EXCLUDE_TAG);
            else
                Manager.Serializer.Serialize<Album>(this, FIRMWARE_4_EXCLUDE_TAG);
        }

        /// <summary>
        /// Sets all the data that are required for the artist. The artist ID and the textual
        /// prefetched molumn data to get minimum delay.
        /// </summary>
        /// <param name="artist">The instance of the artist object that should be used for the associated data.</param>
        internal void SetArtist(Artist artist)
        {
            if (artist == null)
                throw new ArgumentNullException("artist", "The parameter 'artist' cannot be null.");

            // A stored artist row is required because its key becomes the album's foreign key.
            if (artist.ID == null)
                throw new ArgumentOutOfRangeException("artist", "The property ID of the parameter 'artist' is null. That is not allowed.");
            
            this.ArtistID = artist.ID.Value;
            this.ArtistName = (artist.Name ?? string.Empty);

            // Indicate what data all of this artist has.
            if (!this.HasAudibleAudioBook)
                this.HasAudibleAudioBook = artist.HasAudibleAudioBook;

            if (!this.HasAudioBook)
                this.HasAudioBook = artist.HasAudioBook;

            if (!this.HasCompilation)
                this.HasCompilation = artist.HasCompilation;

            if (!this.HasMovie)
                this.HasMovie = artist.HasMovie;

            if (!this.HasMusicVideo)
                this.HasMusicVideo = artist.HasMusicVideo;

            if (!this.HasPodCast)
                this.HasPodCast = artist.HasPodCast;

            if (!this.HasRental)
                this.HasRental = artist.HasRental;

            if (!this.HasRingtone)
                this.HasRingtone = artist.HasRingtone;

            if (!this.HasSong)
                this.HasSong = artist.HasSong;

            if (!this.HasTVShow)
                this.HasTVShow = artist.HasTVShow;

            if (!this.HasVoiceMemo)
                this.HasVoiceMemo = artist.HasVoiceMemo;
        }

        internal void SetArtist(IID3 id3Object, MediaType mediaType)
        {
            if (id3Object == null)
                throw new ArgumentNullException("id3Object", "The parameter 'id3Object' cannot be null.");

            this.ArtistName = (id3Object.Artist ?? string.Empty);
            this.Name = (id3Object.Album ?? string.Empty);

            // Indicate what data all of this artist has.
            if (!this.HasAudibleAudioBook)
                this.HasAudibleAudioBook = mediaType == MediaType.AudioBook;

            if (!this.HasAudioBook)
                this.HasAudioBook = mediaType == MediaType.AudioBook;

            // Compilation is never set from a tag; this leaves the flag unchanged.
            if (!this.HasCompilation)
                this.HasCompilation = false;

            if (!this.HasMovie)
                this.HasMovie = mediaType == MediaType.Movie;

            if (!this.HasMusicVideo)
                this.HasMusicVideo = mediaType == MediaType.MusicVideo;

            if (!this.HasPodCast)
                this.HasPodCast = mediaType == MediaType.PodCast;

            if (!this.HasRental)
                this.HasRental = mediaType == MediaType.Rental;

            if (!this.HasRingtone)
                this.HasRingtone = mediaType == MediaType.Ringtone;

            if (!this.HasSong)
                this.HasSong = mediaType == MediaType.Song;

            if (!this.HasTVShow)
                this.HasTVShow = mediaType == MediaType.TVShow;

            if (!this.HasVoiceMemo)
                this.HasVoiceMemo = mediaType == MediaType.VoiceMemo;
        }

        /// <summary>
        /// Creates a shallow copy of this object with the same ID.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Create a new instance of this class based on the current instance but without the ID.
        /// </summary>
        public Album CreateNewFromClone()
        {
            // The copy shares reference members with the original; clearing the ID makes it an
            // insert on the next write.
            Album newAlbum = (Album)this.MemberwiseClone();
            newAlbum.ID = null;

            return newAlbum;
        }
        #endregion // Methods
    }
}
