using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Evrefen.Common.ControlPanel
{
    /// <summary>
    /// A Control Panel library (.cpl): loads it, asks its CPlApplet entry for the applets it
    /// holds (CPL_INIT, CPL_GETCOUNT, CPL_NEWINQUIRE) and releases it again (CPL_EXIT).
    /// </summary>
    public class AppletLibrary
    {
        /// <summary>
        /// StdCall matches the calling convention of the exported CPlApplet entry.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int CPlAppletProc(IntPtr hwndCpl, uint msg, IntPtr lParam1, IntPtr lParam2);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string fileName);

        /// <summary>
        /// Ansi because export names are looked up as narrow strings.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr GetProcAddress(IntPtr module, string procName);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool FreeLibrary(IntPtr module);

        private readonly List<Applet> _applets = new List<Applet>();

        public AppletLibrary(string path, IntPtr hwnd)
        {
            Path = path;
            IntPtr module = LoadLibrary(path);
            // Zero means the load failed. SetLastError lets Marshal.GetLastWin32Error give the
            // reason.
            if (module == IntPtr.Zero)
                throw new ArgumentException("The library could not be loaded.", "path");
            // The finally frees the library on every path, including the early return and
            // exceptions.
            try
            {
                IntPtr proc = GetProcAddress(module, "CPlApplet");
                if (proc == IntPtr.Zero)
                    throw new ArgumentException("The library has no CPlApplet entry.", "path");
                CPlAppletProc cplApplet = (CPlAppletProc)Marshal.GetDelegateForFunctionPointer(proc, typeof(CPlAppletProc));
                // When CPL_INIT returns Boolean.False, no applet is queried and Applets stays
                // empty.
                if (cplApplet(hwnd, (uint)AppletMessages.Initialize, IntPtr.Zero, IntPtr.Zero) == (int)Boolean.False)
                    return;
                // Applets are numbered 0..count-1. A zero or negative count skips the loop.
                int count = cplApplet(hwnd, (uint)AppletMessages.GetCount, IntPtr.Zero, IntPtr.Zero);
                for (int i = 0; i < count; i++)
                {
                    NEWCPLINFO_Auto info = new NEWCPLINFO_Auto();
                    // Unmanaged buffer for CPL_NEWINQUIRE. Size must be set before copying, so the
                    // applet knows the structure it fills.
                    IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NEWCPLINFO_Auto)));
                    try
                    {
                        info.Size = Marshal.SizeOf(typeof(NEWCPLINFO_Auto));
                        // false because the new buffer holds no earlier structure to free.
                        Marshal.StructureToPtr(info, buffer, false);
                        cplApplet(hwnd, (uint)AppletMessages.NewInquire, (IntPtr)i, buffer);
                        info = (NEWCPLINFO_Auto)Marshal.PtrToStructure(buffer, typeof(NEWCPLINFO_Auto));
                    }
                    finally
                    {
                        // Freed even when the call throws.
                        Marshal.FreeHGlobal(buffer);
                    }
                    Icon icon = info.hIcon == IntPtr.Zero ? null : Icon.FromHandle(info.hIcon);
                    _applets.Add(new Applet(i, info.NameCharArray, info.InfoCharArray, icon));
                    // Each applet gets CPL_STOP with its own applet data before the single
                    // CPL_EXIT below.
                    cplApplet(hwnd, (uint)AppletMessages.Stop, (IntPtr)i, info.AppletDefinedData);
                }
                // Reached only when CPL_INIT succeeded.
                cplApplet(hwnd, (uint)AppletMessages.Exit, IntPtr.Zero, IntPtr.Zero);
            }
            finally
            {
                FreeLibrary(module);
            }
        }

        public string Path { get; private set; }

        public List<Applet> Applets
        {
            get { return _applets; }
        }
    }
}
