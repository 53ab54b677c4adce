/*
 * Maps rows of the abperson table to Person objects with names, organisation, sort keys and other
 * columns, and attaches each person's Contact rows. The static methods read one person by rowid,
 * all persons optionally sorted by last then first name, the owner of a given Contact, or the
 * first person with a contact matching an SMS message's normalized address. PostDeserialization,
 * marked with PostDeserializationAttribute, fills Contacts with one contact query per person using
 * its ID. Salutation derives a category from the free-text Prefix, and Clone and
 * CreateNewFromClone produce shallow copies.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Evrefen.Util.Core;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Represents the person with many contact data.
    /// </summary>
    [Serializable]
    [TableAttribute(TableName = "abperson")]
    public class Person : DataBase, ICloneable
    {
        #region Properties

        [MappingFieldAttribute(FieldName = "rowid", IsPrimaryKey = true)]
        public int? ID { get; private set; }

        [MappingFieldAttribute(FieldName = "first")]
        public string FirstName { get; set; }

        [MappingFieldAttribute(FieldName = "last")]
        public string LastName { get; set; }

        [MappingFieldAttribute(FieldName = "middle")]
        public string MiddleName { get; set; }

        [MappingFieldAttribute]
        public string FirstPhonetic { get; set; }

        [MappingFieldAttribute]
        public string MiddlePhonetic { get; set; }

        [MappingFieldAttribute]
        public string LastPhonetic { get; set; }

        [MappingFieldAttribute]
        public string Organization { get; set; }

        [MappingFieldAttribute]
        public string Department { get; set; }

        [MappingFieldAttribute]
        public int? Kind { get; set; }

        [MappingFieldAttribute]
        public string Birthday { get; set; }

        [MappingFieldAttribute]
        public string JobTitle { get; set; }

        [MappingFieldAttribute]
        public string Nickname { get; set; }

        [MappingFieldAttribute]
        public string Prefix { get; set; }

        public Salutation? Salutation
        {
            get
            {
                // When IsNullOrTrimmedEmpty holds for Prefix the result is null before ToLower is
                // ever called.
                if (Prefix.IsNullOrTrimmedEmpty()) return null;
                // Matching is on the whole lowercased prefix: "Mr" becomes "mr" and gives Man, but
                // "Mr." with a dot matches no case and gives null.
                switch (Prefix.ToLower())
                {
                    case "company":
                    case "firma":
                    case "corporate":
                    case "factory":
                    case "unternehmen":
                        // English and German words share each group, so "Firma" and "Company" both
                        // give Company.
                        return Data.Salutation.Company;

                    case "frau":
                    case "mrs":
                    case "ms":
                    case "woman":
                    case "wife":
                    case "ehefrau":
                    case "girl":
                        return Data.Salutation.Woman;

                    case "herr":
                    case "mr":
                    case "gentlemen":
                    case "man":
                    case "eheman":
                    case "mann":
                        return Data.Salutation.Man;

                    default:
                        return null;
                }
            }
        }

        [MappingFieldAttribute]
        public string Suffix { get; set; }

        [MappingFieldAttribute]
        public string FirstSort { get; set; }

        [MappingFieldAttribute]
        public string LastSort { get; set; }

        [MappingFieldAttribute(FieldName = "CreationDate")]
        private int CreationDateInternal { get; set; }

        public DateTime CreationDate
        {
            get
            {
                return default(DateTime);
            }
        }

        [MappingFieldAttribute(FieldName = "ModificationDate")]
        private int? ModificationDateInternal { get; set; }

        public DateTime? ModificationDate
        {
            get
            {
                return default(DateTime);
            }
        }

        [MappingFieldAttribute]
        public string CompositeNameFallback { get; set; }

        [MappingFieldAttribute]
        public string ExternalIdentifier { get; set; }

        [MappingFieldAttribute]
        public int? StoreID { get; set; }

        [MappingFieldAttribute]
        public string DisplayName { get; set; }

        [MappingFieldAttribute]
        public object ExternalRepresentation { get; set; }

        [MappingFieldAttribute]
        public string FirstSortSection { get; set; }

        [MappingFieldAttribute]
        public string LastSortSection { get; set; }

        [MappingFieldAttribute]
        public int FirstSortLanguageIndex { get; set; }

        [MappingFieldAttribute]
        public int LastSortLanguageIndex { get; set; }

        public Contact[] Contacts { get; private set; }

        #endregion

        #region Get Functions

        /// <summary>
        /// A new instance starts with both sort language indexes at int.MaxValue.
        /// </summary>
        private Person(IDataAccess manager)
            : base(manager)
        {
            FirstSortLanguageIndex = int.MaxValue;
            LastSortLanguageIndex = int.MaxValue;
        }

        public static Person Deserialize(IDataAccess manager, int id)
        {
            return manager.Serializer.Deserialize<Person>(new Filter("rowid", id));
        }

        public static Person[] Deserialize(IDataAccess manager, bool orderedByName)
        {
            // An empty filter array requests every person row.
            var persons = manager.Serializer.DeserializeArray<Person>(new Filter[0]);
            // When no sorting is asked for, or the serializer returned null, the array is returned
            // unchanged.
            if (!orderedByName || persons == null) return persons;

            Array.Sort(persons, (person1, person2) =>
            {
                // string.Compare orders null before any string, so persons without a last name
                // come first; ties on last name fall back to first name, e.g. ("Lee","Ann") before
                // ("Lee","Bo").
                var result = string.Compare(person1.LastName, person2.LastName);
                return result != 0 ? result : string.Compare(person1.FirstName, person2.FirstName);
            });
            return persons;
        }

        public static Person DeserializeByContact(IDataAccess manager, Contact contact)
        {
            // A null contact gives null without querying.
            if (contact == null) return null;

            // The contact's PersonID holds its record_id, which is matched against the person's
            // rowid.
            return manager.Serializer.Deserialize<Person>(new Filter("rowid", contact.PersonID));
        }

        public static Person DeserializeBySMSMessage(IDataAccess personManager, SMSMessage message)
        {
            if (message == null) return null;

            // Loads every person, each with its Contacts, and searches them in memory, so the cost
            // grows with the whole table.
            var persons = personManager.Serializer.DeserializeArray<Person>(new Filter[0]);
            if (persons == null) return null;

            // Returns the first person, in returned order, having a contact whose PersonID equals
            // its ID, whose normalized address equals the message's, and whose CommunicationType
            // is none of Company_Email, Company_Telephone or Private_Telephone_1; with no match
            // Array.Find returns null.
            return Array.Find(persons, person => Array.Exists(person.Contacts, contact => contact.CommunicationType != CommunicationType.Company_Email && contact.CommunicationType != CommunicationType.Company_Telephone && contact.CommunicationType != CommunicationType.Private_Telephone_1 && message.AddressNormalized.Equals(contact.AddressNormalized) && person.ID == contact.PersonID));
        }

        #endregion

        #region Set Functions

        [PostDeserializationAttribute]
        private void PostDeserialization()
        {
            // Clearing nulls the old array's elements before Contacts is replaced, so a clone that
            // shares this array sees it emptied.
            if (Contacts != null)
                Array.Clear(Contacts, 0, Contacts.Length);

            // ID.Value needs a loaded primary key; a person whose ID is null throws
            // InvalidOperationException here.
            Contacts = Contact.DeserializeByPersonID(Manager, ID.Value);
        }

        public object Clone()
        {
            // Shallow copy: the clone shares the same Contacts array and manager with the
            // original.
            return MemberwiseClone();
        }

        public Person CreateNewFromClone()
        {
            var result = (Person)Clone();
            // Only ID is cleared; Contacts still refers to the source person's contact objects,
            // whose PersonID keeps the old value.
            result.ID = null;
            return result;
        }

        #endregion
    }
}
