/*
 * Maps rows of an iOS 7 media library (the album_artist and item_artist tables) and of calendar
 * tables (Calendar, alarm, calendaritem, Recurrence, location) onto objects. The Table and
 * MappingField attributes tell the serializer on IDataAccess which column feeds which property,
 * and each static Deserialize method only builds a Filter array and hands it to that serializer.
 * The calendar types derive from CalendarCacheBase. Their PostDeserialization hooks call
 * InitOrUpdateCache first and then resolve related objects from the shared caches. Dates are
 * stored as doubles and converted through FromUnixDateTime and ToUnixDateTime using an offset base
 * date.
 */
using ID3Lib;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Evrefen.IDeviceLib.Data.iOS7
{
    /// <summary>
    /// Album-level artist row. CreateNewFromClone clears ID so that the copy carries no primary key
    /// value, while every other column value is kept.
    /// </summary>
    [Table(TableName = "album_artist")]
    internal class AlbumArtist : DataBase, ICloneable, IAlbumArtist, ISerialize
    {
        [MappingField(IsIdentity = true, IsPrimaryKey = true, FieldName = "album_artist_pid")]
        public long? ID { get; protected internal set; }

        string _name;
        [MappingField(FieldName = "album_artist")]
        public string Name
        {
            get { return _name; }
            // A null value is turned into an empty string, and every assignment also overwrites
            // SortName with the same text. To keep a distinct sort name, set SortName after Name:
            // setting Name = "The Band" leaves SortName = "The Band" until it is assigned again.
            set
            {
                if (value == null) value = string.Empty;
                _name = value;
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

        internal AlbumArtist(IDataAccess manager) : base(manager) { }
        /// <summary>
        /// Fills Name from the tag's Artist. A null id3Object makes SetArtist throw
        /// ArgumentNullException.
        /// </summary>
        internal AlbumArtist(IDataAccess manager, IID3 id3Object) : this(manager) { SetArtist(id3Object); }

        internal static AlbumArtist[] Deserialize(IDataAccess manager)
        {
            // An empty filter array applies no condition, so this reads all rows of the table.
            return manager.Serializer.DeserializeArray<AlbumArtist>(new Filter[] { });
        }

        internal static AlbumArtist Deserialize(IDataAccess manager, long id)
        {
            // Looks up a single row by its primary key column.
            return manager.Serializer.Deserialize<AlbumArtist>(new Filter[] { new Filter("album_artist_pid", id) });
        }

        /// <summary>
        /// The match uses FilterType.PartOf, so several artists can be returned for one name.
        /// </summary>
        internal static AlbumArtist[] Deserialize(IDataAccess manager, string artistName)
        {
            // The match uses FilterType.PartOf, so several artists can be returned for one name.
            return manager.Serializer.DeserializeArray<AlbumArtist>(new Filter[] { new Filter("album_artist", artistName, FilterType.PartOf) });
        }

        /// <summary>
        /// Writes this instance back through the manager's serializer, with the row chosen by the
        /// mapping attributes above.
        /// </summary>
        public virtual void Serialize() { Manager.Serializer.Serialize<AlbumArtist>(this); }

        public void SetArtist(IID3 id3Object)
        {
            if (id3Object == null) throw new ArgumentNullException("id3Object", "The parameter 'id3Object' cannot be null.");
            // A tag with no artist yields an empty Name, and therefore an empty SortName as well.
            this.Name = id3Object.Artist ?? string.Empty;
        }

        public virtual object Clone()
        {
            // MemberwiseClone is shallow, so the clone shares the same GroupingKey array instance
            // with the original.
            return this.MemberwiseClone();
        }

        public virtual AlbumArtist CreateNewFromClone()
        {
            var albumArtist = ((AlbumArtist)this.Clone());
            albumArtist.ID = null;
            return albumArtist;
        }
    }

    /// <summary>
    /// Per-item artist row with the same Name/SortName coupling as AlbumArtist, plus series fields.
    /// </summary>
    [Table(TableName = "item_artist")]
    internal class Artist : DataBase, IArtist, ISerialize
    {
        [MappingField(IsIdentity = true, IsPrimaryKey = true, FieldName = "item_artist_pid")]
        public long? ID { get; private set; }

        string _name;
        [MappingField(FieldName = "item_artist")]
        public string Name
        {
            get { return _name; }
            // Null becomes empty, and SortName is overwritten on each set, exactly as in
            // AlbumArtist.Name.
            set { if (value == null) value = string.Empty; _name = value; this.SortName = value; }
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

        internal Artist(IDataAccess manager)
            : base(manager)
        {
            // Assigning through the property rather than the field makes SortName start as an
            // empty string instead of null.
            this.Name = string.Empty;
        }

        internal Artist(IDataAccess manager, IID3 id3Object) : this(manager) { SetArtist(id3Object); }

        internal static Artist[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<Artist>(new Filter[] { });
        }

        internal static Artist Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<Artist>(new Filter[] { new Filter("item_artist_pid", id) });
        }

        internal static Artist[] Deserialize(IDataAccess manager, string name)
        {
            // PartOf matching can return several rows for one name, or none.
            return manager.Serializer.DeserializeArray<Artist>(new[] { new Filter("item_artist", name, FilterType.PartOf) });
        }

        public virtual void Serialize() { this.Manager.Serializer.Serialize<Artist>(this); }

        /// <summary>
        /// id3Object must not be null, because its Artist property is read with no guard.
        /// </summary>
        internal void SetArtist(IID3 id3Object) { this.Name = id3Object.Artist ?? string.Empty; }

        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Shallow copy with ID cleared. GroupingKey stays shared with the source instance.
        /// </summary>
        public virtual Artist CreateNewArtistFromClone()
        {
            var newItem = ((Artist)this.Clone());
            newItem.ID = null;
            return newItem;
        }
    }

    /// <summary>
    /// A calendar row. PostDeserialization also parses its External_rep blob and gathers the
    /// calendar items that belong to it.
    /// </summary>
    [Serializable]
    [Table(TableName = "Calendar")]
    internal class Calendar : CalendarCacheBase, ICalendar
    {
        [MappingField(FieldName = "rowid", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "store_id")]
        public uint StoreId { get; set; }

        string _title;
        [MappingField]
        public string Title { get { return _title == "DEFAULT_TASK_CALENDAR_NAME" ? "Default Task Calendar" : _title; } set { _title = value; } }

        [MappingField(FieldName = "flags")]
        public uint Number { get; set; }

        [MappingField]
        public string Color { get; set; }

        /// <summary>
        /// Maps the nullable column. IsColorDisplayed below reports a null value as false.
        /// </summary>
        [MappingField(FieldName = "color_is_display")]
        private bool? IsColorDisplayedInternal { get; set; }

        public bool IsColorDisplayed { get { return IsColorDisplayedInternal.GetValueOrDefault(); } set { IsColorDisplayedInternal = value; } }

        [MappingField]
        public string Type { get; set; }

        [MappingField(FieldName = "External_id")]
        public string ExternalId { get; set; }

        [MappingField(FieldName = "External_id_tag")]
        public string ExternalIdTag { get; set; }

        /// <summary>
        /// Raw plist bytes from the column. PostDeserialization parses them into
        /// ExternalRepository, which has no MappingField of its own.
        /// </summary>
        [MappingField(FieldName = "External_rep")]
        private byte[] ExternalRepositoryInternal { get; set; }

        public Evrefen.Common.PList.PlistRoot ExternalRepository { get; private set; }

        [MappingField]
        public string UUId { get; set; }

        /// <summary>
        /// Assigned only in PostDeserialization. It stays null if that step throws before the
        /// assignment.
        /// </summary>
        public ICalendarItem[] Items { get; private set; }

        internal Calendar(IDataAccess dataAccess) : base(dataAccess) { }

        internal static Calendar[] Deserialize(IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<Calendar>(new Filter[] { });
        }

        public override string ToString()
        {
            return "Id:{0};StoreId{1};Number:{2};Title:{3};Color:{4};Type:{5};ColorDisplayed:{6}".FormatPlaceHolders(Id, StoreId, Number, Title, Color, Type, IsColorDisplayed);
        }

        /// <summary>
        /// The steps run in a set order: the cache is initialised, then the plist is parsed, then
        /// the items are gathered. Each later step sits in its own try, so a broken plist does not
        /// stop the items from loading. Exceptions are traced at Info level and swallowed, so
        /// callers see a null ExternalRepository or a null Items rather than an error.
        /// </summary>
        [PostDeserialization]
        void PostDeserialization()
        {
            base.InitOrUpdateCache(false);
            try
            {
                // A null or zero-length blob leaves ExternalRepository null, and no parse is
                // attempted.
                if (ExternalRepositoryInternal != null && ExternalRepositoryInternal.Length > 0)
                {
                    using (var stream = new MemoryStream(ExternalRepositoryInternal))
                    {
                        ExternalRepository = Evrefen.Common.PList.PlistRoot.Load(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, ex);
            }
            try
            {
                ICalendarItem[] myItems;
                // Items is an empty array when the row has no Id or when the manager's Analyzer is
                // null.
                if (Id != null && this.Manager.Analyzer != null)
                {
                    // Cached CalendarItems whose CalendarId equals this Id are preferred. Only
                    // when none match is the table queried by calendar_id, and a null result
                    // becomes an empty array. For example, with Id 3 and two cached items for
                    // calendar 3, those two are used and no query runs.
                    var myItemsEnumerable = CalendarItems.Where(i => i.CalendarId == Id.GetValueOrDefault() && Id != null);
                    myItems = myItemsEnumerable.Any() ? myItemsEnumerable.ToArray() : CalendarItem.DeserializeByCalendarId(this.Manager, Id.Value) ?? new ICalendarItem[] { };
                }
                else
                {
                    myItems = new ICalendarItem[] { };
                }
                // Copies into a fresh array, so Items does not share its array instance with the
                // cache query result.
                this.Items = new ICalendarItem[myItems.Length];
                myItems.CopyTo(this.Items, 0);
            }
            catch (Exception ex)
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, ex);
            }
        }
    }

    /// <summary>
    /// Alarm row. Both time values are stored as doubles and exposed as nullable .NET types.
    /// </summary>
    [Serializable]
    [Table(TableName = "alarm")]
    internal class CalendarAlarm : CalendarCacheBase, ICalendarAlarm
    {
        [MappingField(FieldName = "rowid", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "trigger_date")]
        private double? TriggerDateInternal { get; set; }

        public System.DateTime? TriggerDate
        {
            // Unlike CalendarItem's dates, this converts with local: true and always keeps the
            // time part.
            get { return TriggerDateInternal == null ? null : (System.DateTime?)TriggerDateInternal.Value.FromUnixDateTime(offset: CalendarOffset, local: true, considerTime: true); }
            private set { TriggerDateInternal = value == null ? null : (double?)value.Value.ToUnixDateTime(offset: CalendarOffset, local: true, considerTime: true); }
        }

        [MappingField(FieldName = "trigger_interval")]
        private double? TriggerIntervalInternal { get; set; }

        public TimeSpan? TriggerInterval
        {
            // The interval is stored in seconds. For example, -900 becomes
            // TimeSpan.FromSeconds(-900), which is minus 15 minutes. Null stays null.
            get { return TriggerIntervalInternal == null ? null : (TimeSpan?)TimeSpan.FromSeconds(TriggerIntervalInternal.Value); }
            private set { TriggerIntervalInternal = value == null ? null : (double?)value.Value.TotalSeconds; }
        }

        [MappingField(FieldName = "owner_id")]
        public int OwnerId { get; set; }

        internal CalendarAlarm(IDataAccess dataAccess) : base(dataAccess) { }

        internal static CalendarAlarm[] Deserialize(IDataAccess dataAccess)
        {
            // Two filters are combined: disabled equal to 0, and owner_id compared with
            // FilterType.Equal against a null int? value.
            return dataAccess.Serializer.DeserializeArray<CalendarAlarm>(new[]
            {
                new Filter("disabled", 0),
                new Filter("owner_id", typeof (int?), null, FilterType.Equal)
            });
        }

        internal static CalendarAlarm Deserialize(IDataAccess dataAccess, uint id)
        {
            return dataAccess.Serializer.Deserialize<CalendarAlarm>(new[] { new Filter("rowid", id) });
        }
    }

    /// <summary>
    /// Calendar event or task row. Related organizer, location, alarm, recurrence and attendees are
    /// resolved from the caches in PostDeserialization, not from mapped columns.
    /// </summary>
    [Serializable]
    [Table(TableName = "calendaritem")]
    internal class CalendarItem : CalendarCacheBase, ICalendarItem
    {
        ICalendarParticipant _organizer;
        ICalendarLocation _location;
        ICalendarAlarm _alarm;
        ICalendarItemRepetition _repetition;
        ICalendarParticipant[] _participants;

        [MappingField(FieldName = "rowid", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "uuid")]
        public string UUId { get; set; }

        [MappingField]
        public string Summary { get; set; }

        [MappingField]
        public string Description { get; set; }

        [MappingField(FieldName = "all_day")]
        public bool FullDay { get; set; }

        [MappingField(FieldName = "entity_type")]
        public EntityType Entity { get; set; }

        [MappingField(FieldName = "start_date")]
        double StartDateInternal { get; set; }

        public System.DateTime StartDate
        {
            // considerTime is !FullDay, so all-day items convert without their time part. The
            // getter reads FullDay at call time, so changing FullDay changes how the stored value
            // is interpreted.
            get { return StartDateInternal.FromUnixDateTime(offset: CalendarOffset, local: false, considerTime: !FullDay); }
            // FullDay should already hold its final value before this private setter runs, because
            // it controls how the time part is stored.
            private set { StartDateInternal = value.ToUnixDateTime(offset: CalendarOffset, local: false, considerTime: !FullDay); }
        }

        [MappingField(FieldName = "end_date")]
        double EndDateInternal { get; set; }

        public System.DateTime EndDate
        {
            get { return EndDateInternal.FromUnixDateTime(offset: CalendarOffset, local: false, considerTime: !FullDay); }
            private set { EndDateInternal = value.ToUnixDateTime(offset: CalendarOffset, local: false, considerTime: !FullDay); }
        }

        [MappingField(FieldName = "start_tz")]
        public string TimeZone { get; set; }

        [MappingField(FieldName = "calendar_id")]
        public uint CalendarId { get; set; }

        [MappingField(FieldName = "orig_item_id")]
        public uint? Original_ItemId { get; set; }

        [MappingField(FieldName = "orig_date")]
        double? Original_DateInternal { get; set; }

        public System.DateTime? OriginalDate
        {
            get { return Original_DateInternal == null ? null : (System.DateTime?)Original_DateInternal.Value.FromUnixDateTime(offset: CalendarOffset, local: false, considerTime: !FullDay); }
            // Null maps to a null column value. Otherwise this uses the same offset and FullDay
            // rule as StartDate.
            private set { Original_DateInternal = value == null ? null : (double?)value.Value.ToUnixDateTime(offset: CalendarOffset, local: false, considerTime: !FullDay); }
        }

        [MappingField(FieldName = "organizer_id")]
        public uint? OrganizerId { get; set; }

        public ICalendarParticipant Organizer { get { return this._organizer; } }

        [MappingField]
        public CalendarItemStatus Availability { get; set; }

        public Evrefen.Common.PList.PlistRoot ExternalRepository { get; private set; }

        [MappingField(FieldName = "due_date")]
        private double? DueDateInternal { get; set; }

        public System.DateTime? DueDate
        {
            get { return DueDateInternal == null ? null : (System.DateTime?)DueDateInternal.Value.FromUnixDateTime(offset: CalendarOffset, local: false, considerTime: !FullDay); }
            private set { DueDateInternal = value == null ? null : (double?)value.Value.ToUnixDateTime(offset: CalendarOffset, local: false, considerTime: !FullDay); }
        }

        [MappingField(FieldName = "Due_tz")]
        public string DueTimeZone { get; set; }

        [MappingField(FieldName = "creation_date")]
        double CreateDateInternal { get; set; }

        public System.DateTime CreateDate
        {
            // The creation date also follows the FullDay rule, so an all-day item reports its
            // creation without a time part.
            get { return CreateDateInternal.FromUnixDateTime(offset: CalendarOffset, local: false, considerTime: !FullDay); }
            private set { CreateDateInternal = value.ToUnixDateTime(offset: CalendarOffset, local: false, considerTime: !FullDay); }
        }

        [MappingField(FieldName = "location_id")]
        uint? LocationId { get; set; }

        public ICalendarLocation Location { get { return this._location; } }

        [MappingField(FieldName = "has_recurrences")]
        public bool HasRepetition { get; set; }

        [MappingField(FieldName = "has_attendees")]
        public bool HasAttendees { get; set; }

        public ICalendarParticipant[] Attendees { get { return this._participants; } }

        public ICalendarAlarm Alarm { get { return this._alarm; } }

        [MappingField(FieldName = "birthday_id")]
        uint? BirthdayId { get; set; }

        public ICalendarItemRepetition Repetition { get { return this._repetition; } }

        public CalendarItem(IDataAccess dataAccess) : base(dataAccess) { }

        internal static CalendarItem[] Deserialize(IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<CalendarItem>(new Filter[] { });
        }

        /// <summary>
        /// Used by Calendar.PostDeserialization when no cached item matches that calendar.
        /// </summary>
        internal static CalendarItem[] DeserializeByCalendarId(IDataAccess dataAccess, uint calendarId)
        {
            return dataAccess.Serializer.DeserializeArray<CalendarItem>(new[] { new Filter("calendar_id", calendarId) });
        }

        public override string ToString()
        {
            return "Id:{0};Description{1};Summary:{2};Start:{3};End:{4};FullDay:{5};Availability:{6};TimeZone:{7}".FormatPlaceHolders(Id, Description, Summary, StartDate, EndDate, FullDay, Availability, TimeZone);
        }

        /// <summary>
        /// Exports the current instance as iCal.
        /// </summary>
        /// <param name="destinationPath">The destination path.</param>
        /// <param name="overwrite">if set to <c>true</c> [overwrite].</param>
        public string ExportAsiCal(string destinationPath, bool overwrite = false)
        {
            // A new CalendarExport is created on each call, and its result string is returned
            // unchanged.
            CalendarExport export = new CalendarExport();
            return export.Export(this, destinationPath, overwrite);
        }

        /// <summary>
        /// Exports the current instance as iCal.
        /// </summary>
        /// <param name="targetStream">The target stream.</param>
        public void ExportAsiCal(Stream targetStream)
        {
            // Writes to the caller's stream. Opening and disposing that stream stays with the
            // caller.
            CalendarExport export = new CalendarExport();
            export.Export(this, targetStream);
        }

        /// <summary>
        /// Everything here runs in one try block. If a step throws, the fields after it stay null;
        /// for example, a failure before _participants is set leaves Attendees null rather than
        /// empty. Errors are traced at Info level and swallowed.
        /// </summary>
        [PostDeserialization]
        void PostDeserialization()
        {
            try
            {
                this.InitOrUpdateCache(false);
                // The organizer is the first cached participant whose Id equals OrganizerId. It is
                // null when OrganizerId or the cache is null, or when nothing matches.
                _organizer = this.OrganizerId != null && CalendarCacheBase.Participants != null ? CalendarCacheBase.Participants.FirstOrDefault(p => p.Id == OrganizerId.Value) : null;
                _location = this.LocationId != null && CalendarCacheBase.Locations != null ? CalendarCacheBase.Locations.FirstOrDefault(l => l.Id == LocationId) : null;
                // Only the first alarm whose OwnerId equals this Id is kept. The long? cast lets
                // the int OwnerId be compared with the uint? Id, and the guard above rules out a
                // null Id.
                _alarm = this.Id != null && CalendarCacheBase.CalendarAlarms != null ? CalendarCacheBase.CalendarAlarms.FirstOrDefault(a => a.OwnerId == (long?)Id) : null;
                _repetition = this.Id != null && CalendarCacheBase.Repetitions != null ? CalendarCacheBase.Repetitions.FirstOrDefault(a => a.OwnerId == Id) : null;
                // Attendees are all cached participants owned by this item. When Id or the cache
                // is null, this is an empty array rather than null.
                _participants = this.Id != null && CalendarCacheBase.Participants != null ? CalendarCacheBase.Participants.Where(a => a.OwnerId == Id).ToArray() : new ICalendarParticipant[] { };
            }
            catch (Exception ex)
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, ex);
            }
        }
    }

    /// <summary>
    /// Recurrence row. It derives from DataBase, not CalendarCacheBase, so it keeps its own base
    /// date and only exposes EndDate for reading.
    /// </summary>
    [Serializable]
    [Table(TableName = "Recurrence")]
    internal class CalendarItemRepetition : DataBase, ICalendarItemRepetition
    {

        [MappingField(FieldName = "rowid", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        /// <summary>
        /// Has no MappingField, so it is not filled from the Recurrence table.
        /// </summary>
        public string UUId { get; set; }

        [MappingField]
        public FrequencyType Frequency { get; set; }

        [MappingField]
        public uint Interval { get; set; }

        [MappingField(FieldName = "week_start")]
        public uint WeekStart { get; set; }

        [MappingField(FieldName = "owner_id")]
        public uint OwnerId { get; set; }

        /// <summary>
        /// Base date passed as the offset when converting the stored end_date, in place of the
        /// CalendarOffset used by the cached calendar types.
        /// </summary>
        private readonly DateTime _calendarOffset = new System.DateTime(2001, 1, 1);

        [MappingField(FieldName = "end_date")]
        private double? EndDateInternal { get; set; }

        public DateTime? EndDate
        {
            // Always keeps the time part and converts with local: false. A null column gives a
            // null EndDate.
            get { return EndDateInternal == null ? null : (DateTime?)EndDateInternal.Value.FromUnixDateTime(offset: _calendarOffset, local: false, considerTime: true); }
        }

        internal CalendarItemRepetition(IDataAccess dataAccess) : base(dataAccess) { }

        internal static CalendarItemRepetition Deserialize(IDataAccess dataAccess, uint id)
        {
            return dataAccess.Serializer.Deserialize<CalendarItemRepetition>(new[] { new Filter("rowid", id) });
        }

        internal static CalendarItemRepetition[] Deserialize(IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<CalendarItemRepetition>(new Filter[] { });
        }
    }

    /// <summary>
    /// Location row, matched by CalendarItem through its Id.
    /// </summary>
    [Serializable]
    [Table(TableName = "location")]
    internal class CalendarLocation : DataBase, ICalendarLocation
    {
        [MappingField(FieldName = "rowid", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField]
        public string Title { get; set; }

        [MappingField(FieldName = "item_owner_id")]
        public uint? ItemOwnerId { get; set; }

        [MappingField(FieldName = "alarm_owner_id")]
        public uint? AlarmOwnerId { get; set; }

        [MappingField(FieldName = "address_book_id")]
        public string AddressBookId { get; set; }

        /// <summary>
        /// The constructor is private, so code outside this class cannot create instances directly.
        /// The Deserialize methods are public.
        /// </summary>
        CalendarLocation(IDataAccess dataAccess) : base(dataAccess) { }

        public static CalendarLocation[] Deserialize(IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<CalendarLocation>(new Filter[] { });
        }

        /// <summary>
        /// Reads one location by rowid.
        /// </summary>
        public static CalendarLocation Deserialize(IDataAccess dataAccess, uint id)
        {
            return dataAccess.Serializer.Deserialize<CalendarLocation>(new[] { new Filter("rowid", id) });
        }
    }
}
