/*
 * Lets the user browse the device backups stored on this computer as a folder tree with a file
 * list, and preview, drag out, download, create, restore or erase from there. BackupControl_Load
 * fetches the backup list and binds it to DeviceComboBox; picking a backup or typing in the search
 * box calls BuildTree, which fills the top levels of DirectoryTreeView, while deeper folders are
 * added lazily before expansion and files fill FilesListView when a node is selected. Tree nodes
 * and list items keep their IBackupNode (the root keeps its DeviceBackup) in Tag, and every action
 * reads the entry from there. Where a target path is built from an entry name, GetPathInside
 * checks that it stays inside the chosen folder. Creating a backup disables the controls until a
 * callback re-enables them and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using Evrefen.Common;
using Evrefen.IDeviceManager.Properties;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceLib.Backup;
using Evrefen.Serialization.Exceptions;
using Evrefen.IDeviceManager.Forms;
using Evrefen.IDeviceManager.Resources;
using System.IO;
using System.Windows.Forms.VisualStyles;
using GoogleAnalytics;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
    public sealed partial class BackupControl : BaseUserControl
    {
        /// <summary>
        /// Raised through OnBackupCreated only after Frame.Device.CreateBackup reports success.
        /// </summary>
        public event EventHandler BackupCreated;

        /// <summary>
        /// Placeholder text built as "{0} / {1}" from Strings.FileName and Strings.Directory;
        /// SearchTextBox holding exactly this value counts as "no search", which is how BuildTree
        /// and the focus handlers tell it from user input.
        /// </summary>
        private string _searchBoxPreviewText;

        /// <summary>
        /// frame may be null: then no CultureChanged subscription is made and SetCultureTexts skips
        /// the device-dependent menu texts.
        /// </summary>
        public BackupControl(Frame frame) : base(frame) { 

            InitializeComponent();

            // Overrides the DimGray set by the designer so the parent's background shows through
            // at runtime.
            BackColor = Color.Transparent; 

            // The ImageIndex values that FillFilesListView assigns to items index into these
            // shared lists, so both views must point at them.
            FilesListView.LargeImageList = IconManager.LargeImageList;
            FilesListView.SmallImageList = IconManager.SmallImageList;

            if (frame != null) frame.CultureChanged += SetCultureTexts;

            // Applies the localized texts once at construction; the handler ignores its arguments,
            // so nulls are fine.
            SetCultureTexts(null, null);
            
        }

        
        /// <summary>
        /// Delivers BackupCreated to each subscriber on that subscriber's own thread when it is a
        /// control that needs marshalling.
        /// </summary>
        private void OnBackupCreated(EventArgs e)
        {
            if(IsDisposed) return;

            var backupCreatedHandler = BackupCreated;

            // IsDisposed is checked again after copying the delegate, since the control may have
            // been disposed while the backup was running.
            if (backupCreatedHandler == null || IsDisposed) return;
            
            // Each handler is called separately so one that throws is logged and the remaining
            // subscribers still run.
            foreach (var eventHandler in backupCreatedHandler.GetInvocationList())
            {
                var synchronizeInvoke = eventHandler.Target as ISynchronizeInvoke;

                try
                {
                    if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                    {
                        // Blocking marshal: this thread waits until the subscriber's UI thread has
                        // run the handler.
                        synchronizeInvoke.Invoke(eventHandler, new object[] { this, e });
                    }
                    else
                    {
                        // Only the direct-call path resets this control's cursor here; the
                        // marshalled path leaves it unchanged.
                        Cursor = Cursors.Default;

                        ((EventHandler)eventHandler).Invoke(this, e);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }
            }

        }

        /// <summary>
        /// Runs at construction and on each Frame.CultureChanged; count labels are rebuilt from the
        /// current tree and list so a language switch keeps the numbers.
        /// </summary>
        private void SetCultureTexts(object sender, EventArgs e)
        {
            SubDirectoriesCountLabel.Text = Strings.SubDirectoriesCount.FormatPlaceHolders((DirectoryTreeView.TopNode != null) ? DirectoryTreeView.TopNode.Nodes.Count : 0);
            FilesCountLabel.Text = Strings.FilesCount.FormatPlaceHolders(FilesListView.Items.Count);
            DeviceLabel.Text = Strings.Device +@":";
            FileNameColumn.Text = Strings.FileName;
            FileSizeColumn.Text = Strings.FileSize;
            FileTypeColumn.Text = Strings.Type;

            DownloadFolderToolStripMenuItem.Text = Strings.Download;
            DownloadToolStripMenuItem.Text = Strings.Download;
            RefreshDirsToolStripMenuItem.Text = Strings.Refresh;
            RefreshToolStripMenuItem.Text = Strings.Refresh;
            PreviewToolStripMenuItem.Text = Strings.Preview;

            CreateBackupButton.Text = @"» " + Strings.CreateNewBackup + @" »";

            DownloadDialog.Description = Strings.ExportFolderBrowserDialogDesc;
            DownloadFilesButton.Text = @"» " + Strings.Download + @" »";

            OpenFileInWindowsExplorer.Text = Strings.OpenInWindowsExplorer;
            OpenBackupDirectoryInWindowsExplorer.Text = Strings.OpenInWindowsExplorer;

            if (Frame != null)
            {
                // MoreButton's left click erases the device (see MoreButton_Click), so its caption
                // uses the erase text rather than a generic one.
                MoreButton.Text = @"» " + string.Format(Strings.DeviceErase, Frame.Device.ProductType) + @" »";
                RestoreToolStripMenuItem.Text = string.Format(Strings.DeviceRestore, Frame.Device.ProductType);
                EraseDeviceToolStripMenuItem.Text = string.Format(Strings.DeviceErase, Frame.Device.ProductType);
            }
            ChangePasswordToolStripMenuItem.Text = Strings.DeviceBackupChangePassword;

            SearchTaskbox.HeaderText = Strings.Search;
            // The search box is kept permanently open; only the header is themed.
            SearchTaskbox.IsCollapsible = false;

            // If the box is blank or still shows the old-language placeholder, it is replaced with
            // the new placeholder in the placeholder colour; setting Text raises TextChanged,
            // which rebuilds the tree.
            if (SearchTextBox.Text.IsNullOrTrimmedEmpty() || string.Equals(_searchBoxPreviewText, SearchTextBox.Text))
            {
                SearchTextBox.ForeColor = SearchBoxDefaultForeColor;
                _searchBoxPreviewText = "{0} / {1}".FormatPlaceHolders(Strings.FileName, Strings.Directory);
                SearchTextBox.Text = _searchBoxPreviewText;
            }
            else
            {
                // User text is kept, but the stored placeholder is updated so later comparisons
                // use the current language.
                _searchBoxPreviewText = "{0} / {1}".FormatPlaceHolders(Strings.FileName, Strings.Directory);
            }

        }

        /// <summary>
        /// Also called with null arguments from BackupUpdateUI and as the refresh action from the
        /// tree's menu and F5; each call resends the analytics view and event.
        /// </summary>
        private void BackupControl_Load(object sender, EventArgs e)
        {
            // GetDeviceBackupsAsync produces the backup array and FillDeviceComboBox receives it;
            // FillDeviceComboBox resets the cursor in its finally block.
            AsyncExecutionFinishedCallback<DeviceBackup[]>.Execute(GetDeviceBackupsAsync, FillDeviceComboBox);
           
            Cursor = Cursors.WaitCursor;

            EasyTracker.GetTracker().SendView("Backup");
            EasyTracker.GetTracker().SendEvent("Screen loaded", "Backup", null, 0);   
        }

        /// <summary>
        /// Wired only in FillDeviceComboBox, not in the designer.
        /// </summary>
        private void DeviceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            BuildTree();
        }

        /// <summary>
        /// Restores the plain folder image (index 0) on the node losing selection; the top node
        /// keeps its device image (index 2).
        /// </summary>
        private void DirectoryTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (DirectoryTreeView.SelectedNode == null || DirectoryTreeView.SelectedNode == DirectoryTreeView.TopNode) return;
            DirectoryTreeView.SelectedNode.ImageIndex = 0;
            DirectoryTreeView.SelectedNode.SelectedImageIndex = 0;
        }

        /// <summary>
        /// Gives the top node image 2, a selected folder image 1, any other node image 0, then
        /// lists the node's files. count stays 0 if the node is null or loading throws, so the
        /// label then shows zero sub directories.
        /// </summary>
        private void DirectoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var count = 0;
            try
            {
                Cursor = Cursors.WaitCursor;
                DirectoryTreeView.SuspendLayout();

                if (e.Node != null)
                {
                    if (e.Node == DirectoryTreeView.TopNode)
                    {
                        e.Node.SelectedImageIndex = 2;
                        e.Node.ImageIndex = 2;
                    }
                    else if (e.Node.IsSelected)
                    {
                        e.Node.SelectedImageIndex = 1;
                        e.Node.ImageIndex = 1;
                    }
                    else
                    {
                        e.Node.SelectedImageIndex = 0;
                        e.Node.ImageIndex = 0;
                    }

                    // The root's Tag is a DeviceBackup, not an IBackupNode, so for the root this
                    // passes null and the file list is left empty.
                    FillFilesListView(e.Node.Tag as IBackupNode);

                    count = e.Node.Nodes.Count;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                SubDirectoriesCountLabel.Text = Strings.SubDirectoriesCount.FormatPlaceHolders(count);
                DirectoryTreeView.ResumeLayout();

                Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Loads one level ahead: before a node opens, each child with no nodes yet gets its folder
        /// children, so those children show an expand glyph when they have subfolders. A child
        /// without subfolders stays empty and is checked again on every expansion.
        /// </summary>
        private void DirectoryTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if(e.Node == null) return;
            foreach (TreeNode childNode in e.Node.Nodes) { if (childNode.Nodes.Count == 0) AddChildNodes(childNode); }
        }

        /// <summary>
        /// Builds a file drop list without copying anything yet: each selected entry gets a path
        /// temp\&lt;guid&gt;\&lt;name&gt;, and the GUID maps back to the entry when the drop target
        /// asks for the file.
        /// </summary>
        private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            var selectedFiles = new StringCollection();
            IDictionary<string, IBackupNode> sourceFiles = new Dictionary<string, IBackupNode>();

            // Add selected files and folders to string collection
            foreach (var item in FilesListView.SelectedItems)
            {
                var listItem = item as ListViewItem;
                // Any item that is not a ListViewItem or carries no IBackupNode cancels the whole
                // drag, not just that item.
                if (listItem == null) return;

                var backupNode = listItem.Tag as IBackupNode;
                if(backupNode == null) return;
   
                // Format "N" gives 32 hex digits without hyphens, so the folder name contains no
                // separator and survives the Split below.
                var guid = Guid.NewGuid().ToString("N");
                var temporaryPath = GetPathInside(Path.Combine(Path.GetTempPath(), guid), backupNode.Name);
                // A name that would leave the GUID folder (e.g. "..\x") makes GetPathInside return
                // null and the entry is left out of the drag.
                if (temporaryPath == null) continue;

                sourceFiles.Add(guid, backupNode);

                selectedFiles.Add(temporaryPath);
            }

            // Create data object that holds the file drop list; the files are copied
            // to their temporary location when the drop target requests them
            var dataObject = new FileDragDropHelper(temporaryFile =>
            {
                if (string.IsNullOrEmpty(temporaryFile)) return;

                // The GUID is the second-to-last backslash segment: for "...\Temp\3f2a…\photo.jpg"
                // the parts end with "3f2a…" and "photo.jpg". This only matches when the name
                // added exactly one segment after the GUID folder; otherwise the lookup fails and
                // nothing is copied.
                var splittedTempFilePath = temporaryFile.Split('\\');
                var guid = splittedTempFilePath[splittedTempFilePath.Length - 2];

                if (string.IsNullOrEmpty(guid) || !sourceFiles.ContainsKey(guid)) return;

                var backupNode = sourceFiles[guid];
                var temporaryDirectory = Path.GetDirectoryName(temporaryFile);

                if (temporaryDirectory == null) return;
                if (!Directory.Exists(temporaryDirectory)) Directory.CreateDirectory(temporaryDirectory);

                // A folder is produced only as an empty directory; its contents are not copied.
                if (backupNode.IsFolder)
                {
                    Directory.CreateDirectory(temporaryFile);
                }
                else
                {
                    File.Copy(backupNode.Path, temporaryFile, true);
                }
            });

            dataObject.SetFileDropList(selectedFiles);

            // Start drag drop
            DirectoryTreeView.DoDragDrop(dataObject, DragDropEffects.Move);
        }

        private void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListView_ColumnClick(FilesListView, e);
        }

        /// <summary>
        /// Also the FilesListView double-click handler.
        /// </summary>
        private void PreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FilesListView.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only the first selected item is previewed, and folders are ignored.
            var fileNode = FilesListView.SelectedItems[0].Tag as IBackupNode;
            if(fileNode == null || fileNode.IsFolder) return;

            // The copy goes straight into the temp root under the entry's name, so an earlier
            // preview of the same name is replaced.
            var targetPath = GetPathInside(Path.GetTempPath(), fileNode.Name);
            if (targetPath == null) return;
            
            FileCopy(fileNode, targetPath);

           // FileCopy logs IOException instead of throwing, so the existence check is what keeps a
           // failed copy from being opened.
           if(File.Exists(targetPath)) Processing.ProgramStart(targetPath);
           
        }

        /// <summary>
        /// Three cases by selection count: several files go into one chosen folder, one file goes
        /// through a save dialog, and none downloads the whole selected tree node. The first check
        /// ensures that with no files selected a tree node is selected.
        /// </summary>
        private void DownloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DirectoryTreeView.SelectedNode == null && FilesListView.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                if (FilesListView.SelectedItems.Count > 1)
                {
                    if (DownloadDialog.ShowDialog(this) == DialogResult.Cancel) return;

                    Cursor = Cursors.WaitCursor;

                    // Errors are caught per item so one failed copy doesn't stop the remaining
                    // files; folder items are skipped.
                    foreach (ListViewItem item in FilesListView.SelectedItems)
                    {
                        try
                        {
                            var fileNode = item.Tag as IBackupNode;
                            if(fileNode == null) continue;

                            if (fileNode.IsFolder) continue;

                            var targetFile = GetPathInside(DownloadDialog.SelectedPath, fileNode.Name);
                            if (targetFile == null) continue;

                            FileCopy(fileNode, targetFile);
                        }
                        catch (IOException ex)
                        {
                            Trace.WriteLine(this, TraceLevel.Error, ex, ex.Message);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(null, TraceLevel.Error, ex);
                        }
                    }
                }
                else if (FilesListView.SelectedItems.Count == 1)
                {
                    var item = FilesListView.SelectedItems[0];
                    var fileNode = item.Tag as IBackupNode;
                    if(fileNode == null) return;

                    var fileTypeFilter = Frame.GetFileType(fileNode.Name);
                    var fileExtension = Path.GetExtension(fileNode.Name);

                    // FileName is set again below to the node name, which is the value the dialog
                    // shows.
                    DownloadFileDialog.FileName = item.Text;
                    DownloadFileDialog.DefaultExt = fileExtension;
                    DownloadFileDialog.OverwritePrompt = false;
                    DownloadFileDialog.AddExtension = false;

                    DownloadFileDialog.FileName = fileNode.Name;
                    // Filter pattern is "<type description>|*<extension>", e.g. an entry ending
                    // ".jpg" gives "…|*.jpg"; OverwritePrompt is off because the copy overwrites.
                    DownloadFileDialog.Filter = "{0}|*{1}".FormatPlaceHolders(fileTypeFilter, fileExtension);

                    if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel) return;

                    Cursor = Cursors.WaitCursor;

                    if (fileNode.IsFolder)
                    {
                        DirectoryCopy(fileNode, DownloadDialog.SelectedPath);
                    }
                    else
                    {
                        FileCopy(fileNode, DownloadFileDialog.FileName);
                    }
                }
                else
                {
                    // Reached with no files selected; the first check guarantees a tree node is
                    // selected here.
                    DownloadFolderToolStripMenuItem_Click(sender, e);
                }
            }
            catch (IOException ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, ex.Message);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
           
        }

        /// <summary>
        /// Reloads the file list for the current node by replaying AfterSelect; with no node
        /// selected only the count label is reset to zero.
        /// </summary>
        private void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DirectoryTreeView_AfterSelect(sender, new TreeViewEventArgs(DirectoryTreeView.SelectedNode));
        }

        /// <summary>
        /// Copies the selected tree node, either one folder or the whole backup when the root is
        /// selected, into the chosen folder.
        /// </summary>
        private void DownloadFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(DirectoryTreeView.SelectedNode == null) return;

            try
            {
                if (DownloadDialog.ShowDialog(this) == DialogResult.Cancel) return;

                Cursor = Cursors.WaitCursor;

                DirectoryCopy(DirectoryTreeView.SelectedNode, DownloadDialog.SelectedPath);
            }
            catch (IOException ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, ex.Message);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            
        }

        /// <summary>
        /// A full reload: refetches the backup list and rebuilds the tree.
        /// </summary>
        private void RefreshDirsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BackupControl_Load(sender, e);
        }

        private void DirectoryTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5) BackupControl_Load(sender, e);
        }

        private void DirectoryTreeView_MouseClick(object sender, MouseEventArgs e)
        {
            // Right-click selects the node under the pointer so the context menu acts on it;
            // clicking empty space selects nothing, and the download action then returns early.
            if (e.Button == MouseButtons.Right) DirectoryTreeView.SelectedNode = DirectoryTreeView.GetNodeAt(e.Location);
        }

        /// <summary>
        /// Disables the controls and shows a loading message, then starts the backup; both
        /// callbacks re-enable the controls, which also reloads the backup list so a new backup
        /// appears. The callbacks may run off the UI thread, which BackupUpdateUI and
        /// OnBackupCreated marshal.
        /// </summary>
        private void CreateBackupButton_Click(object sender, EventArgs e)
        {
            try
            {
                BackupUpdateUI(Cursors.WaitCursor, false);
                OnLoading(new EventArgs<string>(Strings.CreatingBackup));

                Frame.Device.CreateBackup(() =>
                {
                    BackupUpdateUI(Cursors.Default, true);
                    OnLoaded(EventArgs.Empty);
                    
                    OnBackupCreated(EventArgs.Empty);
                },
                errorMessage =>
                {
                    BackupUpdateUI(Cursors.Default, true);
                    Trace.WriteLine(null, TraceLevel.Error, errorMessage);
                    OnLoaded(EventArgs.Empty);
                });
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Ctrl+A selects every listed file; layout is suspended while each item's Selected flag is
        /// set.
        /// </summary>
        private void FilesListView_KeyUp(object sender, KeyEventArgs e)
        {
            if (!(e.Control && e.KeyCode == Keys.A)) return;

            FilesListView.SuspendLayout();

            foreach (ListViewItem i in FilesListView.Items)
                i.Selected = true;

            FilesListView.ResumeLayout();
        }

        private void FilesListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Preview acts on a single file, so it is enabled only for exactly one selected item.
            PreviewToolStripMenuItem.Enabled = FilesListView.SelectedItems.Count == 1;
        }

        private void DownloadFilesButton_Click(object sender, EventArgs e)
        {
            DownloadToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Focus follows the pointer so keyboard shortcuts such as F5 and Ctrl+A reach the view
        /// under the mouse without a click.
        /// </summary>
        private void DirectoryTreeView_MouseEnter(object sender, EventArgs e)
        {
            DirectoryTreeView.Focus();
        }

        private void FilesListView_MouseEnter(object sender, EventArgs e)
        {
            FilesListView.Focus();
        }

        /// <summary>
        /// Runs on every keystroke and also when code swaps the placeholder in or out; BuildTree
        /// treats the placeholder as no filter.
        /// </summary>
        private void SearchTextBox_TextChanged(object sender, EventArgs e)
        {
            BuildTree();
        }

        private void SearchTextBox_Enter(object sender, EventArgs e)
        {
            SearchTextBox.ForeColor = SystemColors.WindowText;
            // Clears only the placeholder; real search text is kept when the box gets focus again.
            if (string.Equals(SearchTextBox.Text, _searchBoxPreviewText)) SearchTextBox.Text = null;
        }

        private void SearchTextBox_Leave(object sender, EventArgs e)
        {
            // A blank box, or one holding Strings.Name, reverts to the placeholder, which rebuilds
            // the tree unfiltered.
            if (SearchTextBox.Text.Equals(Strings.Name) || SearchTextBox.Text.IsNullOrTrimmedEmpty())
            {
                SearchTextBox.ForeColor = SearchBoxDefaultForeColor;
                SearchTextBox.Text = _searchBoxPreviewText;
            }
        }

        /// <summary>
        /// Opens Explorer with the first selected file highlighted; "/select," takes the quoted
        /// path of the file inside the backup folder.
        /// </summary>
        private void OpenFileInWindowsExplorer_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // The cursor is still reset by finally on this early return.
                if (!Frame.Device.HasBackup) return;

                if (FilesListView.SelectedItems.Count > 0)
                {
                    var fileNode = FilesListView.SelectedItems[0].Tag as IBackupNode;
                    if(fileNode == null || fileNode.IsFolder) return;
                    var pi = new ProcessStartInfo("explorer.exe") { Arguments = "/select, \"" + fileNode.Path + "\"", UseShellExecute = true };
                    Process.Start(pi);
                }
            }
            catch (IOException ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, ex.Message);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens the whole backup folder through the shell, only when the device has a backup whose
        /// folder exists.
        /// </summary>
        private void OpenBackupDirectoryInWindowsExplorer_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                if (!Frame.Device.HasBackup || Frame.Device.Backup == null || Frame.Device.Backup.FullPath == null) return;
                if (Directory.Exists(Frame.Device.Backup.FullPath)) Process.Start(new ProcessStartInfo(Frame.Device.Backup.FullPath) { UseShellExecute = true });
            }
            catch (IOException ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, ex.Message);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Left click goes straight to the erase confirmation; restore and the hidden
        /// change-password item are reached through the button's context menu.
        /// </summary>
        private void MoreButton_Click(object sender, EventArgs e)
        {
            EraseDeviceButton_Click(sender, e);
        }

        private void EraseDeviceButton_Click(object sender, EventArgs e)
        {
            // The device is erased only when the user answers Yes.
            if (MessageBox.Show(this, String.Format(Strings.DeviceEraseDescription, Frame.Device.DeviceName), String.Format(Strings.DeviceErase, Frame.Device.ProductType), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Frame.Device.Erase();
            }
        }

        private void RestoreButton_Click(object sender, EventArgs e)
        {
            // Restores from Frame.Device.Backup, not from whatever backup is chosen in
            // DeviceComboBox.
            if (Frame.Device.HasBackup)
            {
                if (MessageBox.Show(this, String.Format(Strings.DeviceRestoreDescription, Frame.Device.DeviceName), String.Format(Strings.DeviceRestore, Frame.Device.ProductType), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Frame.Device.Backup.Restore();
                }
            }
            else
            {
                MessageBox.Show(this, Strings.NoBackupFound, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void ChangePassword_Click(object sender, EventArgs e)
        {
            if (Frame.Device.HasBackup)
            {
                var changePasswordForm = new ChangePasswordForm(Frame);

                // This ShowDialog returns a result object carrying DialogCancelled and both
                // passwords, not a DialogResult.
                var changePassword = changePasswordForm.ShowDialog(this);

                if (!changePassword.DialogCancelled) Frame.Device.Backup.ChangePassword(changePassword.CurrentPassword, changePassword.NewPassword);
            }
            else
            {
                MessageBox.Show(this, Strings.NoBackupFound, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Switches the file list between the standard ListView views.
        /// </summary>
        public override void SetFileView(View view)
        {
            FilesListView.View = view;
        }

        #region Private Methods

        /// <summary>
        /// Returns a result instead of throwing: Result starts as an empty array and the exception
        /// is stored, so on failure the combo box is bound to no entries.
        /// </summary>
        private AsyncResult<DeviceBackup[]> GetDeviceBackupsAsync()
        {
            var result = new AsyncResult<DeviceBackup[]> { Result = new DeviceBackup[0] };
            try
            {
                result.Result = Frame.Device.GetBackups(true);
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            
            return result;
        }
       
        /// <summary>
        /// Binds the backups and, if the device has a current backup, selects it and builds its
        /// tree; without one the tree stays empty until the user picks a backup.
        /// </summary>
        private void FillDeviceComboBox(AsyncResult<DeviceBackup[]> argument)
        {
            try
            {
                if (argument == null)
                {
                    DeviceComboBox.DataSource = null;
                }
                else
                {
                    // Setting DataSource raises SelectedIndexChanged; detaching first avoids
                    // building a tree for the first item before the device's backup is selected.
                    // Remove-then-add also keeps the handler attached exactly once across repeated
                    // loads.
                    DeviceComboBox.SelectedIndexChanged -= DeviceComboBox_SelectedIndexChanged;
                    DeviceComboBox.DataSource = argument.Result;
                    DeviceComboBox.DisplayMember = "ShortDisplayName";
                    DeviceComboBox.SelectedIndexChanged += DeviceComboBox_SelectedIndexChanged;

                    if (Frame.Device.HasBackup)
                    {
                        DeviceComboBox.SelectedItem = Frame.Device.Backup;
                        // Called directly because the handler was detached when the selection
                        // above was made.
                        DeviceComboBox_SelectedIndexChanged(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds only folder children as tree nodes (with the entry in Tag); files are shown in
        /// FilesListView instead.
        /// </summary>
        private void AddChildNodes(TreeNode parentNode)
        {
            var directoryBackupNode = parentNode?.Tag as IBackupNode;

            if (directoryBackupNode == null || !directoryBackupNode.HasChildren) return;

            foreach (var directoryChild in directoryBackupNode.Children)
            {
                if (!directoryChild.IsFolder) continue;

                var node = new TreeNode(directoryChild.Name) {Tag = directoryChild};
                parentNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Clears the list first, so a null or childless directory leaves it empty; folders and
        /// entries whose file is missing on disk are skipped.
        /// </summary>
        private void FillFilesListView(IBackupNode directoryBackupNode)
        {
            FilesListView.Items.Clear();

            if (directoryBackupNode == null || !directoryBackupNode.HasChildren) return;

            try
            {
                FilesListView.SuspendLayout();
                
                foreach (var fileChild in directoryBackupNode.Children)
                {
                    if (fileChild.IsFolder) continue;

                    // Size comes from the actual file on disk at the entry's Path.
                    var fileInfo = new FileInfo(fileChild.Path);

                    if (!fileInfo.Exists) continue;

                    var item = new ListViewItem(fileChild.Name);
                    item.Group = GetListViewGroup(FilesListView, item);
                    
                    item.ImageIndex = GetImageIndexForFile(fileChild.Name);

                    var formatedFileSize = Frame.GetFormatedFileSize(fileInfo);

                    Trace.WriteLine(null, TraceLevel.Verbose, "size: " + formatedFileSize);

                    item.SubItems.Add(formatedFileSize);

                    var fileType = Frame.GetFileType(fileChild.Name);

                    Trace.WriteLine(null, TraceLevel.Verbose, "type: " + fileType);

                    item.SubItems.Add(fileType);

                    // Download, preview and drag read the entry back from this Tag.
                    item.Tag = fileChild;

                    FilesListView.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                FilesCountLabel.Text = Strings.FilesCount.FormatPlaceHolders(FilesListView.Items.Count);

                FilesListView.ResumeLayout();
            }
        }

        /// <summary>
        /// Copies one file with OnLoading/OnLoaded paired through finally; IOException is logged,
        /// other exceptions reach the caller. Folders are ignored.
        /// </summary>
        private void FileCopy(IBackupNode fileNode, string targetFile)
        {
            if (fileNode.IsFolder) return;

            try
            {
                OnLoading(new EventArgs<string>(fileNode.Name));

                Frame.FileFunction.Copy(fileNode.Path, targetFile, true);
            }
            catch (IOException ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, ex.Message);
            }
            finally
            {
                OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Two root kinds: a folder node is copied via the IBackupNode overload; the backup root
        /// gets a folder named after ShortDisplayName, and each of its child nodes is copied into
        /// it.
        /// </summary>
        private void DirectoryCopy(TreeNode sourceNode, string targetPath)
        {
            if (sourceNode == null || targetPath.IsNullOrTrimmedEmpty()) return;

            var sourceDirectoryBackupNode = sourceNode.Tag as IBackupNode;

            if (sourceDirectoryBackupNode != null)
            {
                IBackupNode sourceDirectory = sourceDirectoryBackupNode;
                
                DirectoryCopy(sourceDirectory, targetPath);
            }
            else if (sourceNode.Tag is DeviceBackup)
            {
                var sourceDeviceBackup = (DeviceBackup)sourceNode.Tag;
                targetPath = GetPathInside(targetPath, sourceDeviceBackup.ShortDisplayName);
                if (targetPath == null) return;
                
                if (!Directory.Exists(targetPath)) Directory.CreateDirectory(targetPath);
                
                // Iterates the tree nodes rather than the backup, so with a search active only the
                // domains currently shown are copied.
                foreach (var item in sourceNode.Nodes)
                {
                    var sourceNodeItem = ((TreeNode) item).Tag as IBackupNode;
                    DirectoryCopy(sourceNodeItem, targetPath);
                }
            }
        }

        /// <summary>
        /// Recursively mirrors a backup folder under targetPath, creating targetPath and a
        /// subfolder for this entry first. Per-child errors are logged so the rest continues, and
        /// finally always raises OnLoaded.
        /// </summary>
        private void DirectoryCopy(IBackupNode directoryNode, string targetPath)
        {
            if(directoryNode == null || targetPath.IsNullOrTrimmedEmpty()) return;

            try
            {
                if (!Directory.Exists(targetPath)) Directory.CreateDirectory(targetPath);

                // An entry named "/" takes its Domain as folder name: Path.Combine(base, "/")
                // yields the rooted "/", which GetPathInside would reject and nothing would be
                // copied.
                var directoryName = string.Equals(directoryNode.Name, "/") ? directoryNode.Domain : directoryNode.Name;

                targetPath = GetPathInside(targetPath, directoryName);
                if (targetPath == null) return;
                if (!Directory.Exists(targetPath)) Directory.CreateDirectory(targetPath);

                OnLoading(new EventArgs<string>(directoryNode.Name));

                foreach (var directoryChild in directoryNode.Children)
                {
                    try
                    {
                        if (directoryChild.IsFolder)
                        {
                            OnLoading(new EventArgs<string>(directoryChild.Name));
                            DirectoryCopy(directoryChild, targetPath);
                        }
                        else
                        {
                            var targetFile = GetPathInside(targetPath, directoryChild.Name);
                            if (targetFile == null) continue;

                            FileCopy(directoryChild, targetFile);
                        }
                    }
                    catch (IOException ex)
                    {
                        Trace.WriteLine(this, TraceLevel.Error, ex, ex.Message);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns the full path of name under basePath, or null if it would end up elsewhere. With
        /// base "C:\Out": "a.txt" gives "C:\Out\a.txt", "..\x" gives "C:\x" and fails, a rooted
        /// name fails, and null or empty gives "C:\Out" itself, which also fails.
        /// </summary>
        private static string GetPathInside(string basePath, string name)
        {
            var fullBasePath = Path.GetFullPath(basePath);
            var fullPath = Path.GetFullPath(Path.Combine(fullBasePath, name ?? string.Empty));
            // The trailing separator keeps a sibling such as "C:\Out2" from matching the prefix
            // "C:\Out".
            var basePrefix = fullBasePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? fullBasePath : fullBasePath + Path.DirectorySeparatorChar;

            // Case-insensitive, matching how Windows compares paths.
            return fullPath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }

        private void BackupUpdateUI(Cursor cursor, bool enabled)
        {
            if (InvokeRequired)
            {
                // Blocking marshal to the UI thread for callbacks arriving from the backup
                // operation.
                Invoke(new Action<Cursor, bool>(BackupUpdateUI), cursor, enabled);
            }
            else
            {
                Cursor = cursor;
                DirectoryTreeView.Enabled = enabled;
                FilesListView.Enabled = enabled;
                CreateBackupButton.Enabled = enabled;
                DownloadFilesButton.Enabled = enabled;
                DeviceComboBox.Enabled = enabled;

                // Re-enabling also reloads the backup list so a newly created backup is shown.
                if (enabled) BackupControl_Load(null, null);
            }
        }

        /// <summary>
        /// Rebuilds the tree from scratch for the backup selected in DeviceComboBox: a root node
        /// tagged with the DeviceBackup, one node per entry returned by Find, each preloaded with
        /// one level of folders. The file list is cleared, and an encrypted backup only shows a
        /// message and leaves both views empty.
        /// </summary>
        private void BuildTree()
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                DirectoryTreeView.Nodes.Clear();
                FilesListView.Items.Clear();
                
                var selectedBackup = DeviceComboBox.SelectedValue as DeviceBackup;
                if(selectedBackup == null) return;

                if (selectedBackup.IsEncrypted)
                {
                    MessageBox.Show(this, Strings.BackupIsEncrypted, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                DirectoryTreeView.SuspendLayout();

                var rootNode = new TreeNode(selectedBackup.ShortDisplayName) {Tag = selectedBackup, ImageIndex = 2, SelectedImageIndex = 2};
                
                rootNode.Expand();

                // A blank box or the placeholder means no filter (null).
                var searchText = SearchTextBox.Text.IsNullOrTrimmedEmpty() || string.Equals(SearchTextBox.Text, _searchBoxPreviewText) ? null : SearchTextBox.Text;

                foreach (var child in selectedBackup.Find(searchText, false))
                {
                    // Top-level nodes are labelled with the entry's Domain rather than its Name.
                    var node = new TreeNode(child.Domain) {Tag = child};
                    rootNode.Nodes.Add(node);

                    if (child.IsFolder && child.HasChildren)
                    {
                        // With an active search, matching nodes are opened so their folders are
                        // visible right away.
                        if (!searchText.IsNullOrTrimmedEmpty())
                        {
                            node.Expand();
                        }
                        AddChildNodes(node);
                    }
                }

                DirectoryTreeView.Nodes.Add(rootNode);
            }
            catch (DBException ex)
            {
                Trace.WriteLine(this, TraceLevel.Warning, ex);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                SubDirectoriesCountLabel.Text = Strings.SubDirectoriesCount.FormatPlaceHolders((DirectoryTreeView.TopNode != null) ? DirectoryTreeView.TopNode.Nodes.Count : 0);
                DirectoryTreeView.ResumeLayout();

                Cursor = Cursors.Default;
            }

        }
        #endregion
    }
}
