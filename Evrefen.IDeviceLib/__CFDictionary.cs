using System;
using System.Runtime.InteropServices;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// A native CFDictionaryRef as the CoreFoundation calls pass it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct __CFDictionary
    {
        public IntPtr Handle;
    }
}
