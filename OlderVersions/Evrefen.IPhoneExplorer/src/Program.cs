/*
 * Starts the application. It installs exception handlers for the UI thread and for other threads,
 * enables visual styles, then runs MainForm until that form closes. Any exception that escapes
 * Application.Run is also caught and traced. Every path reports through Common.Trace with a new
 * Form and the ApplicationException message.
 */
using System;

using System.Security.Principal;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Data.SqlClient;
using System.Threading;
using System.ComponentModel.Design;

using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Controls.Forms.Filters;
using Evrefen.Common.Security;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneExplorer.Forms;


namespace Evrefen.IPhoneExplorer
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            try
            {
                // This call must come before any control is created. CatchException sends
                // UI-thread exceptions to ThreadException instead of ending the process.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                Application.ThreadException += Application_ThreadException;
                Application.EnableVisualStyles();
                // Like the exception mode, this must be set before the first window is created.
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
            catch (Exception exception)
            {
                Common.Trace.WriteLine(new Form(), TraceLevel.Error, exception, Strings.ApplicationException);
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Any Exception, including derived exception types, is passed on; non-exception
            // objects are traced as null.
            Common.Trace.WriteLine(new Form(), TraceLevel.Error, e.ExceptionObject as Exception, Strings.ApplicationException);
        }
        
        /// <summary>
        /// Receives UI-thread exceptions because of the CatchException mode set in Main.
        /// </summary>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Common.Trace.WriteLine(new Form(), TraceLevel.Error, e.Exception, Strings.ApplicationException);
        }
    }
}
