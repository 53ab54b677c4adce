/*
 * Builds the model for the current CSV row, either a full Person or a shorter
 * PersonContactPreview, chosen by the interface the caller uses. Addresses, phones and e-mails
 * come from the other converters, created anew on each call. Both use the parser's row number as
 * the id, so it is unique within one parse but changes when rows are added or removed above it.
 */
using System;
using System.Globalization;
using System.Linq;
using CsvHelper;
using Evrefen.App;
using Evrefen.Contacts.Csv.Resources;

namespace Evrefen.Contacts.Csv.Converters
{
    internal sealed class PersonConverter : IConverter<CsvReader, Person>, IConverter<CsvReader, PersonContactPreview>
    {
        PersonContactPreview IConverter<CsvReader, PersonContactPreview>.Convert(CsvReader source)
        {
            var person = new PersonContactPreview();
            person.Id = source.Parser.Row.ToString();
            person.FirstName = source.GetField(OlkCsvColumns.Firstname);
            person.LastName = source.GetField(OlkCsvColumns.Lastname);
            // Only an empty Image is set; no picture data is read from the row.
            person.Image = new Image();
            person.PrimaryEmail = GetPrimaryEmail(source);
            person.PrimaryPhone = GetPrimaryPhone(source);
            return person;
        }

        private string GetPrimaryPhone(CsvReader source)
        {
            // Casting to the string interface picks the single preview number instead of the list.
            IConverter<CsvReader, string> entity = new ContactConverter();
            return entity.Convert(source);
        }

        private string GetPrimaryEmail(CsvReader source)
        {
            IConverter<CsvReader, string> entity = new EmailConverter();
            return entity.Convert(source);
        }

        Person IConverter<CsvReader, Person>.Convert(CsvReader source)
        {
            // The birthday is parsed with the current UI culture, so the same cell can succeed,
            // fail or give another date under a different culture; on failure TryParse leaves
            // DateTime.MinValue, which becomes a null Birthday below.
            DateTime.TryParse(
                source.GetField(OlkCsvColumns.Birthday),
                CultureInfo.CurrentUICulture,
                DateTimeStyles.None,
                out var birthDate);

            // An empty first name gives DisplayName a leading space: "" and "Berg" give " Berg".
            // Profession is used only when JobTitle comes back null or empty. In Contacts, phones come
            // first, then e-mail addresses, then the website.
            var person = new Person
            {
                Id = source.Parser.Row.ToString(),
                FirstName = source.GetField(OlkCsvColumns.Firstname),
                MiddleName = source.GetField(OlkCsvColumns.Middlename),
                LastName = source.GetField(OlkCsvColumns.Lastname),
                Organization = source.GetField(OlkCsvColumns.Company),
                Birthday = birthDate == DateTime.MinValue ? (DateTime?)null : birthDate,
                DisplayName = $"{source.GetField(OlkCsvColumns.Firstname)} {source.GetField(OlkCsvColumns.Lastname)}",

                Department = source.GetField(OlkCsvColumns.Department),
                JobTitle = ContactConverter.GetNonEmptyField(source, OlkCsvColumns.JobTitle) ?? source.GetField(OlkCsvColumns.Profession),

                Note = source.GetField(OlkCsvColumns.Notes),
                Addresses = ConvertAddresses(source),
                Contacts = ConvertContacts(source).Concat(ConvertEmails(source)).ToArray(),

                Image = new Image(),
            };

            return person;
        }

        /// <summary>
        /// Each of the three helpers creates a fresh converter; the converters keep no state, so
        /// nothing carries over between rows.
        /// </summary>
        private Contact[] ConvertContacts(CsvReader source)
        {
            IConverter<CsvReader, Contact[]> entity = new ContactConverter();
            return entity.Convert(source);
        }

        private static Address[] ConvertAddresses(CsvReader source)
        {
            IConverter<CsvReader, Address[]> entity = new AddressConverter();
            return entity.Convert(source);
        }

        private static Contact[] ConvertEmails(CsvReader source)
        {
            IConverter<CsvReader, Contact[]> entity = new EmailConverter();
            return entity.Convert(source);
        }
    }
}
