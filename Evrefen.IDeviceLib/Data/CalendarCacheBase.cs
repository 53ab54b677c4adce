using System;
using System.Diagnostics;
using Evrefen.Serialization;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Static cache of the calendar database shared by all calendar rows: items, participants,
    /// locations, alarms and repetitions, read once per load in the format of the device's iOS
    /// version (6; 7 up to below 9.2; 9.2 and later, as DeviceCalendar routes them).
    /// </summary>
    internal abstract class CalendarCacheBase : DataBase
    {
        private static bool _initCache;
        private static bool _cacheFilled;
        private static readonly object _cacheLock = new object();

        internal static ICalendarItem[] CalendarItems { get; private set; }
        internal static ICalendarParticipant[] Participants { get; private set; }
        internal static ICalendarLocation[] Locations { get; private set; }
        internal static ICalendarAlarm[] CalendarAlarms { get; private set; }
        internal static ICalendarItemRepetition[] Repetitions { get; private set; }

        /// <summary>
        /// The date the calendar database counts its seconds from.
        /// </summary>
        protected static readonly DateTime CalendarOffset = new DateTime(2001, 1, 1, 0, 0, 0);

        static CalendarCacheBase()
        {
            InitCacheObjects();
        }

        protected internal CalendarCacheBase(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        protected internal void InitOrUpdateCache(bool update = false)
        {
            if (_initCache || !update && _cacheFilled)
                return;
            lock (_cacheLock)
            {
                ClearCache();
                _initCache = true;
                try
                {
                    // The parts come first: the items look them up while they are read.
                    var version = Device.ProductVersion;
                    if (version.Major == 6)
                    {
                        Participants = iOS6.CalendarParticipant.Deserialize(Manager);
                        Locations = iOS6.CalendarLocation.Deserialize(Manager);
                        CalendarAlarms = iOS6.CalendarAlarm.Deserialize(Manager);
                        Repetitions = iOS6.CalendarItemRepetition.Deserialize(Manager);
                        CalendarItems = iOS6.CalendarItem.Deserialize(Manager);
                    }
                    else if (version.Major >= 7 && version < new Version(9, 2))
                    {
                        Participants = iOS7.CalendarParticipant.Deserialize(Manager);
                        Locations = iOS7.CalendarLocation.Deserialize(Manager);
                        CalendarAlarms = iOS7.CalendarAlarm.Deserialize(Manager);
                        Repetitions = iOS7.CalendarItemRepetition.Deserialize(Manager);
                        CalendarItems = iOS7.CalendarItem.Deserialize(Manager);
                    }
                    else if (version.Major >= 9)
                    {
                        Participants = iOS9_2.CalendarParticipant.Deserialize(Manager);
                        Locations = iOS9_2.CalendarLocation.Deserialize(Manager);
                        CalendarAlarms = iOS9_2.CalendarAlarm.Deserialize(Manager);
                        Repetitions = iOS9_2.CalendarItemRepetition.Deserialize(Manager);
                        CalendarItems = iOS9_2.CalendarItem.Deserialize(Manager);
                    }
                    _cacheFilled = true;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }
                _initCache = false;
            }
        }

        internal static void ClearCache()
        {
            lock (_cacheLock)
            {
                _initCache = false;
                _cacheFilled = false;
                InitCacheObjects();
            }
        }

        internal static void ClearCalendarItemsCache()
        {
            CalendarItems = new ICalendarItem[0];
            _cacheFilled = false;
        }

        private static void InitCacheObjects()
        {
            CalendarItems = new ICalendarItem[0];
            Participants = new ICalendarParticipant[0];
            Locations = new ICalendarLocation[0];
            CalendarAlarms = new ICalendarAlarm[0];
            Repetitions = new ICalendarItemRepetition[0];
        }
    }
}
