namespace Evrefen.IDeviceLib
{
    public partial class Device
    {
        private DevicePhoto _photo;

        public DevicePhoto Photo
        {
            // Created once per Device on first access. Thumbnails go to a "Thumbnails" folder
            // inside the temp path.
            get { return _photo ?? (_photo = new DevicePhoto(this, TempPath, System.IO.Path.Combine(TempPath, "Thumbnails"))); }
        }
    }
}
