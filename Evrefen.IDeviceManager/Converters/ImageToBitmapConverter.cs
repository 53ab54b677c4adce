/*
 * Produces a thumbnail BitmapImage for a bound ImageModel. A video is reduced to one extracted
 * frame, and a high-efficiency image is first converted to a temporary JPG. The picture is then
 * re-encoded as JPEG into a frozen in-memory bitmap. Results are cached in the shared ICache by
 * file path. When anything throws, the error is logged and a generic icon chosen by extension is
 * returned instead, and that icon is cached too. All async work runs synchronously so the binding
 * gets the image directly.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Unity;
using Evrefen.App;
using Evrefen.Caching;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.MVVM;
using Evrefen.iDeviceManager.Models;
using Evrefen.IO;
using Evrefen.Media;
using Constants = Evrefen.App.Constants;
using Path = System.IO.Path;

namespace Evrefen.iDeviceManager.Converters
{
    public class ImageToBitmapConverter : IValueConverter
    {
        private readonly ICache _bitmapCache;
        private readonly IHighEfficiencyImageFileConverter _highEfficiencyImageFileConverter;
        private readonly IVideoConverter _videoFileConverter;
        private readonly SystemConfiguration _systemConfiguration;

        public ImageToBitmapConverter()
        {
            _highEfficiencyImageFileConverter = ViewModelLocator.UnityContainer.Resolve<IHighEfficiencyImageFileConverter>();
            _videoFileConverter = ViewModelLocator.UnityContainer.Resolve<IVideoConverter>();
            _systemConfiguration = ViewModelLocator.UnityContainer.Resolve<SystemConfiguration>();
            _bitmapCache = ViewModelLocator.UnityContainer.Resolve<ICache>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo language)
        {
            // Anything that is not an ImageModel, including null, gets this empty image rather
            // than null.
            BitmapImage image = new BitmapImage();

            try
            {
                ImageModel model = value as ImageModel;

                if (model == null)
                {
                    return image;
                }

                // The key is the full file path, so each file is converted once and then served
                // from the cache.
                string cacheKey = CreateCacheKey(model.FilePath);

                image = AsyncUtil.RunSync(async () =>
                {
                    var bitmapImage = await _bitmapCache.GetAsync<BitmapImage>(cacheKey);

                    if (bitmapImage == null)
                    {
                        // GetImageFileStream returns null when the model has no path, and that
                        // null is the value this branch yields.
                        bitmapImage = await GetImageFileStream(model);
                        await _bitmapCache.PutAsync(cacheKey, bitmapImage);
                    }

                    return bitmapImage;
                });
            }
            catch (Exception e)
            {
                ViewModelLocator.UnityContainer.Resolve<ILogging>().Error(e);

                // The fallback icon is picked from value's ToString text, so it depends on what
                // ImageModel's string form ends with.
                image = LoadFallbackImage(value?.ToString());
            }

            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo language)
        {
            throw new System.NotImplementedException();
        }

        private BitmapImage LoadFallbackImage(string originalSource)
        {
            Uri fallbackImageUri = new Uri(@"pack://application:,,,/Assets/file.png");
            var source = new BitmapImage();

            try
            {
                if (!string.IsNullOrWhiteSpace(originalSource))
                {
                    string extension = Path.GetExtension(originalSource).ToUpper();
                    if (SupportedFiles.ImageFormats.Any(i => i == extension))
                    {
                        fallbackImageUri = new Uri(@"pack://application:,,,/Assets/picture.png");
                    }
                    else if (SupportedFiles.VideoFormats.Any(i => i == extension))
                    {
                        fallbackImageUri = new Uri(@"pack://application:,,,/Assets/video.png");
                    }
                    else if (SupportedFiles.ContactsFormats.Any(i => i == extension))
                    {
                        fallbackImageUri = new Uri(@"pack://application:,,,/Assets/vcard.png");
                    }
                }

                // The key is the pack URI's path, e.g. "/Assets/video.png", so each icon image is
                // loaded once and then reused.
                string cacheKey = CreateCacheKey(fallbackImageUri.AbsolutePath);

                source = AsyncUtil.RunSync(async () =>
                {
                    var bitmapImage = await _bitmapCache.GetAsync<BitmapImage>(cacheKey);

                    if (bitmapImage == null)
                    {
                        bitmapImage = new BitmapImage(fallbackImageUri);
                        // Frozen before caching so the shared bitmap can be read from threads
                        // other than the one that created it.
                        bitmapImage.Freeze();
                        await _bitmapCache.PutAsync(cacheKey, bitmapImage);
                    }

                    return bitmapImage;
                });
            }
            catch (Exception e)
            {
                ViewModelLocator.UnityContainer.Resolve<ILogging>().Error(e);
            }

            return source;
        }

        private async Task<BitmapImage> GetImageFileStream(ImageModel model)
        {
            if (model?.FilePath == null)
            {
                return null;
            }

            string imageFilePath = model.FilePath;
            string convertedJpgPath = null;

            // The extension is upper-cased for the exact SupportedFiles match; a null Extension
            // throws here, and Convert then falls back to an icon.
            string extension = model.Extension.ToUpper();

            if (SupportedFiles.VideoFormats.Any(e => e.Equals(extension)))
            {
                // The path returned by the extractor replaces the source path, so the frame is
                // loaded instead of the video.
                imageFilePath = await _videoFileConverter.ExtractImageAsync(model.FilePath, 1);
            }
            else if (SupportedFiles.HighEfficiencyImageFormats.Any(e => e.Equals(extension)))
            {
                // A random base name, with the JPG extension added.
                string jpg = Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + Constants.JpgFileExtension;
                var imageFile = await _systemConfiguration.TempFolder.CreateFileAsync(jpg);

                // The conversion writes into the new temporary file, which then becomes the source
                // to load.
                _highEfficiencyImageFileConverter.ToJpg(model.FilePath, imageFile.FilePath);

                imageFilePath = imageFile.FilePath;
                convertedJpgPath = imageFile.FilePath;

            }

            // Every branch, a plain image included, is decoded through StorageImageFile and later
            // re-encoded as JPEG.
            StorageImageFile image = await StorageImageFile.GetImageAsync(await StorageFile.GetFileFromPathAsync(imageFilePath), false);

            BitmapImage bitmap = ConvertImage(image.Image);

            // Only a temporary JPG made here is removed, and the decoded image is disposed before
            // the delete.
            if (convertedJpgPath != null)
            {
                image.Image.Dispose();
                File.Delete(convertedJpgPath);
            }

            return bitmap;
        }

        private BitmapImage ConvertImage(Image image)
        {
            // The stream is not disposed here because it becomes the bitmap's StreamSource.
            MemoryStream ms = new MemoryStream();

            image.Save(ms, ImageFormat.Jpeg);

            return ConvertImageStream(ms);
        }

        private BitmapImage ConvertImageStream(Stream image)
        {
            BitmapImage imageSource = new BitmapImage();

            imageSource.BeginInit();
            // Rewinds the stream to the start, since Save left its position at the end.
            image.Seek(0, SeekOrigin.Begin);
            imageSource.StreamSource = image;
            imageSource.CacheOption = BitmapCacheOption.Default;
            imageSource.EndInit();

            // Freezing makes the bitmap read-only and readable from other threads, which lets it
            // be cached and shared.
            imageSource.Freeze();

            return imageSource;
        }

        private string CreateCacheKey(string filePath)
        {
            return $"{nameof(ImageToBitmapConverter)}~{filePath}";
        }
    }
}
