namespace Evrefen.MobileDevice
{
    using System;
    using iMobileDevice;
    using iMobileDevice.Afc;
    using iMobileDevice.iDevice;
    using iMobileDevice.Lockdown;

    /// <summary>
    /// The handles of one AFC (file service) connection to a device, opened as DeviceDetailsService opens them and
    /// released in reverse order.
    /// </summary>
    internal sealed class AfcSession : IDisposable
    {
        private iDeviceHandle _device;
        private LockdownClientHandle _lockdown;
        private LockdownServiceDescriptorHandle _service;

        public AfcClientHandle Client { get; private set; }

        public IAfcApi Afc => LibiMobileDevice.Instance.Afc;

        /// <summary>
        /// Either returns a fully opened session or throws. On any failure the handles opened so
        /// far are released before the exception is rethrown.
        /// </summary>
        public static AfcSession Open(DeviceInfo device)
        {
            if (device == null)
            {
                throw new ArgumentNullException(nameof(device));
            }

            var session = new AfcSession();
            try
            {
                var api = LibiMobileDevice.Instance;
                var deviceError = api.iDevice.idevice_new(out session._device, device.UUID);
                if (deviceError.IsError())
                {
                    throw new MobileDeviceException(deviceError);
                }

                api.Lockdown.lockdownd_client_new_with_handshake(session._device, out session._lockdown, Services.LockdownLabel).ThrowOnError();
                api.Lockdown.lockdownd_start_service(session._lockdown, Services.Afc, out session._service).ThrowOnError();
                var afcError = api.Afc.afc_client_new(session._device, session._service, out var client);
                // Client is assigned before the error check so Dispose also releases a handle
                // returned by a failed afc_client_new.
                session.Client = client;
                if (afcError != AfcError.Success)
                {
                    throw new MobileDeviceException(MobileDeviceError.UnknownError);
                }

                return session;
            }
            catch
            {
                session.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Any handle may still be null when Open failed partway, which is why each one is
        /// null-checked.
        /// </summary>
        public void Dispose()
        {
            _service?.Dispose();
            _lockdown?.Dispose();
            Client?.Dispose();
            _device?.Dispose();
        }
    }
}
