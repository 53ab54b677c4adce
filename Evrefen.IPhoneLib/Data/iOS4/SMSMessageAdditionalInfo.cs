/*
 * Represents one piece of a text message from the msg_pieces table, read through the manager's
 * serializer either by row id or as all pieces of one message. The raw content_type string decides
 * the piece kind, and that kind decides whether Data is turned into text or an image and whether
 * an image path on the device can be built from content_loc. Serialize throws, so instances are
 * only ever read.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using Evrefen.IPhoneLib.Data.iOS5;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using TableAttribute = Evrefen.Serialization.Attributes.TableAttribute;
using System.IO;
using Evrefen.Common;

namespace Evrefen.IPhoneLib.Data.iOS4
{
  [Serializable]
  [TableAttribute(TableName = "msg_pieces")]
  class SMSMessageAdditionalInfo : DataBase, ISMSMessageAdditionalInfo, ISerialize
  {
    #region Properties

    [MappingFieldAttribute(IsPrimaryKey = true, IsIdentity = true, FieldName = "ROWID")]
    public int? ID { get; private set; }

    
    [MappingFieldAttribute(FieldName = "message_id")]
    public int MessageID { get; set; }

    
    [MappingFieldAttribute(FieldName = "data")]
    public object Data { get; set; }

    [MappingFieldAttribute(FieldName = "part_id")]
    public int? PartID { get; set; }

    [MappingFieldAttribute(FieldName = "preview_part")]
    public int? PreviewPart { get; set; }

    [MappingFieldAttribute(FieldName = "content_type")]
    private string ContentTypeInternal { get; set; }

    /// <summary>
    /// Only the prefix is checked, ignoring case: "image/jpeg" gives Image, "text/plain" gives
    /// Text, and anything else, such as "application/smil", gives Unknown.
    /// </summary>
    public SMSContentType ContentType
    {
      get
      {
        if (ContentTypeInternal.StartsWith("text", StringComparison.InvariantCultureIgnoreCase))
          return SMSContentType.Text;
        if (ContentTypeInternal.StartsWith("image", StringComparison.InvariantCultureIgnoreCase))
          return SMSContentType.Image;
        return SMSContentType.Unknown;
      }
    }

    [MappingFieldAttribute(FieldName = "height")]
    public int? Height { get; set; }

    [MappingFieldAttribute(FieldName = "version")]
    public int? Version { get; set; }

    [MappingFieldAttribute(FieldName = "flags")]
    public int? Flags { get; set; }

    [MappingFieldAttribute(FieldName = "content_id")]
    public string ContentID { get; set; }

    [MappingFieldAttribute(FieldName = "content_loc")]
    public string ContentLocation { get; set; }

    [MappingFieldAttribute(FieldName = "headers")]
    public object Headers { get; set; }

    public string DecryptedMessageText
    {
      get
      {
        string text;
        // Text is produced only when Data arrived as a byte array and the piece is text; any other
        // combination yields null. The StreamReader detects a byte order mark and otherwise reads
        // the bytes as UTF-8.
        if (Data != null && Data is byte[] &&
            ContentType == SMSContentType.Text)
        {
          using (TextReader tr = new StreamReader(new MemoryStream(Data as byte[])))
          {
            text = tr.ReadToEnd();
          }
        }
        else
          return null;
        return text;
      }
    }

    public Image DataAsImage
    {
      get
      {
        // The same check as DecryptedMessageText, but for image pieces, whose bytes are decoded by
        // Image.FromStream.
        if (Data != null && Data is byte[] &&
            ContentType == SMSContentType.Image)
          return Image.FromStream(new MemoryStream(Data as byte[]));
        return null;
      }
    }

    #endregion

    #region Constructor...

    internal SMSMessageAdditionalInfo(IDataAccess manager)
        : base(manager)
    {
    }

    #endregion

    #region Image path...

    internal bool TryGetImagePath(DeviceManager iDeviceManager, out string imagePath)
    {
      bool retValue = false;
      imagePath = null;
      // A missing or blank content location, or a piece that isn't an image, ends early with false
      // and a null path.
      if (ContentLocation.IsNullOrTrimmedEmpty() || ContentType != SMSContentType.Image)
        return retValue;
      var dirs = DeviceDirectories.GetPictureDir(iDeviceManager);
      if (dirs != null && dirs.Length > 0)
      {
        // Only the first picture directory is used: with first directory "D" and a content
        // location of "part1.jpg", the result is "D/part1.jpg".
        imagePath = string.Format("{0}/{1}", dirs[0], ContentLocation);
        retValue = true;
      }
      return retValue;
    }

    #endregion

    #region Deserialize...

    internal static SMSMessageAdditionalInfo Deserialize(IDataAccess manager, int id)
    {
      return manager.Serializer.Deserialize<SMSMessageAdditionalInfo>(new Filter("rowid", id));
    }

    internal static SMSMessageAdditionalInfo[] DeserializeByMessage(IDataAccess manager, int messageId)
    {
      return manager.Serializer.DeserializeArray<SMSMessageAdditionalInfo>(new Filter("message_id", messageId));
    }

    #endregion

    #region Overrides of DataBase

    public override void Serialize()
    {
      throw new NotSupportedException();
    }

    #endregion
  }
}
