/*
 * Lays out applet information sequentially for native calls. No CharSet is given, so the three
 * text fields marshal as inline one-byte character buffers of 32, 64 and 128 slots.
 */
using System;
using System.Runtime.InteropServices;

namespace Evrefen.Common.ControlPanel
{
    [Serializable]
    struct NEWCPLINFO_Ansi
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
