namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// The music, video and ringtone database of the device (MediaLibrary.sqlitedb).
    /// </summary>
    public partial class Device
    {
        private DeviceMedia _multiMedia;

        public DeviceMedia MultiMedia
        {
            get { return _multiMedia ?? (_multiMedia = new DeviceMedia(this, TempPath)); }
        }
    }
}
