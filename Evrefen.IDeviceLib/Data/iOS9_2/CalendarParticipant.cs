/*
 * Maps rows of the participant table to attendee and organizer records with their numeric codes.
 * CalendarItem uses the shared cache of these rows in two ways. It matches Id against its
 * organizer_id, and it collects every row whose OwnerId equals its own Id as attendees.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS9_2
{
	[Table( TableName = "participant" )]
	[Serializable]
	internal class CalendarParticipant : DataBase, ICalendarParticipant
	{
		/// <summary>
		/// This is the value that an item's organizer_id points to.
		/// </summary>
		[MappingField( FieldName = "rowid", IsPrimaryKey = true, IsIdentity = true )]
		public uint? Id { get; private set; }

		/// <summary>
		/// Entity type, type, status, pending status and role are kept as raw unsigned codes, with
		/// no enum mapping here.
		/// </summary>
		[MappingField( FieldName = "entity_type" )]
		public uint EntityType { get; set; }

		[MappingField( FieldName = "type" )]
		public uint Type { get; set; }

		[MappingField]
		public uint Status { get; set; }

		[MappingField( FieldName = "pending_status" )]
		public uint PendingStatus { get; set; }

		[MappingField]
		public uint Role { get; set; }

		[MappingField( FieldName = "identity_id" )]
		public uint IdentityId { get; set; }

		/// <summary>
		/// Compared with CalendarItem.Id when attendees are gathered.
		/// </summary>
		[MappingField( FieldName = "owner_id" )]
		public uint OwnerId { get; set; }

		[MappingField]
		public string UUId { get; set; }

		[MappingField]
		public string Email { get; set; }

		[MappingField( FieldName = "is_self" )]
		public bool IsSelf { get; set; }

		internal CalendarParticipant( IDataAccess dataAccess )
			: base( dataAccess )
		{}

		/// <summary>
		/// Loads the single participant whose rowid equals id.
		/// </summary>
		public static CalendarParticipant Deserialize( IDataAccess dataAccess, uint id )
		{
			return dataAccess.Serializer.Deserialize<CalendarParticipant>( new Filter( "rowid", id ) );
		}

		public static CalendarParticipant[] Deserialize( IDataAccess dataAccess )
		{
			return dataAccess.Serializer.DeserializeArray<CalendarParticipant>();
		}
	}
}
