/*
 * Turns optional SMS search fields into Filter objects for the deserializer. The column names and
 * value forms for the read flag and message type depend on the current device's major version.
 * Text fields match as substrings, and the date becomes a one-day range. Only one group filter is
 * added, chosen by precedence.
 */
using System;
using System.Collections.Generic;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data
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

        public bool? Read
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

        public MessageType? MessageType
        {
            get;
            set;
        }

        /// <summary>
        /// Queries the device's product version on each read wherever Read or MessageType is set,
        /// so a device instance is needed then. Fields left unset add no filter.
        /// </summary>
        public Filter[] DeserializationFilter
        {
            get
            {
                List<Filter> filters = new List<Filter>();

                if (!Text.IsNullOrTrimmedEmpty())
                {
                    filters.Add(new Filter("text", Text, FilterType.PartOf));
                }

                if (!Subject.IsNullOrTrimmedEmpty())
                {
                    filters.Add(new Filter("subject", Subject, FilterType.PartOf));
                }

                if (!FromPhoneNumber.IsNullOrTrimmedEmpty())
                {
                    filters.Add(new Filter("address", FromPhoneNumber, FilterType.PartOf));
                }

                // Major 5 matches "read" against the strings "1" and "0", and 6 or later matches
                // "is_read" against the ints 1 and 0. Below 5, Read adds no filter.
                if (Read != null)
                {
                    if (Device.GetInstance().ProductVersion.Major == 5)
                    {
                        filters.Add(new Filter("read", Read.Value ? "1" : "0"));
                    }
                    else if (Device.GetInstance().ProductVersion.Major >= 6)
                    {
                        filters.Add(new Filter("is_read", Read.Value ? 1 : 0));
                    }
                }

                // Gives the half-open range [date, date + 1 day) in Unix time on the "date"
                // column.
                if (ReceivedDate.HasValue)
                {
                    filters.Add(new Filter("date", ReceivedDate.Value.ToUnixDateTime(), FilterType.GreaterEqual));
                    filters.Add(new Filter("date", ReceivedDate.Value.AddDays(1).ToUnixDateTime(), FilterType.Lesser));
                }

                // A group member takes precedence, then GroupID, then MessageGroupID.
                if (GroupMember != null)
                {
                    filters.Add(new Filter("group_id", GroupMember.GroupID));
                }
                else if (GroupID != null)
                {
                    filters.Add(new Filter("group_id", GroupID.Value));
                }
                else if (MessageGroupID != null)
                {
                    filters.Add(new Filter("group_id", MessageGroupID.Value));
                }

                // Major 5 maps iMessage to is_madrid 1 and any other type to 0. Version 6 or later
                // instead requires Service to equal "iMessage", or for other types not to equal
                // it. Below 5, the type adds no filter.
                if (MessageType != null)
                {
                    if (Device.GetInstance().ProductVersion.Major == 5)
                    {
                        filters.Add(new Filter("is_madrid", (MessageType.Value == Data.MessageType.iMessage) ? 1 : 0));
                    }
                    else if (Device.GetInstance().ProductVersion.Major >= 6)
                    {
                        filters.Add(new Filter("Service", "iMessage", (MessageType.Value == Data.MessageType.iMessage) ? FilterType.Equal : FilterType.Not));
                    }
                }

                return filters.ToArray();
            }
        }
    }
}
