/*
 * Converts HEIF/HEIC files with Magick.NET, either into an in-memory JPEG returned as a Bitmap or
 * into a file at a destination path. Both interface methods first run the shared source check,
 * which rejects empty paths, missing files and other extensions, then load the image into a
 * MagickImage disposed once written.
 */
using System;
using System.Drawing;
using System.IO;
using ImageMagick;
using System.Linq;
using Evrefen.Drawing.Contracts;

namespace Evrefen.Drawing
{
    /// <summary>
    /// app supports:  .heif, .heic
    ///
    /// Magick.NET-Q16-AnyCPU
    /// </summary>
    public class HighEfficiencyImageFileConverter : IHighEfficiencyImageFileConverter
    {
        private readonly string[] _supportedFileExtensions = {".heif", ".heic"};

        Bitmap IHighEfficiencyImageFileConverter.ToJpg(string sourceFilePath)
        {
            SourceFileCheck(sourceFilePath);

            Stream    outStream = new MemoryStream();
            using (MagickImage input = new MagickImage(sourceFilePath))
            {
                input.Format = MagickFormat.Jpeg;
                input.Write(outStream);
            }
            // Writing leaves the position at the end, so rewinding lets Bitmap read the JPEG from
            // its first byte.
            if (outStream.CanSeek) outStream.Seek(0, SeekOrigin.Begin);
            return new Bitmap(outStream);
        }

        void IHighEfficiencyImageFileConverter.ToJpg(string sourceFilePath, string destinationFilePath)
        {
            if(string.IsNullOrEmpty(destinationFilePath)) throw new ArgumentException($"The argument '{nameof(destinationFilePath)}' can not be null or empty.");

            SourceFileCheck(sourceFilePath);

            using (MagickImage input = new MagickImage(sourceFilePath))
            {
                // Format is not set here, so the written format follows from the destination path
                // as Magick.NET resolves it.
                input.Write(destinationFilePath);
            }
        }

        private void SourceFileCheck(string sourceFilePath)
        {
            if (string.IsNullOrEmpty(sourceFilePath)) throw new ArgumentException($"The argument '{nameof(sourceFilePath)}' can not be null or empty.");

            var fi = new FileInfo(sourceFilePath);
            if (!fi.Exists) throw new FileNotFoundException($"The file '{sourceFilePath}' could not be found.", sourceFilePath);

            // Case is ignored, so "photo.HEIC" passes, while a file without extension has an empty
            // Extension and is rejected.
            if (_supportedFileExtensions.All(f => !string.Equals(f, fi.Extension, StringComparison.OrdinalIgnoreCase)))
                throw new FormatException($"Only file of type {string.Join(",", _supportedFileExtensions)} are supported.");
        }
    }
}
