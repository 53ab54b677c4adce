using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ImageMagick;
using Evrefen.Media;

namespace Evrefen.MediaToolkit
{
    /// <summary>
    /// Provides the service for cropping image files.
    /// </summary>
    [UsedImplicitly]
    public sealed class ImageCrop : IImageCrop
    {
        /// <summary>
        /// Same process-wide Magick.NET settings as in HighEfficiencyImageFileConverter.
        /// </summary>
        static ImageCrop()
        {
            MagickNET.SetTempDirectory(Path.GetTempPath());
            ResourceLimits.LimitMemory(new Percentage(90));
        }

        /// <summary>
        /// Crops an image file.
        /// </summary>
        /// <param name="sourceFilePath">The full file name of the source image file.</param>
        /// <param name="size">The size formatted as width height <see cref="Size"/></param>
        /// <param name="token">An cancellation token to abort the operation.</param>
        /// <exception cref="FileNotFoundException">The image file can not be found <paramref name="sourceFilePath"/>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">One of the values(width or height) of the given instance of size is lower than zero.</exception>
        public async Task CropAsync(string sourceFilePath, Size size, CancellationToken token)
        {
            if(File.Exists(sourceFilePath) == false)
                throw new FileNotFoundException($"File {sourceFilePath} not found.",sourceFilePath);
            // Zero passes this check. Negative values are rejected here because Convert.ToUInt32
            // below would throw OverflowException for them.
            if(size.Width < 0 || size.Height < 0)
                throw new ArgumentOutOfRangeException($"The given size has negative values. Ensure width and height are between {0u} and {uint.MaxValue}");
            // The result replaces the source file, so its content is taken into memory before
            // anything is written back.
            using (var convertedImageStream = new MemoryStream())
            {
                using (var image = new MagickImage(sourceFilePath))
                {
                    await image.WriteAsync(convertedImageStream, token);
                    convertedImageStream.Position = 0;
                }
                using (var image = new MagickImage(convertedImageStream))
                {
                    var width = Convert.ToUInt32(size.Width);
                    var height = Convert.ToUInt32(size.Height);
                    // Resize fits the image inside width by height and keeps the aspect ratio, so
                    // 4000x3000 into 800x800 gives 800x600. Crop then limits it to that box.
                    image.Resize(width, height);
                    image.Crop(width, height);
                    // Overwrites the original source file.
                    await image.WriteAsync(new FileInfo(sourceFilePath), token);
                }

            }
        }

        public async Task CropAsync(string sourceFilePath, string targetFilePath, Size size, CancellationToken token)
        {
            if(File.Exists(sourceFilePath) == false)
                throw new FileNotFoundException($"File {sourceFilePath} not found.",sourceFilePath);
            if(size.Width < 0 || size.Height < 0)
                throw new ArgumentOutOfRangeException($"The given size has negative values. Ensure width and height are between {0u} and {uint.MaxValue}");
            // An existing target is deleted before the source is loaded, so it is gone even if
            // loading fails.
            if (File.Exists(targetFilePath))
                File.Delete(targetFilePath);
            using (var image = new MagickImage(sourceFilePath))
            {
                var imageCopy = image.Clone();
                var width = Convert.ToUInt32(size.Width);
                var height = Convert.ToUInt32(size.Height);
                imageCopy.Resize(width, height);
                imageCopy.Crop(width, height);
                await imageCopy.WriteAsync(new FileInfo(targetFilePath), token);
            }
        }
    }
}
