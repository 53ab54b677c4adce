using System;
using System.Runtime.InteropServices;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// A device in DFU or recovery mode as the native restore notifications pass it (am_recovery_device).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct AMRecoveryDevice
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] unknown0;
        public IntPtr callback;
        public IntPtr user_info;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] unknown1;
        public uint readwrite_pipe;
        public byte read_pipe;
        public byte write_ctrl_pipe;
        public byte read_unknown_pipe;
        public byte write_file_pipe;
        public byte write_input_pipe;
    }
}
