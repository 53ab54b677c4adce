// Stand-in for imobiledevice-net's iMobileDevice.Afc API (the phone is a host): serves <EVREFEN_PHONE_ROOT>/var/mobile/Media.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;
using iMobileDevice.iDevice;
using iMobileDevice.Lockdown;

namespace iMobileDevice.Afc
{
    public enum AfcError
    {
        Success = 0,
        UnknownError = 1,
        InvalidArg = 7,
        ObjectNotFound = 8,
        IoError = 10
    }

    public static class AfcErrorExtensions
    {
        public static bool IsError(this AfcError value) => value != AfcError.Success;

        public static void ThrowOnError(this AfcError value)
        {
            if (value.IsError())
                throw new AfcException(value);
        }
    }

    public class AfcException : Exception
    {
        public AfcError ErrorCode { get; }

        public AfcException(AfcError error) : base($"An Afc error occurred. The error code was {error}")
        {
            ErrorCode = error;
        }
    }

    public class AfcClientHandle : SafeHandle
    {
        internal string Root { get; set; }

        public AfcClientHandle() : base(IntPtr.Zero, true)
        {
        }

        public override bool IsInvalid => handle == IntPtr.Zero;

        internal void Open() => SetHandle(new IntPtr(1));

        protected override bool ReleaseHandle() => true;
    }

    public partial interface IAfcApi
    {
        AfcError afc_client_new(iDeviceHandle device, LockdownServiceDescriptorHandle service, out AfcClientHandle client);
        AfcError afc_get_device_info(AfcClientHandle client, out ReadOnlyCollection<string> deviceInformation);
    }

    public partial class AfcApi : IAfcApi
    {
        private readonly ILibiMobileDevice _parent;

        public AfcApi(ILibiMobileDevice parent)
        {
            _parent = parent;
        }

        public AfcError afc_client_new(iDeviceHandle device, LockdownServiceDescriptorHandle service, out AfcClientHandle client)
        {
            client = new AfcClientHandle { Root = LibiMobileDevice.MediaRoot };
            if (device == null || device.IsInvalid || service == null || service.IsInvalid)
                return AfcError.InvalidArg;
            client.Open();
            return AfcError.Success;
        }

        /// <summary>
        /// Key/value pairs: Model, FSTotalBytes and FSFreeBytes (of the disk that holds the phone folder).
        /// </summary>
        public AfcError afc_get_device_info(AfcClientHandle client, out ReadOnlyCollection<string> deviceInformation)
        {
            if (client == null || client.IsInvalid)
            {
                deviceInformation = new ReadOnlyCollection<string>(new string[0]);
                return AfcError.InvalidArg;
            }
            var drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(client.Root)));
            deviceInformation = new ReadOnlyCollection<string>(new[]
            {
                "Model", "iPhone",
                "FSTotalBytes", drive.TotalSize.ToString(),
                "FSFreeBytes", drive.AvailableFreeSpace.ToString(),
                "FSBlockSize", "4096"
            });
            return AfcError.Success;
        }
    }
}
