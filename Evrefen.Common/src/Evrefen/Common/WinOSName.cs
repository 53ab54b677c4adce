/*
 * Byte values assigned by position from Windows95 at 0 to Windows10_64 at 22. UnknownWindows sits
 * at 12 in the middle, so numeric order is not release order. Inserting a member would renumber
 * every later one.
 */
using System;

namespace Evrefen.Common
{
    [Serializable]
    public enum WinOSName : byte
    {
        Windows95,
        Windows98,
        Windows98SE,
        WindowsME,
        WindowsNT,
        Windows2000,
        WindowsXP,
        WindowsXP_64,
        Windows2003,
        Windows2003_64,
        WindowsVista,
        WindowsVista_64,
        UnknownWindows,
        Windows2008,
        Windows2008_64,
        Windows7,
        Windows7_64,
        Windows8,
        Windows8_64,
        Windows2012,
        Windows2012_64,
        Windows10,
        Windows10_64
    }
}
