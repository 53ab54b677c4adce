using System;
using System.Collections.Generic;
using Evrefen.Serialization.Helper;
using Evrefen;

namespace Evrefen.IPhoneLib.Data
{
	/// <summary>
	/// The search criterias for mail messages.
	/// </summary>
	[Serializable]
	public class MailMessageSearchCriterias : ISearchCriterias
	{
		/// <summary>
		/// Subject of the mail.
		/// </summary>
		public string Subject { get; set; }
		/// <summary>
		/// Receivers of the mail.
		/// </summary>
		public string To { get; set; }
		/// <summary>
		/// Cc of the mail.
		/// </summary>
		public string Cc { get; set; }
		/// <summary>
		/// Bcc of the mail.
		/// </summary>
		public string Bcc { get; set; }
		/// <summary>
		/// ID of the mailbox.
		/// </summary>
		public int MailboxID { get; set; }
		/// <summary>
		/// Delete status of the mail.
		/// </summary>
		public bool? Deleted { get; set; }
		/// <summary>
		/// Read status of the mail.
		/// </summary>
		public bool? Read { get; set; }
		/// <summary>
		/// Date the mail was received.
		/// </summary>
		public DateTime? ReceivedDate { get; set; }
		/// <summary>
		/// Date the mail was sent.
		/// </summary>
		public DateTime? SentDate { get; set; }
		/// <summary>
		/// Sender of the mail.
		/// </summary>
		public string Sender { get; set; }
		/// <summary>
		/// The Mailbox instance.
		/// </summary>
		public IMailbox Mailbox { get; set; }
		/// <summary>
		/// The body of the mail
		/// </summary>
		public string Body { get; set; }
		/// <summary>
		/// Initializes a new instance of the <see cref="MailMessageSearchCriterias" /> class.
		/// </summary>
		public MailMessageSearchCriterias()
			: base()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="MailMessageSearchCriterias" /> class.
		/// </summary>
		/// <param name="mailbox">The mailbox to search in.</param>
		public MailMessageSearchCriterias(IMailbox mailbox)
			: this()
		{
			this.Mailbox = mailbox;
		}

		/// <summary>
		/// Returns an array with database filters.
		/// </summary>
		public Filter[] DeserializationFilter
		{
			// Builds a fresh array on each read. Only criteria that are set add a filter, so a
			// default instance yields an empty array.
			get
			{
				List<Filter> filters = new List<Filter>();
				// Text criteria use case-insensitive matching; a value that fails this check, such
				// as null, adds no filter.
				if (!this.Subject.IsNullOrTrimmedEmpty())
				{
					filters.Add(new Filter("subject", Subject, FilterType.PartOf));
				}
				if (!this.Sender.IsNullOrTrimmedEmpty())
				{
					filters.Add(new Filter("sender", this.Sender, FilterType.PartOf));
				}
				if (!this.To.IsNullOrTrimmedEmpty())
				{
					filters.Add(new Filter("_to", this.To, FilterType.PartOf));
				}
				if (!this.Cc.IsNullOrTrimmedEmpty())
				{
					filters.Add(new Filter("Cc", this.Cc, FilterType.PartOf));
				}
				if (!this.Bcc.IsNullOrTrimmedEmpty())
				{
					filters.Add(new Filter("Bcc", this.Bcc, FilterType.PartOf));
				}
				if (this.Deleted != null)
				{
					// Null leaves the status out of the search; true and false are compared as the
					// strings "1" and "0".
					filters.Add(new Filter("deleted", this.Deleted.Value ? "1" : "0"));
				}
				if (this.Read != null)
				{
					filters.Add(new Filter("read", this.Read.Value ? "1" : "0"));
				}
				if (this.ReceivedDate != null)
				{
					// Two inclusive bounds on the same column select a 24-hour window starting at
					// the given time. With a midnight value the next midnight also matches, since
					// both ends use or-equal.
					filters.Add(new Filter("date_received", this.ReceivedDate.Value.ToUnixDateTime(), FilterType.GreaterEqual));
					filters.Add(new Filter("date_received", this.ReceivedDate.Value.AddDays(1).ToUnixDateTime(), FilterType.LesserEqual));
				}
				if (this.SentDate != null)
				{
					filters.Add(new Filter("date_sent", this.SentDate.Value.ToUnixDateTime(), FilterType.GreaterEqual));
					filters.Add(new Filter("date_sent", this.SentDate.Value.AddDays(1).ToUnixDateTime(), FilterType.LesserEqual));
				}
				if (this.Mailbox != null)
				{
					// Mailbox filtering goes by the Mailbox instance's ID; without an instance no
					// mailbox filter is added.
					filters.Add(new Filter("mailbox", this.Mailbox.ID));
				}
				return filters.ToArray();
			}
		}
	}
}
