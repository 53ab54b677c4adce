using System;
using System.Linq;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.WhatsApp2
{
	/// <summary>
	/// A chat session of WhatsApp's ChatStorage.sqlite.
	/// </summary>
	[Serializable]
	[Table(TableName = "ZWACHATSESSION")]
	internal class Chat : DataBase, IWhatsAppChat, IDestroy
	{
		private Chat(IDataAccess dataAccess) : base(dataAccess) { }

		[MappingField(FieldName = "Z_PK", IsPrimaryKey = true, IsIdentity = true)]
		public uint? ID { get; private set; }

		/// <summary>
		/// The person of the address book the chat partner is linked to.
		/// </summary>
		[MappingField(FieldName = "ZCONTACTABID")]
		public uint ContactID { get; private set; }

		[MappingField(FieldName = "ZREMOVED")]
		public bool IsDeleted { get; private set; }

		[MappingField(FieldName = "ZMESSAGECOUNTER")]
		public uint MessageCount { get; private set; }

		[MappingField(FieldName = "ZUNREADCOUNT")]
		public uint UnreadMessageCount { get; private set; }

		[MappingField(FieldName = "ZGROUPINFO")]
		public uint? GroupInfo { get; private set; }

		[MappingField(FieldName = "ZLASTMESSAGE")]
		public uint LastMessageNo { get; private set; }

		/// <summary>
		/// The partner's JID, e.g. "49123456@s.whatsapp.net".
		/// </summary>
		[MappingField(FieldName = "ZCONTACTJID")]
		public string WhatsAppContactID { get; private set; }

		[MappingField(FieldName = "ZPARTNERNAME")]
		public string ChatName { get; private set; }

		internal static Chat[] Deserialize(IDataAccess dataAccess)
		{
			return dataAccess.Serializer.DeserializeArray<Chat>();
		}

		internal static Chat Deserialize(IDataAccess dataAccess, uint id)
		{
			return dataAccess.Serializer.Deserialize<Chat>(new Filter("Z_PK", id));
		}

		/// <summary>
		/// The chats that hold messages matching the search (its filters are message columns).
		/// </summary>
		internal static Chat[] Deserialize(IDataAccess dataAccess, WhatsAppSearchCriterias searchCriteria)
		{
			var sessions = Message.Deserialize(dataAccess, searchCriteria).Select(m => m.SessionNo).Distinct().ToList();
			return Deserialize(dataAccess).Where(c => c.ID.HasValue && sessions.Contains(c.ID.Value)).ToArray();
		}

		public void Destroy()
		{
			this.Manager.Serializer.Destroy(this);
		}
	}
}
