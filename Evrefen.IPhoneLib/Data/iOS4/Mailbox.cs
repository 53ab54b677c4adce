using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Instrumentation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS4
{
    [Serializable]
    [Table(TableName = "mailboxes")]
    class Mailbox : DataBase, ICloneable, IMailbox
    {
        #region Static Fields


        /// <summary>
        /// This regex object find the protocol string and the eMail address.
        /// </summary>
        private static readonly Regex EmailFinder;

        /// <summary>
        /// This regex object find the email name, the rest after the @ sign (normaly the domain).
        /// </summary>
        private static readonly Regex DomainFinder;

        #endregion // Static Fields


        #region Constructors
        static Mailbox()
        {
            // Compiled pays a one-time build cost in the static constructor in return for faster
            // matching on every property read.
            RegexOptions regOpt = RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase;

            EmailFinder = new Regex("(?<Protocol>[A-Z]+)://(?<Email>[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\\.[A-Za-z]{2,10})\\.*", regOpt);
            // Unlike EmailFinder this pattern needs a second "@" right after the domain; it is run
            // on the decoded url.
            DomainFinder = new Regex("(?<Emailname>[\\w0-9.-]+)@(?<Domain>[A-Za-z0-9.-]+\\.[A-Za-z]{2,10})@\\.*", regOpt);
        }
        private Mailbox(IDataAccess manager)
            : base(manager)
        {
        }
        #endregion // Constructors


        #region Properties
        /// <summary>
        /// The unique id.
        /// </summary>
        [MappingField(FieldName = "rowid", IsPrimaryKey = true)]
        public long? ID
        {
            get;
            private set;
        }

        /// <summary>
        /// The URL encoded string of the mail account as stored in the database.
        /// </summary>
        [MappingField(FieldName = "url")]
        private string UrlInternal
        {
            get;
            set;
        }

        /// <summary>
        /// The URL decoded string of the mail account.
        /// </summary>
        public string Url
        {
            get { return HttpUtility.UrlDecode(this.UrlInternal); }
        }

        /// <summary>
        /// Gets the email address of the mail account.
        /// </summary>
        public string EmailAddress
        {
            get
            {
                // The match is run again on each read, so EmailAddress, Protocol and AccountType
                // each parse the decoded URL anew instead of caching.
                Match match = EmailFinder.Match(Url);

                if (!match.Success)
                    return null;

                return match.Groups["Email"].Value;
            }
        }

        /// <summary>
        /// Gets the protocol of the connection to the mail server for retreiving the mails (e.g. AS, POP3, IMAP, ...).
        /// </summary>
        public string Protocol
        {
            get
            {
                Match match = EmailFinder.Match(Url);

                if (!match.Success)
                    return null;

                return match.Groups["Protocol"].Value;
            }
        }

        /// <summary>
        /// Seems to hold an encoded sequence of the mail account folders.
        /// </summary>
        [MappingField(FieldName = "sequence_identifier")]
        public string SequenceIdentifier
        {
            get;
            private set;
        }

        /// <summary>
        /// There a folder, the total count of this folder.
        /// </summary>
        [MappingField(FieldName = "total_count")]
        public int TotalCount
        {
            get;
            private set;
        }

        /// <summary>
        /// There a folder, the unread count of this folder.
        /// </summary>
        [MappingField(FieldName = "unread_count")]
        public int UnreadCount
        {
            get;
            private set;
        }

        /// <summary>
        /// There a folder, the deleted count of this folder.
        /// </summary>
        [MappingField(FieldName = "deleted_count")]
        public int DeletedCount
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the domain of the email address. The part behind the @.
        /// </summary>
        public string Domain
        {
            get
            {
                // Matched against the decoded Url, like EmailAddress and Protocol.
                Match match = DomainFinder.Match(this.Url);

                if (!match.Success)
                    return null;

                return match.Groups["Domain"].Value;
            }
        }

        /// <summary>
        /// Gets the email name of the email address. The part before the @.
        /// </summary>
        public string EmailName
        {
            get
            {
                Match match = DomainFinder.Match(this.Url);

                if (!match.Success)
                    return null;

                return match.Groups["Emailname"].Value;
            }
        }

        /// <summary>
        /// The name of the folder. This value has no impact to the other queries.
        /// </summary>
        public string Folder
        {
            get
            {
                // Null is returned when the URL is empty or has no slash past index zero; the last
                // test can never hold because LastIndexOf is always below Length.
                if (this.Url.IsNullOrTrimmedEmpty() || this.Url.LastIndexOf('/') <= 0 || this.Url.Length <= this.Url.LastIndexOf('/'))
                    return null;

                string folder = this.Url.Substring(this.Url.LastIndexOf('/') + 1);
                
                // A URL ending in "/" gives an empty string here, not null.
                return folder.Trim().Trim('\\', '/', ',', ';', '.', ',', ':', '+', '-');
            }
        }

        /// <summary>
        /// Gets the account type value based on the protocol.
        /// </summary>
        public MailboxAccountType AccountType
        {
            get
            {
                if (this.Protocol == null)
                    return MailboxAccountType.Unknown;

                // Protocol is matched case-insensitively, so "as", "As" and "AS" all map to
                // Exchange; POP3 is recognized only by the text "POP".
                switch (this.Protocol.ToUpper())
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
        /// Gets the string value of the type of this mailbox - account.
        /// </summary>
        public string TypeName
        {
            get
            {
                // The fallback text follows the current thread culture, so the same row reads
                // "Unbekannt" on a German thread and "Unknown" elsewhere.
                if (this.Protocol == null)
                    return (Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.Equals("DE", StringComparison.InvariantCultureIgnoreCase) ? "Unbekannt" : "Unknown");

                switch (this.AccountType)
                {
                    case MailboxAccountType.Exchange:
                        return "Exchange";

                    case MailboxAccountType.POP3:
                        return "POP";

                    case MailboxAccountType.IMAP:
                        return "IMAP";

                    default:
                        return (Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.Equals("DE", StringComparison.InvariantCultureIgnoreCase) ? "Unbekannt" : "Unknown");
                }
            }
        }

        /// <summary>
        /// Figures out what the number of the folder is. There are three Exchange account. 
        /// Two contains the initboxes but only one has the task, calendar, ...
        /// </summary>
        public byte? ExchangeFolderNr
        {
            get
            {
                // Only an Exchange URL with at least one slash is parsed; anything after the last
                // slash that is not 0 to 255 yields null.
                if (this.AccountType != MailboxAccountType.Exchange || !this.Url.Contains('/'))
                    return null;

                byte entryNumber;
                string[] items = this.Url.Split('/');

                if (byte.TryParse(items[items.Length - 1], out entryNumber))
                    return entryNumber;

                return null;
            }
        }

        /// <summary>
        /// This property indicates that this account is the major exchange account if there
        /// this kind of account available.
        /// </summary>
        public bool? IsExchangeMajorAccount
        {
            get;
            private set;
        }
        #endregion // Properties


        #region Methods
        /// <summary>
        /// Deserialize all objects of the database table 'Mailbox'.
        /// </summary>
        /// <param name="manager">The instance of the serialization manager.</param>
        /// <returns>Returns all the data of the database or null if there is no data.</returns>
        internal static Mailbox[] Deserialize(IDataAccess manager)
        {
            Mailbox[] mailBoxes = manager.Serializer.DeserializeArray<Mailbox>();

            // Sort the list. Local accounts have to been on top of the list.
            SortByUrl(mailBoxes);

            // Runs after sorting so that, among equal folder numbers, the one latest in sort order
            // is chosen.
            SetMajorExchangeAccount(mailBoxes);

            return mailBoxes;
        }

        /// <summary>
        /// Deserialize the data of the given ID.
        /// </summary>
        /// <param name="manager">The instance of the serialization manager.</param>
        /// <param name="id">The unique ID.</param>
        /// <returns>Returns the data of the table at the given id. Returns null if there is no data with the given id.</returns>
        internal static Mailbox Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<Mailbox>(new Filter("rowid", id));
        }

        /// <summary>
        /// Deserialize all the matched mailbox objects for the given mail address url.
        /// </summary>
        /// <param name="manager">The instance of the serialization manager.</param>
        /// <param name="url">The url of the account.</param>
        /// <returns>Returns all the fitting objects or null if no dat was found.</returns>
        internal static Mailbox[] Deserialize(IDataAccess manager, string url)
        {
            // The url is passed as a LIKE pattern, so "%" and "_" in it act as wildcards.
            Mailbox[] mailBoxes = manager.Serializer.DeserializeArray<Mailbox>(new Filter("url", url, FilterType.PartOf));

            // Sort the list. Local accounts have to been on top of the list.
            SortByUrl(mailBoxes);

            SetMajorExchangeAccount(mailBoxes);

            return mailBoxes;
        }

        /// <summary>
        /// Gets the local path on the device where the data of this mailbox is stored.
        /// </summary>
        public string GetMailboxPath()
        {
            // DeviceManager is needed to resolve the device mail root, so a detached mailbox
            // cannot build a path.
            if (this.DeviceManager == null)
                throw new InvalidOperationException("The instance of the class 'IPhoneManager' were not found.");

            string path = DeviceDirectories.GetMailPath(this.DeviceManager);

            // Both branches append directly to the base path, so it must end with a slash.
            if (!path.EndsWith("/"))
                path = string.Format("{0}/", path);

            MailboxAccountType accountType = this.AccountType;

            switch (accountType)
            {
                case MailboxAccountType.Exchange:
                    return GetMailboxExchangePath(path);

                default:
                    // POP3 & IMAP
                    return GetMailboxPOPPath(path);
            }
        }

        /// <summary>
        /// Gets the mailbox path to the mails of a POP3 and IMAP account.
        /// </summary>
        /// <param name="mailboxBasePath">The base directory of the mailboxes.</param>
        /// <returns>Returns the local mailbox path to the POP3 or IMAP account.</returns>
        private string GetMailboxPOPPath(string mailboxBasePath)
        {
            if (mailboxBasePath == null)
                throw new ArgumentNullException("mailboxBasePath", "The parameter 'mailboxBasePath' can not be null.");

            string path = this.Protocol == null ? this.Url : this.Protocol.ToUpper() + this.Url.Substring(this.Protocol.Length);
            
            return mailboxBasePath + path.Replace("://", "-");
        }

        /// <summary>
        /// Gets the mailbox path to the mails of a Exchange account.
        /// </summary>
        /// <param name="mailboxBasePath">The base directory of the mailboxes.</param>
        /// <returns>Returns the local mailbox path to the Exchange account.</returns>
        private string GetMailboxExchangePath(string mailboxBasePath)
        {
            if (mailboxBasePath == null)
                throw new ArgumentNullException("mailboxBasePath", "The parameter 'mailboxBasePath' can not be null.");

            string item = this.Url.Substring(this.Protocol.Length);
            
            item = item.Replace("://", string.Empty).Replace(this.EmailAddress, string.Empty);
            item = item.Substring(1, item.Length - 1);

            // Only the first segment after the address is kept, giving "ExchangeActiveSync12" for
            // the example above.
            return string.Format("{0}ExchangeActiveSync{1}", mailboxBasePath, item.Split('/')[0]);
        }

        /// <summary>
        /// Gets the directory of the messages of this mailbox account.
        /// </summary>
        public string GetMailboxMessagesPath()
        {
            // Messages live in a "<mailbox path>.mbox/Messages" directory next to the account
            // path.
            return string.Format("{0}.mbox/Messages", this.GetMailboxPath());
        }

        /// <summary>
        /// This class will never allow a incomming.
        /// </summary>
        public override void Serialize()
        {
            throw new NotSupportedException("Mailbox data can not be written.");
        }

        /// <summary>
        /// Sort the given list by part of the url property.
        /// The property 'UrlInternel' contains the part that need to sorted.
        /// </summary>
        /// <param name="mailBoxes">The list of object that need to be sorted.</param>
        private static void SortByUrl(Mailbox[] mailBoxes)
        {
            if (mailBoxes != null)
            {
                // Ordinal order of the raw, still encoded URL strings; a null UrlInternal in the
                // first argument would throw.
                Array.Sort(mailBoxes,
                           (mailBox1, mailBox2) => mailBox1.UrlInternal.CompareTo(mailBox2.UrlInternal));
            }
        }

        /// <summary>
        /// Here exists three Exchange accounts with pref_stream 12, 5 and 4. These accounts
        /// be sorted behind the active account in ascending order.
        /// This method determines and sets the primary Exchange account.
        /// </summary>
        /// <param name="mailBoxes">The list of object that need to be note as major Exchange account.</param>
        private static void SetMajorExchangeAccount(IEnumerable<Mailbox> mailBoxes)
        {
            Mailbox temp = null;

            if (mailBoxes == null)
                return;

            // Mark the exchange account with the lowest stream number as the active one.
            foreach (Mailbox mailBox in mailBoxes)
            {
                if (mailBox == null || mailBox.AccountType != MailboxAccountType.Exchange)
                    continue;

                // A null folder number makes the comparison false, so a later entry replaces the
                // current pick; among equal numbers the later entry also wins, leaving the lowest
                // number marked.
                if ((temp != null) && temp.ExchangeFolderNr < mailBox.ExchangeFolderNr)
                    continue;

                temp = mailBox;
            }

            // Only one mailbox is ever set to true; the rest keep null, not false.
            if (temp != null)
                temp.IsExchangeMajorAccount = true;
        }

        /// <summary>
        /// Creates a shallow copy of this object with the same ID.
        /// </summary>
        public object Clone()
        {
            // Shallow copy: reference members are shared with the original.
            return MemberwiseClone();
        }

        /// <summary>
        /// Create a new instance of this class based on the current instance but without the ID. An insert is possible.
        /// </summary>
        internal Mailbox CreateNewFromClone()
        {
            Mailbox newMailbox = (Mailbox)Clone();
            // Clearing the key lets the serializer treat the copy as a new row to insert.
            newMailbox.ID = null;

            return newMailbox;
        }
        #endregion // Methods
    }
}
