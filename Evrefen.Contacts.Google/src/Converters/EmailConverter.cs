/*
 * Turns a People API person's e-mail list into app contact entries, which PersonConverter appends
 * after the phone entries.
 */
using Google.Apis.PeopleService.v1.Data;
using Evrefen.App;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evrefen.Contacts.Google.Converters
{
    /// <summary>
    /// Maps e-mail entries to contacts tagged with property value 4, ordered by type; null input
    /// gives an empty array.
    /// </summary>
    internal sealed class EmailConverter : IConverter<IEnumerable<EmailAddress>, Contact[]>
    {
        Contact[] IConverter<IEnumerable<EmailAddress>, Contact[]>.Convert(IEnumerable<EmailAddress> sources)
        {
            if (sources is null)
            {
                return Array.Empty<Contact>();
            }

            List<Contact> result = new List<Contact>();
            // OrderBy is a stable sort with the default string comparer, so entries with equal
            // types keep their input order and a null type sorts first.
            var contacts = sources
                .Where(s => s is not null)
                .OrderBy(e => e.Type);

            foreach(var contact in contacts)
            {
                // Label carries the raw People API type text untranslated, and PersonId is left
                // unset.
                result.Add(new Contact()
                {
                    Address = contact.Value,
                    Label = contact.Type,
                    Property = ContactProperty.Email
                });
            }

            return result.ToArray();
        }
    }
}
