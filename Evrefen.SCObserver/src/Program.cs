/*
 * Entry point that, depending on command-line switches, registers or removes the observer service,
 * or starts the single-instance main window. Switches are matched case-insensitively anywhere in
 * the argument list. /install takes precedence over /uninstall, any other argument set shows a
 * help box, and /run then opens the window after that handling. With no arguments, the window
 * opens directly.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Evrefen.ObserverLib;
using Evrefen.SCObserver.Resources;

namespace Evrefen.SCObserver
{
    using Common;

    #pragma warning disable 1591

    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Every exception is logged, not shown, so a failing install or startup ends silently
            // apart from the trace.
            try
            {
                if (args != null && args.Length != 0)
                {
                    if (Array.Exists(args, val => val.Equals("/install", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        Service.Install();
                    }
                    else if (Array.Exists(args, val => val.Equals("/uninstall", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        Service.Uninstall();
                    }
                    else
                    {
                        // This box also appears when /run is the only argument, before the window
                        // opens.
                        MessageBox.Show(
                            "Parameters:\r\n    /install = Activated the Observer\r\n    /uninstall = Disabled the Observer\r\n    /? or /help = Show this help information\r\n\r\n    Start without params, has non effects.",
                            "Info",
                            MessageBoxButtons.OK);
                    }

                    if (Array.Exists(args, val => val.Equals("/run", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        Run();
                    }
                }
                else
                {
                    Run();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Opens the main window unless another process already holds the named mutex.
        /// </summary>
        private static void Run()
        {
            bool createdNew;
            // The mutex is named after the product and owned from creation, so a second process
            // gets createdNew false and stops after the message.
            Mutex m = new Mutex(true, Application.ProductName, out createdNew);
            if (!createdNew)
            {
                MessageBox.Show(
                    Strings.AppRunningText, Strings.AppRunningCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());

            if (createdNew)
            {
                // The handle is closed only after Application.Run returns, so the mutex stays held
                // for the whole lifetime of the window.
                m.Close();
            }
        }
    }
}
