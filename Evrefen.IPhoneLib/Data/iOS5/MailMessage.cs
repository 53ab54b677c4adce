using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Instrumentation;
using System.Net.Mail;
using System.Text;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IPhoneLib.Data.iOS4;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.IPhoneLib.Data.iOS5
{
  /// <summary>
  ///   Mail message
  /// </summary>
  [Serializable]
  [Table(TableName = "messages")]
  class MailMessage : DataBase, ICloneable, IMailMessage
  {
    // Data access manager for the v4 mail database
    private IDataAccess _managerForMailMessageV4;
    // Email matching string
    static readonly Regex EmailAddress = new Regex(@"(?<Address>[\w0-9._%+-]+@[\w0-9.-]+\.[A-Za-z]{2,10})\.*", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
    // Email name matching string
    static readonly Regex EmailName = new Regex("\"(?<Name>[\\w\\s0-9\\._%+-]*)\"|'(?<Name>[\\w\\s0-9\\._%+-]*)'", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
    // Parse content transfer encoding
    private static readonly Regex ContentTransferEncoding = new Regex(@"Content-Transfer-Encoding:(?<ContentTransferEncoding>[\s{0,1}\w\d-]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
    // Parse mime type
    private static readonly Regex MimeType = new Regex(@"MIME-Version:(?<MIMEVersion>[\s{0,1}\d.]+);{0,1}", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
    // Mail message from the v4 database
    private MailMessageV4 _mailMessageV4;

    /// <summary>
    /// The manager for mail message v4.
    /// </summary>
    private Evrefen.Serialization.IDataAccess ManagerForMailMessageV4
    {
      get
      {
        if (_managerForMailMessageV4 == null)
        {
          // MailManager database path
          var directory = Path.GetDirectoryName(Manager.Store.AttachDBFilename);
          // The v4 index is a separate SQLite file named "Protected Index" in the same folder as
          // this store's database. It is opened once, on first use, and then reused.
          var connectionString = Path.Combine(directory, "Protected Index");
          // Create manager
          _managerForMailMessageV4 = Evrefen.Serialization.Manager.ConfigureForSQLite(connectionString);
        }
        return _managerForMailMessageV4;
      }
    }

    /// <summary>
    ///   Database id
    /// </summary>
    [MappingField(FieldName = "rowid", IsPrimaryKey = true)]
    public int? ID { get; protected internal set; }

    /// <summary>
    ///   Sender
    /// </summary>
    [MappingField(ExcludeTag = "Firmware4")]
    // ReSharper disable UnusedAutoPropertyAccessor.Local
    public string Sender { get; private set; }
    // ReSharper restore UnusedAutoPropertyAccessor.Local

    /// <summary>
    /// Gets the sender address.
    /// </summary>
    /// <value>
    /// The sender address.
    /// </value>
    public string FromAddress
    {
      get
      {
        // Check name for null or empty
        if (Sender.IsNullOrTrimmedEmpty()) return null;
        // Create string
        var names = new StringBuilder();
        var addresses = EmailAddress.Matches(Sender);
        foreach (Match address in addresses)
          // Check that email address match contain e-mail address
          if (address.Groups["Address"].Success
              && !names.Contains(address.Groups["Address"].Value, StringComparison.InvariantCultureIgnoreCase)) names.AppendFormat("{0}{1}", address.Groups["Address"].Value.ToLower(), addresses.Count > 1 ? "," : null);
        // Need to remove colon on end
        if (names.ToString().EndsWith(","))
          return names.Length > 0 ? names.ToString().Substring(0, names.Length - 1) : null;
        // An empty result becomes null, never an empty string.
        return names.Length > 0 ? names.ToString() : null;
      }
    }

    /// <summary>
    /// Gets the sender name.
    /// </summary>
    /// <value>
    /// The sender name.
    /// </value>
    public string FromName
    {
      get
      {
        // Only quoted display names are taken, in double or single quotes. A Sender without quotes
        // gives null here even when FromAddress finds an address.
        if (Sender.IsNullOrTrimmedEmpty()) return null;
        // Create object string builder
        var result = new StringBuilder();
        // Get match collection
        var matches = EmailName.Matches(Sender);
        // Toll all Match
        foreach (Match match in matches)
          // Check that email name match contain name
          if (match.Groups["Name"].Success
              && !result.Contains(match.Groups["Name"].Value, StringComparison.InvariantCultureIgnoreCase)) result.AppendFormat("{0}{1}", match.Groups["Name"].Value, matches.Count > 1 ? ", " : null);
        // Need to remove colon on end
        if (result.ToString().EndsWith(", "))
          return result.Length > 0 ? result.ToString().Substring(0, result.Length - 2) : null;
        // Two names give "Ann, Bob". The ", " separator is trimmed from the end, and null is
        // returned when no quoted name was found.
        return result.Length > 0 ? result.ToString() : null;
      }
    }

    /// <summary>
    ///   Identificator of message from Apple
    /// </summary>
    [MappingField(FieldName = "remote_id")]
    public int RemoteID { get; private set; }

    /// <summary>
    ///   Subject
    /// </summary>
    [MappingField(ExcludeTag = "Firmware4")]
    public string Subject { get; private set; }

    /// <summary>
    /// To
    /// </summary>
    // ReSharper disable UnusedAutoPropertyAccessor.Local
    [MappingField(FieldName = "_to", ExcludeTag = "Firmware4")]
    public string To
    {
      get;
      private set;
    }
    // ReSharper restore UnusedAutoPropertyAccessor.Local

    /// <summary>
    /// Gets the address.
    /// </summary>
    /// <value>
    /// The address.
    /// </value>
    /// <returns>Return lower email address</returns>
    public string ToAddress
    {
      get
      {
        // Check name for null or empty
        if (To.IsNullOrTrimmedEmpty()) return null;
        // Create string
        var names = new StringBuilder();
        // This is the same extraction as FromAddress, applied to the To column, so the lowercasing
        // and duplicate rules are the same.
        var addresses = EmailAddress.Matches(this.To);
        foreach (Match address in addresses)
          // Check that email address match contain e-mail address
          if (address.Groups["Address"].Success
              && !names.Contains(address.Groups["Address"].Value, StringComparison.InvariantCultureIgnoreCase)) names.AppendFormat("{0}{1}", address.Groups["Address"].Value.ToLower(), addresses.Count > 1 ? "," : null);
        // Need to remove colon on end
        if (names.ToString().EndsWith(","))
          return names.Length > 0 ? names.ToString().Substring(0, names.Length - 1) : null;
        return names.Length > 0 ? names.ToString() : null;
      }
    }

    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    public string ToName
    {
      get
      {
        // This is the same quoted-name extraction as FromName, applied to To.
        if (this.To.IsNullOrTrimmedEmpty()) return null;
        // Create object string builder
        var result = new StringBuilder();
        // Get match collection
        var matches = EmailName.Matches(this.To);
        // Toll all Match
        foreach (Match match in matches)
          // Check that email name match contain name
          if (match.Groups["Name"].Success
              && !result.Contains(match.Groups["Name"].Value, StringComparison.InvariantCultureIgnoreCase)) result.AppendFormat("{0}{1}", match.Groups["Name"].Value, matches.Count > 1 ? ", " : null);
        // Need to remove colon on end
        if (result.ToString().EndsWith(", "))
          return result.Length > 0 ? result.ToString().Substring(0, result.Length - 2) : null;
        return result.Length > 0 ? result.ToString() : null;
      }
    }

    /// <summary>
    /// Gets or sets the Carbon Copy.
    /// </summary>
    /// <value>
    /// The cc.
    /// </value>
    [MappingField(ExcludeTag = "Firmware4")]
    // ReSharper disable UnusedAutoPropertyAccessor.Local
    public string Cc
    {
      get;
      private set;
    }
    // ReSharper restore UnusedAutoPropertyAccessor.Local

    /// <summary>
    /// Gets the cc address.
    /// </summary>
    /// <value>
    /// The cc address.
    /// </value>
    public string CcAddress
    {
      get
      {
        // Check name for null or empty
        if (this.Cc.IsNullOrTrimmedEmpty()) return null;
        // Create string
        var names = new StringBuilder();
        // This is the same address extraction as FromAddress, applied to the Cc column.
        var addresses = EmailAddress.Matches(this.Cc);
        foreach (Match address in addresses)
          // Check that email address match contain e-mail address
          if (address.Groups["Address"].Success
              && !names.Contains(address.Groups["Address"].Value, StringComparison.InvariantCultureIgnoreCase)) names.AppendFormat("{0}{1}", address.Groups["Address"].Value.ToLower(), addresses.Count > 1 ? "," : null);
        // Need to remove colon on end
        if (names.ToString().EndsWith(","))
          return names.Length > 0 ? names.ToString().Substring(0, names.Length - 1) : null;
        return names.Length > 0 ? names.ToString() : null;
      }
    }

    /// <summary>
    /// Gets the name of the cc.
    /// </summary>
    /// <value>
    /// The name of the cc.
    /// </value>
    public string CcName
    {
      get
      {
        // This is the same quoted-name extraction as FromName, applied to Cc.
        if (Cc.IsNullOrTrimmedEmpty()) return null;
        // Create object string builder
        var result = new StringBuilder();
        // Get match collection
        var matches = EmailName.Matches(Cc);
        // Toll all Match
        foreach (Match match in matches)
          // Check that email name match contain name
          if (match.Groups["Name"].Success
              && !result.Contains(match.Groups["Name"].Value, StringComparison.InvariantCultureIgnoreCase)) result.AppendFormat("{0}{1}", match.Groups["Name"].Value, matches.Count > 1 ? ", " : null);
        // Need to remove colon on end
        if (result.ToString().EndsWith(", "))
          return result.Length > 0 ? result.ToString().Substring(0, result.Length - 2) : null;
        return result.Length > 0 ? result.ToString() : null;
      }
    }
    /// <summary>
    ///   SentDate
    /// </summary>
    [MappingField(FieldName = "date_sent")]
    // ReSharper disable UnusedAutoPropertyAccessor.Local
    private double SentDateInternal { get; set; }
    // ReSharper restore UnusedAutoPropertyAccessor.Local

    /// <summary>
    /// Gets or sets the sent date.
    /// </summary>
    /// <value>
    /// The sent date.
    /// </value>
    public DateTime SentDate
    {
      get
      {
        // The stored column is a double. The conversion rules are those of the FromUnixDateTime
        // extension.
        return SentDateInternal.FromUnixDateTime();
      }
      set
      {
        // Setting the DateTime writes the converted double back, so the mapped column is updated.
        SentDateInternal = value.ToUnixDateTime();
      }
    }

    /// <summary>
    ///   ReceivedDate
    /// </summary>
    [MappingField(FieldName = "date_received")]
    // ReSharper disable UnusedAutoPropertyAccessor.Local
    private double ReceivedDateInternal { get; set; }
    // ReSharper restore UnusedAutoPropertyAccessor.Local

    /// <summary>
    /// Gets or sets the received date.
    /// </summary>
    /// <value>
    /// The received date.
    /// </value>
    public DateTime ReceivedDate
    {
      get
      {
        // Sorting in Deserialize compares this converted value.
        return ReceivedDateInternal.FromUnixDateTime();
      }
      set
      {
        ReceivedDateInternal = value.ToUnixDateTime();
      }
    }

    /// <summary>
    ///   SortOrder
    /// </summary>
    [MappingField(FieldName = "sort_order", ExcludeTag = "Firmware4")]
    // ReSharper disable UnusedAutoPropertyAccessor.Local
    public int SortOrder { get; private set; }
    // ReSharper restore UnusedAutoPropertyAccessor.Local

    /// <summary>
    ///   Mailbox id
    /// </summary>
    [MappingField(FieldName = "mailbox")]
    // ReSharper disable UnusedAutoPropertyAccessor.Local
    public int MailboxID { get; private set; }
    // ReSharper restore UnusedAutoPropertyAccessor.Local

    /// <summary>
    ///   Remote Mailbox id
    /// </summary>
    [MappingField(FieldName = "remote_mailbox")]
    // ReSharper disable UnusedAutoPropertyAccessor.Local
    public int RemoteMailboxID { get; private set; }
    // ReSharper restore UnusedAutoPropertyAccessor.Local

    /// <summary>
    ///   Original mailbox id
    /// </summary>
    [MappingField(FieldName = "original_mailbox")]
    public int OriginalMailboxID { get; private set; }

    /// <summary>
    ///   Flags
    /// </summary>
    [MappingField]
    public int Flags { get; private set; }

    /// <summary>
    ///   Read
    /// </summary>
    [MappingField]
    public bool Read { get; private set; }

    /// <summary>
    ///   Deleted
    /// </summary>
    [MappingField]
    public bool Deleted { get; private set; }

    /// <summary>
    ///   Size
    /// </summary>
    [MappingField]
    public int Size { get; private set; }

    /// <summary>
    ///   Color
    /// </summary>
    [MappingField(ExcludeTag = "Firmware4")]
    // ReSharper disable UnusedAutoPropertyAccessor.Local
    public string Color { get; private set; }
    // ReSharper restore UnusedAutoPropertyAccessor.Local

    /// <summary>
    /// Gets or sets the encoding.
    /// </summary>
    /// <value>
    /// The encoding.
    /// </value>
    [MappingField]
    // ReSharper disable UnusedAutoPropertyAccessor.Local
    public string Encoding { get; private set; }
    // ReSharper restore UnusedAutoPropertyAccessor.Local

    /// <summary>
    ///   Body
    /// </summary>
    public string Body { get; private set; }

    /// <summary>
    /// Gets the internal message data.
    /// </summary>
    /// <value>
    /// The message data.
    /// </value>
    public IMailMessageData MessageData { get; private set; }

    /// <summary>
    /// Gets the net mail message.
    /// </summary>
    /// <value>
    /// The net mail message.
    /// </value>
    public System.Net.Mail.MailMessage NetMailMessage { get; private set; }

    /// <summary>
    /// Gets the content encoding.
    /// </summary>
    /// <value>
    /// The content encoding.
    /// </value>
    public ContentEncoding? ContentEncoding { get; private set; }

    /// <summary>
    /// Gets a value indicating whether this instance is body HTML.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is body HTML; otherwise, <c>false</c>.
    /// </value>
    public bool IsBodyHtml
    {
      // This is a text heuristic on the decoded body. A plain-text mail that merely mentions
      // "<html>" also counts as HTML and will be HTML-decoded.
      get { return Body != null && (Body.IndexOf("text/html", StringComparison.InvariantCultureIgnoreCase) > -1 || Body.IndexOf("<body>", StringComparison.InvariantCultureIgnoreCase) > -1 || Body.IndexOf("<html>", StringComparison.InvariantCultureIgnoreCase) > -1); }
    }

    /// <summary>
    ///   Attachment file name
    /// </summary>
    [MappingField(FieldName = "external_id")]
    public string FileName { get; private set; }

    //construct a mail message
    private MailMessage(Evrefen.Serialization.IDataAccess manager) : base(manager) { }

    /// <summary>
    ///   Deserialize all mail messages
    /// </summary>
    /// <returns> </returns>
    internal static MailMessage[] DeserializeAll(Evrefen.Serialization.IDataAccess manager)
   {
     // Columns tagged Firmware4 are excluded. Sender, To, Cc, Subject and sort_order are not read
     // from this table and stay null or 0 unless PostDeserialize fills them.
     return manager.Serializer.DeserializeArray<MailMessage>(FIRMWARE_4_EXCLUDE_TAG);
   }

    /// <summary>
    /// Deserializes the specified manager.
    /// </summary>
    /// <param name="manager">The manager.</param>
    /// <param name="filters">The filters.</param>
    /// <returns></returns>
    internal static MailMessage[] Deserialize(Evrefen.Serialization.IDataAccess manager, params Filter[] filters)
    {
      return manager.Serializer.DeserializeArray<MailMessage>(FIRMWARE_4_EXCLUDE_TAG, filters);
    }

    /// <summary>
    /// Deserializes the specified manager.
    /// </summary>
    /// <param name="manager">The manager.</param>
    /// <param name="searchCriteria">The search criteria.</param>
    /// <param name="sortByDate">if set to <c>true</c> [sort by date].</param>
    /// <returns></returns>
    internal static MailMessage[] Deserialize(Evrefen.Serialization.IDataAccess manager, MailMessageSearchCriterias searchCriteria, bool sortByDate)
    {
      // Create store
      MailMessage[] messages;
      // We need select from the v4 table too
      if (!searchCriteria.Subject.IsNullOrTrimmedEmpty() || !searchCriteria.To.IsNullOrTrimmedEmpty() || !searchCriteria.Sender.IsNullOrTrimmedEmpty() || !searchCriteria.Cc.IsNullOrTrimmedEmpty() || !searchCriteria.Bcc.IsNullOrTrimmedEmpty())
      {
        // Deserialize messages
        messages = manager.Serializer.DeserializeArray<MailMessage>(FIRMWARE_4_EXCLUDE_TAG, searchCriteria.DeserializationFilter);
        // Check to match count
        if (messages.Length > 0)
        {
          // MailManager database path
          var directory = Path.GetDirectoryName(manager.Store.AttachDBFilename);
          // Header fields are not read from this table, so searches on Subject, To, Sender, Cc or
          // Bcc go through the v4 index.
          var connectionString = String.Format("{0}\\Protected Index", directory);
          // Create manager
          var databaseManager = Evrefen.Serialization.Manager.ConfigureForSQLite(connectionString);
          // Deserialize messages 4V
          var messagesFromMessagesV4 = MailMessageV4.Deserialize(databaseManager, searchCriteria);
          // List of mail message
          var mailMessages = new List<MailMessage>();
          // Foreach records in result for v4
          Array.ForEach(messagesFromMessagesV4, delegate(MailMessageV4 message)
          {
            // v4 rows with no MessageID cannot be joined and are dropped.
            if (message == null) return;
            if (message.MessageID == null) return;
            // Select
            // This is a linear search for each v4 row. The result keeps the order of the v4 rows,
            // and it keeps duplicates if the v4 index lists an ID twice.
            var messageV5 = Array.Find(messages, mes => mes.ID == message.MessageID);
            // Check message
            if (messageV5 != null) mailMessages.Add(messageV5);
          });
          // Messages that match the filter but are absent from the v4 search results are discarded
          // here.
          messages = mailMessages.ToArray();
        }
      }
      else
      {
        // Deserialize messages
        messages = manager.Serializer.DeserializeArray<MailMessage>(FIRMWARE_4_EXCLUDE_TAG, searchCriteria.DeserializationFilter);
      }
      // Check context
      if (messages != null && !searchCriteria.Body.IsNullOrTrimmedEmpty())
      {
        // The body filter runs in memory after loading, on the decoded Body, case-insensitively.
        // Messages with no body never match.
        messages = Array.FindAll(messages, delegate(MailMessage message)
        {
          if (message.Body.IsNullOrTrimmedEmpty()) return false;
          return message.Body.IndexOf(searchCriteria.Body, StringComparison.InvariantCultureIgnoreCase) > -1;
        });
      }
      // Check message
      if (messages != null)
        if (sortByDate)
          Array.Sort(messages, delegate(MailMessage message1, MailMessage message2)
          {
            // The arguments are swapped so that the newest received message comes first.
            return DateTime.Compare(message2.ReceivedDate, message1.ReceivedDate);
          });
      return messages;
    }
    
    /// <summary>
    ///   Serializes this instance
    /// </summary>
    public override void Serialize()
    {
      Manager.Serializer.Serialize(this);
    }

    /// <summary>
    ///   Destroys this instance
    /// </summary>
    public virtual void Destroy()
    {
      Manager.Serializer.Destroy(this);
    }

    /// <summary>Method gets path for message file</summary>
    /// <returns>Message file path</returns>
    public virtual string GetMessageFilePath()
    {
      // The mailbox is always looked up with this message's MailboxID.
      return GetMessageFilePath(Evrefen.IPhoneLib.Data.iOS4.Mailbox.Deserialize(Manager, MailboxID));
    }

    /// <summary>
    /// Gets the message file path.
    /// </summary>
    /// <param name="mailbox">The mailbox.</param>
    /// <returns></returns>
    public virtual string GetMessageFilePath(IMailbox mailbox)
    {
      // Path building needs the device manager, so it fails early with an exception when there is
      // none.
      if (DeviceManager == null) throw new InvalidOperationException("The instance of the class 'IPhoneManager' were not found.");
      // Check mailbox
      if (mailbox == null) mailbox = Evrefen.IPhoneLib.Data.iOS4.Mailbox.Deserialize(Manager, MailboxID);
      // Check id of mailbox
      if (mailbox.ID != MailboxID) throw new InvalidFilterCriteriaException("The mailbox ID of this message is not equal with passes mailbox object");
      // Get path for mail message
      var pathForMessages = mailbox.GetMailboxMessagesPath();
      // Full path
      return $"{pathForMessages}/{FileName}.emlx";
    }

    /// <summary>Method runs after deserialization performed</summary>
    [PostDeserialization]
    private void PostDeserialize()
    {
      // Every failure is caught and logged, so a broken message still loads, possibly with a null
      // Body or null header fields.
      try
      {
        // Trace
        Trace.WriteLine(null, TraceLevel.Info, $"{nameof(PostDeserialize)} {nameof(MailMessage)} ->");
        // Get message data
        MessageData = ID != null ? MailMessageData.Deserialize(Manager, ID.Value):null;
        // Get database version
        var dataBaseVersionNr = GetMessageDatabaseVersionNr(Manager);
        // Trace
        Trace.WriteLine(null, TraceLevel.Verbose, $"{nameof(dataBaseVersionNr)} = {{0}}".FormatPlaceHolders(dataBaseVersionNr));
        // Check version support
        if (GetMessageDatabaseVersionNr(Manager) < 17)
        {
          // Set body
          if (MessageData != null)
          {
            // Trace
            Trace.WriteLine(null, TraceLevel.Verbose, $"Body is available");
            // When MessageData exists, its body is only decoded, not MIME-parsed, so
            // NetMailMessage stays null on this path.
            Body = ParseBody(MessageData.Body);
          }
          else
          {
            // Trace
            Trace.WriteLine(null, TraceLevel.Verbose, $"Deserialize {nameof(MailMessageData)} ->");
            // Get body
            var bodyOnlyContent = ID != null ? MailMessageData.DeserializeBodyOnly(Manager, dataBaseVersionNr, ID.Value) : null;
            // The MIME parser is tried first. If it throws or yields an empty body, the raw
            // content is decoded instead.
            try
            {
              // Try parse email to extract header, subject, etc.
              NetMailMessage = MailMessageMimeParser.ParseMessage(bodyOnlyContent ?? string.Empty);
              // Check NetMailMessage.Body
              if (NetMailMessage != null && !NetMailMessage.Body.IsNullOrTrimmedEmpty())
                Body = NetMailMessage.Body;
              else
                Body = ParseBody(bodyOnlyContent);
            }
            catch (Exception exception)
            {
              // This is the fallback after a parser failure. The exception is logged at Verbose
              // level only.
              Body = ParseBody(bodyOnlyContent);
              Trace.WriteLine(null, TraceLevel.Verbose, exception, $"{nameof(MailMessage)} error in {nameof(MailMessage)} parser".Format(ID));
            }
            // Trace
            Trace.WriteLine(null, TraceLevel.Verbose, $"Deserialize {nameof(MailMessageData)} <-");
          }
        }
        else
        {
          // Trace
          Trace.WriteLine(null, TraceLevel.Verbose, $"Deserialize {nameof(Evrefen.IPhoneLib.Data.iOS4.MailMessageV4)} ->");
          // Deserialize
          _mailMessageV4 = ID != null ? MailMessageV4.Deserialize(ManagerForMailMessageV4, ID.Value) : null;
          // Trace
          Trace.WriteLine(null, TraceLevel.Verbose, $"Deserialize {nameof(Evrefen.IPhoneLib.Data.iOS4.MailMessageV4)} <-");
          // Check result
          if (_mailMessageV4 != null)
          {
            // Trace
            Trace.WriteLine(null, TraceLevel.Verbose, $"Deserialize {nameof(Evrefen.IPhoneLib.Data.iOS4.MailMessageV4)} not null");
            // Copy data from v4
            Sender = _mailMessageV4.Sender;
            // Sender, To, Cc and Subject are excluded from this table's mapping, so they are
            // copied from the v4 row. If no v4 row is found they stay null.
            To = _mailMessageV4.To;
            Cc = _mailMessageV4.Cc;
            Subject = _mailMessageV4.Subject;
            // Trace
            Trace.WriteLine(null, TraceLevel.Verbose, $"Deserialize {nameof(MailMessageData)} ->");
            // Get body
            string bodyOnlyContent = null;
            // Check messages data
            if (MessageData?.ID != null)
              bodyOnlyContent = MailMessageDataV4.DeserializeBodyOnly(ManagerForMailMessageV4, MessageData.ID.Value);
            // This uses the same parse-then-fallback order as the branch for versions below 17.
            try
            {
              // Parse NetMailMessage
              NetMailMessage = MailMessageMimeParser.ParseMessage(bodyOnlyContent ?? string.Empty);
              // Check NetMailMessage.Body
              if (NetMailMessage != null && !NetMailMessage.Body.IsNullOrTrimmedEmpty())
                Body = NetMailMessage.Body;
              else
                Body = ParseBody(bodyOnlyContent);
            }
            catch (Exception exception)
            {
              Body = ParseBody(bodyOnlyContent);
              Trace.WriteLine(null, TraceLevel.Verbose, exception, $"{nameof(MailMessageV4)} error in {nameof(MailMessage)} parser".Format(ID));
            }
          }
          else Trace.WriteLine(null, TraceLevel.Verbose, $"{nameof(MailMessageV4)} for ID '{{0}}' not found".Format(ID));
        }
        // Check html
        if (IsBodyHtml) Body = HttpUtility.HtmlDecode(Body);
        // Trace
        Trace.WriteLine(null, TraceLevel.Verbose, $"Deserialize {nameof(MailMessageData)} <-");
      }
      catch (Exception exception)
      {
        Trace.WriteLine(null, TraceLevel.Error, exception, $"{nameof(MailMessage)} {nameof(PostDeserialize)} of ID '{{0}}'".FormatPlaceHolders(ID));
      }
      finally
      {
        // Trace
        Trace.WriteLine(null, TraceLevel.Info, $"{nameof(PostDeserialize)} {nameof(MailMessage)} <-");
      }
    }

    /// <summary>
    /// Parses the body.
    /// </summary>
    /// <param name="body">The body.</param>
    /// <returns></returns>
    private string ParseBody(string body)
    {
      // Check body
      if (body == null) return null;
      // Check MIME typr
      var hasMimeType = MimeType.Match(body).Groups["MimeType"].Success;
      // Parse content transfer encoding
      var contentType = ContentTransferEncoding.Match(body);
      // Check 
      if (contentType.Success)
      {
        // Get encoding. This value is from email structure, not apple parameters
        var encodingType = contentType.Groups["ContentTransferEncoding"].Value.Trim();
        // base 64 text
        if (encodingType.StartsWith("base64", StringComparison.InvariantCultureIgnoreCase)) ContentEncoding = Data.ContentEncoding.Base64;
        // Quoted-printable
        else if (encodingType.IndexOf("printable", StringComparison.InvariantCultureIgnoreCase) > -1) ContentEncoding = Data.ContentEncoding.QuotedPrintable;
        // Binary
        else if (encodingType.IndexOf("binary", StringComparison.InvariantCultureIgnoreCase) > -1) ContentEncoding = Data.ContentEncoding.Binary;
        // 7-bit
        else if (encodingType.IndexOf("7bit", StringComparison.InvariantCultureIgnoreCase) > -1) ContentEncoding = Data.ContentEncoding.UTF7;
        // 8-bit
        else if (encodingType.IndexOf("8bit", StringComparison.InvariantCultureIgnoreCase) > -1) ContentEncoding = Data.ContentEncoding.UTF8;
      }
      // Create reader
      var reader = new StringReader(body);
      // Read all lines
      string line;
      // The header block is everything up to and including the first line that starts with
      // "MIME-Version". Everything after that line is treated as the content.
      while ((line = reader.ReadLine()) != null)
        // Try math line with 'MIME-Version'
        if (line.StartsWith("MIME-Version", StringComparison.InvariantCultureIgnoreCase))
        {
          // Set flag
          hasMimeType = true;
          // break from loop
          break;
        }
      // Check flag
      var result = hasMimeType ? reader.ReadToEnd() : body;
      // If base64 decoding fails with a FormatException, the undecoded text is converted instead
      // of throwing.
      try
      {
        // ContentEncoding is an instance property. A value set by an earlier ParseBody call on the
        // same object also applies to later calls.
        if (ContentEncoding == Data.ContentEncoding.Base64 && result != null)
          return EncodingConverter.ConvertAppleToWindows(Convert.FromBase64String(result), Data.ContentEncoding.UTF8, true);
      }
      catch (FormatException)
      {
        // Ignored
      }
      return EncodingConverter.ConvertAppleToWindows(result, Data.ContentEncoding.UTF8, true);
    }

    /// <summary>Clone this object</summary>
    /// <returns>New object which is a copy of this instance</returns>
    public virtual object Clone()
    {
      // This is a shallow copy, so the managers, MessageData and NetMailMessage are shared with
      // the original.
      return this.MemberwiseClone();
    }

    /// <summary>Clone this object as new object</summary>
    /// <returns>New object which is a copy of this instance as new</returns>
    internal virtual IMailMessage CreateNewFromClone()
    {
      // Clone
      var clone = (MailMessage)this.Clone();
      // Set internals
      clone.ID = null;
      // 
      return clone;
    }
  }
}
