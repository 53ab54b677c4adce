/*
 * Collects a contact's phone numbers, fax numbers and home page addresses into Contact entries
 * tagged as PhoneNumber. Each entry carries the contact's EntryID as PersonId. Fields are read in
 * a fixed order (mobile, home, business, company, pager), and each value that is not blank becomes
 * one entry labeled through LabelTypeTranslations or the enum name. Several fields share a label,
 * so the output can hold two Home, two Work or two HomePage entries.
 */
using Microsoft.Office.Interop.Outlook;
using Evrefen.App;
using Evrefen.Contacts.Resources;
using System;
using System.Collections.Generic;

namespace Evrefen.Contacts.Olk.Converter
{
    internal sealed class ContactConverter : IConverter<ContactItem, Contact[]>
    {
        Contact[] IConverter<ContactItem, Contact[]>.Convert(ContactItem source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            List<Contact> contacts = new List<Contact>();

            ConvertPhone(source.EntryID, LabelType.Mobile, source.MobileTelephoneNumber, ref contacts);

            ConvertPhone(source.EntryID, LabelType.Home, source.HomeTelephoneNumber, ref contacts);
            ConvertPhone(source.EntryID, LabelType.Home, source.Home2TelephoneNumber, ref contacts);
            ConvertPhone(source.EntryID, LabelType.HomeFax, source.HomeFaxNumber, ref contacts);
            // The personal home page URL is also stored with Property PhoneNumber; only its
            // HomePage label sets it apart from the numbers.
            ConvertPhone(source.EntryID, LabelType.HomePage, source.PersonalHomePage, ref contacts);

            ConvertPhone(source.EntryID, LabelType.Work, source.BusinessTelephoneNumber, ref contacts);
            ConvertPhone(source.EntryID, LabelType.Work, source.Business2TelephoneNumber, ref contacts);
            ConvertPhone(source.EntryID, LabelType.WorkFax, source.BusinessFaxNumber, ref contacts);
            // The business home page shares the HomePage label with the personal one, so the two
            // can only be told apart by their order.
            ConvertPhone(source.EntryID, LabelType.HomePage, source.BusinessHomePage, ref contacts);

            ConvertPhone(source.EntryID, LabelType.Company, source.CompanyMainTelephoneNumber, ref contacts);

            ConvertPhone(source.EntryID, LabelType.Pager, source.PagerNumber, ref contacts);
            return contacts.ToArray();
        }

        /// <summary>
        /// Null, empty and whitespace numbers are skipped, as in the address and email converters.
        /// </summary>
        private static void ConvertPhone(string personId, LabelType label, string phoneNumber, ref List<Contact> contacts)
        {
            if (!string.IsNullOrWhiteSpace(phoneNumber))
            {
                // The lookup is keyed by the enum name, and an empty or missing translation falls
                // back to that name.
                string labelTranslation = LabelTypeTranslations.ResourceManager.GetString(label.ToString());
                if (string.IsNullOrEmpty(labelTranslation))
                    labelTranslation = label.ToString();

                var contact = new Contact()
                {
                    Address = phoneNumber,
                    Label = labelTranslation,
                    PersonId = personId,
                    Property = ContactProperty.PhoneNumber
                };

                contacts.Add(contact);
            }
        }
    }
}
