/*
 * Maps rows of the calendaritem, Recurrence, location and participant tables onto item,
 * repetition, location and participant objects through attribute-driven serialization. Each class
 * has static Deserialize helpers that ask the data access serializer for every row, or for rows
 * matched by a Filter on one column. Dates are stored as raw doubles in private mapped properties,
 * and public wrappers convert them to DateTime. Once a CalendarItem has been filled, its
 * post-deserialization hook refreshes the cache held by CalendarCacheBase. It then links the item
 * to its organizer, location, alarm, repetition and attendees by matching ids against the cached
 * collections.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.PList;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS6
{
    /// <summary>
    /// One calendar entry read from the calendaritem table. Its related objects are resolved from
    /// the base class cache rather than loaded one by one.
    /// </summary>
    [Serializable]
    [Table(TableName = "calendaritem")]
    internal class CalendarItem : CalendarCacheBase, ICalendarItem
    {
        /// <summary>
        /// These backing fields are assigned only in PostDeserialization, and the matching
        /// read-only properties return them unchanged.
        /// </summary>
        private ICalendarParticipant _organizer;
        private ICalendarLocation _location;
        private ICalendarAlarm _alarm;
        private ICalendarItemRepetition _repetition;
        private ICalendarParticipant[] _participants;

        /// <summary>
        /// A null Id makes PostDeserialization give the item no alarm, no repetition and an empty
        /// attendee list.
        /// </summary>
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

        /// <summary>
        /// The column holds a raw double. StartDate converts it with CalendarOffset and passes
        /// !FullDay, so all-day and timed items are converted with different arguments. The setter
        /// uses the same arguments, so a value written and read back stays consistent.
        /// </summary>
        [MappingField(FieldName = "start_date")]
        private double StartDateInternal { get; set; }
        public DateTime StartDate
        {
            get { return StartDateInternal.FromUnixDateTime(CalendarOffset, false, !FullDay); }
            private set { StartDateInternal = value.ToUnixDateTime(CalendarOffset, false, !FullDay); }
        }

        [MappingField(FieldName = "end_date")]
        private double EndDateInternal { get; set; }
        public DateTime EndDate
        {
            get { return EndDateInternal.FromUnixDateTime(CalendarOffset, false, !FullDay); }
            private set { EndDateInternal = value.ToUnixDateTime(CalendarOffset, false, !FullDay); }
        }

        [MappingField(FieldName = "start_tz")]
        public string TimeZone { get; set; }

        [MappingField(FieldName = "calendar_id")]
        public uint CalendarId { get; set; }

        [MappingField(FieldName = "orig_item_id")]
        public uint? Original_ItemId { get; set; }

        /// <summary>
        /// A null column stays null in both directions. Only a present value goes through the same
        /// conversion as StartDate.
        /// </summary>
        [MappingField(FieldName = "orig_date")]
        private double? Original_DateInternal { get; set; }
        public DateTime? OriginalDate
        {
            get
            {
                return Original_DateInternal == null
                    ? null
                    : (DateTime?) Original_DateInternal.Value.FromUnixDateTime(CalendarOffset, false, !FullDay);
            }
            private set
            {
                Original_DateInternal = value == null
                    ? (double?) null
                    : value.Value.ToUnixDateTime(CalendarOffset, false, !FullDay);
            }
        }

        /// <summary>
        /// This id is matched against the participant's own Id, not its OwnerId, when the organizer
        /// is resolved.
        /// </summary>
        [MappingField(FieldName = "organizer_id")]
        public uint? OrganizerId { get; set; }

        public ICalendarParticipant Organizer
        {
            get { return _organizer; }
        }

        [MappingField]
        public CalendarItemStatus Availability { get; set; }

        [MappingField(FieldName = "External_rep")]
        private byte[] ExternalRepositoryInternal { get; set; }
        public PlistRoot ExternalRepository { get; private set; }

        /// <summary>
        /// DueDate follows the same nullable pattern as OriginalDate. A missing due date reads back
        /// as null.
        /// </summary>
        [MappingField(FieldName = "due_date")]
        private double? DueDateInternal { get; set; }
        public DateTime? DueDate
        {
            get
            {
                return DueDateInternal == null
                    ? null
                    : (DateTime?) DueDateInternal.Value.FromUnixDateTime(CalendarOffset, false, !FullDay);
            }
            private set
            {
                DueDateInternal = value == null
                    ? (double?) null
                    : value.Value.ToUnixDateTime(CalendarOffset, false, !FullDay);
            }
        }

        [MappingField(FieldName = "Due_tz")]
        public string DueTimeZone { get; set; }

        /// <summary>
        /// The creation date is also converted with !FullDay, so an all-day flag changes how this
        /// timestamp is read too.
        /// </summary>
        [MappingField(FieldName = "creation_date")]
        private double CreateDateInternal { get; set; }
        public DateTime CreateDate
        {
            get { return CreateDateInternal.FromUnixDateTime(CalendarOffset, false, !FullDay); }
            private set { CreateDateInternal = value.ToUnixDateTime(CalendarOffset, false, !FullDay); }
        }

        /// <summary>
        /// Private column used only to look up the matching location by its Id after
        /// deserialization.
        /// </summary>
        [MappingField(FieldName = "location_id")]
        private uint? LocationId { get; set; }

        public ICalendarLocation Location
        {
            get { return _location; }
        }

        [MappingField(FieldName = "has_recurrences")]
        public bool HasRepetition { get; set; }

        [MappingField(FieldName = "has_attendees")]
        public bool HasAttendees { get; set; }

        /// <summary>
        /// Holds an empty array rather than null when Id or the participant cache is missing. It
        /// stays null only if the post-deserialization hook failed before reaching that assignment.
        /// </summary>
        public ICalendarParticipant[] Attendees
        {
            get { return _participants; }
        }

        public ICalendarAlarm Alarm
        {
            get { return _alarm; }
        }

        [MappingField(FieldName = "birthday_id")]
        private uint? BirthdayId { get; set; }

        public ICalendarItemRepetition Repetition
        {
            get { return _repetition; }
        }

        public CalendarItem(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        /// <summary>
        /// No filter is passed, so every row of the calendaritem table is returned.
        /// </summary>
        internal static CalendarItem[] Deserialize(IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<CalendarItem>();
        }

        /// <summary>
        /// Filters on the calendar_id column. For example, calendarId 3 yields only the items whose
        /// calendar_id is 3.
        /// </summary>
        internal static CalendarItem[] DeserializeByCalendarId(IDataAccess dataAccess, uint calendarId)
        {
            return dataAccess.Serializer.DeserializeArray<CalendarItem>(new Filter("calendar_id", calendarId));
        }

        public override string ToString()
        {
            return "Id:{0};Description{1};Summary:{2};Start:{3};End:{4};FullDay:{5};Availability:{6};TimeZone:{7}".FormatPlaceHolders(Id, Description,
                Summary, StartDate, EndDate, FullDay, Availability, TimeZone);
        }

        /// <summary>
        /// Each call builds a new CalendarExport and returns whatever its Export returns for this
        /// item. By default, overwrite is false.
        /// </summary>
        public string ExportAsiCal(string destinationPath, bool overwrite = false)
        {
            CalendarExport export = new CalendarExport();
            return export.Export(this, destinationPath, overwrite);
        }

        /// <summary>
        /// This overload writes the export into the caller's stream instead of a path.
        /// </summary>
        public void ExportAsiCal(Stream targetStream)
        {
            CalendarExport export = new CalendarExport();
            export.Export(this, targetStream);
        }

        /// <summary>
        /// Marked to run after the mapped fields are filled. The date properties and id lookups
        /// depend on those values.
        /// </summary>
        [PostDeserialization]
        private void PostDeserialization()
        {
            try
            {
                // Refreshes the cached collections first, because every lookup below reads
                // Participants, Locations, CalendarAlarms or Repetitions.
                InitOrUpdateCache(false);
                // Null if there is no OrganizerId, no participant cache or no participant with
                // that Id. For example, OrganizerId 5 picks the first participant whose Id is 5.
                _organizer = OrganizerId == null || Participants == null || Participants.FirstOrDefault(p => p.Id == OrganizerId.Value) == null
                    ? null
                    : Participants.FirstOrDefault(p => p.Id == OrganizerId);
                // Same pattern as the organizer: a missing id, a missing cache or no matching
                // location Id gives null.
                _location = LocationId == null || Locations == null || Locations.FirstOrDefault(l => l.Id == LocationId) == null
                    ? null
                    : Locations.FirstOrDefault(l => l.Id == LocationId);
                // Only the first alarm and the first repetition whose OwnerId equals this item's
                // Id are kept. Any further matches are ignored.
                _alarm = Id == null || CalendarAlarms == null ? null : CalendarAlarms.FirstOrDefault(a => a.OwnerId == Id);
                _repetition = Id == null || Repetitions == null ? null : Repetitions.FirstOrDefault(a => a.OwnerId == Id);
                // Attendees are all participants owned by this item. With Id 7, every participant
                // with OwnerId 7 is collected.
                _participants = Id == null || Participants == null
                    ? new ICalendarParticipant[0]
                    : Participants.Where(a => a.OwnerId == Id).ToArray();
            }
            catch (Exception ex)
            {
                // A failure is logged at Info level and not rethrown. Fields assigned before the
                // failure keep their values, and later ones stay null.
                Trace.WriteLine((IWin32Window) null, System.Diagnostics.TraceLevel.Info, ex);
            }
        }
    }

    /// <summary>
    /// Recurrence rule row, attached to its item through OwnerId.
    /// </summary>
    [Serializable]
    [Table(TableName = "Recurrence")]
    internal class CalendarItemRepetition : DataBase, ICalendarItemRepetition
    {
        [MappingField(FieldName = "rowid", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }
        /// <summary>
        /// UUId has no MappingField attribute, unlike the other column properties here.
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

        [MappingField(FieldName = "end_date")]
        private double? EndDateInternal { get; set; }

        /// <summary>
        /// Read-only, and always converted with true as the last argument and this class's own
        /// fixed offset, not the item's FullDay flag.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                return EndDateInternal == null
                    ? null
                    : (DateTime?) EndDateInternal.Value.FromUnixDateTime(_calendarOffset, false, true);
            }
        }

        /// <summary>
        /// Set by the field initializer on each instance, before the constructor body runs.
        /// </summary>
        private readonly DateTime _calendarOffset = new DateTime(2001, 1, 1, 0, 0, 0);

        internal CalendarItemRepetition(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        /// <summary>
        /// Looks up a single recurrence by its rowid.
        /// </summary>
        internal static CalendarItemRepetition Deserialize(IDataAccess dataAccess, uint id)
        {
            return dataAccess.Serializer.Deserialize<CalendarItemRepetition>(new Filter("rowid", id));
        }

        internal static CalendarItemRepetition[] Deserialize(IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<CalendarItemRepetition>();
        }
    }

    /// <summary>
    /// Location row. CalendarItem links to it by matching its LocationId against this Id.
    /// </summary>
    [Serializable]
    [Table(TableName = "location")]
    internal class CalendarLocation : DataBase, ICalendarLocation
    {
        [MappingField(FieldName = "rowid", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField]
        public string Title { get; set; }

        /// <summary>
        /// Both owner columns are nullable, so a location can exist without an item owner or an
        /// alarm owner.
        /// </summary>
        [MappingField(FieldName = "item_owner_id")]
        public uint? ItemOwnerId { get; set; }

        [MappingField(FieldName = "alarm_owner_id")]
        public uint? AlarmOwnerId { get; set; }

        [MappingField(FieldName = "address_book_id")]
        public string AddressBookId { get; set; }

        /// <summary>
        /// Private, so code outside this class cannot create a location with new.
        /// </summary>
        private CalendarLocation(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        public static CalendarLocation[] Deserialize(IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<CalendarLocation>();
        }

        public static CalendarLocation Deserialize(IDataAccess dataAccess, uint id)
        {
            return dataAccess.Serializer.Deserialize<CalendarLocation>(new Filter("rowid", id));
        }
    }

    /// <summary>
    /// Participant row. Id is the organizer target, and OwnerId groups the attendees of one item.
    /// </summary>
    [Serializable]
    [Table(TableName = "participant")]
    internal class CalendarParticipant : DataBase, ICalendarParticipant
    {
        [MappingField(FieldName = "rowid", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "entity_type")]
        public uint EntityType { get; set; }

        [MappingField(FieldName = "type")]
        public uint Type { get; set; }

        [MappingField]
        public uint Status { get; set; }

        [MappingField(FieldName = "pending_status")]
        public uint PendingStatus { get; set; }

        [MappingField]
        public uint Role { get; set; }

        [MappingField(FieldName = "identity_id")]
        public uint IdentityId { get; set; }

        [MappingField(FieldName = "owner_id")]
        public uint OwnerId { get; set; }

        [MappingField] 
        public string UUId { get; set; }

        [MappingField]
        public string Email { get; set; }

        /// <summary>
        /// is_self is mapped to a bool, like all_day on CalendarItem.
        /// </summary>
        [MappingField(FieldName = "is_self")]
        public bool IsSelf { get; set; }

        internal CalendarParticipant(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        /// <summary>
        /// Returns the participant whose rowid equals id through a single-row Filter.
        /// </summary>
        public static CalendarParticipant Deserialize(IDataAccess dataAccess, uint id)
        {
            return dataAccess.Serializer.Deserialize<CalendarParticipant>(new Filter("rowid", id));
        }

        public static CalendarParticipant[] Deserialize(IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<CalendarParticipant>();
        }
    }
}
