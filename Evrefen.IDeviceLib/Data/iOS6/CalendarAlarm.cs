/*
 * Maps a row of the alarm table to a calendar alarm, turning its stored trigger date and interval
 * into DateTime and TimeSpan values. Rows are read either as a filtered set or one at a time by
 * rowid.
 */
using System;
using Evrefen.Common;
using Evrefen.Serialization;
using Filter = Evrefen.Serialization.Helper.Filter;

namespace Evrefen.IDeviceLib.Data.iOS6
{
    [Serializable]
    [Serialization.Attributes.Table(TableName = "alarm")]
    internal class CalendarAlarm : CalendarCacheBase, ICalendarAlarm
    {
        [Serialization.Attributes.MappingField(FieldName = "rowid", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [Serialization.Attributes.MappingField(FieldName = "trigger_date")]
        private double? TriggerDateInternal { get; set; }

        public DateTime? TriggerDate
        {
            // Passes CalendarOffset from the cache base and two flags to the Unix-date extensions,
            // and the setter passes the same arguments back; a null column stays null in both
            // directions.
            get { return TriggerDateInternal == null ? (DateTime?)null : TriggerDateInternal.Value.FromUnixDateTime(CalendarOffset, true, true); }
            private set { TriggerDateInternal = value == null ? (double?)null : value.Value.ToUnixDateTime(CalendarOffset, true, true); }
        }

        [Serialization.Attributes.MappingField(FieldName = "trigger_interval")]
        private double? TriggerIntervalInternal { get; set; }

        public TimeSpan? TriggerInterval
        {
            // Stored as seconds, so 90.0 reads as 1 minute 30 seconds.
            get { return TriggerIntervalInternal == null ? (TimeSpan?)null : TimeSpan.FromSeconds(TriggerIntervalInternal.Value); }
            private set { TriggerIntervalInternal = value == null ? (double?)null : value.Value.TotalSeconds; }
        }

        [Serialization.Attributes.MappingField(FieldName = "owner_id")]
        public int OwnerId { get; set; }

        internal CalendarAlarm(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        internal static CalendarAlarm[] Deserialize(IDataAccess dataAccess)
        {
            // Reads only rows whose disabled column equals 0, combined with a Not filter on
            // calendar_owner_id against null.
            return dataAccess.Serializer.DeserializeArray<CalendarAlarm>(new Filter("disabled", 0),
                                                                          new Filter("calendar_owner_id", typeof(int?), null, Serialization.Helper.FilterType.Not));
        }

        internal static CalendarAlarm Deserialize(IDataAccess dataAccess, uint id)
        {
            // Looks up a single alarm by its rowid.
            return dataAccess.Serializer.Deserialize<CalendarAlarm>(new Filter("rowid", id));
        }
    }
}
