namespace Evrefen.IDeviceLib
{
    public partial class Device
    {
        private DeviceWhatsApp _whatsApp;

        public DeviceWhatsApp WhatsApp
        {
            get { return _whatsApp ?? (_whatsApp = new DeviceWhatsApp(this, TempPath)); }
        }

        public bool IsWhatsAppInstalled
        {
            // IsConnected is checked first, so the WhatsApp object is neither created nor queried
            // while no device is connected.
            get { return IsConnected && WhatsApp.IsAccessible; }
        }
    }
}
