/*
 * Builds the e-mail part of a Graph contact's app record: one entry per address in the order Graph
 * returns them, each linked back through the Graph contact id.
 */
using Evrefen.App;
using Evrefen.Contacts.Resources;
using Microsoft.Graph;
using System;
using System.Collections.Generic;

namespace Evrefen.Contacts.Ms365.Converter
{
    /// <summary>
    /// Turns each Graph e-mail address into an app Contact with Property 4, all labelled Home.
    /// </summary>
    internal sealed class EmailConverter : IConverter<Microsoft.Graph.Contact, Contact[]>
    {
        /// <inheritdoc />
        Contact[] IConverter<Microsoft.Graph.Contact, Contact[]>.Convert(Microsoft.Graph.Contact source)
        {
            // A null contact throws here, unlike the Google e-mail converter, which returns an
            // empty array for null input.
            if (source is null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            
            List<Contact> result = new List<Contact>();

            // Looked up once before the loop because every entry shares it; when the resource has
            // no text for Home, the enum name is used.
            var label = LabelTypeTranslations.ResourceManager.GetString(LabelType.Home.ToString());
            if (string.IsNullOrEmpty(label))
            {
                label = LabelType.Home.ToString();
            }

            // A contact whose EmailAddresses is null yields no contacts.
            foreach (var email in source.EmailAddresses ?? Array.Empty<Microsoft.Graph.EmailAddress>())
            {
                // The address is copied as is, with no trimming, and empty or null addresses are
                // not skipped.
                var contact = new Contact
                                    {
                                        Address   = email.Address,
                                        Label     = label,
                                        PersonId  = source.Id,
                                        Property = ContactProperty.Email
                                    };
                result.Add(contact);
            }

            return result.ToArray();
        }
    }
}
