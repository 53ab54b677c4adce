/*
 * Entry point of the Windows Forms application. It sets up rendering, attaches handlers for
 * UI-thread and app-domain exceptions, and registers for restart on Windows NT before the main
 * form runs. Both handlers send the exception through ShowErrorMessage, which traces it and shows
 * its message in an error box.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Evrefen.OfficeCleanUP.Forms;
using Evrefen.OfficeCleanUP.Resources;

namespace Evrefen.OfficeCleanUP
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // This has to run before the first window is created, otherwise Windows Forms throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += Application_ThreadException;
            // Covers exceptions on any thread; exceptions from the UI message loop go to
            // Application_ThreadException instead.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            // Registered before the main window is created so a crash during startup still
            // qualifies for restart.
            // Windows only (kernel32); on other systems the entry point is missing.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                Common.Application.RegisterApplicationForRestart("ABCDEFG");
            try
            {
                Application.Run(new FormMain());
            }
            catch (Exception ex)
            {
                // An exception that escapes Run is only traced, not shown; after that Main returns
                // and the process exits.
                Common.Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ShowErrorMessage(e.ExceptionObject as Exception);
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            ShowErrorMessage(e.Exception);
        }

        private static void ShowErrorMessage(Exception ex)
        {
            Common.Trace.WriteLine(null, TraceLevel.Error, ex);
            // The box title comes from the localized Warning resource.
            MessageBox.Show(ex.Message, strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
