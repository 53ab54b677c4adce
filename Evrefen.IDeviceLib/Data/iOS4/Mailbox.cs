using System;
using System.Linq;
using System.Management.Instrumentation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    /// <summary>
    /// Represents a MailBox instance.
    /// </summary>
    [Serializable]
    [Table(TableName = "mailboxes")]
    internal class Mailbox : DataBase, ICloneable, IMailbox, ISerialize
    {
        /// <summary>
        /// Finds the protocol and the email address component of the url.
        /// </summary>
        private static readonly Regex EmailFinder = new Regex(@"(?<Protocol>[A-Z]+)://(?<Email>[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,10})\.*", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Finds the email name and domain of the url.
        /// </summary>
        private static readonly Regex DomainFinder = new Regex(@"(?<Emailname>[\w0-9.-]+)@(?<Domain>[A-Za-z0-9.-]+\.[A-Za-z]{2,10})@\.*", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Returns the row ID of the mailbox. 
        /// </summary>
        [MappingField(FieldName = "rowid", IsPrimaryKey = true)]
        public long? ID { get; private set; }

        /// <summary>
        /// Gets the Url of the E-Mail account. 
        /// </summary>
        [MappingField(FieldName = "url")]
        private string UrlInternal { get; set; }

        /// <summary>
        /// Gets the Url of the E-Mail account. 
        /// </summary>
        public string Url
        {
            // The stored url is percent-encoded; the address, protocol and folder are parsed from
            // the decoded form.
            get { return HttpUtility.UrlDecode(UrlInternal); }
        }

        /// <summary>
        /// Gets the Email Address.
        /// </summary>
        public string EmailAddress
        {
            get
            {
                Match match = EmailFinder.Match(Url);
                return match.Success ? match.Groups["Email"].Value : null;
            }
        }

        /// <summary>
        /// Gets the Protocol of the email settings. 
        /// </summary>
        public string Protocol
        {
            get
            {
                Match match = EmailFinder.Match(Url);
                return match.Success ? match.Groups["Protocol"].Value : null;
            }
        }

        /// <summary>
        /// Gets the Sequence of the email account.
        /// </summary>
        [MappingField(FieldName = "sequence_identifier")]
        public string SequenceIdentifier { get; private set; }

        /// <summary>
        /// The total emails in this account.
        /// </summary>
        [MappingField(FieldName = "total_count")]
        public int TotalCount { get; private set; }

        /// <summary>
        /// The unread emails.
        /// </summary>
        [MappingField(FieldName = "unread_count")]
        public int UnreadCount { get; private set; }

        /// <summary>
        /// The total number of deleted emails.
        /// </summary>
        [MappingField(FieldName = "deleted_count")]
        public int DeletedCount { get; private set; }

        /// <summary>
        /// Gets the domain of the Email account.
        /// </summary>
        public string Domain
        {
            get
            {
                // Parses the decoded url, and needs a second '@' right after the domain to
                // match, so a single-address url gives null here.
                Match match = DomainFinder.Match(Url);
                return match.Success ? match.Groups["Domain"].Value : null;
            }
        }

        /// <summary>
        /// Gets the email name of this mailbox.
        /// </summary>
        public string EmailName
        {
            get
            {
                Match match = DomainFinder.Match(Url);
                return match.Success ? match.Groups["Emailname"].Value : null;
            }
        }

        /// <summary>
        /// Gets the name of the folder. 
        /// </summary>
        public string Folder
        {
            get
            {
                // Takes the text after the last '/' and strips surrounding separators; for
                // ".../INBOX" the folder is "INBOX". A '/' only at position 0 gives null.
                return !Url.IsNullOrTrimmedEmpty() && Url.LastIndexOf('/') > 0 && Url.Length > Url.LastIndexOf('/') ? Url.Substring(Url.LastIndexOf('/') + 1).Trim().Trim('\\', '/', ',', ';', '.', ',', ':', '+', '-') : null;
            }
        }

        /// <summary>
        /// Gets the type of mail account. 
        /// </summary>
        public MailboxAccountType AccountType
        {
            get
            {
                if (Protocol == null)
                    return MailboxAccountType.Unknown;
                // The scheme "AS" marks an ActiveSync, that is Exchange, account.
                switch (Protocol.ToUpper())
                {
                    case "AS":
                        return MailboxAccountType.Exchange;
                    case "POP":
                        return MailboxAccountType.POP3;
                    case "IMAP":
                        return MailboxAccountType.IMAP;
                    default:
                        return MailboxAccountType.Unknown;
                }
            }
        }

        /// <summary>
        /// Returns the type of the mail account.
        /// </summary>
        public string TypeName
        {
            get
            {
                // The fallback text follows the current thread's culture: German gives
                // "Unbekannt", any other language "Unknown".
                if (Protocol == null)
                    return string.Equals(Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName, "DE", StringComparison.InvariantCultureIgnoreCase) ? "Unbekannt" : "Unknown";
                switch (AccountType)
                {
                    case MailboxAccountType.Exchange:
                        return "Exchange";
                    case MailboxAccountType.POP3:
                        return "POP";
                    case MailboxAccountType.IMAP:
                        return "IMAP";
                    default:
                        return string.Equals(Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName, "DE", StringComparison.InvariantCultureIgnoreCase) ? "Unbekannt" : "Unknown";
                }
            }
        }

        /// <summary>
        /// Gets the folder number of the active sync account.
        /// </summary>
        public byte? ExchangeFolderNr
        {
            get
            {
                // Only Exchange urls carry a numeric folder number as their last segment; any
                // other account gives null.
                if (AccountType != MailboxAccountType.Exchange || !Url.Contains('/'))
                    return null;

                string[] parts = Url.Split('/');

                byte result;
                // A last segment that is not a number from 0 to 255 gives null, as does an empty
                // one after a trailing '/'.
                return byte.TryParse(parts[parts.Length - 1], out result) ? result : (byte?)null;
            }
        }

        /// <summary>
        /// Gets a value indicating if the Exchange Account is the total main ExchangeAccount.
        /// <remarks>
        /// This property is only valid for ActiveSync accounts.
        /// If this value is finded when enumerations all mailboxes then this mailbox instance is the Major ActiveSync Account.
        /// By default you will receive all emails from the Exchange main account and all sub accounts.
        /// </remarks>
        /// </summary>
        public bool? IsExchangeMajorAccount { get; private set; }

        #region Constructors and Deserializers

        private Mailbox(IDataAccess manager) : base(manager) { }

        internal static Mailbox[] Deserialize(IDataAccess manager)
        {
            // Sorting comes before picking the major account, so among equal folder numbers the
            // one with the greatest url wins.
            Mailbox[] result = manager.Serializer.DeserializeArray<Mailbox>();
            SortByUrl(result);
            SetMajorExchangeAccount(result);

            return result;
        }

        internal static Mailbox Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<Mailbox>(new Filter("rowid", id));
        }

        internal static Mailbox[] Deserialize(IDataAccess manager, string url)
        {
            // Matches any mailbox whose url contains the given text, not only an exact url.
            Mailbox[] result = manager.Serializer.DeserializeArray<Mailbox>(new Filter("url", url) { FilterType = FilterType.PartOf });
            SortByUrl(result);
            SetMajorExchangeAccount(result);

            return result;
        }

        #endregion Constructors and Deserializers

        #region Methods

        /// <summary>
        /// Gets the path where the mailbox is stored.
        /// </summary>
        /// <returns>The path of the mail account as <see cref="string"/> instance.</returns>
        public string GetMailboxPath()
        {
            if (Device == null)
                throw new InstanceNotFoundException("The instance of the class 'IPhoneManager' were not found.");

            // Appends a trailing '/' so the account-specific part can be joined directly.
            string result = DeviceDirectories.GetMailPath(Device);
            if (!result.EndsWith("/"))
                result = string.Format("{0}/", result);

            return AccountType == MailboxAccountType.Exchange ? GetMailboxExchangePath(result) : GetMailboxPOPPath(result);
        }

        /// <summary>
        /// Gets the POP or IMAP Mailbox path.
        /// </summary>
        /// <param name="mailboxBasePath">The base path of mailboxes.</param>
        /// <returns>The path as a string instance.</returns>
        private string GetMailboxPOPPath(string mailboxBasePath)
        {
            if (mailboxBasePath == null)
                throw new ArgumentNullException("mailboxBasePath", "The parameter 'mailboxBasePath' can not be null.");

            //Convert only the protocol to UpperCase.
            string urlNoCase = Protocol == null ? Url : Protocol.ToUpper() + Url.Substring(Protocol.Length);
            return mailboxBasePath + urlNoCase.Replace("://", "-");
        }

        /// <summary>
        /// Gets the ActiveSync Mailbox path.
        /// </summary>
        /// <param name="mailboxBasePath">The base path of mailboxes.</param>
        /// <returns>The path as a string instance.</returns>
        private string GetMailboxExchangePath(string mailboxBasePath)
        {
            if (mailboxBasePath == null)
                throw new ArgumentNullException("mailboxBasePath", "The parameter 'mailboxBasePath' can not be null.");

            // Drops the scheme, then the address, then one leading character, and keeps only the
            // segment before the next '/', which is appended right after "ExchangeActiveSync".
            string subPath = Url.Substring(Protocol.Length);
            // Throws if EmailAddress is null, which happens when the url holds no address.
            subPath = subPath.Replace("://", string.Empty).Replace(EmailAddress, string.Empty);
            subPath = subPath.Substring(1, subPath.Length - 1);

            return string.Format("{0}ExchangeActiveSync{1}", mailboxBasePath, subPath.Split('/')[0]);
        }

        /// <summary>
        /// Gets the path where the message files are stored.
        /// </summary>
        /// <returns>The path as string instance.</returns>
        public string GetMailboxMessagesPath()
        {
            // Message files sit under the mailbox path with ".mbox/Messages" appended.
            return string.Format("{0}.mbox/Messages", GetMailboxPath());
        }

        #endregion Methods

        #region Serializers

        public virtual void Serialize()
        {
            // Mailboxes are read-only here; any attempt to save one throws.
            throw new NotSupportedException("Mailboxes can not be serialized.");
        }

        #endregion Serializers

        #region Statics

        /// <summary>
        /// Sorts the all mailboxes by URL ascending. 
        /// </summary>
        /// <param name="mailBoxes">The all mailboxes to sort by URL.</param>
        private static void SortByUrl(Mailbox[] mailBoxes)
        {
            if (mailBoxes != null)
                Array.Sort(mailBoxes, (mailBox1, mailBox2) => mailBox1.UrlInternal.CompareTo(mailBox2.UrlInternal));
        }

        /// <summary>
        /// Gets the Major Exchange Accounts from a given list of mailboxes.
        /// </summary>
        /// <param name="mailBoxes">The lost of all mailboxes.</param>
        private static void SetMajorExchangeAccount(System.Collections.Generic.IEnumerable<Mailbox> mailBoxes)
        {
            Mailbox majorExchangeAccountMailbox = null;
            foreach (var tmpMailBox in mailBoxes)
            {
                if (tmpMailBox == null || tmpMailBox.AccountType != MailboxAccountType.Exchange)
                    continue;
                // A later Exchange mailbox replaces the current pick unless the current folder
                // number is strictly lower; since a comparison with null is false, a null folder
                // number on either side also replaces the pick.
                if (majorExchangeAccountMailbox != null && majorExchangeAccountMailbox.ExchangeFolderNr < tmpMailBox.ExchangeFolderNr)
                    continue;

                majorExchangeAccountMailbox = tmpMailBox;
            }

            if (majorExchangeAccountMailbox != null)
                majorExchangeAccountMailbox.IsExchangeMajorAccount = true;
        }

        #endregion Statics

        #region Methods

        /// <summary>
        /// Clones this Mailbox.
        /// </summary>
        /// <returns>A new instance of type <see cref="Mailbox"/>, which is a shallow copy of this instance.</returns>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Creates a clone from the current instance and resets the ID..
        /// </summary>
        /// <returns>A new cloned mailbox with ID = null</returns>
        internal Mailbox CreateNewFromClone()
        {
            Mailbox tmpImageCopy = (Mailbox)Clone();
            // The copy counts as a new row once its ID is cleared; IsExchangeMajorAccount is
            // copied along with the rest.
            tmpImageCopy.ID = null;

            return tmpImageCopy;
        }

        #endregion Methods
    }
}
