/*
 * Reads contacts from a CSV export whose path comes from the resolver, and parses the whole file
 * again on every call. Each parse takes the first row as the header and checks that it has a name
 * or company column. It then hands every later row to a PersonConverter, which yields either full
 * Person records or lighter previews. Ids are row numbers assigned during parsing, so a lookup by
 * id scans the freshly parsed list. All work runs synchronously and is returned as already
 * completed tasks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CsvHelper;
using CsvHelper.Configuration;
using Evrefen.App;
using Evrefen.Contacts.Csv.Converters;
using Evrefen.Contacts.Csv.Resources;

namespace Evrefen.Contacts.Csv
{
    public sealed class ContactRepository : IContactReadRepository
    {
        /// <summary>
        /// The path is fetched again for each parse, so a path changed on the resolver takes effect
        /// on the next call.
        /// </summary>
        private readonly ICsvContactFileResolver _resolver;
        /// <summary>
        /// Two separate PersonConverter instances, each used through one of its two interfaces: one
        /// builds full records, the other builds previews.
        /// </summary>
        private readonly IConverter<CsvReader, Person> _personConverter;
        private readonly IConverter<CsvReader, PersonContactPreview> _personContactPreviewConverter;

        public ContactRepository(ICsvContactFileResolver resolver)
        {
            _resolver = resolver;
            _personConverter = new PersonConverter();
            _personContactPreviewConverter = new PersonConverter();
        }

        Task<IReadOnlyCollection<Person>> IContactReadRepository.GetAsync(CancellationToken token)
        {
            var persons = ParsePerson();
            return Task.FromResult((IReadOnlyCollection<Person>)persons.ToArray());
        }

        Task<IReadOnlyCollection<PersonContactPreview>> IContactReadRepository.GetPreviewAsync(CancellationToken token)
        {
            var persons = ParsePersonContactPreview();
            return Task.FromResult((IReadOnlyCollection<PersonContactPreview>)persons.ToArray());
        }

        /// <summary>
        /// Parses the entire file and returns the first person whose row-number id equals id, or a
        /// null result when none does; row numbers differ within one parse, so at most one can
        /// match.
        /// </summary>
        Task<Person> IContactReadRepository.GetAsync(string id, CancellationToken token)
        {
            var persons = ParsePerson();
            foreach (var person in persons)
            {
                if (person.Id == id)
                    return Task.FromResult(person);
            }

            return Task.FromResult<Person>(null);
        }

        /// <summary>
        /// No photo is read from the CSV; the task's result is always null.
        /// </summary>
        Task<Stream> IContactReadRepository.GetContactPhotoAsync(string id, CancellationToken token) => Task.FromResult<Stream>(null);

        private List<Person> ParsePerson()
        {
            var csvFilePath = _resolver.GetFilePath();
            if (csvFilePath == null)
                throw new ArgumentNullException(nameof(csvFilePath));

            // Existence is checked again here, not only when the path was set on the resolver,
            // because the file may have been removed in between.
            if (!File.Exists(csvFilePath))
                throw new FileNotFoundException($"Could not find file '{csvFilePath}'.");

            using (var stream = new StreamReader(csvFilePath))
            {
                // The no-op MissingFieldFound lets GetField on a column absent from this header
                // return null instead of throwing, and the converters' empty checks rely on that;
                // TrimOptions.InsideQuotes trims spaces inside quoted cells.
                var csvConfig = new CsvConfiguration(CultureInfo.InvariantCulture)
                {
                    MissingFieldFound = (args) => { },
                    TrimOptions = TrimOptions.InsideQuotes
                };

                using (var csv = new CsvReader(stream, csvConfig))
                {
                    var persons = new List<Person>();
                    // The first Read loads row one and ReadHeader turns it into the header, which
                    // must happen before any GetField by column name.
                    csv.Read();
                    csv.ReadHeader();
                    CheckForSupportedHeaders(csv);

                    // Each further Read advances to one data row; the converter reads the current
                    // row from the reader, so it must run inside this loop.
                    while (csv.Read())
                    {
                        var person = _personConverter.Convert(csv);
                        if (person != null)
                            persons.Add(person);
                    }

                    return persons;
                }
            }
        }

        /// <summary>
        /// Repeats ParsePerson step for step, differing only in the converter and the element type.
        /// </summary>
        private List<PersonContactPreview> ParsePersonContactPreview()
        {
            var csvFilePath = _resolver.GetFilePath();
            if (csvFilePath == null)
                throw new ArgumentNullException(nameof(csvFilePath));

            if (!File.Exists(csvFilePath))
                throw new FileNotFoundException($"Could not find file '{csvFilePath}'.");

            using (var stream = new StreamReader(csvFilePath))
            {
                var csvConfig = new CsvConfiguration(CultureInfo.InvariantCulture)
                {
                    MissingFieldFound = (args) => { },
                    TrimOptions = TrimOptions.InsideQuotes
                };

                using (var csv = new CsvReader(stream, csvConfig))
                {
                    var persons = new List<PersonContactPreview>();
                    csv.Read();
                    csv.ReadHeader();
                    CheckForSupportedHeaders(csv);

                    while (csv.Read())
                    {
                        var person = _personContactPreviewConverter.Convert(csv);
                        if (person != null)
                            persons.Add(person);
                    }

                    return persons;
                }
            }
        }

        /// <summary>
        /// Checks whether the file contains supported header columns
        /// </summary>
        private void CheckForSupportedHeaders(CsvReader csv)
        {
            // Fails when the header row is absent or has no cells.
            if (csv.HeaderRecord == null || csv.HeaderRecord.Length == 0)
                throw new BadDataException(csv.Context, $"The file doesn't contains any headers. Expected are headers like " +
                    $"{OlkCsvColumns.Firstname}, " +
                    $"{OlkCsvColumns.Lastname}, " +
                    $"{OlkCsvColumns.Company}, " +
                    $"{OlkCsvColumns.MobilePhone}, " +
                    $"{OlkCsvColumns.PrivatePhone}, " +
                    $"{OlkCsvColumns.BusinessPhone} and others. Supported are German and English Outlook Standard export formats.");

            // Passes when at least one of first name, last name or company is present: a header
            // with only an e-mail column fails, and one with only a company column passes.
            if (!csv.HeaderRecord.Contains(OlkCsvColumns.Firstname) &&
                !csv.HeaderRecord.Contains(OlkCsvColumns.Lastname) &&
                !csv.HeaderRecord.Contains(OlkCsvColumns.Company))
                throw new BadDataException(csv.Context, $"The file doesn't contains expected headers like " +
                    $"{OlkCsvColumns.Firstname}, " +
                    $"{OlkCsvColumns.Lastname} and " +
                    $"{OlkCsvColumns.Company}. Supported are German and English Outlook Standard export formats.");


        }

    }
}
