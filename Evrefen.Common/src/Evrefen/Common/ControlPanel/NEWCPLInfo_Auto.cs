/*
 * Uses the same layout as the ANSI struct, but CharSet.Auto picks the platform's character width,
 * which is UTF-16 on Windows. The 32, 64 and 128 character buffers then take 64, 128 and 256
 * bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Evrefen.Common.ControlPanel
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    struct NEWCPLINFO_Auto
    {
        internal int Size;
        internal int Flags;
        internal int HelpContext;
        internal IntPtr AppletDefinedData;
        internal IntPtr hIcon;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        internal string NameCharArray;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        internal string InfoCharArray;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        internal string HelpFileCharArray;
    }
}
