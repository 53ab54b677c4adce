/*
 * Wires up error handlers and a trace log, then acts on the command-line switches. Install and
 * uninstall call the service and exit, while run or no arguments show the single-instance prompt
 * form. Anything else shows a help box. Unhandled errors on either thread are traced and reported
 * to analytics.
 */
using System;
using System.Windows.Forms;

namespace Evrefen.IDMLauncher
{
	using System.Diagnostics;
	using Evrefen.Common;
	using Evrefen.IDeviceLib;
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
                #region Settings
				// This must come before any window exists; it sends UI-thread exceptions to
				// Application_ThreadException instead of ending the process.
				System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
				System.Windows.Forms.Application.ThreadException += Application_ThreadException;
				System.Windows.Forms.Application.EnableVisualStyles();
				System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
				Application.EnableVisualStyles();

				Common.Trace.AutoFlush = true;
				Common.Trace.Listeners.Clear();
				// Every trace line goes to a text file under the user's application data folder
				// and is flushed on each write.
				Common.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Evrefen\iDevice Manager\Launcher log.txt"));
				#endregion
                #region Sub Commands

				if (args != null && args.Length > 0)
				{
					// Each switch is searched over all arguments, so the order here sets priority:
					// with /r and /u both given, uninstall wins.
					if (Array.Exists(args, delegate(string val) { return val.Equals("/install", StringComparison.InvariantCultureIgnoreCase) || val.Equals("/i", StringComparison.InvariantCultureIgnoreCase); }))
					{
						GoogleAnalytics.EasyTracker.GetTracker().SendEvent(Tracking.AppName, "Install service");
						IDMLauncherService.Install();
					}
					else if (Array.Exists(args, delegate(string val) { return val.Equals("/uninstall", StringComparison.InvariantCultureIgnoreCase) || val.Equals("/u", StringComparison.InvariantCultureIgnoreCase); }))
					{
						GoogleAnalytics.EasyTracker.GetTracker().SendEvent(Tracking.AppName, "Uninstall service");
						IDMLauncherService.Uninstall();
					}
					else if (Array.Exists(args, delegate(string val) { return val.Equals("/run", StringComparison.InvariantCultureIgnoreCase) || val.Equals("/r", StringComparison.InvariantCultureIgnoreCase); }))
					{
						Run();
					}
					else
					{
						// Any unrecognized switch, including /? and /help, ends here.
						try
						{
							GoogleAnalytics.EasyTracker.GetTracker().SendEvent(Tracking.AppName, "Invalid argument");
						}
						catch
						{
						} 
						System.Windows.Forms.MessageBox.Show("Parameters:\r\n" + 
								"    /i or /install\t\t= Activates the Launcher\r\n" + 
								"    /u or /uninstall\t= Disabled the Launcher\r\n" +
								"    /r or /run\t\t\t= Run the Launcher\r\n" +
								"    /? or /help\t\t\t= This help information\r\n\r\n" +
								"    Start without params, has non effects.", "Info", MessageBoxButtons.OK);
					}
				}
				else
				{
					Run();
				}
                #endregion
			}
			catch (Exception Ex)
			{
				// Errors in setup or in a sub-command are only traced, so the process exits
				// quietly.
				Common.Trace.WriteLine(null, TraceLevel.Error, Ex);
			}
		}


		private static void Run()
		{

			// The named mutex is created already owned; if another process holds it, createdNew is
			// false and this instance returns without showing a form.
			Boolean createdNew;
			//Run only one instance
			System.Threading.Mutex mutex = new System.Threading.Mutex(true,
				System.Windows.Forms.Application.ProductName,
				out createdNew);
			if (!createdNew)
				return;

            Application.Run(new MainForm());

			// The mutex stays open until the message loop ends, so the whole form lifetime counts
			// as the running instance.
			mutex.Close();
		}

		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Exception ex = e.ExceptionObject as Exception;
			// A fresh Form is passed as owner for the trace output, and the analytics report is
			// wrapped so it cannot throw from the handler.
			Common.Trace.WriteLine(new Form(), TraceLevel.Error, ex, Resources.Strings.ApplicationException);
			try
			{
				GoogleAnalytics.EasyTracker.GetTracker().SendException(ex, true);
			}
			catch
			{
			}
		}

		private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			Common.Trace.WriteLine(new Form(), TraceLevel.Error, e.Exception, Resources.Strings.ApplicationException);
			try
			{
				GoogleAnalytics.EasyTracker.GetTracker().SendException(e.Exception, true);
			}
			catch
			{
			}
		}
	}
}
