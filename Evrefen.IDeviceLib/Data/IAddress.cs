using System;
using System.Globalization;
using System.Collections.Generic;
using Evrefen.IDeviceLib.Data.iOS4;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface IAddress
    {
        IList<string> AdditionalStreetNames { get; }
        string City { get; }
        IContact Contact { get; }
        uint? ContactId { get; }
        string Country { get; }
        string CountryCode { get; }
        CountryInfo CountryInfo { get; }
        void Destroy();
        LabelType LabelType { get; }
        string Postalcode { get; }
        void Serialize();
        /// <summary>
        /// The culture is passed in with the address parts rather than being read from the current
        /// thread.
        /// </summary>
        void SetAddress(string street, string postalcode, string city, CountryInfo country, LabelType type, System.Globalization.CultureInfo currentApplicationCulture);
        void SetContact(IContact contact);
        string Street { get; }
    }
}
