using System;
using System.Runtime.InteropServices;

namespace Evrefen.Common.ShellLib
{
    /// <summary>
    /// Shell constants and structures used by the folder browse interfaces.
    /// </summary>
    public class ShellApi
    {
        /// <summary>
        /// Special folder ids (shlobj.h).
        /// </summary>
        public enum CSIDL
        {
            /// <summary>
            /// The values are the shell's fixed ids passed as nFolder and must not be renumbered.
            /// Ids missing from the sequence are simply not listed.
            /// </summary>
            CSIDL_DESKTOP = 0x0000,
            CSIDL_INTERNET = 0x0001,
            CSIDL_PROGRAMS = 0x0002,
            CSIDL_CONTROLS = 0x0003,
            CSIDL_PRINTERS = 0x0004,
            CSIDL_PERSONAL = 0x0005,
            CSIDL_FAVORITES = 0x0006,
            CSIDL_STARTUP = 0x0007,
            CSIDL_RECENT = 0x0008,
            CSIDL_SENDTO = 0x0009,
            CSIDL_BITBUCKET = 0x000a,
            CSIDL_STARTMENU = 0x000b,
            CSIDL_MYDOCUMENTS = 0x000c,
            CSIDL_MYMUSIC = 0x000d,
            CSIDL_MYVIDEO = 0x000e,
            CSIDL_DESKTOPDIRECTORY = 0x0010,
            CSIDL_DRIVES = 0x0011,
            CSIDL_NETWORK = 0x0012,
            CSIDL_NETHOOD = 0x0013,
            CSIDL_FONTS = 0x0014,
            CSIDL_TEMPLATES = 0x0015,
            CSIDL_COMMON_STARTMENU = 0x0016,
            CSIDL_COMMON_PROGRAMS = 0x0017,
            CSIDL_COMMON_STARTUP = 0x0018,
            CSIDL_COMMON_DESKTOPDIRECTORY = 0x0019,
            CSIDL_APPDATA = 0x001a,
            CSIDL_PRINTHOOD = 0x001b,
            CSIDL_LOCAL_APPDATA = 0x001c,
            CSIDL_COMMON_FAVORITES = 0x001f,
            CSIDL_INTERNET_CACHE = 0x0020,
            CSIDL_COOKIES = 0x0021,
            CSIDL_HISTORY = 0x0022,
            CSIDL_COMMON_APPDATA = 0x0023,
            CSIDL_WINDOWS = 0x0024,
            CSIDL_SYSTEM = 0x0025,
            CSIDL_PROGRAM_FILES = 0x0026,
            CSIDL_MYPICTURES = 0x0027,
            CSIDL_PROFILE = 0x0028,
            CSIDL_PROGRAM_FILES_COMMON = 0x002b,
            CSIDL_COMMON_DOCUMENTS = 0x002e,
            CSIDL_ADMINTOOLS = 0x0030,
            CSIDL_COMMON_MUSIC = 0x0035,
            CSIDL_COMMON_PICTURES = 0x0036,
            CSIDL_COMMON_VIDEO = 0x0037,
            CSIDL_CDBURN_AREA = 0x003b
        }

        /// <summary>
        /// Kind of string a STRRET holds.
        /// </summary>
        public enum STRRET_TYPE : uint
        {
            /// <summary>
            /// Tells which STRRET member is valid: WSTR uses pOleStr, OFFSET uses uOffset, and CSTR
            /// uses the inline characters that start at offset 4.
            /// </summary>
            STRRET_WSTR = 0,
            STRRET_OFFSET = 1,
            STRRET_CSTR = 2
        }

        /// <summary>
        /// Display name returned by IShellFolder.GetDisplayNameOf.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 264)]
        public struct STRRET
        {
            /// <summary>
            /// Size 264 is the 4-byte uType plus a 260-byte inline buffer. The explicit layout
            /// models the native union.
            /// </summary>
            [FieldOffset(0)]
            public UInt32 uType;
            [FieldOffset(4)]
            public IntPtr pOleStr;
            /// <summary>
            /// uOffset overlaps pOleStr, so only the member that uType names may be read.
            /// </summary>
            [FieldOffset(4)]
            public UInt32 uOffset;
        }
    }
}
