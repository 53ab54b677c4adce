/*
 * Maps a contact's three email slots to Contact entries with Property Email, labeled Home, Work
 * and Other in slot order. Blank slots are skipped, and unlike the phone converter no PersonId is
 * set.
 */
using Microsoft.Office.Interop.Outlook;
using Evrefen.App;
using Evrefen.Contacts.Resources;
using System;
using System.Collections.Generic;

namespace Evrefen.Contacts.Olk.Converter
{
    public sealed class EmailConverter : IConverter<ContactItem, Contact[]>
    {
        Contact[] IConverter<ContactItem, Contact[]>.Convert(ContactItem source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            List<Contact> contacts = new List<Contact>();

            ConvertAddress(source.Email1Address, LabelType.Home, ref contacts);
            ConvertAddress(source.Email2Address, LabelType.Work, ref contacts);
            ConvertAddress(source.Email3Address, LabelType.Other, ref contacts);

            return contacts.ToArray();
        }

        private void ConvertAddress(string email, LabelType label, ref List<Contact> contacts)
        {
            // For example, with only Email2Address set, the result is a single entry labeled Work.
            if (string.IsNullOrWhiteSpace(email))
                return;

            string labelTranslation = LabelTypeTranslations.ResourceManager.GetString(label.ToString());
            if (string.IsNullOrEmpty(labelTranslation))
                labelTranslation = label.ToString();

            var contact = new Contact()
            {
                Address = email,
                Property = ContactProperty.Email,
                Label = labelTranslation
            };

            contacts.Add(contact);
        }
    }
}
