/*
 * Reads SMS group members and messages from a device's SMS database and deletes single messages.
 * Both readers return empty arrays when the base class reports no accessible backup. Below major
 * version 6, messages come from the iOS4 layout unchanged. From 6 on, the iOS6 layout is read and
 * Multi-style chats are rebuilt into sub-group messages plus one cloned template per GroupID.
 * Group members are read only below version 6. Delete hands a message that has an ID to its own
 * IDestroy implementation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceLib.Data.iOS4;
using iOS6 = Evrefen.IDeviceLib.Data.iOS6;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// Provides access and functions to the iDevice's sql message database.
    /// </summary>
    [Serializable]
    [Obsolete("Please use up to iOS6 the class ShortMessage.")]
    public class DeviceSMS : DeviceDataAccess
    {
        #region Constructor
        /// <summary>
        /// Passes the SMS database path with its WAL and SHM companion paths to the base class
        /// under DatabaseType.ShortMessage.
        /// </summary>
        internal DeviceSMS(Device device, string tempPath) :
            base(DatabaseType.ShortMessage, device, tempPath, DeviceDirectories.GetSMSDatabasePath(device), new[] { DeviceDirectories.GetSMS_WALDatabasePath(device), DeviceDirectories.GetSMS_SHMDatabasePath(device) }) {}
        #endregion

        #region Public		
        /// <summary>
        /// Gets all group members from the layout specific database.
        /// </summary>
        /// <returns>An array of ISMSGroupMembers.</returns>
        /// <exception cref="Common.Common.DeviceNotFoundException">Thrown when no device is available.</exception>
        public ISMSGroupMember[] GetGroupMembers()
        {
            // Unlike GetMessages, this reader has no reload flag and never calls ClearCache.
            if(!IsBackupAccessible) {
                return new ISMSGroupMember[0];
            }

            // From version 6 on no group member table is read, so the result is empty.
            var groupMembers = Device.ProductVersion.Major < 6 ? SMSGroupMember.Deserialize(Database) : new SMSGroupMember[0];

            // The copy yields a real ISMSGroupMember[] rather than a covariant SMSGroupMember[],
            // so storing other implementations into it cannot throw.
            var returnMembers = new ISMSGroupMember[groupMembers.Length];
            Array.Copy(groupMembers, returnMembers, groupMembers.Length);

            return returnMembers;
        }

        /// <summary>
        /// Gets all messages from the layout specific database.
        /// </summary>
        /// <param name="smsMessageSearchCriteria">The search criteria.</param>
        /// <param name="reload">Defines if the cache should be reloaded before the access.</param>
        /// <returns>An array of ISMSMessages.</returns>
        /// <exception cref="Common.Common.DeviceNotFoundException">Thrown when no device is available.</exception>
        public ISMSMessage[] GetMessages(SMSMessageSearchCriterias smsMessageSearchCriteria, bool reload)
        {
            // No backup means no data; unlike DeviceIMessage, nothing is traced here.
            if(!IsBackupAccessible) {
                return new ISMSMessage[0];
            }

            // A reload clears the cache so the deserializers below do not start from cached data.
            if(reload) {
                ClearCache();
            }

            ISMSMessage[] messages;

            // Below version 6 the iOS4 reader's results are returned without any regrouping.
            if(Device.ProductVersion.Major < 6) {
                messages = SMSMessage.Deserialize(Database, smsMessageSearchCriteria);
            }
            else {
                var smsmessages = iOS6.SMSMessage.Deserialize(Database, smsMessageSearchCriteria);

                // Multi-style chats are split into a template per room and numbered sub-group
                // messages.
                var dividedMessage = Array.FindAll(smsmessages, m => m.Chat.Style == MessageStyle.Multi);

                if(dividedMessage.Length > 0) {
                    // Single and Unknown chats are kept as read; Multi messages join the result
                    // only through the loop below.
                    var normalizedSMSMessages = new List<iOS6.SMSMessage>(Array.FindAll(smsmessages, m => (m.Chat.Style == MessageStyle.Single) || (m.Chat.Style == MessageStyle.Unknown)));

                    // A GroupID of 0 marks a room's template candidates, grouped by RoomName so
                    // each room is handled once.
                    var groups = dividedMessage.Where(m => (m.GroupID == 0)).GroupBy(m => m.RoomName);
                    // Tracks GroupIDs that already received a cloned template, across all rooms.
                    var ids = new List<int>();

                    foreach(var group in groups) {

                        if(group == null) {
                            continue;
                        }

                        // The first GroupID 0 message of a room becomes the template, and any
                        // later GroupID 0 messages of that room are not emitted.
                        var firstMessage = group.FirstOrDefault();

                        if(firstMessage == null) {
                            continue;
                        }

                        // Example: room "B" with template T and messages a (GroupID 7), b (2) and
                        // c (7) produces a, T(7), b, T(2), c; sub-group messages in rooms without
                        // a template are lost.
                        foreach(var message in dividedMessage.Where(m => (m.GroupID > 0) && String.Equals(m.RoomName, firstMessage.RoomName))) {
                            if(message == null) {
                                continue;
                            }

                            normalizedSMSMessages.Add(message);

                            // Dummy hinzufügen
                            if(!ids.Contains(message.GroupID)) {
                                // Cloning leaves the template untouched; only GroupID and
                                // AddressGroup are overwritten so the copy belongs to the
                                // sub-group.
                                var chatItem = (iOS6.SMSMessage)firstMessage.Clone();
                                chatItem.GroupID = message.GroupID;
                                chatItem.AddressGroup = message.AddressGroup;

                                normalizedSMSMessages.Add(chatItem);
                                ids.Add(message.GroupID);
                            }
                        }
                    }

                    // Result order is the pass-through chats first, then rooms in grouping order
                    // with clones placed after the first message of each GroupID.
                    messages = normalizedSMSMessages.ToArray();
                }
                else {
                    messages = smsmessages;
                }
            }

            // Copying into a new ISMSMessage[] avoids handing out a covariant iOS6.SMSMessage[]
            // that would reject other ISMSMessage types on write.
            var retVal = new ISMSMessage[messages.Length];
            Array.Copy(messages, retVal, messages.Length);

            return retVal;
        }

        /// <summary>
        /// Deletes a message from the database.
        /// </summary>
        /// <param name="message">The message that should be deleted.</param>
        /// <returns>True if the message could be deleted; false otherwise.</returns>
        public bool Delete(ISMSMessage message)
        {

            // Null messages and messages without an ID return false without touching the database.
            if((message == null) || !message.ID.HasValue) {
                return false;
            }

            try {
                // Only messages implementing IDestroy can delete themselves; anything else returns
                // false.
                var destructible = message as IDestroy;

                if(destructible != null) {
                    destructible.Destroy();
                    return true;
                }
            }
            catch(Exception ex) {
                Trace.WriteLine((IWin32Window) null, TraceLevel.Error, ex);
                // Rethrowing after tracing keeps the original exception for the caller.
                throw;
            }

            return false;
        }
        #endregion
    }
}
