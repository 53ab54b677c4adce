/*
 * Flattens a Graph contact's phone numbers into an array of phone-number Contact entries tied to
 * the contact's Id, in this order: the mobile number, then every business number, then every home
 * number. Each entry's label is looked up in LabelTypeTranslations by the LabelType name, and the
 * plain name is used when the resource is missing or empty. A null source throws
 * ArgumentNullException, and a contact with no numbers yields an empty array.
 */
using Evrefen.App;
using Evrefen.Contacts.Resources;
using Microsoft.Graph;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evrefen.Contacts.Ms365.Converter
{
    internal sealed class ContactConverter : IConverter<Microsoft.Graph.Contact, Contact[]>
    {
        /// <inheritdoc />
        Contact[] IConverter<Microsoft.Graph.Contact, Contact[]>.Convert(Microsoft.Graph.Contact source)
        {
            if (source is null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            
            List<Contact> result = new List<Contact>();
            
            // The mobile number is added only when it has non-whitespace text, and it gets the
            // BackupMobile label. Business and home numbers get no such check, so empty strings
            // pass through.
            if (!string.IsNullOrWhiteSpace(source.MobilePhone))
            {
                var label = LabelTypeTranslations.ResourceManager.GetString(LabelType.BackupMobile.ToString());
                if (string.IsNullOrEmpty(label))
                {
                    label = LabelType.BackupMobile.ToString();
                }
                
                var c = new Contact
                            {
                                Address   = source.MobilePhone,
                                Label     = label,
                                PersonId  = source.Id,
                                Property = ContactProperty.PhoneNumber
                            };
                result.Add(c);
            }
            
            ConvertPhones(source.Id, LabelType.Work, source.BusinessPhones, ref result);
            ConvertPhones(source.Id, LabelType.Home, source.HomePhones, ref result);            
            
            return result.ToArray();
        }
        
        private static void ConvertPhones(string personId, LabelType type, IEnumerable<string> phoneNumbers, ref List<Contact> contacts)
        {
            // A null list adds nothing. Example: BusinessPhones ["1", "2"] with no translation for
            // Work adds two entries labeled "Work".
            if (phoneNumbers != null)
            {
                foreach (var phoneNumber in phoneNumbers)
                {
                    var label = LabelTypeTranslations.ResourceManager.GetString(type.ToString());
                
                    if (string.IsNullOrEmpty(label))
                    {
                        label = type.ToString();
                    }
                
                    var c = new Contact
                                {
                                    Address   = phoneNumber,
                                    Label     = label,
                                    PersonId  = personId,
                                    Property = ContactProperty.PhoneNumber
                                };

                    contacts.Add(c);
                }
            }
        }
    }
}
