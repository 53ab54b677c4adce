/*
 * Reads a device's calendar database through the DeviceDataAccess base and serves calendars and
 * their items from in-memory caches. GetCalendars fills a static calendar array that every
 * instance shares, choosing a deserializer by the device's product version. GetCalendar,
 * GetAllCalendarItems and GetCalendarItems each trigger that load when the shared array is null or
 * empty. The flattened item list lives per instance. ClearCache empties both caches together with
 * CalendarCacheBase.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Evrefen.IDeviceLib.Data;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib
{
    [Serializable]
    public class DeviceCalendar : DeviceDataAccess
    {
        /// <summary>
        /// Static, so one calendar array is shared by every DeviceCalendar instance whatever its
        /// device; it is replaced under _calendarCacheLock and read without it.
        /// </summary>
        private static volatile ICalendar[] _cachedCalendars;
        /// <summary>
        /// Per-instance flattening of every cached calendar's Items, reused until a reload or a
        /// cache clear sets it to null.
        /// </summary>
        private List<ICalendarItem> _calendarItems;

        /// <summary>
        /// Hands the base the calendar database path plus its two companion paths from
        /// DeviceDirectories.
        /// </summary>
        internal DeviceCalendar(Device device, string tempPath)
            : base(DatabaseType.Calendar, device, tempPath, DeviceDirectories.GetCalendarDatabasePath(device),
        new[] { DeviceDirectories.GetCalendar_WALDatabasePath(device), DeviceDirectories.GetCalendar_SHMDatabasePath(device) })
        {
        }

        public ICalendar GetCalendar(uint calendarId)
        {
            Trace.WriteLine(TraceLevel.Info, "GetCalendar =>");
            try
            {
                Trace.WriteLine(TraceLevel.Verbose, "CalendarId: {0}".Format(calendarId));
                // A null cache is loaded through GetCalendars; the returned copy is ignored and
                // the shared field is searched instead.
                if (_cachedCalendars == null)
                {
                    // Load Cache
                    Trace.WriteLine(TraceLevel.Verbose, "Load calendars into cache");
                    GetCalendars();
                }
                // Still null when GetCalendars returned early because the backup was not
                // accessible.
                if (_cachedCalendars == null) return null;
                // Return from Cache
                Trace.WriteLine(TraceLevel.Verbose, "Get from cache");
                return _cachedCalendars.FirstOrDefault(c => c.Id == calendarId);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(TraceLevel.Error, ex);
            }
            finally
            {
                Trace.WriteLine(TraceLevel.Info, "GetCalendar <=");
            }
            return null;
        }

        public ICalendar[] GetCalendars(bool reload = false)
        {
            Trace.WriteLine(TraceLevel.Info, "GetCalendars =>");
            Trace.WriteLine(TraceLevel.Verbose, "Reload: {0}".Format(reload));
            // The volatile field is read once so that the null check and the filtering use the
            // same array.
            ICalendar[] cached = _cachedCalendars;
            if (!reload && cached != null)
            {
                // Return from Cache
                Trace.WriteLine(TraceLevel.Verbose, "Get from cache");
                // Null entries are filtered only on this cached path; a fresh load returns a
                // copy of the shared array.
                return cached.Where(c => c != null).ToArray();
            }

            ICalendar[] calendars;
            lock (_calendarCacheLock)
            {
                // Checked again inside the lock because another thread may have loaded the cache
                // since the unlocked check; a reload clears everything, items included, before
                // ReInitialize.
                if (reload || _cachedCalendars == null)
                {
                    ClearCache();
                    ReInitialize();
                }

                if (!IsBackupAccessible)
                {
                    Trace.WriteLine(TraceLevel.Verbose, "No local copy of the calendar database exists.");
                    return new ICalendar[0];
                }

                // An empty array is deserialized again on the next call, so a load that failed or
                // found nothing is retried rather than cached.
                if (_cachedCalendars == null || _cachedCalendars.Length == 0)
                {
                    try
                    {
                        // Version 6.x uses the iOS6 reader, 7.0 through 9.1.x the iOS7 reader, and
                        // 9.2 or later the iOS9_2 reader; for example 9.1 is below Version(9, 2)
                        // and takes the iOS7 branch. Anything below 6 yields an empty array.
                        if (Device.ProductVersion.Major == 6)
                        {
                            Data.iOS6.Calendar[] cachedCalendars = Data.iOS6.Calendar.Deserialize(Database);
                            _cachedCalendars = new ICalendar[cachedCalendars.Length];
                            cachedCalendars.CopyTo(_cachedCalendars, 0);
                        }
                        else if ((Device.ProductVersion.Major >= 7) && (Device.ProductVersion < new Version(9, 2)))
                        {
                            Data.iOS7.Calendar[] cachedCalendars = Data.iOS7.Calendar.Deserialize(Database);
                            _cachedCalendars = new ICalendar[cachedCalendars.Length];
                            cachedCalendars.CopyTo(_cachedCalendars, 0);
                        }
                        else if ((Device.ProductVersion.Major >= 9))
                        {
                            Data.iOS9_2.Calendar[] cachedCalendars = Data.iOS9_2.Calendar.Deserialize(Database);
                            _cachedCalendars = new ICalendar[cachedCalendars.Length];
                            cachedCalendars.CopyTo(_cachedCalendars, 0);
                        }
                        else
                        {
                            _cachedCalendars = new ICalendar[0];
                        }
                    }
                    catch (Exception ex)
                    {
                        // A deserialization error is logged and leaves an empty array, so callers
                        // get no calendars instead of an exception.
                        Trace.WriteLine(TraceLevel.Error, ex);
                        _cachedCalendars = new ICalendar[0];
                    }
                }
                calendars = _cachedCalendars.ToArray();
            }
            Trace.WriteLine(TraceLevel.Info, "GetCalendars <=");
            // This is a copy of the shared static array, so a later clear or reload does not
            // empty it for the caller.
            return calendars;
        }

        public ICalendarItem[] GetAllCalendarItems(bool reload = false)
        {
            Trace.WriteLine(TraceLevel.Info, "GetAllCalendarItems =>");
            // When no calendars are cached or a reload is asked for, the item list is dropped and
            // the calendars are reloaded, passing the caller's reload flag on.
            if (reload || _cachedCalendars == null || _cachedCalendars.Length == 0)
            {
                ClearCalendarItemsCache();
                GetCalendars(reload);
            }

            // An empty item list counts as uncached and is rebuilt on every call.
            if (!reload && _calendarItems != null && _calendarItems.Count > 0)
            {
                return _calendarItems.ToArray();
            }

            if (!IsBackupAccessible)
            {
                Trace.WriteLine(TraceLevel.Verbose, "No local copy of the calendar database exists.");
                return new ICalendarItem[0];
            }

            _calendarItems = new List<ICalendarItem>();
            if (_cachedCalendars != null)
            {
                foreach (ICalendar calendar in _cachedCalendars)
                {
                    // Items are appended calendar by calendar in cache order; two calendars with
                    // three and five items give a list of eight.
                    _calendarItems.AddRange(calendar.Items);
                }
            }

            Trace.WriteLine(TraceLevel.Verbose, "{0} calendar items found".FormatPlaceHolders(_calendarItems.Count));
            Trace.WriteLine(TraceLevel.Info, "GetAllCalendarItems <=");

            return _calendarItems.ToArray();
        }

        public ICalendarItem[] GetCalendarItems(uint calendarId, bool reload = false)
        {
            Trace.WriteLine(TraceLevel.Info, "GetCalendarItems =>");
            // Unlike GetAllCalendarItems, an empty or missing cache here always forces a full
            // reload, even when reload is false.
            if (reload || _cachedCalendars == null || _cachedCalendars.Length == 0)
            {
                GetCalendars(reload: true);
            }

            if (!IsBackupAccessible)
            {
                Trace.WriteLine(TraceLevel.Verbose, "No local copy of the calendar database exists.");
                return new ICalendarItem[0];
            }

            ICalendar cachedCalendar = null;
            if (_cachedCalendars != null)
            {
                // Ids are compared exactly; an unknown id gives an empty array rather than null.
                cachedCalendar = _cachedCalendars.FirstOrDefault(c => c.Id == calendarId);
            }
            Trace.WriteLine(TraceLevel.Verbose, "Calendar with id {0} {1}found".FormatPlaceHolders(calendarId, cachedCalendar == null ? "not " : null));
            Trace.WriteLine(TraceLevel.Verbose, "{0} calendar items found".FormatPlaceHolders(cachedCalendar == null ? 0 : cachedCalendar.Items.Length));
            Trace.WriteLine(TraceLevel.Info, "GetCalendarItems <=");
            return cachedCalendar == null ? new ICalendarItem[0] : cachedCalendar.Items;
        }


        /// <summary>
        /// Runs the base clear first, then drops the shared calendars, this instance's items and
        /// the CalendarCacheBase caches.
        /// </summary>
        internal override void ClearCache()
        {
            Trace.WriteLine(TraceLevel.Info, "DeviceCalendar ClearCache =>");
            base.ClearCache();

            if (_cachedCalendars != null)
            {
                // Zeroing the entries before dropping the reference also empties the array for
                // anyone still holding it, which the null filter in GetCalendars covers.
                Array.Clear(_cachedCalendars, 0, _cachedCalendars.Length);
            }
            _cachedCalendars = null;
            ClearCalendarItemsCache();

            CalendarCacheBase.ClearCache();
            Trace.WriteLine(TraceLevel.Info, "DeviceCalendar ClearCache <=");
        }

        /// <summary>
        /// Drops this instance's item list and also clears the item cache in CalendarCacheBase.
        /// </summary>
        private void ClearCalendarItemsCache()
        {
            if (_calendarItems != null)
            {
                _calendarItems.Clear();
            }
            _calendarItems = null;
            CalendarCacheBase.ClearCalendarItemsCache();
        }

        /// <summary>
        /// Fills the shared cache ahead of use with a forced reload, but does nothing when no
        /// backup is accessible.
        /// </summary>
        internal void PreInitialize()
        {
            if (!IsBackupAccessible)
            {
                return;
            }

            GetCalendars(true);
        }

        /// <summary>
        /// Static like the cache it guards, so loads and reloads are serialized across all
        /// instances.
        /// </summary>
        private static readonly object _calendarCacheLock = new object();
    }
}
