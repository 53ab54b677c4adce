/*
 * Loads iOS 9 notes data from the device into static dictionaries that every derived instance
 * shares, keying the notes by account id. InitOrUpdateCache holds the lock and empties the cache
 * through ClearCache. On devices with major version 9 or later, it then reads note contents,
 * folder links, accounts and notes. A note is kept only if one of its folder links points at an
 * account that is not trash and has a title. ClearCache resets both flags and dictionaries, so the
 * next call reloads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Evrefen.Serialization;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data.iOS9;

using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib.Data
{
    internal abstract class Notes9CacheBase : DataBase
    {
        protected const int YEAR_OFFSET = 31;
        /// <summary>
        /// True while a load is running; a caller that sees it set returns without waiting for the
        /// load to finish.
        /// </summary>
        private static bool _initCache;
        private static bool _cacheFilled;
        private static readonly object _cacheLock;

        protected static IDictionary<uint, INote[]> Notes { get; private set; }
        protected static IDictionary<uint, INoteContent> NoteContents { get; private set; }

        static Notes9CacheBase()
        {
            _cacheLock = new object();
            InitCacheObjects();
        }

        internal Notes9CacheBase(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        protected internal void InitOrUpdateCache(bool update = false)
        {
            // The && binds tighter than ||, so this reads as: a load is running, or the cache is
            // already filled and no update was asked for.
            if (_initCache || !update && _cacheFilled)
                return;

            Trace.WriteLine(Trace.ActiveForm, TraceLevel.Info, "InitOrUpdateCache =>");

            lock (_cacheLock)
            {
                // ClearCache takes the same lock again on this thread and resets _initCache, which
                // is why the flag is set only after it returns.
                ClearCache();
                _initCache = true;

                Trace.WriteLine(Trace.ActiveForm, TraceLevel.Verbose, "Cache cleared");


                try
                {
                    // Below version 9 nothing is read, yet _cacheFilled is still set, so later
                    // calls without update keep the cache empty.
                    if (Device.ProductVersion.Major >= 9)
                    {
                        Trace.WriteLine(Trace.ActiveForm, TraceLevel.Verbose, "Get iOS9 NoteContents");
                        NoteContents = NoteContent.GetAll(Manager)
                                                  .ToDictionary(n => n.Id, n => (INoteContent) n);

                        Trace.WriteLine(Trace.ActiveForm, TraceLevel.Verbose, "Get iOS9 NoteFolders");
                        var folders = NoteFolder.GetAll(Manager);

                        // Only accounts that are not trash and have a non-empty title can make
                        // their notes appear in the cache.
                        var accounts = NoteAccount.GetAll(Manager)
                                                  .Where(a => !a.IsTrash && !string.IsNullOrEmpty(a.Title))
                                                  .ToArray();

                        var notesSet = new HashSet<uint>();
                        foreach (var folder in folders)
                        {
                            if(!folder.NoteId.HasValue)
                                continue;

                            // Example: with account ids {5}, the links (NoteId 10, FolderId 5) and
                            // (NoteId 11, FolderId 7) give notesSet {10}; FindIndex scans the
                            // accounts array once per link.
                            if(Array.FindIndex(accounts, a => a.Id == folder.FolderId) > -1)
                            {
                                notesSet.Add(folder.NoteId.Value);
                            }
                        }

                        Trace.WriteLine(Trace.ActiveForm, TraceLevel.Verbose, "Get iOS9 Notes");
                        var notes = Note.GetAll(Manager);

                        // Notes without an account id are dropped, and each account group is
                        // filtered by notesSet. With notes 10 and 11 both in account 3, the
                        // example above stores Notes[3] = [10]. A group whose notes all fail still
                        // gets an empty array.
                        foreach (var group in notes.Where(n => n.AccountId != null).GroupBy(n => n.AccountId.Value))
                        {
                             var notesList = new List<INote>();
                             foreach (var note in group)
                             {
                                 if (!notesSet.Contains(note.Id))
                                     continue;
                                 notesList.Add(note);
                             }

                            Notes.Add(group.Key, notesList.ToArray());
                        }
                    }

                    _cacheFilled = true;
                }
                catch (Exception ex)
                {
                    // The error is only traced; any partly loaded data stays, and _cacheFilled
                    // stays false, so the next call tries again.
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
