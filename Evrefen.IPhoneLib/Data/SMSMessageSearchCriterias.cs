/*
 * Collects optional SMS search values and turns the ones that are set into serializer filters. A
 * caller sets any subset of the properties and then reads DeserializationFilter, which rebuilds
 * the array from the current values on every read. Null or blank text values and unset nullable
 * values add no filter, so a criteria object with nothing set yields an empty array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data
{
    [Serializable]
    public class SMSMessageSearchCriterias : ISearchCriterias
    {
        public string Text
        {
            get;
            set;
        }
        public string FromPhoneNumber
        {
            get;
            set;
        }
        public DateTime? ReceivedDate
        {
            get;
            set;
        }
        public string Subject
        {
            get;
            set;
        }
        public bool?  Read
        {
            get;
            set;
        }
        public ISMSGroupMember GroupMember
        {
            get;
            set;
        }
        public int? GroupID
        {
            get;
            set;
        }
        public int? MessageGroupID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type of the message.
        /// </summary>
        /// <value>
        /// The type of the message.
        /// </value>
        public MessageType? MessageType
        {
            get;
            set;
        }
    
        /// <summary>
        /// Text, Subject and FromPhoneNumber match as substrings of the text, subject and address
        /// columns.
        /// </summary>
        public Filter[] DeserializationFilter
        {
            get
            {
                var filters = new List<Filter>();

                if (!this.Text.IsNullOrTrimmedEmpty())
                    filters.Add(new Filter("text", this.Text, FilterType.PartOf));

                if (!this.Subject.IsNullOrTrimmedEmpty())
                    filters.Add(new Filter("subject", this.Subject, FilterType.PartOf));

                if (!this.FromPhoneNumber.IsNullOrTrimmedEmpty())
                    filters.Add(new Filter("address", this.FromPhoneNumber, FilterType.PartOf));

                // Read has three states: null adds no filter, true filters on "1" and false on
                // "0".
                if (Read.HasValue)
                    filters.Add(new Filter("read", Read.Value ? "1" : "0"));

                if (ReceivedDate.HasValue)
                {
                    // A date selects the 24 hours that start at ReceivedDate itself, and the time
                    // of day is kept. For example, 2 March 10:00 gives date >= 2 March 10:00 and
                    // date < 3 March 10:00, both converted with ToUnixDateTime.
                    filters.Add(new Filter("date", this.ReceivedDate.Value.ToUnixDateTime(), FilterType.GreaterEqual));
                    filters.Add(new Filter("date", this.ReceivedDate.Value.AddDays(1).ToUnixDateTime(), FilterType.Lesser));
                }

                // GroupMember takes precedence over GroupID, and GroupID over MessageGroupID; only
                // the first one set filters the group.
                if (GroupMember != null)
                    filters.Add(new Filter("group_id", this.GroupMember.GroupID));
                else if(this.GroupID.HasValue)
                    filters.Add(new Filter("group_id", this.GroupID.Value));
                else if (this.MessageGroupID.HasValue)
                    filters.Add(new Filter("group_id", this.MessageGroupID.Value));

                // The is_madrid filter is added only when the device reports major version 5 or
                // later; on older versions MessageType is ignored. It filters on 1 for iMessage
                // and on 0 for any other type.
                if (this.MessageType.HasValue && DeviceManager.GetInstance().SystemVersion.ProductVersion.Major >= 5)
                    filters.Add(new Filter("is_madrid", this.MessageType.GetValueOrDefault() == Evrefen.IPhoneLib.Data.MessageType.iMessage && this.MessageType.HasValue ? 1 : 0));

                return filters.ToArray();
            }
        }
    }
}
