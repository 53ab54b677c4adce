// Stand-in for imobiledevice-net's iMobileDevice.iDevice API (the phone is a host): the device in EVREFEN_PHONE_ROOT.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;

namespace iMobileDevice.iDevice
{
    public enum iDeviceError
    {
        Success = 0,
        InvalidArg = -1,
        UnknownError = -2,
        NoDevice = -3,
        NotEnoughData = -4,
        SslError = -6,
        Timeout = -7
    }

    public static class iDeviceErrorExtensions
    {
        public static bool IsError(this iDeviceError value) => value != iDeviceError.Success;

        public static void ThrowOnError(this iDeviceError value)
        {
            if (value.IsError())
                throw new iDeviceException(value);
        }
    }

    public class iDeviceException : Exception
    {
        public iDeviceError ErrorCode { get; }

        public iDeviceException(iDeviceError error) : base($"An iDevice error occurred. The error code was {error}")
        {
            ErrorCode = error;
        }
    }

    public class iDeviceHandle : SafeHandle
    {
        internal string Udid { get; set; }

        public ILibiMobileDevice Api { get; internal set; }

        public iDeviceHandle() : base(IntPtr.Zero, true)
        {
        }

        public override bool IsInvalid => handle == IntPtr.Zero;

        internal void Open() => SetHandle(new IntPtr(1));

        protected override bool ReleaseHandle() => true;
    }

    public interface IiDeviceApi
    {
        ILibiMobileDevice Parent { get; }
        iDeviceError idevice_new(out iDeviceHandle device, string udid);
        iDeviceError idevice_get_device_list(out ReadOnlyCollection<string> devices, ref int count);
    }

    public class iDeviceApi : IiDeviceApi
    {
        public ILibiMobileDevice Parent { get; }

        public iDeviceApi(ILibiMobileDevice parent)
        {
            Parent = parent;
        }

        /// <summary>
        /// Opens the device whose udid is the name of the phone folder (a null udid takes it too).
        /// </summary>
        public iDeviceError idevice_new(out iDeviceHandle device, string udid)
        {
            device = new iDeviceHandle { Api = Parent };
            if (!Directory.Exists(LibiMobileDevice.Root) || (udid != null && udid != LibiMobileDevice.Udid))
                return iDeviceError.NoDevice;
            device.Udid = LibiMobileDevice.Udid;
            device.Open();
            return iDeviceError.Success;
        }

        /// <summary>
        /// Lists at most the phone folder's udid, where the real call lists every device attached
        /// through usbmuxd.
        /// </summary>
        public iDeviceError idevice_get_device_list(out ReadOnlyCollection<string> devices, ref int count)
        {
            var list = Directory.Exists(LibiMobileDevice.MediaRoot) ? new[] { LibiMobileDevice.Udid } : new string[0];
            devices = new ReadOnlyCollection<string>(list);
            count = list.Length;
            return list.Length == 0 ? iDeviceError.NoDevice : iDeviceError.Success;
        }
    }
}
