using System;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IPhoneExplorer.Resources;
using Application = System.Windows.Forms.Application;
namespace Evrefen.IPhoneExplorer
{
  static class Program
  {
    #region Main
    // ----------
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
      try
      {
        // This must run before any window is created, or Windows Forms throws
        // InvalidOperationException. CatchException routes UI-thread exceptions to
        // Application.ThreadException instead of ending the process.
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        // Covers exceptions raised on threads other than the UI thread, which the ThreadException
        // handler never sees.
        AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
        Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
        Application.EnableVisualStyles();
        // Like the mode call above, this must come before the first form is created.
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new Evrefen.IPhoneExplorer.Forms.MainForm());
      }
      catch (Exception exception)
      {
        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, exception);
        Trace.WriteLine(new Form(), System.Diagnostics.TraceLevel.Error, exception, Strings.ApplicationException);
      }
    }
    #endregion
    #region CurrentDomain_UnhandledException
    // ----------
    /// <summary>
    /// Handles the unhandled exception of the current domain.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.UnhandledExceptionEventArgs"/> instance containing the event data.</param>
    static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      // ExceptionObject is typed as object, so the "as" cast passes null when a non-Exception
      // object was thrown.
      Trace.WriteLine(new Form(), System.Diagnostics.TraceLevel.Error, e.ExceptionObject as Exception, Strings.ApplicationException);
    }
    #endregion
    #region Application_ThreadException
    // ----------
    /// <summary>
    /// Handles the thread exception of the current thread.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Threading.ThreadExceptionEventArgs"/> instance containing the event data.</param>
    static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
    {
      // Because of CatchException mode, the application keeps running after this handler returns.
      Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, e.Exception);
      Trace.WriteLine(new Form(), System.Diagnostics.TraceLevel.Error, e.Exception, Strings.ApplicationException);
    }
    #endregion
  }
}
