/*
 * Starts the updater: with no arguments it runs the AutoUpdater form until that form closes. With
 * /install or /uninstall it adds or removes a value under the machine-wide Run key, which makes
 * Windows start the executable when users log on. Any other argument shows a help box instead.
 */
namespace Evrefen.UpdateServer
{
    using System;
    using System.Windows.Forms;
    using Evrefen.Common;
    using Evrefen.Common.RegistryLib;
    using Application = System.Windows.Forms.Application;

    /// <summary>
    /// Main Methods for the Update Server.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Both methods act only when Computerinfo reports admin rights, since writing under
        /// HKEY_LOCAL_MACHINE needs them; otherwise, or on any exception, they do nothing and
        /// report nothing.
        /// </summary>
        private class ActivateUpdater
        {
            internal static void Activate()
            {
                RegistryFunctions registryFunctions = new();

                try
                {
                    if (Computerinfo.HasAdminRights())
                    {
                        // Stores the running executable's path under the value name that
                        // InActivate later deletes.
                        registryFunctions.SetRegistryValue(Microsoft.Win32.Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\Run", "Evrefen-UpdateServer", Application.ExecutablePath);
                    }
                }
                catch
                {
                }
            }

            internal static void InActivate()
            {
                RegistryFunctions registryFunctions = new();

                try
                {
                    if (Computerinfo.HasAdminRights())
                    {
                        registryFunctions.DelRegistryValue(Microsoft.Win32.Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\Run", "Evrefen-UpdateServer");
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        /// <param name="args">Arg for the Server.</param>
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                if (args != null && args.Length != 0)
                {
                    // /install is checked first, so it wins when both switches are given; matching
                    // ignores case.
                    if (Array.Exists(args, val => val.Equals("/install", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        ActivateUpdater.Activate();
                    }
                    else if (Array.Exists(args, val => val.Equals("/uninstall", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        ActivateUpdater.InActivate();
                    }
                    else
                    {
                        // Any other argument, including /? and /help, lands here and nothing is
                        // registered or run.
                        _ = MessageBox.Show("Parameters:\r\n    /install = Activated the Update Server\r\n    /uninstall = Disabled the Update Server\r\n    /? or /help = Show this help information\r\n\r\n    Start without params, has non effects.", "Info", MessageBoxButtons.OK);
                    }
                }
                else
                {
                    // Blocks until the form closes, which happens once every due application has
                    // been handled.
                    Application.Run(new AutoUpdater());
                }
            }
            catch (Exception ex)
            {
                // Exceptions are handed to Trace at Error level and not rethrown, so Main returns
                // quietly.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }
    }
}
