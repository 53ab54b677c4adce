/*
 * Cdecl function-pointer type through which native code reports device notification info by
 * reference.
 */
using System.Runtime.InteropServices;

namespace Evrefen.IPhoneLib
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void DeviceNotificationCallback(ref AMDeviceNotificationCallbackInfo callback_info);
}
