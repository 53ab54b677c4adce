using System.Collections.Generic;

namespace Evrefen.MobileDevice
{
    /// <summary>
    /// Lists the connected devices and checks whether one can be used.
    /// </summary>
    public interface IConnector
    {
        IReadOnlyCollection<DeviceInfo> GetDevices(ConnectivityOptions options);

        ConnectivityState CheckConnectivityState(DeviceInfo device);
    }
}
