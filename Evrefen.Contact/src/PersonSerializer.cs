/*
 * Imports contacts from .vcf files and exports persons as binary files. On import, the file is
 * checked, read to text through IFileConverter, split into cards by LumiSoft's ParseMultiple, and
 * each card is converted by one shared VCardToPersonConverter. On export, each person is
 * serialized with BinaryFormatter into a ".bin" file in the configured temp folder, named after
 * the person's display name. The interface members are implemented explicitly, so callers reach
 * them only through IPersonSerializer. The configuration, logger, file converter and card
 * converter are set in the constructor and shared by every call.
 */
using LumiSoft.Net.Mime.vCard;
using Evrefen.App;
using Evrefen.Configuration;
using Evrefen.Contact.Converter;
using Evrefen.Diagnostics;
using Evrefen.Shared.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;

namespace Evrefen.Contact
{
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

            _converter = new VCardToPersonConverter();
        }

        /// <summary>
        /// The existence check comes before the extension check, so a missing file of any type
        /// raises FileNotFoundException. Parse failures are logged and rethrown. Cards that convert
        /// to null are left out, and the others keep the file's order.
        /// </summary>
        async Task<IReadOnlyCollection<Shared.Data.Person>> IPersonSerializer.FromVCardFile(string vCardFilePath)
        {
            var fileInfo = new FileInfo(vCardFilePath);

            if (!fileInfo.Exists)
            {
                throw new FileNotFoundException($"The file '{vCardFilePath}' were not found.", vCardFilePath);
            }

            if (!String.Equals(fileInfo.Extension, ".vcf", StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException($"The file '{vCardFilePath}' has not a valid vCard extension.");
            }

            // The file converter supplies the file's content as text for ParseMultiple.
            var fileContent = await _fileEncodingConverter
                .ConvertAsync(vCardFilePath, null);

            List<vCard> cards;

            try
            {
                cards = vCard.ParseMultiple(fileContent);
            }
            catch (Exception exception)
            {
                _logging.Error(exception);

                throw;
            }

            var persons = new List<Shared.Data.Person>();

            foreach (var card in cards)
            {
                var person = _converter.Convert(card);

                if (person != null)
                {
                    persons.Add(person);
                }
            }

            return persons;
        }

        /// <summary>
        /// Each person is written to its own file. An exception for one person is logged and the
        /// loop moves on, so the returned list can be shorter than the input. A null person,
        /// however, makes the method return null at once, even after earlier files were written.
        /// </summary>
        async Task<IReadOnlyCollection<string>> IPersonSerializer.ToBinaryFileAsync(IEnumerable<Shared.Data.Person> persons)
        {
            var files = new List<string>();

            var tempFolder = _systemConfiguration.TempFolder;

            foreach (var person in persons)
            {
                try
                {
                    var binary = SerializePerson(person);

                    if (binary == null)
                    {
                        return null;
                    }

                    var fileName = CreateFileName(person);

                    var filePath = Path.Combine(tempFolder.Path, fileName);

                    // Avoids names already used in this batch, ignoring case. Two people named
                    // "Doe John" give "Doe John.bin" and "Doe John (1).bin", and a third one skips
                    // (1), which is taken, to get "Doe John (2).bin".
                    for (var i = 1; files.Contains(filePath, StringComparer.OrdinalIgnoreCase); i++)
                    {
                        filePath = Path.Combine(tempFolder.Path, Path.GetFileNameWithoutExtension(fileName) + " (" + i + ")" + Path.GetExtension(fileName));
                    }

                    // An existing file of the same name is replaced; persons in this batch with the
                    // same display name get a numbered suffix instead.
                    if (System.IO.File.Exists(filePath))
                    {
                        System.IO.File.Delete(filePath);
                    }

                    using (var fs = System.IO.File.Create(filePath))
                    {
                        await fs.WriteAsync(binary, 0, binary.Length);
                    }

                    files.Add(filePath);
                }
                catch (Exception exception)
                {
                    _logging.Error(exception);
                }
            }

            return files;
        }

        /// <summary>
        /// Same naming as the batch method but with no numbered suffix, so an existing file of that
        /// name is replaced. Exceptions are not caught here.
        /// </summary>
        async Task<string> IPersonSerializer.ToBinaryFileAsync(Shared.Data.Person person)
        {
            var binary = SerializePerson(person);

            if (binary == null)
            {
                return null;
            }

            var fileName = CreateFileName(person);

            var tempFolder = _systemConfiguration.TempFolder;

            var filePath = Path.Combine(tempFolder.Path, fileName);

            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }

            using (var fs = System.IO.File.Create(filePath))
            {
                await fs.WriteAsync(binary, 0, binary.Length);
            }

            return filePath;
        }

        /// <summary>
        /// Returns null for a null person; the whole object graph is written to memory by
        /// BinaryFormatter and returned as bytes.
        /// </summary>
        private byte[] SerializePerson(Shared.Data.Person person)
        {
            if (person == null)
            {
                return null;
            }

            byte[] data;

            using (var memoryStream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(memoryStream, person);

                data = memoryStream.ToArray();
            }

            return data;
        }

        /// <summary>
        /// Uses the display name, else the first contact's address, else Path.GetTempFileName(),
        /// which creates an empty temp file and returns its full path. The loop below then turns
        /// that path's separators into underscores. For example, "C:\Temp\tmp1.tmp" becomes
        /// "C__Temp_tmp1.tmp.bin".
        /// </summary>
        private string CreateFileName(Shared.Data.Person person)
        {
            var concatenateName = ConcatenatedDisplayName(person);

            if (String.IsNullOrWhiteSpace(concatenateName))
            {
                var contact = person.Contacts.FirstOrDefault();

                concatenateName = contact?.Address ?? Path.GetTempFileName();
            }

            // Each character that is invalid in a file name becomes '_', for example "Doe/John"
            // becomes "Doe_John".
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
        /// Preference order, with examples: last and first give "Doe John"; last only gives "Doe";
        /// first with organization gives "Acme (John)"; first only gives "John"; organization only
        /// gives "Acme"; otherwise the result is empty.
        /// </summary>
        private static string ConcatenatedDisplayName(Shared.Data.Person person)
        {
            if (person == null)
            {
                return string.Empty;
            }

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
