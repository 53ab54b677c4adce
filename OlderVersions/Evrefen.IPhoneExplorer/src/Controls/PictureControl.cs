/*
 * Shows the phone's pictures and videos in a list and lets the user upload, download, preview,
 * delete, drag in and send them. Reloading the list goes through LoadTimer. Connection changes,
 * F5, uploads and deletions start the timer, and its Tick stops it and refills the list from the
 * stored startup path and recursion flag. An upload on major version 4 or later adds a photo row,
 * its extras rows and sequence counts to a local copy of the photo database inside one
 * transaction, then pushes the file and the database to the phone. On earlier versions it writes
 * two thumbnails into the .MISC folder instead and raises the count in Info.plist. The photo
 * database manager and the loaded sequence objects are cached in fields and reused by later
 * uploads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneLib;
using Evrefen.IPhoneLib.Data;
using Evrefen.Serialization;
using Strings = Evrefen.IPhoneExplorer.Resources.Strings;

namespace Evrefen.IPhoneExplorer.Controls
{
    /// <summary>
    /// Transfers, downloads, sorting and mailing are done by inherited helpers such as UploadFile,
    /// DownloadFilesAsync and ListView_ColumnClick. This class decides what to send, where it goes
    /// and when the list reloads.
    /// </summary>
    public class PictureControl : BaseUserControl
    {
        /// <summary>
        /// The only assignment in this class is in ManagerForPhotoDB, and nothing here sets the
        /// field back to null. Once it holds a manager, every later upload and sequence read uses
        /// the same one.
        /// </summary>
        private IDataAccess _managerForPhotoDB = null;
        /// <summary>
        /// Holds the sequence objects loaded by PhotoSequences. TryCreateIPhonePhoto raises their
        /// Count in place, so the numbers carry over from one uploaded file to the next and from
        /// one upload to the next.
        /// </summary>
        PhotoSequence[] _sequences;

        /// <summary>
        /// Lazily opens the photo database manager. The mail database manager is requested first
        /// and only serves as a gate: if it is null, an error box is shown and null is returned.
        /// Only a non-null photo manager is cached, so after a failure every read of this property
        /// shows the message again.
        /// </summary>
        private IDataAccess ManagerForPhotoDB
        {
            get
            {
                if (_managerForPhotoDB == null)
                {
                    var managerForMailDB = Frame.GetIPhoneDatabaseManager(CopyOfMailDatabase);
                    if (managerForMailDB == null)
                    {
                        MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // The photo manager may itself come back null. In that case the field
                        // stays null and the next read repeats both lookups.
                        _managerForPhotoDB = Frame.GetIPhoneDatabaseManager(CopyOfPhotoDatabase);
                    }
                }
                return _managerForPhotoDB;
            }
        }

        /// <summary>
        /// Photo sequences are read from the database only when the phone's major system version is
        /// exactly 4. A failed read is logged and left null, so the next access tries again.
        /// Callers always get an array, empty when nothing was loaded, never null.
        /// </summary>
        PhotoSequence[] PhotoSequences {
            get {
                // The && order matters. On any major version other than 4, ManagerForPhotoDB is
                // never read here, so no database is opened and no error box appears. On version
                // 5, for example, this returns an empty array, so TryCreateIPhonePhoto finds no
                // "Photo" sequence and ends with NoSequences.
                if (Frame.IPhone.SystemVersion.ProductVersion.Major == 4 && _sequences == null && ManagerForPhotoDB != null) {
                    try {
                        _sequences = PhotoSequence.Deserialize(ManagerForPhotoDB);
                    } catch (Exception ex) {
                        // The failure is only logged and the user sees no message. Callers simply
                        // get the empty array below.
                        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                    }
                }
                // When nothing is cached, each read creates a new empty array.
                return _sequences ?? new PhotoSequence[0];
            }
        }

        /// <summary>
        /// This constructor subscribes to no phone or culture events and sets no localized texts.
        /// Only the constructor taking a Frame does that.
        /// </summary>
        public PictureControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base constructor receives the Frame and the two list types before
        /// InitializeComponent runs, and Frame is read immediately afterwards. The version check
        /// below runs once, here, and is not repeated when another phone connects.
        /// </summary>
        public PictureControl(Frame frame)
            : base(frame, ListType.Picture, ListType.Video)
        {
            InitializeComponent();
            // On version 4 and later, the upload button and menu item are hidden.
            if(Frame.IPhone.SystemVersion.ProductVersion.Major >= 4)
            {
                UploadToIPhoneButton.Visible = false;
                UploadToolStripMenuItem.Visible = false;
            }

            // register on connect events
            frame.IPhone.Connect += Frame_IPhoneConnectionChanged;
            // The same handler serves both events, because either one only needs the list
            // reloaded.
            frame.IPhone.Disconnect += Frame_IPhoneConnectionChanged;

            // register on culture changed
            frame.CultureChanged += Frame_CultureChanged;

            // Applies the localized texts once at construction. Later culture changes repeat this.
            Frame_CultureChanged(null, EventArgs.Empty);
        }

        private void PictureControl_Load(object sender, EventArgs e)
        {
            // CheckOutlookInstalled decides once, at load, whether the e-mail entry of the Send to
            // menu is visible.
            EmailToolStripMenuItem.Visible = CheckOutlookInstalled();
        }

        /// <summary>
        /// Sender and arguments are ignored, which lets the constructor call this handler directly
        /// with null.
        /// </summary>
        void Frame_CultureChanged(object sender, EventArgs e)
        {
            FileNameColumn.Text = Strings.FileName;
            FileSizeColumn.Text = Strings.Size;
            FileTypeColumn.Text = Strings.Type;
            DownloadBrowserDialog.Description = Strings.ExportFolderBrowserDialogDesc;
            PreviewToolStripMenuItem.Text = Strings.Preview;
            // Example: a localized "Upload" gives the button text "» Upload «" with the same arrow
            // at both ends, "» Upload »".
            UploadToIPhoneButton.Text = string.Format("» {0} »", Strings.Upload);
            UploadToolStripMenuItem.Text = Strings.Upload;
            DownloadFileFromIPhoneButton.Text = string.Format("» {0} »", Strings.Download);
            DownloadToolStripMenuItem.Text = Strings.Download;
            RefreshToolStripMenuItem.Text = Strings.Refresh;
            DeleteToolStripMenuItem.Text = Strings.DeleteFolder;
            SendToolStripMenuItem.Text = Strings.SendTo;
            DesktopMenuItem.Text = Strings.Desktop;
            MyPictureMenuItem.Text = Strings.MyPictures;
            EmailToolStripMenuItem.Text = Strings.EmailReceiver;
            UploadDialog.Filter = Strings.PictureFileOpenFilter;
            // At construction the list is still empty, so the label shows the count 0 until the
            // first timer tick.
            FilesCountLabel.Text = Strings.FilesCount.FormatPlaceHolders(FilesListView.Items.Count);
        }

        /// <summary>
        /// Connect and disconnect both just schedule a reload through the timer.
        /// </summary>
        void Frame_IPhoneConnectionChanged(object sender, ConnectEventArgs e)
        {
            LoadTimer.Start();
        }

        void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Sorting is delegated to the shared column-click helper, which is handed this
            // control's list view.
            ListView_ColumnClick(FilesListView, e);
        }

        /// <summary>
        /// The timer is used as a one-shot: it stops first, so several Start calls made before it
        /// fires lead to a single reload.
        /// </summary>
        void LoadTimer_Tick(object sender, EventArgs e)
        {
            LoadTimer.Stop();

            // This LoadFiles overload takes the list view as its first argument, so it is not one
            // of the two public LoadFiles methods below. Those only store SearchFilesRecursive and
            // IPhoneStartupPath, which are read here.
            LoadFiles(FilesListView, SearchFilesRecursive, IPhoneStartupPath);
            // The count is taken after loading, so it reflects the refreshed list.
            FilesCountLabel.Text = string.Format(Strings.FilesCount, FilesListView.Items.Count);
        }

        private void UploadToIPhoneButton_Click(object sender, EventArgs e)
        {
            // The upload always ends in the outer finally, which raises OnLoaded and restores the
            // cursor, even when a step returns early.
            if ((Frame.IPhone.SystemVersion.ProductVersion.Major >= 4 && ManagerForPhotoDB == null) || UploadDialog.ShowDialog(this) == DialogResult.Cancel)
                return;
            // From here on, OnLoaded and the cursor reset in the outer finally run on every exit.
            // The early return above happens before try, so it skips them.
            try
            {
                Cursor = Cursors.WaitCursor;
                // The new numbering starts at 9000. Any listed item whose name starts with "IMG_9"
                // moves it to that item's four digits plus one, so "IMG_9012.JPG" gives 9013.
                // Items are checked in list order and the last match wins. The name must be at
                // least eight characters long for Substring(4, 4).
                var last = 9000;
                foreach (ListViewItem item in FilesListView.Items)
                {
                    // The check ignores case, so "img_9012.jpg" also counts. With the designer's
                    // ascending sort by name, the last match is the highest name. After the list
                    // is re-sorted by another column, it can be a lower one.
                    if (item.Text.StartsWith("IMG_9", StringComparison.OrdinalIgnoreCase))
                    {
                        var number = item.Text.Substring(4, 4);
                        last = number.ChangeType<int>() + 1;
                    }
                }

                // Counts only files whose main upload succeeded. It is both the offset for the
                // next file number and the amount added to the plist count.
                int filesCount = 0;
                // The dialog allows multiple selection. Blank or missing entries are skipped
                // without a message and without using up a number.
                foreach (var uploadFile in UploadDialog.FileNames)
                {
                    if (!uploadFile.IsNullOrTrimmedEmpty() && File.Exists(uploadFile))
                    {
                        FileInfo info = new FileInfo(uploadFile);
                        // The finally block at the end of each file reads this value to decide
                        // whether to roll back, so every path out of the try must leave it
                        // accurate.
                        CreatePhotoError error = CreatePhotoError.None;
                        try
                        {
                            // Each accepted file takes the next number, so with last = 9013 the
                            // third file (filesCount 2) becomes "IMG_9015.JPG".
                            // TryCreateIPhonePhoto may replace this name with the one it
                            // registered in the database.
                            string newFileName = "IMG_{0}{1}".FormatPlaceHolders(last + filesCount, info.Extension);
                            // On version 4 and later, all database writes for one file run inside
                            // a single transaction. It is committed only when error is None, and
                            // the finally block rolls it back otherwise.
                            if (Frame.IPhone.SystemVersion.ProductVersion.Major >= 4)
                            {
                                // Each file opens its own transaction, so a rollback for one file
                                // does not undo files that were already committed.
                                ManagerForPhotoDB.Store.StartTransaction();
                            }

                            // A true result does not mean success: NoSequences also returns true.
                            // Below version 4 without a database, the result is false with
                            // NotSupportedOSVersion, which matches neither check below and so goes
                            // on to the copy and the thumbnail branch.
                            if (!TryCreateIPhonePhoto(uploadFile,ref newFileName, out error))
                            {
                                // For serialize and size-detection failures the user may stop.
                                // Abort (several files) or Cancel (one file) ends the whole
                                // upload. Any other answer falls through, and this file is still
                                // copied and uploaded.
                                if (error == CreatePhotoError.ErrorOnPhotoSerialize
                                    || error == CreatePhotoError.ErrorOnPhotoExtrasSerialize
                                    || error == CreatePhotoError.ErrorOnPhotoSequenceSerialize
                                    || error == CreatePhotoError.ImageSizeDetection)
                                {
                                    string msg = null;
                                    // FileNames.Length counts every entry the dialog returned,
                                    // including entries skipped above.
                                    if (UploadDialog.FileNames.Length > 1)
                                    {
                                        msg = Strings.ErrorOnCreatingPhotoObjectMulti.FormatPlaceHolders(info.Name);
                                        if (MessageBox.Show(this, msg, Strings.Error, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button3) == DialogResult.Abort)
                                        {
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        msg = Strings.ErrorOnCreatingPhotoObjectSingle.FormatPlaceHolders(info.Name);
                                        if (MessageBox.Show(this, msg, Strings.Error, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                                        {
                                            return;
                                        }
                                    }
                                }

                                // An unknown failure while creating the photo record always ends
                                // the upload. The finally block still rolls back the transaction.
                                if (error == CreatePhotoError.UnknownException)
                                {
                                    MessageBox.Show(this, Strings.ErrorOnCreatingPhotoObjectUnknownType.FormatPlaceHolders(info.Name), Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }


                            // The name is upper-cased so the extension replacements below match
                            // the upper-cased info.Extension.
                            string filePath = Path.Combine(Frame.UserSettings.CustomTempPath, newFileName).ToUpper();

                            // The copy overwrites any existing temporary file of that name. The
                            // whole path is upper-cased, so a source "photo.jpg" becomes something
                            // like "C:\TEMP\IMG_9013.JPG", and the thumbnail names below are
                            // derived from this path.
                            File.Copy(uploadFile, filePath, true);

                            // A failed upload ends the whole batch. Setting error first makes the
                            // finally block roll back the transaction.
                            if (!UploadFile(filePath, IPhoneStartupPath[0], false, true))
                            {
                                error = CreatePhotoError.FileUploadError;
                                // Returning here also skips UpdateImagesPListFile and the
                                // LoadTimer restart after the loop. The outer finally still runs.
                                return;
                            }

                            // if os is smaller than 4.0 then small picture and thumbnail are needed
                            if (error == CreatePhotoError.NotSupportedOSVersion)
                            {
                                // Image.FromFile keeps the copied file locked until the image is
                                // disposed. The using block therefore has to close before the
                                // temporary copy is deleted further down.
                                using (Image picture = Image.FromFile(filePath))
                                {
                                    // creating small thumbnail
                                    string smallPicture = filePath.Replace(info.Extension.ToUpper(), ".BTH");
                                    // GetThumbnailImage scales to exactly 75 by 75 pixels without
                                    // keeping the aspect ratio. The .THM file below uses the same
                                    // size.
                                    using (Image small = picture.GetThumbnailImage(75, 75, null, IntPtr.Zero))
                                    {
                                        small.Save(smallPicture);
                                    }

                                    // The result of the thumbnail upload is not checked, so a
                                    // failed thumbnail neither stops the batch nor sets error.
                                    UploadFile(smallPicture, IPhoneStartupPath[0] + "/.MISC", false, true);
                                    try
                                    {
                                        File.Delete(smallPicture);
                                    }
                                    catch (Exception ex)
                                    {

                                        // A leftover thumbnail is only logged, and the upload goes
                                        // on.
                                        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, "Cannot delete file {0}".FormatPlaceHolders(smallPicture));
                                    }

                                    // creating large thumbnail
                                    string largePicture = filePath.Replace(info.Extension.ToUpper(), ".THM");
                                    using (Image large = picture.GetThumbnailImage(75, 75, null, IntPtr.Zero))
                                    {
                                        large.Save(largePicture);
                                    }

                                    // Like the .BTH file, the .THM file goes to the .MISC
                                    // subfolder of the first startup path.
                                    UploadFile(largePicture, IPhoneStartupPath[0] + "/.MISC", false, true);
                                    try
                                    {
                                        File.Delete(largePicture);
                                    }
                                    catch (Exception ex)
                                    {

                                        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, "Cannot delete file {0}".FormatPlaceHolders(largePicture));
                                    }
                                }

                            }

                            // The counter rises once the file itself is on the phone, whether or
                            // not its temporary copy can be deleted. It drives both the next file
                            // name and the plist count update.
                            filesCount++;
                            try
                            {
                                // The temporary copy is deleted only after the upload and any
                                // thumbnails, because the thumbnails are cut from this file.
                                File.Delete(filePath);
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, "Cannot delete file {0}".FormatPlaceHolders(filePath));
                            }

                            // NoSequences and NotSupportedOSVersion also leave error non-None
                            // here, so neither a commit nor a database upload happens for them.
                            if (error == CreatePhotoError.None)
                            {
                                if (Frame.IPhone.SystemVersion.ProductVersion.Major >= 4)
                                {
                                    // Committing happens before the database file is uploaded, so
                                    // the uploaded copy already holds this file's rows.
                                    ManagerForPhotoDB.Store.Commit();
                                }
                                // The committed local copy of the photo database is pushed back to
                                // the phone after every file. If the push fails, the batch stops
                                // and the transaction is rolled back.
                                if (!UploadFile(CopyOfPhotoDatabase, IPhoneDirectories.GetPhotoDatabasePath(Frame.IPhone), true, false))
                                {
                                    error = CreatePhotoError.ErrorOnUploadDatabase;
                                    return;
                                }
                            }
                        }
                        catch (NotSupportedException ex)
                        {
                            // Neither catch returns. After logging, the loop goes on with the next
                            // file, and the finally block rolls back this file's transaction
                            // because error is now UnknownException.
                            Trace.WriteLine(this, System.Diagnostics.TraceLevel.Error, ex);
                            error = CreatePhotoError.UnknownException;
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(this, System.Diagnostics.TraceLevel.Error, ex, Strings.IPhoneOccursUploadError);
                            error = CreatePhotoError.UnknownException;
                        }
                        finally
                        {
                            // Rollback runs for every non-None error, including errors set just
                            // before a return inside the try block.
                            if (Frame.IPhone.SystemVersion.ProductVersion.Major >= 4 && error != CreatePhotoError.None)
                            {
                                // Files that reach NoSequences also pass through here and are
                                // rolled back, even though their file was uploaded.
                                ManagerForPhotoDB.Store.Rollback();
                            }
                        }
                    }
                }
                // Below version 4 the count stored in the .MISC Info.plist is raised by the number
                // of files uploaded.
                if (Frame.IPhone.SystemVersion.ProductVersion.Major < 4)
                {
                    // UpdateImagesPListFile only starts an asynchronous download. The count change
                    // happens later in its callback, after this method has already raised
                    // OnLoaded.
                    UpdateImagesPListFile(filesCount, true);
                }
                // The reload shows the new files on the phone, including ones uploaded before a
                // file failed with an exception.
                LoadTimer.Start();
            }
            finally
            {
                OnLoaded(EventArgs.Empty);
                Cursor = Cursors.Default;
            }
        }

        private void DownloadFromIPhoneButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The check comes before any dialog, so with nothing selected no download starts
                // and only the warning appears.
                if (FilesListView.SelectedItems.Count == 0)
                {
                    MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (FilesListView.SelectedItems.Count > 1)
                {
                    if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
                        return;

                    // Several selected items are downloaded into a folder, and a single item is
                    // saved through a file dialog.
                    DownloadFilesAsync(FilesListView.SelectedItems, DownloadBrowserDialog.SelectedPath, false, DownloadFinished);
                }
                else
                {
                    var selectedItem = FilesListView.SelectedItems[0];
                    DownloadFileDialog.FileName = selectedItem.Text;
                    DownloadFileDialog.DefaultExt = Path.GetExtension(selectedItem.Text);
                    DownloadFileDialog.AddExtension = true;
                    // With OverwritePrompt off, choosing an existing file name in the save dialog
                    // brings no confirmation.
                    DownloadFileDialog.OverwritePrompt = false;
                    // The filter description comes from GetFileTypeName, or from the extension
                    // itself when that returns null.
                    DownloadFileDialog.Filter = string.Format("{0}|*.{1}", GetFileTypeName(DownloadFileDialog.DefaultExt) ?? DownloadFileDialog.DefaultExt,
                                                                     DownloadFileDialog.DefaultExt);

                    if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
                        return;
                    DownloadFileAsync(selectedItem, DownloadFileDialog.FileName, false, DownloadFinished);
                }
            }
            catch (Exception ex)
            {
                // This only handles exceptions raised while the dialogs run or the download is
                // being started. Later failures belong to the callbacks.
                Cursor = Cursors.Default;
                OnLoaded(EventArgs.Empty);
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }

        private void PreviewButton_Click(object sender, EventArgs e)
        {
            // No selection check is made here. The right-click handler disables this menu item
            // when nothing is selected.
            DownloadFilesAsync(FilesListView.SelectedItems, Frame.UserSettings.CustomTempPath, true,
                               DownloadForPreviewFinished);
        }

        private void PictureControl_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyUp is wired to both the control and the list view, so F5 works from either one.
            // ReloadDatabases runs before the timer, so the reload sees fresh databases.
            if (e.KeyCode == Keys.F5)
            {
                ReloadDatabases();
                LoadTimer.Start();
                return;
            }
            // Ctrl+A selects every item. The handler is detached while the selection is made and
            // then attached again.
            if (e.KeyCode == Keys.A && e.Control)
            {
                // Without detaching, each item.Selected = true would raise SelectedIndexChanged
                // and start another preview download of the first selected item.
                FilesListView.SelectedIndexChanged -= FilesListView_SelectedIndexChanged;
                foreach (ListViewItem item in FilesListView.Items)
                {
                    item.Selected = true;
                }
                FilesListView.SelectedIndexChanged += FilesListView_SelectedIndexChanged;

            }
        }

        private void FilesListView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right click enables or disables the item actions depending on whether anything
                // is selected. Upload needs no selection and stays enabled.
                bool enable = FilesListView.SelectedItems.Count > 0;

                // This state is only updated on right-click, so menu shortcuts keep whatever state
                // the last right-click left.
                PreviewToolStripMenuItem.Enabled = enable;
                UploadToIPhoneButton.Enabled = true;
                UploadToolStripMenuItem.Enabled = true;
                DownloadFileFromIPhoneButton.Enabled = enable;
                DownloadToolStripMenuItem.Enabled = enable;
            }
        }

        private void FilesListView_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Only the first selected item is previewed, and only when its Tag holds a path with a
            // common image extension.
            if (FilesListView.SelectedItems.Count == 0 || FilesListView.SelectedItems[0].Tag == null)
                return;


            // Tag holds the item's path on the phone. The same value is used by DeleteImages.
            string fileName = FilesListView.SelectedItems[0].Tag.ToString();
            try
            {
                string ext = Path.GetExtension(fileName);
                // The comparisons ignore case, so "IMG_0001.JPG" is previewed and "IMG_0002.MOV"
                // is not.
                if (ext != null
                    && (ext.Equals(".jpg", StringComparison.OrdinalIgnoreCase)
                        || ext.Equals(".jpeg", StringComparison.OrdinalIgnoreCase)
                        || ext.Equals(".png", StringComparison.OrdinalIgnoreCase)
                        || ext.Equals(".gif", StringComparison.OrdinalIgnoreCase)
                        || ext.Equals(".bmp", StringComparison.OrdinalIgnoreCase)
                        ))
                {
                    // The download goes to the user's custom temporary folder. OpenPicture then
                    // shows the first loaded file.
                    OnLoading(new EventArgs<string>(Strings.LoadingPictures));
                    // OpenPicture clears the loading state that OnLoading starts here.
                    DownloadFileAsync(FilesListView.SelectedItems[0], Frame.UserSettings.CustomTempPath, true, OpenPicture);
                }
            }
            catch (Exception ex)
            {
                // An exception thrown while starting the download would otherwise leave the
                // loading state from OnLoading open.
                Cursor = Cursors.Default;
                OnLoaded(EventArgs.Empty);
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }

        private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // DownloadFiles returns null when there is nothing to drag, and then no drag starts.
            var fileDownloadList = DownloadFiles(FilesListView);
            if (fileDownloadList != null)
                DoDragDrop(new DataObject(DataFormats.FileDrop, fileDownloadList), DragDropEffects.Copy);
        }

        private void FilesListView_DragOver(object sender, DragEventArgs e)
        {
            // Make sure that there is a valid format
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Anything other than files, such as plain text, is refused while it moves over
                // the list.
                e.Effect = DragDropEffects.None;
                return;
            }

            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Runs the same FileDrop test as DragOver, but once, when the drag first enters the list.
        /// </summary>
        private void FilesListView_DragEnter(object sender, DragEventArgs e)
        {
            // Check for files
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// Dropped files go to the phone's download path, not to the picture folder. Each failure
        /// is logged and the rest of the files continue. The list then reloads immediately.
        /// </summary>
        private void FilesListView_DragDrop(object sender, DragEventArgs e)
        {
            // The cast assumes FileDrop data, which DragEnter and DragOver make the only kind that
            // can be dropped.
            var data = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            foreach (string fileName in data)
            {
                try
                {
                    // Unlike the upload button, this only copies the file. It adds no photo
                    // database record, no IMG_ numbering and no plist update.
                    UploadFile(fileName, IPhoneDirectories.GetDownloadPath(Frame.IPhone), false, true);
                }
                catch (NotSupportedException ex)
                {
                    Trace.WriteLine(this, System.Diagnostics.TraceLevel.Error, ex);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(this, System.Diagnostics.TraceLevel.Error, ex);
                }
            }
            // Calling the tick handler directly reloads now and also stops any reload that was
            // still pending on the timer.
            LoadTimer_Tick(sender, e);
        }

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Confirmation, deletion and the plist update all happen in DeleteImages.
            DeleteImages();
        }

        private void desktopMenuItem_Click(object sender, EventArgs e)
        {
            // The Desktop and My Pictures entries differ only in the special folder passed on.
            DownloadFilesAsync(FilesListView, Environment.SpecialFolder.DesktopDirectory, DownloadFinished);
        }

        private void photoMenuItem_Click(object sender, EventArgs e)
        {
            DownloadFilesAsync(FilesListView, Environment.SpecialFolder.MyPictures, DownloadFinished);
        }

        private void emailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This entry is hidden at load when CheckOutlookInstalled returns false.
            SendListItemsPerEmail(FilesListView);
        }

        /// <summary>
        /// This callback closes the loading state opened by OnLoading in
        /// FilesListView_SelectedIndexChanged, whether or not a file arrived.
        /// </summary>
        private void OpenPicture(TransferResult result)
        {
            if (result.Loaded.Count > 0)
            {
                // Only the first loaded file is shown, because the preview request covers a single
                // item.
                PicturePreview.ShowPreview(result.Loaded[0]);
            }
            Cursor = Cursors.Default;
            OnDownloaded(EventArgs.Empty);
            OnLoaded(EventArgs.Empty);
        }

        /// <summary>
        /// Deletes the selected files together with their .MISC companions, then lowers the plist
        /// count by the number of deleted files.
        /// </summary>
        private void DeleteImages()
        {
            // An empty selection returns before the cursor changes, so there is nothing to
            // restore.
            if (FilesListView == null || FilesListView.SelectedItems.Count == 0)
                return;
            Cursor = Cursors.WaitCursor;
            try
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "DeleteImages ->");
                // With one selected item there is no group prompt, so the per-file prompt is the
                // only question.
                bool askForFileDeleting = true;

                // With several items selected, answering Yes once skips the per-file prompts.
                // Answering No makes every file ask on its own, with No as the default button.
                if (FilesListView.SelectedItems.Count > 1)
                {
                    askForFileDeleting =
                        MessageBox.Show(this, Strings.SureToDeleteAllSelected,
                                        Strings.Question,
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.No;
                }

                int deletedFiles = 0;
                foreach (ListViewItem item in FilesListView.SelectedItems)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "file name: {0}".FormatPlaceHolders(item.Tag));
                    // Items without a Tag have no phone path. They are skipped without a prompt
                    // and are not counted.
                    if (item.Tag != null)
                    {
                        string path = item.Tag.ToString();

                        if (askForFileDeleting &&
                            MessageBox.Show(this, string.Format(Strings.SureToDelete, item.Text), Strings.Question,
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "User has pressed cancel button");
                            continue;
                        }

                        try
                        {
                            // If this call throws, the companion deletes and the count increase
                            // are skipped, and the exception is only logged.
                            Frame.IPhone.DeleteFile(path);
                            // Example: "/DCIM/100APPLE/IMG_0001.JPG" gives folder
                            // "/DCIM/100APPLE/" and companions "/DCIM/100APPLE/.MISC/IMG_0001.BTH"
                            // and ".THM".
                            string file = Path.GetFileName(path).ToUpper();
                            string folder = path.Replace(file, null);
                            // Only ".JPG" is mapped to ".BTH". For "IMG_0002.PNG" the companion
                            // path becomes folder + ".MISC/IMG_0002.PNG".
                            string smallPicture = folder + ".MISC/" + file.Replace(".JPG", ".BTH");
                            Frame.IPhone.DeleteFile(smallPicture);

                            string bigPicture = file.Replace(".JPG", ".THM");
                            Frame.IPhone.DeleteFile(folder + ".MISC/" + bigPicture);
                            // The count rises only when all three delete calls return without an
                            // exception.
                            deletedFiles++;
                            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "file deleted");
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(this, System.Diagnostics.TraceLevel.Error, ex, Strings.IPhoneOccursDeleteError);
                        }
                    }
                }

                // Unlike the upload path, this runs on every version. It still downloads and
                // rewrites the plist when deletedFiles is 0, which leaves the value unchanged.
                UpdateImagesPListFile(deletedFiles, false);

                // The reload runs even if some deletes failed, so the list shows what is actually
                // left on the phone.
                LoadTimer.Start();
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "DeleteImages <-");
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Downloads Info.plist asynchronously. The count and direction travel in the container Tag
        /// to the callback, which applies the change and uploads the file.
        /// </summary>
        private void UpdateImagesPListFile(int transferedDeletedFilesCount, bool transfered)
        {
            // download source file
            TransferContainer container = new TransferContainer(Frame.IPhone, IPhoneDirectories.GetDCIMDir(Frame.IPhone) + "/.MISC/Info.plist", Path.GetTempPath(), true, UpdateImagesPListFileAsyncResult);
            // The int and the bool are boxed here. The callback reads them back through ToString
            // and TryParse.
            container.Tag = new object[] { transferedDeletedFilesCount, transfered };
            // This is set after construction and before DownloadFilesAsync starts the transfer.
            container.DestinationIsFile = true;
            // The file is read from the .MISC folder under the DCIM directory, while the callback
            // uploads it to IPhoneStartupPath[0] + "/.MISC".
            DownloadFilesAsync(container);
        }


        /// <summary>
        /// The Tag must be the two-element array set by UpdateImagesPListFile. Anything else makes
        /// the callback return without changes.
        /// </summary>
        void UpdateImagesPListFileAsyncResult(TransferResult result)
        {
            // When the download produced nothing, nothing is changed and there is no temporary
            // file to delete.
            if (result == null || result.Loaded.Count == 0)
                return;

            if (!(result.Tag is object[]))
                return;
            int transferedDeletedFilesCount;
            // Example: a Tag of { 3, true } gives "3", which parses to 3, and "True", which
            // Boolean.TryParse accepts.
            if (!Int32.TryParse(((object[])result.Tag)[0].ToString(), out transferedDeletedFilesCount))
                return;

            bool transfered;
            if (!Boolean.TryParse(((object[])result.Tag)[1].ToString(), out transfered))
                return;

            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                // With no resolver, loading the plist never fetches external DTDs or entities.
                xmlDoc.XmlResolver = null;
                // The document is loaded from the local temporary copy, not from the phone.
                xmlDoc.Load(result.Loaded[0]);
                // Only the first integer directly under /plist/dict is adjusted. For example, 120
                // with three uploads becomes 123, and 120 with three deletions becomes 117.
                System.Xml.XmlNode xmlNode = xmlDoc.SelectSingleNode("/plist/dict/integer");
                int value;
                if (xmlNode != null && Int32.TryParse(xmlNode.InnerText, out value))
                {
                    // Modifying the value of the node and updating the XML file.
                    xmlNode.InnerText = transfered ? (value + transferedDeletedFilesCount).ToString() : (value - transferedDeletedFilesCount).ToString();
                    // The change is saved to the same temporary file, which is then uploaded and
                    // finally deleted below.
                    xmlDoc.Save(result.Loaded[0]);

                    // upload to phone
                    UploadFile(result.Loaded[0], IPhoneStartupPath[0] + "/.MISC", false, false);
                }
            }
            catch (System.Xml.XmlException ex)
            {
                // Only XmlException is caught here. A file that is not valid XML leaves the count
                // on the phone unchanged.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex);
            }
            // else file is not xml format 

            try
            {
                // The temporary plist is removed whether or not the update succeeded.
                File.Delete(result.Loaded[0]);
            }
            catch
            {
                // A temporary plist that cannot be deleted is only logged as a warning.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, "Delete erroneous plist file {0}".FormatPlaceHolders(result.Loaded[0]));
            }
        }

        /// <summary>
        /// Reports the stage at which an upload step stopped. TryCreateIPhonePhoto sets most
        /// values, and the upload loop sets FileUploadError, ErrorOnUploadDatabase and
        /// UnknownException itself.
        /// </summary>
        enum CreatePhotoError
        {
            /// <summary>
            /// The only value that leads to a commit and a database upload. On version 4 or later,
            /// any other value triggers a rollback.
            /// </summary>
            None,
            /// <summary>
            /// Set while the source image is opened and its thumbnail is made.
            /// </summary>
            ImageSizeDetection,
            /// <summary>
            /// Version below 4 and no photo database. The caller then writes the .BTH and .THM
            /// thumbnails itself.
            /// </summary>
            NotSupportedOSVersion,
            /// <summary>
            /// Set while the photo row is written, and again when the row comes back without an Id.
            /// </summary>
            ErrorOnPhotoSerialize,
            /// <summary>
            /// Set while the title, filename, size, orientation and thumbnail extras rows are
            /// written.
            /// </summary>
            ErrorOnPhotoExtrasSerialize,
            /// <summary>
            /// No "Photo" sequence was found. The method still returns true with this value.
            /// </summary>
            NoSequences,
            /// <summary>
            /// Set for any exception other than DBException in TryCreateIPhonePhoto, and for any
            /// exception in the upload loop.
            /// </summary>
            UnknownException,
            /// <summary>
            /// Set while the three sequence counters are updated.
            /// </summary>
            ErrorOnPhotoSequenceSerialize,
            /// <summary>
            /// Set by the upload loop when the main file upload fails.
            /// </summary>
            FileUploadError,
            /// <summary>
            /// Set by the upload loop when the committed database copy cannot be pushed to the
            /// phone.
            /// </summary>
            ErrorOnUploadDatabase
        };

        /// <summary>
        /// Creates the photo record, its extras and the sequence updates in the photo database, and
        /// returns the registered file name through newFileName. errorCode is set before each
        /// stage, so a DBException reports the stage that failed. Any other exception reports
        /// UnknownException.
        /// </summary>
        bool TryCreateIPhonePhoto(string sourceFile, ref string newFileName, out CreatePhotoError errorCode)
        {
            // Stays true unless an exception is caught, so returning early with NoSequences still
            // counts as success.
            bool result = true;
            errorCode = CreatePhotoError.None;

            // Without a photo database, versions below 4 return NotSupportedOSVersion straight
            // away. The caller then writes the thumbnails itself.
            if (ManagerForPhotoDB == null)
            {
                // The upload button already stops when the manager is null on version 4 or later,
                // so in practice this branch only matters below 4. Below 4 with a manager
                // available, PhotoSequences is empty and the method ends with NoSequences instead.
                if (Frame.IPhone.SystemVersion.ProductVersion.Major < 4)
                {
                    errorCode = CreatePhotoError.NotSupportedOSVersion;
                    return false;
                }
            }
            try
            {
                FileInfo info = new FileInfo(sourceFile);
                // The name match ignores case. The returned object is the cached one, so the Count
                // increase below changes it in place.
                PhotoSequence seq = Array.Find(PhotoSequences, seqq => seqq != null && string.Equals(seqq.Name, "Photo", StringComparison.OrdinalIgnoreCase));
                // When no "Photo" sequence exists, the method returns true with errorCode
                // NoSequences. The caller then neither commits nor uploads the database.
                if (seq != null)
                {
                    int imageHeight, imageWidth;
                    Image thumbnail;

                    errorCode = CreatePhotoError.ImageSizeDetection;
                    // The using disposes only the source image. The thumbnail is a separate image
                    // that stays usable until it is saved further down.
                    using (Image image = Image.FromFile(sourceFile))
                    {
                        imageHeight = image.Height;
                        imageWidth = image.Width;
                        // The thumbnail is scaled to exactly 120 by 120 pixels without keeping the
                        // aspect ratio.
                        thumbnail = image.GetThumbnailImage(120, 120, null, IntPtr.Zero);
                    }
                    string counter;
                    // The next number is padded to four digits. A count of 4 gives "0005", 42
                    // gives "0043", and 9 gives "0010". From 999 onwards (number 1000) no padding is added.
                    if (seq.Count + 1 < 10)
                    {
                        counter = "000{0}".Format(seq.Count + 1);
                    }
                    else if (seq.Count + 1 < 100)
                    {
                        counter = "00{0}".Format(seq.Count + 1);
                    }
                    else if (seq.Count + 1 < 1000)
                    {
                        counter = "0{0}".Format(seq.Count + 1);
                    }
                    else
                    {
                        counter = (seq.Count + 1).ToString();
                    }
                    string filePart = "IMG_{0}".FormatPlaceHolders(counter);
                    // Example: a count of 4 and a source ".jpg" give Title "IMG_0005" and FileName
                    // "IMG_0005.JPG".
                    string fileName = "{0}{1}".FormatPlaceHolders(filePart, info.Extension.ToUpper());

                    string directory = "DCIM/100APPLE";
                    // The folder depends on the current count: below 9999 it is 100APPLE, below
                    // 19998 it is 101APPLE, and below 29997 it is 102APPLE. Counts above that keep
                    // the 100APPLE default.
                    if (seq.Count < 9999)
                    {
                        directory = "DCIM/100APPLE";
                    }
                    else if (seq.Count < 19998)
                    {
                        directory = "DCIM/101APPLE";
                    }
                    else if (seq.Count < 29997)
                    {
                        directory = "DCIM/102APPLE";
                    }

                    // Orientation is Left only when height exceeds width. A 3000-wide, 4000-high
                    // image gets Left, while square and landscape images get Up. CaptureTime is
                    // the current time in UTC.
                    Photo photo = new Photo(ManagerForPhotoDB)
                    {
                        Directory = directory,
                        FileName = fileName,
                        Title = filePart,
                        Height = imageHeight,
                        Width = imageWidth,
                        Orientation = imageHeight > imageWidth ? PhotoMediaOrientation.Left : PhotoMediaOrientation.Up,
                        Type = PhotoMediaType.Image,
                        CaptureTime = DateTime.UtcNow,
                        ThumbnailIndex = 1
                    };

                    errorCode = CreatePhotoError.ErrorOnPhotoSerialize;
                    // Serialize writes through ManagerForPhotoDB, so on version 4 or later the row
                    // belongs to the transaction the caller opened.
                    photo.Serialize();

                    // Serialize is expected to assign Id. Without one, none of the extras can be
                    // linked to the photo.
                    if (!photo.Id.HasValue)
                    {
                        errorCode = CreatePhotoError.ErrorOnPhotoSerialize;
                        return false;
                    }
                    // Every extras row uses Sequence -1 and the new photo's Id. The Title row
                    // takes photo.Directory as its value, for example "DCIM/100APPLE".
                    errorCode = CreatePhotoError.ErrorOnPhotoExtrasSerialize;
                    PhotoExtras extras = new PhotoExtras(ManagerForPhotoDB)
                    {
                        Identifier = PhotoExtrasIdentifier.Title,
                        PhotoId = photo.Id.Value,
                        Sequence = -1,
                        Value = photo.Directory
                    };
                    extras.Serialize();

                    extras = new PhotoExtras(ManagerForPhotoDB)
                    {
                        Identifier = PhotoExtrasIdentifier.Filename,
                        PhotoId = photo.Id.Value,
                        Sequence = -1,
                        Value = photo.FileName
                    };
                    extras.Serialize();
                    // ObjectSize is the source file's length in bytes, taken from the FileInfo.
                    extras = new PhotoExtras(ManagerForPhotoDB)
                   {
                       Identifier = PhotoExtrasIdentifier.ObjectSize,
                       PhotoId = photo.Id.Value,
                       Sequence = -1,
                       Value = info.Length
                   };
                    extras.Serialize();

                    // The enum value is stored as its integer, matching the Orientation set on the
                    // photo.
                    extras = new PhotoExtras(ManagerForPhotoDB)
                    {
                        Identifier = PhotoExtrasIdentifier.Orientation,
                        PhotoId = photo.Id.Value,
                        Sequence = -1,
                        Value = (int)photo.Orientation
                    };
                    extras.Serialize();

                    using (MemoryStream memStream = new MemoryStream())
                    {
                        // The encoding format comes from GetImageFormat, which receives the file
                        // info and ImageFormat.Jpeg as its second argument.
                        thumbnail.Save(memStream, GetImageFormat(info, ImageFormat.Jpeg));

                        extras = new PhotoExtras(ManagerForPhotoDB)
                        {
                            Identifier = PhotoExtrasIdentifier.Thumbnail,
                            PhotoId = photo.Id.Value,
                            Sequence = -1,
                            Value = memStream.ToArray()
                        };
                        // After this call, extras refers to the thumbnail row, whose Id later sets
                        // the PhotoExtras sequence.
                        extras.Serialize();

                    }
                    // The name is handed back only after every extras row has been written. If an
                    // earlier stage throws, the caller keeps its own IMG_9xxx name.
                    newFileName = fileName;

                    // Sequence counters are only updated after every extras row has been written.
                    errorCode = CreatePhotoError.ErrorOnPhotoSequenceSerialize;

                    // The cached sequence is raised before Serialize, so the in-memory Count has
                    // already grown even if Serialize then throws.
                    seq.Count++;
                    seq.Serialize();

                    // object/photo join sequence
                    PhotoSequence objectSeq = Array.Find(PhotoSequences, seqq => seqq != null && string.Equals(seqq.Name, "PhotoAlbumToPhotoJoin", StringComparison.OrdinalIgnoreCase));
                    // A missing join or extras sequence is skipped silently and does not change
                    // errorCode.
                    if (objectSeq != null)
                    {
                        objectSeq.Count++;
                        objectSeq.Serialize();
                    }

                    PhotoSequence extrasSeq = Array.Find(PhotoSequences, seqq => seqq != null && string.Equals(seqq.Name, "PhotoExtras", StringComparison.OrdinalIgnoreCase));
                    if (extrasSeq != null)
                    {
                        // The PhotoExtras sequence is set to the Id of the last extras row
                        // written, the thumbnail, rather than incremented.
                        extrasSeq.Count = Convert.ToInt32(extras.Id ?? 0);
                        extrasSeq.Serialize();
                    }

                    // Reaching this line means every stage completed without an exception.
                    errorCode = CreatePhotoError.None;
                }
                else
                {
                    errorCode = CreatePhotoError.NoSequences;
                }
            }
            catch (Evrefen.Serialization.Exceptions.DBException ex)
            {
                // errorCode keeps the stage that was set before the failure, which is what the
                // caller's prompt depends on.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, "Error on serialize photo");
                result = false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, "Unknown error on creting photo");
                result = false;
                errorCode = CreatePhotoError.UnknownException;
            }

            // A false result always comes with a non-None errorCode. A true result can come with
            // None or NoSequences.
            return result;
        }

        /// <summary>
        /// Shorthand for a non-recursive load of the given paths.
        /// </summary>
        public void LoadFiles(params string[] iPhoneStartupPath)
        {
            LoadFiles(false, iPhoneStartupPath);
        }

        /// <summary>
        /// A load is only scheduled when the list is empty, so later calls do not replace the path
        /// or recursion setting of a loaded list.
        /// </summary>
        public void LoadFiles(bool recursive, params string[] iPhoneStartupPath)
        {
            // The label is cleared even when no reload is scheduled. The next timer tick fills it
            // again.
            FilesCountLabel.Text = null;
            if (FilesListView.Items.Count == 0)
            {
                SearchFilesRecursive = recursive;
                IPhoneStartupPath = iPhoneStartupPath;
                LoadTimer.Start();
            }
        }
        /// <summary>
        /// Only the list view's display mode changes. Items and columns stay as they are.
        /// </summary>
        public override void SetFileView(View view)
        {
            FilesListView.View = view;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Each item's Tag holds its path on the phone, which preview and deletion read.
        /// </summary>
        private ListViewWithEmbeddedControls FilesListView;
        private ColumnHeader FileNameColumn;
        private ColumnHeader FileSizeColumn;
        private GlassButton UploadToIPhoneButton;
        private GlassButton DownloadFileFromIPhoneButton;
        /// <summary>
        /// The designer sets no Interval, so the Windows Forms default of 100 ms applies. The Tick
        /// handler stops the timer after one tick.
        /// </summary>
        private Timer LoadTimer;
        private FolderBrowserDialog DownloadBrowserDialog;
        /// <summary>
        /// Multiple selection is enabled in the designer, and the filter is set in
        /// Frame_CultureChanged.
        /// </summary>
        private OpenFileDialog UploadDialog;
        private ColumnHeader FileTypeColumn;
        private ContextMenuStrip FilesContextMenuStrip;
        private ToolStripMenuItem PreviewToolStripMenuItem;
        private ToolStripMenuItem DownloadToolStripMenuItem;
        private ToolStripMenuItem UploadToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private Label FilesCountLabel;
        /// <summary>
        /// Used only when exactly one item is downloaded.
        /// </summary>
        private SaveFileDialog DownloadFileDialog;
        /// <summary>
        /// Shows the file that OpenPicture receives.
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
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PictureControl));
            this.FilesListView = new Evrefen.Controls.ListViewWithEmbeddedControls();
            this.FileNameColumn = new System.Windows.Forms.ColumnHeader();
            this.FileSizeColumn = new System.Windows.Forms.ColumnHeader();
            this.FileTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.FilesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.DownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UploadToIPhoneButton = new Evrefen.Controls.GlassButton();
            this.DownloadFileFromIPhoneButton = new Evrefen.Controls.GlassButton();
            this.LoadTimer = new System.Windows.Forms.Timer(this.components);
            this.DownloadBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.UploadDialog = new System.Windows.Forms.OpenFileDialog();
            this.FilesCountLabel = new System.Windows.Forms.Label();
            this.DownloadFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.SendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DesktopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MyPictureMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EmailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PicturePreview = new Evrefen.IPhoneExplorer.Controls.PicturePreviewControl(this.Frame);
            this.FilesContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // FilesListView
            // 
            this.FilesListView.AllowDrop = true;
            this.FilesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                               | System.Windows.Forms.AnchorStyles.Left)
                                                                               | System.Windows.Forms.AnchorStyles.Right)));
            this.FilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FileNameColumn,
            this.FileSizeColumn,
            this.FileTypeColumn});
            this.FilesListView.ContextMenuStrip = this.FilesContextMenuStrip;
            this.FilesListView.Location = new System.Drawing.Point(3, 20);
            this.FilesListView.Name = "FilesListView";
            this.FilesListView.Size = new System.Drawing.Size(406, 412);
            this.FilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.FilesListView.TabIndex = 2;
            this.FilesListView.UseCompatibleStateImageBehavior = false;
            this.FilesListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.FilesListView_ColumnClick);
            this.FilesListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FilesListView_ItemDrag);
            this.FilesListView.SelectedIndexChanged += new System.EventHandler(this.FilesListView_SelectedIndexChanged);
            this.FilesListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragDrop);
            this.FilesListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragEnter);
            this.FilesListView.DragOver += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragOver);
            this.FilesListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PictureControl_KeyUp);
            this.FilesListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FilesListView_MouseClick);
            this.FilesListView.MouseHover += new System.EventHandler(this.FilesListView_MouseHover);
            // 
            // FileNameColumn
            // 
            this.FileNameColumn.Text = "File name";
            this.FileNameColumn.Width = 250;
            // 
            // FileSizeColumn
            // 
            this.FileSizeColumn.Text = "Size";
            this.FileSizeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FileSizeColumn.Width = 120;
            // 
            // FileTypeColumn
            // 
            this.FileTypeColumn.Text = "Type";
            this.FileTypeColumn.Width = 120;
            // 
            // FilesContextMenuStrip
            // 
            this.FilesContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PreviewToolStripMenuItem,
            this.toolStripSeparator1,
            this.SendToolStripMenuItem,
            this.DownloadToolStripMenuItem,
            this.UploadToolStripMenuItem,
            this.DeleteToolStripMenuItem,
            this.toolStripMenuItem1,
            this.RefreshToolStripMenuItem});
            this.FilesContextMenuStrip.Name = "FilesContextMenuStrip";
            this.FilesContextMenuStrip.Size = new System.Drawing.Size(171, 170);
            // 
            // PreviewToolStripMenuItem
            // 
            this.PreviewToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.Preview_16;
            this.PreviewToolStripMenuItem.Name = "PreviewToolStripMenuItem";
            this.PreviewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.PreviewToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.PreviewToolStripMenuItem.Text = "Preview";
            this.PreviewToolStripMenuItem.Click += new System.EventHandler(this.PreviewButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // DownloadToolStripMenuItem
            // 
            this.DownloadToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.undo16;
            this.DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
            this.DownloadToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.DownloadToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.DownloadToolStripMenuItem.Text = "Download";
            this.DownloadToolStripMenuItem.Click += new System.EventHandler(this.DownloadFromIPhoneButton_Click);
            // 
            // UploadToolStripMenuItem
            // 
            this.UploadToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.redo16;
            this.UploadToolStripMenuItem.Name = "UploadToolStripMenuItem";
            this.UploadToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.UploadToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.UploadToolStripMenuItem.Text = "Upload";
            this.UploadToolStripMenuItem.Click += new System.EventHandler(this.UploadToIPhoneButton_Click);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.delete16;
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.DeleteToolStripMenuItem.Text = "Delete";
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(167, 6);
            // 
            // RefreshToolStripMenuItem
            // 
            this.RefreshToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.refresh_16;
            this.RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
            this.RefreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.RefreshToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.RefreshToolStripMenuItem.Text = "Refresh";
            this.RefreshToolStripMenuItem.Click += new System.EventHandler(this.LoadTimer_Tick);
            // 
            // UploadToIPhoneButton
            // 
            this.UploadToIPhoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.UploadToIPhoneButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UploadToIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UploadToIPhoneButton.Location = new System.Drawing.Point(314, 435);
            this.UploadToIPhoneButton.Margin = new System.Windows.Forms.Padding(1);
            this.UploadToIPhoneButton.Name = "UploadToIPhoneButton";
            this.UploadToIPhoneButton.Padding = new System.Windows.Forms.Padding(2);
            this.UploadToIPhoneButton.Size = new System.Drawing.Size(150, 34);
            this.UploadToIPhoneButton.TabIndex = 3;
            this.UploadToIPhoneButton.Text = "» Upload Files »";
            this.UploadToIPhoneButton.Click += new System.EventHandler(this.UploadToIPhoneButton_Click);
            // 
            // DownloadFileFromIPhoneButton
            // 
            this.DownloadFileFromIPhoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DownloadFileFromIPhoneButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DownloadFileFromIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DownloadFileFromIPhoneButton.Location = new System.Drawing.Point(471, 435);
            this.DownloadFileFromIPhoneButton.Margin = new System.Windows.Forms.Padding(1);
            this.DownloadFileFromIPhoneButton.Name = "DownloadFileFromIPhoneButton";
            this.DownloadFileFromIPhoneButton.Padding = new System.Windows.Forms.Padding(2);
            this.DownloadFileFromIPhoneButton.Size = new System.Drawing.Size(155, 34);
            this.DownloadFileFromIPhoneButton.TabIndex = 4;
            this.DownloadFileFromIPhoneButton.Text = "» Download Files »";
            this.DownloadFileFromIPhoneButton.Click += new System.EventHandler(this.DownloadFromIPhoneButton_Click);
            // 
            // LoadTimer
            // 
            this.LoadTimer.Tick += new System.EventHandler(this.LoadTimer_Tick);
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
            this.SendToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DesktopMenuItem,
            this.MyPictureMenuItem,
            this.EmailToolStripMenuItem});
            this.SendToolStripMenuItem.Name = "sendToolStripMenuItem";
            this.SendToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.SendToolStripMenuItem.Text = "Send to";
            // 
            // DesktopMenuItem
            // 
            this.DesktopMenuItem.Name = "desktopMenuItem";
            this.DesktopMenuItem.Size = new System.Drawing.Size(152, 22);
            this.DesktopMenuItem.Text = "Desktop";
            this.DesktopMenuItem.Click += new System.EventHandler(this.desktopMenuItem_Click);
            // 
            // MyPictureMenuItem
            // 
            this.MyPictureMenuItem.Name = "photoMenuItem";
            this.MyPictureMenuItem.Size = new System.Drawing.Size(152, 22);
            this.MyPictureMenuItem.Text = "Photo";
            this.MyPictureMenuItem.Click += new System.EventHandler(this.photoMenuItem_Click);
            // 
            // EmailToolStripMenuItem
            // 
            this.EmailToolStripMenuItem.Name = "emailToolStripMenuItem";
            this.EmailToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.EmailToolStripMenuItem.Text = "Email";
            this.EmailToolStripMenuItem.Click += new System.EventHandler(this.emailToolStripMenuItem_Click);
            // 
            // PicturePreview
            // 
            this.PicturePreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                               | System.Windows.Forms.AnchorStyles.Right)));
            this.PicturePreview.Frame = null;
            this.PicturePreview.Location = new System.Drawing.Point(415, 20);
            this.PicturePreview.Name = "PicturePreview";
            this.PicturePreview.Size = new System.Drawing.Size(211, 411);
            this.PicturePreview.TabIndex = 7;
            // 
            // PictureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PicturePreview);
            this.Controls.Add(this.FilesCountLabel);
            this.Controls.Add(this.DownloadFileFromIPhoneButton);
            this.Controls.Add(this.FilesListView);
            this.Controls.Add(this.UploadToIPhoneButton);
            this.Name = "PictureControl";
            this.Size = new System.Drawing.Size(629, 473);
            this.Load += new System.EventHandler(this.PictureControl_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PictureControl_KeyUp);
            this.FilesContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Focusing the list on hover lets F5 and Ctrl+A reach the KeyUp handler without a click
        /// first.
        /// </summary>
        private void FilesListView_MouseHover(object sender, EventArgs e)
        {
            FilesListView.Focus();
        }

        #endregion

    }
}
