using System.Linq;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using System.Net.Mail;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Interface IMailMessageDataV4
    /// </summary>
    /// <remarks>
    /// In der Datenbank gibt es auf Serializerebenee 2 getrennte MailMessageDatabaseTabellen. Die normalen Nachrichten werden in einer anderen Tabell gespeichert als diese Systemnachrichten.
    /// </remarks>
    internal interface IMailMessageDataV4 : ISerialize
    {
        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        int? ID { get; }

        /// <summary>
        /// Gets or sets the message (from blob with only acsii text) encoded in MIME.
        /// </summary>
        /// <value>
        /// The Message.
        /// </value>
        object Data { get; set; }

        /// <summary>
        /// Gets the decoded E-Mail body after the decoding the MIME encoding.
        /// </summary>
        /// <value>
        /// The MIME decoded E-Mail Body.
        /// </value>
        string Body { get; }
    }
}
