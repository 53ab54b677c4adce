/*
 * Lists a connected device's picture and video files in a list view and lets the user preview,
 * download, upload, delete and send them. Loading is deferred through LoadTimer: device
 * connection, refresh keys, uploads and deletes start the timer, and its Tick stops it and reloads
 * the list using the recursion flag and start paths stored by the public LoadFiles overloads.
 * Selecting a single image downloads it to the temp path and shows it in PicturePreview through
 * OpenPicture. Uploads and deletes then adjust the photo count in the device's Info.plist by
 * downloading that file, editing its integer and uploading it back.
 */
namespace Evrefen.IPhoneExplorer.Controls {
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Xml;
    using Resources;
    using Evrefen.Common;
    using Evrefen.Controls;
    using IPhoneLib;
    using Evrefen.IPhoneLib.Data;
    using TraceLevel = System.Diagnostics.TraceLevel;

    /// <summary>
    /// This user control is intended to view user pictures. 
    /// </summary>
    public class PictureControl : BaseUserControl {
        /// <summary>
        /// Designer container that owns the context menu and the timer, so Dispose releases them
        /// together.
        /// </summary>
        private IContainer components;
        private ListViewWithEmbeddedControls FilesListView;
        private ColumnHeader FileNameColumn;
        private ColumnHeader FileSizeColumn;
        private ColumnHeader FileTypeColumn;
        private GlassButton UploadToIPhoneButton;
        private GlassButton DownloadFileFromIPhoneButton;
        /// <summary>
        /// Used as a one-shot trigger: every handler starts it, and its Tick stops it before
        /// reloading, so several requests in one interval cause a single reload.
        /// </summary>
        private Timer LoadTimer;
        private FolderBrowserDialog DownloadBrowserDialog;
        /// <summary>
        /// Multi-select is turned on in InitializeComponent, so FileNames can hold several paths
        /// and upload errors use the multi-file message.
        /// </summary>
        private OpenFileDialog UploadDialog;
        private ContextMenuStrip FilesContextMenuStrip;
        private ToolStripMenuItem PreviewToolStripMenuItem;
        private ToolStripMenuItem DownloadToolStripMenuItem;
        private ToolStripMenuItem UploadToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private Label FilesCountLabel;
        private SaveFileDialog DownloadFileDialog;
        /// <summary>
        /// Right-hand panel that shows the picture downloaded by OpenPicture.
        /// </summary>
        private PicturePreviewControl PicturePreview;
        private ToolStripMenuItem RefreshToolStripMenuItem;
        private ToolStripMenuItem DeleteToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem SendToolStripMenuItem;
        private ToolStripMenuItem DesktopMenuItem;
        private ToolStripMenuItem MyPictureMenuItem;
        private ToolStripMenuItem EmailToolStripMenuItem;

        /// <summary>
        /// Only builds the layout; no device events are subscribed and no culture texts are
        /// applied.
        /// </summary>
        public PictureControl() {
            InitializeComponent();
        }

        /// <summary>Initializes a new instance of the <see cref="PictureControl"/> class.</summary>
        /// <param name="frame">The frame.</param>
        public PictureControl(Frame frame)
            : base(frame, ListType.Picture,ListType.Video) {
            // The base constructor has already run at this point, so InitializeComponent can pass
            // this.Frame to the preview control.
            InitializeComponent();
            // The upload button and menu item are hidden on system major version 4 and above;
            // UploadToIPhoneButton_Click also updates Info.plist only below version 4.
            if (this.Frame.IDevice.SystemVersion.ProductVersion.Major >= 4) {
                UploadToIPhoneButton.Visible = false;
                this.UploadToolStripMenuItem.Visible = false;
            }
            frame.IDevice.Connect += this.Frame_IPhoneConnected;
            frame.IDevice.Disconnect += this.Frame_IPhoneDisconnected;
            frame.CultureChanged += this.Frame_CultureChanged;
            // Called once by hand so the localized texts replace the designer's default English
            // texts straight away, not only after the next culture change.
            this.Frame_CultureChanged(null, EventArgs.Empty);
        }

        private void PictureControl_Load(object sender, EventArgs e) {
            // The Email entry under Send to is shown only when CheckOutlookInstalled reports true.
            this.EmailToolStripMenuItem.Visible = this.CheckOutlookInstalled();
        }

        private void Frame_CultureChanged(object sender, EventArgs e) {
            this.FileNameColumn.Text = Strings.FileName;
            this.FileSizeColumn.Text = Strings.Size;
            this.FileTypeColumn.Text = Strings.Type;

            this.DownloadBrowserDialog.Description = Strings.ExportFolderBrowserDialogDesc;
            this.PreviewToolStripMenuItem.Text = Strings.Preview;
            this.UploadToIPhoneButton.Text = String.Format("» {0} »", Strings.Upload);
            this.UploadToolStripMenuItem.Text = Strings.Upload;
            this.DownloadFileFromIPhoneButton.Text = String.Format("» {0} »", Strings.Download);
            this.DownloadToolStripMenuItem.Text = Strings.Download;
            this.RefreshToolStripMenuItem.Text = Strings.Refresh;
            this.DeleteToolStripMenuItem.Text = Strings.DeleteFolder;
            this.SendToolStripMenuItem.Text = Strings.SendTo;
            this.DesktopMenuItem.Text = Strings.Desktop;
            this.MyPictureMenuItem.Text = Strings.MyPictures;
            this.EmailToolStripMenuItem.Text = Strings.EmailReceiver;
            this.UploadDialog.Filter = Strings.PictureFileOpenFilter;
            // The count is rebuilt from the current items, so a language switch keeps the number
            // already shown.
            this.FilesCountLabel.Text = Strings.FilesCount.FormatPlaceHolders(this.FilesListView.Items.Count);
        }

        /// <summary>
        /// Handles the IPhoneConnected event of the Frame control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ConnectEventArgs"/> instance containing the event data.</param>
        private void Frame_IPhoneConnected(object sender, ConnectEventArgs e) {
            // Loading is not started here directly; it happens on the timer's Tick, which Windows
            // Forms raises on the UI thread.
            this.LoadTimer.Start();
        }

        /// <summary>
        /// Handles the IPhoneDisconnected event of the Frame control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="ConnectEventArgs"/> instance containing the event data.</param>
        private void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args) {
            // Only disables the list; the items stay in place.
            this.FilesListView.Enabled = false;
        }

        /// <summary>
        /// Handles the ColumnClick event of the FilesListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ColumnClickEventArgs"/> instance containing the event data.</param>
        private void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e) {
            // Sorting is delegated to the shared ListView_ColumnClick helper with this control's
            // list.
            this.ListView_ColumnClick(this.FilesListView, e);
        }

        /// <summary>
        /// Handles the Tick event of the LoadTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void LoadTimer_Tick(object sender, EventArgs e) {
            // Stopping first makes the timer fire once per Start; this method is also called
            // directly by the Refresh menu item and after a drag-drop.
            this.LoadTimer.Stop();
            this.LoadFiles(this.FilesListView, this.SearchFilesRecursive, this.DeviceStartupPath);
            // Shows the item count once the three-argument LoadFiles returns, e.g. 42 items fill
            // 42 into Strings.FilesCount.
            this.FilesCountLabel.Text = String.Format(Strings.FilesCount, this.FilesListView.Items.Count);
        }

        /// <summary>
        /// Handles the Click event of the button UploadFileToIPhone control.
        /// upload selected files to phone
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void UploadToIPhoneButton_Click(object sender, EventArgs e) {
            // Returns before the try block when the photo service is unavailable or the dialog is
            // cancelled, so OnLoaded is not raised in these cases.
            if ((this.Frame.IDevice.IsPhotoServiceAccessible == false) || (this.UploadDialog.ShowDialog(this) == DialogResult.Cancel)) {
                return;
            }

            try {
                this.Cursor = Cursors.WaitCursor;
                // The index starts at 9000 and is replaced by the number of a list item named
                // IMG_9xxx plus one; since the list sorts ascending, the last such item wins.
                UInt32 picIndex = 9000;
                foreach (ListViewItem item in this.FilesListView.Items) {
                    if (item.Text.StartsWith("IMG_9", StringComparison.InvariantCultureIgnoreCase)) {
                        // Takes the four characters after "IMG_": for IMG_9003.JPG this gives
                        // "9003", so picIndex becomes 9004.
                        String name = item.Text.Substring(4, 4);
                        picIndex = name.ChangeType<UInt32>() + 1;
                    }
                }

                // Counts only files whose upload set no error flag; the total is what Info.plist
                // is later increased by.
                UInt32 transferedFilesCount = 0;
                foreach (String filePath in this.UploadDialog.FileNames) {
                    // Reset per file and set by either callback below, so one failed file does not
                    // stop the others from being counted.
                    Boolean errourOnUpload = false;
                    // The same picIndex is passed for each file of this loop; orientation is Left
                    // when the control is taller than wide, else Top (the designer size 629 by 473
                    // gives Top).
                    this.Frame.IDevice.UploadPhoto(filePath, picIndex, 
                        (errorCode, fileInfo) => {                            
                            errourOnUpload = true;
                            // The four asset creation errors get a message naming the file; with
                            // several files the box offers Yes, No and Cancel with Cancel as
                            // default, with one file OK and Cancel.
                            if (errorCode == Evrefen.IPhoneLib.DeviceManager.CreatePhotoError.CreateFile_Failed ||
                                errorCode == Evrefen.IPhoneLib.DeviceManager.CreatePhotoError.CopyFile_Failed ||
                                errorCode == Evrefen.IPhoneLib.DeviceManager.CreatePhotoError.CreatePhotoAsset_Failed ||
                                errorCode == Evrefen.IPhoneLib.DeviceManager.CreatePhotoError.CreateThumbnail_Failed) {
                                String msg;
                                if (this.UploadDialog.FileNames.Length > 1) {
                                    msg = Strings.ErrorOnCreatingPhotoObjectMulti.FormatPlaceHolders(fileInfo.Name);
                                    if (MessageBox.Show(this, msg, Strings.Error, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button3) == DialogResult.No) {
                                        return;
                                    }
                                }
                                else {
                                    msg = Strings.ErrorOnCreatingPhotoObjectSingle.FormatPlaceHolders(fileInfo.Name);
                                    if (MessageBox.Show(this, msg, Strings.Error, MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) {
                                        return;
                                    }
                                }
                            }
                            // An unknown file type only shows a plain error box for that file.
                            if (errorCode == Evrefen.IPhoneLib.DeviceManager.CreatePhotoError.UnknownType) {
                                MessageBox.Show(this, Strings.ErrorOnCreatingPhotoObjectUnknownType.FormatPlaceHolders(fileInfo.Name), Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }, 
                        ex => {
                            errourOnUpload = true;
                            // A NotSupportedException is traced without the upload error text; any
                            // other non-null exception is traced with it.
                            if (ex is NotSupportedException) {
                                Trace.WriteLine(this, TraceLevel.Error, ex);
                                return;
                            }
                            if (ex != null) {
                                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.IPhoneOccursUploadError);
                            }
                        }, 
                        this.Height > this.Width ? PhotoMediaOrientation.Left : PhotoMediaOrientation.Top,
                        this.Frame.UserSettings.CustomTempPath);
                    
                    // The check runs after UploadPhoto returns, so only callbacks that have
                    // already run by then mark the file as failed.
                    if (!errourOnUpload) {
                        transferedFilesCount++;
                    }
                }
                // Mirrors the constructor: the plist count is updated only below system version 4.
                if (this.Frame.IDevice.SystemVersion.ProductVersion.Major < 4) {
                    this.UpdateImagesPListFile(transferedFilesCount, true);
                }
                // Reloads the list on the next timer tick so the new pictures show up.
                this.LoadTimer.Start();
            }
            finally {
                // Raised in finally so listeners are told loading ended even when an upload
                // throws.
                this.OnLoaded(EventArgs.Empty);    
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Handles the Click event of the DownloadFromIPhone control.
        /// download selected files (photo) from iPhone
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DownloadFromIPhoneButton_Click(object sender, EventArgs e) {
            // No selection shows a warning, several selected items go to a chosen folder, and one
            // item goes to a file path chosen in a save dialog.
            try {
                if (this.FilesListView.SelectedItems.Count == 0) {
                    MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (this.FilesListView.SelectedItems.Count > 1) {
                    if (this.DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel) {
                        return;
                    }

                    // Item names are kept inside the chosen folder; DownloadFinished runs when the
                    // transfer ends.
                    this.DownloadFilesAsync(this.FilesListView.SelectedItems, this.DownloadBrowserDialog.SelectedPath, false, this.DownloadFinished);
                }
                else {
                    ListViewItem item = this.FilesListView.SelectedItems[0];
                    // The save dialog starts with the item's own name and extension.
                    this.DownloadFileDialog.FileName = item.Text;
                    this.DownloadFileDialog.DefaultExt = Path.GetExtension(item.Text);
                    this.DownloadFileDialog.AddExtension = true;
                    // The overwrite prompt is switched off for this dialog.
                    this.DownloadFileDialog.OverwritePrompt = false;
                    // When GetFileTypeName returns null, the filter description falls back to the
                    // bare extension.
                    this.DownloadFileDialog.Filter = String.Format("{0}|*.{1}", GetFileTypeName(this.DownloadFileDialog.DefaultExt) ?? this.DownloadFileDialog.DefaultExt, this.DownloadFileDialog.DefaultExt);
                    if (this.DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel) {
                        return;
                    }

                    // The single item is written to the exact path picked in the save dialog.
                    this.DownloadFileAsync(item, this.DownloadFileDialog.FileName, false, this.DownloadFinished);
                }
            }
            catch (Exception ex) {
                // On any exception the wait cursor is cleared and OnLoaded is raised, so listeners
                // do not stay in a loading state.
                this.Cursor = Cursors.Default;
                OnLoaded(EventArgs.Empty);
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the PreviewButton control.
        /// Shows selected picture.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PreviewButton_Click(object sender, EventArgs e) {
            // Downloads every selected item to the user's custom temp path;
            // DownloadForPreviewFinished handles the result.
            this.DownloadFilesAsync(this.FilesListView.SelectedItems, this.Frame.UserSettings.CustomTempPath, true, this.DownloadForPreviewFinished);
        }

        /// <summary>Handles the KeyUp event of the PictureControl control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void PictureControl_KeyUp(object sender, KeyEventArgs e) {
            // F5 reloads the device databases first, so the timer's reload sees current data.
            if (e.KeyCode == Keys.F5) {
                this.Frame.IDevice.ReloadDatabases();
                this.LoadTimer.Start();
            }
            // Ctrl+A selects every item with SelectedIndexChanged detached; otherwise each newly
            // selected item would raise that handler and start a preview download.
            if (e.KeyCode == Keys.A && e.Control) {
                this.FilesListView.SelectedIndexChanged -= this.FilesListView_SelectedIndexChanged;
                foreach (ListViewItem item in this.FilesListView.Items) {
                    item.Selected = true;
                }
                // Re-attached after the loop, so normal clicks still trigger the preview.
                this.FilesListView.SelectedIndexChanged += this.FilesListView_SelectedIndexChanged;
            }
        }

        /// <summary>Handles the MouseClick event of the FilesListView control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void FilesListView_MouseClick(object sender, MouseEventArgs e) {
            // Only right clicks update the menu state: preview and download need at least one
            // selected item.
            if (e.Button == MouseButtons.Right) {
                Boolean enabled = this.FilesListView.SelectedItems.Count > 0;
                this.PreviewToolStripMenuItem.Enabled = enabled;
                // The upload controls stay enabled, since upload does not use the selection.
                this.UploadToIPhoneButton.Enabled = true;
                this.UploadToolStripMenuItem.Enabled = true;
                this.DownloadFileFromIPhoneButton.Enabled = enabled;
                this.DownloadToolStripMenuItem.Enabled = enabled;
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the FilesListView control.
        /// Loads and open selected picture.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FilesListView_SelectedIndexChanged(object sender, EventArgs e) {
            // Only the first selected item is previewed, and only when its Tag holds a device
            // path.
            if ((this.FilesListView.SelectedItems.Count == 0) || (this.FilesListView.SelectedItems[0].Tag == null)) {
                return;
            }
            String devicePath = this.FilesListView.SelectedItems[0].Tag.ToString();
            try {
                String ext = Path.GetExtension(devicePath);
                // Only jpg, jpeg, png, gif and bmp are previewed, case-insensitive; other types,
                // such as videos, leave the preview as it is.
                if (ext != null && (ext.Equals(".jpg", StringComparison.InvariantCultureIgnoreCase) || ext.Equals(".jpeg", StringComparison.InvariantCultureIgnoreCase) || ext.Equals(".png", StringComparison.InvariantCultureIgnoreCase) || ext.Equals(".gif", StringComparison.InvariantCultureIgnoreCase) || ext.Equals(".bmp", StringComparison.InvariantCultureIgnoreCase))) {
                    // OnLoading here is matched by OnLoaded in OpenPicture when the download ends.
                    this.OnLoading(new EventArgs<String>(Strings.LoadingPictures));
                    this.DownloadFileAsync(this.FilesListView.SelectedItems[0], this.Frame.UserSettings.CustomTempPath, true, this.OpenPicture);
                }
            }
            catch (Exception ex) {
                // Same recovery as in the download handler: cursor reset, OnLoaded raised, error
                // traced.
                this.Cursor = Cursors.Default;
                this.OnLoaded(EventArgs.Empty);
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Handles the ItemDrag event of the FilesListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ItemDragEventArgs"/> instance containing the event data.</param>
        private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e) {
            // Dragging items out of the list is left to the shared ItemDrag helper.
            this.ItemDrag(this.FilesListView);
        }

        /// <summary>
        /// Handles the DragOver event of the FilesListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        private void FilesListView_DragOver(object sender, DragEventArgs e) {
            // Only file drops from the shell are accepted, and always as a copy.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) {
                e.Effect = DragDropEffects.None;
            }
            else {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Handles the DragEnter event of the FilesListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        private void FilesListView_DragEnter(object sender, DragEventArgs e) {
            // Same rule as DragOver, applied when the drag first enters the list.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// Handles the DragDrop event of the FilesListView control.
        /// Uploads selected files.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        private void FilesListView_DragDrop(object sender, DragEventArgs e) {
            // Each dropped file is uploaded to the device's download directory; a failure is
            // traced and the next file is still tried.
            String[] files = (String[]) e.Data.GetData(DataFormats.FileDrop, false);
            foreach (String filePath in files) {
                try {
                    this.UploadFile(filePath, DeviceDirectories.GetDownloadPath(this.Frame.IDevice), false, true);
                }
                catch (NotSupportedException ex) {
                    Trace.WriteLine(this, TraceLevel.Error, ex);
                }
                catch (Exception ex) {
                    Trace.WriteLine(this, TraceLevel.Error, ex);
                }
            }
            // Calls the Tick handler directly, so the list reloads at once instead of waiting for
            // the timer.
            this.LoadTimer_Tick(sender, e);
        }

        /// <summary>
        /// Handles the Click event of the DeleteFileToolStripMenuItem control.
        /// Deletes seleted files
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e) {
            // Wired to the Delete menu item, whose shortcut is the Delete key.
            this.DeleteImages();
        }

        /// <summary>
        /// Handles the MouseHover event of the FilesListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FilesListView_MouseHover(object sender, EventArgs e) {
            // Hovering gives the list focus, so keyboard shortcuts reach it without a click first.
            this.FilesListView.Focus();
        }

        /// <summary>
        /// Handles the Click event of the ToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void desktopMenuItem_Click(object sender, EventArgs e) {
            // Downloads to the desktop directory; DownloadFinished runs at the end.
            this.DownloadFilesAsync(this.FilesListView, Environment.SpecialFolder.DesktopDirectory, this.DownloadFinished);
        }

        /// <summary>
        /// Handles the Click event of the ToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void photoMenuItem_Click(object sender, EventArgs e) {
            // Downloads to the My Pictures folder; DownloadFinished runs at the end.
            this.DownloadFilesAsync(this.FilesListView, Environment.SpecialFolder.MyPictures, this.DownloadFinished);
        }

        /// <summary>
        /// Handles the Click event of the ToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void emailToolStripMenuItem_Click(object sender, EventArgs e) {
            // Hands the list to the shared SendListItemsPerEmail helper.
            this.SendListItemsPerEmail(this.FilesListView);
        }

        /// <summary>
        /// Opens the picture, show the preview form, if this form is not currently opened.
        /// </summary>
        private void OpenPicture(TransferResult result) {
            // Only the first loaded file is shown; with none loaded the preview keeps what it
            // shows.
            if (result.Loaded.Count > 0) {
                this.PicturePreview.ShowPreview(result.Loaded[0]);
            }

            // Runs whether or not a file arrived, ending the OnLoading state raised by the
            // selection handler.
            this.Cursor = Cursors.Default;
            this.OnDownloaded(EventArgs.Empty);
            this.OnLoaded(EventArgs.Empty);
        }

        /// <summary>
        /// Deletes the selected images.
        /// </summary>
        private void DeleteImages() {
            // Nothing is asked or deleted when the list is missing or nothing is selected.
            if (this.FilesListView == null || this.FilesListView.SelectedItems.Count == 0) {
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            try {
                Trace.WriteLine(null, TraceLevel.Verbose, "DeleteImages ->");
                // With one item a question is always asked; with several, answering Yes to the
                // overall question skips the per-file questions, No asks for each file.
                Boolean sureToDeleteEach = true;
                if (this.FilesListView.SelectedItems.Count > 1) {
                    sureToDeleteEach = MessageBox.Show(this, Strings.SureToDeleteAllSelected, Strings.Question,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
                }
                // Counts only items whose main file and both .MISC companions were deleted without
                // an exception; the plist count is lowered by this number.
                UInt32 deletedRowCount = 0;
                foreach (ListViewItem item in this.FilesListView.SelectedItems) {
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("file name: {0}", item.Tag));
                    if (item.Tag != null) {
                        String devicePath = item.Tag.ToString();
                        if (sureToDeleteEach && MessageBox.Show(this, String.Format(Strings.SureToDelete, item.Text), Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) {
                            Trace.WriteLine(null, TraceLevel.Verbose, "User has pressed cancel button");
                        }
                        else {
                            try {
                                // delete jpg image
                                this.Frame.IDevice.DeleteFile(devicePath);
                                // format: /DCIM/100APPLE/IMG_1392.JPG
                                // thmb: /DCIM/100APPLE/.MISC/IMG_1392.BTH
                                // ipht: /DCIM/100APPLE/.MISC/IMG_1392.THM
                                String fileName = Path.GetFileName(devicePath).ToUpper();
                                // Removes the upper-cased file name from the path and appends the
                                // .MISC folder, e.g. /DCIM/100APPLE/IMG_1392.JPG gives
                                // /DCIM/100APPLE/.MISC/.
                                String path = devicePath.Replace(fileName, null) + ".MISC/";

                                // delete bth image
                                String thmb = fileName.Replace(".JPG", ".BTH");
                                // For a name without .JPG the replacement changes nothing, so a
                                // file with the same name inside .MISC is targeted.
                                this.Frame.IDevice.DeleteFile(path + thmb);

                                // delete THM file
                                String tmpl = fileName.Replace(".JPG", ".THM");
                                this.Frame.IDevice.DeleteFile(path + tmpl);
                                deletedRowCount++;
                                Trace.WriteLine(null, TraceLevel.Verbose, "file deleted");
                            }
                            catch (Exception ex) {
                                // Any of the three deletes failing skips the count for this item
                                // but not the remaining items.
                                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.IPhoneOccursDeleteError);
                            }
                        }
                    }
                }
                // Runs even when nothing was deleted, passing a count of zero.
                this.UpdateImagesPListFile(deletedRowCount, false);
                // Reloads the list on the next tick so the deleted items disappear.
                this.LoadTimer.Start();
                Trace.WriteLine(null, TraceLevel.Verbose, "DeleteImages <-");
            }
            finally {
                // The cursor is reset even when a dialog or the plist update throws.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Downloads DCIM/.MISC/Info.plist into the temp folder; the count and the direction flag
        /// ride in Tag and are read back by UpdateImagesPListFileAsyncResult.
        /// </summary>
        private void UpdateImagesPListFile(UInt32 transferedDeletedFilesCount, Boolean transfered) {
            var container = new TransferContainer(this.Frame.IDevice, DeviceDirectories.GetDCIMDir(this.Frame.IDevice) + "/.MISC/Info.plist", Path.GetTempPath(), true, this.UpdateImagesPListFileAsyncResult) { Tag = new object[] { transferedDeletedFilesCount, transfered }, DestinationIsFile = true };
            DownloadFilesAsync(container);
        }

        /// <summary>
        /// Calculates new values for Info.plist file carrying info about image database.
        /// Updates this file on iPhone.
        /// </summary>
        /// <param name="result">Transfer result. Its Tag object is array of TWO items. First is 'Count' information how many photos were deleted. Second is boolean flag. If it is true this data were transfered. If it is false deleted.</param>
        private void UpdateImagesPListFileAsyncResult(TransferResult result) {
            // Nothing is changed when the plist did not arrive or Tag lacks the expected array.
            if (result == null || result.Loaded.Count == 0) { return; }
            if (!(result.Tag is Object[])) { return; }
            int deletedFilesCount;
            // The boxed UInt32 and Boolean are read back through ToString and TryParse, e.g. 3
            // gives "3" and true gives "True".
            if (!(int.TryParse(((object[])result.Tag)[0].ToString(), out deletedFilesCount))) { return; }
            bool transfered;
            if (!(bool.TryParse(((object[])result.Tag)[1].ToString(), out transfered))) { return; }
            try {
                var doc = new XmlDocument();
                doc.Load(result.Loaded[0]);
                // Only the first integer directly under plist/dict is changed.
                XmlNode node = doc.SelectSingleNode("/plist/dict/integer");
                int count;
                if (node != null && int.TryParse(node.InnerText, out count)) {
                    // Adds for uploads and subtracts for deletes: a stored 120 with 3 uploaded
                    // becomes 123, with 2 deleted 118.
                    node.InnerText = transfered ? (count + deletedFilesCount).ToString() : (count - deletedFilesCount).ToString();

                    doc.Save(result.Loaded[0]);
                    // The edited file goes to the .MISC folder under the first startup path.
                    UploadFile(result.Loaded[0], DeviceStartupPath[0] + "/.MISC", false, false);
                }
            }
            catch (XmlException ex) {
                // A malformed plist is only traced; other exceptions leave this method before the
                // temp copy is deleted.
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
            // delete temp plist
            try {
                // The downloaded copy is removed after use; a failure to delete is only traced.
                File.Delete(result.Loaded[0]);
            }
            catch {
                Trace.WriteLine(null, TraceLevel.Warning, "Delete erroneous plist file {0}".FormatPlaceHolders(result.Loaded[0]));
            }

        }

        /// <summary>
        /// Starts loading the files of the given device paths into the list view.
        /// </summary>
        /// <param name="iPhoneStartupPath">The i phone startup path.</param>
        public void LoadFiles(params String[] iPhoneStartupPath) {
            // Loads without descending into subfolders.
            this.LoadFiles(false, iPhoneStartupPath);
        }

        /// <summary>
        /// Starts loading the files of the given device paths into the list view, if it is empty.
        /// </summary>
        public void LoadFiles(Boolean recursive, params String[] iPhoneStartupPath) {
            // The label stays empty until the next timer tick writes the count.
            this.FilesCountLabel.Text = null;

            // A list that already has items is not reloaded here, and the stored flag and paths
            // stay unchanged; refresh goes through F5, the Refresh item or the timer.
            if (this.FilesListView.Items.Count == 0) {
                this.SearchFilesRecursive = recursive;
                this.DeviceStartupPath = iPhoneStartupPath;
                this.LoadTimer.Start();
            }
        }

        /// <summary>
        /// Only the list view's display mode changes; the items stay the same.
        /// </summary>
        public override void SetFileView(View view) {
            this.FilesListView.View = view;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Components are released only on explicit disposal, not from a finalizer.
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the layout: KeyUp is attached to both the list and the control, the
        /// Refresh item's Click calls LoadTimer_Tick directly, the Download button and menu item
        /// share one handler, and the English texts set here are replaced by Frame_CultureChanged.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.FilesListView = new ListViewWithEmbeddedControls();
            this.FileNameColumn = new ColumnHeader();
            this.FileSizeColumn = new ColumnHeader();
            this.FileTypeColumn = new ColumnHeader();
            this.FilesContextMenuStrip = new ContextMenuStrip(this.components);
            this.PreviewToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.DownloadToolStripMenuItem = new ToolStripMenuItem();
            this.UploadToolStripMenuItem = new ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.RefreshToolStripMenuItem = new ToolStripMenuItem();
            this.UploadToIPhoneButton = new GlassButton();
            this.DownloadFileFromIPhoneButton = new GlassButton();
            this.LoadTimer = new Timer(this.components);
            this.DownloadBrowserDialog = new FolderBrowserDialog();
            this.UploadDialog = new OpenFileDialog();
            this.FilesCountLabel = new Label();
            this.DownloadFileDialog = new SaveFileDialog();
            this.SendToolStripMenuItem = new ToolStripMenuItem();
            this.DesktopMenuItem = new ToolStripMenuItem();
            this.MyPictureMenuItem = new ToolStripMenuItem();
            this.EmailToolStripMenuItem = new ToolStripMenuItem();
            this.PicturePreview = new PicturePreviewControl(this.Frame);
            this.FilesContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // FilesListView
            // 
            this.FilesListView.AllowDrop = true;
            this.FilesListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.FilesListView.Columns.AddRange(new ColumnHeader[] { this.FileNameColumn, this.FileSizeColumn, this.FileTypeColumn });
            this.FilesListView.ContextMenuStrip = this.FilesContextMenuStrip;
            this.FilesListView.Location = new System.Drawing.Point(3, 20);
            this.FilesListView.Name = "FilesListView";
            this.FilesListView.Size = new System.Drawing.Size(406, 412);
            this.FilesListView.Sorting = SortOrder.Ascending;
            this.FilesListView.TabIndex = 2;
            this.FilesListView.UseCompatibleStateImageBehavior = false;
            this.FilesListView.ColumnClick += this.FilesListView_ColumnClick;
            this.FilesListView.ItemDrag += this.FilesListView_ItemDrag;
            this.FilesListView.SelectedIndexChanged += this.FilesListView_SelectedIndexChanged;
            this.FilesListView.DragDrop += this.FilesListView_DragDrop;
            this.FilesListView.DragEnter += this.FilesListView_DragEnter;
            this.FilesListView.DragOver += this.FilesListView_DragOver;
            this.FilesListView.KeyUp += this.PictureControl_KeyUp;
            this.FilesListView.MouseClick += this.FilesListView_MouseClick;
            this.FilesListView.MouseHover += this.FilesListView_MouseHover;
            // 
            // FileNameColumn
            // 
            this.FileNameColumn.Text = "File name";
            this.FileNameColumn.Width = 250;
            // 
            // FileSizeColumn
            // 
            this.FileSizeColumn.Text = "Size";
            this.FileSizeColumn.TextAlign = HorizontalAlignment.Right;
            this.FileSizeColumn.Width = 120;
            // 
            // FileTypeColumn
            // 
            this.FileTypeColumn.Text = "Type";
            this.FileTypeColumn.Width = 120;
            // 
            // FilesContextMenuStrip
            // 
            this.FilesContextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.PreviewToolStripMenuItem,
                this.toolStripSeparator1,
                this.SendToolStripMenuItem,
                this.DownloadToolStripMenuItem,
                this.UploadToolStripMenuItem,
                this.DeleteToolStripMenuItem,
                this.toolStripMenuItem1,
                this.RefreshToolStripMenuItem });
            this.FilesContextMenuStrip.Name = "FilesContextMenuStrip";
            this.FilesContextMenuStrip.Size = new System.Drawing.Size(171, 170);
            // 
            // PreviewToolStripMenuItem
            // 
            this.PreviewToolStripMenuItem.Image = Properties.Resources.Preview_16;
            this.PreviewToolStripMenuItem.Name = "PreviewToolStripMenuItem";
            this.PreviewToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.P;
            this.PreviewToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.PreviewToolStripMenuItem.Text = "Preview";
            this.PreviewToolStripMenuItem.Click += this.PreviewButton_Click;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // DownloadToolStripMenuItem
            // 
            this.DownloadToolStripMenuItem.Image = Properties.Resources.undo16;
            this.DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
            this.DownloadToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.D;
            this.DownloadToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.DownloadToolStripMenuItem.Text = "Download";
            this.DownloadToolStripMenuItem.Click += this.DownloadFromIPhoneButton_Click;
            // 
            // UploadToolStripMenuItem
            // 
            this.UploadToolStripMenuItem.Image = Properties.Resources.redo16;
            this.UploadToolStripMenuItem.Name = "UploadToolStripMenuItem";
            this.UploadToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.U;
            this.UploadToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.UploadToolStripMenuItem.Text = "Upload";
            this.UploadToolStripMenuItem.Click += this.UploadToIPhoneButton_Click;
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Image = Properties.Resources.delete16;
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.ShortcutKeys = Keys.Delete;
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.DeleteToolStripMenuItem.Text = "Delete";
            this.DeleteToolStripMenuItem.Click += this.DeleteToolStripMenuItem_Click;
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(167, 6);
            // 
            // RefreshToolStripMenuItem
            // 
            this.RefreshToolStripMenuItem.Image = Properties.Resources.refresh_16;
            this.RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
            this.RefreshToolStripMenuItem.ShortcutKeys = Keys.F5;
            this.RefreshToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.RefreshToolStripMenuItem.Text = "Refresh";
            this.RefreshToolStripMenuItem.Click += this.LoadTimer_Tick;
            // 
            // UploadToIPhoneButton
            // 
            this.UploadToIPhoneButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.UploadToIPhoneButton.Cursor = Cursors.Hand;
            this.UploadToIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UploadToIPhoneButton.Location = new System.Drawing.Point(314, 435);
            this.UploadToIPhoneButton.Margin = new Padding(1);
            this.UploadToIPhoneButton.Name = "UploadToIPhoneButton";
            this.UploadToIPhoneButton.Padding = new Padding(2);
            this.UploadToIPhoneButton.Size = new System.Drawing.Size(150, 34);
            this.UploadToIPhoneButton.TabIndex = 3;
            this.UploadToIPhoneButton.Text = "» Upload Files »";
            this.UploadToIPhoneButton.Click += this.UploadToIPhoneButton_Click;
            // 
            // DownloadFileFromIPhoneButton
            // 
            this.DownloadFileFromIPhoneButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.DownloadFileFromIPhoneButton.Cursor = Cursors.Hand;
            this.DownloadFileFromIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DownloadFileFromIPhoneButton.Location = new System.Drawing.Point(471, 435);
            this.DownloadFileFromIPhoneButton.Margin = new Padding(1);
            this.DownloadFileFromIPhoneButton.Name = "DownloadFileFromIPhoneButton";
            this.DownloadFileFromIPhoneButton.Padding = new Padding(2);
            this.DownloadFileFromIPhoneButton.Size = new System.Drawing.Size(155, 34);
            this.DownloadFileFromIPhoneButton.TabIndex = 4;
            this.DownloadFileFromIPhoneButton.Text = "» Download Files »";
            this.DownloadFileFromIPhoneButton.Click += this.DownloadFromIPhoneButton_Click;
            // 
            // LoadTimer
            // 
            this.LoadTimer.Tick += this.LoadTimer_Tick;
            // 
            // UploadDialog
            // 
            this.UploadDialog.Multiselect = true;
            // 
            // FilesCountLabel
            // 
            this.FilesCountLabel.AutoSize = true;
            this.FilesCountLabel.ForeColor = System.Drawing.Color.White;
            this.FilesCountLabel.Location = new System.Drawing.Point(3, 4);
            this.FilesCountLabel.Name = "FilesCountLabel";
            this.FilesCountLabel.Size = new System.Drawing.Size(68, 13);
            this.FilesCountLabel.TabIndex = 6;
            this.FilesCountLabel.Text = "Count of files";
            // 
            // SendToolStripMenuItem
            // 
            this.SendToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.DesktopMenuItem,
                this.MyPictureMenuItem,
                this.EmailToolStripMenuItem });
            this.SendToolStripMenuItem.Name = "sendToolStripMenuItem";
            this.SendToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.SendToolStripMenuItem.Text = "Send to";
            // 
            // DesktopMenuItem
            // 
            this.DesktopMenuItem.Name = "desktopMenuItem";
            this.DesktopMenuItem.Size = new System.Drawing.Size(152, 22);
            this.DesktopMenuItem.Text = "Desktop";
            this.DesktopMenuItem.Click += this.desktopMenuItem_Click;
            // 
            // MyPictureMenuItem
            // 
            this.MyPictureMenuItem.Name = "photoMenuItem";
            this.MyPictureMenuItem.Size = new System.Drawing.Size(152, 22);
            this.MyPictureMenuItem.Text = "Photo";
            this.MyPictureMenuItem.Click += this.photoMenuItem_Click;
            // 
            // EmailToolStripMenuItem
            // 
            this.EmailToolStripMenuItem.Name = "emailToolStripMenuItem";
            this.EmailToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.EmailToolStripMenuItem.Text = "Email";
            this.EmailToolStripMenuItem.Click += this.emailToolStripMenuItem_Click;
            // 
            // PicturePreview
            // 
            this.PicturePreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.PicturePreview.Frame = null;
            this.PicturePreview.Location = new System.Drawing.Point(415, 20);
            this.PicturePreview.Name = "PicturePreview";
            this.PicturePreview.Size = new System.Drawing.Size(211, 411);
            this.PicturePreview.TabIndex = 7;
            // 
            // PictureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.PicturePreview);
            this.Controls.Add(this.FilesCountLabel);
            this.Controls.Add(this.DownloadFileFromIPhoneButton);
            this.Controls.Add(this.FilesListView);
            this.Controls.Add(this.UploadToIPhoneButton);
            this.Name = "PictureControl";
            this.Size = new System.Drawing.Size(629, 473);
            this.Load += this.PictureControl_Load;
            this.KeyUp += this.PictureControl_KeyUp;
            this.FilesContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
