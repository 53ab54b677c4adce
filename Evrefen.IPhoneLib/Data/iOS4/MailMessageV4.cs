/*
 * Maps rows of the messages table to mail header objects that can be read but not written. One row
 * is loaded by message_id, or an array is loaded by search criteria. Both loaders pass Filter
 * objects to the manager's serializer, and the search loader first cuts the criteria down to the
 * header columns this class maps.
 */
using System;
using System.Net.Mail;

using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS4
{
    [Serializable]
    [Table(TableName = "messages")]
    internal class MailMessageV4 : DataBase, IMailMessageV4
    {
        [MappingField(FieldName = "message_id", IsPrimaryKey = true)]
        public int? MessageID { get; set; }
        [MappingField]
        public string Sender { get; set; }
        [MappingField]
        public string Subject { get; set; }
        /// <summary>
        /// The column is named "_to", so a search filter must use "_to" to match it.
        /// </summary>
        [MappingField(FieldName = "_to")]
        public string To { get; set;}
        [MappingField]
        public string Cc { get; set;}
        [MappingField]
        public string Bcc { get; set;}

        internal MailMessageV4(Evrefen.Serialization.IDataAccess manager) : base(manager)
        { }

        internal static MailMessageV4 Deserialize(Evrefen.Serialization.IDataAccess manager, int messageId)
        {
            // The int is compared with message_id, the primary key mapped above.
            return manager.Serializer.Deserialize<MailMessageV4>(new Filter("message_id", messageId));
        }

        /// <summary>
        /// Only the filters on _to, cc, bcc, subject and sender pass, with names matched ignoring
        /// case; all other criteria are dropped.
        /// </summary>
        internal static MailMessageV4[] Deserialize(Evrefen.Serialization.IDataAccess manager, MailMessageSearchCriterias searchCriteria)
        {
            // Only FilterName is tested, so a filter named "to" without the underscore is dropped.
            Predicate<Filter> wantedFilters = (filter) => 
                string.Equals(filter.FilterName, "_to", StringComparison.InvariantCultureIgnoreCase)
                || string.Equals(filter.FilterName, "cc", StringComparison.InvariantCultureIgnoreCase)
                || string.Equals(filter.FilterName, "bcc", StringComparison.InvariantCultureIgnoreCase)
                || string.Equals(filter.FilterName, "subject", StringComparison.InvariantCultureIgnoreCase)
                || string.Equals(filter.FilterName, "sender", StringComparison.InvariantCultureIgnoreCase)
            ;
            // A null DeserializationFilter makes Array.FindAll throw ArgumentNullException.
            var filters = Array.FindAll(searchCriteria.DeserializationFilter, wantedFilters);
			// If no filter survives, FindAll returns an empty array and that empty array is still
			// passed on.
			return manager.Serializer.DeserializeArray<MailMessageV4>(filters);
	    }

		/// <summary>
		/// Mail headers are only read here; writing one back always throws.
		/// </summary>
		public override void Serialize()
	    {
	    	throw new NotSupportedException();
	    }
    }
}
