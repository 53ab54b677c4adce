/*
 * Builds an app Person from a Graph contact, copying the name, job, organization and note fields.
 * Addresses and contact entries are filled through the address, phone and email converters.
 * Phonetic names are set to the same values as the plain names, and the image is an empty
 * instance. A null source throws ArgumentNullException.
 */
using System.Collections.Generic;
using System.Linq;
using Evrefen.App;
using Evrefen.Contacts.Resources;
using Microsoft.Graph;
using System;

namespace Evrefen.Contacts.Ms365.Converter
{
    internal sealed class PersonConverter : IConverter<Microsoft.Graph.Contact, Person>
    {
        /// <inheritdoc />
        Person IConverter<Microsoft.Graph.Contact, Person>.Convert(Microsoft.Graph.Contact source)
        {
            if (source is null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            
            // When ToDateTime yields a value, only its date part is kept, so a birthday at 10:30
            // on a given day becomes midnight of that day.
            DateTime? birthday = source.Birthday.ToDateTime();
            if (birthday != null)
            {
                birthday = ((DateTime) birthday).Date;
            }
            
            var person = new Person
                             {
                                 FirstName   = source.GivenName,
                                 LastName    = source.Surname,
                                 MiddleName  = source.MiddleName,
                                 Nickname    = source.NickName,
                                 FirstPhonetic = source.GivenName,
                                 LastPhonetic = source.Surname,
                                 MiddlePhonetic = source.MiddleName,
                                 Birthday    = birthday,
                                 DisplayName = source.DisplayName,
                                 Department  = source.Department,
                                 JobTitle    = source.JobTitle,
                                 Id          = source.Id,
                                 Note        = source.PersonalNotes,
                                 Organization = source.CompanyName,
                                 Title = source.Title,
                                 Addresses = ConvertAddresses(source)
                             };

            // Phone entries come first in the Contacts array, followed by the entries from
            // EmailConverter.
            person.Contacts = ConvertContacts(source).Concat(ConvertEmails(source)).ToArray();
            person.Image = new Image();

            return person;
        }

        /// <summary>
        /// Creates a fresh ContactConverter for each person, and that converter has no fields, so
        /// nothing carries over between contacts.
        /// </summary>
        private Contact[] ConvertContacts(Microsoft.Graph.Contact source)
        {
            IConverter<Microsoft.Graph.Contact, Contact[]> converter = new ContactConverter();
            return converter.Convert(source);
        }

        /// <summary>
        /// Collects the business, home and other addresses in that order, skipping any that are
        /// null, so the result has zero to three entries.
        /// </summary>
        private static Address[] ConvertAddresses(Microsoft.Graph.Contact source)
        {
            List<Address> result = new List<Address>();
            IConverter<PhysicalAddress, Address> converter = new AddressConverter();
            
            if (source.BusinessAddress != null)
            {
                // The label is set after conversion, overriding the Home label that
                // AddressConverter assigns, so a business address ends up labeled Work or its
                // translation.
                var label = LabelTypeTranslations.ResourceManager.GetString(LabelType.Work.ToString());
                if (string.IsNullOrEmpty(label))
                {
                    label = LabelType.Work.ToString();
                }
                
                var address = converter.Convert(source.BusinessAddress);
                address.Label = label;
                
                result.Add(address);
            }
            
            if (source.HomeAddress != null)
            {
                var label = LabelTypeTranslations.ResourceManager.GetString(LabelType.Home.ToString());
                if (string.IsNullOrEmpty(label))
                {
                    label = LabelType.Home.ToString();
                }
                
                var address = converter.Convert(source.HomeAddress);
                address.Label = label;
                
                result.Add(address);
            }
            
            if (source.OtherAddress != null)
            {
                // Other addresses take the OtherAddress label, falling back to its enum name in
                // the same way as the other two.
                var label = LabelTypeTranslations.ResourceManager.GetString(LabelType.OtherAddress.ToString());
                if (string.IsNullOrEmpty(label))
                {
                    label = LabelType.OtherAddress.ToString();
                }
                
                var address = converter.Convert(source.OtherAddress);
                address.Label = label;
                
                result.Add(address);
            }
            
            return result.ToArray();
        }
        
        private static Contact[] ConvertEmails(Microsoft.Graph.Contact source)
        {
            IConverter<Microsoft.Graph.Contact, Contact[]> converter = new EmailConverter();
            return converter.Convert(source);
        }
    }
}
