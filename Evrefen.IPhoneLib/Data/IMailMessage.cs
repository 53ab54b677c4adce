using System;
using System.Linq;
using System.Text;
using System.Net.Mail;
using Evrefen.Serialization.Attributes;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Interface IMailMessage
    /// </summary>
    public interface IMailMessage
    {
        #region Properties
        /// <summary>
        /// Gets the ID for the object
        /// </summary>
        /// <value>The ID.</value>
        int? ID { get; }

        /// <summary>
        /// Gets the sender, extraction an e-mail address from the E-mail address string.
        /// </summary>
        /// <value>The sender.</value>
        string Sender { get; }

        /// <summary>
        /// Gets the from address.
        /// </summary>
        /// <value>The from address.</value>
        string FromAddress { get; }

        /// <summary>
        /// Gets the name of the from.
        /// </summary>
        /// <value>The name of the from.</value>
        string FromName { get; }

        /// <summary>
        /// RemoteID is a read-only int that is kept separate from ID.
        /// </summary>
        int RemoteID { get; }

        /// <summary>
        /// Gets the subject.
        /// </summary>
        /// <value>The subject.</value>
        string Subject { get; }

        /// <summary>
        /// Gets the recipients (many receivers are separated by ";").
        /// </summary>
        /// <value>The recipients.</value>
        string To { get; }

        /// <summary>
        /// Gets the recipients addresses (many receiver addresses are separated by ";").
        /// </summary>
        /// <value>The recipients.</value>
        string ToAddress { get; }

        /// <summary>
        /// Gets the recipients names (many receiver names are separated by ";").
        /// </summary>
        /// <value>The recipients.</value>
        string ToName { get; }

        /// <summary>
        /// Gets carbon copy text.
        /// </summary>
        /// <value>Carbon copy (cc).</value>
        string Cc { get; }

        /// <summary>
        /// Gets carbon copy text.
        /// </summary>
        /// <value>Carbon copy (cc).</value>
        string CcAddress { get; }

        /// <summary>
        /// Gets carbon copy text.
        /// </summary>
        /// <value>Carbon copy (cc).</value>
        string CcName { get; }

        /// <summary>
        /// Gets the sent date.
        /// </summary>
        /// <value>The sent date.</value>
        DateTime SentDate { get; set; }

        /// <summary>
        /// Gets the date received.
        /// </summary>
        /// <value>The date received.</value>
        DateTime ReceivedDate { get; set; }

        /// <summary>
        /// Gets the mailbox ID the mail was received.
        /// </summary>
        /// <value>The mailbox ID.</value>
        int MailboxID { get; }

        /// <summary>
        /// Gets the flags of the message
        /// </summary>
        /// <value>The flags.</value>
        int Flags { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IMailMessage"/> is read.
        /// </summary>
        /// <value><c>true</c> if read; otherwise, <c>false</c>.</value>
        bool Read { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IMailMessage"/> is deleted.
        /// </summary>
        /// <value><c>true</c> if deleted; otherwise, <c>false</c>.</value>
        bool Deleted { get; }

        /// <summary>
        /// Gets the size of the mail message.
        /// </summary>
        /// <value>The size.</value>
        int Size { get; }

        /// <summary>
        /// Gets the color <c>__strEmailColor__</c>.
        /// </summary>
        /// <value>The color.</value>
        string Color { get; }

        /// <summary>
        /// Gets the encoding of the message from the message_data.encoding field.
        /// </summary>
        /// <value>The Encoding could be different in part = 2.</value>
        string Encoding { get; }

        /// <summary>
        /// Gets the body.
        /// </summary>
        /// <value>The body.</value>
        string Body { get; }

        /// <summary>
        /// Gives a System.Net.Mail view of this message, separate from the Body string and
        /// MessageData.
        /// </summary>
        MailMessage NetMailMessage { get; }

        /// <summary>
        /// MailMessageData, which implements IMailMessageData, returns the row whose Part is not
        /// "summary" when one message id has several rows. It falls back to the first row when all
        /// of them are summaries.
        /// </summary>
        IMailMessageData MessageData { get; }

        /// <summary>
        /// ContentEncoding is nullable, unlike the string Encoding above, so check HasValue before
        /// use.
        /// </summary>
        ContentEncoding? ContentEncoding { get; }

        /// <summary>
        /// IsBodyHtml tells callers whether Body holds HTML or plain text.
        /// </summary>
        bool IsBodyHtml { get; }
        #endregion

        /// <summary>
        /// Gets the mesage file path.
        /// </summary>
        /// <returns>Message file path.</returns>
        string GetMessageFilePath();

        /// <summary>
        /// Gets the mesage file path.
        /// </summary>
        /// <param name="mailbox">The mailbox.</param>
        /// <returns>Message file path.</returns>
        string GetMessageFilePath(IMailbox mailbox);

        /// <summary>
        /// Destroy is declared separately from Serialize and from the read-only properties above.
        /// </summary>
        void Destroy();
    }
}
