/*
 * Builds the full Person model from an Outlook contact. Name, phonetic, organization and note
 * fields are copied directly, addresses come from AddressConverter, and the Contacts array joins
 * phone entries from ContactConverter with email entries from EmailConverter. Each call creates
 * fresh sub-converters.
 */
using Microsoft.Office.Interop.Outlook;
using Evrefen.App;
using System;
using System.Linq;

namespace Evrefen.Contacts.Olk.Converter
{
    internal sealed class PersonConverter : IConverter<ContactItem, Person>
    {
        Person IConverter<ContactItem, Person>.Convert(ContactItem source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            Person result = new Person();

            result.FirstName = source.FirstName;
            result.LastName = source.LastName;
            result.MiddleName = source.MiddleName;
            result.Nickname = source.NickName;
            result.FirstPhonetic = source.YomiFirstName;
            result.LastPhonetic = source.YomiLastName;
            result.MiddlePhonetic = source.MiddleName;

            result.Birthday = source.Birthday;
            result.DisplayName = source.FullName;
            result.Department = source.Department;
            result.JobTitle = source.JobTitle;
            // EntryID is the same key GetPerson matches on and ContactConverter stores as
            // PersonId.
            result.Id = source.EntryID;
            result.Note = source.Body;
            result.Organization = source.CompanyName;
            result.Title = source.Title;

            result.Addresses = ConvertAddresses(source);

            // Concat keeps order, so phone and home page entries come first, followed by emails.
            result.Contacts = ConvertContacts(source).Concat(ConvertEmails(source)).ToArray();

            // Image is left as an empty object; the picture data is served by the repository's
            // GetContactPhotoAsync.
            result.Image = new Image();

            bool hasPicture = source.HasPicture;

            return result;
        }

        private Contact[] ConvertContacts(ContactItem source)
        {
            return ((IConverter<ContactItem, Contact[]>)new ContactConverter()).Convert(source);
        }

        private static Address[] ConvertAddresses(ContactItem source)
        {
            return ((IConverter<ContactItem, Address[]>)new AddressConverter()).Convert(source);
        }

        private static Contact[] ConvertEmails(ContactItem source)
        {
            return ((IConverter<ContactItem, Contact[]>)new EmailConverter()).Convert(source);
        }
    }
}
