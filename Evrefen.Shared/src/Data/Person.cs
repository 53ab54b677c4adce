/*
 * Contact-book person sent through DataContract. It holds name parts and their phonetic forms,
 * organization and job fields, an optional birthday, a note and an image. It also holds arrays of
 * Contact and Address entries, which carry PersonID and ContactId members.
 */
using System;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [Serializable]
    [DataContract]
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
        /// Both arrays start empty, so a Person built in code can be enumerated without null
        /// checks. DataContractSerializer skips constructors, so a deserialized Person may still
        /// hold null arrays when those members are absent.
        /// </summary>
        public Person()
        {
            Contacts = new Contact[0];
            Addresses = new Address[0];
        }
    }
}
