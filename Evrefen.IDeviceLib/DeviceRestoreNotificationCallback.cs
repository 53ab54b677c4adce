using System.Runtime.InteropServices;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// Native DFU/recovery callback. Keep a reference to the delegate while it is registered.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void DeviceRestoreNotificationCallback(ref AMRecoveryDevice callback_info);
}
