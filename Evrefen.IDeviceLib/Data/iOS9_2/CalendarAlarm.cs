/*
 * Maps rows of the alarm table to alarm objects, converting the stored trigger date and interval
 * into DateTime and TimeSpan through private raw properties. The bulk loader keeps only enabled
 * alarms that have a calendar owner. CalendarItem later links each item to the first cached alarm
 * whose OwnerId equals its Id.
 */
using System;
using System.Windows.Forms;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS9_2
{
	[Table( TableName = "alarm" )]
	[Serializable]
	internal class CalendarAlarm : CalendarCacheBase, ICalendarAlarm
	{
		[MappingField( FieldName = "rowid", IsPrimaryKey = true, IsIdentity = true )]
		public uint? Id { get; private set; }

		[MappingField( FieldName = "trigger_date" )]
		private double? TriggerDateInternal { get; set; }

		public DateTime? TriggerDate
		{
			get
			{
				// Both conversion flags are true here, unlike the date conversions in
				// CalendarItem. A NULL column stays null.
				return TriggerDateInternal == null ? null : ( DateTime? )TriggerDateInternal.Value.FromUnixDateTime( CalendarOffset, true, true );
			}
			private set
			{
				TriggerDateInternal = value == null ? null : ( double? )value.Value.ToUnixDateTime( CalendarOffset, true, true );
			}
		}

		[MappingField( FieldName = "trigger_interval" )]
		private double? TriggerIntervalInternal { get; set; }

		public TimeSpan? TriggerInterval
		{
			get
			{
				// The column holds seconds; for example, -900 gives a TimeSpan of minus 15
				// minutes. A NULL column gives null.
				return TriggerIntervalInternal == null ? null : ( TimeSpan? )TimeSpan.FromSeconds( TriggerIntervalInternal.Value );
			}
			private set
			{
				TriggerIntervalInternal = value == null ? null : ( double? )value.Value.TotalSeconds;
			}
		}

		[MappingField( FieldName = "calendar_owner_id" )]
		public int OwnerId { get; set; }

		internal CalendarAlarm( IDataAccess dataAccess )
			: base( dataAccess )
		{}

		internal static CalendarAlarm[] Deserialize( IDataAccess dataAccess )
		{
			// Two filters: disabled must equal 0, and calendar_owner_id must not be NULL, because
			// the Not filter type inverts the null match.
			return dataAccess.Serializer.DeserializeArray<CalendarAlarm>( new Filter( "disabled", 0 ),
			                                                              new Filter( "calendar_owner_id",
			                                                                          typeof( int? ),
			                                                                          null,
			                                                                          FilterType.Not ) );
		}

		internal static CalendarAlarm Deserialize( IDataAccess dataAccess, uint id )
		{
			// Loads the single alarm whose rowid equals id.
			return dataAccess.Serializer.Deserialize<CalendarAlarm>( new Filter( "rowid", id ) );
		}
	}
}
