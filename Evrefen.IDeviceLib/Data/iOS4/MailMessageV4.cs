/*
 * Reads mail messages from the messages table through the manager's serializer, either one message
 * by its message_id or several by search filters. Search filters are first narrowed to the
 * recipient, subject and sender columns. The serializer fills the mapped properties. Serialize
 * always throws, so messages are only ever read through this class.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    [Table(TableName = "messages"), Serializable]
    internal class MailMessageV4 : DataBase, IMailMessageV4, ISerialize
    {

        [MappingField(FieldName = "message_id", IsPrimaryKey = true)]
        public int? MessageID { get; set; }

        [MappingField]
        public string Sender { get; set; }

        [MappingField]
        public string Subject { get; set; }

        /// <summary>
        /// Mapped to the column _to. A search filter for this field must be named "_to", since the
        /// filter list in Deserialize keeps that name and not "to".
        /// </summary>
        [MappingField(FieldName = "_to")]
        public string To { get; set; }

        [MappingField]
        public string Cc { get; set; }

        [MappingField]
        public string Bcc { get; set; }

        internal MailMessageV4(IDataAccess manager) : base(manager) { }

        /// <summary>
        /// Looks a message up by the primary-key column message_id, passing the given id as the
        /// filter value.
        /// </summary>
        internal static MailMessageV4 Deserialize(IDataAccess manager, int messageId)
        {
            return manager.Serializer.Deserialize<MailMessageV4>(new Filter("message_id",messageId));
        }

        /// <summary>
        /// searchCriteria and its DeserializationFilter array must not be null; a null array makes
        /// Array.FindAll throw ArgumentNullException.
        /// </summary>
        internal static MailMessageV4[] Deserialize(IDataAccess manager, MailMessageSearchCriterias searchCriteria)
        {
            // Only filters on recipient, subject and sender columns are passed on, compared by
            // name case-insensitively; any other criteria are dropped silently.
            Filter[] myFilter = Array.FindAll(searchCriteria.DeserializationFilter, filter => string.Equals(filter.FilterName, "_to", StringComparison.InvariantCultureIgnoreCase) ||
                                                                                   string.Equals(filter.FilterName, "cc", StringComparison.InvariantCultureIgnoreCase) ||
                                                                                   string.Equals(filter.FilterName, "bcc", StringComparison.InvariantCultureIgnoreCase) ||
                                                                                   string.Equals(filter.FilterName, "subject", StringComparison.InvariantCultureIgnoreCase) ||
                                                                                   string.Equals(filter.FilterName, "sender", StringComparison.InvariantCultureIgnoreCase));
            return manager.Serializer.DeserializeArray<MailMessageV4>(myFilter);
        }

        /// <summary>
        /// Messages are read-only here; writing always throws.
        /// </summary>
        public virtual void Serialize() { throw new NotSupportedException(); }
    }
}
