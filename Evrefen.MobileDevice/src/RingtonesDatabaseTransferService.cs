/*
 * Copies the device's Ringtones.plist, kept under /iTunes_Control/iTunes, to a local folder and
 * back, using the base class's transfer helpers. Both directions require a non-null device.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.MobileDevice
{
    internal sealed class RingtonesDatabaseTransferService : DatabaseTransferService, IDatabaseTransfer
    {
        const string Ringtonesdirectory = "/iTunes_Control/iTunes";
        const string DataBaseFileName = "Ringtones.plist";

        internal RingtonesDatabaseTransferService(IFileSystem mobileFileSystem)
            : base(mobileFileSystem)
        {
        }

        async Task<string> IDatabaseTransfer.DownloadAsync(DeviceInfo deviceInfo,
            string destinationPath, CancellationToken token)
        {
            if (deviceInfo == null)
            {
                throw new ArgumentNullException(nameof(deviceInfo));
            }

            var files = new List<FileInfo>
            {
                CreateDatabaseFileInfo(Ringtonesdirectory, DataBaseFileName)
            };

            await LoadDatabaseFilesAsync(deviceInfo, files, destinationPath, token);
            // The token can cancel this short pause, in which case a TaskCanceledException is
            // thrown.
            await Task.Delay(200, token);
            // The returned path is built from destinationPath and the file name; the code does not
            // check that the file exists.
            var filePath = Path.Combine(destinationPath, DataBaseFileName);

            return filePath;
        }
        
        async Task IDatabaseTransfer.UploadAsync(DeviceInfo deviceInfo, string sourceFilePath, CancellationToken token)
        {
            if (deviceInfo == null)
            {
                throw new ArgumentNullException(nameof(deviceInfo));
            }            
            var file = CreateDatabaseFileInfo(Ringtonesdirectory, DataBaseFileName);
            // The upload writes the given local file to the same device location that the download
            // reads from.
            await SaveDatabaseFilesAsync(deviceInfo, sourceFilePath, file, token);
        }
    }
}
