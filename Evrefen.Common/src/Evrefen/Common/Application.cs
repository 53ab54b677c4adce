/*
 * Wraps Win32 calls so a Windows Forms application can register with the OS for automatic restart,
 * recognise a session-end message that asks it to close, and put a UAC shield or a note text on a
 * button. IsRestartMessage is meant for a window procedure, RegisterApplicationForRestart gates
 * its kernel32 call on RunningVistaOrLater, and SetShield and SetNote send button messages
 * straight to a control's window handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;


namespace Evrefen.Common
{
    public partial class Application : WindowsAPI
    {
        // Restart Management (Restart after application crash)
        private const int WM_QUERYENDSESSION = 0x0011;
        /// <summary>
        /// Bit in the lParam of WM_QUERYENDSESSION that IsRestartMessage tests.
        /// </summary>
        private const int ENDSESSION_CLOSEAPP = 0x00000001;

        /// <summary>
        /// The HRESULT it returns comes back as a uint and is not read by
        /// RegisterApplicationForRestart.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern uint RegisterApplicationRestart(
            string pszCommandline,
            int dwFlags);


        // Show UAC-SHIELD within button
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(HandleRef hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(HandleRef hWnd, uint Msg, IntPtr wParam, string lParam);


        // Check whether Application has to be restarted or not after application crash o power shutdown
        [DllImport("kernel32.dll")]
        private static extern void ApplicationRecoveryFinished(bool success);

        [DllImport("kernel32.dll")]
        private static extern void ApplicationRecoveryInProgress(out bool canceled);


        const int BS_COMMANDLINK = 0x0000000E;
        const uint BCM_SETNOTE = 0x00001609; // 32 and 64 Bit
        const uint BCM_SETSHIELD = 0x0000160C;


        public static bool IsRestartMessage(Message msg)
        {
            bool retValue = false;
            if (msg.Msg == WM_QUERYENDSESSION)
            {
                // ToInt64 reads the full pointer width on both 32 and 64 bit. Example: lParam 0x1
                // gives 0x1 and so true, while lParam 0x80000000 masks to 0 and gives false.
                if ((msg.LParam.ToInt64() & ENDSESSION_CLOSEAPP) == ENDSESSION_CLOSEAPP)
                {
                    retValue = true;
                }
            }
            return retValue;
        }


        public static void RegisterApplicationForRestart(string restartCommandLine)
        {
            if (RunningVistaOrLater())
            {
                // Flags of 0 put no restriction on when Windows restarts the process with this
                // command line.
                RegisterApplicationRestart(restartCommandLine, 0);
            }
        }


        public static void SetShield(Control ctrl, bool showShield)
        {
            // Reading ctrl.Handle creates the window if it does not exist yet, and HandleRef keeps
            // ctrl reachable until SendMessage returns. wParam is unused and lParam 1 or 0 turns
            // the shield on or off.
            SendMessage(new HandleRef(ctrl, ctrl.Handle), BCM_SETSHIELD, IntPtr.Zero, new IntPtr(showShield ? 1 : 0));
        }

        public static void SetNote(Control ctrl, string NoteText)
        {
            // This overload marshals NoteText as a Unicode string pointer in lParam.
            SendMessage(new HandleRef(ctrl, ctrl.Handle), BCM_SETNOTE, IntPtr.Zero, NoteText);
        }


        /// <summary>
        /// liefert true, wenn das Betriebssystem Vista oder  aktueller ist.
        /// </summary>
        /// <returns>true wenn das Betriebssystem Vista oder aktueller ist.</returns>
        public static bool RunningVistaOrLater()
        {
            // Vista is 6.0, so XP (5.1) gives false and Windows 10 (10.0) gives true.
            return (System.Environment.OSVersion.Version.Major > 5);
        }

        /// <summary>
        /// Evaluated on every read, with a fresh lookup of the current process each time.
        /// </summary>
        public static bool RunThisAs32BitIn64BitEnvironment => RunAs32BitIn64BitEnvironment(Process.GetCurrentProcess());
    }
}
