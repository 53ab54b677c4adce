/*
 * Serializable data contract for one address-book person: name parts, phonetic spellings,
 * organization details, an optional birthday, a display name, a note, a picture, and arrays of
 * contacts and addresses.
 */
using System;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [Serializable, DataContract]
    public class Person
    {
        [DataMember]
        public uint? ID { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string MiddleName { get; set; }


        [DataMember]
        public string FirstPhonetic { get; set; }

        [DataMember]
        public string MiddlePhonetic { get; set; }

        [DataMember]
        public string LastPhonetic { get; set; }

        [DataMember]
        public string Organization { get; set; }

        [DataMember]
        public string Department { get; set; }

        /// <summary>
        /// Nullable so an unknown birthday stays distinct from DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? Birthday { get; set; }


        [DataMember]
        public string JobTitle { get; set; }

        [DataMember]
        public string Nickname { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Suffix { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public Contact[] Contacts { get; set; }

        [DataMember]
        public Address[] Addresses { get; set; }

        [DataMember]
        public string Note { get; set; }

        [DataMember]
        public Image Image { get; set; }

        /// <summary>
        /// Only Contacts gets an empty array here; Addresses stays null until set, so readers must
        /// check it before looping. Deserialized instances skip this constructor, so Contacts can
        /// still be null then.
        /// </summary>
        public Person()
        {
            Contacts = new Contact[0];
        }
    }
}
