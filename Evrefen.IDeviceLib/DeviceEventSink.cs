using System;
using System.Runtime.InteropServices;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// Native callback of AMDListenForNotifications: the posted notification name and the user data.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void DeviceEventSink(IntPtr notification, IntPtr userdata);
}
