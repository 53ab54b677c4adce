/*
 * Maps one row of the device's "item" table onto an object that can be loaded, edited, saved and
 * deleted through the serializer of an IDataAccess manager. Static Deserialize methods read the
 * device's major system version and pass one of two exclude tags, so version-specific columns are
 * read or written only for the matching version. Single-row and full loads first look in the
 * shared MediaDataCache inherited from MediaCacheBase. Related genre, album, artist, composer,
 * file and statistic objects are fetched lazily by their stored IDs and kept in private fields.
 * Set* methods copy a related entity's name and ID into the row's own columns.
 */
using System;
using System.Diagnostics;
using System.IO;
using ID3Lib;
using Evrefen.Common;
using Evrefen.Serialization;
using Evrefen.Serialization.Exceptions;
using Evrefen.Serialization.Helper;
using Evrefen.Util;

namespace Evrefen.IPhoneLib.Data.iOS4
{
	#region Internal
	/// <summary>
	/// Persisted media item. Each MappingField property is one column of the item table; the rest
	/// are wrappers or lazily loaded relations.
	/// </summary>
	[Serializable()]
	[Evrefen.Serialization.Attributes.Table(TableName = "item")]
	internal class MediaData : MediaCacheBase, ICloneable, IMediaData, ISerialize, IID3
	{
		#region Fields
		/// <summary>
		/// Cache for GetGenre; filled on first call and reused afterwards, even if GenreID changes
		/// later.
		/// </summary>
		private IGenre _genre = null;

		/// <summary>
		/// Lazy caches for the related objects below. Each is filled on first access from its
		/// stored ID column, and is otherwise null.
		/// </summary>
		private IComposer _composer = null;
		private IMediaFile _file = null;
		private IStatistic _statistic = null;
		private IAlbum _album = null;
		private IArtist _artist = null;
		/// <summary>
		/// Name given through the Genre setter; while non-empty it is returned by the Genre getter
		/// in place of a lookup.
		/// </summary>
		private string _genreName = null;

		#endregion

		#region Properties
		/// <summary>
		/// Null until the row has a pid; File and Statistic stay unloaded while it is null, and
		/// CreateNewFromClone resets it to null.
		/// </summary>
		[Evrefen.Serialization.Attributes.MappingField(IsPrimaryKey=true, FieldName="pid", IsIdentity=true)]
		public long? ID { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "revision_level")]
		public Int32 RevisionLevel { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "media_kind")]
		public MediaType MediaType { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "is_song")]
		public Boolean IsSong { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "is_audio_book")]
		public Boolean IsAudioBook { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "is_music_video")]
		public Boolean IsMusicVideo { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "is_movie")]
		public Boolean IsMovie { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "is_tv_show")]
		public Boolean IsTVShow { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "is_ringtone")]
		public Boolean IsRingtone { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "is_voice_memo")]
		public Boolean IsVoiceMemo { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "is_rental")]
		public Boolean IsRental { get; set; }

		/// <summary>
		/// ExcludeTag ties this column to the tag that Deserialize and Serialize pass to the
		/// serializer, so only one of the two version tags includes it.
		/// </summary>
		[Evrefen.Serialization.Attributes.MappingField(FieldName = "is_digital_booklet", ExcludeTag = "Firmware3")]
		public Boolean IsDigitalBooklet { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "is_podcast")]
		public Boolean IsPodCast { get; set; }

		/// <summary>
		/// Stored column value behind DateModified; the public property converts it with
		/// FromUnixDateTime and ToUnixDateTime.
		/// </summary>
		[Evrefen.Serialization.Attributes.MappingField(FieldName = "date_modified")]
		private Double DateModifiedInternal { get; set; }

		public DateTime DateModified
		{
			get
			{
				return DateModifiedInternal.FromUnixDateTime();
			}
			// Private setter; Serialize is what sets it, to the current UTC time.
			private set
			{
				DateModifiedInternal = value.ToUnixDateTime();
			}
		}
		[Evrefen.Serialization.Attributes.MappingField(FieldName = "year")]
		public Nullable<Int32> Year { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "is_user_disabled")]
		public Boolean IsUserDisabled { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "content_rating")]
		public Int32 ContentRating { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "content_rating_level")]
		public Int32 ContentRatingLevel { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "artwork_status")]
		public Int32 ArtworkStatus { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "artwork_cache_id")]
		public Int32 ArtworkCacheID { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "start_time_ms")]
		public Single StartTime_Milliseconds { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "stop_time_ms")]
		public Single StopTime_Milliseconds { get; set; }

		/// <summary>
		/// Raw stored duration in milliseconds; TotalTime_Milliseconds and TotalTime are views over
		/// it.
		/// </summary>
		[Evrefen.Serialization.Attributes.MappingField(FieldName = "total_time_ms")]
		private Single TotalTime_MS { get; set; }

		public TimeSpan? TotalTime_Milliseconds
		{
			get
			{
				// The float is truncated to whole milliseconds, so 185000.7 gives a TimeSpan of 3
				// minutes 5 seconds; the getter always returns a value.
				return (new TimeSpan(0, 0, 0, 0, (Int32)this.TotalTime_MS));
			}
			set
			{
				// A null TimeSpan stores 0; otherwise its TotalMilliseconds, narrowed to float.
				this.TotalTime_MS = (Single)(value != null ? Convert.ToSingle(value.Value.TotalMilliseconds) : 0);
			}
		}

		public DateTime TotalTime
		{
			get
			{
				// Builds a DateTime whose time of day is the duration, counting from the DateTime
				// minimum; 185000 ms times 10000 ticks per ms is 1850000000 ticks, or 00:03:05.
				return new DateTime(TimeSpan.TicksPerMillisecond * (Int32)(this.TotalTime_Milliseconds ?? TimeSpan.FromMilliseconds(1)).TotalMilliseconds);
			}
		}

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "disc_number")]
		public Int32 DiscNumber { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "disc_count")]
		public Int32 DiscCount { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "genius_id")]
		public Int32 GeniusID { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "genre_id")]
		public Int64 GenreID { get; set; }

		public String Genre
		{
			get
			{
				// A name set through the setter wins over the GenreID lookup.
				if (!String.IsNullOrEmpty(_genreName))
					return _genreName;

				// GetGenre substitutes a new Genre when no row matches GenreID, so the result is
				// that placeholder's Name rather than the empty string.
				IGenre genre = this.GetGenre();
				if (genre == null)
					return string.Empty;

				return genre.Name;
			}
			set
			{
				// The name is kept even when no genre row matches it or no Manager is set; GenreID
				// then keeps its old value.
				this._genreName = value;
				if (value != null && this.Manager != null)
				{
					// Looks up genres by name and takes the first match's ID as GenreID; the
					// cached _genre object is not replaced.
					IGenre[] genres = Evrefen.IPhoneLib.Data.iOS4.Genre.Deserialize(this.Manager, value);
					if (genres != null && genres.Length > 0)
						this.SetGenre(genres[0]);
				}
			}
		}

		public IGenre GetGenre()
		{
			// A null lookup result is replaced by a new Genre bound to the same Manager, so the
			// cached value is never null after this line.
			if (this._genre == null)
				this._genre = Evrefen.IPhoneLib.Data.iOS4.Genre.Deserialize(this.Manager, this.GenreID) ?? new Genre(this.Manager);

			return this._genre;
		}

		public void SetGenre(IGenre genre)
		{
			// A null genre or a genre without an ID leaves GenreID unchanged.
			if (genre != null && genre.ID != null)
				this.GenreID = genre.ID.Value;
		}

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "category_id")]
		public Int32 CategoryID { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "album_pid")]
		public Int64 AlbumID { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "artist_pid")]
		public Int64 ArtistID { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "artist")]
		public String Artist { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "title")]
		public String Title { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "album")]
		public String Album { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "album_artist")]
		public String AlbumArtistName { get; set; }

		/// <summary>
		/// Alias over AlbumArtistName, which holds the mapped column.
		/// </summary>
		public String AlbumArtist
		{
			get
			{
				return this.AlbumArtistName;
			}
			set
			{
				this.AlbumArtistName = value;
			}
		}

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "composer")]
		public String ComposerName { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "sort_title")]
		public String SortTitle { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "sort_artist")]
		public String SortArtist { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "sort_album")]
		public String SortAlbum { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "sort_album_artist")]
		public String SortAlbumArtist { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "sort_composer")]
		public String SortComposer { get; set; }

		/// <summary>
		/// Nullable byte, so a stored track number must fit 0 to 255.
		/// </summary>
		[Evrefen.Serialization.Attributes.MappingField(FieldName = "track_number")]
		public Byte? TrackNumber { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "track_count")]
		public Int32 TrackCount { get; set; }

		[Evrefen.Serialization.Attributes.MappingField]
		public String Comment { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="total_burn_time_ms")]
		public Int32? TotalBurnTime_Milliseconds { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="bpm")]
		public Int32 BeatsPerMinute { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="relative_volume")]
		public Int32 RelativeVolume { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="eq_preset")]
		public String EQ_Preset { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="radio_stream_status")]
		public String RadioStreamStatus { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="composer_pid")]
		public Int64 ComposerID { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="title_order")]
		public Int32 TitleOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="artist_order")]
		public Int32 ArtistOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="album_order")]
		public Int32 AlbumOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="genre_order")]
		public Int32 GenreOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="composer_order")]
		public Int32 ComposerOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="album_artist_order")]
		public Int32 AlbumArtistOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="album_by_artist_order")]
		public Int32? AlbumByArtistOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="series_name_order")]
		public Int32 SeriesNameOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName="grouping")]
		public String Grouping { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "description_long")]
		public String DescriptionLong { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "description")]
		public String Description { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "copyright")]
		public String Copyright { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "in_songs_collection")]
		public Int32 InSongsCollection { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "title_blank")]
		public Boolean TitleBlank { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "artist_blank")]
		public Boolean ArtistBlank { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "album_artist_blank")]
		public Boolean AlbumArtistBlank { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "album_blank")]
		public Boolean AlbumBlank { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "composer_blank")]
		public Boolean ComposerBlank { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "grouping_blank")]
		public Boolean GroupingBlank { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "is_audible_audio_book")]
		public Boolean IsAudibleAudioBook { get; set; }

		/// <summary>
		/// These section columns are excluded under the Firmware4 tag, while the order_section
		/// columns further down are excluded under Firmware3.
		/// </summary>
		[Evrefen.Serialization.Attributes.MappingField(FieldName = "sort_title_section", ExcludeTag = "Firmware4")]
		public Int32 SortTitleSection { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "sort_artist_section", ExcludeTag = "Firmware4")]
		public Int32 SortArtistSection { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "sort_album_section", ExcludeTag = "Firmware4")]
		public Int32 SortAlbumSection { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "sort_album_artist_section", ExcludeTag = "Firmware4")]
		public Int32 SortAlbumArtistSection { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "sort_composer_section", ExcludeTag = "Firmware4")]
		public Int32 SortComposerSection { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "genre_section", ExcludeTag = "Firmware4")]
		public Int32 GenreSection { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "title_section_order", ExcludeTag = "Firmware4")]
		public Byte[] TitleSectionOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "artist_section_order", ExcludeTag = "Firmware4")]
		public Byte[] ArtistSectionOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "album_section_order", ExcludeTag = "Firmware4")]
		public Byte[] AlbumSectionOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "album_artist_section_order", ExcludeTag = "Firmware4")]
		public Byte[] AlbumArtistSectionOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "composer_section_order", ExcludeTag = "Firmware4")]
		public Byte[] ComposerSectionOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "genre_section_order", ExcludeTag = "Firmware4")]
		public Byte[] GenreSectionOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "series_name_section_order", ExcludeTag = "Firmware4")]
		public Byte[] SeriesNameSectionOrder { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "date_backed_up")]
		public Boolean DateBackedUp { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "is_compilation")]
		public Boolean IsCompilation { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "remember_bookmark")]
		public Boolean RememberBookmark { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "exclude_from_shuffle")]
		public Boolean ExcludeFromShuffle { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "part_of_gapless_album")]
		public Boolean PartOfGaplessAlbum { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "title_order_section", ExcludeTag = "Firmware3")]
		public Int32 TitleOrderSection { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "artist_order_section", ExcludeTag = "Firmware3")]
		public Int32 ArtistOrderSection { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "album_order_section", ExcludeTag = "Firmware3")]
		public Int32 AlbumOrderSection { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "album_artist_order_section", ExcludeTag = "Firmware3")]
		public Int32 AlbumArtistOrderSection { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "composer_order_section", ExcludeTag = "Firmware3")]
		public Int32 ComposerOrderSection { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "genre_order_section", ExcludeTag = "Firmware3")]
		public Int32 GenreOrderSection { get; set; }

		[Evrefen.Serialization.Attributes.MappingField(FieldName = "series_name_order_section", ExcludeTag = "Firmware3")]
		public Int32 SeriesNameOrderSection { get; set; }

		/// <summary>
		/// Loaded through the device manager's MediaLocationDataAccess, keyed by this item's pid.
		/// </summary>
		public IMediaFile File
		{
			get
			{
				if (this._file == null)
				{
					if (this.ID != null)
						this._file = MediaFile.Deserialize(
							this.DeviceManager.MediaLocationDataAccess,
							this.ID.Value);
				}

				return this._file;
			}

			set
			{
				// Values that are not MediaFile become null through the as-cast, so the next get
				// reloads by ID.
				this._file = value as MediaFile;
			}
		}

		/// <summary>
		/// Loaded through MediaDynDataAccess by pid; there is no setter, so the first successful
		/// load stays cached.
		/// </summary>
		public IStatistic Statistic
		{
			get
			{
				if(this._statistic == null)
				{
					if(this.ID != null)
						this._statistic = Evrefen.IPhoneLib.Data.iOS4.Statistic.Deserialize(
							this.DeviceManager.MediaDynDataAccess,
							this.ID.Value);
				}

				return this._statistic;
			}
		}

		public IComposer Composer
		{
			// A null lookup result is not cached, so later reads query again until a composer is
			// found.
			get { return this._composer ?? (this._composer = Evrefen.IPhoneLib.Data.iOS4.Composer.Deserialize(this.Manager, this.ComposerID)); }
		}
		#endregion

		#region Methods
		public IAlbum GetAlbum()
		{
			// Same lazy pattern as Composer: cached when found, queried again while the lookup
			// returns null.
			return this._album ?? (this._album = Evrefen.IPhoneLib.Data.iOS4.Album.Deserialize(this.Manager, this.AlbumID));
		}

		public IArtist GetArtist()
		{
			return this._artist ?? (this._artist = Evrefen.IPhoneLib.Data.iOS4.Artist.Deserialize(this.Manager, this.ArtistID));
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Every constructor chains here, so SortAlbumArtistSection starts at -1 rather than 0.
		/// </summary>
		public MediaData(IDataAccess manager) : base(manager)
		{
			this.SortAlbumArtistSection = -1;
		}

		/// <summary>
		/// Set* methods throw ArgumentNullException, so every overload taking entities rejects null
		/// arguments.
		/// </summary>
		public MediaData(IDataAccess manager, Artist artist, Album album)
			: this(manager)
		{
			this.SetArtist(artist);
			this.SetAlbum(album);
		}

		/// <summary>
		/// Runs after the artist and album have been copied in by the chained constructor.
		/// </summary>
		public MediaData(IDataAccess manager, Artist artist, Album album, Composer composer)
			: this(manager, artist, album)
		{
			this.SetComposer(composer);
		}

		public MediaData(IDataAccess manager, Artist artist, Album album, AlbumArtist albumArtist)
			: this(manager, artist, album)
		{
			this.SetAlbumArtist(albumArtist);
		}

		/// <summary>
		/// Chain order: base, artist, album, album artist, then composer.
		/// </summary>
		public MediaData(IDataAccess manager, Artist artist, Album album, AlbumArtist albumArtist, Composer composer)
			: this(manager, artist, album, albumArtist)
		{
			this.SetComposer(composer);
		}
		#endregion

		#region Functions
		/// <summary>
		/// Returns the item with the given pid, or null when none is found, when a DBException is
		/// raised or when the major version is neither below 4 nor 4; other exceptions propagate.
		/// </summary>
		internal static MediaData Deserialize(IDataAccess manager, Int64 id)
		{
			try
			{
				var deviceManager = IPhoneLib.DeviceManager.GetInstance();
				// Majors below 4 use the firmware 3 tag and major 4 uses the firmware 4 tag; any
				// other major falls through to return null.
				if (deviceManager.SystemVersion.ProductVersion.Major < 4)
				{
					// The shared cache is searched first; the serializer is queried by pid only on
					// a miss.
					MediaData data = (MediaData)Array.Find(MediaDataCache,
						mediaData => mediaData.ID == id && mediaData.ID != null);
					if (data == null)
						data = manager.Serializer.Deserialize<MediaData>(
							MediaData.FIRMWARE_3_EXCLUDE_TAG,
							new Filter("pid", id));

					return data;
				}
				else if (deviceManager.SystemVersion.ProductVersion.Major == 4)
				{
					MediaData data = (MediaData)Array.Find(MediaDataCache,
						mediaData => mediaData.ID == id && mediaData.ID != null);
					if (data == null)
						data = manager.Serializer.Deserialize<MediaData>(
							MediaData.FIRMWARE_4_EXCLUDE_TAG,
							new Filter("pid", id));

					return data;
				}
			}
			catch (DBException ex)
			{
				// DBException is only traced at Verbose level, and the method then returns null.
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, ex);
			}

			return null;
		}

		/// <summary>
		/// Loads all items, preferring the shared cache whenever it holds anything at all.
		/// </summary>
		internal static MediaData[] Deserialize(IDataAccess manager)
		{
			if (manager == null)
				throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");

			try
			{
				var deviceManager = IPhoneLib.DeviceManager.GetInstance();
				// A non-empty cache is returned as is, cast to MediaData[]; only an empty cache
				// triggers a full query with no filters.
				if (deviceManager.SystemVersion.ProductVersion.Major < 4)
					return (MediaCacheBase.MediaDataCache.Length > 0 ? (MediaData[])MediaCacheBase.MediaDataCache :
						manager.Serializer.DeserializeArray<MediaData>(MediaData.FIRMWARE_3_EXCLUDE_TAG,
						new Filter[] { }));

				else if (deviceManager.SystemVersion.ProductVersion.Major == 4)
					return (MediaCacheBase.MediaDataCache.Length > 0 ? (MediaData[])MediaCacheBase.MediaDataCache :
						manager.Serializer.DeserializeArray<MediaData>(MediaData.FIRMWARE_4_EXCLUDE_TAG,
						new Filter[] { }));
			}
			catch (Exception ex)
			{
				// Unlike the single-item overload, any exception is caught here and turned into a
				// null result.
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, ex);
			}
			return null;
		}

		/// <summary>
		/// Filtered load; without usable criteria it behaves exactly like the full load.
		/// </summary>
		internal static MediaData[] Deserialize(IDataAccess manager, ISearchCriterias searchCriteria)
		{
			if (manager == null)
				throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");

			// A null criteria object or an empty filter list means "everything" and so goes
			// through the cache path.
			if (searchCriteria == null || searchCriteria.DeserializationFilter.Length == 0)
				return MediaData.Deserialize(manager);

			try
			{
				var deviceManager = IPhoneLib.DeviceManager.GetInstance();
				// Filtered queries always hit the serializer and never consult the cache.
				if (deviceManager.SystemVersion.ProductVersion.Major < 4)
					return manager.Serializer.DeserializeArray<MediaData>(
						MediaData.FIRMWARE_3_EXCLUDE_TAG,
						searchCriteria.DeserializationFilter);

				else if (deviceManager.SystemVersion.ProductVersion.Major == 4)
					return manager.Serializer.DeserializeArray<MediaData>(
						MediaData.FIRMWARE_4_EXCLUDE_TAG,
						searchCriteria.DeserializationFilter);
			}
			catch (Exception ex)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, ex);
			}
			return null;
		}

		/// <summary>
		/// The four DeserializeFirst helpers differ only in the boolean column they filter on.
		/// </summary>
		internal static MediaData DeserializeFirstRingtone(IDataAccess manager)
		{
			return MediaData.DeserializeFirst(manager, new Filter("Is_Ringtone", true));
		}

		internal static MediaData DeserializeFirstSong(IDataAccess manager)
		{
			return MediaData.DeserializeFirst(manager, new Filter("Is_Song", true));
		}

		internal static MediaData DeserializeFirstPodCast(IDataAccess manager)
		{
			return MediaData.DeserializeFirst(manager, new Filter("Is_PodCast", true));
		}

		internal static MediaData DeserializeFirstVoiceMemo(IDataAccess manager)
		{
			return MediaData.DeserializeFirst(manager, new Filter("Is_Voice_Memo", true));
		}

		/// <summary>
		/// Loads every row matching the filter and keeps only the first, so the result depends on
		/// the order the serializer returns rows in.
		/// </summary>
		private static MediaData DeserializeFirst(IDataAccess manager, Filter filter)
		{
			if (manager == null)
				throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");

			// Stays null if the version matches neither branch or a DBException occurs, which
			// gives a null result.
			MediaData[] mediaDatas = null;
			try
			{
				var deviceManager = IPhoneLib.DeviceManager.GetInstance();
				if (deviceManager.SystemVersion.ProductVersion.Major < 4)
					mediaDatas = manager.Serializer.DeserializeArray<MediaData>(
						MediaData.FIRMWARE_3_EXCLUDE_TAG,
						filter);

				// A separate if rather than else if, but the two conditions on Major cannot both
				// hold.
				if(deviceManager.SystemVersion.ProductVersion.Major == 4)
					mediaDatas = manager.Serializer.DeserializeArray<MediaData>(
						MediaData.FIRMWARE_4_EXCLUDE_TAG,
						filter);
			}
			catch (DBException ex)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, ex);
			}

			// An empty result array yields null, just like a failed query.
			return (mediaDatas != null && mediaDatas.Length > 0 ? mediaDatas[0] : null);
		}

		/// <summary>
		/// Writes the row with the tag chosen for the current major version.
		/// </summary>
		public override void Serialize()
		{
			// Stamped before the write, so the timestamp has already changed even when the write
			// fails with a logged DBException.
			this.DateModified = DateTime.UtcNow;
			try
			{
				var deviceManager = IPhoneLib.DeviceManager.GetInstance();
				if (deviceManager.SystemVersion.ProductVersion.Major < 4)
					this.Manager.Serializer.Serialize<MediaData>(this, MediaData.FIRMWARE_3_EXCLUDE_TAG);

				if (deviceManager.SystemVersion.ProductVersion.Major == 4)
					this.Manager.Serializer.Serialize<MediaData>(this, MediaData.FIRMWARE_4_EXCLUDE_TAG);
			}
			catch (DBException ex)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, ex);
			}
		}

		/// <summary>
		/// Copies the artist's name and ID; a null ID is stored as 0.
		/// </summary>
		public void SetArtist(IArtist artist)
		{
			if (artist == null)
				throw new ArgumentNullException("artist", "The parameter 'artist' cannot be null.");

			this.Artist		= artist.Name;
			this.ArtistID	= artist.ID ?? 0;
		}

		/// <summary>
		/// Same as SetArtist for the album columns; it does not clear the cached _album.
		/// </summary>
		public void SetAlbum(IAlbum album)
		{
			if (album == null)
				throw new ArgumentNullException("album", "The parameter 'album' cannot be null.");

			this.Album = album.Name;
			this.AlbumID = album.ID ?? 0;
		}

		/// <summary>
		/// Only the name is copied; this row has no album artist ID column.
		/// </summary>
		public void SetAlbumArtist(IAlbumArtist albumArtist)
		{
			if (albumArtist == null)
				throw new ArgumentNullException("albumArtist", "The parameter 'albumArtist' cannot be null.");

			this.AlbumArtistName = albumArtist.Name;
		}

		/// <summary>
		/// A composer without an ID stores 0 in ComposerID.
		/// </summary>
		public void SetComposer(IComposer composer)
		{
			if (composer == null)
				throw new ArgumentNullException("composer", "The parameter 'composer' cannot be null.");

			this.ComposerID		= composer.ID ?? 0;
			this.ComposerName	= composer.Name;
		}

		/// <summary>
		/// Removes the row through the manager's serializer; cached related objects are left as
		/// they are.
		/// </summary>
		public void Destroy()
		{
			this.Manager.Serializer.Destroy<MediaData>(this);
		}

		/// <summary>
		/// Performs mapping/deserialization logic.
		/// </summary>
		[Evrefen.Serialization.Attributes.PostDeserialization()]
		private void PostDeserialization()
		{
			// Runs for each instance the serializer loads, passing false to the cache initialiser.
			this.InitOrUpdateMediaCache(false);
		}
		#endregion

		public object Clone()
		{
			// Shallow copy: the cached related objects and the section-order byte arrays are
			// shared with the source, not duplicated.
			return this.MemberwiseClone();
		}

		public MediaData CreateNewFromClone()
		{
			var clone = (MediaData)this.Clone();
			// Clearing the pid detaches the copy from the source row's primary key, but the _file
			// and _statistic objects already cached from the source are carried over.
			clone.ID = null;

			return clone;
		}

	}
	#endregion
}
