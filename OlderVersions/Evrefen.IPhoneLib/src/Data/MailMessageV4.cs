/*
 * Maps rows of the "messages" table to objects holding a message's sender, subject and recipient
 * fields, and loads them through the serializer of an IDataAccess manager. It loads either one
 * message by its key or an array of messages matching search criteria, keeping only the criteria
 * filters that name those text columns.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data {
    [Serializable]
    [TableAttribute(TableName = "messages")]
    public class MailMessageV4 : DataBase {
        [MappingFieldAttribute(FieldName = "message_id", IsPrimaryKey = true)]
        public int? MessageID { get; set; }

        [MappingFieldAttribute]
        public string Sender { get; set; }

        [MappingFieldAttribute]
        public string Subject { get; set; }

        /// <summary>
        /// Stored under column "_to", so filters must use that name to match this property.
        /// </summary>
        [MappingFieldAttribute(FieldName = "_to")]
        public string To { get; set; }

        [MappingFieldAttribute]
        public string Cc { get; set; }

        [MappingFieldAttribute]
        public string Bcc { get; set; }


        public MailMessageV4(IDataAccess manager) : base(manager) {
        }

        public static MailMessageV4 Deserialize(IDataAccess manager, int messageId) {
            // A single filter on the primary-key column selects at most the one row with that key.
            return manager.Serializer.Deserialize<MailMessageV4>(new Filter[] { new Filter("message_id", messageId) });
        }

        public static MailMessageV4[] Deserialize(IDataAccess manager, MailMessage.SearchCriterias searchCriteria) {
            // Filter names are compared ignoring case, so "Subject" and "CC" are kept, while a
            // filter such as "message_id" is dropped before the query.
            Predicate<Filter> c = delegate(Filter filter) { return string.Equals(filter.FilterName, "_to", System.StringComparison.InvariantCultureIgnoreCase) || string.Equals(filter.FilterName, "cc", StringComparison.InvariantCultureIgnoreCase) || string.Equals(filter.FilterName, "bcc", StringComparison.InvariantCultureIgnoreCase) || string.Equals(filter.FilterName, "subject", StringComparison.InvariantCultureIgnoreCase) || string.Equals(filter.FilterName, "sender", StringComparison.InvariantCultureIgnoreCase); };
            return manager.Serializer.DeserializeArray<MailMessageV4>(Array.FindAll(searchCriteria.DeserializationFilter, c));
        }
    }
}
