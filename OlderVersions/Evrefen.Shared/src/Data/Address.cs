/*
 * Serializable data contract for a postal address, tied to a contact by an optional id, with
 * street lines, postal code, city, country and a label.
 */
using System;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [Serializable, DataContract]
    public class Address
    {
        [DataMember]
        public uint? ContactId { get; set; }

        [DataMember]
        public string Street { get; set; }

        /// <summary>
        /// Extra street lines beyond Street; it stays null unless set.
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
