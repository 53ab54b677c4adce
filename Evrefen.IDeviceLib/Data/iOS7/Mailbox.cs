/*
 * Maps one row of the mailboxes table and derives account details from its stored url. Url decodes
 * the raw column value. EmailAddress, Protocol, Domain and EmailName each run a regex on that
 * decoded string every time they are read, and AccountType, TypeName and ExchangeFolderNr build on
 * those results. The array loaders sort the rows by raw url and then flag one Exchange mailbox as
 * the major account. The path methods combine the device mail directory with pieces cut out of the
 * url.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Management.Instrumentation;
using System.Web;
using System.Threading;
using Evrefen.IDeviceLib;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Helper = Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS7
{
    /// <summary>
    /// The constructor is private, so new instances come only from code inside this class, such as
    /// the Deserialize methods and the clone helpers.
    /// </summary>
    [Table(TableName = "mailboxes")]
    [Serializable]
    internal class Mailbox : 
        DataBase, 
        ICloneable,
        IMailbox,
        ISerialize
    {
        private static readonly Regex EmailFinder = new Regex(@"(?<Protocol>[A-Z]+)://(?<Email>[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,10})\.*", 
                                                              RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        /// <summary>
        /// Runs on the decoded url and needs a second '@' right after the domain, so it
        /// fails on urls without that form and Domain and EmailName then return null.
        /// </summary>
        private static readonly Regex DomainFinder = new Regex(@"(?<Emailname>[\w0-9.-]+)@(?<Domain>[A-Za-z0-9.-]+\.[A-Za-z]{2,10})@\.*",
                                                               RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        private Mailbox(IDataAccess manager)
            :base(manager)
        {}


        #region Public Properties

        /// <summary>
        /// Becomes null on copies made by CreateNewFromClone.
        /// </summary>
        [MappingField(FieldName = "rowid", IsPrimaryKey = true)]
        public long? ID { get; private set; }
        
        /// <summary>
        /// This holds the raw column value; sorting compares this raw value, while every derived
        /// property reads the decoded Url.
        /// </summary>
        [MappingField(FieldName = "url")]
        private string UrlInternal { get; set; }

        public string Url
        {
            get
            {
                // UrlDecode turns "%40" into "@" and also turns '+' into a space, so the regexes
                // see the decoded form.
                return HttpUtility.UrlDecode(UrlInternal);
            }
        }

        public String EmailAddress
        {
            get
            {
                Match urlMatch = EmailFinder.Match(Url);
                if(!urlMatch.Success)
                {
                    return null;
                }
                return urlMatch.Groups["Email"].Value;
            }
        }

        public String Protocol
        {
            get
            {
                Match urlMatch = EmailFinder.Match(Url);
                if (!urlMatch.Success)
                {
                    return null;
                }
                return urlMatch.Groups["Protocol"].Value;
            }
        }

        [MappingField(FieldName = "sequence_identifier")]
        public string SequenceIdentifier { get; private set; }

        [MappingField(FieldName = "total_count")]
        public int TotalCount { get; private set; }

        [MappingField(FieldName = "unread_count")]
        public int UnreadCount { get; private set; }

        [MappingField(FieldName = "deleted_count")]
        public int DeletedCount { get; private set; }


        #endregion


        #region MinorSystemFolder Properties

        public String Domain
        {
            get
            {
                Match urlMatch = DomainFinder.Match(Url);
                if (!urlMatch.Success)
                {
                    return null;
                }
                return  urlMatch.Groups["Domain"].Value;
            }
        }

        public String EmailName
        {
            get
            {
                Match urlMatch = DomainFinder.Match(Url);
                if (!urlMatch.Success)
                {
                    return null;
                }
                return urlMatch.Groups["Emailname"].Value;
            }
        }

        public String Folder
        {
            get
            {
                // LastIndexOf returns -1 when there is no '/' and 0 when the only '/' is the first
                // character, and both cases return null.
                if(Url.IsNullOrTrimmedEmpty() || Url.LastIndexOf('/') <= 0
                    || Url.Length <= Url.LastIndexOf('/'))
                {
                    return null;
                }
                return Url.Substring(Url.LastIndexOf('/') + 1).Trim().Trim(new[] { '\\', '/', ',', ';', '.', ',', ':', '+', '-' });

            }
        }

        public MailboxAccountType AccountType
        {
            get
            {
                if(Protocol == null)
                {
                    return MailboxAccountType.Unknown;
                }
                
                // The regex is case-insensitive, so "as", "pop" and "imap" also map here after
                // ToUpper.
                switch(Protocol.ToUpper())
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

        public string TypeName
        {
            get
            {
                if(Protocol == null)
                {
                    // The fallback text depends on the current thread's culture: German cultures
                    // get "Unbekannt" and all others get "Unknown".
                    if(Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.Equals("DE", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return "Unbekannt";                        
                    }
                    return "Unknown";
                }

                switch(AccountType)
                {
                    case MailboxAccountType.Exchange:
                        return "Exchange";
                    case MailboxAccountType.POP3:
                        return "POP";
                    case MailboxAccountType.IMAP:
                        return "IMAP";
                    default:
                        if(Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.Equals("DE", StringComparison.InvariantCultureIgnoreCase))
                        {
                            return "Unbekannt";
                        }
                        return "Unknown";
                }
            }
        }

        public byte? ExchangeFolderNr
        {
            get
            {
                if(AccountType == MailboxAccountType.Exchange && Url.Contains('/'))
                {
                    var folderNumberText = Url.Split('/');
                    byte folderNumber;

                    // byte.TryParse fails on "300" (over 255), on text, and on the empty segment
                    // left by a trailing '/', so those cases return null.
                    if(byte.TryParse(folderNumberText[folderNumberText.Length - 1], out folderNumber))
                    {
                        return folderNumber;                                
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Only SetMajorExchangeAccount assigns this, and it only ever sets true. Mailboxes that
        /// are not picked, and mailboxes loaded by id, keep null rather than false.
        /// </summary>
        public bool? IsExchangeMajorAccount { get; private set; }

        #endregion

        #region LoadData

        /// <summary>
        /// Sorting comes before choosing the major account, so among equal folder numbers the last
        /// url in sort order wins.
        /// </summary>
        internal static Mailbox[] Deserialize(IDataAccess manager)
        {
            var mailBoxes = manager.Serializer.DeserializeArray<Mailbox>();
            SortByUrl(mailBoxes);
            SetMajorExchangeAccount(mailBoxes);
            return mailBoxes;
        }

        internal static Mailbox Deserialize(IDataAccess manager, long id)
        {
            // This overload neither sorts nor runs SetMajorExchangeAccount, so the single result
            // has IsExchangeMajorAccount left unset.
            return manager.Serializer.Deserialize<Mailbox>(new Helper.Filter("rowid", id));
        }

        internal static Mailbox[] Deserialize(IDataAccess manager, string url)
        {
            // The major account is chosen only among the rows this filter returns, so it can
            // differ from the pick made over the full table.
            var mailBoxes = manager.Serializer.DeserializeArray<Mailbox>(new Helper.Filter("url", url) {FilterType = Helper.FilterType.PartOf});
            SortByUrl(mailBoxes);
            SetMajorExchangeAccount(mailBoxes);
            return mailBoxes;
        }

        #endregion

        public string GetMailboxPath()
        {
            if(Device == null)
            {
                throw new InstanceNotFoundException("The instance of the class 'IPhoneManager' were not found.");
            }

            string mailboxPath = DeviceDirectories.GetMailPath(Device);
            // A slash is appended so that the url-derived name that follows becomes a child of the
            // mail directory.
            if(!mailboxPath.EndsWith("/"))
            {
                mailboxPath = String.Format("{0}/", mailboxPath);
            }

            // Every type that is not Exchange, Unknown included, takes the POP-style path.
            if(AccountType == MailboxAccountType.Exchange)
            {
                return GetMailboxExchangePath(mailboxPath);
                
            }
            else
            {
                return GetMailboxPOPPath(mailboxPath);
            }
        }

        private string GetMailboxPOPPath(string mailboxBasePath)
        {
            if(mailboxBasePath == null)
            {
                throw new ArgumentNullException("mailboxBasePath", 
                    "The parameter 'mailboxBasePath' can not be null.");
            }

            var path = Protocol == null ? Url : Protocol.ToUpper() + Url.Substring(Protocol.Length);

            return mailboxBasePath + path.Replace("://", "-");
        }

        private string GetMailboxExchangePath(string mailboxBasePath)
        {
            if(mailboxBasePath == null)
            {
                throw new ArgumentNullException("mailboxBasePath", 
                    "The parameter 'mailboxBasePath' can not be null.");
            }

            // Callers reach this only when AccountType is Exchange, which requires EmailFinder to
            // match, so Protocol and EmailAddress are non-null here.
            var path = Url.Substring(Protocol.Length);
            path = path.Replace("://", String.Empty).Replace(EmailAddress, String.Empty);
            path = path.Substring(1, path.Length - 1);
            return String.Format("{0}ExchangeActiveSync{1}", mailboxBasePath, path.Split('/')[0]);
        }

        public string GetMailboxMessagesPath()
        {
            if(AccountType == MailboxAccountType.IMAP)
            {
                return String.Format("{0}.imapmbox/Messages", GetMailboxPath());
            }
            return String.Format("{0}.mbox/Messages", GetMailboxPath());
        }

        #region Serialization

        public virtual void Serialize()
        {
        }

        #endregion

        #region Helper

        private static void SortByUrl(Mailbox[] mailBoxes)
        {
            if(mailBoxes == null)
            {
                return;
            }

            // string.CompareTo compares using the current culture, so the order, and through it
            // the major-account tie-break, can change with the thread culture.
            Array.Sort(mailBoxes,
                      (mailBox1, mailBox2) => mailBox1.UrlInternal.CompareTo(mailBox2.UrlInternal));
        }

        /// <summary>
        /// Trace with Exchange folder numbers 5, null and 7 in sorted order: 5 is picked first;
        /// null replaces it because any comparison with null is false; 7 then replaces null for the
        /// same reason; so 7 is flagged. With 5, 3 and 3, the second 3 is flagged.
        /// </summary>
        private static void SetMajorExchangeAccount(System.Collections.Generic.IEnumerable<Mailbox> mailBoxes)
        {
            Mailbox majorExchangeAccount = null;

            foreach(var mailbox in mailBoxes)
            {
                if(mailbox == null || mailbox.AccountType != MailboxAccountType.Exchange)
                {
                    continue;
                }

                // A later mailbox replaces the current pick unless the current folder number is
                // strictly lower; ties and null folder numbers on either side also replace it.
                if (majorExchangeAccount != null &&
                    majorExchangeAccount.ExchangeFolderNr < mailbox.ExchangeFolderNr)
                {
                    continue;
                }

                majorExchangeAccount = mailbox;
            }

            if(majorExchangeAccount != null)
            {
                // Only the final pick is changed; every other mailbox keeps its current value.
                majorExchangeAccount.IsExchangeMajorAccount = true;
            }
        }

        #endregion

        public object Clone()
        {
            // MemberwiseClone makes a shallow copy, so reference fields, including those in the
            // base class, are shared with the original.
            return MemberwiseClone();
        }

        internal Mailbox CreateNewFromClone()
        {
            var clone = (Mailbox)Clone();
            // Clearing the primary key detaches the copy from the original row.
            // IsExchangeMajorAccount and the url-based values carry over unchanged.
            clone.ID = null;
            return clone;
        }
    }
}
