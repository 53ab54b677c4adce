/*
 * Maps rows of the message table, base SMSMessage columns included, to iMessages carrying the
 * madrid_* columns. Static Deserialize overloads load one row by rowid, every row with is_madrid =
 * 1, or the rows matching search criteria whose Date filter values are first converted to stored
 * form. After the serializer fills a row, PostDeserialize loads attachments by a GUID found in
 * AttachmentInfo, and the chat by AccountGUID. The date properties convert between DateTime and
 * the stored double on each access.
 */
using System;
using System.Text.RegularExpressions;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization;
using Evrefen.Serialization.Helper;
using Evrefen.IPhoneLib.Data;
using Evrefen.IPhoneLib.Data.iOS4;

namespace Evrefen.IPhoneLib.Data.iOS5
{
    [Serializable]
    [Table(TableName = "message", IncludeBaseTypes=true)]
    internal class IMessage : SMSMessage, IIMessage
    {
        /// <summary>
        /// Matches the first run of 36 hex digits or hyphens, the length of a hyphenated GUID;
        /// hyphen positions are not checked, so 36 plain hex digits also match.
        /// </summary>
        private static readonly Regex _guidFinderRegEx = new Regex("(?<GUID>[0-9a-fA-F\\-]{36})", RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private const string FIND_GUID_REGEX = "(?<GUID>[0-9a-fA-F\\-]{36})";

        [MappingField(FieldName="is_madrid")]
        public bool IsIMessage { get; set; }

        [MappingField(FieldName="madrid_handle")]
        public string IMessageAddress { get; set; }

        /// <summary>
        /// Normalized anew on every read; nothing is cached.
        /// </summary>
        public PhoneNumber IMessageAddressNormalized
        {
            get { return PhoneNumber.Normalize(IMessageAddress); }
        }

        [MappingField(FieldName="madrid_attributedBody")]
        public byte[] AttributedBody { get; set; }

        [MappingField(FieldName="madrid_version")]
        public uint IMessageVersion { get; set; }

        [MappingField(FieldName="madrid_guid")]
        public string GUID { get; set; }

        [MappingField(FieldName="madrid_type")]
        public uint Type { get; set; }

        [MappingField(FieldName="madrid_roomname")]
        public string RoomName { get; set; }

        [MappingField(FieldName="madrid_service")]
        public string Service { get; set; }

        [MappingField(FieldName="madrid_account")]
        public string Account { get; set; }

        [MappingField(FieldName="madrid_account_guid")]
        public string AccountGUID { get; set; }
        
        [MappingField(FieldName="madrid_flags")]
        public IMessageFlags IMessageFlags { get; set; }

        [MappingField(FieldName="madrid_attachmentinfo")]
        public byte[] AttachmentInfo { get; set; }

        /// <summary>
        /// Decodes AttachmentInfo as UTF-8 text on every access and returns the first GUID-shaped
        /// run, or null when nothing matches; PostDeserialize reads it twice, so it decodes twice.
        /// </summary>
        private string AttachmentGUID
        {
            get
            {
                string decoded = EncodingConverter.ConvertAppleToWindows(AttachmentInfo, ContentEncoding.UTF8, true);
                Match m = _guidFinderRegEx.Match(decoded);
                if (m.Success && m.Groups["GUID"].Success)
                    return m.Groups["GUID"].Value;

                return null;
            }
        }
        
        [MappingField(FieldName="madrid_url")]
        public string Url { get; set; }

        [MappingField(FieldName="madrid_error")]
        public long Error { get; set; }

        [MappingField(FieldName="madrid_date_read")]
        private double Date_ReadInternal { get; set; }

        /// <summary>
        /// A read applies FixFromUnixDateTime and then FromUnixDateTime; a write applies the
        /// reverse steps in reverse order. Date_Delivered and Date follow the same pattern.
        /// </summary>
        public DateTime Date_Read
        {
            get { return Helpers.FixFromUnixDateTime(Date_ReadInternal).FromUnixDateTime(); }
            set { Date_ReadInternal = Helpers.FixToUnixDateTime(value.ToUnixDateTime()); }
        }

        [MappingField(FieldName="madrid_date_delivered")]
        private double Date_DeliveredInternal { get; set; }

        public DateTime Date_Delivered
        {
            get { return Helpers.FixFromUnixDateTime(Date_DeliveredInternal).FromUnixDateTime(); }
            set { Date_DeliveredInternal = Helpers.FixToUnixDateTime(value.ToUnixDateTime()); }
        }


        /// <summary>
        /// Overrides the base mapping so that this type reads and writes the Date column.
        /// </summary>
        [MappingField(FieldName = "Date")]
        internal override double DateInternal { get; set; }

        public override DateTime Date
        {
            get { return Helpers.FixFromUnixDateTime(DateInternal).FromUnixDateTime(); }
            set { DateInternal = Helpers.FixToUnixDateTime(value.ToUnixDateTime()); }
        }


        /// <summary>
        /// Set only in PostDeserialize; stays null when AttachmentInfo is empty or holds no GUID.
        /// </summary>
        public IIMessageAttachment[] Attachment { get; private set; }

        public IIMessageChat Chat { get; private set; }

        /// <summary>
        /// True when Account begins with e, in either case; false when Account is null.
        /// </summary>
        public bool IsSentViaEmail
        {
            get { return Account != null && Account.StartsWith("e", StringComparison.InvariantCultureIgnoreCase); }
        }


        /// <summary>
        /// Private, so outside code gets instances through the Deserialize methods.
        /// </summary>
        private IMessage(IDataAccess manager)
            : base(manager)
        { }

        internal static IMessage Deserialize(IDataAccess manager, int id)
        {
            return manager.Serializer.Deserialize<IMessage>(new Filter("rowid", id));
        }

        internal static IMessage[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<IMessage>(new Filter("is_madrid", 1));
        }

        /// <summary>
        /// Hides the SMSMessage overload. The value of each filter named Date, in any case, is
        /// rewritten in place, so the caller's criteria change and passing them again converts the
        /// value a second time; the value must be a boxed double or the cast throws.
        /// </summary>
        internal new static IMessage[] Deserialize(IDataAccess manager, ISearchCriterias criteria)
        {
            //Alle DateFilter der Criteria bereinigen
            foreach (Filter filter in criteria.DeserializationFilter)
            {
                if (string.Equals(filter.FilterName, "Date", StringComparison.InvariantCultureIgnoreCase))
                    filter.FilterValue = Helpers.FixToUnixDateTime((double)filter.FilterValue);
            }

            return manager.Serializer.DeserializeArray<IMessage>(criteria.DeserializationFilter);
        }

        public override void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }


        [PostDeserialization]
        private void PostDeserialize()
        {
            // The null and length checks run first so that AttachmentGUID never decodes a missing
            // buffer.
            if (AttachmentInfo != null && AttachmentInfo.Length > 0 && !AttachmentGUID.IsNullOrTrimmedEmpty())
                Attachment = IMessageAttachment.Deserialize(Manager, AttachmentGUID);
            // Chat lookup runs whether or not attachments were found; only the first chat is kept,
            // and Chat stays null on a null or empty result.
            IIMessageChat[] result = IMessageChat.Deserialize(Manager, AccountGUID);
            if (result != null && result.Length > 0)
                Chat = result[0];
        }
    }
}
