/*
 * Shake-hands payload carrying a DeviceInfo plus app version and build strings.
 */
using Evrefen.Shared.Data;
using Evrefen.Shared.Net;

namespace Evrefen.Shared.Data
{
    public class ShakeHandsRequest
    {
        public DeviceInfo DeviceInfo { get; set; }

        public string AppVersion { get; set; }

        public string AppBuild { get; set; }
    }
}
