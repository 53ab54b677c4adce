/*
 * Collects optional mail search fields and turns them into an array of Filter objects for the
 * deserializer. Each field that is set adds filters on its own, and unset fields add nothing, so a
 * fresh instance yields an empty array. Text fields match as substrings, flags match "1" or "0",
 * and dates become one-day ranges. A mailbox matches by its ID.
 */
using System;
using System.Collections.Generic;
using Evrefen.Serialization.Helper;
using Evrefen.Serialization;

namespace Evrefen.IDeviceLib.Data
{
    [Serializable]
    public class MailMessageSearchCriterias : ISearchCriterias
    {
        public string Subject
        {
            get;
            set;
        }

        public string To
        {
            get;
            set;
        }

        public string Cc
        {
            get;
            set;
        }

        public string Bcc
        {
            get;
            set;
        }

        public int MailboxID
        {
            get;
            set;
        }

        public bool? Deleted
        {
            get;
            set;
        }

        public bool? Read
        {
            get;
            set;
        }

        public DateTime? ReceivedDate
        {
            get;
            set;
        }

        public DateTime? SentDate
        {
            get;
            set;
        }

        public string Sender
        {
            get;
            set;
        }

        public IMailbox Mailbox
        {
            get;
            set;
        }

        public string Body
        {
            get;
            set;
        }

        public MailMessageSearchCriterias()
        {

        }

        public MailMessageSearchCriterias(IMailbox mailbox)
        {
            Mailbox = mailbox;
        }

        /// <summary>
        /// Built anew on every read, so changes to the fields show up at once. The filters are
        /// listed in a fixed order that does not depend on the order the fields were set.
        /// </summary>
        public Filter[] DeserializationFilter
        {
            get
            {
                List<Filter> filters = new List<Filter>();

                // Strings that are null or only whitespace are skipped. Any other text becomes a
                // PartOf filter on its column.
                if (!Subject.IsNullOrTrimmedEmpty())
                {
                    filters.Add(new Filter("subject", Subject, FilterType.PartOf));
                }

                if (!Sender.IsNullOrTrimmedEmpty())
                {
                    filters.Add(new Filter("sender", Sender, FilterType.PartOf));
                }

                if (!To.IsNullOrTrimmedEmpty())
                {
                    filters.Add(new Filter("_to", To, FilterType.PartOf));
                }

                if (!Cc.IsNullOrTrimmedEmpty())
                {
                    filters.Add(new Filter("Cc", Cc, FilterType.PartOf));
                }

                if (!Bcc.IsNullOrTrimmedEmpty())
                {
                    filters.Add(new Filter("Bcc", Bcc, FilterType.PartOf));
                }

                // The flag is sent as the string "1" or "0", not as a number.
                if (Deleted != null)
                {
                    filters.Add(new Filter("deleted", Deleted.Value ? "1" : "0"));
                }

                if (Read != null)
                {
                    filters.Add(new Filter("read", Read.Value ? "1" : "0"));
                }

                if (ReceivedDate != null)
                {
                    // The two filters give the half-open range [date, date + 1 day) in Unix time.
                    // A midnight value thus matches that whole calendar day, while a value with a
                    // time of day matches from that time up to the same time next day.
                    filters.Add(new Filter("date_received", ReceivedDate.Value.ToUnixDateTime(), FilterType.GreaterEqual));
                    filters.Add(new Filter("date_received", ReceivedDate.Value.AddDays(1).ToUnixDateTime(), FilterType.Lesser));
                }

                if (SentDate != null)
                {
                    filters.Add(new Filter("date_sent", SentDate.Value.ToUnixDateTime(), FilterType.GreaterEqual));
                    filters.Add(new Filter("date_sent", SentDate.Value.AddDays(1).ToUnixDateTime(), FilterType.Lesser));
                }

                if (Mailbox != null)
                {
                    // Filters by the mailbox's ID only, not by the mailbox object.
                    filters.Add(new Filter("mailbox", Mailbox.ID));
                }

                return filters.ToArray();
            }
        }
    }
}
