namespace Evrefen.IPhoneLib.Data {
    using Common;
    using ID3Lib;
    using Serialization;
    using Serialization.Attributes;
    using Serialization.Exceptions;
    using Serialization.Helper;

    /// <summary>
    /// Represents the table item_artist entry
    /// </summary>
    [Table(TableName = "item_artist")]
    public class Artist : AlbumArtist, IHasValue {
        /// <summary>
        /// Gets or sets the flag if the artist has at leas on track
        /// </summary>
        [MappingField(FieldName = "has_song", ExcludeTag = "Firmware4")]
        public bool HasSong { get; set; }
        /// <summary>
        /// Gets or sets the flag if the artist has rentals
        /// </summary>
        [MappingField(FieldName = "has_rental", ExcludeTag = "Firmware4")]
        public bool HasRental { get; set; }
        /// <summary>
        /// Gets or sets the flag if the artist has books
        /// </summary>
        [MappingField(FieldName = "has_audio_book", ExcludeTag = "Firmware4")]
        public bool HasAudioBook { get; set; }
        /// <summary>
        /// Gets or sets the flag if the artist has music videos
        /// </summary>
        [MappingField(FieldName = "has_music_video", ExcludeTag = "Firmware4")]
        public bool HasMusicVideo { get; set; }
        /// <summary>
        /// Gets or sets the flag if the artist has movies
        /// </summary>
        [MappingField(FieldName = "has_movie", ExcludeTag = "Firmware4")]
        public bool HasMovie { get; set; }
        /// <summary>
        /// Gets or sets the flag if the artist has TV shows
        /// </summary>
        [MappingField(FieldName = "has_tv_show", ExcludeTag = "Firmware4")]
        public bool HasTVShow { get; set; }
        /// <summary>
        /// Gets or sets the flag if the artist has ringtones
        /// </summary>
        [MappingField(FieldName = "has_ringtone", ExcludeTag = "Firmware4")]
        public bool HasRingtone { get; set; }
        /// <summary>
        /// Gets or sets the flag if the artist has voices
        /// </summary>
        [MappingField(FieldName = "has_voice_memo", ExcludeTag = "Firmware4")]
        public bool HasVoiceMemo { get; set; }
        /// <summary>
        /// Gets or sets the flag if the artist has cast
        /// </summary>
        [MappingField(FieldName = "has_podcast", ExcludeTag = "Firmware4")]
        public bool HasPodCast { get; set; }
        /// <summary>
        /// Gets or sets the flag if the artist has audible books
        /// </summary>
        [MappingField(FieldName = "has_audible_audio_book", ExcludeTag = "Firmware4")]
        public bool HasAudibleAudioBook { get; set; }
        
        /// <summary>
        /// Gets or sets the flag if the artist has audio compilations
        /// </summary>
        [MappingField(FieldName = "has_compilation", ExcludeTag = "Firmware4")]
        public bool HasCompilation { get; set; }

        /// <summary>
        /// Initializes a new instance of the Evrefen.IPhoneLib.Data.Artist class
        /// </summary>
        /// <param name="manager">The data access manager object to get fresh id/value pair</param>
        public Artist(IDataAccess manager) : base(manager) {
            this.Name = string.Empty;
        }

        /// <summary>
        /// Constructor that calls the constructor of the base class
        /// and initializes the properties according to the MediaType
        /// </summary>
        /// <param name="manager">The data access manager object to get fresh id/value pair</param>
        /// <param name="id3Object">The id3 object int the file to extract id3 context</param>
        /// <param name="mediaType">The inner media type i.e. Movie</param>
        public Artist(IDataAccess manager, IID3 id3Object, MediaType mediaType) : base(manager, id3Object) {
            // Name starts as empty rather than null; SetArtist runs afterwards, so any name it
            // sets replaces this.
            this.Name = string.Empty;
            this.SetArtist(id3Object, mediaType);
        }

        /// <summary>
        /// Deserializes the item_artist object that respects the given id as primary key
        /// </summary>
        /// <param name="manager">The data access manager object to get fresh id/value pair</param>
        /// <param name="id">The primary key id as filter</param>
        /// <returns>Returns the artist object respecting the given filter</returns>
        public static Artist Deserialize(IDataAccess manager, long id) {
            try {
                // First tries with all mapped columns. If the store rejects them with a
                // DBException, it retries with the firmware 4 exclude tag, which leaves out every
                // column whose ExcludeTag matches, namely the has_* flags.
                return manager.Serializer.Deserialize<Artist>(new Filter("pid", id));
            }
            catch (DBException ex) {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, ex);
                // Any DBException from this second attempt is not caught and reaches the caller.
                return manager.Serializer.Deserialize<Artist>(FIRMWARE_4_EXCLUDE_TAG, new Filter("pid", id));
            }
        }

        /// <summary>
        /// Deserializes all item_artist object(s) that respects the given name
        /// </summary>
        /// <param name="manager">The data access manager object to get fresh id/value pair</param>
        /// <param name="name">The name of the artist</param>
        /// <returns>Returns all artist objects respecting the given name</returns>
        public static Artist[] Deserialize(IDataAccess manager, string name) {
            try {
                // The name is matched with IsLike, so more than one artist can come back.
                return manager.Serializer.DeserializeArray<Artist>(new Filter("name", name, FilterType.IsLike));
            }
            catch (DBException ex) {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, ex);
                return manager.Serializer.DeserializeArray<Artist>(FIRMWARE_4_EXCLUDE_TAG, new Filter("name", name, FilterType.IsLike));
            }
        }

        /// <summary>
        /// Method to serialize/write back the values to the underlining data store
        /// </summary>
        public override void Serialize() {
            try {
                this.Manager.Serializer.Serialize<Artist>(this);
            }
            catch (DBException ex) {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, ex);
                // Same fallback as when reading: the has_* columns are left out when the first
                // write raises a DBException.
                this.Manager.Serializer.Serialize<Artist>(this, FIRMWARE_4_EXCLUDE_TAG);
            }
        }

        /// <summary>
        /// Sets the artist id3 informations into the artist field
        /// </summary>
        /// <param name="id3Object">The id3 object in the file to extract id3 context</param>
        /// <param name="mediaType">The inner media type i.e. Movie</param>
        public virtual void SetArtist(IID3 id3Object, MediaType mediaType) {
            // The shared album artist fields are set first; the flags below only depend on
            // mediaType.
            base.SetArtist(id3Object);

            // Flags only ever go from false to true here, so an artist gathers kinds across
            // tracks. For example, with HasSong already true and mediaType Movie, HasSong stays
            // true and HasMovie becomes true. AudioBook sets both HasAudibleAudioBook and
            // HasAudioBook.
            if (!this.HasAudibleAudioBook) {
                this.HasAudibleAudioBook = mediaType == MediaType.AudioBook;
            }
            if (!this.HasAudioBook) {
                this.HasAudioBook = mediaType == MediaType.AudioBook;
            }
            if (!this.HasCompilation) {
                this.HasCompilation = false;
            }
            if (!this.HasMovie) {
                this.HasMovie = mediaType == MediaType.Movie;
            }
            if (!this.HasMusicVideo) {
                this.HasMusicVideo = mediaType == MediaType.MusicVideo;
            }
            if (!this.HasPodCast) {
                this.HasPodCast = mediaType == MediaType.PodCast;
            }
            if (!this.HasRental) {
                this.HasRental = mediaType == MediaType.Rental;
            }
            if (!this.HasRingtone) {
                this.HasRingtone = mediaType == MediaType.Ringtone;
            }
            if (!this.HasSong) {
                this.HasSong = mediaType == MediaType.Song;
            }
            if (!this.HasTVShow) {
                this.HasTVShow = mediaType == MediaType.TVShow;
            }
            if (!this.HasVoiceMemo) {
                this.HasVoiceMemo = mediaType == MediaType.VoiceMemo;
            }
        }

        /// <summary>
        /// Creates a copy of the current instance
        /// </summary>
        /// <returns>Returns a copy of the current instance</returns>
        public override object Clone() {
            // Shallow copy: reference members, including Manager, are shared with the original.
            return this.MemberwiseClone();
        }
        
        /// <summary>
        /// Creates a copy of the current instance but resets the id before returning the copy
        /// </summary>
        /// <returns>Returns a copy of the current instance with the id cleared</returns>
        public virtual Artist CreateNewArtistFromClone() {
            var artist = (Artist)this.Clone();
            // The copy no longer carries the source row's ID; every other value, including the
            // has_* flags, is kept.
            artist.ID = null;
            return artist;
        }
    }
}
