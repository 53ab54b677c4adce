/*
 * Represents one row of the messages table and completes the message after it loads.
 * PostDeserialize, the post-deserialization step, fetches the stored message data and chooses a
 * path by the message database version number; from version 17 on it copies sender, recipients and
 * subject from a second SQLite store named Protected Index beside the main database file. Body
 * text comes from the MIME parser or from ParseBody, which reads the transfer encoding, skips
 * everything up to the MIME-Version line and converts the text to Windows-1252. The address and
 * name properties pull the parts out of the Sender, To and Cc strings with regular expressions and
 * join them. The search overload filters headers in the database, then filters body text and sorts
 * by date in memory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib.Data.iOS5
{
  [Serializable]
  [Table(TableName = "messages")]
  internal class MailMessage : DataBase, ICloneable, IMailMessage, ISerialize
  {
    /// <summary>
    /// Regular expression for matching a valid, i.e. non-empty, email address string.
    /// </summary>
    private static readonly Regex EmailAddress = new Regex(@"(?<Address>[\w0-9._%+-]+@[\w0-9.-]+\.[A-Za-z]{2,10})\.*",
      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

    /// <summary>
    /// Regular expression for matching a valid, i.e. non-empty, sender name.
    /// </summary>
    private static readonly Regex EmailName = new Regex(@"\""(?<Name>[\w\s0-9\._%+-]*)\""|'(?<Name>[\w\s0-9\._%+-]*)'",
      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

    /// <summary>
    /// Regular expression for matching the transfer encoding from the raw data.
    /// </summary>
    private static readonly Regex ContentTransferEncoding = new Regex(@"Content-Transfer-Encoding:(?<ContentTransferEncoding>[\s{0,1}\w\d-]+)",
      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

    /// <summary>
    /// Regular expression for matching the MIME Type from the raw data.
    /// </summary>
    private static readonly Regex MimeType = new Regex(@"MIME-Version:(?<MIMEVersion>[\s{0,1}\d.]+);{0,1}",
      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

    /// <summary>
    /// Lazily created connection to the Protected Index store, cached so each message opens it at
    /// most once and shared with any copy made by Clone.
    /// </summary>
    private IDataAccess _managerForMailMessageV4;

    private IDataAccess ManagerForMailMessageV4
    {
      get
      {
        if (this._managerForMailMessageV4 == null)
        {
          // The store is expected as a file named Protected Index in the same folder as the main
          // database file, and the path is joined with a backslash.
          string folderPath = Path.GetDirectoryName(Manager.Store.AttachDBFilename);
          this._managerForMailMessageV4 = Evrefen.Serialization.Manager.ConfigureForSQLite(string.Format(@"{0}\{1}", folderPath, "Protected Index"), false);
        }
        return this._managerForMailMessageV4;
      }
    }

    /// <summary>
    /// Set in PostDeserialize for newer databases; it holds the Protected Index record whose header
    /// fields replace the ones in this row.
    /// </summary>
    private Data.iOS4.MailMessageV4 _mailMessageV4;

    [MappingField(FieldName = "rowid", IsPrimaryKey = true)]
    public int? ID { get; protected internal set; }

    /// <summary>
    /// Tagged Firmware4 so the serializer can leave the column out, as it can for Subject, To, Cc,
    /// SortOrder and Color; on newer databases PostDeserialize fills it from the Protected Index
    /// record.
    /// </summary>
    [MappingField(ExcludeTag = "Firmware4")]
    public string Sender { get; private set; }

    public string FromAddress
    {
      get
      {
        if (this.Sender.IsNullOrTrimmedEmpty())
        {
          return null;
        }
        else
        {
          StringBuilder emails = new StringBuilder();
          MatchCollection matches = MailMessage.EmailAddress.Matches(this.Sender);
          foreach (Match match in matches)
          {
            if (match.Groups["Address"].Success && !emails.Contains(match.Groups["Address"].Value, StringComparison.InvariantCultureIgnoreCase))
            {
              emails.AppendFormat("{0}{1}", match.Groups["Address"].Value.ToLower(), (matches.Count > 1 ? "," : null));
            }
          }
          // Removes the trailing separator; a single match never gets one, because the comma is
          // added only when there are several matches.
          if (emails.ToString().EndsWith(","))
          {
            return emails.Length > 0 ? emails.ToString().Substring(0, emails.Length - 1) : null;
          }
          // Returns null when no address matched, so callers never see an empty string.
          return emails.Length > 0 ? emails.ToString() : null;
        }
      }
    }

    public string FromName
    {
      get
      {
        if (this.Sender.IsNullOrTrimmedEmpty())
        {
          return null;
        }
        else
        {
          StringBuilder emails = new StringBuilder();
          MatchCollection matches = MailMessage.EmailName.Matches(this.Sender);
          foreach (Match match in matches)
          {
            if (match.Groups["Name"].Success && !emails.Contains(match.Groups["Name"].Value, StringComparison.InvariantCultureIgnoreCase))
            {
              emails.AppendFormat("{0}{1}", match.Groups["Name"].Value, (matches.Count > 1 ? ", " : null));
            }
          }
          // Two characters are removed here because the separator is ", ".
          if (emails.ToString().EndsWith(", "))
          {
            return emails.Length > 0 ? emails.ToString().Substring(0, emails.Length - 2) : null;
          }
          return emails.Length > 0 ? emails.ToString() : null;
        }
      }
    }

    [MappingField(FieldName = "remote_id")]
    public int RemoteID { get; private set; }

    [MappingField(ExcludeTag = "Firmware4")]
    public string Subject { get; private set; }

    [MappingField(FieldName = "_to", ExcludeTag = "Firmware4")]
    public string To { get; private set; }

    public string ToAddress
    {
      get
      {
        if (this.To.IsNullOrTrimmedEmpty())
        {
          return null;
        }
        else
        {
          StringBuilder emails = new StringBuilder();
          // Uses the same algorithm as FromAddress, applied to the To column.
          MatchCollection matches = MailMessage.EmailAddress.Matches(this.To);
          foreach (Match match in matches)
          {
            if (match.Groups["Address"].Success && !emails.Contains(match.Groups["Address"].Value, StringComparison.InvariantCultureIgnoreCase))
            {
              emails.AppendFormat("{0}{1}", match.Groups["Address"].Value.ToLower(), (matches.Count > 1 ? "," : null));
            }
          }
          if (emails.ToString().EndsWith(","))
          {
            return emails.Length > 0 ? emails.ToString().Substring(0, emails.Length - 1) : null;
          }
          return emails.Length > 0 ? emails.ToString() : null;
        }
      }
    }

    public string ToName
    {
      get
      {
        if (this.To.IsNullOrTrimmedEmpty())
        {
          return null;
        }
        else
        {
          StringBuilder emails = new StringBuilder();
          // Uses the same algorithm as FromName, applied to the To column.
          MatchCollection matches = MailMessage.EmailName.Matches(this.To);
          foreach (Match match in matches)
          {
            if (match.Groups["Name"].Success && !emails.Contains(match.Groups["Name"].Value, StringComparison.InvariantCultureIgnoreCase))
            {
              emails.AppendFormat("{0}{1}", match.Groups["Name"].Value, (matches.Count > 1 ? ", " : null));
            }
          }
          if (emails.ToString().EndsWith(", "))
          {
            return emails.Length > 0 ? emails.ToString().Substring(0, emails.Length - 2) : null;
          }
          return emails.Length > 0 ? emails.ToString() : null;
        }
      }
    }

    [MappingField(ExcludeTag = "Firmware4")]
    public string Cc { get; private set; }

    public string CcAddress
    {
      get
      {
        if (this.Cc.IsNullOrTrimmedEmpty())
        {
          return null;
        }
        else
        {
          StringBuilder emails = new StringBuilder();
          // Uses the same algorithm as FromAddress, applied to the Cc column.
          MatchCollection matches = MailMessage.EmailAddress.Matches(this.Cc);
          foreach (Match match in matches)
          {
            if (match.Groups["Address"].Success && !emails.Contains(match.Groups["Address"].Value, StringComparison.InvariantCultureIgnoreCase))
            {
              emails.AppendFormat("{0}{1}", match.Groups["Address"].Value.ToLower(), (matches.Count > 1 ? "," : null));
            }
          }
          if (emails.ToString().EndsWith(","))
          {
            return emails.Length > 0 ? emails.ToString().Substring(0, emails.Length - 1) : null;
          }
          return emails.Length > 0 ? emails.ToString() : null;
        }
      }
    }

    public string CcName
    {
      get
      {
        if (this.Cc.IsNullOrTrimmedEmpty())
        {
          return null;
        }
        else
        {
          StringBuilder emails = new StringBuilder();
          // Uses the same algorithm as FromName, applied to the Cc column.
          MatchCollection matches = MailMessage.EmailName.Matches(this.Cc);
          foreach (Match match in matches)
          {
            if (match.Groups["Name"].Success && !emails.Contains(match.Groups["Name"].Value, StringComparison.InvariantCultureIgnoreCase))
            {
              emails.AppendFormat("{0}{1}", match.Groups["Name"].Value, (matches.Count > 1 ? ", " : null));
            }
          }
          if (emails.ToString().EndsWith(", "))
          {
            return emails.Length > 0 ? emails.ToString().Substring(0, emails.Length - 2) : null;
          }
          return emails.Length > 0 ? emails.ToString() : null;
        }
      }
    }

    /// <summary>
    /// Stored as a double in date_sent; SentDate converts through FromUnixDateTime and
    /// ToUnixDateTime on every access, so no converted value is cached.
    /// </summary>
    [MappingField(FieldName = "date_sent")]
    private double SentDateInternal { get; set; }

    public DateTime SentDate
    {
      get { return this.SentDateInternal.FromUnixDateTime(); }
      set { this.SentDateInternal = value.ToUnixDateTime(); }
    }

    /// <summary>
    /// Stored in date_received and converted the same way as the sent date; the search sort reads
    /// it through ReceivedDate.
    /// </summary>
    [MappingField(FieldName = "date_received")]
    private double ReceivedDateInternal { get; set; }

    public DateTime ReceivedDate
    {
      get { return this.ReceivedDateInternal.FromUnixDateTime(); }
      set { this.ReceivedDateInternal = value.ToUnixDateTime(); }
    }

    [MappingField(FieldName = "sort_order", ExcludeTag = "Firmware4")]
    public int SortOrder { get; private set; }

    [MappingField(FieldName = "mailbox")]
    public int MailboxID { get; private set; }

    [MappingField(FieldName = "remote_mailbox")]
    public int RemoteMailboxID { get; private set; }

    [MappingField(FieldName = "original_mailbox")]
    public int OriginalMailboxID { get; private set; }

    [MappingField]
    public int Flags { get; private set; }

    [MappingField]
    public bool Read { get; private set; }

    [MappingField]
    public bool Deleted { get; private set; }

    [MappingField]
    public int Size { get; private set; }

    [MappingField(ExcludeTag = "Firmware4")]
    public string Color { get; private set; }

    [MappingField]
    public string Encoding { get; private set; }

    /// <summary>
    /// Not a mapped column; only PostDeserialize sets it, from the parsed message data.
    /// </summary>
    public string Body { get; private set; }

    public IMailMessageData MessageData { get; private set; }

    /// <summary>
    /// Set when the MIME parser runs; it stays null if ParseMessage throws.
    /// </summary>
    public System.Net.Mail.MailMessage NetMailMessage { get; private set; }

    /// <summary>
    /// Set by ParseBody from the Content-Transfer-Encoding header, and null until a recognised
    /// value is seen.
    /// </summary>
    public ContentEncoding? ContentEncoding { get; private set; }

    public bool IsBodyHtml
    {
      get
      {
        // A case-insensitive substring test over the whole body, so a body that has only <body
        // class=...>, with neither <html> nor text/html, counts as plain text.
        return this.Body != null &&
          (this.Body.IndexOf("text/html", StringComparison.InvariantCultureIgnoreCase) > -1 ||
          this.Body.IndexOf("<body>", StringComparison.InvariantCultureIgnoreCase) > -1 ||
          this.Body.IndexOf("<html>", StringComparison.InvariantCultureIgnoreCase) > -1);
      }
    }

    [MappingField(FieldName = "external_id")]
    public string FileNameWithoutExtension { get; private set; }

    private MailMessage(IDataAccess manager) : base(manager) { }

    internal static MailMessage[] DeserializeAll(IDataAccess manager)
    {
      // Loads every row through the serializer, passing FIRMWARE_4_EXCLUDE_TAG so the tagged
      // columns can be left out.
      return manager.Serializer.DeserializeArray<MailMessage>(FIRMWARE_4_EXCLUDE_TAG, new Filter[] { });
    }

    internal new static MailMessage[] Deserialize(IDataAccess manager, params Filter[] filters)
    {
      return manager.Serializer.DeserializeArray<MailMessage>(FIRMWARE_4_EXCLUDE_TAG, filters);
    }

    internal new static MailMessage[] Deserialize(IDataAccess manager, MailMessageSearchCriterias searchCriteria, bool sortByDate)
    {
      MailMessage[] messages;
      // Any header criterion triggers a second lookup in the Protected Index store, where
      // PostDeserialize finds these fields on newer databases.
      if (!searchCriteria.Subject.IsNullOrTrimmedEmpty() || !searchCriteria.To.IsNullOrTrimmedEmpty() ||
        !searchCriteria.Sender.IsNullOrTrimmedEmpty() || !searchCriteria.Cc.IsNullOrTrimmedEmpty() ||
        !searchCriteria.Bcc.IsNullOrTrimmedEmpty())
      {
        // Rows matching the criteria's database filter are loaded first; when none match, the
        // Protected Index query is skipped and the empty array goes on to the body filter.
        messages = manager.Serializer.DeserializeArray<MailMessage>(FIRMWARE_4_EXCLUDE_TAG, searchCriteria.DeserializationFilter);
        if (messages.Length > 0)
        {
          string folderPath = Path.GetDirectoryName(manager.Store.AttachDBFilename);
          // Opens its own manager for Protected Index rather than the cached one, because this
          // method is static.
          var messagesV4 = Evrefen.IDeviceLib.Data.iOS4.MailMessageV4.Deserialize(Evrefen.Serialization.Manager.ConfigureForSQLite(string.Format(@"{0}\{1}", folderPath, "Protected Index"), false), searchCriteria);
          var mailMessages = new System.Collections.Generic.List<MailMessage>();
          // The result follows the order of the Protected Index results, not the first query; a
          // row is kept only when its ID equals a MessageID found there.
          Array.ForEach(messagesV4, delegate(Evrefen.IDeviceLib.Data.iOS4.MailMessageV4 message)
          {
            if (message != null)
            {
              if (message.MessageID.HasValue)
              {
                var msg = Array.Find(messages, delegate (MailMessage mes)
                {
                  return mes.ID == message.MessageID;
                });
                if (msg != null)
                {
                  mailMessages.Add(msg);
                }
              }
            }
          });
          messages = mailMessages.ToArray();
        }
      }
      else
      {
        messages = manager.Serializer.DeserializeArray<MailMessage>(FIRMWARE_4_EXCLUDE_TAG, searchCriteria.DeserializationFilter);
      }
      // Body text exists only after PostDeserialize, so this filter runs in memory as a
      // case-insensitive substring match that also drops messages with an empty body.
      if (messages != null && !searchCriteria.Body.IsNullOrTrimmedEmpty())
      {
        messages = Array.FindAll(messages, delegate(MailMessage message)
        {
          return !message.Body.IsNullOrTrimmedEmpty() && message.Body.IndexOf(searchCriteria.Body, StringComparison.InvariantCultureIgnoreCase) > -1;
        });
      }

      if (messages != null && sortByDate)
      {
        Array.Sort(messages, delegate(MailMessage message1, MailMessage message2)
        {
          // Comparing message2 with message1 puts the newest received message first.
          return DateTime.Compare(message2.ReceivedDate, message1.ReceivedDate);
        });
      }

      return messages;
    }

    public virtual void Serialize()
    {
      Manager.Serializer.Serialize(this);
    }

    public virtual void Destroy()
    {
      Manager.Serializer.Destroy(this);
    }

    /// <summary>
    /// Runs after the serializer fills the mapped columns; any exception is logged and swallowed,
    /// so Body and the header fields stay as far as they were filled.
    /// </summary>
    [PostDeserialization]
    private void PostDeserialize()
    {
      try
      {
        Trace.WriteLine(null, TraceLevel.Info, "PostDeserialize MailMessage ->");
        // MessageData is looked up by this row's ID in the same store, and whether it exists
        // decides the body source for older databases.
        this.MessageData = (this.ID != null ? iOS4.MailMessageData.Deserialize(Manager, (long)this.ID) : null);
        var dataBaseVersionNr = DataBase.GetMessageDatabaseVersionNr(Manager);
        Trace.WriteLine(null, TraceLevel.Verbose, "dataBaseVersionNr = {0}".FormatPlaceHolders(dataBaseVersionNr));
        // Below version 17 the body comes from this store; from 17 on, the headers and body come
        // from Protected Index.
        if (DataBase.GetMessageDatabaseVersionNr(Manager) < 17)
        {
          if (this.MessageData != null)
          {
            Trace.WriteLine(null, TraceLevel.Verbose, "Body is available");
            // Stored message data goes straight to ParseBody without the MIME parser.
            this.Body = this.ParseBody(this.MessageData.Body);
          }
          else
          {
            Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize MailMessageData ->");
            // Here the raw text reaches the MIME parser as it is, with its headers.
            string body = this.ID != null ? Evrefen.IDeviceLib.Data.iOS4.MailMessageData.DeserializeBodyOnly(Manager, dataBaseVersionNr, (int)this.ID) : null;
            try
            {
              // An empty string is parsed when no body was found; an empty parsed body and a
              // parser exception both fall back to ParseBody on the raw text.
              this.NetMailMessage = Evrefen.Common.MailMessageMimeParser.ParseMessage(body ?? string.Empty);
              if (this.NetMailMessage != null && !this.NetMailMessage.Body.IsNullOrTrimmedEmpty())
              {
                this.Body = this.NetMailMessage.Body;
              }
              else
              {
                this.Body = this.ParseBody(body);
              }
            }
            catch (Exception exception)
            {
              this.Body = this.ParseBody(body);
              Trace.WriteLine(null, TraceLevel.Verbose, exception, "MailMessage error in MailMessage parser".Format(this.ID));
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize MailMessageData <-");
          }
        }
        else
        {
          Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize MailMessageV4 ->");
          // The Protected Index record is found by this row's ID; if no record is found, Sender,
          // To, Cc, Subject and Body are left unset and only a trace is written.
          this._mailMessageV4 = this.ID != null ? Evrefen.IDeviceLib.Data.iOS4.MailMessageV4.Deserialize(this.ManagerForMailMessageV4, (int)this.ID) : null;
          Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize MailMessageV4 <-");
          if (this._mailMessageV4 != null)
          {
            Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize MailMessageV4 not null");
            this.Sender = this._mailMessageV4.Sender;
            this.To = this._mailMessageV4.To;
            this.Cc = this._mailMessageV4.Cc;
            this.Subject = this._mailMessageV4.Subject;
            Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize MailMessageData ->");
            string bodyFile = null;
            if (this.MessageData != null && this.MessageData.ID != null)
            {
              // The body is fetched by the MessageData ID, not by this row's ID, so without
              // MessageData bodyFile stays null and the parser receives an empty string.
              bodyFile = Evrefen.IDeviceLib.Data.iOS4.MailMessageDataV4.DeserializeBodyOnly(this.ManagerForMailMessageV4, (int)this.MessageData.ID);
            }
            try
            {
              this.NetMailMessage = Evrefen.Common.MailMessageMimeParser.ParseMessage(bodyFile ?? string.Empty);
              if (this.NetMailMessage != null && !this.NetMailMessage.Body.IsNullOrTrimmedEmpty())
              {
                this.Body = this.NetMailMessage.Body;
              }
              else
              {
                this.Body = this.ParseBody(bodyFile);
              }
            }
            catch (Exception exception)
            {
              this.Body = this.ParseBody(bodyFile);
              Trace.WriteLine(null, TraceLevel.Verbose, exception, "MailMessageV4 error in MailMessage parser".Format(this.ID));
            }
          }
          else
          {
            Trace.WriteLine(null, TraceLevel.Verbose, "MailMessageV4 for ID '{0}' not found".Format(this.ID));
          }
        }
        // HTML entities are decoded only when the body looks like HTML, so plain text keeps
        // sequences such as "&amp;" as written.
        if (this.IsBodyHtml)
        {
          this.Body = HttpUtility.HtmlDecode(this.Body);
        }
        Trace.WriteLine(null, TraceLevel.Verbose, "Deserialize MailMessageData <-");
      }
      catch (Exception exception)
      {
        Trace.WriteLine(null, TraceLevel.Error, exception, "MailMessage PostDeserialize of ID '{0}'".FormatPlaceHolders(this.ID));
      }
      finally
      {
        Trace.WriteLine(null, TraceLevel.Info, "PostDeserialize MailMessage <-");
      }
    }

    /// <summary>
    /// Returns null for null input. The first Content-Transfer-Encoding header sets
    /// ContentEncoding; a missing or unrecognised header leaves the property at its previous value.
    /// The text after the first line starting with MIME-Version becomes the content, or the whole
    /// input when there is no such line; it is then base64-decoded if marked so and converted to
    /// Windows-1252.
    /// </summary>
    private string ParseBody(string body)
    {
      if (body == null)
      {
        return null;
      }
      else
      {
        var mimeTypeMatch = MailMessage.MimeType.Match(body);
        bool hasMimeTypeVersion = mimeTypeMatch.Groups["MimeType"].Success;
        var contentTransferEncodingMatch = MailMessage.ContentTransferEncoding.Match(body);
        if (contentTransferEncodingMatch.Success)
        {
          string contentTransferEncoding = contentTransferEncodingMatch.Groups["ContentTransferEncoding"].Value.Trim();
          // The tests run in order and the first hit wins: base64 must be a prefix, while the
          // others are substring tests, so quoted-printable maps to QuotedPrintable through
          // "printable".
          if (contentTransferEncoding.StartsWith("base64", StringComparison.InvariantCultureIgnoreCase))
          {
            this.ContentEncoding = Evrefen.IDeviceLib.Data.ContentEncoding.Base64;
          }
          else if (contentTransferEncoding.IndexOf("printable", StringComparison.InvariantCultureIgnoreCase) > -1)
          {
            this.ContentEncoding = Evrefen.IDeviceLib.Data.ContentEncoding.QuotedPrintable;
          }
          else if (contentTransferEncoding.IndexOf("binary", StringComparison.InvariantCultureIgnoreCase) > -1)
          {
            this.ContentEncoding = Evrefen.IDeviceLib.Data.ContentEncoding.Binary;
          }
          else if (contentTransferEncoding.IndexOf("7bit", StringComparison.InvariantCultureIgnoreCase) > -1)
          {
            this.ContentEncoding = Evrefen.IDeviceLib.Data.ContentEncoding.UTF7;
          }
          else if (contentTransferEncoding.IndexOf("8bit", StringComparison.InvariantCultureIgnoreCase) > -1)
          {
            this.ContentEncoding = Evrefen.IDeviceLib.Data.ContentEncoding.UTF8;
          }
        }
        // Reads lines until MIME-Version, which leaves the reader just past that line, so
        // ReadToEnd below returns everything after it, including any later headers.
        var textReader = new System.IO.StringReader(body);
        string line;
        while ((line = textReader.ReadLine()) != null)
        {
          if (line.StartsWith("MIME-Version", StringComparison.InvariantCultureIgnoreCase))
          {
            hasMimeTypeVersion = true;
            break;
          }
        }

        string content = hasMimeTypeVersion ? textReader.ReadToEnd() : body;
        try
        {
          // A FormatException from invalid base64 is ignored, and the same content is then
          // converted as text.
          if (this.ContentEncoding == Evrefen.IDeviceLib.Data.ContentEncoding.Base64 && content != null)
          {
            return EncodingConverter.ConvertAppleToWindows(
              Convert.FromBase64String(content),
              Data.ContentEncoding.Windows1252, true);
          }
        }
        catch (FormatException)
        {
          //not a valid base64 encoded string => do not care
        }
        return EncodingConverter.ConvertAppleToWindows(content,
          Data.ContentEncoding.Windows1252, true);
      }
    }

    /// <summary>
    /// A shallow copy, so MessageData, NetMailMessage, the cached Protected Index manager and the
    /// V4 record are shared with the original.
    /// </summary>
    public virtual object Clone()
    {
      return this.MemberwiseClone();
    }

    internal virtual IMailMessage CreateNewFromClone()
    {
      MailMessage mailMessage = (MailMessage)this.Clone();
      // ID is cleared so the copy carries no primary key; every other field keeps its value.
      mailMessage.ID = null;
      return mailMessage;
    }

  }
}
