namespace Evrefen.IDeviceLib
{
    public partial class Device
    {
        private DeviceRecording _recording;

        public DeviceRecording Recording
        {
            // Created on first access and kept for the life of the Device; it shares the device's
            // TempPath.
            get { return _recording ?? (_recording = new DeviceRecording(this, TempPath)); }
        }
    }
}
