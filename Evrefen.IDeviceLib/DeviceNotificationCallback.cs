using System.Runtime.InteropServices;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// Native attach/detach callback. Keep a reference to the delegate while it is registered.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void DeviceNotificationCallback(ref AMDeviceNotificationCallbackInfo callback_info);
}
