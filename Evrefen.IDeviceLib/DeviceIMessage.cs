/*
 * Reads messages from a device's SMS database and deletes single messages. GetMessages returns
 * nothing below major version 5 or when the base class reports no accessible backup, and can clear
 * the cache before reading. On version 5 it returns the IMessage rows as read. From version 6 it
 * rebuilds group chats: each Multi-style room keeps one template message with GroupID 0, its
 * numbered sub-group messages are emitted, and a clone of the template is inserted once per new
 * GroupID. Delete acts only on messages that carry an ID and implement IDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceLib.Data.iOS5;
using Evrefen.IDeviceLib.Data.iOS6;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// Provides access and functions to the iDevice's iMessage database.
    /// </summary>
    [Serializable]
    [Obsolete("Please use up to iOS6 the class ShortMessage.")]
    public class DeviceIMessage : DeviceDataAccess
    {
        /// <summary>
        /// Hands the base class the SMS database path plus the WAL and SHM paths under
        /// DatabaseType.ShortMessage, the same arguments DeviceSMS uses.
        /// </summary>
        internal DeviceIMessage(Device device, string tempPath) :
            base(DatabaseType.ShortMessage, device, tempPath, DeviceDirectories.GetSMSDatabasePath(device), new[] { DeviceDirectories.GetSMS_WALDatabasePath(device), DeviceDirectories.GetSMS_SHMDatabasePath(device) }) {}

        #region Public
        /// <summary>
        /// Gets all messages from the layout specific database.
        /// </summary>
        /// <param name="smsMessageSearchCriteria">The search criteria.</param>
        /// <param name="reload">Defines if the cache should be reloaded before the access.</param>
        /// <returns>An array of IMessages.</returns>
        /// <exception cref="Common.Common.DeviceNotFoundException">Thrown when no device is available.</exception>
        public IIMessage[] GetMessages(SMSMessageSearchCriterias smsMessageSearchCriteria, bool reload)
        {
            // Devices below major version 5 get an empty array rather than an error.
            if(Device.ProductVersion.Major < 5) {
                return new IIMessage[0];
            }

            // Without a local copy of the database there is nothing to read, so the reason is
            // traced at Verbose level and an empty array is returned.
            if(!IsBackupAccessible) {
                Trace.WriteLine((IWin32Window) null, TraceLevel.Verbose, "No local copy of the sms database exists.");
                return new IIMessage[0];
            }

            // Clearing first makes the read below start without cached data.
            if(reload) {
                ClearCache();
            }

            IIMessage[] messages;

            // Version 5 uses the IMessage layout directly, with no group rebuilding.
            if(Device.ProductVersion.Major == 5) {
                messages = IMessage.Deserialize(Database, smsMessageSearchCriteria);
            }
            else {
                var smsmessages = SMSMessage.Deserialize(Database, smsMessageSearchCriteria);

                // Only Multi-style chats are rewritten; Single and Unknown chats pass through
                // unchanged.
                var dividedMessage = Array.FindAll(smsmessages, m => m.Chat.Style == MessageStyle.Multi);

                if(dividedMessage.Length > 0) {
                    // Any Multi message whose room has no GroupID 0 entry is dropped here, and the
                    // GroupID 0 messages themselves appear in the result only as clones.
                    var normalizedSMSMessages = new List<SMSMessage>(Array.FindAll(smsmessages, m => (m.Chat.Style == MessageStyle.Single) || (m.Chat.Style == MessageStyle.Unknown)));

                    // Messages with GroupID 0 act as room templates, keyed by RoomName, and
                    // GroupBy yields each room once.
                    var groups = dividedMessage.Where(m => (m.GroupID == 0)).GroupBy(m => m.RoomName);
                    // Records which GroupIDs already got a clone; it is shared across rooms, so a
                    // GroupID met again in another room gets no second clone.
                    var ids = new List<int>();

                    foreach(var group in groups) {

                        if(group == null) {
                            continue;
                        }

                        var firstMessage = group.FirstOrDefault();

                        if(firstMessage == null) {
                            continue;
                        }

                        // Example: template T in room "A" with m1 (GroupID 3), m2 (3) and m3 (5)
                        // yields m1, T-clone(3), m2, m3, T-clone(5).
                        foreach(var message in dividedMessage.Where(m => (m.GroupID > 0) && String.Equals(m.RoomName, firstMessage.RoomName))) {
                            if(message == null) {
                                continue;
                            }

                            normalizedSMSMessages.Add(message);

                            // Dummy hinzufügen
                            if(!ids.Contains(message.GroupID)) {
                                // The clone keeps the template's content but takes the sub-group's
                                // GroupID and AddressGroup, so each sub-group gets its own chat
                                // entry.
                                var chatItem = (SMSMessage) firstMessage.Clone();
                                chatItem.GroupID = message.GroupID;
                                chatItem.AddressGroup = message.AddressGroup;

                                normalizedSMSMessages.Add(chatItem);
                                ids.Add(message.GroupID);
                            }
                        }
                    }

                    messages = normalizedSMSMessages.ToArray();
                }
                else {
                    messages = smsmessages;
                }
            }

            // Copying into a fresh IIMessage[] gives an array whose element type is the interface,
            // so callers can store other IIMessage implementations without an
            // ArrayTypeMismatchException from array covariance.
            var retVal = new IIMessage[messages.Length];
            Array.Copy(messages, retVal, messages.Length);

            return retVal;
        }

        /// <summary>
        /// Deletes a message from the database.
        /// </summary>
        /// <param name="message">The message that should be deleted.</param>
        /// <returns>True if the message could be deleted; false otherwise.</returns>
        public bool Delete(IIMessage message)
        {

            // A message without an ID cannot be deleted and yields false.
            if((message == null) || !message.ID.HasValue) {
                return false;
            }

            try {
                // Deletion is delegated to the message itself; types that do not implement
                // IDestroy fall through to false.
                var destructible = message as IDestroy;

                if(destructible != null) {
                    destructible.Destroy();
                    return true;
                }
            }
            catch(Exception ex) {
                Trace.WriteLine((IWin32Window) null, TraceLevel.Error, ex);
                // The error is traced and rethrown, so callers still see the exception.
                throw;
            }

            return false;
        }
        #endregion
    }
}
