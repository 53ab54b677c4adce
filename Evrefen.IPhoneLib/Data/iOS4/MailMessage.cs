namespace Evrefen.IPhoneLib.Data.iOS4
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net.Mail;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;

    using Evrefen.Common;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;
    using Evrefen.Serialization.Exceptions;
    using Evrefen.Serialization.Helper;
    using Evrefen.Util;

    /// <summary>
    /// Represent the mail messages on the iPhone.
    /// </summary>
    [Serializable]
    [Table(TableName = "messages")]
    internal class MailMessage : DataBase, ICloneable, IMailMessage
    {
        /// <summary>
        /// For regex parsing.
        /// </summary>
        private static readonly Regex EmailAddress = new Regex(@"(?<Address>[\w0-9._%+-]+@[\w0-9.-]+\.[A-Za-z]{2,10})\.*", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// For regex parsing.
        /// </summary>
        private static readonly Regex EmailName = new Regex(@"\""(?<Name>[\w\s0-9\._%+-]*)\""|'(?<Name>[\w\s0-9\._%+-]*)'", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// For regex parsing.
        /// </summary>
        private static readonly Regex ContentTransferEncoding = new Regex(@"Content-Transfer-Encoding:(?<ContentTransferEncoding>[\s{0,1}\w\d-]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// For regex parsing.
        /// </summary>
        private static readonly Regex MimeType = new Regex(@"MIME-Version:(?<MIMEVersion>[\s{0,1}\d.]+);{0,1}", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// For regex parsing.
        /// </summary>
        private static readonly Regex Base64String = new Regex(@"base64(?<Base64Body>[a-zA-Z0-9/\+-;:/-/\""=]*)", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        /// <summary>
        /// Created on first access by ManagerForMailMessageV4 and reused after that. Only the
        /// version 17 and later path reads it.
        /// </summary>
        private IDataAccess _managerForMailMessageV4;

        /// <summary>
        /// V4.
        /// </summary>
        private MailMessageV4 _messageDataV4;

        /// <summary>
        /// Initializes a new instance of the <see cref = "MailMessage" /> class.
        /// </summary>
        protected internal MailMessage(IDataAccess manager)
            : base(manager)
        {
        }
        private IDataAccess ManagerForMailMessageV4
        {
            get
            {
                // The "Protected Index" database sits in the same directory as the main store. It
                // is configured once and the same instance is returned on every later access.
                if (this._managerForMailMessageV4 == null)
                {
                    var fileDir = Path.GetDirectoryName(Manager.Store.AttachDBFilename);
                    _managerForMailMessageV4 =
                        Serialization.Manager.ConfigureForSQLite(string.Format("{0}\\Protected Index", fileDir));
                }

                return _managerForMailMessageV4;
            }
        }
        /// <summary>
        /// Gets the unique ID of the data.
        /// </summary>
        [MappingField(FieldName = "rowid", IsPrimaryKey = true)]
        public int? ID { get; protected internal set; }

        /// <summary>
        /// Gets the sender of the mail message.
        /// </summary>
        [MappingField(ExcludeTag = "Firmware4")]
        public string Sender { get; private set; }

        /// <summary>
        /// Gets the email address of the sender of the mail message.
        /// </summary>
        public string FromAddress
        {
            get
            {
                if (this.Sender.IsNullOrTrimmedEmpty())
                {
                    return null;
                }

                var result = new StringBuilder();
                var matches = EmailAddress.Matches(this.Sender);

                foreach (Match match in matches)
                {
                    // Duplicates are found with a substring test on the text built so far,
                    // ignoring case. An address that is contained in one already added is
                    // therefore skipped as well.
                    if (match.Groups["Address"].Success && !result.Contains(match.Groups["Address"].Value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // A comma follows each address only when the regex found more than one
                        // match. With a single match the result is the bare address, always
                        // lower-cased.
                        result.AppendFormat("{0}{1}", match.Groups["Address"].Value.ToLower(), matches.Count > 1 ? "," : null);
                    }
                }

                return result.ToString().EndsWith(",") ? result.Length > 0 ? result.ToString().Substring(0, result.Length - 1) : null : (result.Length > 0 ? result.ToString() : null);
            }
        }

        /// <summary>
        /// Gets the name of the sender of the mail message.
        /// </summary>
        public string FromName
        {
            get
            {
                if (this.Sender.IsNullOrTrimmedEmpty())
                {
                    return null;
                }

                var result = new StringBuilder();
                var matches = EmailName.Matches(this.Sender);

                foreach (Match match in matches)
                {
                    // Names come only from text in double or single quotes. Names with no quotes
                    // around them are never found.
                    if (match.Groups["Name"].Success && !result.Contains(match.Groups["Name"].Value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        result.AppendFormat("{0}{1}", match.Groups["Name"].Value, matches.Count > 1 ? ", " : null);
                    }
                }

                return result.ToString().EndsWith(", ") ? result.Length > 0 ? result.ToString().Substring(0, result.Length - 2) : null : (result.Length > 0 ? result.ToString() : null);
            }
        }

        /// <summary>
        /// Gets the remote ID of the data.
        /// </summary>
        [MappingField(FieldName = "remote_id")]
        public int RemoteID { get; private set; }

        /// <summary>
        /// Gets the subject of the mail message.
        /// </summary>
        [MappingField(ExcludeTag = "Firmware4")]
        public string Subject { get; private set; }

        /// <summary>
        /// Gets the recipient of the mail message.
        /// </summary>
        [MappingField(FieldName = "_to", ExcludeTag = "Firmware4")]
        public string To { get; private set; }

        /// <summary>
        /// Gets the email address of the recipient of the mail message.
        /// </summary>
        public string ToAddress
        {
            get
            {
                if (this.To.IsNullOrTrimmedEmpty())
                {
                    return null;
                }

                var result = new StringBuilder();
                var matches = EmailAddress.Matches(this.To);

                foreach (Match match in matches)
                {
                    if (match.Groups["Address"].Success && !result.Contains(match.Groups["Address"].Value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        result.AppendFormat("{0}{1}", match.Groups["Address"].Value.ToLower(), matches.Count > 1 ? "," : null);
                    }
                }

                return result.ToString().EndsWith(",") ? result.Length > 0 ? result.ToString().Substring(0, result.Length - 1) : null : (result.Length > 0 ? result.ToString() : null);
            }
        }

        /// <summary>
        /// Gets the name of the recipient of the mail message.
        /// </summary>
        public string ToName
        {
            get
            {
                if (this.To.IsNullOrTrimmedEmpty())
                {
                    return null;
                }

                var result = new StringBuilder();
                var matches = EmailName.Matches(this.To);

                foreach (Match match in matches)
                {
                    if (match.Groups["Name"].Success && !result.Contains(match.Groups["Name"].Value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        result.AppendFormat("{0}{1}", match.Groups["Name"].Value, matches.Count > 1 ? ", " : null);
                    }
                }

                return result.ToString().EndsWith(", ") ? result.Length > 0 ? result.ToString().Substring(0, result.Length - 2) : null : (result.Length > 0 ? result.ToString() : null);
            }
        }

        /// <summary>
        /// Gets the CC of the mail message.
        /// </summary>
        [MappingField(ExcludeTag = "Firmware4")]
        public string Cc { get; private set; }

        /// <summary>
        /// Gets the email address of the CC of the mail message.
        /// </summary>
        public string CcAddress
        {
            get
            {
                if (this.Cc.IsNullOrTrimmedEmpty())
                {
                    return null;
                }

                var result = new StringBuilder();
                var matches = EmailAddress.Matches(this.Cc);

                foreach (Match match in matches)
                {
                    if (match.Groups["Address"].Success && !result.Contains(match.Groups["Address"].Value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        result.AppendFormat("{0}{1}", match.Groups["Address"].Value.ToLower(), matches.Count > 1 ? "," : null);
                    }
                }

                return result.ToString().EndsWith(",") ? result.Length > 0 ? result.ToString().Substring(0, result.Length - 1) : null : (result.Length > 0 ? result.ToString() : null);
            }
        }

        /// <summary>
        /// Gets the name of the CC of the mail message.
        /// </summary>
        public string CcName
        {
            get
            {
                if (this.Cc.IsNullOrTrimmedEmpty())
                {
                    return null;
                }

                var result = new StringBuilder();
                var matches = EmailName.Matches(this.Cc);

                foreach (Match match in matches)
                {
                    if (match.Groups["Name"].Success && !result.Contains(match.Groups["Name"].Value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        result.AppendFormat("{0}{1}", match.Groups["Name"].Value, matches.Count > 1 ? ", " : null);
                    }
                }

                return result.ToString().EndsWith(", ") ? result.Length > 0 ? result.ToString().Substring(0, result.Length - 2) : null : (result.Length > 0 ? result.ToString() : null);
            }
        }

        /// <summary>
        /// Gets a value indicating the date the mail message is sent.
        /// </summary>
        [MappingField(FieldName = "date_sent")]
        private double SentDateInternal { get; set; }

        /// <summary>
        /// Gets a value indicating the date the mail message is sent.
        /// </summary>
        public DateTime SentDate
        {
            get
            {
                return this.SentDateInternal.FromUnixDateTime();
            }

            set
            {
                this.SentDateInternal = value.ToUnixDateTime();
            }
        }

        /// <summary>
        /// Gets a value indicating the date the mail message is received.
        /// </summary>
        [MappingField(FieldName = "date_received")]
        private double ReceivedDateInternal { get; set; }

        /// <summary>
        /// Gets a value indicating the date the mail message is received.
        /// </summary>
        public DateTime ReceivedDate
        {
            get
            {
                return this.ReceivedDateInternal.FromUnixDateTime();
            }

            set
            {
                this.ReceivedDateInternal = value.ToUnixDateTime();
            }
        }

        /// <summary>
        /// Gets the sort order of the data.
        /// </summary>
        [MappingField(FieldName = "sort_order", ExcludeTag = "Firmware4")]
        public int SortOrder { get; private set; }

        /// <summary>
        /// Gets the ID of the <see cref="Mailbox"/> of the data.
        /// </summary>
        [MappingField(FieldName = "mailbox")]
        public int MailboxID { get; private set; }

        /// <summary>
        /// Gets the remote mailbox ID of the data.
        /// </summary>
        [MappingField(FieldName = "remote_mailbox")]
        public int RemoteMailboxID { get; private set; }

        /// <summary>
        /// Gets the original mailbox ID of the data.
        /// </summary>
        [MappingField(FieldName = "original_mailbox")]
        public int OriginalMailboxID { get; private set; }

        /// <summary>
        /// Gets a value indicating the flags of the data.
        /// </summary>
        [MappingField]
        public int Flags { get; private set; }

        /// <summary>
        /// Gets a value indicating the read status of the mail message.
        /// </summary>
        [MappingField]
        public bool Read { get; private set; }

        /// <summary>
        /// Gets a value indicating the deleted status of the mail message.
        /// </summary>
        [MappingField]
        public bool Deleted { get; private set; }

        /// <summary>
        /// Gets the size of the mail message.
        /// </summary>
        [MappingField]
        public int Size { get; private set; }

        /// <summary>
        /// Gets the color of the data.
        /// </summary>
        [MappingField(ExcludeTag = "Firmware4")]
        public string Color { get; private set; }

        /// <summary>
        /// Gets the encoding of the mail message.
        /// </summary>
        [MappingField]
        public string Encoding { get; private set; }

        /// <summary>
        /// Gets the body of the mail message.
        /// </summary>
        public string Body { get; private set; }

        /// <summary>
        /// Gets the parsed MIME message.
        /// </summary>
        public System.Net.Mail.MailMessage NetMailMessage { get; private set; }

        /// <summary>
        /// Gets the content transfer encoding of the body.
        /// </summary>
        public ContentEncoding? ContentEncoding { get; private set; }

        /// <summary>
        /// Gets a value indicating if the body of the message is html or pure text.
        /// </summary>
        public bool IsBodyHtml
        {
            get { return this.Body != null && (this.Body.IndexOf("<body>", StringComparison.InvariantCultureIgnoreCase) > -1 || this.Body.IndexOf("<html>", StringComparison.InvariantCultureIgnoreCase) > -1); }
        }

        /// <summary>
        /// Gets the stored data of the mail message.
        /// </summary>
        public IMailMessageData MessageData { get; private set; }

        /// <summary>
        /// Deserializes all message from a firmware > 4.
        /// </summary>
        /// <param name="manager">Firmware > 4</param>
        /// <returns>Array of MailMessages</returns>
        internal static MailMessage[] DeserializeAll(IDataAccess manager)
        {
            // Version 17 is the boundary. From 17 on, columns tagged Firmware4 (Sender, Subject,
            // To, Cc, SortOrder, Color) are excluded from the read, and PostDeserialize fills the
            // header fields from the Protected Index store instead.
            var dataBaseVersion = DataBase.GetMessageDatabaseVersionNr(manager);

            return dataBaseVersion < 17 ? manager.Serializer.DeserializeArray<MailMessage>() : manager.Serializer.DeserializeArray<MailMessage>(DataBase.FIRMWARE_4_EXCLUDE_TAG);
        }

        /// <summary>
        /// Deserializes mail messages from a firmware > 4.
        /// </summary>
        /// <param name="manager">Firmware > 4</param>
        /// <param name="filters">Database filters (description of the sql criteria)</param>
        /// <returns>Array of MailMessages</returns>
        internal static MailMessage[] Deserialize(IDataAccess manager, params Filter[] filters)
        {
            var dataBaseVersion = DataBase.GetMessageDatabaseVersionNr(manager);

            return dataBaseVersion < 17 ? manager.Serializer.DeserializeArray<MailMessage>(filters) : manager.Serializer.DeserializeArray<MailMessage>(DataBase.FIRMWARE_4_EXCLUDE_TAG, filters);
        }

        /// <summary>
        /// Deserializes mail messages from a firmware > 4.
        /// </summary>
        /// <param name="manager">Firmware > 4</param>
        /// <param name="searchCriteria">Provides methods for searching and filtering target message</param>
        /// <returns>Array of MailMessages</returns>
        internal static MailMessage[] Deserialize(IDataAccess manager, MailMessageSearchCriterias searchCriteria, bool sortByDate)
        {
            // Version 17 and later with any header criteria set: the header search runs against
            // the Protected Index store. Only the rows it returns are kept, in the order it
            // returns them.
            MailMessage[] messages;
            var dataBaseVersion = DataBase.GetMessageDatabaseVersionNr(manager);

            //<4
            if (dataBaseVersion < 17)
            {
                messages = manager.Serializer.DeserializeArray<MailMessage>(searchCriteria.DeserializationFilter);
            }
            else if (!searchCriteria.Subject.IsNullOrTrimmedEmpty() || !searchCriteria.To.IsNullOrTrimmedEmpty() || !searchCriteria.Sender.IsNullOrTrimmedEmpty() || !searchCriteria.Cc.IsNullOrTrimmedEmpty() || !searchCriteria.Bcc.IsNullOrTrimmedEmpty())
            {
                //>= 4
                messages = manager.Serializer.DeserializeArray<MailMessage>(FIRMWARE_4_EXCLUDE_TAG, searchCriteria.DeserializationFilter);

                // An empty first result skips opening the second database entirely.
                if (messages.Length > 0)
                {
                    var fileDir = Path.GetDirectoryName(manager.Store.AttachDBFilename);

                    var manager4 = Serialization.Manager.ConfigureForSQLite(string.Format("{0}\\Protected Index", fileDir));

                    // Each call opens a fresh manager here instead of reusing
                    // ManagerForMailMessageV4.
                    var messageDataV4 = MailMessageV4.Deserialize(manager4, searchCriteria);

                    List<MailMessage> mailMessages = new List<MailMessage>();
                    // A matching row with a null MessageID, or with no loaded message of that ID,
                    // is dropped. If one ID appears twice in the result, the message is added
                    // twice.
                    Array.ForEach(messageDataV4, message =>
                    {
                        if (message != null && message.MessageID != null)
                        {
                            var result = Array.Find(messages, mes => mes.ID == message.MessageID);
                            if (result != null)
                            {
                                mailMessages.Add(result);
                            }
                        }
                    }
                    );

                    messages = mailMessages.ToArray();
                }
            }
            else
            {
                messages = manager.Serializer.DeserializeArray<MailMessage>(FIRMWARE_4_EXCLUDE_TAG, searchCriteria.DeserializationFilter);
            }

            // search the body manually, with this hack, we can search some special cases
            if (messages != null && !searchCriteria.Body.IsNullOrTrimmedEmpty())
            {
                // The body filter runs in memory after loading, ignoring case. It depends on Body
                // already being set by PostDeserialize, and messages with an empty body never
                // match.
                messages = Array.FindAll(messages, message => !message.Body.IsNullOrTrimmedEmpty() && message.Body.IndexOf(searchCriteria.Body, StringComparison.InvariantCultureIgnoreCase) > -1);
            }

            if (messages != null)
            {
                // sort the result without the content messages
                if (sortByDate)
                {
                    // Arguments are swapped so the sort is newest received first. Array.Sort is
                    // not stable, so messages with equal dates may appear in any order.
                    Array.Sort(messages, (message1, message2) => DateTime.Compare(message2.ReceivedDate, message1.ReceivedDate));
                }
            }

            return messages;
        }

        /// <summary>
        /// Serializes the current instance of the class.
        /// </summary>
        public override void Serialize()
        {
            this.Manager.Serializer.Serialize(this);
        }

        /// <summary>
        /// Destroys the current instance of the class.
        /// </summary>
        public virtual void Destroy()
        {
            this.Manager.Serializer.Destroy(this);
        }

        /// <summary>
        /// Gets the message files path.
        /// </summary>
        /// <returns>The message files path.</returns>
        public virtual string GetMessageFilePath()
        {
            return this.GetMessageFilePath(Mailbox.Deserialize(Manager, MailboxID));
        }

        /// <summary>
        /// Gets the message files path.
        /// </summary>
        /// <param name="mailbox">The mailbox of the <see cref="IMailMessage"/>.</param>
        /// <returns>The message files path.</returns>
        public virtual string GetMessageFilePath(IMailbox mailbox)
        {
            // The DeviceManager check comes before anything else, so a missing DeviceManager
            // throws even when a mailbox is passed in.
            if (this.DeviceManager == null)
            {
                {
                    throw new System.Management.Instrumentation.InstanceNotFoundException("The instance of the class 'IPhoneManager' were not found.");
                }
            }

            if (mailbox == null)
            {
                // When no mailbox is passed in, the one stored under MailboxID is loaded.
                mailbox = Mailbox.Deserialize(Manager, this.MailboxID);
            }

            // A mailbox that belongs to another message is rejected instead of building a wrong
            // path.
            if (mailbox.ID != this.MailboxID)
            {
                {
                    throw new InvalidFilterCriteriaException("The mailbox ID of this message is not equal with passes mailbox object");
                }
            }

            string mailboxMessagesPath = mailbox.GetMailboxMessagesPath();
            // For example, messages path "/Mail/INBOX/Messages" and ID 42 give
            // "/Mail/INBOX/Messages/42.emlx". A null ID gives "/.emlx".
            return string.Format("{0}/{1}.emlx", mailboxMessagesPath, this.ID);
        }

        /// <summary>
        /// Executes post deserialization logic. A PostDeserialized to be triggered after object is deserialized with Serializer.
        /// </summary>
        [PostDeserialization]
        private void PostDeserialize()
        {
            try
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, "PostDeserialize MailMessage ->");
                // MessageData is loaded first because both branches use it. Below version 17 it
                // supplies the body; from 17 on it supplies the ID used to read the body.
                this.MessageData = this.ID == null ? null : Evrefen.IPhoneLib.Data.iOS4.MailMessageData.Deserialize(this.Manager, this.ID.Value);

                var dataBaseVersion = DataBase.GetMessageDatabaseVersionNr(this.Manager);
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, "dataBaseVersionNr = {0}".FormatPlaceHolders(dataBaseVersion));
                if (DataBase.GetMessageDatabaseVersionNr(this.Manager) < 17)
                {
                    if (this.MessageData != null)
                    {
                        Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, "Body is available");
                        this.Body = this.ParseBody(this.MessageData.Body);
                    }
                    else
                    {
                        Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize MailMessageData ->");
                        // If no MessageData row exists, the body is read directly by message ID
                        // and version.
                        var body = this.ID == null ? null : Evrefen.IPhoneLib.Data.iOS4.MailMessageData.DeserializeBodyOnly(this.Manager, dataBaseVersion, this.ID.Value);
                        try
                        {
                            // The MIME parser is tried first. An empty parsed body or a parser
                            // exception falls back to ParseBody on the same text.
                            this.NetMailMessage = MailMessageMimeParser.ParseMessage(body ?? string.Empty);
                            if (this.NetMailMessage != null && !this.NetMailMessage.Body.IsNullOrTrimmedEmpty())
                            {
                                this.Body = this.NetMailMessage.Body;
                            }
                            else
                            {
                                this.Body = this.ParseBody(body);
                            }
                        }
                        catch (Exception ex)
                        {
                            this.Body = this.ParseBody(body);
                            Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, ex, "MailMessage error in MailMessage parser".Format(this.ID));
                        }

                        Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize MailMessageData <-");
                    }
                }
                else
                {
                    Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize MailMessageV4 ->");
                    // From version 17 on, sender, recipients, cc and subject exist only in the
                    // Protected Index store. If no row is found there, they and Body stay null.
                    this._messageDataV4 = this.ID == null ? null : MailMessageV4.Deserialize(this.ManagerForMailMessageV4, this.ID.Value);
                    Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize MailMessageV4 <-");
                    if (this._messageDataV4 != null)
                    {
                        Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize MailMessageV4 not null");
                        this.Sender = this._messageDataV4.Sender;
                        this.To = this._messageDataV4.To;
                        this.Cc = this._messageDataV4.Cc;
                        this.Subject = this._messageDataV4.Subject;

                        Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize MailMessageData ->");
                        // The body is read through the Protected Index manager, using
                        // MessageData.ID rather than this.ID.
                        var body = this.MessageData == null || !this.MessageData.ID.HasValue ? null : Evrefen.IPhoneLib.Data.iOS4.MailMessageData.DeserializeBodyOnly(this.ManagerForMailMessageV4, dataBaseVersion, this.MessageData.ID.Value);

                        try
                        {

                            this.NetMailMessage = MailMessageMimeParser.ParseMessage(body ?? string.Empty);

                            if (this.NetMailMessage != null && !this.NetMailMessage.Body.IsNullOrTrimmedEmpty())
                            {
                                this.Body = this.NetMailMessage.Body;
                            }
                            else
                            {
                                this.Body = this.ParseBody(body);
                            }
                        }
                        catch (Exception ex)
                        {
                            this.Body = this.ParseBody(body);
                            Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, ex, "MailMessageV4 error in MailMessage parser".Format(this.ID));
                        }
                        Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize MailMessageData <-");
                    }
                    else
                    {
                        Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, "MailMessageV4 for ID '{0}' not found".Format(this.ID));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only traced. The object is still returned, with whatever fields
                // were set before the error.
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex, "MailMessage PostDeserialize of ID '{0}'".FormatPlaceHolders(this.ID));
            }
            finally
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, "PostDeserialize MailMessage <-");
            }
        }

        /// <summary>
        /// Parse the body string.
        /// </summary>
        /// <param name="body">String to parse.</param>
        /// <returns>A parses string.</returns>
        private string ParseBody(string body)
        {
            if (body == null)
            {
                return null;
            }

            // Only a match's group is checked, and a later MIME-Version line also sets
            // isMimeMessage.
            var mimeTypeMatch = MimeType.Match(body);
            var isMimeMessage = mimeTypeMatch.Groups["MimeType"].Success;

            var contentEncoding = ContentTransferEncoding.Match(body);

            // ContentEncoding changes only when a Content-Transfer-Encoding header is found.
            // Otherwise it keeps its earlier value.
            if (contentEncoding.Success)
            {
                var type = contentEncoding.Groups["ContentTransferEncoding"].Value.Trim();
                // Base64 is tested first, with a prefix match. The other encodings are tested by
                // substring, in this order.
                if (type.StartsWith("base64", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.ContentEncoding = Data.ContentEncoding.Base64;
                }
                else if (type.IndexOf("printable", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    this.ContentEncoding = Data.ContentEncoding.QuotedPrintable;
                }
                else if (type.IndexOf("binary", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    this.ContentEncoding = Data.ContentEncoding.Binary;
                }
                else if (type.IndexOf("7bit", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    this.ContentEncoding = Data.ContentEncoding.UTF7;
                }
                else if (type.IndexOf("8bit", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    this.ContentEncoding = Data.ContentEncoding.UTF8;
                }
                else if (type.IndexOf("Windows1252", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    this.ContentEncoding = Data.ContentEncoding.Windows1252;
                }
            }

            StringReader sr = new StringReader(body);

            string line;
            // Every line up to and including the first MIME-Version line is dropped. The rest of
            // the text is treated as the payload.
            while ((line = sr.ReadLine()) != null)
            {
                if (line.StartsWith("MIME-Version", StringComparison.InvariantCultureIgnoreCase))
                {
                    isMimeMessage = true;
                    break;
                }
            }
            // With no MIME-Version line at all, the whole text is converted unchanged.
            string end = isMimeMessage ? sr.ReadToEnd() : body;
            try
            {
                // Text that is not valid base64 throws FormatException. That exception is
                // swallowed, and the text is converted as plain text below.
                if (this.ContentEncoding == Data.ContentEncoding.Base64 && end != null)
                {
                    return EncodingConverter.ConvertAppleToWindows(Convert.FromBase64String(end), Data.ContentEncoding.UTF8, true);
                }
            }
            catch (FormatException)
            {
                // it's not a valid base64 text
            }

            return EncodingConverter.ConvertAppleToWindows(end, Data.ContentEncoding.UTF8, true);
        }

        /// <summary>
        /// Clone current instance.
        /// </summary>
        /// <returns>Real clone of current instance.</returns>
        public virtual object Clone()
        {
            // This is a shallow copy, so the clone shares MessageData, NetMailMessage and the
            // manager with the source.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Clone current instance and erase the value of ID, so we has a new instance with just one change.
        /// </summary>
        /// <returns>New instance with ID = null and the Message is equal.</returns>
        internal virtual IMailMessage CreateNewFromClone()
        {
            var mes = (MailMessage)this.Clone();
            // A null ID marks the copy as a new row for the serializer, while all other fields
            // keep their values.
            mes.ID = null;
            return mes;
        }
    }
}
