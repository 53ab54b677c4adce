using System;
using System.Linq;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.WhatsApp2
{
	/// <summary>
	/// A message of WhatsApp's ChatStorage.sqlite.
	/// </summary>
	[Serializable]
	[Table(TableName = "ZWAMESSAGE")]
	internal class Message : DataBase, IWhatsAppMessage, IDestroy
	{
		private Attachment _attachment;
		private bool _attachmentLoaded;
		private string _chatName;

		private Message(IDataAccess dataAccess) : base(dataAccess) { }

		[MappingField(FieldName = "Z_PK", IsPrimaryKey = true, IsIdentity = true)]
		public uint? ID { get; private set; }

		[MappingField(FieldName = "ZISFROMME")]
		public bool IsFromMe { get; private set; }

		public MessageMode Mode
		{
			get { return IsFromMe ? MessageMode.Sent : MessageMode.Received; }
			// Any mode other than Sent stores the message as received.
			set { IsFromMe = value == MessageMode.Sent; }
		}

		[MappingField(FieldName = "ZMESSAGESTATUS")]
		public byte Status { get; set; }

		/// <summary>
		/// 0 is a text message; the other values carry a media item.
		/// </summary>
		[MappingField(FieldName = "ZMESSAGETYPE")]
		public byte MessageType { get; set; }

		[MappingField(FieldName = "ZSORT")]
		public uint SessionSort { get; private set; }

		[MappingField(FieldName = "ZCHATSESSION")]
		public uint SessionNo { get; private set; }

		/// <summary>
		/// Seconds since 1 Jan 2001.
		/// </summary>
		[MappingField(FieldName = "ZMESSAGEDATE")]
		private double DateInternal { get; set; }

		public DateTime Date
		{
			// The stored value counts from 2001, so it goes through the Fix helpers on both read
			// and write. Values written here therefore read back the same way.
			get { return Helpers.FixFromUnixDateTime(DateInternal).FromUnixDateTime(); }
			set { DateInternal = Helpers.FixToUnixDateTime(value.ToUnixDateTime()); }
		}

		[MappingField(FieldName = "ZFROMJID")]
		public string From_ID { get; private set; }

		/// <summary>
		/// The name the sender gave his own WhatsApp profile.
		/// </summary>
		[MappingField(FieldName = "ZPUSHNAME")]
		public string DeviceName { get; private set; }

		[MappingField(FieldName = "ZTEXT")]
		public string Text { get; set; }

		[MappingField(FieldName = "ZTOJID")]
		public string To_ID { get; private set; }

		/// <summary>
		/// The partner name of the message's chat session.
		/// </summary>
		public string ChatName
		{
			get
			{
				// A missing chat or chat name is cached as an empty string, which is non-null, so
				// the lookup runs at most once.
				if (_chatName == null)
				{
					var chat = Chat.Deserialize(Manager, SessionNo);
					_chatName = chat == null ? string.Empty : chat.ChatName ?? string.Empty;
				}
				return _chatName;
			}
		}

		public IWhatsAppAttachment Attachment
		{
			get
			{
				// The loaded flag caches a null result too, so a message without an attachment is
				// queried only once. A message without an ID never loads and always yields null.
				if (!_attachmentLoaded && ID.HasValue)
				{
					_attachment = WhatsApp2.Attachment.Deserialize(Manager, ID.Value);
					_attachmentLoaded = true;
				}
				return _attachment;
			}
		}

		internal static Message[] Deserialize(IDataAccess dataAccess, WhatsAppSearchCriterias searchCriteria)
		{
			// A null search criteria passes an empty filter array, which means no condition on the
			// rows.
			return dataAccess.Serializer.DeserializeArray<Message>(searchCriteria == null ? new Filter[0] : searchCriteria.DeserializationFilter);
		}

		/// <summary>
		/// The messages of one chat session.
		/// </summary>
		internal static Message[] Deserialize(IDataAccess dataAccess, uint chatID)
		{
			// Matches the rows whose chat session equals a chat's Z_PK, the same column as
			// SessionNo.
			return dataAccess.Serializer.DeserializeArray<Message>(new Filter("ZCHATSESSION", chatID));
		}

		public void Destroy()
		{
			this.Manager.Serializer.Destroy(this);
		}
	}
}
