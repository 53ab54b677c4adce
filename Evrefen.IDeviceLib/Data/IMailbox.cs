namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Interface IMailbox
    /// </summary>
    public interface IMailbox
    {
        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>The ID.</value>
        long? ID { get; }

        /// <summary>
        /// Gets the URL of the host mailbox.
        /// </summary>
        /// <value>The URL.</value>
        string Url { get; }

        /// <summary>
        /// Gets the Email-Address.
        /// </summary>
        /// <value>The E-Mail address.</value>
        string EmailAddress { get; }
        
        /// <summary>
        /// Gets the Protocol for the mailbox.
        /// </summary>
        string Protocol { get; }

        /// <summary>
        /// Gets the SequenceIdentifier, e.g. INBOX.
        /// </summary>
        /// <value>The sequence identifier.</value>
        string SequenceIdentifier { get; }

        /// <summary>
        /// Gets the total count of mails of the mailbox
        /// Also needed for POP3 mailboxes.
        /// </summary>
        /// <value>The total count.</value>
        int TotalCount { get; }

        /// <summary>
        /// Gets the unread count of mails of the mailbox
        /// Also needed for POP3 mailboxes.
        /// </summary>
        /// <value>The unread count.</value>
        int UnreadCount { get; }

        /// <summary>
        /// Gets the count of deleted mails 
        /// Not necessary for POP3 Actstore `deleted_item_count`. 
        /// </summary>
        /// <value>The deleted count.</value>
        int DeletedCount { get; }

        /// <summary>
        /// Gets the domain of the email address.
        /// </summary>
        /// <value>The domain.</value>
        string Domain { get; }

        /// <summary>
        /// Gets the email name, part of the email address before the .
        /// </summary>
        /// <value>The name of the email.</value>
        string EmailName { get; }


        /// <summary>
        /// Gets the Folder, e.g. 'INBOX'.
        /// </summary>
        string Folder { get; }

        /// <summary>
        /// Gets the AccountType. e.g. POP3, Exchange, IMAP.
        /// </summary>
        /// <value>The type of the account.</value>
        MailboxAccountType AccountType { get; }

        /// <summary>
        /// Gets the type name.
        /// </summary>
        /// <value>The name of the type.</value>
        string TypeName { get; }

        /// <summary>
        /// Gets the exchange folder nr.
        /// </summary>
        /// <value>The exchange folder nr.</value>
        byte? ExchangeFolderNr { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is exchange major account.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is exchange major account; otherwise, <c>false</c>.
        /// </value>
        bool? IsExchangeMajorAccount { get; }


        /// <summary>
        /// Gets the mailbox path.
        /// </summary>
        /// <returns>Mailbox path.</returns>
        string GetMailboxPath();

        /// <summary>
        /// Gets the mailbox messages path.
        /// </summary>
        /// <returns>Mailbox messages path.</returns>
        string GetMailboxMessagesPath();
    }
}
