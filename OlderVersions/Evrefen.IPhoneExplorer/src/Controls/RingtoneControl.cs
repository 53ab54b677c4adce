/*
 * A Windows Forms control that lists ringtones on a connected iPhone and lets the user upload,
 * download, preview, play, send and delete them. Most work goes through methods inherited from
 * RingtoneBaseControl, and results come back through callbacks such as CreateRingtone_Finished,
 * DownloadFinished and DownloadForPlayFinished. The list is filled by a one-shot LoadTimer:
 * connection changes, uploads, deletes and LoadFiles start it, and its tick stops it and reloads.
 * The cursor doubles as a busy flag: while it shows WaitCursor a transfer is running, and the
 * right-click handler keeps transfer buttons disabled until a callback restores the default
 * cursor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.IPhoneExplorer.BD;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneLib;
using Evrefen.IPhoneLib.Data;
using Evrefen.Serialization;
using Evrefen.Serialization.Exceptions;
using Drawing = System.Drawing;
using System.IO;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.IPhoneExplorer.Controls
{
    public partial class RingtoneControl : RingtoneBaseControl
    {
        /// <summary>
        /// Parameterless constructor; it only builds the designer layout and does not hook any
        /// Frame events or set up the player.
        /// </summary>
        public RingtoneControl()
        {
            InitializeComponent();
        }

        public RingtoneControl(Frame frame)
            : base(frame, ListType.Ringtone)
        {
            // The base constructor has already received frame by this point; this check stops the
            // event hookups below from dereferencing null.
            if (frame == null)
            {
                throw new ArgumentNullException("frame", "The parameter 'frame' can not be null.");
            }

            InitializeComponent();

            // Both connect and disconnect share one handler, since either event only schedules a
            // reload of the list.
            this.Frame.IPhone.Connect += new ConnectEventHandler(Frame_IPhoneConnectionChanged);
            this.Frame.IPhone.Disconnect += new ConnectEventHandler(Frame_IPhoneConnectionChanged);
            this.Frame.CultureChanged += new EventHandler(Frame_CultureChanged);

            // Run once now so the texts follow the current culture; it must come after
            // InitializeComponent because it writes to the designer's controls. The null sender is
            // passed on to the player as well.
            Frame_CultureChanged(null, EventArgs.Empty);

            this.FilesListView.SmallImageList = IconManager.SmallImageList;
            this.FilesListView.LargeImageList = IconManager.LargeImageList;

            this.Player.Enabled = false;
            // The player stays disabled until a selection with a playable Tag is made in
            // FilesListView_ItemSelectionChanged.
            this.Player.Frame = this.Frame;
        }

        #region Private Methods
        private void RingtoneControl_Load(object sender, EventArgs e)
        {
            // The Email entry of the Send to submenu is shown only when the inherited Outlook
            // check returns true.
            this.EmailMenuItem.Visible = CheckOutlookInstalled();
        }

        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            TitleColumn.Text = Resources.Strings.Title;
            FileNameColumn.Text = Resources.Strings.FileName;
            FileSizeColumn.Text = Resources.Strings.Size;
            FileTypeColumn.Text = Resources.Strings.Type;

            DownloadBrowserDialog.Description = Resources.Strings.ExportFolderBrowserDialogDesc;

            PlayToolStripMenuItem.Text = Resources.Strings.Play;
            PreviewToolStripMenuItem.Text = Resources.Strings.PlayExternal;
            UploadToIPhoneButton.Text = string.Format("» {0} »", Resources.Strings.Upload);
            UploadToolStripMenuItem.Text = Resources.Strings.Upload;
            DownloadFileFromIPhoneButton.Text = string.Format("» {0} »", Resources.Strings.Download);
            DownloadToolStripMenuItem.Text = Resources.Strings.Download;
            RefreshToolStripMenuItem.Text = Resources.Strings.Refresh;
            DeleteToolStripMenuItem.Text = Resources.Strings.DeleteFolder;
            SendToMenuItem.Text = Resources.Strings.SendTo;
            DesktopMenuItem.Text = Resources.Strings.Desktop;
            MyMusicMenuItem.Text = Resources.Strings.MyMusic;
            EmailMenuItem.Text = Resources.Strings.EmailReceiver;

            // Rebuilds the count text so it stays correct when the language switches without a
            // reload.
            FilesCountLabel.Text = Resources.Strings.FilesCount.FormatPlaceHolders(this.FilesListView.Items.Count);

            Player.SetCultureTexts(sender, e);
        }

        private void Frame_IPhoneConnectionChanged(object sender, ConnectEventArgs e)
        {
            // Starting the timer defers the reload to the next tick instead of loading inside the
            // connection event.
            this.LoadTimer.Start();
        }

        private void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListView_ColumnClick(this.FilesListView, e);
        }

        /// <summary>
        /// Also wired to the Refresh menu item (F5), so refreshing runs the same reload path
        /// directly.
        /// </summary>
        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once per Start, so each Start causes exactly one
            // reload.
            LoadTimer.Stop();
            // Non-recursive reload from the path stored by LoadFiles.
            LoadRingtones(this.FilesListView, false, IPhoneStartupPath);
            FilesCountLabel.Text = string.Format(Resources.Strings.FilesCount, this.FilesListView.Items.Count);
        }

        private void UploadToIPhoneButton_Click(object sender, EventArgs e)
        {
            this.UploadDialog.Filter = Resources.Strings.AudioFileOpenFilter;
            this.UploadDialog.FilterIndex = 0;

            // Cancelling leaves the buttons and cursor untouched.
            if (this.UploadDialog.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }

            // Buttons stay disabled and the cursor busy until CreateRingtone_Finished runs; the
            // catch restores them only when the call throws before the callback can do so.
            this.UploadToIPhoneButton.Enabled = false;
            this.DownloadFileFromIPhoneButton.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            try
            {
                this.CreateRingtones(UploadDialog.FileNames, null, CreateRingtone_Finished);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.IPhoneOccursUploadError);
                this.UploadToIPhoneButton.Enabled = true;
                this.DownloadFileFromIPhoneButton.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        private void DownloadFromIPhoneButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The buttons are disabled before the checks; the early returns below on no
                // selection or a cancelled dialog enable them again before leaving.
                this.UploadToIPhoneButton.Enabled = false;
                this.DownloadFileFromIPhoneButton.Enabled = false;

                if (this.FilesListView.SelectedItems.Count == 0)
                {
                    MessageBox.Show(this, Resources.Strings.NonFilesSelected, Resources.Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.UploadToIPhoneButton.Enabled = true;
                    this.DownloadFileFromIPhoneButton.Enabled = true;
                    return;
                }

                if (this.FilesListView.SelectedItems.Count > 1)
                {
                    if (this.DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        this.UploadToIPhoneButton.Enabled = true;
                        this.DownloadFileFromIPhoneButton.Enabled = true;
                        return;
                    }

                    this.Cursor = Cursors.WaitCursor;
                    DownloadFilesAsync(this.FilesListView.SelectedItems, DownloadBrowserDialog.SelectedPath, true,
                        DownloadFinished);
                }
                else
                {
                    // Single selection: the save dialog is seeded with the Title column as the
                    // name and the extension of the File name column.
                    ListViewItem item = this.FilesListView.SelectedItems[0];

                    DownloadFileDialog.FileName = item.Text;
                    DownloadFileDialog.DefaultExt = Path.GetExtension(item.SubItems[1].Text);
                    DownloadFileDialog.AddExtension = true; 
                    // GetFileTypeName may return null, in which case the raw extension is used as
                    // the filter label.
                    DownloadFileDialog.Filter = string.Format("{0}|*.{1}", GetFileTypeName(DownloadFileDialog.DefaultExt) ??
                                                                            DownloadFileDialog.DefaultExt, DownloadFileDialog.DefaultExt);
                    // No overwrite prompt is shown when the chosen file already exists.
                    DownloadFileDialog.OverwritePrompt = false;
                    if (this.DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        this.UploadToIPhoneButton.Enabled = true;
                        this.DownloadFileFromIPhoneButton.Enabled = true;
                        return;
                    }

                    // The buttons are re-enabled by the DownloadFinished override once the
                    // transfer ends.
                    DownloadFileAsync(item, this.DownloadFileDialog.FileName, true, DownloadFinished);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                this.UploadToIPhoneButton.Enabled = true;
                this.DownloadFileFromIPhoneButton.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        private void PlayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.FilesListView.SelectedItems.Count > 0)
            {
                // Only the first selected item is played; it is copied to the user's temp path and
                // played in DownloadForPlayFinished.
                DownloadFileAsync(this.FilesListView.SelectedItems[0], this.Frame.UserSettings.CustomTempPath,
                        true, DownloadForPlayFinished);
            }
        }

        private void PreviewButton_Click(object sender, EventArgs e)
        {
            // Downloads every selected item to the temp path and hands them to
            // DownloadForPreviewFinished for external playback.
            DownloadFilesAsync(this.FilesListView.SelectedItems, this.Frame.UserSettings.CustomTempPath, true, DownloadForPreviewFinished);
        }

        private void FilesListView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Recomputed on every right click so the menu and buttons match the selection;
                // upload needs no selection, and no transfer starts while one is running.
                bool hasSelection = this.FilesListView.SelectedItems.Count > 0;
                // The WaitCursor check tells whether a transfer started by this control is still
                // running.
                bool idle = this.Cursor != Cursors.WaitCursor;
                this.PreviewToolStripMenuItem.Enabled = hasSelection;
                this.UploadToIPhoneButton.Enabled = idle;
                this.UploadToolStripMenuItem.Enabled = idle;
                this.DownloadFileFromIPhoneButton.Enabled = hasSelection && idle;
                this.DownloadToolStripMenuItem.Enabled = hasSelection && idle;
            }
        }

        private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // DownloadFiles returns local copies of the selected items, or null, in which case no
            // drag starts.
            string[] arrFiles = DownloadFiles(this.FilesListView);
            if (arrFiles != null)
            {
                DoDragDrop(new DataObject(DataFormats.FileDrop, arrFiles), DragDropEffects.Copy);
            }
        }

        private void FilesListView_DragOver(object sender, DragEventArgs e)
        {
            // Same rule as DragEnter: only a file drop shows the copy effect, anything else is
            // refused.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.None;
            else
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void FilesListView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void FilesListView_DragDrop(object sender, DragEventArgs e)
        {
            // The drop is accepted only when the source offers exactly Copy, Move and Link
            // together; any other combination is ignored.
            if (e.AllowedEffect != (DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link)) return;

            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            try
            {
                // Dropped files take the same creation path and callback as the upload dialog.
                this.CreateRingtones(files, null, CreateRingtone_Finished);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.IPhoneOccursUploadError);
                this.UploadToIPhoneButton.Enabled = true;
                this.DownloadFileFromIPhoneButton.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // isSystemRingtoneSelected keeps the warning about system ringtones to one message per
            // delete, however many are selected; isCopyChanged decides whether the list is
            // reloaded afterwards.
            bool isSystemRingtoneSelected = false;
            bool isCopyChanged = false;
            Trace.WriteLine(null, TraceLevel.Info, "DeleteToolStripMenuItem_Click ->");

            foreach (ListViewItem item in this.FilesListView.SelectedItems)
            {
                try
                {
                    // Items grouped under the localized system ringtone header are skipped and
                    // never deleted.
                    if (item.Group != null && !item.Group.Header.IsNullOrTrimmedEmpty() &&
                        item.Group.Header.Equals(Strings.SystemRingtone))
                    {
                        if (!isSystemRingtoneSelected)
                            MessageBox.Show(this, Strings.DeleteSystemRingtone, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        isSystemRingtoneSelected = true;
                        continue;
                    }

                    Trace.WriteLine(null, TraceLevel.Verbose, "Try to delete ringtone '{0}'".FormatPlaceHolders(item.SubItems[1].Text));

                    // Both database copies must be available; if either is missing the whole loop
                    // stops, leaving later items untouched and the list not reloaded.
                    IDataAccess copyOfLocationReader = this.Frame.GetIPhoneDatabaseManager(CopyOfLocationDatabase);
                    if (copyOfLocationReader == null)
                    {
                        MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }

                    IDataAccess copyOfLibraryReader = this.Frame.GetIPhoneDatabaseManager(CopyOfLibraryDatabase);
                    if (copyOfLibraryReader == null)
                    {
                        MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                    try
                    {
                        // The record is looked up by the File name column; a missing ItemID is
                        // looked up as 0.
                        MediaFile file = MediaFile.Deserialize(copyOfLocationReader, item.SubItems[1].Text);
                        if (file != null)
                        {
                            Trace.WriteLine(null, TraceLevel.Warning, "MediaFile object found");
                            MediaData meta = MediaData.Deserialize(copyOfLibraryReader, !file.ItemID.HasValue ? 0 : file.ItemID.Value);
                            Trace.WriteLine(null, TraceLevel.Warning, meta != null ? "MediaData object found" : "MediaData object not found");

                            // Transactions are opened on both copies before anything is destroyed,
                            // so a DBException can roll back both together.
                            copyOfLocationReader.Store.StartTransaction();
                            copyOfLibraryReader.Store.StartTransaction();

                            file.Destroy();

                            if (meta != null)
                                meta.Destroy();

                            copyOfLocationReader.Store.Commit();
                            copyOfLibraryReader.Store.Commit();

                            // After committing, both changed copies are written back to their
                            // database paths on the phone.
                            UploadFile(CopyOfLocationDatabase, IPhoneDirectories.GetAudioLocationDatabasePath(Frame.IPhone),
                                false, false);
                            UploadFile(CopyOfLibraryDatabase, IPhoneDirectories.GetAudioLibraryDatabasePath(Frame.IPhone),
                                false, false);
                        }
                        else
                        {
                            Trace.WriteLine(null, TraceLevel.Warning, "MediaFile object were not found");
                        }

                        // Set even when no MediaFile was found, so the list reloads; a DBException
                        // skips it.
                        isCopyChanged = true;
                    }
                    catch (DBException ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                        copyOfLocationReader.Store.Rollback();
                        copyOfLibraryReader.Store.Rollback();
                    }
                    try
                    {
                        // The file itself is deleted on the phone whatever happened to the
                        // database records, and a failure here is only logged as a warning.
                        IPhoneRingtone.Delete(this.Frame.IPhone, item.SubItems[1].Text);
                        Trace.WriteLine(null, TraceLevel.Verbose, "Ringtone file deleted");
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Warning, ex);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }
            }
            if (isCopyChanged)
            {
                this.LoadTimer.Start();
            }

            Trace.WriteLine(null, TraceLevel.Info, "DeleteToolStripMenuItem_Click <-");
        }

        private void FilesListView_MouseHover(object sender, EventArgs e)
        {
            // Focusing on hover lets keys such as F5 and Delete reach the list without a click.
            FilesListView.Focus();
        }

        private void FilesListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // With no selection the player is disabled and nothing else changes.
            if (this.FilesListView.SelectedItems.Count == 0)
            {
                Player.Enabled = false;
                return;
            }

            try
            {
                // A MediaData tag is resolved to the file's full path on the phone; a string tag
                // is used as a path as is. Any other tag, or a MediaData without a file, returns
                // early and leaves the player's enabled state as it was.
                if (this.FilesListView.SelectedItems[0].Tag is MediaData)
                {
                    MediaData meta = this.FilesListView.SelectedItems[0].Tag as MediaData;
                    MediaFile file = meta.File;
                    if (file == null) return;

                    Player.SetFileToPlay(file.FullFilePath(Frame.IPhone));
                }
                else if (this.FilesListView.SelectedItems[0].Tag is string)
                {
                    Player.SetFileToPlay(this.FilesListView.SelectedItems[0].Tag as string);
                }
                else return;

                Player.Enabled = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        #endregion

        #region Exposing Methods

        /// <summary>
        /// Refreshes the data list with files.
        /// </summary>
        /// <param name="iPhoneStartupPath">the iphone root path. Must not be null</param>
        public void LoadFiles(params string[] iPhoneStartupPath)
        {
            // Forwards with recursive search switched off.
            LoadFiles(false, iPhoneStartupPath);
        }

        /// <summary>
        /// Refreshes the data list with files.
        /// </summary>
        /// <param name="recursive">Set true to search recursive in subfolders.</param>
        /// <param name="iPhoneStartupPath">the iphone root path. Must not be null</param>
        public void LoadFiles(bool recursive, params string[] iPhoneStartupPath)
        {
            // The count label is cleared even when the list already has items and no reload
            // follows.
            this.FilesCountLabel.Text = null;

            // Loading only starts when the list is empty, so repeated calls do not reload a filled
            // list; reloads after changes go through LoadTimer directly.
            if (this.FilesListView.Items.Count == 0)
            {
                SearchFilesRecursive = recursive;
                IPhoneStartupPath = iPhoneStartupPath;
                LoadTimer.Start();
            }
        }

        public override void SetFileView(View view)
        {
            this.FilesListView.View = view;
        }

        #endregion
        /// <summary>
        /// Sends the selection to the user's desktop folder using the same completion callback as
        /// the download buttons.
        /// </summary>
        private void DesktopMenuItem_Click(object sender, EventArgs e)
        {
            DownloadFilesAsync(FilesListView, System.Environment.SpecialFolder.DesktopDirectory, DownloadFinished);
        }

        private void MyMusicMenuItem_Click(object sender, EventArgs e)
        {
            DownloadFilesAsync(FilesListView, System.Environment.SpecialFolder.MyMusic, DownloadFinished);
        }

        private void EmailMenuItem_Click(object sender, EventArgs e)
        {
            SendListItemsPerEmail(FilesListView);
        }

        private void FilesListView_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 inside the list also reloads the databases through the base class.
            if (e.KeyCode == Keys.F5) ReloadDatabases();
        }

        private void CreateRingtone_Finished(EventArgs<bool> e)
        {
            // The list is reloaded only when creation reported success; buttons and cursor are
            // restored either way.
            if (e.Value)
            {
                LoadTimer.Start();
            }

            this.UploadToIPhoneButton.Enabled = true;
            this.DownloadFileFromIPhoneButton.Enabled = true;
            this.Cursor = Cursors.Default;
            OnLoaded(EventArgs.Empty);
        }

        protected override void DownloadFinished(TransferResult result)
        {
            // The base handling runs first, then both transfer buttons are enabled again.
            base.DownloadFinished(result);
            this.UploadToIPhoneButton.Enabled = true;
            this.DownloadFileFromIPhoneButton.Enabled = true;
        }

        private void DownloadForPlayFinished(TransferResult result)
        {
            // An error is shown only when nothing loaded and at least one file failed; a null
            // result shows no message and plays nothing.
            if (result != null && result.NotLoaded.Count > 0 && result.Loaded.Count == 0)
            {
                MessageBox.Show(this, Strings.IPhoneOccursDownladError, Strings.Error,
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (result != null && result.Loaded.Count > 0)
            {
                // Any current playback is stopped before the first downloaded file starts.
                Player.Stop();
                Player.Play(result.Loaded[0]);
            }

            // The busy cursor is cleared in every case, so the right-click handler treats the
            // control as idle again.
            this.Cursor = Cursors.Default;
            OnDownloaded(EventArgs.Empty);
            OnLoaded(EventArgs.Empty);
        }
    }
}
