using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS6
{
	/// <summary>
	/// One row per message and attachment pair of the message database (iOS 6 and later).
	/// </summary>
	[Serializable]
	[Table(TableName = "message_attachment_join")]
	internal class SMSMessageAttachmentJoin : DataBase, IDestroy {
		private SMSMessageAttachmentJoin(IDataAccess dataAccess) : base(dataAccess) { }

		/// <summary>
		/// Both columns form the key, so one row exists per message and attachment pair. A message
		/// can have several attachments.
		/// </summary>
		[MappingField(FieldName = "message_id", IsPrimaryKey = true)]
		internal uint MessageID { get; private set; }
		[MappingField(FieldName = "attachment_id", IsPrimaryKey = true)]
		internal uint AttachmentID { get; private set; }

		internal static SMSMessageAttachmentJoin[] Deserialize(IDataAccess dataAccess, UInt32 messageID) {
			// Returns every attachment row of the message, or an empty array.
			return dataAccess.Serializer.DeserializeArray<SMSMessageAttachmentJoin>(new Filter("message_id", messageID));
		}

		public void Destroy() {
			this.Manager.Serializer.Destroy(this);
		}
	}
}
