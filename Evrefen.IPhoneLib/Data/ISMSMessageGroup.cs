using System;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Class <c>SMSMessageGroup</c>
    /// </summary>
    public interface ISMSMessageGroup : ISerialize
    {
        #region Properties
        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>
        /// The group ID.
        /// </value>
        int? ID { get; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The message type.
        /// </value>
        int Type { get; }

        /// <summary>
        /// Gets the newest message.
        /// </summary>
        /// <value>The newest message.</value>
        int NewestMessage { get; }

        /// <summary>
        /// Gets the unread messages.
        /// </summary>
        /// <value>The unread messages.</value>
        int UnreadMessages { get; }
        #endregion
    }
}
