/*
 * Turns vCard files into Person or PersonContactPreview lists, and writes a Person as a
 * BinaryFormatter file. Both read paths share ReadCardsAsync, which checks the file, passes it
 * through the encoding converter and parses every card from the result. Each card then goes
 * through one VCardToPersonConverter, and null results are dropped. Writing goes through
 * WriteAsync, which serializes first and then replaces any file at the target path. The
 * one-argument SerializeAsync picks that path in the configured temp folder from the contact's
 * names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using LumiSoft.Net.Mime.vCard;
using Evrefen.App;
using Evrefen.Configuration;
using Evrefen.Contacts.Converter;
using Evrefen.Diagnostics;

namespace Evrefen.Contacts
{
    /// <summary>
    /// Reads contacts from vCard files and writes a contact as a binary file for the transfer to the
    /// device (ported from Evrefen.Contact.PersonSerializer onto this assembly's Person).
    /// </summary>
    public class PersonSerializer : IPersonSerializer
    {
        private readonly SystemConfiguration _systemConfiguration;
        private readonly ILogging _logging;
        private readonly IFileConverter _fileEncodingConverter;
        private readonly VCardToPersonConverter _converter;

        public PersonSerializer(SystemConfiguration systemConfiguration, ILogging logging, IFileConverter fileEncodingConverter)
        {
            _systemConfiguration = systemConfiguration;
            _logging = logging;
            _fileEncodingConverter = fileEncodingConverter;

            // The vCard converter is created here rather than injected, so each serializer uses
            // its own instance for both full and preview conversion.
            _converter = new VCardToPersonConverter();
        }

        async Task<IReadOnlyCollection<Person>> IPersonSerializer.DeserializeToPersonAsync(string vCardFilePath)
        {
            var cards = await ReadCardsAsync(vCardFilePath);
            // Cards the converter maps to null are skipped, so the list can hold fewer persons
            // than the file has cards, or none at all.
            return cards.Select(card => _converter.Convert(card)).Where(person => person != null).ToList();
        }

        async Task<IReadOnlyCollection<PersonContactPreview>> IPersonSerializer.DeserializeToPersonPreviewAsync(string vCardFilePath)
        {
            var cards = await ReadCardsAsync(vCardFilePath);
            return cards.Select(card => _converter.ConvertPreview(card)).Where(person => person != null).ToList();
        }

        async Task<string> IPersonSerializer.SerializeAsync(Person item)
        {
            if (item == null)
            {
                return null;
            }

            // The name comes from the contact's names, so two contacts with the same names map to
            // the same path and the later write replaces the earlier file. If the write fails, the
            // caller gets null instead of the path.
            var filePath = Path.Combine(_systemConfiguration.TempFolder.Path, CreateFileName(item));

            return await WriteAsync(item, filePath) ? filePath : null;
        }

        Task<bool> IPersonSerializer.SerializeAsync(Person item, string targetFilePath)
        {
            // This overload does not check for a null item; WriteAsync returns false for it.
            return WriteAsync(item, targetFilePath);
        }

        private async Task<List<vCard>> ReadCardsAsync(string vCardFilePath)
        {
            var fileInfo = new FileInfo(vCardFilePath);

            if (!fileInfo.Exists)
            {
                throw new FileNotFoundException($"The file '{vCardFilePath}' were not found.", vCardFilePath);
            }

            // A missing file is reported before the extension is checked, and the check ignores
            // case, so "CARD.VCF" passes.
            if (!String.Equals(fileInfo.Extension, ".vcf", StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException($"The file '{vCardFilePath}' has not a valid vCard extension.");
            }

            // The converter writes a UTF-8 copy of the file into a new temp file and returns its path.
            var fileContent = await _fileEncodingConverter.ConvertAsync(vCardFilePath, null);

            try
            {
                // A parse failure is logged and rethrown unchanged, so callers of both deserialize
                // methods see the original exception.
                return vCard.ParseMultiple(fileContent);
            }
            catch (Exception exception)
            {
                _logging.Error(exception);

                throw;
            }
        }

        private async Task<bool> WriteAsync(Person person, string filePath)
        {
            // Serialization runs outside the try below. A BinaryFormatter exception, such as one
            // for a type in the person's graph not marked [Serializable], reaches the caller
            // instead of being logged and turned into false.
            var binary = SerializePerson(person);

            if (binary == null)
            {
                return false;
            }

            // Errors from the delete, the create or the write are logged and reported as false.
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                using (var fs = File.Create(filePath))
                {
                    await fs.WriteAsync(binary, 0, binary.Length);
                }

                return true;
            }
            catch (Exception exception)
            {
                _logging.Error(exception);
                return false;
            }
        }

        private static byte[] SerializePerson(Person person)
        {
            if (person == null)
            {
                return null;
            }

            using (var memoryStream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(memoryStream, person);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Builds "&lt;name&gt;.bin" from the display name, falling back to the first contact's
        /// address and then to a fresh temp-file path.
        /// </summary>
        private static string CreateFileName(Person person)
        {
            var concatenateName = ConcatenatedDisplayName(person);

            if (String.IsNullOrWhiteSpace(concatenateName))
            {
                // Contacts defaults to an empty array, which makes FirstOrDefault return null and
                // sends the code to the temp-file path. A first contact whose Address is null
                // leads there too, while an empty Address is kept and yields ".bin".
                var contact = person.Contacts?.FirstOrDefault();

                // Path.GetTempFileName returns a full path, and its directory separators are
                // invalid file-name characters, so the loop below flattens it into one name with
                // underscores.
                concatenateName = contact?.Address ?? Path.GetTempFileName();
            }

            // With Organization "A/B", FirstName "Kim" and no LastName, the name is "A/B (Kim)".
            // Since '/' is invalid in file names, the result is "A_B (Kim).bin".
            foreach (var invalidChar in Path.GetInvalidFileNameChars())
            {
                if (concatenateName.IndexOf(invalidChar) >= 0)
                {
                    concatenateName = concatenateName.Replace(invalidChar, '_');
                }
            }

            return concatenateName + ".bin";
        }

        /// <summary>
        /// Order of preference: "Last First", Last, "Organization (First)", First, Organization,
        /// else empty.
        /// </summary>
        private static string ConcatenatedDisplayName(Person person)
        {
            // Whitespace-only names count as missing in every check. With both names set, LastName
            // "Ng" and FirstName "Li" give "Ng Li".
            if (!String.IsNullOrWhiteSpace(person.FirstName) && !String.IsNullOrWhiteSpace(person.LastName))
            {
                return person.LastName + ' ' + person.FirstName;
            }

            if (!String.IsNullOrWhiteSpace(person.LastName))
            {
                return person.LastName;
            }

            if (!String.IsNullOrWhiteSpace(person.FirstName) && !String.IsNullOrWhiteSpace(person.Organization))
            {
                return person.Organization + " (" + person.FirstName + ')';
            }

            if (!String.IsNullOrWhiteSpace(person.FirstName))
            {
                return person.FirstName;
            }

            if (!String.IsNullOrWhiteSpace(person.Organization))
            {
                return person.Organization;
            }

            return String.Empty;
        }
    }
}
