/*
 * Finds the device's mail message files and saves the chosen ones to a local folder. The
 * constructor builds a details list with a Download menu item and leaves reading to the Load
 * event. LoadMessages walks the mail folder and all its subfolders through AddMessages, storing
 * each message's full device path in the item's Tag. SaveMessages reads those Tags back and, for
 * each selected item, checks the export limit before downloading and subtracts from it only after
 * a download succeeds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// The mails the device keeps in its Mail folder (one .emlx file per message), saved to the
    /// computer; each saved mail counts against the export limit.
    /// </summary>
    [Limitation]
    public class EmailControl : BaseUserControl
    {
        private readonly ListView MessagesListView;

        public EmailControl(Frame frame)
            : base(frame, ListType.Email)
        {
            MessagesListView = new ListView { Name = "MessagesListView", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            MessagesListView.Columns.Add(Strings.Email, 300);
            MessagesListView.Columns.Add(Strings.Folder, 300);
            MessagesListView.ContextMenuStrip = new ContextMenuStrip();
            MessagesListView.ContextMenuStrip.Items.Add(Strings.Download, null, SaveToolStripMenuItem_Click);
            Controls.Add(MessagesListView);
            // Reading waits for Load, so building the control does not touch the device.
            Load += (sender, e) => LoadMessages();
        }

        public void LoadMessages()
        {
            // A disconnected device returns before OnLoading, so no Loading or Loaded event is
            // raised and the list keeps its previous items.
            if (!Frame.Device.IsConnected)
                return;
            OnLoading(new EventArgs<string>(Strings.LoadingMailMessages));
            try
            {
                MessagesListView.BeginUpdate();
                MessagesListView.Items.Clear();
                string mailPath = DeviceDirectories.GetMailPath(Frame.Device);
                if (Frame.Device.FileSystem.ExistsDirectory(mailPath))
                    AddMessages(mailPath);
                else
                    OnShowInfoStrip(new EventArgs<string>(Strings.EmailFolderNotFound));
            }
            catch (Exception ex)
            {
                // Errors are only logged; the list keeps whatever AddMessages added before the
                // failure, and the finally block still raises Loaded.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                MessagesListView.EndUpdate();
                OnLoaded(EventArgs.Empty);
            }
        }

        private void AddMessages(string directory)
        {
            FileSystem fileSystem = Frame.Device.FileSystem;
            // Subfolders are walked first, so messages in nested folders are listed before those
            // of the folder itself.
            foreach (var subDirectory in fileSystem.GetDirectories(directory))
                AddMessages(FileSystem.Combine(directory, subDirectory));
            foreach (var file in fileSystem.GetFiles(directory).Where(f => f.EndsWith(".emlx", StringComparison.OrdinalIgnoreCase)))
            {
                // Text holds only the file name; Tag holds the full device path that SaveMessages
                // downloads from.
                var item = new ListViewItem(file) { Tag = FileSystem.Combine(directory, file) };
                item.SubItems.Add(directory);
                MessagesListView.Items.Add(item);
            }
        }

        /// <summary>
        /// Saves the selected mails as .eml files into the folder.
        /// </summary>
        public void SaveMessages(string destinationPath)
        {
            foreach (ListViewItem item in MessagesListView.SelectedItems)
            {
                // The limit is checked before every file, and returning leaves the remaining
                // selected mails unsaved.
                if (IsLimitReached(LimitationType.Export, GetType(), true))
                    return;
                // For example 12.emlx is saved as 12.eml. Only a successful download counts, and
                // nothing is subtracted when no export provider is returned.
                if (Frame.Device.FileSystem.Download((string)item.Tag, Path.Combine(destinationPath, Path.ChangeExtension(item.Text, ".eml"))))
                    GetLimitProvider(LimitationType.Export)?.Subtract(GetType());
            }
        }

        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { Description = Strings.SelectDestinationFolder })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SaveMessages(dialog.SelectedPath);
            }
        }
    }
}
