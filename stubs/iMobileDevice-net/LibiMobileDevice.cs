// Stand-in for imobiledevice-net's LibiMobileDevice/ILibiMobileDevice (the phone is a host): the API entry point.
using System;
using System.IO;
using iMobileDevice.Afc;
using iMobileDevice.iDevice;
using iMobileDevice.Lockdown;
using iMobileDevice.Plist;

namespace iMobileDevice
{
    public interface ILibiMobileDevice
    {
        IiDeviceApi iDevice { get; }
        ILockdownApi Lockdown { get; }
        IAfcApi Afc { get; }
        IPlistApi Plist { get; }
    }

    public class LibiMobileDevice : ILibiMobileDevice
    {
        public static ILibiMobileDevice Instance { get; } = new LibiMobileDevice();

        public IiDeviceApi iDevice { get; }
        public ILockdownApi Lockdown { get; }
        public IAfcApi Afc { get; }
        public IPlistApi Plist { get; }

        private LibiMobileDevice()
        {
            iDevice = new iDeviceApi(this);
            Lockdown = new LockdownApi(this);
            Afc = new AfcApi(this);
            Plist = new PlistApi(this);
        }

        /// <summary>
        /// The phone folder (EVREFEN_PHONE_ROOT, else the current folder).
        /// </summary>
        internal static string Root
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("EVREFEN_PHONE_ROOT");
                return string.IsNullOrEmpty(root) ? Directory.GetCurrentDirectory() : root;
            }
        }

        /// <summary>
        /// The udid of the one device: the name of the phone folder.
        /// </summary>
        internal static string Udid => new DirectoryInfo(Root).Name;

        internal static string MediaRoot => Path.Combine(Root, "var", "mobile", "Media");
    }
}
