/*
 * Turns a file name or path into a generic icon chosen by its extension: a picture, video, vCard
 * or plain file image. Icons are kept in the shared ICache under one key per extension, so every
 * file with the same extension reuses the bitmap built for the first one. The async cache calls
 * run synchronously because a binding needs its result at once. Any failure is logged and the
 * binding gets null.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Unity;
using Evrefen.App;
using Evrefen.Caching;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.MVVM;

namespace Evrefen.iDeviceManager.Converters
{
    public class FileIconConverter : IValueConverter
    {
        private readonly ICache _bitmapCache;
        private readonly ILogging _logging;

        public FileIconConverter()
        {
            // Both services come from the application's Unity container, because WPF builds
            // converters through their parameterless constructor.
            _bitmapCache = ViewModelLocator.UnityContainer.Resolve<ICache>();
            _logging = ViewModelLocator.UnityContainer.Resolve<ILogging>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo language)
        {
            if (value == null)
            {
                return null;
            }

            BitmapImage image = null;

            try
            {
                string source = value.ToString();
                string extension = System.IO.Path.GetExtension(source);
                // The key holds the raw extension, e.g. "FileIconConverter~.JPG", so "a.JPG" and
                // "a.jpg" get separate entries, and all names without an extension share the key
                // for an empty extension.
                string cacheKey = CreateCacheKey(extension);

                image = AsyncUtil.RunSync(async () =>
                {
                    var bitmapImage = await _bitmapCache.GetAsync<BitmapImage>(cacheKey);

                    if (bitmapImage == null)
                    {
                        bitmapImage = LoadFallbackImage(extension);
                        await _bitmapCache.PutAsync(cacheKey, bitmapImage);
                    }

                    return bitmapImage;
                });
            }
            catch (Exception e)
            {
                ViewModelLocator.UnityContainer.Resolve<ILogging>().Error(e);
            }

            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo language)
        {
            throw new System.NotImplementedException();
        }

        private BitmapImage LoadFallbackImage(string extension)
        {
            Uri fallbackImageUri = new Uri(@"pack://application:,,,/Assets/file.png");
            var source = new BitmapImage();

            try
            {
                if (!string.IsNullOrWhiteSpace(extension))
                {
                    // The SupportedFiles lists are matched by exact equality against this
                    // upper-cased text, which still includes the dot that Path.GetExtension keeps.
                    extension = extension.ToUpper();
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

                // If building the bitmap throws, the empty BitmapImage created above is returned
                // instead.
                source = new BitmapImage(fallbackImageUri);

            }
            catch (Exception e)
            {
                _logging.Error(e);
            }

            return source;
        }

        private string CreateCacheKey(string extension)
        {
            return $"{nameof(FileIconConverter)}~{extension}";
        }
    }
}
