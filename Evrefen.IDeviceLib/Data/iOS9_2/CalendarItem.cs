/*
 * Maps rows of the calendaritem table to events and tasks and links each one to its organizer,
 * location, alarm, recurrence rule and attendees. Stored dates are doubles in private properties,
 * which public DateTime properties convert against the shared CalendarOffset. Time-of-day handling
 * is switched off for all-day items. After the serializer loads a row, it runs
 * PostDeserialization, which resolves the links by searching caches held by CalendarCacheBase
 * instead of querying again. Those caches must therefore already hold the related rows. Export to
 * iCal is handed to CalendarExport.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common.PList;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data.iOS9_2
{
	[Table( TableName = "calendaritem" )]
	[Serializable]
	internal class CalendarItem : CalendarCacheBase, ICalendarItem
	{
		// Fields

		[MappingField( FieldName = "rowid", IsPrimaryKey = true, IsIdentity = true )]
		public uint? Id { get; private set; }

		[MappingField( FieldName = "uuid" )]
		public string UUId { get; set; }

		[MappingField]
		public string Summary { get; set; }

		[MappingField]
		public string Description { get; set; }

		[MappingField( FieldName = "all_day" )]
		public bool FullDay { get; set; }

		[MappingField( FieldName = "entity_type" )]
		public EntityType Entity { get; set; }

		/// <summary>
		/// The last conversion flag is !FullDay, so an all-day item is read and written with that
		/// flag false. The same rule applies to every date property below.
		/// </summary>
		[MappingField( FieldName = "start_date" )]
		private double StartDateInternal { get; set; }

		public DateTime StartDate
		{
			get
			{
				return StartDateInternal.FromUnixDateTime( CalendarOffset, false, !FullDay );
			}
			private set
			{
				StartDateInternal = value.ToUnixDateTime( CalendarOffset, false, !FullDay );
			}
		}

		[MappingField( FieldName = "end_date" )]
		private double EndDateInternal { get; set; }

		public DateTime EndDate
		{
			get
			{
				return EndDateInternal.FromUnixDateTime( CalendarOffset, false, !FullDay );
			}
			private set
			{
				EndDateInternal = value.ToUnixDateTime( CalendarOffset, false, !FullDay );
			}
		}

		[MappingField( FieldName = "start_tz" )]
		public string TimeZone { get; set; }

		[MappingField( FieldName = "calendar_id" )]
		public uint CalendarId { get; set; }

		/// <summary>
		/// orig_item_id and orig_date stay raw; nothing in this class resolves them to another
		/// item.
		/// </summary>
		[MappingField( FieldName = "orig_item_id" )]
		public uint? Original_ItemId { get; set; }

		[MappingField( FieldName = "orig_date" )]
		private double? Original_DateInternal { get; set; }

		public DateTime? OriginalDate
		{
			get
			{
				// A NULL column gives a null DateTime rather than a converted zero.
				return Original_DateInternal == null
					       ? null
					       : ( DateTime? )Original_DateInternal.Value.FromUnixDateTime( CalendarOffset, false, !FullDay );
			}
			private set
			{
				Original_DateInternal = value == null ? null : ( double? )value.Value.ToUnixDateTime( CalendarOffset, false, !FullDay );
			}
		}

		[MappingField( FieldName = "organizer_id" )]
		public uint? OrganizerId { get; set; }

		/// <summary>
		/// Organizer, location, attendees, alarm and repetition have no setters; only
		/// PostDeserialization fills their fields.
		/// </summary>
		private ICalendarParticipant _organizer;
		public ICalendarParticipant Organizer
		{
			get
			{
				return _organizer;
			}
		}

		[MappingField]
		public CalendarItemStatus Availability { get; set; }

		public PlistRoot ExternalRepository { get; private set; }

		[MappingField( FieldName = "due_date" )]
		private double? DueDateInternal { get; set; }

		public DateTime? DueDate
		{
			get
			{
				return DueDateInternal == null
					       ? null
					       : ( DateTime? )DueDateInternal.Value.FromUnixDateTime( CalendarOffset, false, !FullDay );
			}
			private set
			{
				DueDateInternal = value == null ? null : ( double? )value.Value.ToUnixDateTime( CalendarOffset, false, !FullDay );
			}
		}

		[MappingField( FieldName = "Due_tz" )]
		public string DueTimeZone { get; set; }

		[MappingField( FieldName = "creation_date" )]
		private double CreateDateInternal { get; set; }

		public DateTime CreateDate
		{
			get
			{
				return CreateDateInternal.FromUnixDateTime( CalendarOffset, false, !FullDay );
			}
			private set
			{
				CreateDateInternal = value.ToUnixDateTime( CalendarOffset, false, !FullDay );
			}
		}

		/// <summary>
		/// Private; it is read only by the location lookup after loading.
		/// </summary>
		[MappingField( FieldName = "location_id" )]
		private uint? LocationId { get; set; }

		private ICalendarLocation _location;
		public ICalendarLocation Location
		{
			get
			{
				return _location;
			}
		}

		[MappingField( FieldName = "has_recurrences" )]
		public bool HasRepetition { get; set; }

		[MappingField( FieldName = "has_attendees" )]
		public bool HasAttendees { get; set; }

		private ICalendarParticipant[] _participants;
		public ICalendarParticipant[] Attendees
		{
			get
			{
				return _participants;
			}
		}

		private ICalendarAlarm _alarm;
		public ICalendarAlarm Alarm
		{
			get
			{
				return _alarm;
			}
		}

		[MappingField( FieldName = "birthday_id" )]
		private uint? BirthdayId { get; set; }

		private ICalendarItemRepetition _repetition;
		public ICalendarItemRepetition Repetition
		{
			get
			{
				return _repetition;
			}
		}

		public CalendarItem( IDataAccess dataAccess )
			: base( dataAccess )
		{}

		internal static CalendarItem[] Deserialize( IDataAccess dataAccess )
		{
			return dataAccess.Serializer.DeserializeArray<CalendarItem>();
		}

		/// <summary>
		/// Called by Calendar when its cached item list has no match. It runs a single query
		/// filtered on calendar_id.
		/// </summary>
		internal static CalendarItem[] DeserializeByCalendarId( IDataAccess dataAccess, uint calendarId )
		{
			return dataAccess.Serializer.DeserializeArray<CalendarItem>( new Serialization.Helper.Filter( "calendar_id",
			                                                                                               calendarId ) );
		}

		public override string ToString()
		{
			return "Id:{0};Description{1};Summary:{2};Start:{3};End:{4};FullDay:{5};Availability:{6};TimeZone:{7}".FormatPlaceHolders( Id,
			                                                                                                                          Description,
			                                                                                                                          Summary,
			                                                                                                                          StartDate,
			                                                                                                                          EndDate,
			                                                                                                                          FullDay,
			                                                                                                                          Availability,
			                                                                                                                          TimeZone );
		}

		/// <summary>
		/// Creates a new CalendarExport for each call, passes destinationPath and overwrite
		/// straight through, and returns Export's result unchanged.
		/// </summary>
		public string ExportAsiCal( string destinationPath, bool overwrite = false )
		{
			CalendarExport export = new CalendarExport();
			return export.Export( this, destinationPath, overwrite );
		}

		/// <summary>
		/// Same as above, but writes into a stream the caller supplies and returns nothing.
		/// </summary>
		public void ExportAsiCal( Stream targetStream )
		{
			CalendarExport export = new CalendarExport();
			export.Export( this, targetStream );
		}

		[PostDeserialization]
		private void PostDeserialization()
		{
			try
			{
				// Refreshes the shared caches first, because every lookup below reads them.
				InitOrUpdateCache( false );

				// The organizer is the participant whose rowid equals organizer_id. A null id or a
				// missing cache leaves it null.
				_organizer = OrganizerId != null && CalendarCacheBase.Participants != null
					             ? CalendarCacheBase.Participants.FirstOrDefault( p => p.Id == OrganizerId.Value )
					             : null;

				_location = LocationId != null && CalendarCacheBase.Locations != null
					            ? CalendarCacheBase.Locations.FirstOrDefault( l => l.Id == LocationId )
					            : null;

				// OwnerId is an int and Id is a uint?, so Id is widened to long? for the
				// comparison: Id 7 becomes 7L and matches an alarm with OwnerId 7. Only the first
				// matching alarm is kept.
				_alarm = ( Id != null ) && CalendarCacheBase.CalendarAlarms != null
					         ? CalendarCacheBase.CalendarAlarms.FirstOrDefault( a => a.OwnerId == ( long? )Id )
					         : null;

				// Recurrence rules also match on owner id, and again only the first match counts.
				_repetition = Id != null && CalendarCacheBase.Repetitions != null
					              ? CalendarCacheBase.Repetitions.FirstOrDefault( a => a.OwnerId == Id )
					              : null;

				// Attendees are all participants owned by this item, possibly none. A missing
				// cache gives an empty array, not null.
				_participants = Id != null && CalendarCacheBase.Participants != null
					                ? CalendarCacheBase.Participants.Where( a => a.OwnerId == Id ).ToArray()
					                : new ICalendarParticipant[ 0 ];
			}
			catch( Exception ex )
			{
				// The lookups run in order, so if one throws, the later link fields stay null
				// while the earlier ones keep their values.
				Common.Trace.WriteLine( null, TraceLevel.Info, ex );
			}
		}
	}
}
