using System;
using System.Collections.Generic;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Search criteria for the chats of the iOS 6+ message database (ShortMessage.DeserializeAll):
    /// the filter names are the ones DeserializeAll turns into clauses (service_name, text, subject,
    /// address, date_read, date).
    /// </summary>
    [Serializable]
    public class ShortMessageSearchCriterias : ISearchCriterias
    {
        private Filter[] _filters;

        public string Text { get; set; }

        public string Subject { get; set; }

        public string FromPhoneNumber { get; set; }

        public DateTime? ReceivedDate { get; set; }

        public bool? Read { get; set; }

        public MessageType? MessageType { get; set; }

        /// <summary>
        /// Built once on first read: DeserializeAll makes the parameter names unique on the array
        /// and then passes the same array as the query parameters.
        /// </summary>
        public Filter[] DeserializationFilter
        {
            get
            {
                if (_filters != null)
                    return _filters;
                var filters = new List<Filter>();
                if (MessageType != null)
                    filters.Add(new Filter("service_name", "iMessage", MessageType.Value == Data.MessageType.iMessage ? FilterType.Equal : FilterType.Not));
                if (!Text.IsNullOrTrimmedEmpty())
                    filters.Add(new Filter("text", Text, FilterType.PartOf));
                if (!Subject.IsNullOrTrimmedEmpty())
                    filters.Add(new Filter("subject", Subject, FilterType.PartOf));
                if (!FromPhoneNumber.IsNullOrTrimmedEmpty())
                    filters.Add(new Filter("address", FromPhoneNumber, FilterType.PartOf));
                // Unread: date_read = 0 (received only); read: date_read <> 0.
                if (Read != null)
                    filters.Add(new Filter("date_read", 0, Read.Value ? FilterType.Not : FilterType.Equal));
                // The day from midnight to midnight in the database's seconds since 2001.
                if (ReceivedDate.HasValue)
                {
                    filters.Add(new Filter("date", Helpers.FixToUnixDateTime(ReceivedDate.Value.ToUnixDateTime()), FilterType.GreaterEqual));
                    filters.Add(new Filter("date", Helpers.FixToUnixDateTime(ReceivedDate.Value.AddDays(1).ToUnixDateTime()), FilterType.Lesser));
                }
                return _filters = filters.ToArray();
            }
        }
    }
}
