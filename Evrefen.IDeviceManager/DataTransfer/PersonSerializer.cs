/*
 * Writes each non-null person, converted by Converter.ToPerson, as a BinaryFormatter file into the
 * target folder on a thread-pool task, and returns the paths written. Names come from the display
 * name with invalid file-name characters replaced, and a name already used in the same call gets a
 * numbered suffix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using Evrefen.IDeviceLib.Data;
using Person = Evrefen.Shared.Data.Person;

namespace Evrefen.IDeviceManager.DataTransfer
{
    /// <summary>
    /// Writes the device's persons as binary files ("&lt;name&gt;.bin") into a folder, for the
    /// transfer to the iManager app (FileTransfer sends .bin files as persons).
    /// </summary>
    public class PersonSerializer
    {
        private readonly string _targetPath;

        public PersonSerializer(string targetPath)
        {
            _targetPath = targetPath;
        }

        /// <summary>
        /// One file per person; the paths of the files written.
        /// </summary>
        public Task<IEnumerable<string>> CreateFileAsync(IEnumerable<IPerson> persons)
        {
            return Task.Run(() =>
            {
                Directory.CreateDirectory(_targetPath);
                var files = new List<string>();
                foreach (IPerson person in persons.Where(p => p != null))
                {
                    string fileName = CreateFileName(person);
                    string filePath = Path.Combine(_targetPath, fileName);
                    // The check covers only paths written during this call and ignores case, so
                    // two persons named "Anna" and "anna" give "Anna.bin" and "anna (1).bin", and
                    // a third "Anna" gives "Anna (1)" and then "Anna (2)".
                    for (int i = 1; files.Contains(filePath, StringComparer.OrdinalIgnoreCase); i++)
                        filePath = Path.Combine(_targetPath, Path.GetFileNameWithoutExtension(fileName) + " (" + i + ")" + Path.GetExtension(fileName));
                    using (FileStream stream = File.Create(filePath))
                        new BinaryFormatter().Serialize(stream, Converter.ToPerson(person));
                    files.Add(filePath);
                }
                return (IEnumerable<string>)files;
            });
        }

        private static string CreateFileName(IPerson person)
        {
            string name = person.ConcatedDisplayName;
            if (string.IsNullOrWhiteSpace(name))
                name = Path.GetFileNameWithoutExtension(Path.GetTempFileName());
            // Each invalid character is replaced in turn, so "A/B" becomes "A_B.bin".
            return Path.GetInvalidFileNameChars().Aggregate(name, (current, invalidChar) => current.Replace(invalidChar, '_')) + ".bin";
        }
    }
}
