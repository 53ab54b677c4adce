/*
 * Maps rows of device database tables to objects through an attribute-driven serializer: a
 * photo-to-album link table, media-library album, album artist, item artist, composer and
 * base-location rows, and the chat, chat-link and message tables. Each class names its table with
 * [Table] and its columns with [MappingField], and reads or writes rows through the IDataAccess it
 * was built with, using its Serializer or Store. Static Deserialize methods load rows, all of them
 * or filtered by key or by partial name. Instance methods write a row back or remove it.
 * ShortMessage also builds its own SQL search from filter criteria, and its Destroy removes a
 * chat's linked handle, attachment and message rows in one transaction.
 */
using System;
using System.Data;
using System.Linq;
using ID3Lib;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Evrefen.Serialization.Serializer;
namespace Evrefen.IDeviceLib.Data.iOS6 {
	/// <summary>
	/// Row of a link table with a two-column primary key (AlbumId plus PhotoId), so one photo can
	/// sit in many albums and one album can hold many photos.
	/// </summary>
	[Table(TableName = "Z_8ASSETS")]
	internal class PhotoAlbumJoin : DataBase, IPhotoAlbumJoin, IDestroy {
		internal PhotoAlbumJoin(IDataAccess dataAccess) : base(dataAccess) {
		}

		[MappingField(FieldName = "Z_8ALBUMS", IsPrimaryKey = true)]
		public uint AlbumId { get; internal set; }
		[MappingField(FieldName = "Z_14ASSETS", IsPrimaryKey = true)]
		public uint PhotoId { get; internal set; }
		[MappingField(FieldName = "Z_FOK_14ASSETS")]
		public uint? Photo_FOK { get; internal set; }

		public static PhotoAlbumJoin[] Deserialize(IDataAccess dataAccess) {
			if (dataAccess == null)
				throw new ArgumentNullException("dataAccess");
			return dataAccess.Serializer.DeserializeArray<PhotoAlbumJoin>();
		}

		/// <summary>
		/// Both filters are required, so this returns the single link for the exact photo and album
		/// pair.
		/// </summary>
		public static PhotoAlbumJoin Deserialize(IDataAccess dataAccess, uint photoId, uint albumId) {
			if (dataAccess == null)
				throw new ArgumentNullException("dataAccess");
			return dataAccess.Serializer.Deserialize<PhotoAlbumJoin>(
				new Filter("Z_14ASSETS", photoId),
				new Filter("Z_8ALBUMS", albumId));
		}

		/// <summary>
		/// Insert, Update and Destroy all go through the Manager given at construction, so an
		/// instance only writes to the store it was created for.
		/// </summary>
		public void Insert() {
			this.Manager.Serializer.Serialize(this, SerializationMode.Insert);
		}

		public void Update() {
			this.Manager.Serializer.Serialize(this, SerializationMode.Update);
		}

		public void Destroy() {
			this.Manager.Serializer.Destroy(this);
		}
	}

	/// <summary>
	/// Album row. ID is an identity column that the store fills in; the remaining fields are copied
	/// as-is between row and object.
	/// </summary>
	[Table(TableName = "album")]
	internal class Album : DataBase, ICloneable, IAlbum, ISerialize {
		string _name;

		internal Album(IDataAccess manager) : base(manager) { }

		/// <summary>
		/// Throws ArgumentNullException through SetArtist when id3Object is null.
		/// </summary>
		internal Album(IDataAccess manager, IID3 id3Object) : this(manager) {
			this.SetArtist(id3Object);
		}

		[MappingField(IsPrimaryKey = true, IsIdentity = true, FieldName = "album_pid")]
		public long? ID { get; private set; }
		[MappingField(FieldName = "album")]
		public string Name {
			get {
				return this._name;
			}
			// A null value is stored as an empty string, and every assignment also overwrites
			// SortName. A distinct sort name therefore has to be assigned after Name, or it is
			// lost.
			set {
				if (value == null)
					value = string.Empty;
				this._name = value;
				this.SortName = value;
			}
		}
		[MappingField(FieldName = "sort_album")]
		public string SortName { get; set; }
		[MappingField(FieldName = "album_artist_pid")]
		public long AlbumArtistID { get; set; }
		[MappingField(FieldName = "representative_item_pid")]
		public long RepresentativeItemId { get; set; }
		[MappingField(FieldName = "grouping_key")]
		public byte[] GroupingKey { get; set; }
		[MappingField(FieldName = "cloud_status")]
		public long CloudStatus { get; set; }
		[MappingField(FieldName = "artwork_cache_id")]
		public long ArtworkCacheId { get; set; }
		[MappingField(FieldName = "user_rating")]
		public Int32 UserRating { get; set; }
		[MappingField(FieldName = "all_compilations")]
		public Int32 AllCompilations { get; set; }
		[MappingField(FieldName = "feed_url")]
		public string FeedUrl { get; set; }
		[MappingField(FieldName = "season_number")]
		public Int32 SeasonNumber { get; set; }

		internal static Album[] Deserialize(IDataAccess manager) {
			return manager.Serializer.DeserializeArray<Album>();
		}

		internal static Album Deserialize(IDataAccess manager, long id) {
			return manager.Serializer.Deserialize<Album>(new Filter("album_pid", id));
		}

		/// <summary>
		/// PartOf filter: matches rows whose album column contains albumName, so several albums can
		/// come back.
		/// </summary>
		internal static Album[] Deserialize(IDataAccess manager, string albumName) {
			return manager.Serializer.DeserializeArray<Album>(new Filter("album", albumName, FilterType.PartOf));
		}

		public virtual void Serialize() {
			this.Manager.Serializer.Serialize(this);
		}

		/// <summary>
		/// Copies the tag's Album value, not its Artist, into Name, so SortName is overwritten as
		/// well. A missing album tag gives an empty name.
		/// </summary>
		internal void SetArtist(IID3 id3Object) {
			if (id3Object == null) {
				throw new ArgumentNullException("id3Object", "The parameter 'id3Object' cannot be null.");
			}
			this.Name = id3Object.Album ?? string.Empty;
		}

		/// <summary>
		/// MemberwiseClone makes a shallow copy: GroupingKey is the same byte array in both
		/// objects, so changing its contents in one changes the other.
		/// </summary>
		public object Clone() {
			return this.MemberwiseClone();
		}

		/// <summary>
		/// Clears the identity key on the copy, so it no longer carries the original row's
		/// album_pid. The other fields, including AlbumArtistID, stay the same.
		/// </summary>
		public Album CreateNewFromClone() {
			Album newAlbum = (Album)this.Clone();
			newAlbum.ID = null;
			return newAlbum;
		}
	}

	/// <summary>
	/// Album-artist row, built the same way as Album. Its ID setter is protected internal rather
	/// than private, so derived and same-assembly code can assign it.
	/// </summary>
	[Table(TableName = "album_artist")]
	internal class AlbumArtist : DataBase, ICloneable, IAlbumArtist, ISerialize {
		string _name;

		internal AlbumArtist(IDataAccess manager) : base(manager) { }

		internal AlbumArtist(IDataAccess manager, IID3 id3Object) : this(manager) {
			this.SetArtist(id3Object);
		}

		[MappingField(IsPrimaryKey = true, IsIdentity = true, FieldName = "album_artist_pid")]
		public long? ID { get; protected internal set; }
		[MappingField(FieldName = "album_artist")]
		public string Name {
			get {
				return this._name;
			}
			// Same rule as Album.Name: null becomes an empty string and SortName is overwritten.
			set {
				if (value == null)
					value = string.Empty;
				this._name = value;
				this.SortName = value;
			}
		}
		[MappingField(FieldName = "sort_album_artist")]
		public string SortName { get; set; }
		[MappingField(FieldName = "representative_item_pid")]
		public long RepresentativeItemId { get; set; }
		[MappingField(FieldName = "grouping_key")]
		public byte[] GroupingKey { get; set; }
		[MappingField(FieldName = "cloud_status")]
		public long CloudStatus { get; set; }
		[MappingField(FieldName = "artwork_cache_id")]
		public long ArtworkCacheId { get; set; }

		internal static AlbumArtist[] Deserialize(IDataAccess manager) {
			return manager.Serializer.DeserializeArray<AlbumArtist>();
		}

		internal static AlbumArtist Deserialize(IDataAccess manager, long id) {
			return manager.Serializer.Deserialize<AlbumArtist>(new Filter("album_artist_pid", id));
		}

		internal static AlbumArtist[] Deserialize(IDataAccess manager, string artistName) {
			return manager.Serializer.DeserializeArray<AlbumArtist>(new Filter("album_artist", artistName, FilterType.PartOf));
		}

		public virtual void Serialize() {
			this.Manager.Serializer.Serialize(this);
		}

		/// <summary>
		/// Public, unlike the album and item-artist versions. It checks for null before reading the
		/// tag's Artist value.
		/// </summary>
		public void SetArtist(IID3 id3Object) {
			if (id3Object == null) {
				throw new ArgumentNullException("id3Object", "The parameter 'id3Object' cannot be null.");
			}
			this.Name = id3Object.Artist ?? string.Empty;
		}

		public virtual object Clone() {
			return this.MemberwiseClone();
		}

		/// <summary>
		/// Virtual, so a subclass can adjust the copy. The base version only clears ID after the
		/// shallow Clone.
		/// </summary>
		public virtual AlbumArtist CreateNewFromClone() {
			AlbumArtist newArtist = (AlbumArtist)this.Clone();
			newArtist.ID = null;
			return newArtist;
		}
	}

	/// <summary>
	/// Row for the artist of a single item, with optional series names alongside the artist name.
	/// </summary>
	[Table(TableName = "item_artist")]
	internal class Artist : DataBase, IArtist, ISerialize {
		string _name;

		/// <summary>
		/// Setting Name here also initialises SortName to an empty string, so a new Artist never
		/// has a null name or sort name.
		/// </summary>
		internal Artist(IDataAccess manager) : base(manager) {
			this.Name = string.Empty;
		}

		internal Artist(IDataAccess manager, IID3 id3Object) : this(manager) {
			this.SetArtist(id3Object);
		}

		[MappingField(IsPrimaryKey = true, IsIdentity = true, FieldName = "item_artist_pid")]
		public long? ID { get; private set; }
		[MappingField(FieldName = "item_artist")]
		public string Name {
			get {
				return this._name;
			}
			set {
				if (value == null)
					value = string.Empty;
				this._name = value;
				this.SortName = value;
			}
		}
		[MappingField(FieldName = "sort_item_artist")]
		public string SortName { get; set; }
		[MappingField(FieldName = "series_name")]
		public string SeriesName { get; set; }
		[MappingField(FieldName = "sort_series_name")]
		public string SortSeriesName { get; set; }
		[MappingField(FieldName = "representative_item_pid")]
		public long RepresentativeItemId { get; set; }
		[MappingField(FieldName = "grouping_key")]
		public byte[] GroupingKey { get; set; }
		[MappingField(FieldName = "cloud_status")]
		public long CloudStatus { get; set; }

		internal static Artist[] Deserialize(IDataAccess manager) {
			return manager.Serializer.DeserializeArray<Artist>();
		}

		internal static Artist Deserialize(IDataAccess manager, long id) {
			return manager.Serializer.Deserialize<Artist>(new Filter("item_artist_pid", id));
		}

		internal static Artist[] Deserialize(IDataAccess manager, string name) {
			return manager.Serializer.DeserializeArray<Artist>(new Filter("item_artist", name, FilterType.PartOf));
		}

		public virtual void Serialize() {
			this.Manager.Serializer.Serialize(this);
		}

		/// <summary>
		/// No null check here. A null id3Object causes a NullReferenceException, not
		/// ArgumentNullException, including when called from the two-argument constructor.
		/// </summary>
		internal void SetArtist(IID3 id3Object) {
			this.Name = id3Object.Artist ?? string.Empty;
		}

		public virtual object Clone() {
			return this.MemberwiseClone();
		}

		/// <summary>
		/// Same shallow-copy pattern as Album.CreateNewFromClone, with the identity key cleared on
		/// the copy.
		/// </summary>
		public virtual Artist CreateNewArtistFromClone() {
			Artist newArtist = (Artist)this.Clone();
			newArtist.ID = null;
			return newArtist;
		}
	}

	/// <summary>
	/// Row holding a stored base path. Path is never returned as null.
	/// </summary>
	[Serializable]
	[Table(TableName = "base_location")]
	internal class BaseLocation : DataBase, ISerialize, IBaseLocation {
		string _path;

		internal BaseLocation(IDataAccess manager) : base(manager) { }

		[MappingField(FieldName = "base_location_id", IsPrimaryKey = true, IsIdentity = true)]
		public long? ID { get; private set; }
		[MappingField()]
		public string Path {
			// A null backing value reads as an empty string; the setter stores null unchanged.
			get { return this._path ?? string.Empty; }
			set { this._path = value; }
		}

		internal static BaseLocation[] Deserialize(IDataAccess manager) {
			return manager.Serializer.DeserializeArray<BaseLocation>();
		}

		internal static BaseLocation Deserialize(IDataAccess manager, long id) {
			return manager.Serializer.Deserialize<BaseLocation>(new Filter("base_location_id", id));
		}

		/// <summary>
		/// Substring match on the Path column, so a short fragment can return many locations.
		/// </summary>
		public static BaseLocation[] DeserializeByPartOfPath(IDataAccess manager, string partOfPath) {
			return manager.Serializer.DeserializeArray<BaseLocation>(new Filter("Path", partOfPath, FilterType.PartOf));
		}

		public virtual void Serialize() {
			this.Manager.Serializer.Serialize(this);
		}

	}

	/// <summary>
	/// Link row between a chat and a handle. The constructor is private, so code outside the class
	/// cannot create one with new; here they only come from Deserialize.
	/// </summary>
	[Serializable]
	[Table(TableName = "chat_handle_join")]
	internal class ChatHandleJoin : DataBase, IDestroy {
		private ChatHandleJoin(IDataAccess dataAccess) : base(dataAccess) { }

		[MappingField(FieldName = "chat_id", IsPrimaryKey = true)]
		internal uint ChatID { get; private set; }
		[MappingField(FieldName = "handle_id", IsPrimaryKey = true)]
		internal uint HandleID { get; private set; }

		/// <summary>
		/// Returns every handle link for one chat. ShortMessage.Destroy walks this set through
		/// HandleIDs.
		/// </summary>
		internal static ChatHandleJoin[] Deserialize(IDataAccess dataAccess, UInt32 chatID) {
			return dataAccess.Serializer.DeserializeArray<ChatHandleJoin>(new Filter("chat_id", chatID));
		}

		internal static ChatHandleJoin[] Deserialize(IDataAccess dataAccess) {
			return dataAccess.Serializer.DeserializeArray<ChatHandleJoin>();
		}

		public void Destroy() {
			this.Manager.Serializer.Destroy(this);
		}
	}

	/// <summary>
	/// Link row between a chat and a message, with the same composite-key pattern as
	/// ChatHandleJoin.
	/// </summary>
	[Serializable]
	[Table(TableName = "chat_message_join")]
	internal class ChatMessageJoin : DataBase, IDestroy {
		private ChatMessageJoin(IDataAccess dataAccess) : base(dataAccess) { }

		[MappingField(FieldName = "chat_id", IsPrimaryKey = true)]
		internal uint ChatID { get; private set; }
		[MappingField(FieldName = "message_id", IsPrimaryKey = true)]
		internal uint MessageID { get; private set; }

		internal static ChatMessageJoin[] Deserialize(IDataAccess dataAccess, UInt32 chatID) {
			return dataAccess.Serializer.DeserializeArray<ChatMessageJoin>(new Filter("chat_id", chatID));
		}

		internal static ChatMessageJoin[] Deserialize(IDataAccess dataAccess) {
			return dataAccess.Serializer.DeserializeArray<ChatMessageJoin>();
		}

		public void Destroy() {
			this.Manager.Serializer.Destroy(this);
		}
	}

	[Serializable]
	[Table(TableName = "composer")]
	internal class Composer : DataBase, ICloneable, IComposer, ISerialize {
		string _name;
		internal Composer(IDataAccess manager) : base(manager) { }

		[MappingField(IsPrimaryKey = true, IsIdentity = true, FieldName = "composer_pid")]
		public long? ID { get; private set; }
		[MappingField(FieldName = "composer")]
		public string Name {
			get {
				return this._name;
			}
			set {
				if (value == null)
					value = string.Empty;
				this._name = value;
				this.SortName = value;
			}
		}
		[MappingField(FieldName = "sort_composer")]
		public string SortName { get; set; }
		[MappingField(FieldName = "representative_item_pid")]
		public long RepresentativeItemId { get; set; }
		[MappingField(FieldName = "grouping_key")]
		public byte[] GroupingKey { get; set; }
		[MappingField(FieldName = "cloud_status")]
		public long CloudStatus { get; set; }

		internal static Composer[] Deserialize(IDataAccess manager) {
			return manager.Serializer.DeserializeArray<Composer>();
		}

		internal static Composer Deserialize(IDataAccess manager, long id) {
			return manager.Serializer.Deserialize<Composer>(new Filter("composer_pid", id));
		}

		internal static Composer[] Deserialize(IDataAccess manager, string name) {
			return manager.Serializer.DeserializeArray<Composer>(new Filter("composer", name, FilterType.PartOf));
		}

		public virtual void Serialize() {
			this.Manager.Serializer.Serialize(this);
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public Composer CreateNewFromClone() {
			Composer newInstance = (Composer)this.Clone();
			newInstance.ID = null;
			return newInstance;
		}
	}

	/// <summary>
	/// Chat row (table chat) with derived views of its address, service and stored property list.
	/// The handle and message link arrays are not loaded by the serializer; callers assign them
	/// before MessageCount or Destroy can see any links.
	/// </summary>
	[Serializable]
	[Table(TableName = "chat")]
	internal class ShortMessage : DataBase, IShortMessage, IDestroy {
		string _service;
		bool _is_iMessage;

		private ShortMessage(IDataAccess dataAccess) : base(dataAccess) { }

        [MappingField(FieldName = "rowid", IsIdentity = true, IsPrimaryKey = true)]
        public UInt32 ID { get; private set; }

        [MappingField()]
        public string GUID { get; private set; }

        [MappingField()]
        public MessageStyle Style { get; private set; }

        [MappingField()]
        public UInt32 State { get; private set; }

        [MappingField(FieldName = "account_id")]
		public string AccountID { get; private set; }
		[MappingField()]
		byte[] Properties { get; set; }
		/// <summary>
		/// Parses Properties again on every access. A null or unparsable blob is traced and gives
		/// null; it never throws to the caller.
		/// </summary>
		Evrefen.Common.PList.PlistRoot Config {
			get {
				try {
					return Evrefen.Common.PList.PlistRoot.Load(new System.IO.MemoryStream(this.Properties));
				}
				catch (Exception ex) {
					Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
				}
				return null;
			}
		}
		/// <summary>
		/// Returns the real value stored under the CKPlaceholderTimeSince1970Property key, matched
		/// case-insensitively, when the root is a dictionary. If the root is not a dictionary, the
		/// key is missing, or the value is not a real, the result is null. A failed conversion is
		/// traced and the search continues. Config is read more than once, and each read parses the
		/// blob again.
		/// </summary>
		public double? TimeSince1970 {
			get {
				if (this.Config == null || !(this.Config.Root is Evrefen.Common.PList.Container.PListDict))
					return null;
				foreach (var element in (Evrefen.Common.PList.Container.PListDict)this.Config.Root) {
					if (element.Key != null && element.Key.Equals("CKPlaceholderTimeSince1970Property", StringComparison.InvariantCultureIgnoreCase) && element.Value is Evrefen.Common.PList.Primitives.PListReal) {
						try {
							// Converts using the current thread's culture, not the invariant
							// culture.
							return ((Evrefen.Common.PList.Primitives.PListReal)element.Value).ToDouble(System.Threading.Thread.CurrentThread.CurrentCulture);
						}
						catch (Exception ex) {
							Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
						}
					}
				}
				return null;
			}
		}

		[MappingField(FieldName = "chat_identifier")]
		public string Address { get; private set; }
		public PhoneNumber AddressNormalized {
			get {
				return PhoneNumber.Normalize(this.Address);
			}
		}
		/// <summary>
		/// Any address containing '@' counts as an email address; no other format check is made.
		/// </summary>
		public bool IsEmailAddress {
			get {
				return ((this.Address != null) && this.Address.Contains("@"));
			}
		}
		/// <summary>
		/// True only for a non-null, non-email address that does not start with "chat" in any
		/// letter case. For example, "12345" gives true, while "Chat0001" and "a@b" give false.
		/// </summary>
		public bool IsPhoneNumber {
			get {
				return (!this.IsEmailAddress && ((this.Address != null) && !this.Address.StartsWith("chat", StringComparison.InvariantCultureIgnoreCase)));
			}
		}

		[MappingField(FieldName = "service_name")]
		public string Service {
			get {
				return this._service;
			}
			// Caches the iMessage flag when the value is set, so IsIMessage costs nothing. The
			// comparison ignores case and is false for null.
			private set {
				this._service = value;
				this._is_iMessage = string.Equals(value, "iMessage", StringComparison.InvariantCultureIgnoreCase);
			}
		}
		public bool IsIMessage {
			get {
				return this._is_iMessage;
			}
		}

		[MappingField(FieldName = "room_name")]
		public string ChatRoomName { get; private set; }
		[MappingField(FieldName = "account_login")]
		public string AccountLogin { get; private set; }
		[MappingField(FieldName = "is_archived")]
		public bool IsArchived { get; private set; }
		[MappingField(FieldName = "last_addressed_handle")]
		public string LastAddressedHandle { get; private set; }
		ChatHandleJoin[] _handleIDs;
		/// <summary>
		/// Counts the assigned message links. It is 0 until MessageIDs is set, because the getter
		/// falls back to an empty array.
		/// </summary>
		public int MessageCount {
			get {
				return this.MessageIDs.Length;
			}
		}
		/// <summary>
		/// Lazily replaces null with an empty array, so callers and Destroy can loop over it
		/// without a null check.
		/// </summary>
		public ChatHandleJoin[] HandleIDs {
			get {
				return _handleIDs ?? (_handleIDs = new ChatHandleJoin[] { });
			}
			set {
				_handleIDs = value;
			}
		}
		ChatMessageJoin[] _messageIDs;
		public ChatMessageJoin[] MessageIDs {
			get {
				return _messageIDs ?? (_messageIDs = new ChatMessageJoin[] { });
			}
			set {
				_messageIDs = value;
			}
		}

		/// <summary>
		/// Builds a SELECT over chat from the criteria's filters and runs it with those same
		/// filters as parameters. Throws ArgumentNullException only for dataAccess.
		/// </summary>
		public static ShortMessage[] DeserializeAll(IDataAccess dataAccess, ShortMessageSearchCriterias smsMessageSearchCriteria) {
			if (dataAccess == null)
				throw new ArgumentNullException("dataAccess");
			// Runs before any FilterWhereName is read, so the placeholders written into the SQL
			// are the names it settles on.
			Filter.MakeParamsUnique(smsMessageSearchCriteria.DeserializationFilter);
			System.Text.StringBuilder squery = new System.Text.StringBuilder();
			// DISTINCT is needed because the message join returns one row per matching message,
			// which would repeat the same chat.
			squery.Append("SELECT DISTINCT c.* FROM chat c ");
			System.Text.StringBuilder joinClause = new System.Text.StringBuilder();
			System.Text.StringBuilder whereClause = new System.Text.StringBuilder();
			// "WHERE 1=1 " gives every later condition a fixed head to follow with "AND ". It is
			// left out when there are no filters, so the query then returns every chat.
			if (smsMessageSearchCriteria.DeserializationFilter.Length > 0) {
				whereClause.Append("WHERE 1=1 ");
			}
			// WHERE
			foreach (Filter filter in smsMessageSearchCriteria.DeserializationFilter) {
				if (string.Equals(filter.FilterName, "service_name")) {
					CheckAndAddClause(whereClause);
					// Any FilterType other than EQUAL becomes a not-equal test.
					whereClause.AppendFormat((filter.FilterType == FilterType.EQUAL ? "c.service_name = @{0} " : "c.service_name <> @{0} "), filter.FilterWhereName);
				} else if (string.Equals(filter.FilterName, "text")) {
					// The message join is added at most once, however many text, subject,
					// date_read or date filters there are.
					if(!joinClause.Contains("INNER JOIN chat_message_join cmj ON cmj.chat_id = c.rowid INNER JOIN message m ON cmj.message_id = m.rowid ")) {
						joinClause.Append("INNER JOIN chat_message_join cmj ON cmj.chat_id = c.rowid INNER JOIN message m ON cmj.message_id = m.rowid ");
					}
					CheckAndAddClause(whereClause);
					whereClause.AppendFormat("m.text LIKE @{0} ", filter.FilterWhereName);
				} else if (string.Equals(filter.FilterName, "subject")) {
					if(!joinClause.Contains("INNER JOIN chat_message_join cmj ON cmj.chat_id = c.rowid INNER JOIN message m ON cmj.message_id = m.rowid ")) {
						joinClause.Append("INNER JOIN chat_message_join cmj ON cmj.chat_id = c.rowid INNER JOIN message m ON cmj.message_id = m.rowid ");
					}
					CheckAndAddClause(whereClause);
					whereClause.AppendFormat("m.subject LIKE @{0} ", filter.FilterWhereName);
				} else if (string.Equals(filter.FilterName, "address")) {
					CheckAndAddClause(whereClause);
					whereClause.AppendFormat("c.chat_identifier LIKE @{0} ", filter.FilterWhereName);
				} else if (string.Equals(filter.FilterName, "date_read")) {
					if(!joinClause.Contains("INNER JOIN chat_message_join cmj ON cmj.chat_id = c.rowid INNER JOIN message m ON cmj.message_id = m.rowid ")) {
						joinClause.Append("INNER JOIN chat_message_join cmj ON cmj.chat_id = c.rowid INNER JOIN message m ON cmj.message_id = m.rowid ");
					}
					CheckAndAddClause(whereClause);
					// For example, an EQUAL date_read filter with value 0 gives "m.date_read = @p
					// AND m.is_sent = 0". Convert.ToInt32 throws if FilterValue cannot be
					// converted.
					whereClause.AppendFormat((filter.FilterType == FilterType.EQUAL ? "m.date_read = @{0} " : "m.date_read <> @{0} "), filter.FilterWhereName);
					if (filter.FilterType == FilterType.EQUAL && Convert.ToInt32(filter.FilterValue) == 0) {
						whereClause.AppendFormat("AND m.is_sent = 0 ");
					}
				} else if (string.Equals(filter.FilterName, "date")) {
					if(!joinClause.Contains("INNER JOIN chat_message_join cmj ON cmj.chat_id = c.rowid INNER JOIN message m ON cmj.message_id = m.rowid ")) {
						joinClause.Append("INNER JOIN chat_message_join cmj ON cmj.chat_id = c.rowid INNER JOIN message m ON cmj.message_id = m.rowid ");
					}
					// Date filters are expected in pairs. The first opens "(m.date >= @name1" as
					// the lower bound. The next one appends its own "AND m.date < @name2)" without
					// calling CheckAndAddClause, which closes the parenthesis.
					if (!whereClause.Contains("(m.date >=")) {
						// cross date
						CheckAndAddClause(whereClause);
						whereClause.AppendFormat("(m.date >= @{0}1 ", filter.FilterWhereName);
					} else {
						whereClause.AppendFormat("AND m.date < @{0}2) ", filter.FilterWhereName);
					}
				}
			}
			// Joins must come before WHERE, so they are collected in their own builder and
			// appended first.
			squery.Append(joinClause);
			squery.Append(whereClause);

			DataSet dataSet = dataAccess.Store.ExecuteSQL(squery.ToString(), smsMessageSearchCriteria.DeserializationFilter);
			return dataAccess.Serializer.DeserializeArray<ShortMessage>(dataSet);
		}

		/// <summary>
		/// Adds "AND " only when the clause already has text that does not end in "AND ", so
		/// conditions are never run together and the keyword is never doubled.
		/// </summary>
		static void CheckAndAddClause(System.Text.StringBuilder whereClause) {
			if (whereClause.Length > 0 && !whereClause.ToString().EndsWith("AND "))
				whereClause.Append("AND ");
		}

		/// <summary>
		/// Removes the chat and its linked rows in one ExecuteInTransaction call. Linked rows go
		/// first and the chat row last. Only links already in HandleIDs and MessageIDs are visited;
		/// if they were never assigned, only the chat row is removed.
		/// </summary>
		public void Destroy() {
			this.Manager.ExecuteInTransaction(() => {
				foreach (ChatHandleJoin handleId in this.HandleIDs) {
					// Deletes the handle row the link points to, then the link row itself.
					this.Manager.Store.Delete("DELETE FROM handle WHERE rowid = @rowid", new[] { new Filter("rowid", handleId.HandleID) });
					handleId.Destroy();
				}
				foreach (ChatMessageJoin messageId in this.MessageIDs) {
					// Attachment rows are found through each message's attachment links and
					// deleted before the message row that refers to them.
					foreach (var attachmentMessageJoin in SMSMessageAttachmentJoin.Deserialize(this.Manager, messageId.MessageID)) {
						this.Manager.Store.Delete("DELETE FROM attachment WHERE rowid = @rowid", new[] { new Filter("rowid", attachmentMessageJoin.AttachmentID) });
					}
					this.Manager.Store.Delete("DELETE FROM message WHERE rowid = @rowid", new[] { new Filter("rowid", messageId.MessageID) });
					messageId.Destroy();
				}
				this.Manager.Serializer.Destroy(this);
			});
		}
	}
}
