using System.Threading.Tasks;

namespace Evrefen.MobileDevice
{
    /// <summary>
    /// Reads the details of a connected device.
    /// </summary>
    public interface IDeviceDetailsService
    {
        Task<DeviceDetails> GetAsync(DeviceInfo device);
    }
}
