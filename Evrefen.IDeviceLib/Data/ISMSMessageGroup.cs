/*
 * Read-only message group record: nullable ID, type, newest message and unread count.
 */
using System;

namespace Evrefen.IDeviceLib.Data
{
    public interface ISMSMessageGroup
    {
        #region "Members"
        int? ID { get; }
        int Type { get; }
        int NewestMessage { get; }
        int UnreadMessages { get; }

        #endregion
    }
}
