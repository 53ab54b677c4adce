using System;
using System.Runtime.InteropServices;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// A native CFArrayRef as the CoreFoundation calls pass it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct __CFArray
    {
        public IntPtr Handle;
    }
}
