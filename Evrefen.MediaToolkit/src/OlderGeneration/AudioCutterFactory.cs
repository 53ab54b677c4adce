/*
 * Chooses a cutter from the source file's extension, ignoring case: MP3 gets Mp3Cutter, M4A gets
 * M4ACutter and M4R gets M4RCutter, and each of them cuts through FFmpeg. Unlike the converter
 * factory, M4R has its own type, which copies the source to a temporary .m4a file before cutting.
 * Any other extension raises NotSupportedException.
 */
using System;
using System.IO;
using Evrefen.App;
using Evrefen.Media;

namespace Evrefen.MediaToolkit
{
    public class AudioCutterFactory : IAudioCutterFactory
    {
        IAudioCutter IAudioCutterFactory.Create(string sourceFileName)
        {
            if (sourceFileName == null)
            {
                throw new ArgumentNullException(nameof(sourceFileName));
            }

            var extension = Path.GetExtension(sourceFileName);

            if (string.Equals(extension, Constants.MP3FileExtension, StringComparison.OrdinalIgnoreCase))
            {
                return new Mp3Cutter();
            }

            if (string.Equals(extension, Constants.M4aFileExtension, StringComparison.OrdinalIgnoreCase))
            {
                return new M4ACutter();
            }

            if (string.Equals(extension, Constants.M4rFileExtension, StringComparison.OrdinalIgnoreCase))
            {
                return new M4RCutter();
            }

            throw new NotSupportedException("The file type " + sourceFileName + " is not supported yet.");
        }
    }
}
