/*
 * Picks an audio converter from the source file's extension, compared without regard to letter
 * case. MP3 sources get an Mp3Converter, and both M4A and M4R sources share an M4AConverter. Only
 * the name is looked at; the file is never opened or checked for existence.
 */
using System;
using System.IO;
using Evrefen.App;
using Evrefen.Media;

namespace Evrefen.MediaToolkit
{
    public class AudioConverterFactory : IAudioConverterFactory
    {
        IAudioConverter IAudioConverterFactory.Create(string sourceFileName)
        {
            if (sourceFileName == null)
            {
                throw new ArgumentNullException(nameof(sourceFileName));
            }

            var extension = Path.GetExtension(sourceFileName);

            if (string.Equals(extension, Constants.MP3FileExtension, StringComparison.OrdinalIgnoreCase))
            {
                return new Mp3Converter();
            }

            if (string.Equals(extension, Constants.M4aFileExtension, StringComparison.OrdinalIgnoreCase))
            {
                return new M4AConverter();
            }

            if (string.Equals(extension, Constants.M4rFileExtension, StringComparison.OrdinalIgnoreCase))
            {
                return new M4AConverter();
            }

            // Reached when the extension matches none of the three constants; the message quotes
            // the whole file name, not just the extension.
            throw new NotSupportedException("The file type " + sourceFileName + " is not supported yet.");
        }
    }
}
