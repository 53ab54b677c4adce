/*
 * Maps rows of the Recurrence table to repetition rules for calendar items. CalendarItem takes
 * from the shared cache the first rule whose OwnerId equals its own Id. The loaders here fetch
 * either one row by rowid or all rows.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS9_2
{
	[Table( TableName = "Recurrence" )]
	[Serializable]
	internal class CalendarItemRepetition : DataBase, ICalendarItemRepetition
	{
		// Database Fields

		[MappingField( FieldName = "rowid", IsPrimaryKey = true, IsIdentity = true )]
		public uint? Id { get; private set; }

		public string UUId { get; set; }

		[MappingField]
		public FrequencyType Frequency { get; set; }

		[MappingField]
		public uint Interval { get; set; }

		[MappingField( FieldName = "week_start" )]
		public uint WeekStart { get; set; }

		/// <summary>
		/// Compared with CalendarItem.Id when an item looks up its rule.
		/// </summary>
		[MappingField( FieldName = "owner_id" )]
		public uint OwnerId { get; set; }

		[MappingField( FieldName = "end_date" )]
		private double? EndDateInternal { get; set; }

		/// <summary>
		/// A NULL end_date gives a null EndDate, and there is no setter.
		/// </summary>
		public DateTime? EndDate
		{
			get
			{
				// Converts against the fixed _calendarOffset that this class keeps itself, because
				// it derives from DataBase rather than CalendarCacheBase.
				return EndDateInternal == null
					       ? null
					       : ( DateTime? )EndDateInternal.Value.FromUnixDateTime( _calendarOffset, false, true );
			}
		}

		private readonly DateTime _calendarOffset = new DateTime( 2001, 1, 1, 0, 0, 0 );

		// Constructors
		internal CalendarItemRepetition( IDataAccess dataAccess )
			: base( dataAccess )
		{}

		internal static CalendarItemRepetition Deserialize( IDataAccess dataAccess, uint id )
		{
			return dataAccess.Serializer.Deserialize<CalendarItemRepetition>( new Filter( "rowid", id ) );
		}

		internal static CalendarItemRepetition[] Deserialize( IDataAccess dataAccess )
		{
			return dataAccess.Serializer.DeserializeArray<CalendarItemRepetition>();
		}
	}
}
