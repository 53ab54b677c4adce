/*
 * Reads SMS data from a local copy of the device's message database, matches each message to an
 * address-book person and contact, loads message details in batches, and deletes messages by
 * uploading the local database copy back to the device. GetMessages deserializes the message rows,
 * attaches the chat-message and chat-handle joins whose ChatID equals the message ID, and resolves
 * a person for each row through GetPersonByShortMessage. Only the first row triggers a reload,
 * which clears and rebuilds the person and contact lookups. Resolved pairs live in a static cache
 * shared by every instance, while the person and contact lookups belong to each instance;
 * ClearCache empties all three. GetMessages, GetShortMessageDetails and Delete return an empty
 * array or false when no local backup copy is accessible.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceLib.Data.iOS6;
using Evrefen.Common;
using Trace = Evrefen.Common.Trace;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.IDeviceLib
{
    [Serializable]
    public class DeviceShortMessage : DeviceDataAccess
    {

        #region Consts

        /// <summary>
        /// Returned by BackupAttachmentDomain, which subclasses may override to supply a different
        /// domain.
        /// </summary>
        private const string ATTACHMENTDOMAIN = @"MediaDomain";

        #endregion

        /// <summary>
        /// Hands the base class the database type plus three device paths: the main SMS database
        /// and its WAL and SHM companion files.
        /// </summary>
        internal DeviceShortMessage(Device device, string tempPath)
            : base(DatabaseType.ShortMessage, device, tempPath, DeviceDirectories.GetSMSDatabasePath(device),
                    DeviceDirectories.GetSMS_WALDatabasePath(device), DeviceDirectories.GetSMS_SHMDatabasePath(device))
        {

        }

        #region BackupProperties
        /// <summary>
        /// Backup Domain
        /// </summary>
        protected internal virtual string BackupAttachmentDomain
        {
            get
            {
                // Returns the constant unless a subclass overrides this property.
                return ATTACHMENTDOMAIN;
            }
        }
        #endregion

        /// <summary>
        /// Person lookup keyed by person ID, filled only during a reload in
        /// GetPersonByShortMessage; a person with a null ID is stored under 0, and for duplicate
        /// IDs the first person read wins.
        /// </summary>
        private readonly Dictionary<uint, IPerson> _personCache = new Dictionary<uint, IPerson>();
        /// <summary>
        /// Static, so resolved message-to-person pairs are shared across all instances; an entry
        /// may hold null for the person, the contact or both, recording that the lookup already
        /// ran.
        /// </summary>
        private static readonly ConcurrentDictionary<IShortMessage, Tuple<IPerson, IContact>> _shortMessagePersonCache = new ConcurrentDictionary<IShortMessage, Tuple<IPerson, IContact>>();
        /// <summary>
        /// Contact lookup keyed by the normalized address's CallingCode, filled only during a
        /// reload; for duplicate keys the first contact read wins.
        /// </summary>
        private readonly Dictionary<string, IContact> _contactCache = new Dictionary<string, IContact>();

        /// <summary>
        /// Static like the pair cache it guards in ClearCache, so clearing on one instance is
        /// serialized with clearing on any other.
        /// </summary>
        private static readonly object _shortMessagePersonCacheLock = new object();

        /// <summary>
        /// Get messages by search criteria
        /// </summary>
        /// <param name="messageSearchCriteria">Search criteria</param>
        /// <returns>Found mesages</returns>
        /// <exception cref="NotSupportedException"/>
        public IShortMessage[] GetMessages(ShortMessageSearchCriterias messageSearchCriteria)
        {
            // Devices whose major product version is below 6 are rejected before any database
            // work.
            if (Device.ProductVersion.Major < 6)
                throw new NotSupportedException("This is supported up to iOS6.");

            if (!IsBackupAccessible)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "No local copy of the sms database exists.");
                return new IShortMessage[0];
            }

            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetMessages =>");
                Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize messages =>");

                // Both join tables are read once per call and grouped by ChatID, so each message
                // below needs only a dictionary lookup instead of its own query.
                Dictionary<uint, List<ChatMessageJoin>> chatMessageJoins = GetChatMessageJoins();
                Dictionary<uint, List<ChatHandleJoin>> chatHandleJoins = GetChatHandleJoins();

                ShortMessage[] messages = ShortMessage.DeserializeAll(Database, messageSearchCriteria);

                for (int i = 0; i < messages.Length; i++)
                {
                    ShortMessage message = messages[i];

                    List<ChatMessageJoin> cmj;
                    // A message with no join rows gets an empty array instead of null, so later
                    // code such as GetShortMessageDetails can read MessageIDs.Length safely.
                    if (!chatMessageJoins.TryGetValue(message.ID, out cmj))
                        cmj = new List<ChatMessageJoin>();
                    message.MessageIDs = cmj.ToArray();

                    List<ChatHandleJoin> chj;
                    if (!chatHandleJoins.TryGetValue(message.ID, out chj))
                        chj = new List<ChatHandleJoin>();
                    message.HandleIDs = chj.ToArray();

                    // Passing true only for index 0 rebuilds the person and contact lookups once
                    // per call, and every later message reuses them; with zero messages no reload
                    // happens.
                    GetPersonByShortMessage(message, i == 0);
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize messages <= found '{0}'".FormatPlaceHolders(messages.Length));

                IShortMessage[] items = new IShortMessage[messages.Length];
                // Copies into an array typed as the interface so the filter below yields
                // IShortMessage[].
                Array.Copy(messages, items, messages.Length);

                // Rows with a MessageCount of zero are dropped, but they have still been matched
                // and cached above.
                return items.Where(m => m.MessageCount > 0).ToArray();
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetMessages <=");
            }
        }

        /// <summary>
        /// Gets the person by short message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="reload">if set to <c>true</c> [reload].</param>
        /// <returns>The person by short message.</returns>
        /// <exception cref="NotSupportedException"/>
        public Tuple<IPerson, IContact> GetPersonByShortMessage(IShortMessage message, bool reload = false)
        {
            if (Device.ProductVersion.Major < 6)
                throw new NotSupportedException("This is supported up to iOS6.");

            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetPersonByShortMessage =>");
                Trace.WriteLine(null, TraceLevel.Verbose, "Reload: {0}".FormatPlaceHolders(reload));

                if (message == null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Given message is null");
                    return null;
                }

                // A cached pair is returned without any new lookup unless a reload is asked for.
                if (!reload && _shortMessagePersonCache.ContainsKey(message))
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Get person from cache");

                    Tuple<IPerson, IContact> tmpPerson = _shortMessagePersonCache[message];
                    // A cached partial match, with only a contact or nothing at all, is reported
                    // as null even though it stays in the cache.
                    return (tmpPerson.Item1 != null && tmpPerson.Item2 != null ? tmpPerson : null);
                }

                if (reload)
                {
                    // Clears this instance's lookups and the shared pair cache, then reinitializes
                    // the base before the lookups are filled again from the device contacts.
                    ClearCache();
                    ReInitialize();

                    Trace.WriteLine(null, TraceLevel.Verbose, "Read persons");

                    foreach (IPerson person in Device.Contact.GetPersons(true, false))
                    {
                        uint id = person.ID.GetValueOrDefault();
                        if (!_personCache.ContainsKey(id)) _personCache.Add(id, person);
                    }

                    Trace.WriteLine(null, TraceLevel.Verbose, "Persons {0} read".FormatPlaceHolders(_personCache.Count));

                    Trace.WriteLine(null, TraceLevel.Verbose, "Read contacts");

                    foreach (IContact contact in Device.Contact.GetContacts(true))
                    {
                        try
                        {
                            // Each contact is handled in its own try, so one contact that throws
                            // while reading its address is logged and skipped without ending the
                            // loop.
                            if (contact.AddressNormalized.CallingCode != null)
                                if (!_contactCache.ContainsKey(contact.AddressNormalized.CallingCode)) _contactCache.Add(contact.AddressNormalized.CallingCode, contact);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(null, TraceLevel.Warning, ex);
                        }
                    }

                    Trace.WriteLine(null, TraceLevel.Verbose, "Contacts {0} read".FormatPlaceHolders(_contactCache.Count));
                }

                try
                {
                    // Without a prior reload the contact lookup may be empty, in which case the
                    // message is cached as (null, null) below and will keep returning null until a
                    // reload.
                    Trace.WriteLine(null, TraceLevel.Verbose, "Find contact for '{0}'".FormatPlaceHolders(message.AddressNormalized));

                    IContact contact = null;
                    // A message whose normalized address has no CallingCode cannot match any
                    // contact and takes the not-found branch.
                    if (message.AddressNormalized.CallingCode != null)                    
                        _contactCache.TryGetValue(message.AddressNormalized.CallingCode, out contact);

                    if (contact != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Contact found");

                        IPerson person;
                        _personCache.TryGetValue(contact.PersonID, out person);

                        if (person != null)
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "Person found");

                            // An existing entry for this message is left as it is; a new pair is
                            // stored only when none exists yet.
                            if (!_shortMessagePersonCache.ContainsKey(message))
                            {
                                Trace.WriteLine(null, TraceLevel.Verbose, "Person and contact add to cache =>");

                                _shortMessagePersonCache.AddOrUpdate(message, new Tuple<IPerson, IContact>(person, contact),
                                (shortMessage, tuple) => new Tuple<IPerson, IContact>(person, contact));

                                Trace.WriteLine(null, TraceLevel.Verbose, "Person and contact add to cache <=");
                            }
                        }
                        else
                        {
                            // Stores the contact without a person so the failed person match is
                            // remembered; the method still returns null for it.
                            _shortMessagePersonCache.AddOrUpdate(message, new Tuple<IPerson, IContact>(null, contact), (shortMessage, tuple) =>
                                new Tuple<IPerson, IContact>(null, contact));

                            Trace.WriteLine(null, TraceLevel.Verbose, "Person not found");
                        }
                    }
                    else
                    {
                        // Records that no contact matched, so later calls without reload return
                        // null straight from the cache.
                        _shortMessagePersonCache.AddOrUpdate(message, new Tuple<IPerson, IContact>(null, null), (shortMessage, tuple) =>
                            new Tuple<IPerson, IContact>(null, null));

                        Trace.WriteLine(null, TraceLevel.Verbose, "Contact not found");
                    }
                }
                catch (Exception ex)
                {
                    // Lookup failures are logged and swallowed; the method then falls back to
                    // whatever the cache already holds for this message.
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }

                Tuple<IPerson, IContact> _tmpPerson;
                // Returns a pair only when both the person and the contact were found.
                if (!_shortMessagePersonCache.TryGetValue(message, out _tmpPerson))
                    return null;
                return (_tmpPerson.Item1 != null && _tmpPerson.Item2 != null ? _tmpPerson : null);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetPersonByShortMessage <=");
            }
        }

        /// <summary>
        /// Gets the short message details.
        /// </summary>
        /// <param name="shortMessage">The short message.</param>
        /// <param name="lastMessageSearchCriteria">The last message search criteria.</param>
        /// <returns>The short message details.</returns>
        public IShortMessageDetail[] GetShortMessageDetails(IShortMessage shortMessage, ShortMessageSearchCriterias lastMessageSearchCriteria)
        {
            // Only the concrete ShortMessage type carries the MessageIDs joins needed here; any
            // other implementation, or a missing backup copy, gives an empty result.
            if (!(shortMessage is ShortMessage) || IsBackupAccessible == false)
                return new IShortMessageDetail[0];

            Trace.WriteLine(null, TraceLevel.Info, "GetShortMessageDetails =>");

            ShortMessage message = (ShortMessage) shortMessage;

            List<IShortMessageDetail> list = new List<IShortMessageDetail>();
            List<ChatMessageJoin> cmj = new List<ChatMessageJoin>();

            int counter = 0;

            Trace.WriteLine(null, TraceLevel.Verbose, "MessageIDs: {0}".FormatPlaceHolders(message.MessageIDs.Length));

            // 500 / package. Because of sqlite limits!

            foreach (ChatMessageJoin c in message.MessageIDs)
            {
                // Joins are gathered into batches of at most 500 and each batch is passed to one
                // Deserialize call; with 1200 joins the calls receive 500, 500 and 200.
                if (cmj.Count < 500)
                {
                    cmj.Add(c);
                    // Flushes the batch that holds the last join: for fewer than 500 joins, for
                    // example 3, that happens when the count reaches 3; otherwise when the count
                    // plus 500 for each earlier batch equals the total, for example 200 + 2*500 =
                    // 1200.
                    if (message.MessageIDs.Length < 500 && message.MessageIDs.Length == cmj.Count ||
                        message.MessageIDs.Length == cmj.Count + (counter*500))
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize messages =>: {0}".FormatPlaceHolders(cmj.Count));
                        list.AddRange(ShortMessageDetail.Deserialize(Database, lastMessageSearchCriteria, cmj));
                        Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize messages <=: {0}".FormatPlaceHolders(cmj.Count));
                    }
                    // Skips the flush-and-restart step below while the batch still has room.
                    continue;
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize messages =>: {0}".FormatPlaceHolders(cmj.Count));
                // The batch is full, so it is deserialized before the current join starts the next
                // batch.
                list.AddRange(ShortMessageDetail.Deserialize(Database, lastMessageSearchCriteria, cmj));
                Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize messages <=: {0}".FormatPlaceHolders(cmj.Count));

                cmj.Clear();
                cmj.Add(c);
                counter++;

                // Covers a final batch of exactly one join: with 501 joins, 1 + 1*500 = 501, so
                // the single remaining join is deserialized at once.
                if (message.MessageIDs.Length == cmj.Count + (counter*500))
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize messages =>: {0}".FormatPlaceHolders(cmj.Count));
                    list.AddRange(ShortMessageDetail.Deserialize(Database, lastMessageSearchCriteria, cmj));
                    Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize messages <=: {0}".FormatPlaceHolders(cmj.Count));
                }
            }

            try
            {
                // The sorted array is built before the finally block runs, so clearing the lists
                // there does not affect the returned result.
                return list.OrderByDescending(i => i.Date).ToArray();
            }
            finally
            {
                cmj.Clear();
                list.Clear();

                Trace.WriteLine(null, TraceLevel.Info, "GetShortMessageDetails <=");
            }
        }

        /// <summary>
        /// Deletes the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exceptionHandler">The exception handler.</param>
        /// <returns>If true, the message is deleted; otherwise not.</returns>
        public bool Delete(IShortMessage message, Action<Exception, string, string> exceptionHandler, string customTempPath = null)
        {
            if (message == null || IsBackupAccessible == false)
                return false;

            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "Delete ShortMessage =>");

                // Only messages that implement IDestroy can be deleted; any other type falls
                // through and the method returns false.
                if (message is IDestroy)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Destroy =>");
                    ((IDestroy) message).Destroy();
                    Trace.WriteLine(null, TraceLevel.Verbose, "Destroy <=");

                    string tmpSmsdb = null;

                    try
                    {
                        // A fixed folder under the custom or system temp directory is used, and
                        // any leftover copy of it is removed first so the file copy below cannot
                        // fail because the target already exists.
                        string tempPath = Path.Combine(customTempPath ?? Path.GetTempPath(), "$$$TMP124");

                        Trace.WriteLine(null, TraceLevel.Verbose, "Create temp dir {0}".FormatPlaceHolders(tempPath));

                        if (Directory.Exists(tempPath))
                            Directory.Delete(tempPath, true);
                       
                        Trace.WriteLine(null, TraceLevel.Verbose, "Copy SMS DB =>");

                        Directory.CreateDirectory(tempPath);
                        // The temp copy keeps the local database file's name, so the uploaded file
                        // mirrors the local copy.
                        tmpSmsdb = Path.Combine(tempPath, Path.GetFileName(CopyOfDatabaseFile) ?? string.Empty);

                        File.Copy(CopyOfDatabaseFile, tmpSmsdb);

                        Trace.WriteLine(null, TraceLevel.Verbose, "Copy SMS DB <=");

                        Trace.WriteLine(null, TraceLevel.Verbose, "Upload {0} to {1}".FormatPlaceHolders(tmpSmsdb, DatabaseFilePathOnDevice));

                        // Uploads the local database copy, taken after Destroy has run, to the
                        // database path on the device, stamped with the current time.
                        Device.FileSystem.Upload(tmpSmsdb, DatabaseFilePathOnDevice, DateTime.Now);

                        Trace.WriteLine(null, TraceLevel.Verbose, "Uploaded");

                        Directory.Delete(tempPath, true);

                        Trace.WriteLine(null, TraceLevel.Verbose, "Deleted temp dir");
                    }
                    catch (NotSupportedException nsex)
                    {
                        // A NotSupportedException reaches the handler without file paths, while
                        // any other failure also passes the local copy and temp file paths;
                        // neither kind is rethrown.
                        if (exceptionHandler != null)
                            exceptionHandler(nsex, null, null);
                    }
                    catch (Exception ex)
                    {
                        if (exceptionHandler != null)
                            exceptionHandler(ex, CopyOfDatabaseFile, tmpSmsdb);
                    }

                    // Returns true once Destroy has run, even if the copy or upload failed and was
                    // only reported through the handler.
                    return true;
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "Given IShortMessage is not a ShortMessage");
            }
            catch (Exception ex)
            {
                // Failures outside the upload block, such as those thrown by Destroy, are logged
                // and rethrown to the caller.
                Trace.WriteLine(null, TraceLevel.Error, ex);
                throw;
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "Delete ShortMessage <=");
            }

            return false;
        }

        /// <summary>
        /// Clears the base state first, then all three caches under the shared static lock.
        /// </summary>
        internal override void ClearCache()
        {
            Trace.WriteLine(null, TraceLevel.Info, "DeviceShortMessage ClearCache =>");

            base.ClearCache();

            lock (_shortMessagePersonCacheLock)
            {
                _shortMessagePersonCache.Clear();
                _personCache.Clear();
                _contactCache.Clear();
            }

            Trace.WriteLine(null, TraceLevel.Info, "DeviceShortMessage ClearCache <=");
        }

        /// <summary>
        /// Groups every chat-message join by ChatID; GetMessages then picks each message's list by
        /// its ID, and an empty table gives an empty dictionary.
        /// </summary>
        private Dictionary<uint, List<ChatMessageJoin>> GetChatMessageJoins()
        {
            Dictionary<uint, List<ChatMessageJoin>> dictionary = new Dictionary<uint, List<ChatMessageJoin>>();

            foreach (ChatMessageJoin chatMessageJoin in ChatMessageJoin.Deserialize(Database))
            {
                if (!dictionary.ContainsKey(chatMessageJoin.ChatID))
                    dictionary.Add(chatMessageJoin.ChatID, new List<ChatMessageJoin>());

                dictionary[chatMessageJoin.ChatID].Add(chatMessageJoin);
            }

            return dictionary;
        }

        /// <summary>
        /// Groups every chat-handle join by ChatID in the same way, giving the source for each
        /// message's HandleIDs.
        /// </summary>
        private Dictionary<uint, List<ChatHandleJoin>> GetChatHandleJoins()
        {
            Dictionary<uint, List<ChatHandleJoin>> dictionary = new Dictionary<uint, List<ChatHandleJoin>>();

            foreach (ChatHandleJoin chatHandleJoin in ChatHandleJoin.Deserialize(Database))
            {
                if (!dictionary.ContainsKey(chatHandleJoin.ChatID))
                    dictionary.Add(chatHandleJoin.ChatID, new List<ChatHandleJoin>());

                dictionary[chatHandleJoin.ChatID].Add(chatHandleJoin);
            }

            return dictionary;
        }

    }
}
