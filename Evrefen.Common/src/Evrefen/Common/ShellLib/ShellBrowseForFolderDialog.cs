using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Evrefen.Common.ShellLib
{
    /// <summary>
    /// The shell's folder dialog (SHBrowseForFolder), rooted at a special folder. FullName holds
    /// the chosen folder after ShowDialog returned OK. The Set* methods send their message to an
    /// open dialog window; without a window (IntPtr.Zero) there is nothing to send to.
    /// </summary>
    public class ShellBrowseForFolderDialog
    {
        /// <summary>
        /// lpfn is never set in ShowDialog, so the dialog runs without a callback. The Set* methods
        /// need a window handle obtained elsewhere.
        /// </summary>
        private delegate int BrowseCallbackProc(IntPtr hwnd, uint uMsg, IntPtr lParam, IntPtr lpData);

        /// <summary>
        /// Field order has to match the native BROWSEINFO. CharSet.Unicode marshals lpszTitle as
        /// UTF-16 for the wide entry point.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct BROWSEINFO
        {
            public IntPtr hwndOwner;
            public IntPtr pidlRoot;
            public IntPtr pszDisplayName;
            public string lpszTitle;
            public uint ulFlags;
            public BrowseCallbackProc lpfn;
            public IntPtr lParam;
            public int iImage;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHBrowseForFolder(ref BROWSEINFO lpbi);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SHGetPathFromIDList(IntPtr pidl, StringBuilder pszPath);

        [DllImport("shell32.dll")]
        private static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, int nFolder, out IntPtr ppidl);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, string lParam);

        public ShellApi.CSIDL RootSpecialFolder { get; set; }

        public string Title { get; set; }

        public BrowseInfoFlag DetailsFlags { get; set; }

        public string FullName { get; private set; }

        public ShellBrowseForFolderDialog()
        {
            RootSpecialFolder = ShellApi.CSIDL.CSIDL_DESKTOP;
            // Default: only file system folders can be confirmed, in the resizable new-style
            // dialog. That style needs ShowDialog to run on an STA thread.
            DetailsFlags = BrowseInfoFlag.BIF_RETURNONLYFSDIRS | BrowseInfoFlag.BIF_NEWDIALOGSTYLE;
        }

        public void SetSelection(IntPtr hwnd, string path)
        {
            // wParam 1 marks lParam as a path string rather than a PIDL.
            Send(hwnd, BrowseForFolderMessages.BFFM_SETSELECTIONW, new IntPtr(1), path);
        }

        public void SetExpanded(IntPtr hwnd, string path)
        {
            Send(hwnd, BrowseForFolderMessages.BFFM_SETEXPANDED, new IntPtr(1), path);
        }

        public void SetStatusText(IntPtr hwnd, string text)
        {
            // This message does not use wParam.
            Send(hwnd, BrowseForFolderMessages.BFFM_SETSTATUSTEXTW, IntPtr.Zero, text);
        }

        public DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            IntPtr hwndOwner = owner == null ? IntPtr.Zero : owner.Handle;
            IntPtr pidlRoot;
            // The shell allocates the root PIDL; the finally block frees it on every exit path.
            SHGetSpecialFolderLocation(hwndOwner, (int)RootSpecialFolder, out pidlRoot);
            BROWSEINFO browseInfo = new BROWSEINFO();
            browseInfo.hwndOwner = hwndOwner;
            browseInfo.pidlRoot = pidlRoot;
            browseInfo.lpszTitle = Title;
            browseInfo.ulFlags = (uint)DetailsFlags;
            try
            {
                IntPtr pidl = SHBrowseForFolder(ref browseInfo);
                // A zero PIDL means the dialog was cancelled; FullName then keeps its previous
                // value.
                if (pidl == IntPtr.Zero)
                {
                    return DialogResult.Cancel;
                }
                // 260 characters is MAX_PATH, the buffer size SHGetPathFromIDList expects.
                StringBuilder path = new StringBuilder(260);
                SHGetPathFromIDList(pidl, path);
                // The returned PIDL belongs to the caller and is freed right after conversion.
                Marshal.FreeCoTaskMem(pidl);
                FullName = path.ToString();
                return DialogResult.OK;
            }
            finally
            {
                if (pidlRoot != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pidlRoot);
                }
            }
        }

        private static void Send(IntPtr hwnd, BrowseForFolderMessages message, IntPtr wParam, string lParam)
        {
            if (hwnd != IntPtr.Zero)
            {
                SendMessage(hwnd, (uint)message, wParam, lParam);
            }
        }
    }
}
