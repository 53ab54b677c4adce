/*
 * Maps a file name to the DisplayType reported by the file object that the app's local folder
 * returns for that name. Answers are cached in the shared ICache per extension. Both the cache
 * lookup and the folder call run synchronously inside the binding call. An error is logged and the
 * binding gets null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Unity;
using Evrefen.App;
using Evrefen.Caching;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.MVVM;
using Path = System.IO.Path;

namespace Evrefen.iDeviceManager.Converters
{
    public class FileTypeConverter : IValueConverter
    {
        private readonly ICache _typeCache;

        public FileTypeConverter()
        {
            _typeCache = ViewModelLocator.UnityContainer.Resolve<ICache>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo language)
        {
            if (value == null)
            {
                return null;
            }

            string type = null;

            try
            {
                string extension = Path.GetExtension(value.ToString());
                // The key holds only the extension, so the first name seen for an extension
                // decides the text that every later name with that extension receives.
                string cacheKey = CreateCacheKey(extension);

                type = AsyncUtil.RunSync(async () =>
                {
                    var fileType = await _typeCache.GetAsync<string>(cacheKey);

                    if (fileType == null)
                    {
                        // GetFileType is given the whole file name, not just the extension, and
                        // that name is what is passed to the local folder.
                        fileType = GetFileType(value.ToString());
                        await _typeCache.PutAsync(cacheKey, fileType);
                    }

                    return fileType;
                });
            }
            catch (Exception e)
            {
                ViewModelLocator.UnityContainer.Resolve<ILogging>().Error(e);
            }

            return type;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo language)
        {
            throw new System.NotImplementedException();
        }

        private string GetFileType(string fileName)
        {
            if (fileName == null)
            {
                return string.Empty;
            }

            var systemConfiguration = ViewModelLocator.UnityContainer.Resolve<SystemConfiguration>();
            // The code blocks on the async folder call, then returns the DisplayType of the file
            // it gets back.
            var file = systemConfiguration.LocalFolder.CreateFileAsync(fileName).GetAwaiter().GetResult();

            return file.DisplayType;
        }

        private string CreateCacheKey(string extension)
        {
            return $"{nameof(FileTypeConverter)}~{extension}";
        }
    }
}
