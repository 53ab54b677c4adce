namespace Evrefen.IDeviceLib
{
    public partial class Device
    {
        private DeviceIManager _iManager;

        /// <summary>
        /// The maker's phone app (iManager), read through the phone connection.
        /// </summary>
        public DeviceIManager IManager
        {
            get { return _iManager ?? (_iManager = new DeviceIManager(this, TempPath)); }
        }

        /// <summary>
        /// The app's own identifier, sent with every file for it; null without the app.
        /// </summary>
        public string UniqueIManagerId
        {
            get { return IManager.IsAccessible ? IManager.AppInfo.UniqueIdentifier : null; }
        }
    }
}
