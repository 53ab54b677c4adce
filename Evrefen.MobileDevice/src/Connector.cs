namespace Evrefen.MobileDevice
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using iMobileDevice;
    using iMobileDevice.iDevice;
    using iMobileDevice.Lockdown;
    using iMobileDevice.Plist;

    /// <summary>
    /// Lists the connected devices through lockdown; a device that is locked or not trusted yet is told by
    /// <see cref="CheckConnectivityState"/>, other lockdown errors are thrown as <see cref="LockdownException"/>.
    /// </summary>
    public sealed class Connector : IConnector
    {
        public IReadOnlyCollection<DeviceInfo> GetDevices(ConnectivityOptions options)
        {
            var api = LibiMobileDevice.Instance;
            var count = 0;
            var result = new List<DeviceInfo>();
            // A failure to list devices gives an empty collection, not an exception.
            if (api.iDevice.idevice_get_device_list(out ReadOnlyCollection<string> udids, ref count).IsError())
                return result.AsReadOnly();

            foreach (var udid in udids)
            {
                iDeviceHandle device = null;
                LockdownClientHandle lockdown = null;
                try
                {
                    // A device that cannot be opened is skipped. A failed handshake or name
                    // lookup, however, throws out of the whole call, so devices already read are
                    // not returned.
                    if (api.iDevice.idevice_new(out device, udid).IsError())
                        continue;
                    api.Lockdown.lockdownd_client_new_with_handshake(device, out lockdown, Services.LockdownLabel).ThrowOnError();
                    api.Lockdown.lockdownd_get_device_name(lockdown, out var name).ThrowOnError();
                    // OsVersion and DeviceType are null when the device has no such value. Every
                    // device is reported as USB.
                    result.Add(new DeviceInfo
                    {
                        UUID = udid,
                        Name = name,
                        OsVersion = GetValue(api, lockdown, "ProductVersion"),
                        DeviceType = GetValue(api, lockdown, "DeviceClass"),
                        ConnectionType = DeviceConnectionType.USB
                    });
                }
                finally
                {
                    // These handles are released for each device, whether the iteration ends
                    // normally, by continue or by an exception.
                    lockdown?.Dispose();
                    device?.Dispose();
                }
            }

            return result.AsReadOnly();
        }

        /// <summary>
        /// A lockdown value as a string; null when the device has none (it is then shown as unknown).
        /// </summary>
        private static string GetValue(ILibiMobileDevice api, LockdownClientHandle lockdown, string key)
        {
            // A failed lookup returns null. The node is disposed once its string has been read.
            if (api.Lockdown.lockdownd_get_value(lockdown, null, key, out PlistHandle node).IsError())
                return null;
            using (node)
            {
                api.Plist.plist_get_string_val(node, out string value);
                return value;
            }
        }

        /// <summary>
        /// None means the handshake succeeded. The three pairing states are returned as values,
        /// while any other lockdown error throws LockdownException and a device that cannot be
        /// opened throws MobileDeviceException.
        /// </summary>
        public ConnectivityState CheckConnectivityState(DeviceInfo device)
        {
            var api = LibiMobileDevice.Instance;
            iDeviceHandle handle = null;
            LockdownClientHandle lockdown = null;
            try
            {
                var deviceError = api.iDevice.idevice_new(out handle, device.UUID);
                if (deviceError.IsError())
                    throw new MobileDeviceException(deviceError);
                var error = api.Lockdown.lockdownd_client_new_with_handshake(handle, out lockdown, Services.LockdownLabel);
                switch (error)
                {
                    case LockdownError.Success:
                        return ConnectivityState.None;
                    case LockdownError.PasswordProtected:
                        return ConnectivityState.PasswordProtected;
                    case LockdownError.PairingDialogResponsePending:
                        return ConnectivityState.PairingDialogResponsePending;
                    case LockdownError.UserDeniedPairing:
                        return ConnectivityState.UserDeniedPairing;
                    default:
                        throw new LockdownException(error);
                }
            }
            finally
            {
                // The lockdown client is released before the device handle it was created on, also
                // when returning or throwing.
                lockdown?.Dispose();
                handle?.Dispose();
            }
        }
    }
}
