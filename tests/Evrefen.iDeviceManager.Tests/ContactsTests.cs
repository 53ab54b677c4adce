/*
 * Tests the contacts import on real files in a temporary folder: the CSV tests read an
 * Outlook-style export through ContactRepository, and the vCard tests read cards through
 * PersonSerializer and write a person back out for the transfer. xUnit builds a new instance for
 * each test, so the constructor gives each test a fresh folder and Dispose removes it with
 * everything in it. CsvRepository writes the given text to contacts.csv, points a
 * CsvContactFileResolver at it, and wraps that resolver in a ContactRepository. The vCard tests
 * build the serializer by hand with a logger that discards every message.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CsvHelper;
using Evrefen.App;
using Evrefen.Configuration;
using Evrefen.Contacts;
using Evrefen.Contacts.Csv;
using Evrefen.Diagnostics;
using Xunit;

namespace Evrefen.iDeviceManager.Tests
{
    public class ContactsTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form (32 hex digits, no hyphens) keeps the folders of parallel or
        /// repeated runs apart.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "idm-tests-" + Guid.NewGuid().ToString("N"));

        public ContactsTests() => Directory.CreateDirectory(_dir);

        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>
        /// Each call overwrites contacts.csv, and the resolver gets the path before the repository
        /// is built over it.
        /// </summary>
        private IContactReadRepository CsvRepository(string content)
        {
            var file = Path.Combine(_dir, "contacts.csv");
            File.WriteAllText(file, content);
            ICsvContactFileResolver resolver = new CsvContactFileResolver();
            resolver.SetFilePath(file);
            return new ContactRepository(resolver);
        }

        [Fact]
        public async Task CsvImportReadsAnOutlookExport()
        {
            var repository = CsvRepository(
                "First Name,Last Name,Company,Mobile Phone,Business Phone,E-mail Address,Home City\r\n" +
                "Jane,Doe,ACME,+1 555 0100,+1 555 0199,jane@example.org,Springfield\r\n");

            // Single also checks that the header row does not become a person.
            var person = (await repository.GetAsync(CancellationToken.None)).Single();
            var preview = (await repository.GetPreviewAsync(CancellationToken.None)).Single();

            Assert.Equal("Jane", person.FirstName);
            Assert.Equal("Doe", person.LastName);
            Assert.Equal("ACME", person.Organization);
            // Mobile Phone comes before Business Phone, so "+1 555 0100" is the primary phone. It
            // is stored as a PhoneFax contact labelled "Mobile".
            Assert.Contains(person.Contacts, c => c.Address == "+1 555 0100" && c.Property == (int)PropertyType.PhoneFax && c.Label == "Mobile");
            Assert.Contains(person.Contacts, c => c.Address == "jane@example.org" && c.Property == (int)PropertyType.Email);
            Assert.Equal("+1 555 0100", preview.PrimaryPhone);
            Assert.Equal("jane@example.org", preview.PrimaryEmail);
        }

        [Fact]
        public async Task CsvLookupOfAnUnknownIdGivesNoPersonAndNoPhoto()
        {
            var repository = CsvRepository("First Name,Last Name\r\nJane,Doe\r\n");

            // The file holds a single row and no photo column, so both lookups come back null
            // rather than throwing.
            Assert.Null(await repository.GetAsync("99", CancellationToken.None));
            Assert.Null(await repository.GetContactPhotoAsync("2", CancellationToken.None));
        }

        [Fact]
        public async Task CsvPreviewPassesOverEmptyPhoneAndEmailCells()
        {
            var repository = CsvRepository(
                "First Name,Last Name,Mobile Phone,Business Phone,E-mail Address,E-mail 2 Address\r\n" +
                "Jane,Doe,,+1 555 0199,,jane@example.org\r\n");

            // Mobile Phone and E-mail Address are empty, so the preview falls through to Business
            // Phone and to E-mail 2 Address.
            var preview = (await repository.GetPreviewAsync(CancellationToken.None)).Single();

            Assert.Equal("+1 555 0199", preview.PrimaryPhone);
            Assert.Equal("jane@example.org", preview.PrimaryEmail);
        }

        [Fact]
        public async Task CsvImportRefusesAFileWithoutNameColumns()
        {
            // Neither header is a name column, so the read fails with CsvHelper's
            // BadDataException.
            var repository = CsvRepository("Foo,Bar\r\n1,2\r\n");

            await Assert.ThrowsAsync<BadDataException>(() => repository.GetAsync(CancellationToken.None));
        }

        /// <summary>
        /// A no-op ILogging lets PersonSerializer be built without writing a log.
        /// </summary>
        private sealed class NullLogging : ILogging
        {
            public void Information(string message, Exception exception = null) { }
            public void Error(Exception exception) { }
            public void Debug(string message, Exception exception = null) { }
            public void Error(string message, Exception exception = null) { }
            public void Warning(string message, Exception exception = null) { }
            public void Fatal(string message, Exception exception) { }
        }

        [Fact]
        public async Task VCardFileIsReadAndAPersonWrittenForTheTransfer()
        {
            var file = Path.Combine(_dir, "card.vcf");
            File.WriteAllText(file,
                "BEGIN:VCARD\r\nVERSION:3.0\r\nN:Doe;John;;;\r\nFN:John Doe\r\nORG:ACME\r\n" +
                "TEL;TYPE=CELL:+1 555 0100\r\nEMAIL;TYPE=INTERNET:john@example.org\r\n" +
                "ADR;TYPE=WORK:;;1 Main St;Springfield;;12345;USA\r\nBDAY:1980-02-03\r\nEND:VCARD\r\n");
            IPersonSerializer serializer = new PersonSerializer(new SystemConfiguration(), new NullLogging(), new FileEncodingConverter());

            var person = (await serializer.DeserializeToPersonAsync(file)).Single();
            // SerializeAsync returns the path of the written file. N:Doe;John gives last name Doe
            // and first name John, so the expected name is "Doe John.bin".
            var binary = await serializer.SerializeAsync(person);

            Assert.Equal("John", person.FirstName);
            Assert.Equal(new DateTime(1980, 2, 3), person.Birthday);
            // ADR components run PO box; extended; street; city; region; postal code; country.
            // Here the third one gives the street, and TYPE=WORK gives the label "Work".
            Assert.Equal("Work", person.Addresses.Single().Label);
            Assert.Equal("1 Main St", person.Addresses.Single().Street);
            Assert.Contains(person.Contacts, c => c.Address == "+1 555 0100" && c.Label == "Mobile");
            // EMAIL;TYPE=INTERNET carries no home or work type, yet the contact comes out labelled
            // "Home".
            Assert.Contains(person.Contacts, c => c.Address == "john@example.org" && c.Label == "Home");
            Assert.False(string.IsNullOrEmpty(person.Id));
            Assert.Equal("Doe John.bin", Path.GetFileName(binary));
            Assert.True(new FileInfo(binary).Length > 0);
            File.Delete(binary);
        }

        [Fact]
        public async Task VCardCountryNameGivesTheCountryCode()
        {
            var file = Path.Combine(_dir, "card.vcf");
            // The country is given only by name, so "DE" has to come from mapping "Germany" to its
            // code.
            File.WriteAllText(file, "BEGIN:VCARD\r\nVERSION:3.0\r\nN:Doe;John;;;\r\nADR;TYPE=HOME:;;1 Main St;Berlin;;10115;Germany\r\nEND:VCARD\r\n");
            IPersonSerializer serializer = new PersonSerializer(new SystemConfiguration(), new NullLogging(), new FileEncodingConverter());

            var address = (await serializer.DeserializeToPersonAsync(file)).Single().Addresses.Single();

            Assert.Equal("Germany", address.Country);
            Assert.Equal("DE", address.CountryCode);
        }

        [Fact]
        public async Task SerializerRefusesAFileThatIsNoVCard()
        {
            var file = Path.Combine(_dir, "card.txt");
            // The content is the same minimal card form the other tests use; what differs is the
            // .txt extension.
            File.WriteAllText(file, "BEGIN:VCARD\r\nEND:VCARD\r\n");
            IPersonSerializer serializer = new PersonSerializer(new SystemConfiguration(), new NullLogging(), new FileEncodingConverter());

            await Assert.ThrowsAsync<InvalidDataException>(() => serializer.DeserializeToPersonAsync(file));
        }
    }
}
