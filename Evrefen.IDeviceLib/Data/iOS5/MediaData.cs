/*
 * Maps one row of the item_extra table to a media entry and ties it to the linked item row, which
 * holds the artist, album, album artist, genre and composer IDs. Static Deserialize overloads look
 * in the shared media cache before querying the store, and one overload builds its own SQL from
 * search filters. After the serializer fills a row, OnDeserialized loads the linked item. The Get
 * methods re-resolve related records from that item's IDs, and the Set methods write new IDs into
 * it and flag it. Serialize writes this row first and the linked item second, because the item
 * takes this row's ID.
 */
#region Using Directives

using Evrefen.IDeviceLib.Data;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Exceptions;
using Evrefen.Serialization.Helper;
using System;
using System.Data;
using System.Linq;
using System.Text;
using ID3Lib;
using Evrefen.Core;
using Serializer = Evrefen.Serialization.Serializer;
#endregion

namespace Evrefen.IDeviceLib.Data.iOS5
{
	/// <summary>
	/// iPodDB media file class.
	/// </summary>
	[Serializable]
	[TableAttribute(
		TableName = "item_extra")]
	internal class MediaData : MediaCacheBase, ICloneable, IMediaData, IID3, ISerialize
	{
		/// <summary>
		/// Set by any setter that changes the linked item; Serialize writes the item only while
		/// this is true.
		/// </summary>
		private bool _mediaItemChanged;
		/// <summary>
		/// Filled by OnDeserialized or GetOrCreateMediaItem; the Get and Set methods for related
		/// records read their IDs from it.
		/// </summary>
		private IMediaItem _mediaItem;
		private IGenre _genre;
		private IComposer _composer;
		private IMediaFile _file;
		private IStatistic _statistic;
		private IAlbum _album;
		private IArtist _artist;
		/// <summary>
		/// A name given through the Genre setter; while it is non-empty, the getter returns it
		/// instead of the linked genre's name.
		/// </summary>
		private string _genreName;
		private IAlbumArtist _albumArtist;

		#region Properties

		/// <summary>
		/// Gets the ID of the media data written to the iPodDB.
		/// </summary>
		[MappingField(
	        IsPrimaryKey = true,
	        FieldName = "item_pid",
			IsIdentity = true)]
		public long? ID { get; set; }

		/// <summary>
		/// Gets/sets the media kind.
		/// </summary>
		[MappingField(
			FieldName = "media_kind")]
		public MediaType MediaType { get; set; }

		/// <summary>
		/// Gets the iPodDB entry size.
		/// </summary>
		[MappingField(
			FieldName = "file_size")]
		public ulong Size { get; set; }

		[MappingField(
			FieldName = "file_creator")]
		public int CreatorNr { get; set; }

		/// <summary>
		/// Gets if the entry is from an iTunes video rental.
		/// </summary>
		[MappingField(
			FieldName = "is_rental")]
		public bool IsRental { get; set; }

		/// <summary>
		/// Gets if the entry is a podcast.
		/// </summary>
		[MappingField(
			FieldName = "is_podcast")]
		public bool IsPodCast { get; set; }

		/// <summary>
		/// Raw stored creation time. A value of 0 is how Serialize recognises a record that has
		/// never been saved.
		/// </summary>
		[MappingField(
			FieldName = "date_created")]
		private double DateCreatedInternal { get; set; }

		/// <summary>
		/// Gets the date of the entry creation.
		/// </summary>
		public DateTime DateCreated
		{
			// The stored double is converted to and from a DateTime by the Unix time extension
			// methods, both here and for DateModified.
			get { return this.DateCreatedInternal.FromUnixDateTime(); }
			private set { this.DateCreatedInternal = value.ToUnixDateTime(); }
		}

		[MappingField(
			FieldName = "date_modified")]
		private double DateModifiedInternal { get; set; }

		/// <summary>
		/// Gets the data of the last entry modification.
		/// </summary>
		public DateTime DateModified
		{
			get { return this.DateModifiedInternal.FromUnixDateTime(); }
			private set { this.DateModifiedInternal = value.ToUnixDateTime(); }
		}

		/// <summary>
		/// Gets the release year of the entry.
		/// </summary>
		[MappingField(
			FieldName = "year")]
		public int? Year { get; set; }

		/// <summary>
		/// Gets if the entry is user disabled.
		/// </summary>
		[MappingField(
			FieldName = "is_user_disabled")]
		public bool IsUserDisabled { get; set; }

		/// <summary>
		/// Gets the content rating
		/// </summary>
		[MappingField(
			FieldName = "content_rating")]
		public int ContentRating { get; set; }

		/// <summary>
		/// Gets the content rating level.
		/// </summary>
		[MappingField(
			FieldName = "content_rating_level")]
		public int ContentRatingLevel { get; set; }

		/// <summary>
		/// Gets the artwork cache nr.
		/// To be found:
		/// - iPhone>/Library/MediaCache/Artwork/Originals(Previews)/<artwork_cache_id>
		/// </summary>
		[MappingField(
			FieldName = "artwork_cache_id")]
		public int ArtworkCacheID { get; set; }

		[MappingField(
			FieldName = "location_type")]
		public uint LocationType { get; set; }

		/// <summary>
		/// Gets the filename of the media file.
		/// </summary>
		[MappingField(
			FieldName = "location")]
		public string FileName {get; set;}

		/// <summary>
		/// Gets the file extension of the media file.
		/// </summary>
		[MappingField(
			FieldName = "extension")]
		public uint FileExtension { get; set; }

		[MappingField(
			FieldName = "start_time_ms")]
		public float StartTime_Milliseconds { get; set; }

		[MappingField(
			FieldName = "stop_time_ms")]
		public float StopTime_Milliseconds { get; set; }

		/// <summary>
		/// Raw stored play time in milliseconds. Duration copies it when a record is first saved.
		/// </summary>
		[MappingField(
			FieldName = "total_time_ms")]
		private float TotalTime_MS { get; set; }

		/// <summary>
		/// Gets the total playtime (in milliseconds).
		/// </summary>
		public TimeSpan? TotalTime_Milliseconds
		{
			// Cast to int drops the fraction, so a stored 2500.9 becomes 2500 ms; setting null
			// stores 0.
			get { return new TimeSpan(0, 0, 0, 0, (int) this.TotalTime_MS); }
			set { this.TotalTime_MS = value.HasValue ? Convert.ToSingle(value.Value.TotalMilliseconds) : 0; }
		}

		/// <summary>
		/// Gets the total playtime of the entry.
		/// </summary>
		public DateTime TotalTime
		{
			// DateTime ticks are 100 ns, so 10000 ticks make one millisecond; 2500 ms gives
			// 25,000,000 ticks, which is 00:00:02.5 on the first day.
			get { return new DateTime(10000L * (int) (this.TotalTime_Milliseconds ?? TimeSpan.FromMilliseconds(1)).TotalMilliseconds); }
		}

		/// <summary>
		/// Gets the genius id.
		/// </summary>
		[MappingField(
			FieldName = "genius_id")]
		public int GeniusID { get; set; }

		/// <summary>
		/// Gets the genre for this entry.
		/// </summary>
		public string Genre
		{
			// Prefers the name stored by the setter, then the linked genre's name. It returns an
			// empty string only when no genre object is found.
			get
			{
				if (!string.IsNullOrEmpty(_genreName))
				{
					return _genreName;
				}

				IGenre genre = GetGenre();

				if (genre == null)
				{
					return string.Empty;
				}

				return genre.Name;
			}
			// The name is always kept. The link changes only when a Manager exists and the lookup
			// by that name returns at least one genre, in which case the first one is used.
			set
			{
				_genreName = value;

				if (value != null && this.Manager != null)
				{
					Genre[] genres = iOS5.Genre.Deserialize(this.Manager, value);

					if (genres != null && genres.Length > 0)
					{
						this.SetGenre(genres[0]);
					}
				}
			}
		}

		/// <summary>
		/// Reads the name of the artist resolved from the linked item. Setting renames that linked
		/// artist rather than linking to another one.
		/// </summary>
		public string Artist
		{
			get { return this.GetArtist().Name; }
			set { this.SetArtist(value); }
		}

		/// <summary>
		/// Gets the title for this entry.
		/// </summary>
		[MappingField(
			FieldName = "title")]
		public string Title { get; set; }

		/// <summary>
		/// Gets the album for this entry.
		/// </summary>
		public string Album
		{
			// Same pattern as Artist: the setter renames the currently linked album object.
			get => this.GetAlbum().Name;
			set => this.SetAlbum(value);
		}

		/// <summary>
		/// Gets the album artist for this entry.
		/// </summary>
		public string AlbumArtist
		{
			get => this.GetAlbumArtist().Name;
			set => this.SetAlbumArtist(value);
		}

		public string ComposerName
		{
			get => this.GetComposer().Name;
			set => this.SetComposer(value);
		}

		/// <summary>
		/// Gets the sort_key (sort title) for this title.
		/// </summary>
		[MappingField(
			FieldName = "sort_title")]
		public string SortTitle { get; set; }

		/// <summary>
		/// Gets the track number.
		/// </summary>
		public byte? TrackNumber { get; set; }

		/// <summary>
		/// Gets the track count in the album.
		/// </summary>
		[MappingField(
			FieldName = "track_count")]
		public int TrackCount { get; set; }

		/// <summary>
		/// Gets the comment for this entry.
		/// </summary>
		[MappingField]
		public string Comment { get; set; }

		[MappingField(
			FieldName = "total_burn_time_ms")]
		public int TotalBurnTime_Milliseconds { get; set; }

		[MappingField(
			FieldName = "bpm")]
		public int BeatsPerMinute { get; set; }

		[MappingField(
			FieldName = "relative_volume")]
		public int RelativeVolume { get; set; }

		[MappingField(
			FieldName = "eq_preset")]
		public string EQ_Preset { get; set; }

		[MappingField(
			FieldName = "grouping")]
		public string Grouping { get; set; }

		[MappingField(
			FieldName = "description_long")]
		public string DescriptionLong { get; set; }

		[MappingField(
			FieldName = "description")]
		public string Description { get; set; }

		[MappingField(
			FieldName = "copyright")]
		public string Copyright { get; set; }

		[MappingField(
			FieldName = "is_audible_audio_book")]
		public bool IsAudibleAudioBook { get; set; }

		[MappingField(
			FieldName = "is_compilation")]
		public bool IsCompilation { get; set; }

		[MappingField(
			FieldName = "remember_bookmark")]
		public bool RememberBookmark { get; set; }

		[MappingField(
			FieldName = "exclude_from_shuffle")]
		public bool ExcludeFromShuffle { get; set; }

		/// <summary>
		/// Gets a connected <see cref="IMediaFile">file</see>.
		/// </summary>
		/// <remarks>If the file doesn't exists physically in the filesystem of the Device, it will return a virtual file which points to a non-physical file.</remarks>
		public IMediaFile File
		{
			// Loads the file once and keeps it. When nothing is found, each call builds a new
			// unsaved MediaFile, which is not kept.
			get
			{
				if (_file == null && this.MediaItem != null && this.Manager != null)
				{
					_file = MediaFile.Deserialize(this.Manager, this);
				}

				return _file ?? new MediaFile(this.Manager, this);
			}
			set { _file = value; }
		}

		/// <summary>
		/// Stored on the linked item, not in this table. The setter flags the item so Serialize
		/// writes it.
		/// </summary>
		public int DiscNumber
		{
			get => this.MediaItem.DiscNumber;
			set { this.MediaItem.DiscNumber = value; this._mediaItemChanged = true; }
		}

		[MappingField(
			FieldName = "disc_count")]
		public int DiscCount { get; set; }

		public IStatistic Statistic
		{
			get => this.GetStatistic();
			set => this.SetStatistic(value);
		}

		public IComposer Composer
		{
			get => this.GetComposer();
			set => this.SetComposer(value);
		}

		/// <summary>
		/// Read-only view of the linked item; it is assigned only inside this class.
		/// </summary>
		internal IMediaItem MediaItem
		{
			get { return _mediaItem; }
		}

		[MappingField(
			FieldName = "audio_format")]
		public int AudioFormat { get; set; }

		[MappingField(
			FieldName = "sample_rate")]
		public int SampleRate { get; set; }

		[MappingField(
			FieldName = "duration")]
		public int Duration { get; set; }

		#endregion


		#region Constructors

		/// <summary>
		/// Initializes a new instance for the <see cref="MediaData"/> class.
		/// </summary>
		/// <param name="manager">The database accessor object.</param>
		public MediaData(IDataAccess manager) : base(manager)
		{
		}

		/// <summary>
		/// Artist is linked before album, and the longer constructors chain through this one, so
		/// composer and album artist are set last.
		/// </summary>
		public MediaData(IDataAccess manager, Artist artist, Album album) : this(manager)
		{
			this.SetArtist(artist);
			this.SetAlbum(album);
		}

		public MediaData(IDataAccess manager, Artist artist, Album album, Composer composer) : this(manager, artist, album)
		{
			this.SetComposer(composer);
		}

		public MediaData(IDataAccess manager, Artist artist, Album album, AlbumArtist albumArtist) : this(manager, artist, album)
		{
			this.SetAlbumArtist(albumArtist);
		}

		public MediaData(IDataAccess manager, Artist artist, Album album, AlbumArtist albumArtist, Composer composer) : this(manager, artist, album, albumArtist)
		{
			this.SetComposer(composer);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Deserializes a record with the associated id.
		/// </summary>
		/// <param name="manager">The database accessor object.</param>
		/// <param name="id">The iPodDB entity id.</param>
		/// <returns>The deserialized data set.</returns>
		internal static MediaData Deserialize(IDataAccess manager, long id)
		{
			// The shared cache is searched first. Only on a miss does the serializer query by
			// item_pid, and it can return null.
			MediaData mediaData = (MediaData) Array.Find(MediaDataCache, (mediaItem) => mediaItem.ID == id);

			if (mediaData == null)
			{
				mediaData = manager.Serializer.Deserialize<MediaData>(new Filter("item_pid", id));
			}

			return mediaData;
		}

		internal static MediaData[] Deserialize(IDataAccess manager)
		{
			if (manager == null)
			{
                throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");
			}

			// An empty cache means nothing is loaded yet, so every row is read from the table.
			// Otherwise the cached array is returned as it stands.
			if (MediaDataCache.Length == 0)
			{
				return manager.Serializer.DeserializeArray<MediaData>();
			}

			return (MediaData[])MediaDataCache;
		}

		internal static MediaData[] Deserialize(IDataAccess manager, MediaSearchCriterias searchCriteria)
		{
			if (manager == null)
			{
				throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");
			}

			if (searchCriteria == null)
			{
				// No criteria means no filtering, so this falls back to the cache-or-all overload.
				return MediaData.Deserialize(manager);
			}

			// Works on a copy of the criteria's filter array. The same copied array supplies both
			// the clause checks below and the SQL parameters at execution.
			Filter[] deserializationFilters = new Filter[searchCriteria.DeserializationFilter.Length];
			Array.Copy(searchCriteria.DeserializationFilter, deserializationFilters, searchCriteria.DeserializationFilter.Length);

			Filter.MakeParamsUnique(deserializationFilters);

			StringBuilder sqlString = new StringBuilder();
			// Starting with an always-true condition lets every optional condition below be added
			// with a leading AND.
			StringBuilder sqlWhereClause = new StringBuilder(" WHERE 1 = 1 ");

			// Joins are appended to sqlString and conditions to sqlWhereClause. The two are
			// concatenated only at the end, so all joins come before the WHERE text.
			sqlString.Append("SELECT ie.* FROM item_extra ie ");

			if (Array.Exists(deserializationFilters, (criteria) => string.Equals(criteria.FilterName, "title", StringComparison.Ordinal)))
			{
				sqlWhereClause.Append(" AND ie.title LIKE @title");
			}

			if (Array.Exists(deserializationFilters, (criteria) => string.Equals(criteria.FilterName, "year", StringComparison.Ordinal)))
			{
				sqlWhereClause.Append(" AND ie.year = @year");
			}

			// The item table is always joined, because the album, artist and genre joins below
			// reach their tables through its columns.
			sqlString.Append("INNER JOIN item i ON i.item_pid = ie.item_pid ");

			if (Array.Exists(deserializationFilters, (criteria) => string.Equals(criteria.FilterName, "album", StringComparison.Ordinal)))
			{
				sqlString.Append("INNER JOIN album al ON al.album_pid = i.album_pid ");
				sqlWhereClause.Append(" AND al.album LIKE @album");
			}

			if (Array.Exists(deserializationFilters, (criteria) => string.Equals(criteria.FilterName, "artist", StringComparison.Ordinal)))
			{
				sqlString.Append("INNER JOIN item_artist ia ON ia.item_artist_pid = i.item_artist_pid ");
				sqlWhereClause.Append(" AND ia.item_artist LIKE @artist");
			}

			if (Array.Exists(deserializationFilters, (criteria) => string.Equals(criteria.FilterName, "genre_id", StringComparison.Ordinal)))
			{
				sqlString.Append("INNER JOIN genre ge ON ge.genre_id = i.genre_id ");
				sqlWhereClause.Append(" AND ge.genre_id = @genre_id");
			}

			StringBuilder mediaTypeWhereClause = new StringBuilder();

			// Audibles must be handled extra
			if (Array.Exists(deserializationFilters, (criteria) => string.Equals(criteria.FilterName, "is_audible_audio_book", StringComparison.Ordinal)))
			{
				mediaTypeWhereClause.Append(" ie.is_audible_audio_book = @is_audible_audio_book");
			}

			Array.ForEach(deserializationFilters, (criteria) =>
			{
				if (!string.Equals(criteria.FilterName, "media_kind", StringComparison.Ordinal))
				{
					return;
				}

				// Unlike the fixed names above, each media_kind filter binds through its own
				// FilterWhereName. Every entry after the first, including one that follows the
				// audiobook test, is prefixed with OR. Example: the audiobook flag plus two kinds
				// gives "flag OR kind1 OR kind2".
				mediaTypeWhereClause.AppendFormat(" {0} ie.{1} = @{2}", mediaTypeWhereClause.Length > 0 ? " OR" : null, criteria.FilterName, criteria.FilterWhereName);
			});

			if (mediaTypeWhereClause.Length > 0)
			{
				// The whole OR group is wrapped as " AND ( ... )", so it narrows the other
				// conditions as one unit instead of mixing with them.
				mediaTypeWhereClause.Insert(0, " AND (");
				mediaTypeWhereClause.Append(")");
			}

			if (mediaTypeWhereClause.Length > 0)
			{
				sqlWhereClause.Append(mediaTypeWhereClause);
			}

			sqlString.Append(sqlWhereClause);
			// The copied filters go to the store as parameters for the placeholders built above,
			// and the returned rows are mapped back into MediaData objects.
			DataSet dataSet = manager.Store.ExecuteSQL(sqlString.ToString(), deserializationFilters);
			return manager.Serializer.DeserializeArray<MediaData>(dataSet);
		}

		internal static MediaData Deserialize(IDataAccess dataAccess, IMediaFile mediaFile)
		{
			if (mediaFile == null)
			{
				throw new ArgumentNullException("mediaFile", "The argument 'mediaFile' can not be null.");
			}

			// The file's ID is matched against the item table's base_location_id to get item_pid.
			// The lookup then goes through the ID overload, so the cache is still checked first.
			long? id = dataAccess.Store.ExecuteScalarSQL<long?>("SELECT item_pid FROM item WHERE base_location_id = @id", new Filter("id", mediaFile.ID));

			if (id.HasValue)
			{
				return MediaData.Deserialize(dataAccess, id.Value);
			}

			return null;
		}

		internal static MediaData Deserialize(IDataAccess dataAccess, string fileName)
		{
			if (fileName == null)
			{
                throw new ArgumentNullException("fileName", "The argument 'fileName' can not be null.");
			}

			// The cache match uses the string == operator, which is case-sensitive. On a miss, the
			// location column is queried with the same name.
			MediaData mediaData = (MediaData) Array.Find(MediaDataCache, (data) => ((MediaData) data).FileName == fileName);

			if (mediaData == null)
			{
				mediaData = dataAccess.Serializer.Deserialize<MediaData>(new Filter("location", fileName));
			}

			return mediaData;
		}

		/// <summary>
		/// The serialization method.
		/// </summary>
		public virtual void Serialize()
		{
			// A creation time of 0 marks a first save. In that case, defaults are filled in only
			// for values still at 0, and SortTitle is overwritten with Title.
			if (this.DateCreatedInternal == 0)
			{
				this.DateCreated = DateTime.UtcNow;
				this.SortTitle = this.Title;

				// Forces the linked item to exist. Setting DiscNumber also flags it for writing.
				if (this.GetOrCreateMediaItem().DiscNumber == 0)
				{
					this.DiscNumber = 1;
				}

				if (this.DiscCount == 0)
				{
					this.DiscCount = 1;
				}

				if (this.AudioFormat == 0)
				{
					// A file name ending in "mp3" in any letter case gets 301; any other name, or
					// a null name, gets 502.
					this.AudioFormat = this.FileName != null && this.FileName.EndsWith("mp3", StringComparison.InvariantCultureIgnoreCase) ? 301 : 502;
				}

				if (this.SampleRate == 0)
				{
					this.SampleRate = 44100;
				}

				if (this.Duration == 0)
				{
					// Convert.ToInt32 rounds to the nearest integer, with ties going to the even
					// value: 2500.4 gives 2500 and 2500.5 also gives 2500.
					this.Duration = Convert.ToInt32(this.TotalTime_MS);
				}
			}
			else
			{
				this.DateModified = DateTime.UtcNow;
			}

			// This row is written before the linked item, because the item is given this row's ID
			// below.
			this.Manager.Serializer.Serialize(this);
			Serializer.SerializationMode mode = Serializer.SerializationMode.Update;

			// An item ID of 0 means the item has not been stored. It takes this row's ID, or 0
			// when ID is null, and is inserted rather than updated.
			if (this.GetOrCreateMediaItem().ID == 0)
			{
				this.GetOrCreateMediaItem().ID = this.ID ?? 0;
				mode = Serializer.SerializationMode.Insert;
				this._mediaItemChanged = true;
			}

			// The linked item is written only when it is new or a setter changed it, and it is
			// the concrete MediaItem type.
			if (this._mediaItemChanged && _mediaItem is MediaItem)
			{
				((MediaItem) this._mediaItem).Serialize(mode);
			}
		}

		/// <summary>
		/// Throws on null. The item link changes only when the artist has an ID; otherwise the
		/// artist is only kept in the field, and the next GetArtist call replaces it whenever an
		/// item is loaded.
		/// </summary>
		public void SetArtist(IArtist artist)
		{
			if (artist == null)
			{
				throw new ArgumentNullException("artist", "The parameter 'artist' cannot be null.");
			}

			// The given artist is kept as the linked artist before the link ID is switched.
			this._artist = artist;

			if (artist.ID.HasValue)
			{
				this.GetOrCreateMediaItem().ArtistID = artist.ID.Value;
				this._mediaItemChanged = true;
			}
		}

		/// <summary>
		/// Renames whatever artist is currently linked. If that object is not the concrete Artist
		/// type, the field becomes null and nothing is renamed.
		/// </summary>
		private void SetArtist(string artist)
		{
			if (artist == null)
			{
				throw new ArgumentNullException("artist", "The parameter 'artist' cannot be null.");
			}

			this._artist = this.GetArtist() as Artist;

			if (_artist != null)
			{
				this._artist.Name = artist;

				if (_artist.ID != null)
				{
					this.GetOrCreateMediaItem().ArtistID = _artist.ID.Value;
					this._mediaItemChanged = true;
				}
			}
		}

		public IArtist GetArtist()
		{
            if (this.Manager != null && this.MediaItem != null)
            {

                // Each call with a Manager and a loaded item re-resolves the artist from the
                // item's ArtistID, first from the cache and then from the store, and replaces any
                // stored field value.
                _artist =
                    Array.Find(MediaCacheBase.ArtistsCache, (item) => item.ID == this.MediaItem.ArtistID) ??
                    iOS5.Artist.Deserialize(this.Manager, this.MediaItem.ArtistID);
            }

            // When nothing is resolved, a new empty Artist is returned but not stored, so each
            // such call gives a new object.
            return this._artist ?? new Artist(this.Manager);
		}

		public IGenre GetGenre()
		{
            if (this.Manager != null && this.MediaItem != null)
            {
                _genre =
                    Array.Find(MediaCacheBase.GenresCache, (item) => item.ID == this.MediaItem.GenreID) ??
                    iOS5.Genre.Deserialize(this.Manager, this.MediaItem.GenreID);
            }

            return this._genre ?? new Genre(this.Manager); 
		}

		/// <summary>
		/// Unlike the other setters, a null genre is ignored rather than rejected. A genre without
		/// an ID is ignored as well.
		/// </summary>
		public void SetGenre(IGenre genre)
		{
			if (genre == null)
			{
				return;
			}

			if (genre.ID != null)
			{
				this._genre = genre;

				if (_genre.ID != null)
				{
					this.GetOrCreateMediaItem().GenreID = genre.ID.Value;
					this._mediaItemChanged = true;
				}
			}
		}

		public IAlbum GetAlbum()
		{
            if (this.Manager != null && this.MediaItem != null)
            {
                _album =
                    Array.Find(MediaCacheBase.AlbumsCache, (item) => item.ID == this.MediaItem.AlbumID) ??
                    iOS5.Album.Deserialize(this.Manager, this.MediaItem.AlbumID);
            }

            return this._album ?? new Album(this.Manager);
		}

		/// <summary>
		/// Assigning Album first renames the currently linked album to this album's name. Only
		/// after that is the link moved to this album's ID, if it has one.
		/// </summary>
		public void SetAlbum(IAlbum album)
		{
			if (album == null)
			{
				throw new ArgumentNullException("album", "The parameter 'album' cannot be null.");
			}

			this.Album = album.Name;

            if (album.ID.HasValue)
			{
				this.GetOrCreateMediaItem().AlbumID = album.ID ?? 0;
				this._mediaItemChanged = true;
			}
		}

		private void SetAlbum(string album)
		{
			if (album == null)
			{
				throw new ArgumentNullException("album", "The parameter 'album' cannot be null.");
			}

			// Like the string form of SetArtist, this needs the concrete Album type, or nothing
			// changes.
			this._album = this.GetAlbum() as Album;

			if (_album != null)
			{
				this._album.Name = album;

				if (_album.ID != null)
				{
					this.GetOrCreateMediaItem().AlbumID = _album.ID.Value;
					this._mediaItemChanged = true;
				}
			}
		}

		public IAlbumArtist GetAlbumArtist()
		{
			if (this.Manager != null && this.MediaItem != null)
			{
			    // Same cache-then-store lookup as the other Get methods, keyed by the item's
			    // AlbumArtistID.
			    this._albumArtist = Array.Find(MediaCacheBase.AlbumArtistsCache, item => item.ID == this.MediaItem.AlbumArtistID) ?? iOS5.AlbumArtist.Deserialize(this.Manager, this.MediaItem.AlbumArtistID);
			}

			return this._albumArtist ?? new AlbumArtist(this.Manager);
		}

		public void SetAlbumArtist(IAlbumArtist albumArtist)
		{
			if (albumArtist == null)
			{
				throw new ArgumentNullException("albumArtist", "The parameter 'albumArtist' cannot be null.");
			}

			// Renames the current album artist before relinking to the given one's ID, which
			// mirrors SetAlbum.
			SetAlbumArtist(albumArtist.Name);

            if (albumArtist.ID.HasValue)
			{
				this.GetOrCreateMediaItem().AlbumArtistID = albumArtist.ID ?? 0;
				this._mediaItemChanged = true;
			}
		}

		private void SetAlbumArtist(string albumArtistName)
		{
			// Loads the album artist only when none is held. GetAlbumArtist returns an object even
			// when nothing is found, so the Name assignment below always has a target.
			if (_albumArtist == null)
			{
				_albumArtist = this.GetAlbumArtist();
			}

			_albumArtist.Name = albumArtistName;
		}

		private void SetStatistic(IStatistic statisticForThis)
		{
			if (statisticForThis == null)
			{
                throw new ArgumentNullException("statisticForThis", "The parameter 'statisticForThis' cannot be null.");
			}

			this._statistic = statisticForThis;
		}

		private IStatistic GetStatistic()
		{
			if (this.Manager != null && this.MediaItem != null)
			{
				// Statistics are keyed by this row's ID, not by a link on the item; a null ID is
				// looked up as 0.
				this._statistic = Array.Find(MediaCacheBase.StatisticCache, (stat) => stat.ID == (this.ID ?? 0)) ?? iOS5.Statistic.Deserialize(this.Manager, this.ID ?? 0);
			}

			return this._statistic ?? new Statistic(this.Manager, this);
		}

		public IComposer GetComposer()
		{
			if (this.Manager != null && this.MediaItem != null)
			{
				// Same cache-then-store pattern, keyed by the item's ComposerID.
				this._composer = Array.Find(MediaCacheBase.ComposersCache, (composer) => composer.ID == this.MediaItem.ComposerID) ?? iOS5.Composer.Deserialize(this.Manager, this.MediaItem.ComposerID);
			}

			return this._composer ?? new Composer(this.Manager);
		}

		public void SetComposer(IComposer composer)
		{
			if (composer == null)
			{
				throw new ArgumentNullException("composer", "The parameter 'composer' cannot be null.");
			}

			// The ID is linked first, so the ComposerName assignment below goes through
			// GetComposer, resolves the newly linked composer and sets its name.
			if (composer.ID != null)
			{
				this.GetOrCreateMediaItem().ComposerID = composer.ID.Value;
				this._mediaItemChanged = true;
			}

            this.ComposerName = composer.Name;
		}

		public void SetComposer(string composerName)
		{
			// Renames whichever composer GetComposer resolves; nothing is relinked.
			this.GetComposer().Name = composerName;
		}

		public void Destroy()
		{
			// This row is removed first, and the linked item only if one was loaded.
			this.Manager.Serializer.Destroy(this);

			if (_mediaItem != null)
			{
				this.MediaItem.Destroy();
			}
		}

		#endregion
		/// <summary>
		/// Runs after the serializer fills the fields. It refreshes the shared cache and then
		/// resolves the linked item by this row's ID, from the cache or the store.
		/// </summary>
		[PostDeserializationAttribute]
		protected internal void OnDeserialized()
		{
			this.InitOrUpdateMediaCache(false);

			this._mediaItem = Array.Find(MediaCacheBase.MediaItemsCache, (item) => item.ID == this.ID) ?? iOS5.MediaItem.Deserialize(this.Manager, this);
		}

		private IMediaItem GetOrCreateMediaItem()
		{
			// Checks the existing item, then the cache, then the store, and falls back to a new
			// empty item. Serialize expects such a new item to have ID 0, which it treats as
			// needing an insert.
			this._mediaItem = this._mediaItem ?? Array.Find(MediaCacheBase.MediaItemsCache, (item) => item.ID == this.ID) ?? iOS5.MediaItem.Deserialize(this.Manager, this) ?? new MediaItem(this.Manager);
			return _mediaItem;
		}

		public object Clone()
		{
			// MemberwiseClone is shallow, so the clone shares the linked item and the cached
			// related objects with the source.
			return this.MemberwiseClone();
		}

		public MediaData CreateNewFromClone()
		{
			MediaData clone = (MediaData) this.Clone();
			// Clearing ID makes the clone look unsaved to the identity column. The shared linked
			// item still keeps its own ID.
			clone.ID = null;

			return clone;
		}
	}
}
