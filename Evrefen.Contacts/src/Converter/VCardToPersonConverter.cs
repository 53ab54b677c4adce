/*
 * Maps a parsed vCard into the app's contact models: Convert builds a full Person, and
 * ConvertPreview builds a PersonContactPreview with names, photo, one primary email and one
 * primary phone. Both trim the strings they copy and copy the photo as bytes. Both walk emails and
 * phones through local functions that classify each entry by its exact vCard type flags. Those
 * functions write into captured locals (contactsData, primaryEmail, primaryPhone). When the card
 * has no UID, CreateId derives an Id from the names plus the email and cellular number picked
 * during those walks, so the walks must finish before the Id step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using LumiSoft.Net.Mime.vCard;
using Evrefen.App;

namespace Evrefen.Contacts.Converter
{
    internal sealed class VCardToPersonConverter
    {
        /// <summary>
        /// Returns null for a null card. Otherwise fills a Person field by field, collects
        /// addresses into one array, and collects emails, websites and phones into one Contacts
        /// array in that order.
        /// </summary>
        internal Person Convert(vCard card)
        {
            if (card == null)
            {
                return null;
            }

            // UID is taken as is; it is replaced at the end only when it is null or empty, so a
            // whitespace-only UID is kept.
            var contact = new Person
            {
                Id = card.UID
            };

            if (card.Name != null)
            {
                contact.LastName = card.Name.LastName?.Trim();
                contact.FirstName = card.Name.FirstName?.Trim();
                contact.MiddleName = card.Name.AdditionalNames?.Trim();
                contact.Title = card.Name.HonorificPerfix?.Trim();
            }

            contact.Nickname = card.NickName?.Trim();
            contact.Note = card.NoteText?.Trim();

            contact.Organization = card.Organization?.Trim();
            contact.JobTitle = card.Role?.Trim();

            // Falls back to the vCard Title when Role is missing or blank; that fallback value is
            // copied without trimming.
            if (string.IsNullOrWhiteSpace(contact.JobTitle))
            {
                contact.JobTitle = card.Title;
            }

            // A BirthDate still at DateTime.MinValue is treated as "no birthday", so Birthday
            // keeps its default in that case.
            if (card.BirthDate > DateTime.MinValue)
            {
                contact.Birthday = card.BirthDate;
            }

            if (card.Photo != null)
            {
                using (var memoryStream = new MemoryStream())
                {
                    // Saving in the photo's own RawFormat keeps the original image encoding;
                    // ToArray copies the bytes out before the stream is disposed.
                    card.Photo.Save(memoryStream, card.Photo.RawFormat);

                    contact.Image = new Image
                    {
                        Data = memoryStream.ToArray()
                    };
                }
            }

            var addresses = new List<Address>();

            foreach (DeliveryAddress vCardAddress in card.Addresses)
            {
                Address address = new Address();

                // Matches exact flag combinations, not single bits. Preferred alone or
                // Home|Preferred gives Home, and Work|Preferred gives Work. Any other mix, such as
                // Home|Work, falls to Other.
                switch (vCardAddress.AddressType)
                {
                    case DeliveryAddressType_enum.Preferred:
                    case DeliveryAddressType_enum.Home:
                    case DeliveryAddressType_enum.Home | DeliveryAddressType_enum.Preferred:
                        address.Label = LabelType.Home.ToString();
                        break;
                    case DeliveryAddressType_enum.Work:
                    case DeliveryAddressType_enum.Work | DeliveryAddressType_enum.Preferred:
                        address.Label = LabelType.Work.ToString();
                        break;
                    default:
                        address.Label = LabelType.Other.ToString();
                        break;
                }

                address.Street = vCardAddress.Street?.Trim();
                address.Postalcode = vCardAddress.PostalCode?.Trim();
                address.Country = vCardAddress.Country?.Trim();
                address.City = vCardAddress.Locality?.Trim();
                // The country name from the card is used for the lookup; CountryCode takes its
                // two-letter ISO code, and stays null when no country matches.
                var countryInfo = CountryInfo.GetByCountryName(address.Country);
                address.CountryCode = countryInfo?.ISOa2;

                if (!string.IsNullOrWhiteSpace(vCardAddress.ExtendedAddress))
                {
                    address.AdditionalStreetNames = new[] {vCardAddress.ExtendedAddress?.Trim()};
                }

                // When both parts are present, this assignment replaces the ExtendedAddress array,
                // so AdditionalStreetNames holds only the post office address.
                if (!string.IsNullOrWhiteSpace(vCardAddress.PostOfficeAddress))
                {
                    address.AdditionalStreetNames = new[] {vCardAddress.PostOfficeAddress?.Trim()};
                }

                addresses.Add(address);
            }

            // An empty array, not null, when the card has no addresses.
            contact.Addresses = addresses.ToArray();

            // Set by AddEmail; ends up holding the last Internet or Preferred email, and is later
            // used by CreateId.
            string primaryEmail = null;
            var contactsData = new List<Contact>();

            // Every email becomes a Contact with Property Email. Internet, Preferred or both get
            // the Home label and overwrite primaryEmail, so the last such email wins. Every other
            // combination is labeled Other and leaves primaryEmail unchanged.
            void AddEmail(EmailAddress address)
            {
                var newContact = new Contact
                {
                    Address = address.Email?.Trim(),
                    Property = (int)PropertyType.Email
                };

                switch (address.EmailType)
                {
                    case EmailAddressType_enum.Preferred:
                    case EmailAddressType_enum.Internet:
                    case EmailAddressType_enum.Internet | EmailAddressType_enum.Preferred:
                        newContact.Label = LabelType.Home.ToString();
                        primaryEmail = newContact.Address;
                        break;
                    default:
                        newContact.Label = LabelType.Other.ToString();
                        break;
                }

                contactsData.Add(newContact);
            }

            // Adds one Website Contact with the caller's label; callers skip blank URLs, so only
            // real values reach it.
            void AddWebsite(string url, LabelType label)
            {
                var newContact = new Contact
                {
                    Label = label.ToString(),
                    Property = (int)PropertyType.Website,
                    Address = url?.Trim()
                };
                contactsData.Add(newContact);
            }

            foreach (EmailAddress address in card.EmailAddresses)
            {
                AddEmail(address);
            }

            if (!string.IsNullOrWhiteSpace(card.HomeURL))
            {
                AddWebsite(card.HomeURL, LabelType.Home);
            }

            if (!string.IsNullOrWhiteSpace(card.WorkURL))
            {
                AddWebsite(card.WorkURL, LabelType.Work);
            }

            // Set only by cellular numbers in AddPhone; the last cellular number on the card wins,
            // and it stays null when there is none.
            string primaryPhone = null;

            // Every number becomes a PhoneFax Contact. The label comes from the exact flag set, so
            // a combination not listed goes to Other. For example, Work|Preferred without Voice is
            // labeled Other, while Work|Voice|Preferred is labeled Work. Bare Preferred counts as
            // Home, Car maps to Mobile, and PCS maps to CentralOffice.
            void AddPhone(PhoneNumber phone)
            {
                var newContact = new Contact
                {
                    Address = phone.Number?.Trim(),
                    Property = (int)PropertyType.PhoneFax
                };

                switch (phone.NumberType)
                {
                    case PhoneNumberType_enum.Work:
                    case PhoneNumberType_enum.Work | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Work | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        newContact.Label = LabelType.Work.ToString();
                        break;
                    case PhoneNumberType_enum.Preferred:
                    case PhoneNumberType_enum.Home:
                    case PhoneNumberType_enum.Home | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Home | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        newContact.Label = LabelType.Home.ToString();
                        break;
                    case PhoneNumberType_enum.Cellular:
                    case PhoneNumberType_enum.Cellular | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Cellular | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        // Reads the raw parameter text of the vCard line, which may be absent. A
                        // case-insensitive "iphone" anywhere in it, as in TYPE=CELL,IPHONE,
                        // selects the iPhone label; otherwise the label is Mobile.
                        string type = phone.Item?.ParametersString;
                        if (type != null && type.ToLowerInvariant().Contains(@"iphone"))
                        {
                            newContact.Label = LabelType.iPhone.ToString();
                        }
                        else
                        {
                            newContact.Label = LabelType.Mobile.ToString();
                        }

                        // Runs for both the iPhone and the Mobile label, so any cellular number
                        // feeds the Id.
                        primaryPhone = newContact.Address;
                        break;
                    case PhoneNumberType_enum.Car:
                    case PhoneNumberType_enum.Car | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Car | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        newContact.Label = LabelType.Mobile.ToString();
                        break;
                    case PhoneNumberType_enum.Fax:
                    // A bare Fax is treated as a home fax; only Fax combined with Work gets
                    // WorkFax.
                    case PhoneNumberType_enum.Fax | PhoneNumberType_enum.Home:
                    case PhoneNumberType_enum.Fax | PhoneNumberType_enum.Home | PhoneNumberType_enum.Preferred:
                        newContact.Label = LabelType.HomeFax.ToString();
                        break;
                    case PhoneNumberType_enum.Fax | PhoneNumberType_enum.Work:
                    case PhoneNumberType_enum.Fax | PhoneNumberType_enum.Work | PhoneNumberType_enum.Preferred:
                        newContact.Label = LabelType.WorkFax.ToString();
                        break;
                    case PhoneNumberType_enum.PCS:
                    case PhoneNumberType_enum.PCS | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.PCS | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        newContact.Label = LabelType.CentralOffice.ToString();
                        break;
                    case PhoneNumberType_enum.Pager:
                    case PhoneNumberType_enum.Pager | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Pager | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        newContact.Label = LabelType.Pager.ToString();
                        break;
                    default:
                        newContact.Label = LabelType.Other.ToString();
                        break;
                }

                contactsData.Add(newContact);
            }

            foreach (PhoneNumber phone in card.PhoneNumbers)
            {
                AddPhone(phone);
            }

            contact.Contacts = contactsData.ToArray();

            // Runs after all email and phone walks, because CreateId needs the primaryEmail and
            // primaryPhone they set.
            if (string.IsNullOrEmpty(contact.Id))
            {
                contact.Id = CreateId(contact, primaryEmail, primaryPhone);
            }

            return contact;
        }

        /// <summary>
        /// Returns null for a null card. Otherwise fills only the preview fields: trimmed first and
        /// last names, the photo bytes, PrimaryEmail and PrimaryPhone, and an Id derived the same
        /// way as in Convert. Addresses, websites and other fields are not read.
        /// </summary>
        internal PersonContactPreview ConvertPreview(vCard card)
        {
            if (card == null)
            {
                return null;
            }

            var contact = new PersonContactPreview
            {
                Id = card.UID,
            };

            if (card.Name != null)
            {
                contact.LastName = card.Name.LastName?.Trim();
                contact.FirstName = card.Name.FirstName?.Trim();
            }

            if (card.Photo != null)
            {
                using (var memoryStream = new MemoryStream())
                {
                    card.Photo.Save(memoryStream, card.Photo.RawFormat);

                    contact.Image = new Image
                    {
                        Data = memoryStream.ToArray()
                    };
                }
            }

            string primaryEmail = null;

            // Internet or Preferred emails always overwrite PrimaryEmail, so the last of them
            // wins. Any other email fills PrimaryEmail only while it is still blank. With [Other
            // a, Internet b] or [Internet b, Other a], the result is b either way.
            void AddEmail(EmailAddress address)
            {
                switch (address.EmailType)
                {
                    case EmailAddressType_enum.Preferred:
                    case EmailAddressType_enum.Internet:
                    case EmailAddressType_enum.Internet | EmailAddressType_enum.Preferred:
                        // The chained assignment sets the preview field and the Id input to the
                        // same trimmed value, matching what Convert records as primaryEmail.
                        string email = contact.PrimaryEmail = address.Email?.Trim();
                        primaryEmail = email;
                        break;
                    default:
                        if (string.IsNullOrWhiteSpace(contact.PrimaryEmail))
                        {
                            contact.PrimaryEmail = address.Email?.Trim();
                        }

                        break;
                }
            }

            foreach (EmailAddress address in card.EmailAddresses)
            {
                AddEmail(address);
            }

            string primaryPhone = null;

            // Cellular numbers always overwrite PrimaryPhone, and every other type fills it only
            // while it is blank. So the first non-cellular number serves as a placeholder until a
            // cellular one appears. For [Home 111, Cell 222, Work 333] the result is 222.
            void AddPhone(PhoneNumber phone)
            {
                switch (phone.NumberType)
                {
                    case PhoneNumberType_enum.Work:
                    case PhoneNumberType_enum.Work | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Work | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        if (string.IsNullOrWhiteSpace(contact.PrimaryPhone))
                        {
                            contact.PrimaryPhone = phone.Number?.Trim();
                        }
                        break;
                    case PhoneNumberType_enum.Preferred:
                    case PhoneNumberType_enum.Home:
                    case PhoneNumberType_enum.Home | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Home | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        if (string.IsNullOrWhiteSpace(contact.PrimaryPhone))
                        {
                            contact.PrimaryPhone = phone.Number?.Trim();
                        }
                        break;
                    case PhoneNumberType_enum.Cellular:
                    case PhoneNumberType_enum.Cellular | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Cellular | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        // Same selection as primaryPhone in Convert, so the Id inputs agree
                        // between the two conversions.
                        string number = contact.PrimaryPhone = phone.Number?.Trim();
                        primaryPhone = number;
                        break;
                    case PhoneNumberType_enum.Car:
                    case PhoneNumberType_enum.Car | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Car | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        if (string.IsNullOrWhiteSpace(contact.PrimaryPhone))
                        {
                            contact.PrimaryPhone = phone.Number?.Trim();
                        }
                        break;
                    case PhoneNumberType_enum.Fax:
                    case PhoneNumberType_enum.Fax | PhoneNumberType_enum.Home:
                    case PhoneNumberType_enum.Fax | PhoneNumberType_enum.Home | PhoneNumberType_enum.Preferred:
                        if (string.IsNullOrWhiteSpace(contact.PrimaryPhone))
                        {
                            contact.PrimaryPhone = phone.Number?.Trim();
                        }
                        break;
                    case PhoneNumberType_enum.Fax | PhoneNumberType_enum.Work:
                    case PhoneNumberType_enum.Fax | PhoneNumberType_enum.Work | PhoneNumberType_enum.Preferred:
                        if (string.IsNullOrWhiteSpace(contact.PrimaryPhone))
                        {
                            contact.PrimaryPhone = phone.Number?.Trim();
                        }
                        break;
                    case PhoneNumberType_enum.PCS:
                    case PhoneNumberType_enum.PCS | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.PCS | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        if (string.IsNullOrWhiteSpace(contact.PrimaryPhone))
                        {
                            contact.PrimaryPhone = phone.Number?.Trim();
                        }
                        break;
                    case PhoneNumberType_enum.Pager:
                    case PhoneNumberType_enum.Pager | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Pager | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        if (string.IsNullOrWhiteSpace(contact.PrimaryPhone))
                        {
                            contact.PrimaryPhone = phone.Number?.Trim();
                        }
                        break;
                    default:
                        if (string.IsNullOrWhiteSpace(contact.PrimaryPhone))
                        {
                            contact.PrimaryPhone = phone.Number?.Trim();
                        }
                        break;
                }
            }

            foreach (PhoneNumber phone in card.PhoneNumbers)
            {
                AddPhone(phone);
            }

            // Names, primaryEmail and primaryPhone are picked by the same rules as in Convert, so
            // a card without a UID gets the same Id from both methods.
            if (string.IsNullOrEmpty(contact.Id))
            {
                contact.Id = CreateId(contact, primaryEmail, primaryPhone);
            }

            return contact;
        }

        /// <summary>
        /// Formats "First Last; email; cell" and passes it through ToGuid. The Guid is rendered in
        /// "N" format: 32 hex digits without hyphens. Null parts render as empty text; for example,
        /// a card with only names gives "Ada Lovelace; ; ". Both Person and PersonContactPreview
        /// are passed in as PersonBase.
        /// </summary>
        private static string CreateId(PersonBase person, string internetEmail, string cellphone)
        {
            return $"{person.FirstName} {person.LastName}; {internetEmail}; {cellphone}".ToGuid().ToString("N");
        }
    }
}
