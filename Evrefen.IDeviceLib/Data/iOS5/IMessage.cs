/*
 * Represents a row of the message table, base-type columns included, together with the extra
 * columns of messages sent through the iMessage service. Stored date doubles are turned into
 * DateTime values by helper conversions in both directions. After the serializer fills a row,
 * PostDeserialize resolves related records: attachments are found through a GUID pulled out of the
 * raw attachment-info bytes, and the chat is looked up by AccountGUID. The attachment array then
 * backs the image, text and vCard views. The static Deserialize overloads read by row id, read all
 * rows flagged is_madrid = 1, or apply a caller's search filters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using LumiSoft.Net.Mime.vCard;
using Evrefen.IDeviceLib.Data.iOS4;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data.iOS5
{
    [Serializable]
    [Table(TableName = "message", IncludeBaseTypes = true)]
    class IMessage : SMSMessage, IIMessage
    {
        #region Fields
        /// <summary>
        /// Captures the first run of 36 characters drawn from hex digits and hyphens, which is the
        /// length of a hyphenated GUID in text form.
        /// </summary>
        const string FIND_GUID_REGEX = @"(?<GUID>[0-9a-fA-F\-]{36})";
        private static readonly Regex _guidFinderRegEx = new Regex(FIND_GUID_REGEX, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
        #endregion

        #region Mapped Properties
        [MappingField(FieldName = "is_madrid")]
        public bool IsIMessage { get; set; }
        [MappingField(FieldName = "madrid_handle")]
        public string IMessageAddress { get; set; }
        public PhoneNumber IMessageAddressNormalized { get { return PhoneNumber.Normalize(IMessageAddress); } }
        [MappingField(FieldName = "madrid_attributedBody")]
        public byte[] AttributedBody { get; set; }
        [MappingField(FieldName = "madrid_version")]
        public uint IMessageVersion { get; set; }
        [MappingField(FieldName = "madrid_guid")]
        public string GUID { get; set; }
        [MappingField(FieldName = "madrid_type")]
        public uint Type { get; set; }
        [MappingField(FieldName = "madrid_roomname")]
        public string RoomName { get; set; }
        [MappingField(FieldName = "madrid_service")]
        public string Service { get; set; }
        [MappingField(FieldName = "madrid_account")]
        public string Account { get; set; }
        [MappingField(FieldName = "madrid_account_guid")]
        public string AccountGUID { get; set; }
        [MappingField(FieldName = "madrid_flags")]
        public IMessageFlags IMessageFlags { get; set; }
        [MappingField(FieldName = "madrid_attachmentinfo")]
        byte[] AttachmentInfo { get; set; }
        string AttachmentGUID
        {
            get
            {
                // The raw bytes are converted to text before matching. The value is recomputed on
                // every read, and null comes back when no 36-character match exists.
                string info = EncodingConverter.ConvertAppleToWindows(AttachmentInfo, ContentEncoding.Windows1252, true);
                Match match = _guidFinderRegEx.Match(info);
                return !match.Success || !match.Groups["GUID"].Success ? null : match.Groups["GUID"].Value;
            }
        }
        [MappingField(FieldName = "madrid_url")]
        public string Url { get; set; }
        [MappingField(FieldName = "madrid_error")]
        public long Error { get; set; }

        [MappingField(FieldName = "madrid_date_read")]
        double Date_ReadInternal { get; set; }
        public DateTime Date_Read
        {
            // The setter applies the two helper steps in reverse order to the getter, turning a
            // DateTime into the stored double form.
            get { return Helpers.FixFromUnixDateTime(Date_ReadInternal).FromUnixDateTime(); }
            set { Date_ReadInternal = Helpers.FixToUnixDateTime(value.ToUnixDateTime()); }
        }

        [MappingField(FieldName = "madrid_date_delivered")]
        double Date_DeliveredInternal { get; set; }
        public DateTime Date_Delivered
        {
            get { return Helpers.FixFromUnixDateTime(Date_DeliveredInternal).FromUnixDateTime(); }
            set { Date_DeliveredInternal = Helpers.FixToUnixDateTime(value.ToUnixDateTime()); }
        }

        /// <summary>
        /// Overrides the base date property so that it maps to the Date column and goes through the
        /// same conversions as the read and delivered dates.
        /// </summary>
        [MappingField(FieldName = "Date")]
        internal override double DateInternal { get; set; }

        public override DateTime Date
        {
            get { return Helpers.FixFromUnixDateTime(DateInternal).FromUnixDateTime(); }
            set { DateInternal = Helpers.FixToUnixDateTime(value.ToUnixDateTime()); }
        }
        #endregion

        #region Reference Properties	
        public IIMessageAttachment[] Attachment { get; private set; }

        /// <summary>
        /// Skips null entries and attachments that are not images. With no attachments loaded, the
        /// result is an empty array and never null; the text and vCard views follow the same rule.
        /// </summary>
        public Image[] ImageAttachments
        {
            get
            {
                var images = new List<Image>();
                if (Attachment != null)
                    images.AddRange(Attachment.Where(attachment => attachment != null && attachment.IsImageFile).Select(attachment => attachment.FileAsImage));
                return images.ToArray();
            }
        }

        public TextReader[] TextAttachments
        {
            get
            {
                var texts = new List<TextReader>();
                if (Attachment != null)
                    texts.AddRange(Attachment.Where(attachment => attachment != null && attachment.IsTextFile).Select(attachment => attachment.FileAsText));
                return texts.ToArray();
            }
        }

        public List<vCard>[] VCardAttachments
        {
            get
            {
                var vcrds = new List<List<vCard>>();
                if (Attachment != null)
                    vcrds.AddRange(Attachment.Where(attachment => attachment != null && attachment.IsVCardFile).Select(attachment => attachment.FileAsVCard));
                return vcrds.ToArray();
            }
        }

        public IIMessageChat Chat { get; private set; }

        public bool IsSentViaEmail
        {
            // True only when Account is non-null and begins with "e" or "E". A null Account gives
            // false.
            get { return Account != null && Account.StartsWith("e", StringComparison.InvariantCultureIgnoreCase); }
        }
        #endregion

        #region Constructor
        private IMessage(IDataAccess manager)
            : base(manager)
        {
            
        }
        #endregion

        #region Data
        internal static IMessage Deserialize(IDataAccess manager, int id)
        {
            return manager.Serializer.Deserialize<IMessage>("rowid".GetFilter(id));
        }
        /// <summary>
        /// Hides the base overload with new, so calling it on this type returns only rows whose
        /// is_madrid flag equals 1.
        /// </summary>
        internal static new IMessage[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<IMessage>("is_madrid".GetFilter(1));
        }
        internal static IMessage[] Deserialize(IDataAccess manager, ISearchCriterias criteria)
        {
            // Date filter values are rewritten in place on the criteria's own filter objects
            // before the query runs. The cast requires the boxed value to be a double; any other
            // type throws InvalidCastException.
            foreach (Evrefen.Serialization.Helper.Filter filter in criteria.DeserializationFilter)
            {
                if (String.Equals(filter.FilterName, "Date", StringComparison.InvariantCultureIgnoreCase))
                    filter.FilterValue = Helpers.FixToUnixDateTime((double) filter.FilterValue);
            }
            return manager.Serializer.DeserializeArray<IMessage>(criteria.DeserializationFilter);
        }
        public override void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }
        #endregion

        #region Hacks
        [PostDeserialization]
        void PostDeserialize()
        {
            // Attachments are looked up only when the info bytes are present and yield a GUID.
            // Otherwise Attachment stays null and the attachment views return empty arrays.
            if(AttachmentInfo != null && AttachmentInfo.Length > 0 && !AttachmentGUID.IsNullOrTrimmedEmpty())
            {
                IIMessageAttachment[] attachment = IMessageAttachment.Deserialize(Manager, AttachmentGUID);
                Attachment = attachment;
            }
            // The chat is looked up on every load, whether or not there are attachments. Only the
            // first match is kept, and Chat stays null when none comes back.
            IIMessageChat[] chat = IMessageChat.Deserialize(Manager, AccountGUID);
            if (chat != null && chat.Length > 0)
                Chat = chat[0];
        }
        #endregion
    }
}
