using System;

namespace Evrefen.IPhoneLib
{
    /// <summary>
    /// Argument object that contains additional information for a device notification event.
    /// </summary>
    public class DeviceNotificationEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor and never changed.
        /// </summary>
        private readonly AMRecoveryDevice _device;

        #endregion

        /// <summary>
        ///Initializes a new instance of the <see cref="Evrefen.IPhoneLib.DeviceNotificationEventArgs"/> class.
        /// </summary>
        /// <param name="device">The device the notification refers to.</param>
        internal DeviceNotificationEventArgs(AMRecoveryDevice device)
        {
            // Stored as given; a null device is not rejected.
            this._device = device;
        }

        /// <summary>
        /// Internal, so only this assembly can reach the device object that the notification refers
        /// to.
        /// </summary>
        internal AMRecoveryDevice Device
        {
            get { return this._device; }
        }
    }
}
