/*
 * Turns one parsed LumiSoft vCard into a Person: name parts, nickname, note, organization and role
 * are trimmed and copied, the birthday is kept only when set, and the photo is copied as raw
 * bytes. Addresses become Address records, and emails, websites and phone numbers are gathered
 * into one flat Contact list. Each contact carries a PropertyType byte for its kind and a
 * LabelType name as its label. The vCard type flags are matched against exact combinations, so any
 * combination not listed falls to the Other label. The converter holds no state, so one instance
 * can convert any number of cards.
 */
using LumiSoft.Net.Mime.vCard;
using Evrefen.App;
using Evrefen.Shared.Data;
using System;
using System.Collections.Generic;

namespace Evrefen.Contact.Converter
{
    /// <summary>
    /// Has no fields, so calls to Convert do not affect one another.
    /// </summary>
    internal class VCardToPersonConverter
    {
        /// <summary>
        /// Returns null only for a null card; otherwise a new Person whose Addresses and Contacts
        /// are arrays built from the card's lists, empty when the card lists none.
        /// </summary>
        internal Shared.Data.Person Convert(vCard card)
        {
            if (card == null)
            {
                return null;
            }

            var person = new Shared.Data.Person();

            if (card.Name != null)
            {
                // Absent name parts stay null, because the null-conditional skips Trim for them.
                person.LastName = card.Name.LastName?.Trim();
                person.FirstName = card.Name.FirstName?.Trim();
                person.MiddleName = card.Name.AdditionalNames?.Trim();

                person.Title = card.Name.HonorificPerfix?.Trim();
                person.Suffix = card.Name.HonorificSuffix?.Trim();
            }

            person.Nickname = card.NickName?.Trim();
            person.Note = card.NoteText?.Trim();
            person.Organization = card.Organization?.Trim();
            person.JobTitle = card.Role?.Trim();

            // The card's Title fills JobTitle only when Role gave null, empty or whitespace, and
            // it is assigned as it stands.
            if (String.IsNullOrWhiteSpace(person.JobTitle))
            {
                person.JobTitle = card.Title;
            }

            // A BirthDate equal to DateTime.MinValue counts as no birthday, so Birthday keeps its
            // default.
            if (card.BirthDate > DateTime.MinValue)
            {
                person.Birthday = card.BirthDate;
            }

            if (card.Photo != null)
            {
                using (var memoryStream = new System.IO.MemoryStream())
                {
                    // Saving in the photo's own RawFormat keeps its image format; the bytes are
                    // copied out with ToArray before the stream is disposed.
                    card.Photo.Save(memoryStream, card.Photo.RawFormat);

                    person.Image = new Image()
                    {
                        Data = memoryStream.ToArray()
                    };
                }
            }

            var addresses = new List<Shared.Data.Address>();

            foreach (var cardAddress in card.Addresses)
            {
                var address = new Shared.Data.Address();

                // Flags must match a listed combination exactly: Preferred alone or Home|Preferred
                // gives Home and Work|Preferred gives Work, while a mix such as Home|Work falls to
                // Other.
                switch (cardAddress.AddressType)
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

                address.Street = cardAddress.Street?.Trim();
                address.Postalcode = cardAddress.PostalCode?.Trim();
                // The country name is looked up untrimmed; CountryCode takes its two-letter ISO
                // code, and stays null when no country matches.
                address.CountryCode = CountryInfo.GetByCountryName(cardAddress.Country)?.ISOa2;
                // Country is stored trimmed, while the lookup above uses the raw value.
                address.Country = cardAddress.Country?.Trim();
                address.City = cardAddress.Locality?.Trim();

                // AdditionalStreetNames holds at most one entry; when both the extended and the
                // post-office parts are present, the post-office part assigned below replaces the
                // extended one.
                if (!String.IsNullOrWhiteSpace(cardAddress.ExtendedAddress))
                {
                    address.AdditionalStreetNames = new[] { cardAddress.ExtendedAddress?.Trim() };
                }

                if (!String.IsNullOrWhiteSpace(cardAddress.PostOfficeAddress))
                {
                    address.AdditionalStreetNames = new[] { cardAddress.PostOfficeAddress?.Trim() };
                }

                addresses.Add(address);
            }

            person.Addresses = addresses.ToArray();

            // Contacts are added in this order: emails, home website, work website, then phone
            // numbers.
            var contacts = new List<Shared.Data.Contact>();

            foreach (var emailAddress in card.EmailAddresses)
            {
                var contact = new Shared.Data.Contact()
                {
                    Address = emailAddress.Email?.Trim(),
                    Property = (byte) PropertyType.Email
                };

                // Only Preferred, Internet or Internet|Preferred map to Home; any other flag
                // value, for example one with an extra type bit, maps to Other.
                switch (emailAddress.EmailType)
                {
                    case EmailAddressType_enum.Preferred:
                    case EmailAddressType_enum.Internet:
                    case EmailAddressType_enum.Internet | EmailAddressType_enum.Preferred:
                        contact.Label = LabelType.Home.ToString();
                        break;
                    default:
                        contact.Label = LabelType.Other.ToString();
                        break;
                }

                contacts.Add(contact);
            }

            // A website entry is added only for a non-blank URL; the home URL is labelled Home and
            // the work URL Work, both with the Website property code.
            if (!String.IsNullOrWhiteSpace(card.HomeURL))
            {
                var website = new Shared.Data.Contact();

                website.Label = LabelType.Home.ToString();
                website.Property = (byte) PropertyType.Website;
                website.Address = card.HomeURL?.Trim();

                contacts.Add(website);
            }

            if (!String.IsNullOrWhiteSpace(card.WorkURL))
            {
                var website = new Shared.Data.Contact();

                website.Label = LabelType.Work.ToString();
                website.Property = (byte) PropertyType.Website;
                website.Address = card.WorkURL?.Trim();

                contacts.Add(website);
            }

            foreach (var phoneNumber in card.PhoneNumbers)
            {
                var contact = new Shared.Data.Contact()
                {
                    Address = phoneNumber.Number?.Trim(),
                    Property = (byte) PropertyType.PhoneFax
                };

                // Combinations are matched exactly, so missing flags change the result. For
                // example, Work|Voice|Preferred gives Work, but Work|Preferred (no Voice) falls to
                // Other. Preferred alone gives Home.
                switch (phoneNumber.NumberType)
                {
                    case PhoneNumberType_enum.Work:
                    case PhoneNumberType_enum.Work | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Work | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        contact.Label = LabelType.Work.ToString();
                        break;
                    case PhoneNumberType_enum.Preferred:
                    case PhoneNumberType_enum.Home:
                    case PhoneNumberType_enum.Home | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Home | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        contact.Label = LabelType.Home.ToString();
                        break;
                    case PhoneNumberType_enum.Cellular:
                    case PhoneNumberType_enum.Cellular | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Cellular | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        // Cellular numbers become iPhone when the item's raw parameter text
                        // contains "iphone" in any letter case; with no item or no parameter text
                        // they become Mobile.
                        if (phoneNumber.Item?.ParametersString != null && phoneNumber.Item.ParametersString.ToLowerInvariant().Contains("iphone"))
                        {
                            contact.Label = LabelType.iPhone.ToString();
                        }
                        else
                        {
                            contact.Label = LabelType.Mobile.ToString();
                        }
                        break;
                    case PhoneNumberType_enum.Car:
                    case PhoneNumberType_enum.Car | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Car | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        // Car numbers share the Mobile label.
                        contact.Label = LabelType.Mobile.ToString();
                        break;
                    case PhoneNumberType_enum.Fax:
                    // A fax number without a Work flag is labelled HomeFax; one with Work, below,
                    // is labelled WorkFax.
                    case PhoneNumberType_enum.Fax | PhoneNumberType_enum.Home:
                    case PhoneNumberType_enum.Fax | PhoneNumberType_enum.Home | PhoneNumberType_enum.Preferred:
                        contact.Label = LabelType.HomeFax.ToString();
                        break;
                    case PhoneNumberType_enum.Fax | PhoneNumberType_enum.Work:
                    case PhoneNumberType_enum.Fax | PhoneNumberType_enum.Work | PhoneNumberType_enum.Preferred:
                        contact.Label = LabelType.WorkFax.ToString();
                        break;
                    case PhoneNumberType_enum.PCS:
                    case PhoneNumberType_enum.PCS | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.PCS | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        // PCS numbers map to the CentralOffice label.
                        contact.Label = LabelType.CentralOffice.ToString();
                        break;
                    case PhoneNumberType_enum.Pager:
                    case PhoneNumberType_enum.Pager | PhoneNumberType_enum.Voice:
                    case PhoneNumberType_enum.Pager | PhoneNumberType_enum.Voice | PhoneNumberType_enum.Preferred:
                        contact.Label = LabelType.Pager.ToString();
                        break;
                    default:
                        contact.Label = LabelType.Other.ToString();
                        break;
                }

                contacts.Add(contact);
            }

            person.Contacts = contacts.ToArray();

            return person;
        }
    }
}
