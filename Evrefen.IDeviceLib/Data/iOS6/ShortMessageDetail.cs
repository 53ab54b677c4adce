using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using LumiSoft.Net.Mime.vCard;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS6
{
	/// <summary>
	/// One message of a chat in the message database (iOS 6 and later).
	/// </summary>
	[Serializable]
	[Table(TableName = "message")]
	internal class ShortMessageDetail : DataBase, IShortMessageDetail
	{
		private IIMessageAttachment[] _attachment;

		private ShortMessageDetail(IDataAccess dataAccess) : base(dataAccess) { }

		[MappingField(FieldName = "rowid", IsIdentity = true, IsPrimaryKey = true)]
		public uint ID { get; private set; }

		[MappingField(FieldName = "version")]
		public uint Version { get; private set; }

		[MappingField(FieldName = "type")]
		public uint Type { get; private set; }

		[MappingField(FieldName = "service")]
		public string Service { get; private set; }

		/// <summary>
		/// "e:" followed by a mail address or "p:" followed by a phone number.
		/// </summary>
		[MappingField(FieldName = "account")]
		public string Account { get; private set; }

		[MappingField(FieldName = "account_guid")]
		public string AccountGUID { get; private set; }

		[MappingField(FieldName = "guid")]
		public string GUID { get; private set; }

		[MappingField(FieldName = "date")]
		private double DateInternal { get; set; }

		[MappingField(FieldName = "date_read")]
		private double DateReadInternal { get; set; }

		[MappingField(FieldName = "date_delivered")]
		private double DateDeliveredInternal { get; set; }

		public DateTime Date { get { return ToDateTime(DateInternal); } }

		public DateTime Date_Read { get { return ToDateTime(DateReadInternal); } }

		public DateTime Date_Delivered { get { return ToDateTime(DateDeliveredInternal); } }

		public string DateToShortDateTime
		{
			get { return "{0} {1}".FormatPlaceHolders(Date.ToShortDateString(), Date.ToShortTimeString()); }
		}

		[MappingField(FieldName = "text")]
		public string Text { get; private set; }

		[MappingField(FieldName = "subject")]
		public string Subject { get; private set; }

		/// <summary>
		/// Two-letter region code, e.g. "de".
		/// </summary>
		[MappingField(FieldName = "country")]
		public string Country { get; private set; }

		public CultureInfo CountryCulture
		{
			get
			{
				if (Country.IsNullOrTrimmedEmpty())
					return null;
				// The region part after the last '-' is compared with Country. Example: "de-DE"
				// gives "DE", which matches "de". A region shared by several languages returns
				// whichever culture is enumerated first. A name without '-' is compared whole. No
				// match gives null.
				return CultureInfo.GetCultures(CultureTypes.SpecificCultures).FirstOrDefault(c =>
					string.Equals(c.Name.Substring(c.Name.LastIndexOf('-') + 1), Country, StringComparison.InvariantCultureIgnoreCase));
			}
		}

		[MappingField(FieldName = "is_read")]
		public bool IsRead { get; private set; }

		[MappingField(FieldName = "is_from_me")]
		private bool IsFromMe { get; set; }

		public MessageMode Mode
		{
			get { return IsFromMe ? MessageMode.Sent : MessageMode.Received; }
		}

		public bool IsSentViaEmail
		{
			// Relies on the "e:" prefix of Account. A null account counts as not sent by mail.
			get { return Account != null && Account.StartsWith("e:", StringComparison.InvariantCultureIgnoreCase); }
		}

		public IIMessageAttachment[] Attachment
		{
			// Loaded on first access and kept, so later changes to the attachment rows are not
			// seen.
			get { return _attachment ?? (_attachment = ShortMessageAttachment.Deserialize(Manager, ID)); }
		}

		public Image[] ImageAttachments
		{
			// Attachments that are not images, or that fail to decode, are dropped, so this can be
			// shorter than Attachment.
			get { return Attachment.Where(a => a.IsImageFile).Select(a => a.FileAsImage).Where(i => i != null).ToArray(); }
		}

		public TextReader[] TextAttachments
		{
			get { return Attachment.Where(a => a.IsTextFile).Select(a => a.FileAsText).Where(t => t != null).ToArray(); }
		}

		public List<vCard>[] VCardAttachments
		{
			get { return Attachment.Where(a => a.IsVCardFile).Select(a => a.FileAsVCard).ToArray(); }
		}

		/// <summary>
		/// Seconds since 2001 up to iOS 10, nanoseconds since 2001 from iOS 11 on.
		/// </summary>
		private static DateTime ToDateTime(double value)
		{
			// Seconds since 2001 stay below 1e11 for thousands of years, while nanoseconds pass it
			// 100 seconds after 2001. Example: 6e17 becomes 6e8 seconds.
			if (value > 1e11)
				value /= 1e9;
			return Helpers.FixFromUnixDateTime(value).FromUnixDateTime();
		}

		/// <summary>
		/// The messages of the given chat rows that match the text and subject of the search.
		/// </summary>
		internal static ShortMessageDetail[] Deserialize(IDataAccess dataAccess, ShortMessageSearchCriterias searchCriteria, List<ChatMessageJoin> messages)
		{
			if (dataAccess == null)
				throw new ArgumentNullException("dataAccess");
			// Returns before building the query because "IN ()" with no values is not valid SQL.
			if (messages == null || messages.Count == 0)
				return new ShortMessageDetail[0];

			var filters = new List<Filter>();
			var query = new StringBuilder("SELECT m.* FROM message m WHERE m.rowid IN (");
			for (int i = 0; i < messages.Count; i++)
			{
				// Builds one parameter per message, e.g. "@id0, @id1, @id2", and the values are
				// bound through filters.
				query.Append(i == 0 ? "@id" : ", @id").Append(i);
				filters.Add(new Filter("id" + i, messages[i].MessageID));
			}
			query.Append(") ");
			if (searchCriteria != null)
			{
				// Only the text and subject filters apply, and any other criteria are ignored.
				// Limiting to these two names keeps the column name written into the SQL to a
				// known value.
				foreach (Filter filter in searchCriteria.DeserializationFilter.Where(f => f.FilterName == "text" || f.FilterName == "subject"))
				{
					// The pattern comes from the filter value, so wildcards must already be in it.
					query.AppendFormat("AND m.{0} LIKE @{1} ", filter.FilterName, filter.FilterWhereName);
					filters.Add(filter);
				}
			}
			return dataAccess.Serializer.DeserializeArray<ShortMessageDetail>(dataAccess.Store.ExecuteSQL(query.ToString(), filters));
		}
	}
}
