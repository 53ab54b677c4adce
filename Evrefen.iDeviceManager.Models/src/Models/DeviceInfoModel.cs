/*
 * Plain data holder for a device's UUID, name and integer connection type.
 */
namespace Evrefen.iDeviceManager.Models
{
    public sealed class DeviceInfoModel
    {
        public string UUID { get; set; }
        public string Name { get; set; }
        public int ConnectionType { get; set; }
    }
}
