/*
 * Holds the path of the contacts CSV: SetFilePath accepts only an existing file, and GetFilePath
 * throws until a path has been set.
 */
using System;
using System.IO;

namespace Evrefen.Contacts.Csv
{
    public sealed class CsvContactFileResolver : ICsvContactFileResolver
    {
        private string _csvFilePath;

        public void SetFilePath(string source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            // Existence is checked only at this point; the file can still vanish before it is
            // read.
            if (!File.Exists(source))
                throw new FileNotFoundException($"Could not find file '{source}'.");

            _csvFilePath = source;
        }

        public string GetFilePath()
        {
            if (_csvFilePath == null)
                throw new InvalidDataException("The file path was not set. Call first SetFilePath method.");

            return _csvFilePath;
        }
    }
}
