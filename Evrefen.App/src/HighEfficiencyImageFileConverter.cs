/*
 * Converts HEIF/HEIC images into System.Drawing images or JPEG files by decoding them with
 * Magick.NET. The file-path entry points check the path for null, existence and an accepted
 * extension, then open the file and pass the stream on. The stream entry points require a
 * readable, seekable stream. Every path ends in the private ToImage, which decodes with
 * MagickImage, sets the output format through Convert and returns a Bitmap. The static constructor
 * sets ImageMagick's temporary and cache directories to the system temp path before any conversion
 * runs.
 */
using ImageMagick;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Evrefen.App
{
    /// <summary>
    /// Provides methods for convert files from HEIF/HEIC file to <see cref="Image"/>/HMTL.
    /// </summary>
    public class HighEfficiencyImageFileConverter : IHighEfficiencyImageFileConverter
    {
        /// <summary>
        /// Defines the supported file extensions.
        /// </summary>
        private readonly string[] _supportedFileExtensions = new[] { Constants.HeifFileExtension, Constants.HeicFileExtension };

        /// <summary>
        /// Initializes the <see cref="HighEfficiencyImageFileConverter"/> class.
        /// </summary>
        static HighEfficiencyImageFileConverter()
        {
            // A static constructor runs once, before the class is first used, so these directory
            // settings apply to every conversion.
            MagickNET.SetTempDirectory(Path.GetTempPath());
            MagickAnyCPU.CacheDirectory = Path.GetTempPath();
        }

        /// <summary>
        /// This is an explicit interface implementation, so the unqualified ToImage call below
        /// binds to the private stream overload and does not call back into an interface member.
        /// </summary>
        Image IHighEfficiencyImageFileConverter.ToImage(string sourceFilePath, ImageFormat format)
        {
            if (sourceFilePath == null)
            {
                throw new ArgumentNullException(nameof(sourceFilePath));
            }

            var storageFile = new FileInfo(sourceFilePath);
            if (!storageFile.Exists)
            {
                throw new FileNotFoundException($"The file '{sourceFilePath}' could not be found.", sourceFilePath);
            }

            // Throws when the extension matches none of the supported ones, for example a .jpg
            // file. Case is ignored, so .HEIC and .heic are treated alike.
            if (_supportedFileExtensions.All(f => !string.Equals(f, storageFile.Extension, StringComparison.OrdinalIgnoreCase)))
            {
                throw new FormatException($"Only file of type {string.Join(",", _supportedFileExtensions)} are supported.");
            }

            // The file stream is disposed only after the Bitmap has been built, because decoding
            // reads from it.
            using (var stream = storageFile.OpenRead())
            {
                return ToImage(stream, format);
            }
        }

        /// <summary>
        /// Unlike the private overload, this rejects non-seekable streams as well as unreadable
        /// ones. The stream is not disposed here, so the caller keeps ownership of it.
        /// </summary>
        Image IHighEfficiencyImageFileConverter.ToImage(Stream sourceStream, System.Drawing.Imaging.ImageFormat format)
        {
            if (sourceStream == null)
            {
                throw new ArgumentNullException(nameof(sourceStream));
            }

            if (!sourceStream.CanRead)
            {
                throw new IOException("Can not read stream.");
            }

            if (!sourceStream.CanSeek)
            {
                throw new IOException("Can not seek stream.");
            }

            return ToImage(sourceStream, format);
        }

        /// <summary>
        /// Applies the same checks as the path overload of ToImage, but always uses the JPEG
        /// format.
        /// </summary>
        Image IHighEfficiencyImageFileConverter.ToJpgImage(string sourceFilePath)
        {
            if (sourceFilePath == null)
            {
                throw new ArgumentNullException(nameof(sourceFilePath));
            }

            var storageFile = new FileInfo(sourceFilePath);
            if (!storageFile.Exists)
            {
                throw new FileNotFoundException($"The file '{sourceFilePath}' could not be found.", sourceFilePath);
            }

            if (_supportedFileExtensions.All(f => !string.Equals(f, storageFile.Extension, StringComparison.OrdinalIgnoreCase)))
            {
                throw new FormatException($"Only file of type {string.Join(",", _supportedFileExtensions)} are supported.");
            }

            using (var stream = storageFile.OpenRead())
            {
                return ToImage(stream, ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Decodes the source to a JPEG Bitmap and saves it, then copies the source file's creation
        /// and last-write times onto the new file.
        /// </summary>
        void IHighEfficiencyImageFileConverter.ToJpgFile(string sourceFilePath, string destinationFilePath)
        {
            if (sourceFilePath == null)
            {
                throw new ArgumentNullException(nameof(sourceFilePath));
            }

            var storageFile = new FileInfo(sourceFilePath);
            if (!storageFile.Exists)
            {
                throw new FileNotFoundException($"The file '{sourceFilePath}' could not be found.", sourceFilePath);
            }

            if (_supportedFileExtensions.All(f => !string.Equals(f, storageFile.Extension, StringComparison.OrdinalIgnoreCase)))
            {
                throw new FormatException($"Only file of type {string.Join(",", _supportedFileExtensions)} are supported.");
            }

            using (var stream = storageFile.OpenRead())
            {
                using (var image = ToImage(stream, ImageFormat.Jpeg))
                {
                    image.Save(destinationFilePath);
                }

                // Runs after the inner using block has disposed the image, so the saved file is
                // already written when its timestamps are set.
                File.SetCreationTime(destinationFilePath, storageFile.CreationTime);
                File.SetLastWriteTime(destinationFilePath, storageFile.LastWriteTime);
            }
        }

        Image IHighEfficiencyImageFileConverter.ToJpgImage(Stream sourceStream)
        {
            if (sourceStream == null)
            {
                throw new ArgumentNullException(nameof(sourceStream));
            }

            if (!sourceStream.CanRead)
            {
                throw new IOException("Can not read stream.");
            }

            if (!sourceStream.CanSeek)
            {
                throw new IOException("Can not seek stream.");
            }

            return ToImage(sourceStream, ImageFormat.Jpeg);
        }

        /// <summary>
        /// Every public entry point ends here. MagickImage decodes the source from the stream's
        /// current position.
        /// </summary>
        private Image ToImage(Stream sourceStream, System.Drawing.Imaging.ImageFormat format)
        {
            if (sourceStream == null)
            {
                throw new ArgumentNullException(nameof(sourceStream));
            }

            if (!sourceStream.CanRead)
            {
                throw new IOException("Can not read stream.");
            }

            using (Stream newStream = new MemoryStream())
            {
                using (var image = new MagickImage(sourceStream))
                {
                    // Convert throws NotSupportedException for an unmapped format, and this
                    // happens before anything is written.
                    image.Format = Convert(format);

                    image.Write(newStream);

                    if (newStream.CanSeek)
                    {
                        newStream.Seek(0, SeekOrigin.Begin);
                    }

                    // The returned Bitmap is built in the requested format and belongs to the
                    // caller, who must dispose it.
                    return image.ToBitmap(format);
                }
            }           
        }

        /// <summary>
        /// Matches formats with Equals, which compares the format identifiers rather than object
        /// references. MemoryBmp has no separate Magick format and maps to Bmp, like Bmp itself.
        /// Any format not listed throws.
        /// </summary>
        private MagickFormat Convert(ImageFormat format)
        {
            if (Equals(format, ImageFormat.Jpeg))
            {
                return MagickFormat.Jpeg;
            }

            if (Equals(format, ImageFormat.Png))
            {
                return MagickFormat.Png;
            }

            if (Equals(format, ImageFormat.Bmp))
            {
                return MagickFormat.Bmp;
            }

            if (Equals(format, ImageFormat.Emf))
            {
                return MagickFormat.Emf;
            }

            if (Equals(format, ImageFormat.Gif))
            {
                return MagickFormat.Gif;
            }

            if (Equals(format, ImageFormat.Icon))
            {
                return MagickFormat.Ico;
            }

            if (Equals(format, ImageFormat.Tiff))
            {
                return MagickFormat.Tiff;
            }

            if (Equals(format, ImageFormat.Wmf))
            {
                return MagickFormat.Wmf;
            }

            if (Equals(format, ImageFormat.Exif))
            {
                return MagickFormat.Exif;
            }

            if (Equals(format, ImageFormat.MemoryBmp))
            {
                return MagickFormat.Bmp;
            }

            throw new NotSupportedException($"The format {format} can not converted.");
        }
    }
}
