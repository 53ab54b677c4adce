namespace Evrefen.IDeviceLib
{
    public partial class Device
    {
        private DeviceNote _note;

        public DeviceNote Note
        {
            // Created once per Device on first access, using the device temp path.
            get { return _note ?? (_note = new DeviceNote(this, TempPath)); }
        }
    }
}
