/*
 * Starts the Windows Forms application: on Mono under Unix it first preloads Magick.NET's native
 * library, then hooks unhandled exceptions and runs MainForm until it closes. Startup, UI-thread
 * and other-thread exceptions all end in Trace.WriteLine, usually twice: once without a form, once
 * with a new Form and Strings.ApplicationException.
 */
using System;
using System.Windows.Forms;
using Evrefen.IDeviceManager.Resources;
using Application = System.Windows.Forms.Application;
using Trace = Evrefen.Common.Trace;
namespace Evrefen.IDeviceManager
{
  static class Program
  {
    [System.Runtime.InteropServices.DllImport("libdl.so.2")]
    static extern IntPtr dlopen(string file, int mode);

    [STAThread]
    static void Main()
    {
      try
      {
        // Mono: Magick.NET's native part brings its own GLib, cairo and fontconfig; opened first, bound to itself
        // and kept local (RTLD_NOW | RTLD_DEEPBIND), it stays apart from System.Drawing's libgdiplus.
        if (Type.GetType("Mono.Runtime") != null && Environment.OSVersion.Platform == PlatformID.Unix)
          dlopen(System.IO.Path.Combine(Application.StartupPath, "libMagick.Native-Q8-x64.dll.so"), 2 | 8);
        // Has to run before any window or control is created, or Windows Forms throws;
        // CatchException sends UI-thread exceptions to ThreadException instead of ending the
        // process.
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        Application.ThreadException += Application_ThreadException;
        Application.EnableVisualStyles();
        // Also has to run before the first window is created.
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new Forms.MainForm());
      }
      catch (Exception exception)
      {
        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, exception);
        Trace.WriteLine(new Form(), System.Diagnostics.TraceLevel.Error, exception, Strings.ApplicationException);
      }
    }
    static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      // ExceptionObject becomes null here if a non-Exception object was thrown.
      Trace.WriteLine(new Form(), System.Diagnostics.TraceLevel.Error, e.ExceptionObject as Exception, Strings.ApplicationException);
    }
    static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
    {
      Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, e.Exception);
      Trace.WriteLine(new Form(), System.Diagnostics.TraceLevel.Error, e.Exception, Strings.ApplicationException);
    }
  }
}
