/*
 * Holds one postal address of a person as plain serializable fields; converters fill it and leave
 * absent parts null.
 */
using System;

namespace Evrefen.Contacts
{
    [Serializable]
    public class Address
    {
        /// <summary>
        /// A <see cref="LabelType"/> name (Home, Work, Other...).
        /// </summary>
        public string Label { get; set; }

        public string Street { get; set; }

        /// <summary>
        /// The vCard converter stores at most one line here, and leaves it null when the card has
        /// none.
        /// </summary>
        public string[] AdditionalStreetNames { get; set; }

        public string Postalcode { get; set; }

        public string City { get; set; }

        public string Region { get; set; }

        public string Country { get; set; }

        public string CountryCode { get; set; }
    }
}
