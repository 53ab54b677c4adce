using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Evrefen.Common.ControlPanel
{
    /// <summary>
    /// Finds the Control Panel libraries (*.cpl) of the system folder and loads their applets.
    /// A library that cannot be loaded is traced and skipped.
    /// </summary>
    public class AppletEngine
    {
        public List<AppletLibrary> CreateApplets(IWin32Window window)
        {
            List<AppletLibrary> libraries = new List<AppletLibrary>();
            IntPtr hwnd = window == null ? IntPtr.Zero : window.Handle;
            string systemPath = Environment.SystemDirectory;
            if (string.IsNullOrEmpty(systemPath) || !Directory.Exists(systemPath))
                return libraries;
            foreach (string file in Directory.GetFiles(systemPath, "*.cpl"))
            {
                try
                {
                    libraries.Add(new AppletLibrary(file, hwnd));
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex);
                }
            }
            return libraries;
        }
    }
}
