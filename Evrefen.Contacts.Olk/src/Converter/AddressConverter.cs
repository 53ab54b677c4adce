/*
 * Turns a contact's four Outlook address blocks into Address records in a fixed order: home,
 * business, mailing, other. Each block is kept only if it has a city or a street. Its label comes
 * from the localized LabelTypeTranslations resource, falling back to the enum name. Mailing and
 * other both get the Other label, so the result can hold two Other addresses.
 */
using Microsoft.Office.Interop.Outlook;
using Evrefen.App;
using Evrefen.Contacts.Resources;
using System;
using System.Collections.Generic;

namespace Evrefen.Contacts.Olk.Converter
{
    internal sealed class AddressConverter : IConverter<ContactItem, Address[]>
    {
        Address[] IConverter<ContactItem, Address[]>.Convert(ContactItem source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            List<Address> addresses = new List<Address>();

            ConvertAddress(source.HomeAddressPostalCode, source.HomeAddressCity, source.HomeAddressStreet, source.HomeAddressCountry, source.HomeAddressPostOfficeBox, LabelType.Home, ref addresses);
            ConvertAddress(source.BusinessAddressPostalCode, source.BusinessAddressCity, source.BusinessAddressStreet, source.BusinessAddressCountry, source.BusinessAddressPostOfficeBox, LabelType.Work, ref addresses);
            ConvertAddress(source.MailingAddressPostalCode, source.MailingAddressCity, source.MailingAddressStreet, source.MailingAddressCountry, source.MailingAddressPostOfficeBox, LabelType.Other, ref addresses);
            ConvertAddress(source.OtherAddressPostalCode, source.OtherAddressCity, source.OtherAddressStreet, source.OtherAddressCountry, source.OtherAddressPostOfficeBox, LabelType.Other, ref addresses);

            return addresses.ToArray();
        }

        /// <summary>
        /// A block holding only a postal code or country is dropped; for example city "", street "
        /// " and postal code "1234" add nothing.
        /// </summary>
        private void ConvertAddress(string postalcode, string city, string street, string country, string postOfficeBox, LabelType label, ref List<Address> addresses)
        {
            if ((string.IsNullOrWhiteSpace(city) && string.IsNullOrWhiteSpace(street)))
                return;

            // The resource key is the enum name; when no translation exists the lookup gives null
            // or empty and the raw name is used.
            string labelTranslation = LabelTypeTranslations.ResourceManager.GetString(label.ToString());
            if (string.IsNullOrEmpty(labelTranslation))
                labelTranslation = label.ToString();

            var address = new Address()
            {
                City = city,
                Country = country,
                Postalcode = postalcode,
                Street = street,
                Label = labelTranslation
            };

            // A non-blank post office box becomes a single-entry AdditionalStreetNames array;
            // otherwise that property keeps its default.
            if (!string.IsNullOrWhiteSpace(postOfficeBox))
                address.AdditionalStreetNames = new string[] { postOfficeBox };

            addresses.Add(address);
        }
    }
}
