using System;
using System.Windows;
using System.Windows.Interop;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    /// The folder picker of the pages: the system folder dialog, owned by a WPF window.
    /// </summary>
    public sealed class FolderBrowseDialog
    {
        public Environment.SpecialFolder RootFolder { get; set; } = Environment.SpecialFolder.Desktop;

        public string SelectedPath { get; set; }

        /// <summary>
        /// True when a folder was chosen (it is then in <see cref="SelectedPath"/>).
        /// </summary>
        public bool ShowDialog(Window owner, bool showNewFolderButton = true)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog
            {
                RootFolder = RootFolder,
                SelectedPath = SelectedPath ?? string.Empty,
                ShowNewFolderButton = showNewFolderButton
            })
            {
                var result = owner == null
                    ? dialog.ShowDialog()
                    : dialog.ShowDialog(new OwnerWindow(new WindowInteropHelper(owner).Handle));
                if (result != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }

                SelectedPath = dialog.SelectedPath;
                return true;
            }
        }

        private sealed class OwnerWindow : System.Windows.Forms.IWin32Window
        {
            public OwnerWindow(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; }
        }
    }
}
