using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Evrefen.Serialization;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Static cache of the iOS 6-8 notes database shared by all instances: notes keyed by their
    /// store (account) id and note bodies keyed by id.
    /// </summary>
    internal abstract class NotesCacheBase : DataBase
    {
        private static bool _initCache;
        private static bool _cacheFilled;
        private static readonly object _cacheLock = new object();

        /// <summary>
        /// Notes without an account id are left out, so no group is ever keyed by a missing store.
        /// </summary>
        protected static IDictionary<uint, INote[]> Notes { get; private set; }
        protected static IDictionary<uint, INoteContent> NoteContents { get; private set; }

        static NotesCacheBase()
        {
            InitCacheObjects();
        }

        internal NotesCacheBase(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        /// <summary>
        /// Does nothing while a fill is running or, unless update is set, once the cache is filled.
        /// The flags are read outside the lock, so two callers can both get past this check. The
        /// second one then refills the cache after the first.
        /// </summary>
        protected internal void InitOrUpdateCache(bool update = false)
        {
            if (_initCache || !update && _cacheFilled)
                return;
            lock (_cacheLock)
            {
                // ClearCache takes the same lock. Monitor is reentrant, so this cannot deadlock.
                // It also resets _initCache, so the flag must be set after this call.
                ClearCache();
                _initCache = true;
                try
                {
                    // Below iOS 6 neither branch runs, and the cache is still marked filled with
                    // nothing in it.
                    if (Device.ProductVersion.Major == 6)
                    {
                        // A duplicate content id keeps the last row read.
                        foreach (var content in iOS6.NoteContent.Deserialize(Manager))
                            NoteContents[content.Id] = content;
                        foreach (var group in iOS6.Note.Deserialize(Manager).Where(n => n.AccountId != null).GroupBy(n => n.AccountId.Value))
                            Notes[group.Key] = group.Cast<INote>().ToArray();
                    }
                    else if (Device.ProductVersion.Major >= 7)
                    {
                        foreach (var content in iOS7.NoteContent.Deserialize(Manager))
                            NoteContents[content.Id] = content;
                        foreach (var group in iOS7.Note.Deserialize(Manager).Where(n => n.AccountId != null).GroupBy(n => n.AccountId.Value))
                            Notes[group.Key] = group.Cast<INote>().ToArray();
                    }
                    // Reached only without an exception. After a failure the cache stays unfilled,
                    // so the next call retries, and whatever was read before the failure stays
                    // until then.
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

        /// <summary>
        /// New dictionary instances are created rather than clearing the old ones, so callers
        /// holding the earlier references keep the old data.
        /// </summary>
        private static void InitCacheObjects()
        {
            Notes = new ConcurrentDictionary<uint, INote[]>();
            NoteContents = new ConcurrentDictionary<uint, INoteContent>();
        }
    }
}
