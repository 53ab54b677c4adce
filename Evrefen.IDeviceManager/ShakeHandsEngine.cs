using System.Threading.Tasks;
using Evrefen.Shared.Data;

namespace Evrefen.IDeviceManager
{
    /// <summary>
    /// The hand-shake with the iManager app on the device over the local network (port
    /// Evrefen.Shared.Net.Defaults.ShakeHandsPort). The app is a host this program cannot start:
    /// until it answers, IsConnected stays false and AppInfo null.
    /// </summary>
    public class ShakeHandsEngine
    {
        private readonly Frame _frame;

        public ShakeHandsEngine(Frame frame)
        {
            _frame = frame;
        }

        public bool IsConnected
        {
            get { return AppInfo != null; }
        }

        public DeviceInfo AppInfo { get; private set; }

        /// <summary>
        /// Starts listening for the app; no app answers here.
        /// </summary>
        public Task Start()
        {
            return Task.FromResult(0);
        }
    }
}
