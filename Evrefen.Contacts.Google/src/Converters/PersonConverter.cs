/*
 * Builds one app person from a People API person. Names and the photo placeholder are filled
 * directly, organization fields come from three separate scans, and addresses, phones and e-mails
 * are delegated to AddressConverter, PhoneConverter and EmailConverter through their interface
 * types. In Contacts, all phone entries come before all e-mail entries. Missing lists give null
 * fields or empty arrays; only a null person throws.
 */
using Google.Apis.PeopleService.v1.Data;
using Evrefen.App;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evrefen.Contacts.Google.Converters
{
    /// <summary>
    /// Builds an app person from a People API person, taking the first name, nickname and birthday
    /// entry and the first organization field that is set.
    /// </summary>
    internal sealed class PersonConverter : IConverter<global::Google.Apis.PeopleService.v1.Data.Person, Person>
    {
        /// <summary>
        /// Implemented explicitly, so callers reach it through the IConverter interface, the same
        /// way the private helpers below call the other converters.
        /// </summary>
        Person IConverter<global::Google.Apis.PeopleService.v1.Data.Person, Person>.Convert(global::Google.Apis.PeopleService.v1.Data.Person source)
        {
            if (source is null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // MinValue marks "no birthday"; a missing or unparsable text leaves it and maps to
            // null below.
            DateTime birthday = DateTime.MinValue;
            // A null Birthdays list and an empty one both leave sourceBirthday null.
            Birthday? sourceBirthday = source.Birthdays?.FirstOrDefault();
            
            if (sourceBirthday is not null)
            {
                // Parsing uses the current culture, and only the free-text form of the birthday is
                // read.
                DateTime.TryParse(sourceBirthday.Text, out birthday);
            }

            // Every name field below comes from this single entry, so a person without names gets
            // all of them null.
            Name? sourceName = source.Names?.FirstOrDefault();
            Nickname? sourceNickname = source.Nicknames?.FirstOrDefault();

            // Note is always null and Image is a new empty object; Id is the People API resource
            // name.
            return new Person
            {
                FirstName = sourceName?.GivenName,
                LastName = sourceName?.FamilyName,
                MiddleName = sourceName?.MiddleName,
                Nickname = sourceNickname?.Value,
                FirstPhonetic = sourceName?.PhoneticGivenName,
                LastPhonetic = sourceName?.PhoneticFamilyName,
                MiddlePhonetic = sourceName?.PhoneticMiddleName,
                Birthday = birthday > DateTime.MinValue ? birthday : null,
                DisplayName = sourceName?.DisplayName,
                Department = GetDepartment(source.Organizations),
                JobTitle = GetJobTitle(source.Organizations),
                Id = source.ResourceName,
                Note = null,
                Organization = GetCompanyName(source.Organizations),
                Title = sourceName?.HonorificPrefix,
                Addresses = ConvertAddresses(source.Addresses),
                Contacts = ConvertPhoneNumbers(source.PhoneNumbers)
                    .Concat(ConvertEmails(source.EmailAddresses))
                    .ToArray(),
                Image = new Image()
            };
        }

        private string? GetDepartment(IEnumerable<Organization>? sources)
        {
            if (sources is null)
            {
                return null;
            }

            // Returns the first non-null department, even if it comes from a different
            // organization than the job title or company name.
            foreach(var source in sources.Where(o => o.Department is not null))
            {
                return source.Department;
            }

            return null;
        }

        /// <summary>
        /// Same first-non-null scan as GetDepartment, over Title; an empty-string title counts as
        /// set and is returned.
        /// </summary>
        private string? GetJobTitle(IEnumerable<Organization>? sources)
        {
            if (sources is null)
            {
                return null;
            }

            foreach (var source in sources.Where(o => o.Title is not null))
            {
                return source.Title;
            }

            return null;
        }

        /// <summary>
        /// Reads Organization.Name with the same scan, so company, department and job title may
        /// each come from a different organization.
        /// </summary>
        private string? GetCompanyName(IEnumerable<Organization>? sources)
        {
            if (sources is null)
            {
                return null;
            }

            foreach (var source in sources.Where(o => o.Name is not null))
            {
                return source.Name;
            }

            return null;
        }

        /// <summary>
        /// The null check returns an empty array before AddressConverter is called, so that
        /// converter only receives a non-null list.
        /// </summary>
        private Address[] ConvertAddresses(IEnumerable<global::Google.Apis.PeopleService.v1.Data.Address>? sources)
        {
            if (sources is null)
            {
                return new Address[0];
            }

            return ((IConverter<IEnumerable<global::Google.Apis.PeopleService.v1.Data.Address>, Address[]>)new AddressConverter())
                .Convert(sources);
        }

        private Contact[] ConvertPhoneNumbers(IEnumerable<PhoneNumber>? source)
        {
            if (source is null)
            {
                return new Contact[0];
            }

            return ((IConverter<IEnumerable<PhoneNumber>, Contact[]>)new PhoneConverter())
                .Convert(source);
        }

        /// <summary>
        /// ToArray copies the array EmailConverter returns before it is concatenated with the phone
        /// entries.
        /// </summary>
        private Contact[] ConvertEmails(IEnumerable<EmailAddress>? source)
        {
            if (source is null)
            {
                return new Contact[0];
            }

            return ((IConverter<IEnumerable<EmailAddress>, Contact[]>)new EmailConverter())
                .Convert(source)
                .ToArray();
        }
    }
}
