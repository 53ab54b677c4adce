/*
 * Represents one media record of the item_extra table and ties it to the records it points at. A
 * MediaItem holds the artist, album, album artist, genre, composer and disc number links, and the
 * file and statistic objects are loaded lazily. Static Deserialize overloads search the in-memory
 * caches inherited from MediaCacheBase first and fall back to the serializer or to hand-built SQL.
 * After the serializer fills a row, OnDeserialized refreshes the caches and attaches the matching
 * MediaItem, so link lookups on a loaded row rely on that hook. Name-based setters rename the
 * record currently linked, while object-based setters also move the link to the given record's ID.
 */
using System;
using System.Linq;
using System.Text;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using ID3Lib;

namespace Evrefen.IPhoneLib.Data.iOS5
{
    [Serializable]
    [Table(TableName = "item_extra")]
    class MediaData : MediaCacheBase, ICloneable, IMediaData
    {
        #region IMediaData Members

        #region Fields

        /// <summary>
        /// The item row carrying the link IDs that every Get and Set link method reads or writes;
        /// the constructor sets it to a new MediaItem and OnDeserialized replaces it.
        /// </summary>
        private IMediaItem _mediaItem;

        /// <summary>
        /// Last resolved linked records. The Get methods overwrite them on each call whenever
        /// Manager is set, so the stored values serve only when Manager is null.
        /// </summary>
        private IGenre _genre = null;
        private IComposer _composer = null;
        private IMediaFile _file = null;
        private IStatistic _statistic = null;
        private IAlbum _album = null;
        private IArtist _artist = null;
        /// <summary>
        /// Genre name given to the Genre setter; while it is non-empty, the Genre getter returns it
        /// instead of the linked genre's name.
        /// </summary>
        private string _genreName = null;
        private IAlbumArtist _albumArtist = null;

        #endregion

        #region Properties

        /// <summary>
        /// Primary key shared with the item row; the first Serialize copies it into MediaItem.ID.
        /// </summary>
        [MappingField(IsPrimaryKey = true, FieldName = "item_pid", IsIdentity = true)]
        public long? ID { get; set; }

        [MappingField(FieldName = "media_kind")]
        public MediaType MediaType { get; set; }

        [MappingField(FieldName = "file_size")]
        public long? Size { get; set; }

        [MappingField(FieldName = "file_creator")]
        public int? CreatorNr { get; set; }

        [MappingField(FieldName = "is_rental")]
        public bool IsRental { get; set; }

        [MappingField(FieldName = "is_podcast")]
        public bool IsPodCast { get; set; }

        [MappingField(FieldName = "date_modified")]
        private double DateModifiedInternal { get; set; }


        /// <summary>
        /// Stored as a Unix time double in date_modified and converted on each access; only
        /// Serialize sets it, to the current UTC time.
        /// </summary>
        public DateTime DateModified
        {
            get
            {
                return DateModifiedInternal.FromUnixDateTime();
            }
            private set
            {
                DateModifiedInternal = value.ToUnixDateTime();
            }
        }

        [MappingField(FieldName = "year")]
        public int? Year { get; set; }

        [MappingField(FieldName = "is_user_disabled")]
        public bool IsUserDisabled { get; set; }

        [MappingField(FieldName = "content_rating")]
        public int ContentRating { get; set; }

        [MappingField(FieldName = "content_rating_level")]
        public int ContentRatingLevel { get; set; }

        [MappingField(FieldName = "artwork_cache_id")]
        public int ArtworkCacheID { get; set; }

        [MappingField(FieldName = "location_type")]
        public uint LocationType { get; set; }

        [MappingField(FieldName = "location")]
        public string FileName { get; set; }

        [MappingField(FieldName = "extension")]
        public uint FileExtension { get; set; }

        [MappingField(FieldName = "start_time_ms")]
        public float StartTime_Milliseconds { get; set; }

        [MappingField(FieldName = "stop_time_ms")]
        public float StopTime_Milliseconds { get; set; }

        [MappingField(FieldName = "total_time_ms")]
        private float TotalTime_MS { get; set; }

        /// <summary>
        /// Built from the stored float by truncating to whole milliseconds, so 1234.9 becomes 1234
        /// ms; setting null stores 0.
        /// </summary>
        public TimeSpan? TotalTime_Milliseconds
        {
            get
            {
                return new TimeSpan(0, 0, 0, 0, (int)TotalTime_MS);
            }
            set
            {
                TotalTime_MS = value.HasValue ? Convert.ToSingle(value.Value.TotalMilliseconds) : 0;
            }
        }

        public DateTime TotalTime
        {
            get
            {
                // Treats the duration as ticks since DateTime.MinValue, where 1 ms is 10,000
                // ticks. For example, 2,500 ms gives 25,000,000 ticks, which is 00:00:02.5 on day
                // one; the int cast drops fractions of a millisecond.
                return new DateTime(10000L * (int)( TotalTime_Milliseconds ?? TimeSpan.FromMilliseconds(1)).TotalMilliseconds);
            }
        }

        [MappingField(FieldName = "genius_id")]
        public int GeniusID { get; set; }

        public string Genre
        {
            get
            {

                if (!string.IsNullOrEmpty(_genreName))
                {
                    return _genreName;
                }
                // Otherwise the name comes from the genre resolved through MediaItem.GenreID.
                IGenre g = GetGenre();
                return g == null ? string.Empty : g.Name;
            }
            set
            {
                // The name is always kept, but the link moves only when a genre with this name
                // exists. The first match returned by Genre.Deserialize wins, and SetGenre ignores
                // it if it has no ID.
                _genreName = value;
                if (value != null && Manager != null)
                {
                    Genre[] genres = Evrefen.IPhoneLib.Data.iOS5.Genre.Deserialize(Manager, value);
                    if (genres != null && genres.Length > 0)
                    {
                        this.SetGenre(genres[0]);
                    }
                }
            }
        }

        public string Artist
        {
            get
            {
                // GetArtist never returns null, so when no artist is linked or found this yields
                // the name of a new Artist.
                return GetArtist().Name;
            }
            set
            {
                SetArtist(value);
            }
        }

        [MappingField(FieldName = "title")]
        public string Title { get; set; }
        
        public string Album
        {
            get
            {
                return GetAlbum().Name;
            }
            set
            {
                SetAlbum(value);
            }
        }

        public string AlbumArtist
        {
            get
            {
                return GetAlbumArtist().Name;
            }
            set
            {
                SetAlbumArtist(value);
            }
        }

        public string ComposerName
        {
            get
            {
                return GetComposer().Name;
            }
            set
            {
                SetComposer(value);
            }
        }

        [MappingField(FieldName = "sort_title")]
        public string SortTitle { get; set; }

        public byte? TrackNumber { get; set; }

        [MappingField(FieldName = "track_count")]
        public int TrackCount { get; set; }

        [MappingField]
        public string Comment { get; set; }

        [MappingField(FieldName = "total_burn_time_ms")]
        public int? TotalBurnTime_Milliseconds { get; set; }

        [MappingField(FieldName = "bpm")]
        public int BeatsPerMinute { get; set; }

        [MappingField(FieldName = "relative_volume")]
        public int RelativeVolume { get; set; }

        [MappingField(FieldName = "eq_preset")]
        public string EQ_Preset { get; set; }

        [MappingField(FieldName = "grouping")]
        public string Grouping { get; set; }

        [MappingField(FieldName = "description_long")]
        public string DescriptionLong { get; set; }

        [MappingField(FieldName = "description")]
        public string Description { get; set; }

        [MappingField(FieldName = "copyright")]
        public string Copyright { get; set; }

        [MappingField(FieldName = "is_audible_audio_book")]
        public bool IsAudibleAudioBook { get; set; }

        [MappingField(FieldName = "is_compilation")]
        public bool IsCompilation { get; set; }

        [MappingField(FieldName = "remember_bookmark")]
        public bool RememberBookmark { get; set; }

        [MappingField(FieldName = "exclude_from_shuffle")]
        public bool ExcludeFromShuffle { get; set; }

        public IMediaFile File
        {
            get
            {
                if (_file == null && MediaItem != null && Manager != null)
                {
                    _file = MediaFile.Deserialize(Manager, this);
                }
                // Loaded once a MediaItem and a Manager exist. If none is found, a new MediaFile
                // is returned without being stored, so each read hands back a different object
                // until one is set or found.
                return _file ?? new MediaFile(Manager, this);
            }
            set
            {
                _file = value;
            }
        }

        public int DiscNumber
        {
            get
            {
                // The disc number lives on the item row; a null value there reads as 0.
                return MediaItem.DiscNumber ?? 0;
            }
            set
            {
                MediaItem.DiscNumber = value;
            }
        }

        [MappingField(FieldName = "disc_count")]
        public int DiscCount { get; set; }

        public IStatistic Statistic{
            get
            {
                // Loaded once, and only after the record has an ID; before that this returns null.
                if(_statistic == null && ID != null)
                {
                    _statistic = Evrefen.IPhoneLib.Data.iOS5.Statistic.Deserialize(Manager, ID.Value);
                }

                return _statistic;
            }
        }

        public IComposer Composer
        {
            get
            {
                return GetComposer();
            }
            set
            {
                SetComposer(value);
            }
        }

        #endregion

        #region Properties Internal

        internal IMediaItem MediaItem
        {
            get
            {
                return _mediaItem;
            }
        }

        #endregion

        #endregion

        #region Constructor

        // A new record starts with a new, unsaved media item; deserialization replaces it.
        public MediaData(IDataAccess manager) : base(manager) { _mediaItem = new MediaItem(manager); }

        /// <summary>
        /// These constructors chain to simpler ones, so the artist and album are linked before the
        /// album artist or composer. Each setter throws ArgumentNullException on a null argument.
        /// </summary>
        public MediaData(IDataAccess manager, Artist artist, Album album) : this(manager)
        {
            SetArtist(artist);
            SetAlbum(album);
        }

        public MediaData(IDataAccess manager, Artist artist, Album album, Composer composer) : this(manager, artist, album)
        {
            SetComposer(composer);
        }

        public MediaData(IDataAccess manager, Artist artist, Album album, AlbumArtist albumArtist)
            : this(manager, artist, album)
        {
            SetAlbumArtist(albumArtist);
        }

        public MediaData(IDataAccess manager, Artist artist, Album album, AlbumArtist albumArtist, Composer composer)
            : this(manager, artist, album, albumArtist)
        {
            SetComposer(composer);
        }
        
        #endregion

        #region Static Methods

        internal static MediaData Deserialize(IDataAccess manager, long id)
        {
            // The cache is searched first; only on a miss is the row read through the serializer,
            // filtered on item_pid.
            MediaData i = (MediaData)Array.Find(MediaDataCache, mediaData => mediaData.ID == id);
            if (i == null)
            {
                i = manager.Serializer.Deserialize<MediaData>(new Filter("item_pid", id));
            }
            return i;
        }

        internal static MediaData[] Deserialize(IDataAccess manager)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");
            }

            // A non-empty cache is returned as is, so rows that are in the store but not in the
            // cache are not included.
            if (MediaDataCache.Length > 0)
            {
                return (MediaData[])MediaDataCache;
            }
            else
            {
                return manager.Serializer.DeserializeArray<MediaData>();
            }
        }

        internal static MediaData[] Deserialize(IDataAccess manager, ISearchCriterias searchCriteria)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");
            }

            // Without criteria, every record is returned, from the cache when it is filled.
            if (searchCriteria == null)
            {
                return Deserialize(manager);
            }

            // The filters are copied into a new array; MakeParamsUnique works on the copy, which
            // later also supplies the SQL parameters. The array passed in is not handed to those
            // calls.
            Filter[] deserializationFilter = new Filter[searchCriteria.DeserializationFilter.Length];
            Array.Copy(searchCriteria.DeserializationFilter, deserializationFilter, searchCriteria.DeserializationFilter.Length);
            Filter.MakeParamsUnique(deserializationFilter);

            StringBuilder sql = new StringBuilder();
            // Conditions are collected apart from the joins and appended after them; the 1 = 1
            // seed lets every condition start with AND.
            StringBuilder whereClauses = new StringBuilder(" WHERE 1 = 1 ");

            sql.Append("SELECT ie.* FROM item_extra ie ");

            // Each known filter name adds its condition, and the join it needs, only when it is
            // present. Filters with other names add no condition, though they are still passed as
            // parameters.
            if (Array.Exists(deserializationFilter, criteria => string.Equals(criteria.FilterName, "title")))
            {
                whereClauses.Append(" AND ie.title LIKE @title");
            }
            if (Array.Exists(deserializationFilter, criteria => string.Equals(criteria.FilterName, "year")))
            {
                whereClauses.Append(" AND ie.year = @year");
            }


            // The item join is always added because the album, artist and genre joins reach their
            // tables through its link columns.
            sql.Append("INNER JOIN item i ON i.item_pid = ie.item_pid ");

            if (Array.Exists(deserializationFilter, criteria => string.Equals(criteria.FilterName, "album")))
            {
                sql.Append("INNER JOIN album al ON al.album_pid = i.album_pid ");
                whereClauses.Append(" AND al.album LIKE @album");
            }

            if (Array.Exists(deserializationFilter, criteria => string.Equals(criteria.FilterName, "artist")))
            {
                sql.Append("INNER JOIN item_artist ia ON ia.item_artist_pid = i.item_artist_pid ");
                whereClauses.Append(" AND ia.item_artist LIKE @artist");
            }

            if (Array.Exists(deserializationFilter, criteria => string.Equals(criteria.FilterName, "genre_id")))
            {
                sql.Append("INNER JOIN genre ge ON ge.genre_id = i.genre_id ");
                whereClauses.Append(" AND ge.genre_id = @genre_id");
            }

            StringBuilder mediaTypeWhereClause = new StringBuilder();

            if (Array.Exists(deserializationFilter, criteria => string.Equals(criteria.FilterName, "is_audible_audio_book")))
            {
                mediaTypeWhereClause.Append(" ie.is_audible_audio_book = @is_audible_audio_book");
            }

            // Each media_kind filter adds an OR term that uses its own where-name as the
            // parameter, after the audiobook term if one is present, so the audiobook flag widens
            // the group rather than narrowing it. For example, with where-names k1 and k2 the
            // group becomes AND ( ie.media_kind = @k1 OR ie.media_kind = @k2).
            Array.ForEach(deserializationFilter, criteria =>
                    {
                        if (string.Equals(criteria.FilterName, "media_kind"))
                        {
                            mediaTypeWhereClause.AppendFormat(" {0} ie.{1} = @{2}", mediaTypeWhereClause.Length > 0 ? " OR" : null, criteria.FilterName, criteria.FilterWhereName);
                        }
                    }
                );

            if (mediaTypeWhereClause.Length > 0)
            {
                mediaTypeWhereClause.Insert(0, " AND (");
                mediaTypeWhereClause.Append(")");
            }

            if (mediaTypeWhereClause.Length > 0)
            {
                whereClauses.Append(mediaTypeWhereClause);
            }

            sql.Append(whereClauses);

            // The built query runs against the store with the copied filters as parameters, and
            // the returned rows are mapped to MediaData objects.
            System.Data.DataSet dataSet = manager.Store.ExecuteSQL(sql.ToString(), deserializationFilter);

            return manager.Serializer.DeserializeArray<MediaData>(dataSet);
        }

        internal static MediaData Deserialize(IDataAccess dataAccess, IMediaFile mediaFile)
        {
            if (mediaFile == null) throw new ArgumentNullException("mediaFile", "The argument 'mediaFile' can not be null.");

            // The file's ID is matched against base_location_id in the item table. With no match,
            // null is returned; otherwise the record is loaded by item_pid, cache first.
            long? id = dataAccess.Store.ExecuteScalarSQL<long?>("SELECT item_pid FROM item WHERE base_location_id = @id", new Filter("id", mediaFile.ID));
            if (id.HasValue)
            {
                return Deserialize(dataAccess, id.Value);
            }
            return null;
        }

        internal static MediaData Deserialize(IDataAccess dataAccess, string fileName)
        {
            if (fileName == null) throw new ArgumentNullException("fileName", "The argument 'fileName' can not be null.");

            // Looks up by the location column, cache first, comparing file names with ordinal,
            // case-sensitive string equality.
            MediaData i = (MediaData)Array.Find(MediaDataCache, mediaData => ((MediaData)mediaData).FileName == fileName);
            if (i == null)
            {
                i = dataAccess.Serializer.Deserialize<MediaData>(new Filter("location", fileName));
            }
            return i;
        }

        #endregion

        #region Methods

        public override void Serialize()
        {
            // The modification time is stamped before writing so that it is stored with this row.
            DateModified = DateTime.UtcNow;
            Manager.Serializer.Serialize<MediaData>(this);


            // Copies the record ID into the item row only while that row's ID is still 0, so a new
            // item row takes this record's key; a null ID gives 0.
            if (MediaItem.ID == 0)
            {
                MediaItem.ID = ID ?? 0;
            }
        }

        public void SetArtist(IArtist artist)
        {
            if (artist == null)
            {
                throw new ArgumentNullException("artist", "The parameter 'artist' cannot be null.");
            }

            // The given artist is kept as the linked artist, then the link moves to it when it
            // has an ID.
            _artist = artist;
            if (artist.ID != null)
            {
                MediaItem.ArtistID = artist.ID.Value;
            }
        }

        private void SetArtist(string artist)
        {
            if (artist == null)
            {
                throw new ArgumentNullException("artist", "The parameter 'artist' cannot be null.");
            }

            // The as cast turns a result that is not an Artist into null, in which case the name
            // is dropped. When the artist comes from the cache, the same object is shared with
            // other items, so the rename is visible through them too.
            _artist = GetArtist() as Artist;

            if (_artist != null)
            {
                _artist.Name = artist;
                if (_artist.ID != null)
                {
                    MediaItem.ArtistID = _artist.ID.Value;
                }
            }
        }

        /// <summary>
        /// Resolves the artist from the cached artists by MediaItem.ArtistID, or else through
        /// Artist.Deserialize. When neither finds one, a new Artist is returned but not stored in
        /// _artist, so the next call yields another new object.
        /// </summary>
        public IArtist GetArtist()
        {
            if (Manager != null)
            {
                _artist = Array.Find(ArtistsCache, item => item.ID == MediaItem.ArtistID) ?? Evrefen.IPhoneLib.Data.iOS5.Artist.Deserialize(Manager, MediaItem.ArtistID);
            }

            return _artist ?? new Artist(Manager);
        }
        
        /// <summary>
        /// Uses the same lookup pattern as GetArtist, keyed by MediaItem.GenreID; a new Genre is
        /// returned when none is found.
        /// </summary>
        public IGenre GetGenre()
        {
            if (Manager != null)
            {
                _genre = Array.Find(GenresCache, item => item.ID == MediaItem.GenreID) ?? Evrefen.IPhoneLib.Data.iOS5.Genre.Deserialize(Manager, MediaItem.GenreID);
            }

            return _genre ?? new Genre(Manager);
        }
        
        public void SetGenre(IGenre genre)
        {
            // A null genre, or one without an ID, is ignored, leaving both the link and the stored
            // genre unchanged.
            if (genre != null)
            {
                if (genre.ID != null)
                {
                    _genre = genre;

                    if (_genre.ID != null)
                    {
                        MediaItem.GenreID = genre.ID.Value;
                    }
                }
            }
        }

        public IAlbum GetAlbum()
        {
            if (Manager != null)
            {
                _album = Array.Find(AlbumsCache, item => item.ID == MediaItem.AlbumID) ?? Evrefen.IPhoneLib.Data.iOS5.Album.Deserialize(Manager, MediaItem.AlbumID);
            }

            return _album ?? new Album(Manager);
        }

        public void SetAlbum(IAlbum album)
        {
            if (album == null)
            {
                throw new ArgumentNullException("album", "The parameter 'album' cannot be null.");
            }

            // Renames the album currently linked, then relinks to the given album when it has an
            // ID.
            Album = album.Name;
            if (album.ID != null)
            {
                MediaItem.AlbumID = album.ID ?? 0;
            }
        }       

        private void SetAlbum(string album)
        {
            if (album == null)
            {
                throw new ArgumentNullException("album", "The parameter 'album' cannot be null.");
            }

            // Looks up the album currently linked by MediaItem.AlbumID and renames that object.
            // The Album setter calls this, and so does SetAlbum(IAlbum) before it relinks.
            _album = GetAlbum() as Album;

            if (_album != null)
            {
                _album.Name = album;
                if (_album.ID != null)
                {
                    MediaItem.AlbumID = _album.ID.Value;
                }
            }
        }

        public IAlbumArtist GetAlbumArtist()
        {
            if (Manager != null)
            {
                _albumArtist = Array.Find(AlbumArtistsCache, item => item.ID == MediaItem.AlbumArtistID) ?? Evrefen.IPhoneLib.Data.iOS5.AlbumArtist.Deserialize(Manager, MediaItem.AlbumArtistID);
            }

            return _albumArtist ?? new AlbumArtist(Manager);
        }

        public void SetAlbumArtist(IAlbumArtist albumArtist)
        {
            if (albumArtist == null)
            {
                throw new ArgumentNullException("albumArtist", "The parameter 'albumArtist' cannot be null.");
            }

            // The name is applied before the link moves, so the album artist held or linked until
            // now takes the given name. Only after that is the link pointed at the given one's ID.
            SetAlbumArtist(albumArtist.Name);
            if (albumArtist.ID != null)
            {
                MediaItem.AlbumArtistID = albumArtist.ID.Value;
            }
        }

        private void SetAlbumArtist(string albumArtistName)
        {
            // Unlike the other name setters, this keeps the held album artist and looks one up
            // only when none is held. The lookup result, even a new blank AlbumArtist, is then
            // kept in _albumArtist.
            if (_albumArtist == null)
            {
                _albumArtist = GetAlbumArtist();
            }

            _albumArtist.Name = albumArtistName;
        }

        public IComposer GetComposer()
        {
            if (Manager != null)
            {
                _composer = Array.Find(ComposersCache, composer => composer.ID == MediaItem.ComposerID) ?? Evrefen.IPhoneLib.Data.iOS5.Composer.Deserialize(Manager, MediaItem.ComposerID);
            }

            return _composer ?? new Composer(Manager);
        }

        public void SetComposer(IComposer composer)
        {
            if (composer == null)
            {
                throw new ArgumentNullException("composer", "The parameter 'composer' cannot be null.");
            }

            // The link moves first, so the following ComposerName assignment renames the composer
            // now linked by that ID. With no ID, the composer linked until now is renamed instead.
            if (composer.ID != null)
            {
                MediaItem.ComposerID = composer.ID.Value;
            }
            
            ComposerName = composer.Name;
        }

        public void SetComposer(string composerName)
        {
            // Renames whatever GetComposer resolves. When no composer is linked or found, that is
            // a new Composer this record does not keep, so the name is not retained.
            GetComposer().Name = composerName;
        }

        public void Destroy()
        {
            // The item_extra row is removed first, then the linked item row.
            Manager.Serializer.Destroy<MediaData>(this);

            this.MediaItem.Destroy();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Runs after the serializer fills a row. It refreshes the shared caches, then attaches the
        /// item row with the same ID from the cache or the store, replacing the new MediaItem set
        /// by the constructor.
        /// </summary>
        [PostDeserialization()]
        protected internal void OnDeserialized()
        {
            InitOrUpdateMediaCache(false);

            _mediaItem = MediaItemsCache.FirstOrDefault(item => item.ID == ID) ?? Evrefen.IPhoneLib.Data.iOS5.MediaItem.Deserialize(Manager, this);
        }


        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return MemberwiseClone();
        }


        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the clone shares the MediaItem and the stored
        /// linked objects with the source; only ID is cleared.
        /// </summary>
        public MediaData CreateNewFromClone()
        {
            MediaData clone = (MediaData)Clone();
            clone.ID = null;
            return clone;
        }
        #endregion
    }
}
