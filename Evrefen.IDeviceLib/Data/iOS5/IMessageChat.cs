using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Evrefen.Common;
using Evrefen.Common.PList;
using Evrefen.Common.PList.Container;
using Evrefen.Common.PList.Primitives;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Field = Evrefen.Serialization.Attributes.MappingFieldAttribute;
using TableName = Evrefen.Serialization.Attributes.TableAttribute;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib.Data.iOS5 
{
	/// <summary>
	/// Represent a SMS chat.
	/// </summary>
	[Serializable]
	[TableName(TableName = "madrid_chat")]
	internal class IMessageChat : DataBase, IIMessageChat, ISerialize
	{
		/// <summary>
		/// Gets the primary key.
		/// </summary>
		[Field(FieldName = "rowid", IsPrimaryKey = true, IsIdentity = true)]
		public UInt32 ID { get; private set; }

		/// <summary>
		/// Gets or sets the chat style (group or single)
		/// </summary>
		[Field]
		public MessageStyle Style { get; set; }

		/// <summary>
		/// Gets or sets the chat state.
		/// </summary>
		[Field]
		public UInt32 State { get; set; }

		/// <summary>
		/// Gets or sets the account unique ID.
		/// </summary>
		[Field(FieldName = "account_id")]
		public String AccountID { get; set; }

		/// <summary>
		/// Gets or sets the byte array containing chat properties.
		/// </summary>
		[Field]
		private Byte[] Properties { get; set; }

		/// <summary>
		/// Gets the additional properties when parsed from config
		/// </summary>
		private PlistRoot Config
		{
			get
			{
				try
				{
					// The blob is parsed again on every access. A null or malformed Properties
					// value is logged and gives null.
					return PlistRoot.Load(new MemoryStream(Properties));
				}
				catch(Exception ex)
				{
					Trace.WriteLine(null, TraceLevel.Error, ex);
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the chat placeholder time in seconds since 1970.
		/// </summary>
		public Double? TimeSince1970
		{
			get
			{
				// Config is read up to three times here, so the plist is parsed up to three times
				// per call.
				if(Config == null || !(Config.Root is PListDict))
				{
					return null;
				}
				foreach(var pair in (PListDict)Config.Root)
				{
					// The key is matched case-insensitively, and the first match that holds a real
					// value wins. A value that fails to convert is logged and the loop moves on to
					// later entries.
					if(pair.Key != null && pair.Key.Equals("CKPlaceholderTimeSince1970Property", StringComparison.InvariantCultureIgnoreCase)
					   && pair.Value is PListReal)
					{
						try
						{
							// The conversion uses the current thread culture, so the result may
							// depend on the machine's regional settings.
							return ((PListReal)pair.Value).ToDouble(Thread.CurrentThread.CurrentCulture);
						}
						catch(Exception ex)
						{
							Trace.WriteLine(null, TraceLevel.Error, ex);
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Gets or sets the identifier, ie. the most people you know on iMessage
		/// just on their own, and people you don't know with just the number as
		/// kind of a fallback.
		/// </summary>
		[Field(FieldName = "chat_identifier")]
		public String Identifier { get; set; }

		/// <summary>
		/// Gets or sets the service name, ie. iMessage or SMS.
		/// </summary>
		[Field(FieldName = "service_name")]
		public String Service { get; set; }

		/// <summary>
		/// Gets or sets the GUID.
		/// </summary>
		[Field]
		public String GUID { get; set; }

		/// <summary>
		/// Gets or sets the chat room name if the chat is a group chat and the chat room has a title.
		/// </summary>
		[Field(FieldName = "room_name")]
		public String ChatRoomName { get; set; }

		/// <summary>
		/// Gets or sets the account login, ie. your e-mail address or phone number.
		/// </summary>
		[Field(FieldName = "account_login")]
		public String AccountLogin { get; set; }

		/// <summary>
		/// Gets or sets the byte array containing chat participants.
		/// </summary>
		[Field]
		public Byte[] Participants { get; set; }

		/// <summary>
		/// Initializes a new instance of the IMessageChat class.
		/// </summary>
		/// <param name="dataAccess">The data access.</param>
		private IMessageChat(IDataAccess dataAccess) : base(dataAccess)
		{

		}

		/// <summary>
		/// Deserializes the specified data access.
		/// </summary>
		/// <param name="dataAccess">The data access.</param>
		/// <param name="id">The id.</param>
		/// <returns>deserialized object</returns>
		public static IMessageChat Deserialize(IDataAccess dataAccess, UInt32 id)
		{
			return dataAccess.Serializer.Deserialize<IMessageChat>(new Filter("rowid", id));
		}

		/// <summary>
		/// Deserializes the message chat from accountId.
		/// </summary>
		/// <param name="dataAccess">The data access.</param>
		/// <param name="accountId">The account identifier.</param>
		/// <returns>deserialized objects</returns>
		public static IMessageChat[] Deserialize(IDataAccess dataAccess, String accountId)
		{
			return dataAccess.Serializer.DeserializeArray<IMessageChat>(new Filter("account_id", accountId));
		}

		/// <summary>
		/// Serializes this instance.
		/// </summary>
		public virtual void Serialize()
		{
			Manager.Serializer.Serialize(this);
		}
	}
}
