namespace Evrefen.IDeviceLib
{
    public partial class Device
    {
        private DeviceShortMessage _shortMessage;

        public DeviceShortMessage ShortMessage
        {
            // Created on first access and kept for the life of the Device; it shares the device's
            // TempPath.
            get { return _shortMessage ?? (_shortMessage = new DeviceShortMessage(this, TempPath)); }
        }
    }
}
