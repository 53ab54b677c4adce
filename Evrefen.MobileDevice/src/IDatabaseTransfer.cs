using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.MobileDevice
{
    /// <summary>
    /// Copies a database of the device into a local folder and back.
    /// </summary>
    public interface IDatabaseTransfer
    {
        Task<string> DownloadAsync(DeviceInfo deviceInfo, string destinationPath, CancellationToken token);

        Task UploadAsync(DeviceInfo deviceInfo, string sourceFilePath, CancellationToken token);
    }
}
