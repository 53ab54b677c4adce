using System;
using System.IO;
using System.Threading.Tasks;
using Claunia.PropertyList;
using Evrefen.Configuration;
using Unity;
using FileInfo = Evrefen.MobileDevice.FileInfo;

namespace Evrefen.iDeviceManager
{
    public sealed partial class DevicePhotoProvider
    {
        private const string ThumbnailConfigurationPath = "/PhotoData/Thumbnails";
        private const string ThumbnailConfigurationName = "thumbnailConfiguration";
        private const string ThumbnailFormatKey = "PLThumbnailManagerThumbnailFormatKey";

        /// <summary>
        /// The device's thumbnail file: each photo has its thumbnail as "{format}.JPG" in a folder of its own
        /// under /PhotoData/Thumbnails/V2; the format (5005, older devices 5003) is named in the device's
        /// thumbnailConfiguration plist. Without it 5005 is taken.
        /// </summary>
        private async Task<Data.FileInfo> GetThumbnailFileNameAsync()
        {
            long format = 5005;
            var configuration = new FileInfo { Path = ThumbnailConfigurationPath, Name = ThumbnailConfigurationName };
            var localFile = Path.Combine(_container.Resolve<SystemConfiguration>().TempFolder.Path, $"{_deviceInfo.UUID}-{ThumbnailConfigurationName}");
            try
            {
                await _fileSystem.CopyFileToAsync(_deviceInfo, configuration, localFile, _cancellationToken);
                if (File.Exists(localFile)
                    && PropertyListParser.Parse(File.ReadAllBytes(localFile)) is NSDictionary plist
                    && plist.TryGetValue(ThumbnailFormatKey, out var value) && value is NSNumber number)
                {
                    format = number.ToLong();
                }
            }
            catch (Exception e)
            {
                _logging.Error(e);
            }

            return new Data.FileInfo { Path = "/PhotoData/Thumbnails/V2", Name = $"{format}.JPG" };
        }
    }
}
