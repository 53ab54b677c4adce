using Evrefen.Serialization.Attributes;
using Evrefen.Serialization;
using Evrefen.IPhoneLib.Data;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Interface IMailMessageV4
    /// </summary>
    internal interface IMailMessageV4 : ISerialize
    {
        #region Properties

        /// <summary>
        /// Gets or sets the message ID.
        /// </summary>
        /// <value>
        /// The message ID.
        /// </value>
        int? MessageID { get; set; }

        /// <summary>
        /// Gets or sets the sender.
        /// </summary>
        /// <value>
        /// The sender.
        /// </value>
        string Sender { get; set; }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>
        /// The subject.
        /// </value>
        string Subject { get; set; }

        /// <summary>
        /// Gets or sets to which the message was send.
        /// </summary>
        /// <value>
        /// To.
        /// </value>
        string To { get; set; }

        /// <summary>
        /// Gets or sets to which another messages was send.
        /// </summary>
        /// <value>
        /// Cc.
        /// </value>
        string Cc { get; set; }

        /// <summary>
        /// Gets or sets to which another message was send.
        /// </summary>
        /// <value>
        /// Bcc.
        /// </value>
        string Bcc { get; set; }
        #endregion
    }
}
