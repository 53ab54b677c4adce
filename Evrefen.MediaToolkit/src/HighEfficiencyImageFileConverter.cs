using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ImageMagick;
using Evrefen.Media;

namespace Evrefen.MediaToolkit
{
    /// <summary>
    /// Represents a converter for image file with the file types .heif or .heic.
    /// </summary>
    [UsedImplicitly]
    public sealed class HighEfficiencyImageFileConverter : IHighEfficiencyImageFileConverter
    {
        /// <summary>
        /// Runs once, before first use. These are process-wide Magick.NET settings, and ImageCrop
        /// sets the same values.
        /// </summary>
        static HighEfficiencyImageFileConverter()
        {
            MagickNET.SetTempDirectory(Path.GetTempPath());
            ResourceLimits.LimitMemory(new Percentage(90));
        }
        /// <summary>
        /// The entries include the leading dot because they are compared with Path.GetExtension
        /// results.
        /// </summary>
        private readonly string[] _supportedFileExtensions = {".heif",".heic"};
        string[] IHighEfficiencyImageFileConverter.SupportedFileExtensions => _supportedFileExtensions;

        /// <summary>
        /// Provides a list of currently supported file for conversion.
        /// </summary>
        public string[] SupportedFileExtensions => _supportedFileExtensions;

        /// <summary>
        /// Converts an source image file to a destination file.
        /// </summary>
        /// <param name="sourceFilePath">The full file name of the source image file.</param>
        /// <param name="destinationFilePath">The full file name of the destination image file.</param>
        /// <param name="format">The destination format.</param>
        void IHighEfficiencyImageFileConverter.ToImage(string sourceFilePath, string destinationFilePath, ImageFormat format)
        {
            ToImage(sourceFilePath, destinationFilePath, format);
        }
        /// <summary>
        /// Converts an source image file to a destination file. Because we support only high efficiency source we use <see cref="ImageFormat.Jpeg"/> automatically.
        /// </summary>
        /// <param name="sourceFilePath">The full file name of the source image file.</param>
        /// <param name="destinationFilePath">The full file name of the destination image file.</param>
        void IHighEfficiencyImageFileConverter.ToJpg(string sourceFilePath, string destinationFilePath)
        {
            ToImage(sourceFilePath,destinationFilePath,ImageFormat.Jpeg);
        }

        /// <summary>
        /// The timestamps are copied only after the save has closed the file, so writing the image
        /// cannot change them again.
        /// </summary>
        private void ToImage(string sourceFilePath, string destinationFilePath, ImageFormat format)
        {
            using (var heifImage = ToImage(sourceFilePath, format))
            {
                heifImage.Save(destinationFilePath, format);
            }
            // The source's creation and last write times are given to the destination, so the
            // converted image keeps the original dates.
            var templateFileInfo = new FileInfo(sourceFilePath);
            File.SetCreationTime(destinationFilePath, templateFileInfo.CreationTime);
            File.SetLastWriteTime(destinationFilePath, templateFileInfo.LastWriteTime);
        }

        /// <summary>
        /// Converts a image file to the given format.
        /// </summary>
        /// <param name="sourceFilePath">The full file name of the source image file.</param>
        /// <param name="format">The destination format.</param>
        /// <exception cref="ArgumentNullException">The argument <paramref name="sourceFilePath"/> is null.</exception>
        /// <exception cref="FileNotFoundException">The source file <paramref name="sourceFilePath"/>could not be found.</exception>
        /// <exception cref="FormatException">The source image file type is not supported.</exception>
        /// <returns>Returns a new instance of a bitmap image where the source is completely in memory.<see cref="Image"/></returns>
        private Image ToImage(string sourceFilePath, ImageFormat format)
        {
            if(sourceFilePath == null)
                throw new ArgumentNullException(nameof(sourceFilePath));
            var sourceFile = new FileInfo(sourceFilePath);
            if(sourceFile.Exists == false)
                throw new FileNotFoundException($"The file '{sourceFilePath}' could not be found.",sourceFilePath);
            var extension = Path.GetExtension(sourceFilePath);
            // Throws only when no supported extension matches, ignoring case. The checks above run
            // in order: null, then existence, then extension.
            if (SupportedFileExtensions.All(f => !string.Equals(f, extension, StringComparison.OrdinalIgnoreCase)))
                throw new FormatException($"Only file of type {string.Join(",",SupportedFileExtensions)} are supported.");
            // The stream is not disposed here because a GDI+ Bitmap built from a stream needs that
            // stream open for the Bitmap's lifetime.
            var jpg = new MemoryStream();
            using (var image = new MagickImage(sourceFilePath))
            {
                // Magick encodes to the requested format in memory. GDI+ then decodes that data,
                // and the caller's Save encodes it again.
                image.Format = Convert(format);
                image.Write(jpg);
                jpg.Position = 0;
                return new Bitmap(jpg);
            }
        }

        /// <summary>
        /// Maps a GDI+ format to the Magick format by ImageFormat equality. MemoryBmp shares Bmp,
        /// and any other format throws NotSupportedException.
        /// </summary>
        private MagickFormat Convert(ImageFormat format)
        {
            if(Equals(format, ImageFormat.Jpeg))
                return MagickFormat.Jpg;
            if(Equals(format, ImageFormat.Png))
                return MagickFormat.Png;
            if(Equals(format, ImageFormat.Bmp))
                return MagickFormat.Bmp;
            if(Equals(format, ImageFormat.Emf))
                return MagickFormat.Emf;
            if(Equals(format, ImageFormat.Gif))
                return MagickFormat.Gif;
            if(Equals(format, ImageFormat.Icon))
                return MagickFormat.Icon;
            if(Equals(format, ImageFormat.Tiff))
                return MagickFormat.Tiff;
            if(Equals(format, ImageFormat.Wmf))
                return MagickFormat.Wmf;
            // Magick.NET 14 has no Exif format; a GDI+ Exif image is a JPEG with an EXIF block.
            if(Equals(format, ImageFormat.Exif))
                return MagickFormat.Jpg;
            if(Equals(format,ImageFormat.MemoryBmp))
                return MagickFormat.Bmp;
            throw new NotSupportedException($"The format {format} can not converted.");
        }
    }
}
