/*
 * Decodes HEIF/HEIC images with Magick.NET and hands them back as System.Drawing images or JPEG
 * files. Each interface member first validates its input: a path must exist and end in .heif or
 * .heic, and a stream must be readable and seekable. It then calls the private ToImage, which
 * re-encodes the image in the requested format into memory and builds a Bitmap from those bytes.
 * ToJpgFile saves that JPEG to disk and copies the source's creation and last-write times onto it.
 * The static constructor sets Magick.NET's temporary and cache folders before the type is first
 * used.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ImageMagick;
using Evrefen.Media;

namespace Evrefen.MediaToolkit
{
    public class HighEfficiencyImageFileConverter : IHighEfficiencyImageFileConverter
    {
        /// <summary>
        /// Runs once per process before the type's first use, so every instance shares these folder
        /// settings.
        /// </summary>
        static HighEfficiencyImageFileConverter()
        {
            MagickNET.SetTempDirectory(Path.GetTempPath());
            MagickAnyCPU.CacheDirectory = Path.GetTempPath();
        }

        /// <summary>
        /// Compared with FileInfo.Extension, which includes the leading dot, and case is ignored,
        /// so "photo.HEIC" is accepted.
        /// </summary>
        private readonly string[] _supportedFileExtensions = {".heif", ".heic"};

        /// <summary>
        /// Both properties return the same array instance, so a caller who changes an element
        /// changes the accepted extensions for this instance.
        /// </summary>
        string[] IHighEfficiencyImageFileConverter.SupportedFileExtensions { get { return _supportedFileExtensions; } }
        public string[] SupportedFileExtensions { get { return _supportedFileExtensions; } }

        Image IHighEfficiencyImageFileConverter.ToImage(string sourceFilePath, ImageFormat format)
        {
            if (sourceFilePath == null)
            {
                throw new ArgumentNullException(nameof(sourceFilePath));
            }

            var storageFile = new FileInfo(sourceFilePath);

            if (!storageFile.Exists)
            {
                throw new FileNotFoundException("The file \'" + sourceFilePath + "\' could not be found.", sourceFilePath);
            }

            // True when no entry matches the file's extension.
            var unsupportedExtension = SupportedFileExtensions.All(f => !string.Equals(f, storageFile.Extension, StringComparison.OrdinalIgnoreCase));

            if (unsupportedExtension)
            {
                throw new FormatException("Only file of type " + string.Join(",", SupportedFileExtensions) + " are supported.");
            }

            // The file stream is disposed on return; the Bitmap does not need it, because ToImage
            // copies the encoded image into its own MemoryStream.
            using (var inputStream = storageFile.OpenRead())
            {
                // Inside the class, a call by simple name cannot reach an explicit interface
                // member, so this binds to the private ToImage and does not recurse.
                return ToImage(inputStream, format);
            }
        }

        Image IHighEfficiencyImageFileConverter.ToImage(Stream sourceStream, ImageFormat format)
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
        /// Makes the same checks as the path-based ToImage, with the output format fixed to JPEG.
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
                throw new FileNotFoundException("The file \'" + sourceFilePath + "\' could not be found.", sourceFilePath);
            }

            var unsupportedExtension = SupportedFileExtensions.All(f => !string.Equals(f, storageFile.Extension, StringComparison.OrdinalIgnoreCase));

            if (unsupportedExtension)
            {
                throw new FormatException("Only file of type " + string.Join(",", SupportedFileExtensions) + " are supported.");
            }

            using (var inputStream = storageFile.OpenRead())
            {
                return ToImage(inputStream, ImageFormat.Jpeg);
            }
        }

        void IHighEfficiencyImageFileConverter.ToJpgFile(string sourceFilePath, string destinationFilePath)
        {
            if (sourceFilePath == null)
            {
                throw new ArgumentNullException(nameof(sourceFilePath));
            }

            var storageFile = new FileInfo(sourceFilePath);

            if (!storageFile.Exists)
            {
                throw new FileNotFoundException("The file \'" + sourceFilePath + "\' could not be found.", sourceFilePath);
            }

            var unsupportedExtension = SupportedFileExtensions.All(f => !string.Equals(f, storageFile.Extension, StringComparison.OrdinalIgnoreCase));

            if (unsupportedExtension)
            {
                throw new FormatException("Only file of type " + string.Join(",", SupportedFileExtensions) + " are supported.");
            }

            using (var inputStream = storageFile.OpenRead())
            {
                using (var image = ToImage(inputStream, ImageFormat.Jpeg))
                {
                    // Magick.NET has already produced JPEG bytes in memory; GDI+ encodes the
                    // Bitmap to JPEG again when it saves.
                    image.Save(destinationFilePath, ImageFormat.Jpeg);
                }
            }

            // Runs after both using blocks have closed, so the file is fully written. The times
            // come from the FileInfo state that was loaded when Exists was read.
            File.SetCreationTime(destinationFilePath, storageFile.CreationTime);
            File.SetLastWriteTime(destinationFilePath, storageFile.LastWriteTime);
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
        /// Decodes the stream with Magick.NET, re-encodes it into a MemoryStream in the requested
        /// format and builds a Bitmap from those bytes. For ImageFormat.Png, for example, the
        /// Bitmap is decoded from PNG data.
        /// </summary>
        private Image ToImage(Stream sourceStream, ImageFormat format)
        {
            if (sourceStream == null)
            {
                throw new ArgumentNullException(nameof(sourceStream));
            }

            if (!sourceStream.CanRead)
            {
                throw new IOException("Can not read stream.");
            }

            // Not disposed here: GDI+ needs the stream a Bitmap was created from to stay open for
            // the Bitmap's lifetime, so the stream stays with the returned image.
            var imageStream = new MemoryStream();

            using (var image = new MagickImage(sourceStream))
            {
                image.Format = Convert(format);
                image.Write(imageStream);
                // Write leaves the position at the end and Bitmap reads from the current position,
                // so the stream must be rewound first.
                imageStream.Position = 0;
                return new Bitmap(imageStream);
            }
        }

        /// <summary>
        /// Maps a GDI+ ImageFormat to the Magick.NET format used for encoding. The static Equals
        /// calls ImageFormat.Equals, which compares the format Guids. MemoryBmp maps to BMP, the
        /// same as Bmp.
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

            // Reached for a null format, since Equals(null, x) is false for every case above, and
            // for any format not listed.
            throw new NotSupportedException($"The format {format} can not converted.");
        }
    }
}
