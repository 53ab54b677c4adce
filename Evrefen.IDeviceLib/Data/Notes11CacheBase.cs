/*
 * Loads notes data from the device into static dictionaries that every derived instance shares, so
 * the device is read once until the cache is cleared or an update is asked for. InitOrUpdateCache
 * holds the lock and empties the cache through ClearCache. It then reads note contents, trash
 * accounts and notes, and files the non-trash notes by folder id. ClearCache can also be called on
 * its own so that the next InitOrUpdateCache reloads. Both flags are set and cleared under the
 * lock and tell callers whether a load is running or has finished.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Evrefen.Serialization;
using Evrefen.Common;

using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib.Data
{
    internal abstract class Notes11CacheBase : DataBase
    {
        protected const int YEAR_OFFSET = 31;

        /// <summary>
        /// True while a load is running; InitOrUpdateCache returns at once for any caller that sees
        /// it set, without waiting for the load.
        /// </summary>
        private static bool _initCache;
        /// <summary>
        /// Set only after a load ends without an exception, so a failed load is tried again on the
        /// next call.
        /// </summary>
        private static bool _cacheFilled;
        private static readonly object _cacheLock;

        protected static IDictionary<uint, INote[]> Notes { get; private set; }
        protected static IDictionary<uint, INoteContent> NoteContents { get; private set; }

        static Notes11CacheBase()
        {
            _cacheLock = new object();
            InitCacheObjects();
        }

        internal Notes11CacheBase(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        protected internal void InitOrUpdateCache(bool update = false)
        {
            // Example: with update false and a finished load, the call returns here; with update
            // true it reloads unless a load is already running.
            if (_initCache || (!update && _cacheFilled))
                return;

            Trace.WriteLine(Trace.ActiveForm, TraceLevel.Info, "InitOrUpdateCache =>");

            lock (_cacheLock)
            {
                // ClearCache takes the same lock again, which Monitor allows on the owning thread;
                // it also resets _initCache, so the flag must be set after this call.
                ClearCache();
                _initCache = true;

                Trace.WriteLine(Trace.ActiveForm, TraceLevel.Verbose, "Cache cleared");

                try                
                {
                    Trace.WriteLine(Trace.ActiveForm, TraceLevel.Verbose, "Get iOS11.1 NoteContents");
                    // Replaces the concurrent dictionary made by ClearCache with a plain one keyed
                    // by content id; a duplicate id makes ToDictionary throw, so the cache stays
                    // unfilled.
                    NoteContents = iOS11_1.NoteContent.GetAll(Manager)
                                          .ToDictionary(n => n.Id, n => (INoteContent)n);

                    Trace.WriteLine(Trace.ActiveForm, TraceLevel.Verbose, "Get iOS11.1 Trash NoteAccounts");
                    var trashAccounts = iOS11_1.NoteAccount.GetTrashes(Manager)
                                                           .ToDictionary(t => t.Id);
                    
                    Trace.WriteLine(Trace.ActiveForm, TraceLevel.Verbose, "Get iOS11.1 Notes");
                    var notes = iOS11_1.Note.GetAll(Manager);
                    
                    var tmpNotes = new Dictionary<uint, List<iOS11_1.Note>>();
                    foreach (var note in notes)
                    {
                        // A note with no folder, or whose folder id matches a trash account id, is
                        // left out of the cache.
                        if(note.Folder == null || trashAccounts.ContainsKey(note.Folder.Value))
                            continue;

                        if (!tmpNotes.ContainsKey(note.Folder.Value))
                            tmpNotes.Add(note.Folder.Value, new List<iOS11_1.Note>());

                        tmpNotes[note.Folder.Value].Add(note);
                    }

                    foreach (var n in tmpNotes)
                    {
                        Notes.Add(n.Key, n.Value.ToArray<INote>());
                    }
                    
                    _cacheFilled = true;
                }
                catch (Exception ex)
                {
                    // The error is only traced; whatever was loaded before the failure stays in
                    // the dictionaries and _cacheFilled stays false.
                    Trace.WriteLine(Trace.ActiveForm, TraceLevel.Error, ex);
                }

                _initCache = false;
                Trace.WriteLine(Trace.ActiveForm, TraceLevel.Info, "InitOrUpdateCache <=");
            }
        }
        internal static void ClearCache()
        {
            Trace.WriteLine(Trace.ActiveForm, TraceLevel.Info, "NotesCacheBase ClearCache =>");

            lock (_cacheLock)
            {
                Notes?.Clear();
                NoteContents?.Clear();
                _initCache = false;
                _cacheFilled = false;
                // New dictionaries are made after clearing, so Notes and NoteContents are empty
                // but not null after a clear.
                InitCacheObjects();
            }

            Trace.WriteLine(Trace.ActiveForm, TraceLevel.Info, "NotesCacheBase ClearCache <=");
        }

        private static void InitCacheObjects()
        {
            Notes = new ConcurrentDictionary<uint, INote[]>();
            NoteContents = new ConcurrentDictionary<uint, INoteContent>();
        }
    }
}
