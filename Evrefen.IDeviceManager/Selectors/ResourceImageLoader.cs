namespace Evrefen.iDeviceManager.Selectors
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Media.Imaging;
    using Evrefen.App;
    using Evrefen.Diagnostics;

    /// <summary>
    /// Provides methods to support loading of images from a path to being placed to
    /// the image ressources
    /// </summary>
    public sealed class ResourceImageLoader
    {
        /// <summary>
        /// Stores the logger given into the constructor
        /// </summary>
        private readonly ILogging _logging;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceImageLoader"/> class.
        /// </summary>
        /// <param name="logging">Used to log information about the process</param>
        public ResourceImageLoader(ILogging logging)
        {
            _logging = logging;
        }

        /// <summary>
        /// Loads the image from the specified file path
        /// </summary>
        /// <param name="filePath">Path of the image on the disk</param>
        /// <returns>BitmapImage containing image from file, otherwise a default file image</returns>
        /// <exception cref="ArgumentNullException">When the parameters are invalid</exception>
        public BitmapImage LoadImage(string filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException("filePath");
            }

            BitmapImage imageSource;
            if (File.Exists(filePath))
            {
                imageSource = CreateBitmapImage(filePath);
            }
            else
            {
                imageSource = LoadFallbackImage(filePath);
            }

            return imageSource;
        }

        /// <summary>
        /// Creates bitmap source of the image in the file with the given <paramref name="filePath"/>
        /// </summary>
        /// <param name="filePath">File name of the image to get loaded. Shouldn't be null</param>
        /// <returns>Bitmap source containing the image</returns>
        private BitmapImage CreateBitmapImage(string filePath)
        {
            var imageSource = new BitmapImage();
            try
            {
                imageSource.BeginInit();
                imageSource.CacheOption = BitmapCacheOption.OnLoad;
                // The file is copied into memory and OnLoad decodes it at EndInit, so the image
                // never depends on the file handle, which the using block closes first.
                imageSource.StreamSource = new MemoryStream();

                using (var fileStream = new FileStream(filePath, FileMode.Open))
                {
                    try
                    {
                        fileStream.CopyTo(imageSource.StreamSource);
                        // The copy leaves the position at the end; without rewinding, the decoder
                        // would read nothing.
                        imageSource.StreamSource.Position = 0;
                    }
                    catch (FileFormatException e)
                    {
                        _logging.Error(e);
                        // Returning here still runs the finally block, which ends initialisation
                        // and freezes the image.
                        return imageSource;
                    }
                }
            }
            catch (Exception e)
            {
                _logging.Error($"CreateBitmapImage: FileFormatException for file {filePath}", e);
                // The replacement is already frozen, which is why the finally block checks
                // IsFrozen before calling EndInit.
                imageSource = LoadFallbackImage(filePath);
            }
            finally
            {
                if (!imageSource.IsFrozen)
                {
                    try
                    {
                        imageSource.EndInit();
                        // Freezing lets the image be used from threads other than the one that created
                        // it.
                        imageSource.Freeze();
                    }
                    catch (Exception e)
                    {
                        _logging.Error($"CreateBitmapImage: could not decode file {filePath}", e);
                        imageSource = LoadFallbackImage(filePath);
                    }
                }
            }

            return imageSource;
        }
        
        /// <summary>
        /// Loads the fall back image from the specified file path
        /// </summary>
        /// <param name="filePath">File name of the image to get loaded. Could be null in this case default image will be loaded</param>
        /// <returns>BitmapImage containing image from file, otherwise a default file image</returns>
        public BitmapImage LoadFallbackImage(string filePath)
        {
            var imageSource = new BitmapImage();
            try
            {
                imageSource.BeginInit();
                imageSource.CacheOption = BitmapCacheOption.OnLoad;
                var path = "pack://application:,,,/Assets/file.png";
                // Null, empty or whitespace paths always get the generic file icon.
                if (!string.IsNullOrWhiteSpace(filePath))
                {
                    var extension = Path.GetExtension(filePath);
                    // Path.GetExtension keeps the dot, so "photo.jpg" becomes ".JPG"; the ordinal
                    // comparison below only matches list entries written that way.
                    extension = extension.ToUpper();
                    // Checks run in the order image, video, contacts, and the first match wins; no
                    // match keeps the generic file icon.
                    if (SupportedFiles.ImageFormats.Any(i => string.Equals(i, extension))) path = "pack://application:,,,/Assets/picture.png";
                    else if (SupportedFiles.VideoFormats.Any(i => string.Equals(i, extension))) path = "pack://application:,,,/Assets/video.png";
                    else if (SupportedFiles.ContactsFormats.Any(i => string.Equals(i, extension))) path = "pack://application:,,,/Assets/vcard.png";
                }

                imageSource.UriSource = new Uri(path);
            }
            catch (Exception e)
            {
                // This is fallback image shown in the grid view. No need to show messagebox
                _logging.Error(e);
                imageSource.UriSource = new Uri("pack://application:,,,/Assets/file.png");
            }
            finally
            {
                imageSource.EndInit();
                imageSource.Freeze();
            }

            return imageSource;
        }
    }
}
