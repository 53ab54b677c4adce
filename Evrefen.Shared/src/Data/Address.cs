/*
 * Postal address of a contact entry, serialized member by member through DataContract. ContactId
 * may be null; when set it holds the id of a related Contact.
 */
using System;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [Serializable]
    [DataContract]
    public class Address
    {
        [DataMember]
        public uint? ContactId { get; set; }

        [DataMember]
        public string Street { get; set; }

        /// <summary>
        /// Street lines beyond Street. The property stays null unless a caller assigns an array.
        /// </summary>
        [DataMember]
        public string[] AdditionalStreetNames { get; set; }

        [DataMember]
        public string Postalcode { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        [DataMember]
        public string Label { get; set; }      
    }
}
