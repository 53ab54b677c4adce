/*
 * Maps the People API's address list onto the app's Address array. It tolerates null input and
 * null entries, and it orders the results by their type label.
 */
using Evrefen.App;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evrefen.Contacts.Google.Converters
{
    internal sealed class AddressConverter : IConverter<IEnumerable<global::Google.Apis.PeopleService.v1.Data.Address>, Address[]>
    {
        Address[] IConverter<IEnumerable<global::Google.Apis.PeopleService.v1.Data.Address>, Address[]>.Convert(IEnumerable<global::Google.Apis.PeopleService.v1.Data.Address> sources)
        {
            // A null list yields an empty array, so callers never receive null.
            if (sources is null)
            {
                return Array.Empty<Address>();
            }

            List<Address> result = new List<Address>();
            var addresses = sources
                .Where(s => s is not null)
                .OrderBy(e => e.Type);

            foreach (var address in addresses)
            {
                result.Add(new Address
                {
                    Label = address.Type,
                    City = address.City,
                    Country = address.Country,
                    Postalcode = address.PostalCode,
                    Street = address.StreetAddress,
                    CountryCode = address.CountryCode,
                    AdditionalStreetNames = address.ExtendedAddress is null 
                        ? Array.Empty<string>() 
                        : new string[] { address.ExtendedAddress }
                });
            }

            return result.ToArray();
        }
    }
}
