using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Evrefen.iDeviceManager
{
    /// <summary>
    /// Handles application recovery.
    /// </summary>
    internal static class RestartManager
    {
        /// <summary>
        /// Bit flags combined for RegisterApplicationRestart; None asks Windows to restart the
        /// process after a crash, a hang, an update and a reboot.
        /// </summary>
        [Flags]
        enum RestartFlags
        {
            None = 0,

            /// <summary>
            /// Do not restart the process if it terminates due to an unhandled exception.
            /// </summary>
            RestartNoCrash = 0x0000001,

            /// <summary>
            /// Do not restart the process if it terminates because it stopped responding.
            /// </summary>
            RestartNoHang = 0x0000002,

            /// <summary>
            /// Do not restart the process if it terminates due to the installation of an update.
            /// </summary>
            RestartNoPatch = 0x0000004,

            /// <summary>
            /// Do not restart the process if the computer is restarted due to system update.
            /// </summary>
            RestartNoReboot = 0x0000008
        }

        /// <summary>
        /// Signature Windows calls back on when recovering; the return value is passed back to
        /// Windows.
        /// </summary>
        private delegate int RecoveryDelegate(IntPtr parameter);

        /// <summary>
        /// Holds the registered recovery callback so it stays reachable while Windows may call it.
        /// </summary>
        private static RecoveryDelegate recoveryHandler;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern uint RegisterApplicationRestart(string pwsCommandLine, RestartFlags dwFlags);

        [DllImport("kernel32.dll")]
        private static extern int RegisterApplicationRecoveryCallback(RecoveryDelegate recoveryCallback, IntPtr parameter, uint pingInterval, uint flags);

        [DllImport("kernel32.dll")]
        private static extern void ApplicationRecoveryFinished(bool success);

        /// <summary>
        /// Registers the active instance of an application for restart.
        /// </summary>
        public static bool RegisterApplicationForRestart()
        {
            // An empty command line relaunches with no arguments. The native call returns 0 (S_OK)
            // on success, so 0 maps to true.
            var result = RegisterApplicationRestart(string.Empty, RestartFlags.None);
            return result == 0 ? true : false;
        }

        /// <summary>
        /// Registers a recovery callback that starts the application again.
        /// </summary>
        public static void RegisterForRecovery()
        {
            // Runs inside the failing process: it starts a fresh instance first, then reports
            // recovery as finished so Windows can end this one.
            RecoveryDelegate recovery = (p) =>
            {
                Recover();
                ApplicationRecoveryFinished(true);

                return 0;
            };

            // Windows expects progress reports within this interval while recovery runs.
            var pingInterval = 100U; // Expressed in milliseconds.
            var flags = 0U;

            recoveryHandler = recovery;
            RegisterApplicationRecoveryCallback(recoveryHandler, IntPtr.Zero, pingInterval, flags);
        }

        /// <summary>
        /// Restarts this application
        /// </summary>
        public static void Recover()
        {
            // Starts a new process from the entry assembly's path with no arguments; the current
            // process is left running.
            Process.Start(Assembly.GetEntryAssembly().Location);
        }
    }
}
