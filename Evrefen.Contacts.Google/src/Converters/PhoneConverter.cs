/*
 * Converts Google People API phone numbers into phone-number contacts. It drops null entries and
 * sorts the rest by their type text.
 */
using Google.Apis.PeopleService.v1.Data;
using Evrefen.App;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evrefen.Contacts.Google.Converters
{
    /// <summary>
    /// Maps phone numbers to contacts tagged with property value 3, ordered by type; null input
    /// gives an empty array.
    /// </summary>
    internal sealed class PhoneConverter : IConverter<IEnumerable<PhoneNumber>, Contact[]>
    {
        Contact[] IConverter<IEnumerable<PhoneNumber>, Contact[]>.Convert(IEnumerable<PhoneNumber> sources)
        {
            // A null sequence gives an empty array rather than an exception.
            if (sources is null)
            {
                return Array.Empty<Contact>();
            }

            List<Contact> result = new List<Contact>();
            var contacts = sources
                .Where(s => s is not null)
                .OrderBy(e => e.Type);

            foreach (var contact in contacts)
            {
                // Each number's Value becomes the contact's Address, and its Type becomes the
                // Label.
                result.Add(new Contact()
                {
                    Address = contact.Value,
                    Label = contact.Type,
                    Property = ContactProperty.PhoneNumber
                });
            }

            return result.ToArray();
        }
    }
}
