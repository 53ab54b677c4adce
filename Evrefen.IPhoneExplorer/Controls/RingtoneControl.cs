using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IPhoneExplorer.Properties;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneLib;
using Evrefen.IPhoneLib.Data;
using Evrefen.Util;
using Evrefen.Controls;
using Outlook = Microsoft.Office.Interop.Outlook;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.IPhoneExplorer.Controls
{
    /// <summary>
    /// A user control for ringtone management.
    /// </summary>
    public partial class RingtoneControl : RingtoneBaseControl
    {
        public RingtoneControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates a new user control for ringtones.
        /// </summary>
        /// <param name="frame">The parent frame.</param>
        /// <exception cref="System.ArgumentNullException">Parameter 'frame' must not be null.</exception>
        public RingtoneControl(Frame frame)
            : base(frame, ListType.Ringtone)
        {
            // The base constructor has already received the frame before this check runs.
            if (frame == null)
            {
                throw new ArgumentNullException("frame", "The parameter 'frame' can not be null.");
            }

            InitializeComponent();
            frame.IDevice.Connect += Frame_IPhoneConnected;
            frame.IDevice.Disconnect += Frame_IPhoneDisconnected;
            frame.CultureChanged += Frame_CultureChanged;
            // This is called once so the texts are set before any culture change happens. The null
            // sender is passed on to the player.
            Frame_CultureChanged(null, EventArgs.Empty);
            FilesListView.SmallImageList = IconManager.SmallImageList;
            FilesListView.LargeImageList = IconManager.LargeImageList;
            Player.Enabled = false;
            // The designer leaves Player.Frame null, so it is set here, after the base constructor
            // has stored the frame.
            Player.Frame = this.Frame;
        }

    #region Private Methods

        /// <summary>
        /// Handles the CultureChanged event of the Frame object. Sets the resource dependent user interface texts.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            this.TitleColumn.Text = Evrefen.IPhoneExplorer.Resources.Strings.Title;
            this.FileNameColumn.Text = Evrefen.IPhoneExplorer.Resources.Strings.FileName;
            this.FileSizeColumn.Text = Evrefen.IPhoneExplorer.Resources.Strings.Size;
            this.FileTypeColumn.Text = Evrefen.IPhoneExplorer.Resources.Strings.Type;
            this.DownloadBrowserDialog.Description = Evrefen.IPhoneExplorer.Resources.Strings.ExportFolderBrowserDialogDesc;
            this.PlayToolStripMenuItem.Text =Evrefen.IPhoneExplorer.Resources.Strings.Play;
            this.PreviewToolStripMenuItem.Text = Evrefen.IPhoneExplorer.Resources.Strings.PlayExternal;
            this.UploadToIPhoneButton.Text = string.Format("» {0} »", Evrefen.IPhoneExplorer.Resources.Strings.Upload);
            this.UploadToolStripMenuItem.Text = Evrefen.IPhoneExplorer.Resources.Strings.Upload;
            this.DownloadFileFromIPhoneButton.Text = string.Format("» {0} »", Evrefen.IPhoneExplorer.Resources.Strings.Download);
            this.DownloadToolStripMenuItem.Text = Evrefen.IPhoneExplorer.Resources.Strings.Download;
            this.RefreshToolStripMenuItem.Text = Evrefen.IPhoneExplorer.Resources.Strings.Refresh;
            this.DeleteToolStripMenuItem.Text = Evrefen.IPhoneExplorer.Resources.Strings.DeleteFolder;
            this.SendToMenuItem.Text = Evrefen.IPhoneExplorer.Resources.Strings.SendTo;
            this.DesktopMenuItem.Text = Evrefen.IPhoneExplorer.Resources.Strings.Desktop;
            this.MyMusicMenuItem.Text = Evrefen.IPhoneExplorer.Resources.Strings.MyMusic;
            this.EmailMenuItem.Text = Evrefen.IPhoneExplorer.Resources.Strings.EmailReceiver;

            // This uses the same FilesCount resource as the load tick, so the label shows the
            // current count after a culture change.
            this.FilesCountLabel.Text = Strings.FilesCount.FormatPlaceHolders(FilesListView.Items.Count);
            Player.SetCultureTexts(sender, e);
        }

        /// <summary>
        /// Handles the Connect event of the device. Starts loading the ringtones.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ConnectEventArgs"/> instance containing the event data.</param>
        private void Frame_IPhoneConnected(object sender, ConnectEventArgs e)
        {
            // Loading is deferred to the timer tick so that the Connect event handler returns
            // before the device is read.
            LoadTimer.Start();
        }

        /// <summary>
        /// Handles the Disconnect event of the device. Disables the list view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ConnectEventArgs"/> instance containing the event data.</param>
        private void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args)
        {
            FilesListView.Enabled = false;
        }

        private void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListView_ColumnClick(FilesListView, e);
        }

        /// <summary>
        /// Handles the Tick event of the LoadTimer control. Loads the ringtones and updates the files count.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so that one start leads to exactly one load. The Refresh
            // menu item also calls this handler directly, and stopping an idle timer does no harm
            // there.
            LoadTimer.Stop();
            LoadRingtones(FilesListView, false, DeviceStartupPath);
            FilesCountLabel.Text = string.Format(Strings.FilesCount, FilesListView.Items.Count);
        }

    #region Upload to iPhone

        /// <summary>
        /// Handles the Click event of the UploadToIPhoneButton control. Opens a file explorer, lets the user to 
        /// select some files to upload and starts the upload.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void UploadToIPhoneButton_Click(object sender, EventArgs e)
        {
            UploadDialog.Filter = Evrefen.IPhoneExplorer.Resources.Strings.AudioFileOpenFilter;
            UploadDialog.FilterIndex = 0;
            if (UploadDialog.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }
			
            try
            {
                // The buttons are disabled before the transfer starts. The finished callback or
                // the catch block enables them again.
                InAction(true);
                CreateRingtones(UploadDialog.FileNames, null, CreateRingtone_Finished);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.IPhoneOccursUploadError);
                InAction(false);
            }
        }

        private void CreateRingtone_Finished(EventArgs<bool> e)
        {
            // The list is reloaded only when creation succeeded. The buttons are restored in
            // either case.
            if (e.Value)
            {
                LoadTimer.Start();
            }
            InAction(false);
        }
    #endregion Upload to iPhone

    #region Download from iPhone

        /// <summary>
        /// Handles the Click event of the DownloadFromIPhoneButton control. Opens a folder browser, lets the user 
        /// choose a destination and starts the download.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DownloadFromIPhoneButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (FilesListView.SelectedItems.Count == 0)
                {
                    MessageBox.Show(this, Evrefen.IPhoneExplorer.Resources.Strings.NonFilesSelected,
                        Evrefen.IPhoneExplorer.Resources.Strings.Warning, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                // Several selected items go to a folder chosen by the user. A single item gets a
                // save dialog with its own name and extension.
                if (FilesListView.SelectedItems.Count > 1)
                {
                    if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }
                    InAction(true);
                    DownloadFilesAsync(FilesListView.SelectedItems, DownloadBrowserDialog.SelectedPath,
                        true, DownloadFinished);
                }
                else
                {
                    ListViewItem item = FilesListView.SelectedItems[0];
                    DownloadFileDialog.FileName = item.Text;
                    // The extension is taken from the file name column, not from the title shown
                    // in the item text.
                    DownloadFileDialog.DefaultExt = Path.GetExtension(item.SubItems[1].Text);
                    DownloadFileDialog.AddExtension = true;
                    // If no type name is known for the extension, the extension itself is used as
                    // the filter description.
                    DownloadFileDialog.Filter = string.Format("{0}|*.{1}", GetFileTypeName(DownloadFileDialog.DefaultExt) ?? DownloadFileDialog.DefaultExt, DownloadFileDialog.DefaultExt);
                    DownloadFileDialog.OverwritePrompt = false;
                    
                    if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }
                    InAction(true);
                    DownloadFileAsync(item, DownloadFileDialog.FileName, true, DownloadFinished);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                InAction(false);
            }
        }
        #endregion Download from iPhone


    #region Play audio file
        /// <summary>
        /// Handles the Click event of the PlayToolStripMenuItem control. Starts internally playing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PlayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Player.CheckFileAndPlay();
        }
        #endregion Play audio file


        /// <summary>
        /// Handles the Click event of the PreviewButton control. Starts external playing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PreviewButton_Click(object sender, EventArgs e)
        {
            // Preview downloads the selection into the user's configured temp path, and the
            // callback then opens the files.
            DownloadFilesAsync(FilesListView.SelectedItems, Frame.UserSettings.CustomTempPath, true, DownloadForPreviewFinished);
        }


        /// <summary>
        /// Handles the MouseClick event of the FilesListView control. At a right click for ButtonDown, ButtonUp 
        /// and Preview.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void FilesListView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // On a right click, preview and download are enabled only while at least one item
                // is selected; upload needs none. No transfer is offered while one is running.
                bool enabled = FilesListView.SelectedItems.Count > 0;
                bool idle = Cursor != Cursors.WaitCursor;
                PreviewToolStripMenuItem.Enabled = enabled;
                UploadToIPhoneButton.Enabled = idle;
                UploadToolStripMenuItem.Enabled = idle;
                DownloadFileFromIPhoneButton.Enabled = enabled && idle;
                DownloadToolStripMenuItem.Enabled = enabled && idle;
            }
        }

        /// <summary>
        /// Handles the ItemDrag event of the FilesListView control. Starts a ItemDrag operation to copy files 
        /// to external application.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ItemDragEventArgs"/> instance containing the event data.</param>
        private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ItemDrag(FilesListView);
        }

        /// <summary>
        /// Handles the DragOver event of the FilesListView control. While drag over vaildates the dragged object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        private void FilesListView_DragOver(object sender, DragEventArgs e)
        {
            //Validate the Drag 
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Handles the DragEnter event of the FilesListView control. Allows to drag files into the list view.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        private void FilesListView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// Handles the DragDrop event of the FilesListView control. Creates ringtones from the dropped files.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        private void FilesListView_DragDrop(object sender, DragEventArgs e)
        {
            //Check that it is a copy operation
            if (e.AllowedEffect != (DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link))
            {
                return;
            }

            //Get the files
            var files = (string[]) e.Data.GetData(DataFormats.FileDrop, false);

            try
            {
                CreateRingtones(files, null, CreateRingtone_Finished);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.IPhoneOccursUploadError);
                InAction(false);
            }
        }

        /// <summary>
        /// Handles the Click event of the DeleteToolStripMenuItem control. Deletes the selected ringtones.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool systemError = false;
            Trace.WriteLine(null, TraceLevel.Info, "DeleteToolStripMenuItem_Click ->");
            foreach (ListViewItem item in this.FilesListView.SelectedItems)
            {
                try
                {
                    // System ringtones are recognised by comparing the group header with the
                    // localized resource string. The check therefore relies on the groups having
                    // been built with the same culture that is active now.
                    if (item.Group != null && !item.Group.Header.IsNullOrTrimmedEmpty()
                        && item.Group.Header.Equals(Evrefen.IPhoneExplorer.Resources.Strings.SystemRingtone))
                    {
                        // The information box appears only once per click, however many system
                        // ringtones are selected.
                        if (!systemError)
                        {
                            MessageBox.Show(this, Evrefen.IPhoneExplorer.Resources.Strings.DeleteSystemRingtone,
                                Evrefen.IPhoneExplorer.Resources.Strings.Info,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        // From here on, system ringtones are only skipped, and the other selected
                        // items are still deleted.
                        systemError = true;
                        continue;
                    }

                    Trace.WriteLine(null, TraceLevel.Verbose, "Try to delete ringtone '{0}'".FormatPlaceHolders(item.SubItems[1].Text));

                    // On devices below major version 5 the media database must be reachable. If it
                    // is not, the method returns at once: the remaining selected items are left
                    // undeleted and the list is not reloaded.
                    if (Frame.IDevice.SystemVersion.ProductVersion.Major < 5 && !Frame.IDevice.IsMediaDataServiceAccessible)
                    {
                        MessageBox.Show(this, Evrefen.IPhoneExplorer.Resources.Strings.CouldNotConnectToDatabase,
                            Evrefen.IPhoneExplorer.Resources.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // The file name column, sub item 1, identifies the ringtone on the device. A
                    // failure is logged and the loop goes on with the next item.
                    Frame.IDevice.DeleteRingtone(item.SubItems[1].Text);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }
            }
            // The list is reloaded after the loop even when every item was skipped or failed.
            LoadTimer.Start();
            Trace.WriteLine(null, TraceLevel.Info, "DeleteToolStripMenuItem_Click <-");
        }

        /// <summary>
        /// Handles the MouseHover event of the FilesListView control. Must set the focus to the list otherwise the mouse
        /// wheel does not work.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FilesListView_MouseHover(object sender, EventArgs e)
        {
            FilesListView.Focus();
        }

        private void FilesListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // With no selection the player is disabled so it cannot play a stale file.
            if (FilesListView.SelectedItems.Count == 0)
            {
                Player.Enabled = false;
                return;
            }

            try
            {
                // An item's Tag is either media data from the device or a plain local path. With
                // any other Tag the player keeps its previous state.
                if (FilesListView.SelectedItems[0].Tag is IMediaData)
                {
                    var data = FilesListView.SelectedItems[0].Tag as IPhoneLib.Data.IMediaData;
                    var file = data.File;
                    // Media data without a file leaves the player's enabled state unchanged.
                    if (file == null)
                        return;

                    Player.SetFileToPlay(file.FullFilePath);
                }
                else if (FilesListView.SelectedItems[0].Tag is string)
                {
                    Player.SetFileToPlay(FilesListView.SelectedItems[0].Tag as string);
                }
                else
                {
                    return;
                }

                Player.Enabled = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        private void DesktopMenuItem_Click(object sender, EventArgs args)
        {
            DownloadFilesAsync(FilesListView, Environment.SpecialFolder.DesktopDirectory, DownloadFinished);
        }

        private void MyMusicMenuItem_Click(object sender, EventArgs args)
        {
            DownloadFilesAsync(FilesListView, Environment.SpecialFolder.MyMusic, DownloadFinished);
        }

        private void EmailMenuItem_Click(object sender, EventArgs args)
        {
            SendListItemsPerEmail(FilesListView);
        }

        private void FilesListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                // F5 reloads the device databases. The Refresh menu item also has F5 as its
                // shortcut key.
                Frame.IDevice.ReloadDatabases();
            }
        }

        protected override void DownloadFinished(TransferResult result)
        {
            // The base handling runs first, then the buttons and cursor are restored.
            base.DownloadFinished(result);
            InAction(false);
        }

        private void RingtoneControl_Load(object sender, EventArgs e)
        {
            // The e-mail entry is shown only when the Outlook check succeeds.
            EmailMenuItem.Visible = CheckOutlookInstalled();
            // Upload and download are enabled only for an iPod or for major version 5 and above.
            // InAction(false) later enables both buttons without repeating this check.
            this.UploadToIPhoneButton.Enabled = Frame.IDevice.SystemVersion.ProductType == ProductType.iPod
                || Frame.IDevice.SystemVersion.ProductVersion.Major >= 5;
            this.DownloadFileFromIPhoneButton.Enabled = Frame.IDevice.SystemVersion.ProductType == ProductType.iPod
                || Frame.IDevice.SystemVersion.ProductVersion.Major >= 5;
        }
    #endregion Private Methods

    #region Public methods

        /// <summary>
        /// Enables or disables the transfer buttons and sets the cursor while an action is running.
        /// </summary>
        /// <param name="disable">If <c>true</c> an action starts, otherwise it has finished.</param>
        private void InAction(bool disable)
        {
            UploadToIPhoneButton.Enabled = !disable;
            DownloadFileFromIPhoneButton.Enabled = !disable;

            if (disable)
            {
                Cursor = Cursors.WaitCursor;
            }
            else
            {
                Cursor = Cursors.Default;
                // Listeners of the Loaded event are notified every time an action ends, whether it
                // succeeded or failed.
                OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clears the files list view and loads the new file list from iPhone.
        /// </summary>
        /// <param name="iPhoneStartupPath">The path where to start to load the files.</param>
        public void LoadFiles(params string[] iPhoneStartupPath)
        {
            LoadFiles(false, iPhoneStartupPath);
        }

        /// <summary>
        /// Clears the files list view and loads the new file list from iPhone.
        /// </summary>
        /// <param name="recursive">If <c>true</c> load the files and directories recursively.</param>
        /// <param name="iPhoneStartupPath">The path where to start to load the files.</param>
        public void LoadFiles(bool recursive, params string[] iPhoneStartupPath)
        {
            FilesCountLabel.Text = null;
            // A load is scheduled only while the list is empty. Otherwise the count label is just
            // cleared and the existing items stay.
            if (FilesListView.Items.Count == 0)
            {
                // These are stored before the timer starts because the tick handler reads
                // DeviceStartupPath.
                this.SearchFilesRecursive = recursive;
                this.DeviceStartupPath = iPhoneStartupPath;
                LoadTimer.Start();
            }
        }

        /// <summary>
        /// Sets the view mode for the list view.
        /// </summary>
        /// <param name="view">The view mode.</param>
        public override void SetFileView(View view)
        {
            this.FilesListView.View = view;
        }
        #endregion Public methods
    }
}
