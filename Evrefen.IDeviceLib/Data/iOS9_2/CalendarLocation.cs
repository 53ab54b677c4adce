/*
 * Maps rows of the location table to location records, which CalendarItem matches by rowid against
 * its location_id.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data.iOS9_2
{
	[Table( TableName = "location" )]
	[Serializable]
	internal class CalendarLocation : DataBase, ICalendarLocation
	{
		[MappingField( FieldName = "rowid", IsPrimaryKey = true, IsIdentity = true )]
		public uint? Id { get; private set; }

		[MappingField]
		public string Title { get; set; }

		/// <summary>
		/// Either owner id may be NULL in the row.
		/// </summary>
		[MappingField( FieldName = "item_owner_id" )]
		public uint? ItemOwnerId { get; set; }

		[MappingField( FieldName = "alarm_owner_id" )]
		public uint? AlarmOwnerId { get; set; }

		[MappingField( FieldName = "address_book_id" )]
		public string AddressBookId { get; set; }

		/// <summary>
		/// The constructor is private, so no other class can build a location directly; instances
		/// come through the serializer in the Deserialize methods.
		/// </summary>
		private CalendarLocation( IDataAccess dataAccess )
			: base( dataAccess )
		{}

		public static CalendarLocation[] Deserialize( IDataAccess dataAccess )
		{
			return dataAccess.Serializer.DeserializeArray<CalendarLocation>();
		}

		/// <summary>
		/// Loads the single location whose rowid equals id.
		/// </summary>
		public static CalendarLocation Deserialize( IDataAccess dataAccess, uint id )
		{
			return dataAccess.Serializer.Deserialize<CalendarLocation>( new Serialization.Helper.Filter( "rowid", id ) );
		}
	}
}
