/*
 * Shows the videos of a connected device in a virtual list view and moves files between the
 * computer and the device. FillListViewAsync clears the view, disables the screen through
 * InProgress(true) and hands a MediaTransferContainer to GetMediaDataAsync. The result comes back
 * in UpdateUIMediaData, which stores the full list in _mediaDatas, fills the view and calls
 * InProgress(false). The search box filters _mediaDatas into a new data source, and
 * _searchBoxPreviewText and the gray fore color together mark when the box holds the placeholder.
 * Download, email and drag-out paths check the download allowance first and may trim the
 * selection; DownloadFinished then subtracts one use per loaded file, while button uploads
 * subtract one per queued file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.ShellLib;
using Evrefen.Controls;
using Evrefen.Controls.ObjectListView;
using Evrefen.Controls.ThemedControls;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.DataTransfer;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Properties;
using Evrefen.IDeviceManager.Resources;
using Evrefen.Shared.Data;
using TraceLevel = System.Diagnostics.TraceLevel;
using Image = System.Drawing.Image;
using MediaType = Evrefen.IDeviceLib.Data.MediaType;

namespace Evrefen.IDeviceManager.Controls
{
    [Limitation.Limitation]
    public partial class Video2Control : MultiMediaBaseControl, IMediaSearch
    {
        /// <summary>
        /// Raised through OnDataReloaded at the end of a load started with Reload true. Loads
        /// started with false, such as from LoadFiles, the search box or a delete, do not raise it.
        /// </summary>
        public event EventHandler DataReloaded;

        /// <summary>
        /// The complete result of the last load, never the filtered view. It is null before the
        /// first load and after ClearList, and SearchText_Changed takes null as the sign to start a
        /// load instead of filtering.
        /// </summary>
        private List<IMediaData> _mediaDatas;

        #region Constructors

        public Video2Control()
        {
            InitializeComponent();

            // This constructor has no frame, so no device events, culture handling or column
            // getters are wired.
            OnHideInfoStrip(EventArgs.Empty);
        }

        /// <summary>
        /// InitializeComponent must run first, because the culture handler and the column getters
        /// below use controls it creates and would hit null fields otherwise. The base class gets
        /// the frame and ListType.Video2.
        /// </summary>
        public Video2Control(Frame frame)
            : base(frame, ListType.Video2)
        {
            InitializeComponent();

            SearchTaskbox.IsCollapsible = false;
            
            // From here on the screen follows the device. A connect enables it and reloads; a
            // disconnect only disables it and keeps the rows, whose cell getters then return
            // blanks.
            frame.Device.Connected += Frame_IPhoneConnected;
            frame.Device.Disconnected += Frame_IPhoneDisconnected;
            frame.CultureChanged += Frame_CultureChanged;

            // Applies the localized texts once at construction. Later changes arrive through
            // CultureChanged.
            Frame_CultureChanged(null, EventArgs.Empty);
            // The empty-list message stays hidden until a load sets the loading text.
            FilesListView.EmptyListMsg = null;
            // These image lists hold the icons whose indexes GetRowImageIndex returns for the
            // Title column.
            FilesListView.View = View.Details;
            FilesListView.SmallImageList = IconManager.SmallImageList;
            FilesListView.LargeImageList = IconManager.LargeImageList;
            FilesListView.MouseMove += FilesListView_MouseMove;
            FilesListView.CellToolTipGetter += FilesListView_ItemMouseHover;
            // The getters run for each displayed cell, so every call reads the row object again.
            // GetRowText tells the columns apart by reference, not by header text.
            TitleColumn.ImageGetter += rowObject => GetRowImageIndex(rowObject, TitleColumn);
            TitleColumn.AspectGetter += rowObject => GetRowText(rowObject, TitleColumn);
            TimeColumn.AspectGetter += rowObject => GetRowText(rowObject, TimeColumn);
            ArtistColumn.AspectGetter += rowObject => GetRowText(rowObject, ArtistColumn);
            YearColumn.AspectGetter += rowObject => GetRowText(rowObject, YearColumn);
            GenreColumn.AspectGetter += rowObject => GetRowText(rowObject, GenreColumn);
            RatingColumn.ImageGetter += rowObject => GetRowImage(rowObject, RatingColumn);
            // The rating is sorted by the UserRating number, with 0 when there is no statistic.
            // The star picture comes from the ImageGetter.
            RatingColumn.AspectGetter += rowObject => rowObject is IMediaData ? ((IMediaData)rowObject).Statistic != null ? (int) ((IMediaData)rowObject).Statistic.UserRating : 0 : 0;
            // The size aspect is the raw byte count, so sorting is numeric. The converter on the
            // next line only formats it for display.
            FileSizeColumn.AspectGetter += rowObject => GetRowFileSize(rowObject, FileSizeColumn);
            FileSizeColumn.AspectToStringConverter += FileSizeToStringConverter;
            OnHideInfoStrip(EventArgs.Empty);
        }

        #endregion

        #region Protected
        
        /// <summary>
        ///  Raises the <see cref="E:DataReloaded"/> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        protected virtual void OnDataReloaded(EventArgs e)
        {
            // The handler is copied first so an unsubscribe between the check and the call cannot
            // leave it null.
            var handler = DataReloaded;
            if (handler != null) handler(this, e);
        }

        #endregion

        #region Events

        #region Controls

        /// <summary>
        /// Runs on each Load of the control. The email entry is shown only where
        /// CheckOutlookInstalled reports true, and a screen view plus a "Screen loaded" event go to
        /// the tracker.
        /// </summary>
        private void Video2Control_Load(object sender, EventArgs e)
        {
            EmailToolStripMenuItem.Visible = CheckOutlookInstalled();

            GoogleAnalytics.EasyTracker.GetTracker().SendView("Video");
            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Screen loaded", "Video", null, 0);
        }

        #endregion

        #region Frame

        /// <summary>
        /// Reads Frame.Device for the upload entries, so it is reached only from the frame
        /// constructor and the CultureChanged subscription. The parameterless constructor never
        /// calls it.
        /// </summary>
        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            TitleColumn.Text = Strings.Title;
            TimeColumn.Text = Strings.Time;
            ArtistColumn.Text = Strings.Artist;
            GenreColumn.Text = Strings.Genre;
            YearColumn.Text = Strings.Year;
            RatingColumn.Text = Strings.Rating;
            FileSizeColumn.Text = Strings.FileSize;
            DownloadBrowserDialog.Description = Strings.ExportFolderBrowserDialogDesc;
            PreviewToolStripMenuItem.Text = Strings.Preview;
            // Both buttons get the same "» text »" shape, e.g. "» Download »", one by
            // concatenation and one by FormatPlaceHolders.
            DownloadFileFromIPhoneButton.Text = "» " + Strings.Download + " »";
            UploadToIPhoneButton.Text = "» {0} »".FormatPlaceHolders(Strings.Upload);
            // Upload is shown only for devices that support video upload, and enabled only while
            // its manager is accessible.
            UploadToIPhoneButton.Visible = this.Frame.Device.SupportVideoUpload;
            // This value holds only until InProgress(false) runs after a load, which enables the
            // button regardless. The click handler checks the iManager again through
            // CheckForiManagerAndShowInfo.
            UploadToIPhoneButton.Enabled = this.Frame.Device.IManager.IsAccessible;
            UploadToolStripMenuItem.Text = Strings.Upload;
            UploadToolStripMenuItem.Visible = this.Frame.Device.SupportVideoUpload;
            UploadDialog.Filter = Strings.VideoFileOpenFilter;
            SendToolStripMenuItem.Text = Strings.SendTo;
            DesktopMenuItem.Text = Strings.Desktop;
            MyVideoMenuItem.Text = Strings.Video;
            EmailToolStripMenuItem.Text = Strings.EmailReceiver;
            DownloadToolStripMenuItem.Text = Strings.Download;
            RefreshToolStripMenuItem.Text = Strings.Refresh;
            DeleteToolStripMenuItem.Text = Strings.DeleteFolder;
            DownloadAllToolStripMenuItem.Text = Strings.DownloadAllItems;
            DownloadAllToolStripMenuItem1.Text = Strings.DownloadAllItems;
            DownloadSelectedToolStripMenuItem.Text = Strings.DownloadSelectedItem;
            DownloadSelectedToolStripMenuItem1.Text = Strings.DownloadSelectedItem;

            // If the box still shows the old placeholder or is blank, it is replaced by the
            // placeholder in the new language. Text the user typed is kept, but the stored
            // placeholder is still renewed so Enter and Leave compare against the current wording.
            if (string.Equals(_searchBoxPreviewText, SearchTextBox.Text) || ExtensionMethods.IsNullOrTrimmedEmpty(SearchTextBox.Text))
            {
                SearchTextBox.ForeColor = SEARCH_DEFAULT_COLOR;
                // The placeholder joins the four localized labels with slashes, naming the fields
                // the search matches.
                _searchBoxPreviewText = "{0} / {1} / {2} / {3}".FormatPlaceHolders(Strings.Title, Strings.Artist, Strings.Genre, Strings.Year);
                SearchTextBox.Text = _searchBoxPreviewText;
            }
            else
            {
                _searchBoxPreviewText = "{0} / {1} / {2} / {3}".FormatPlaceHolders(Strings.Title, Strings.Artist, Strings.Genre, Strings.Year);
            }

            SearchTaskbox.HeaderText = Strings.Search;
            // GetItemCount counts the rows the list view holds, so while a search is active this
            // is the filtered count.
            FilesCountLabel.Text = Strings.FilesCount.Format(FilesListView.GetItemCount());
        }

        private void Frame_IPhoneConnected(object sender, ConnectEventArgs e)
        {
            // Each connection enables the screen again and forces a reload from the device.
            Enabled = true;
            // Passing true sends Reload to GetMediaData, and a finish without an exception then
            // raises DataReloaded.
            FillListViewAsync(true);
        }

        private void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args)
        {
            // After a disconnect the whole screen is disabled.
            Enabled = false;
        }

        #endregion

        #region Buttons

        private void DownloadFromIPhoneButton_Click(object sender, EventArgs e)
        {
            // Both the button and the Download entry of the files menu open the button's own menu.
            // It appears 5 pixels in from the button's left edge and 5 pixels above its bottom;
            // with the designer height of 34 that is point (5, 29).
            DownloadFileFromIPhoneButton.ContextMenuStrip.Show(DownloadFileFromIPhoneButton, new Point(5, DownloadFileFromIPhoneButton.Height - 5));
        }

        /// <summary>
        /// Shared by the All entry in the button's menu and the All entry in the files context
        /// menu. Unlike the selected path, it does no selection trimming, because it takes every
        /// object the list view holds.
        /// </summary>
        private void DownloadAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
               
                // The limit is checked before any dialog, so no folder prompt appears once
                // downloads are used up.
                if (IsLimitReached(LimitationType.Download, GetType(), true)) return;

                // The default folder is only set while none is chosen, so a folder the user picked
                // stays for later downloads. If the shell lookup of the video folder throws, My
                // Pictures is used.
                if (ExtensionMethods.IsNullOrTrimmedEmpty(DownloadBrowserDialog.SelectedPath))
                {
                    try
                    {
                        DownloadBrowserDialog.SelectedPath = ShellFunctions.GetSpecialFolderPath(ShellApi.CSIDL.CSIDL_MYVIDEO);
                    }
                    catch
                    {
                        DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                    }
                }

                // Cancel returns before the wait cursor is set, so there is nothing to restore.
                if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }

                Cursor = Cursors.WaitCursor;

                IList<string> files = new List<string>();
                IDictionary<string, string> mappedTempFiles = new Dictionary<string, string>();
                // Items whose source path comes back empty are skipped. When two items give the
                // same path, the path is listed twice, but only the first temp file is kept for it
                // in the map.
                foreach (IMediaData item in FilesListView.Objects)
                {
                    string tempFile;
                    // GetSourceFile returns the path to fetch and, through tempFile, a second
                    // path. That second path travels to DownloadFilesAsync in the map, keyed by
                    // the first.
                    var file = GetSourceFile(item, out tempFile);

                    if (!ExtensionMethods.IsNullOrTrimmedEmpty(file))
                    {
                        files.Add(file);

                        if (!mappedTempFiles.ContainsKey(file))
                        {
                            mappedTempFiles.Add(file, tempFile);
                        }
                    }
                }

                // DownloadFinished is the callback, so the allowance is reduced only for files
                // that actually loaded.
                DownloadFilesAsync(files, DownloadBrowserDialog.SelectedPath, true, DownloadFinished, mappedTempFiles);
            }
            catch (Exception ex)
            {
                // Failures here are written to the trace only; the user sees no message.
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Shared by both Selected entries. An empty selection is refused with a warning before the
        /// allowance is checked, so it uses none of it.
        /// </summary>
        private void DownloadSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FilesListView.SelectedObjects.Count == 0)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                
                if (IsLimitReached(LimitationType.Download, GetType(), true)) return;
                // This runs before SelectedObjects is counted, so the single or multiple branch
                // below sees the selection this call leaves.
                if (IsLimited()) UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);
                // More than one selection asks for a folder and keeps the source names. Exactly
                // one selection uses a save dialog, so the user can name the file.
                if (FilesListView.SelectedObjects.Count > 1)
                {
                    // The multi-file path shares the folder browser, and the folder it remembers,
                    // with Download All.
                    if (ExtensionMethods.IsNullOrTrimmedEmpty(DownloadBrowserDialog.SelectedPath))
                    {
                        try
                        {
                            DownloadBrowserDialog.SelectedPath = ShellFunctions.GetSpecialFolderPath(ShellApi.CSIDL.CSIDL_MYVIDEO);
                        }
                        catch
                        {
                            DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                        }
                    }

                    if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    Cursor = Cursors.WaitCursor;

                    IList<string> files = new List<string>();
                    IDictionary<string, string> mappedTempFiles = new Dictionary<string, string>();
                    foreach (IMediaData item in FilesListView.SelectedObjects)
                    {
                        string tempFile;
                        var file = GetSourceFile(item, out tempFile);

                        if (!ExtensionMethods.IsNullOrTrimmedEmpty(file))
                        {
                            files.Add(file);

                            if (!mappedTempFiles.ContainsKey(file))
                            {
                                mappedTempFiles.Add(file, tempFile);
                            }
                        }
                    }

                    DownloadFilesAsync(files, DownloadBrowserDialog.SelectedPath, true, DownloadFinished, mappedTempFiles);
                    return;
                }

                // Reached with one selected item, or with none when the trimming above removed
                // them all; the null check covers that case.
                var song = FilesListView.SelectedObject as IMediaData;

                if (song == null) return;
                // A user-disabled item is refused with the FileNotFound message naming its title.
                if (song.IsUserDisabled)
                {
                    MessageBox.Show(this, Strings.FileNotFound.FormatPlaceHolders(song.Title), Strings.Info, MessageBoxButtons.OK);
                    return;
                }
                // Items without a file have nothing to download and are dropped silently.
                if (song.File == null) return;

                // The single-file dialog keeps its own start folder, separate from the folder
                // browser's path, with the same Videos then My Pictures fallback.
                if (ExtensionMethods.IsNullOrTrimmedEmpty(DownloadFileDialog.InitialDirectory))
                {
                    try
                    {
                        DownloadFileDialog.InitialDirectory = ShellFunctions.GetSpecialFolderPath(ShellApi.CSIDL.CSIDL_MYVIDEO);
                    }
                    catch
                    {
                        DownloadFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                    }
                }

                DownloadFileDialog.FileName = CreateFileName(song);
                // The extension comes from the device file, so the save dialog defaults to that
                // type and the filter text is filled with it too.
                DownloadFileDialog.DefaultExt = song.File.Extension;
                DownloadFileDialog.Filter = Strings.VideoDownloadFileOpenFilter.FormatPlaceHolders(song.File.Extension);
                // With the prompt off, choosing an existing file raises no overwrite question in
                // the dialog.
                DownloadFileDialog.OverwritePrompt = false;

                // The title is used when CreateFileName yields nothing or "---".
                if (string.IsNullOrEmpty(DownloadFileDialog.FileName) || DownloadFileDialog.FileName.Equals("---"))
                {
                    DownloadFileDialog.FileName = song.Title;
                }

                if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }

                Cursor = Cursors.WaitCursor;

                DownloadFileAsync(song, DownloadFileDialog.FileName, true, DownloadFinished, true);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// The iManager check comes first, then the upload limit, then the file dialog. A user
        /// without the app or without allowance therefore never picks files.
        /// </summary>
        private async void UploadToIPhoneButton_Click(object sender, EventArgs e)
        {
            if (!CheckForiManagerAndShowInfo())
            {
                return;
            }

            if (IsLimitReached(LimitationType.Upload, GetType(), true)) return;
            if (UploadDialog.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                // From here the list, search, menu and both buttons stay disabled until the
                // finally block calls InProgress(false).
                InProgress(true);

                var files = new List<string>();
                foreach (var file in UploadDialog.FileNames)
                {
                    // With no upload limit provider, every chosen file is queued and nothing is
                    // subtracted.
                    if (GetLimitProvider(LimitationType.Upload) != null)
                    {
                       
                        // Each chosen file uses one upload from the allowance as it is queued,
                        // before any transfer runs. With 2 uploads left and 5 files chosen, only
                        // the first 2 are sent.
                        if (GetLimit(LimitationType.Upload, GetType()).AvailableCount == 0) break;
                        GetLimitProvider(LimitationType.Upload).Subtract(GetType());
                    }

                    files.Add(file);
                }

                // Nothing is queued when the allowance was already used up. The finally block
                // still runs, so the screen is re-enabled.
                if (files.Count == 0)
                {
                   
                    return;
                }

                var transfer = new FileTransfer(Frame);

                // UploadStatus is subscribed before sending starts, so progress for the first file
                // is not missed.
                transfer.Uploading += UploadStatus;

                // The first message has no file name yet. UploadStatus replaces it per file.
                OnUploading(new EventArgs<string>(Strings.UploadFile.FormatPlaceHolders(null)));

                // The await keeps the window responsive. The rest of the method, finally block
                // included, continues once every file is sent or an exception is thrown.
                await transfer.SendFilesAsync(files);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                // Unlike a drop, an upload from the button does not reload the list afterwards.
                OnLoaded(EventArgs.Empty);
                this.Cursor = Cursors.Default;
                this.InProgress(false);
            }
        }

        /// <summary>
        /// Handles FileTransfer.Uploading for both the button and the drop path. It only forwards
        /// text and progress through OnUploading and OnUploadDownloadProgress.
        /// </summary>
        private void UploadStatus(object sender, TransferFile file)
        {
            try
            {
                // A null transfer file gives no progress to report.
                if (file == null)
                {
                    return;
                }

                // Only the name is shown, e.g. "C:\Videos\clip.mp4" gives "clip.mp4".
                var fileName = Path.GetFileName(file.FilePath);

                OnUploading(new EventArgs<string>(Strings.UploadFile.FormatPlaceHolders(fileName)));
                // Progress is reported by file number out of the total file count.
                OnUploadDownloadProgress(new EventArgs<string, ProgressEventArgs>(Strings.UploadFile.FormatPlaceHolders(fileName), new ProgressEventArgs(file.FileNumber, file.TotalFileCount, 0)));
            }
            catch (Exception ex)
            {
                // Errors are traced without a source object and do not propagate into the
                // transfer.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Also reached by double-click and the Preview entry. No allowance check or trimming
        /// happens here, unlike the other download paths.
        /// </summary>
        private void PreviewButton_Click(object sender, EventArgs e)
        {
            // A preview downloads the selected items into the user's custom temp path.
            DownloadFilesAsync<IMediaData>(FilesListView.SelectedObjects, Frame.UserSettings.CustomTempPath, true, DownloadForPreviewFinished, false, false);
        }

        #endregion

        #region FilesListView

        /// <summary>
        /// InitializeComponent wires this handler to KeyUp of both the control and the list view,
        /// so F5 and Ctrl+A work from either.
        /// </summary>
        private void Video2Control_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                RefreshToolStripMenuItem_Click(sender, e);
                return;
            }

            // Ctrl+A selects every loaded item from _mediaDatas, not only the rows the search is
            // showing.
            if (e.KeyCode == Keys.A && e.Control)
            {
                FilesListView.SelectObjects(_mediaDatas);
            }
        }

        /// <summary>
        /// Only a right click updates these entries. Their Enabled values stay as they were until
        /// the next right click or InProgress call.
        /// </summary>
        private void FilesListView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The preview and download entries follow the selection each time the menu is
                // opened.
                var hasSelectedItems = FilesListView.SelectedObjects.Count > 0;
                PreviewToolStripMenuItem.Enabled = hasSelectedItems;
                DownloadFileFromIPhoneButton.Enabled = hasSelectedItems;
                DownloadToolStripMenuItem.Enabled = hasSelectedItems;
            }
        }

        /// <summary>
        /// Dragging rows out counts as a download, so it gets the same limit check and selection
        /// trimming as the menu downloads before ItemDrag starts.
        /// </summary>
        private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (IsLimitReached(LimitationType.Download, GetType(), true)) return;
            if (IsLimited()) UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);
            ItemDrag<IMediaData>(FilesListView, GetType(), false);
        }

        /// <summary>
        /// Only file drops are accepted. Any other data gets the None effect, which the drop
        /// handler then rejects.
        /// </summary>
        private void FilesListView_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// DragEnter and DragOver apply the same rule, so the effect does not change while the
        /// pointer moves over the list.
        /// </summary>
        private void FilesListView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private async void FilesListView_DragDrop(object sender, DragEventArgs e)
        {
            // Data of type FileDragDropHelper is rejected here, and so is any drop whose effect
            // was not set to Copy by DragEnter or DragOver for a file drop.
            if (e.Data is FileDragDropHelper || e.Effect != DragDropEffects.Copy)
            {
                return;
            }

            try
            {
                // Accepted drops carry an array of file paths, read without format conversion.
                var files = (string[])e.Data.GetData(DataFormats.FileDrop, false);

                // Unlike the button, a drop skips the iManager check and the upload allowance and
                // goes straight to sending.
                var transfer = new FileTransfer(Frame);

                transfer.Uploading += UploadStatus;

                OnUploading(new EventArgs<string>(Strings.UploadFile.FormatPlaceHolders(null)));

                await transfer.SendFilesAsync(files);

                // A reload follows the drop so the uploaded videos appear in the list.
                FillListViewAsync(true);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// The list is reloaded, with Reload false, only when DeleteFile reports true.
        /// </summary>
        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DeleteFile(FilesListView))
            {
                FillListViewAsync(false);
            }
        }

        private void FilesListView_MouseHover(object sender, EventArgs e)
        {
            // Focus follows the mouse so the list's key shortcuts work without a click first.
            FilesListView.Focus();
        }
        
        #endregion

        #region SearchTextBox
        
        /// <summary>
        /// The gray fore color marks the box as holding the placeholder rather than a query. Text
        /// set while it is gray does not filter the list, which is why every caller sets ForeColor
        /// before Text.
        /// </summary>
        private void SearchText_Changed(object sender, EventArgs e)
        {
            if (SearchTextBox.ForeColor == SEARCH_DEFAULT_COLOR)
            {
                return;
            }

            // A null _mediaDatas means no load has completed or the list was cleared, so there is
            // nothing to filter and a fresh load is started instead.
            if (_mediaDatas != null)
            {
                // Case-insensitive substring match over Title, Artist, Genre and Year. Null fields
                // never match. The year is compared as invariant digits, so 2009 matches "200" or
                // "09". The filter builds a new data source over the matches and leaves
                // _mediaDatas whole.
                FilesListView.VirtualListDataSource = new VirtualListDataSource<IMediaData>(FilesListView, _mediaDatas.FindAll(m => (m.Title != null && m.Title.IndexOf(SearchTextBox.Text, StringComparison.InvariantCultureIgnoreCase) > -1)
                                                                                                                  || (m.Artist != null && m.Artist.IndexOf(SearchTextBox.Text, StringComparison.InvariantCultureIgnoreCase) > -1)
                                                                                                                  || (m.Genre != null && m.Genre.IndexOf(SearchTextBox.Text, StringComparison.InvariantCultureIgnoreCase) > -1)
                                                                                                                  || (m.Year != null && SearchTextBox.Text.Length > 0 && m.Year.Value.ToString(CultureInfo.InvariantCulture).IndexOf(SearchTextBox.Text, StringComparison.InvariantCultureIgnoreCase) > -1)));
            }
            else
            {
                FillListViewAsync(false);
            }

            // With an empty query, IndexOf of "" is 0, so every item with a non-null Title, Artist
            // or Genre stays. The Year test is skipped by its length check, so an item with only a
            // year drops out.
            FilesCountLabel.Text = Strings.FilesCount.Format(FilesListView.GetItemCount());
        }

        /// <summary>
        /// Refresh and F5 both reload from the device with Reload true.
        /// </summary>
        private void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillListViewAsync(true);
        }

        private void FilesListView_DoubleClick(object sender, EventArgs e)
        {
            PreviewButton_Click(sender, e);
        }

        private void SearchTextBox_Enter(object sender, EventArgs e)
        {
            // The color is switched back before the placeholder is cleared, so clearing it runs
            // the filter as a real edit.
            SearchTextBox.ForeColor = SystemColors.WindowText;
            // Only the exact placeholder is cleared; text the user typed stays when focus comes
            // back.
            if (_searchBoxPreviewText == SearchTextBox.Text)
            {
                SearchTextBox.Text = null;
            }
        }

        private void SearchTextBox_Leave(object sender, EventArgs e)
        {
            if (_searchBoxPreviewText == SearchTextBox.Text || ExtensionMethods.IsNullOrTrimmedEmpty(SearchTextBox.Text))
            {
                // ForeColor goes gray before the placeholder is written, so the TextChanged raised
                // by the next line is ignored by the filter.
                SearchTextBox.ForeColor = SEARCH_DEFAULT_COLOR;
                SearchTextBox.Text = _searchBoxPreviewText;
            }
        }

        #endregion

        #region ContextMenuStrip

        /// <summary>
        /// Sends the selection to the desktop without a dialog.
        /// </summary>
        private void DesktopMenuItem_Click(object sender, EventArgs e)
        {
            CheckForLimitReachedBeforeDownload(Environment.SpecialFolder.DesktopDirectory);
        }

        private void MyPictureMenuItem_Click(object sender, EventArgs e)
        {
            // This item sends to the Videos folder despite the handler's name.
            CheckForLimitReachedBeforeDownload(Environment.SpecialFolder.MyVideos);
        }

        /// <summary>
        /// Email counts as a download, so the limit check and trimming run before
        /// SendListItemsPerEmail.
        /// </summary>
        private void EmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsLimitReached(LimitationType.Download, GetType(), true)) return;
            if (IsLimited()) UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);

            SendListItemsPerEmail<IMediaData>(FilesListView);
        }

        #endregion
        #endregion

        #region Overrides


        /// <summary>
        /// Downloads the finished.
        /// </summary>
        /// <param name="result">The result.</param>
        protected override void DownloadFinished(TransferResult result)
        {
            // The base handling runs first, and the allowance is reduced afterwards from
            // result.Loaded.
            base.DownloadFinished(result);

            if (IsLimited())
            {
                // The download allowance is reduced once per file in result.Loaded, after the
                // transfer. If 3 of 5 files load, 3 are subtracted.
                for (var i = 0; i < result.Loaded.Count; i++)
                {                    
                    // Without a provider nothing is subtracted, even though IsLimited returned
                    // true.
                    if (GetLimitProvider(LimitationType.Download) != null)
                    {
                        GetLimitProvider(LimitationType.Download).Subtract(GetType());
                    }
                }
            }
        }

        #endregion
       
        #region Public
        
        public void LoadFiles()
        {
            // A load starts only while the view is empty, so showing the screen again does not
            // query the device a second time.
            if (FilesListView.GetItemCount() == 0)
            {
                FillListViewAsync(false);
            }
        }

        public void ClearList()
        {
            // The list is emptied in place before the reference is dropped. The list view's data
            // source may hold the same instance, so it is emptied too. The source is then rebuilt
            // from null.
            if (_mediaDatas != null)
            {
                _mediaDatas.Clear();
            }
            _mediaDatas = null;
            FilesListView.VirtualListDataSource = new VirtualListDataSource<IMediaData>(FilesListView, _mediaDatas);
        }

        public override void SetFileView(View view)
        {
            FilesListView.View = view;
        }

        /// <summary>
        /// The device's videos; the search box filters the loaded list.
        /// </summary>
        public MediaSearchCriterias SearchCriterias
        {
            // Each read builds a new criteria object asking for movies, music videos and TV shows.
            // GetMediaData receives it through the container.
            get { return new MediaSearchCriterias { MediaTypes = new[] { MediaType.Movie, MediaType.MusicVideo, MediaType.TVShow } }; }
        }

        #endregion

        #region Private

        /// <summary>
        /// Videos reach the device through the iManager app; without it the user is told so.
        /// </summary>
        private bool CheckForiManagerAndShowInfo()
        {
            // An accessible app returns true with no message. Otherwise an info box explains the
            // need, and false stops the caller.
            if (Frame.Device.IManager.IsAccessible)
                return true;
            MessageBox.Show(this, Strings.ERROR_iManagerAppNotFound, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        private void CheckForLimitReachedBeforeDownload(Environment.SpecialFolder target)
        {
            if (IsLimitReached(LimitationType.Download, GetType(), true)) return;

            // Trimming runs after the limit check, so an exhausted allowance returns before the
            // selection changes.
            if (IsLimited()) UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);
                
            // Downloads go straight to the given special folder without a dialog.
            DownloadFilesAsync<IMediaData>(FilesListView.SelectedObjects, target, false, DownloadFinished, false);
        }

        private void FillListViewAsync(bool reload)
        {
            // The old rows are cleared first, so stale entries never show alongside the loading
            // message.
            ClearList();
            FilesListView.EmptyListMsg = Strings.LoadingVideos;
            // InProgress(true) disables the list, search, menu and buttons until UpdateUIMediaData
            // calls InProgress(false).
            InProgress(true);
            
            // The device and search criteria travel in the container, so the loader works only
            // from its argument and not from control state.
            var container = new MediaTransferContainer(this.Frame.Device, this.SearchCriterias) {Reload = reload};
            
            // UpdateUIMediaData receives the AsyncResult that GetMediaDataAsync builds, together
            // with its Argument.
            AsyncExecutionFinishedCallback<MediaTransferContainer, List<IMediaData>>
                .Execute(GetMediaDataAsync, container, UpdateUIMediaData);
        }

        private AsyncResult<MediaTransferContainer, List<IMediaData>> GetMediaDataAsync(MediaTransferContainer argument)
        {
            // Result starts as an empty list and every failure is stored in Exception instead of
            // being thrown. The UI callback therefore always gets a non-null list.
            AsyncResult<MediaTransferContainer, List<IMediaData>> result = new AsyncResult<MediaTransferContainer, List<IMediaData>> {Argument = argument, Result = new List<IMediaData>()};

            // A null container yields an empty list and no exception.
            if (argument == null)
            {
                return result;
            }

            try
            {
                // When the media database is not accessible, its copied file is deleted and a
                // DataException carries the message out.
                if (!argument.Device.MultiMedia.IsAccessible)
                {
                    DeleteTempFile(argument.Device.MultiMedia.CopyOfDatabaseFile);
                    result.Exception = new DataException(Strings.CouldNotConnectToDatabase);
                    return result;
                }

                // The search criteria and the Reload flag go to the device unchanged.
                var list = argument.Device.MultiMedia.GetMediaData(argument.SearchCriteria, argument.Reload);

                // A null list from the device leaves the empty result in place.
                if (list != null)
                {
                    result.Result.Clear();
                    result.Result.AddRange(list);
                }
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }

            return result;
        }

        private void UpdateUIMediaData(AsyncResult<MediaTransferContainer, List<IMediaData>> result)
        {
            try
            {
                // The list is stored before InProgress(false) runs in finally. The search reset
                // there then filters this stored list instead of starting another load.
                _mediaDatas = result.Result;

                FillView(_mediaDatas);
                
                // DataReloaded is raised only for a reload that finished without an exception.
                if (result.Exception != null)
                {
                    Trace.WriteLine(null, TraceLevel.Error, result.Exception);
                }
                else if (result.Argument.Reload)
                {
                    OnDataReloaded(EventArgs.Empty);
                }

                // A dialog is shown only for a DataException with a non-blank reason. Other errors
                // are only traced.
                if (result.Exception is DataException && !ExtensionMethods.IsNullOrTrimmedEmpty(result.FailureReasonMessage))
                {
                    MessageBox.Show(this, result.FailureReasonMessage, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                // The finally block re-enables the screen even when the result could not be shown.
                InProgress(false);
            }
        }

        /// <summary>
        /// Shows the full list it is given, with no search applied.
        /// </summary>
        private void FillView(List<IMediaData> mediaDatas)
        {
            // A null list is shown as an empty list with a count of zero.
            if (mediaDatas == null)
            {
                mediaDatas = new List<IMediaData>();
            }

            FilesListView.VirtualListDataSource = new VirtualListDataSource<IMediaData>(FilesListView, mediaDatas);
           
            // The count comes from the list passed in, not from the view.
            FilesCountLabel.Text = Strings.FilesCount.Format(mediaDatas.Count);
        }

        /// <summary>
        /// Title and Artist are returned as they are and may be null.
        /// </summary>
        private string GetRowText(object mediaDataObject, OLVColumn column)
        {
            // Once the device is disconnected, every cell getter returns an empty value, so rows
            // render blank and device data is not read.
            if (!(mediaDataObject is IMediaData) || !this.Frame.Device.IsConnected) return string.Empty;

            var mediaData = (IMediaData)mediaDataObject;

            if (column == TitleColumn)
            {
                return mediaData.Title;
            }

            if (column == TimeColumn)
            {
                return mediaData.TotalTime.ToString("mm:ss");
            }

            if (column == ArtistColumn)
            {
                return mediaData.Artist;
            }

            // Year is nullable, so the lifted comparison is false for both null and 0, and either
            // shows as a blank cell.
            if (column == YearColumn && mediaData.Year > 0)
            {
                // A Year of 2009 shows as "2009".
                return mediaData.Year.ToString();
            }

            // The genre name comes from the GetGenre object; a null genre falls through to the
            // empty string.
            if (column == GenreColumn && mediaData.GetGenre() != null)
            {
                return mediaData.GetGenre().Name;
            }

            if (column == FileSizeColumn && mediaData.File != null)
            {
                return this.Frame.GetFormatedFileSize(mediaData.File.Size, true);
            }

            return string.Empty;
        }

        /// <summary>
        /// A numeric aspect for sorting. A disconnected device, a non-media row or a missing file
        /// all give 0, so such rows sort with the smallest.
        /// </summary>
        private ulong GetRowFileSize(object mediaDataObject, OLVColumn column)
        {
            var mediaData = mediaDataObject as IMediaData;
            
            if (mediaData == null || !this.Frame.Device.IsConnected) return 0UL;

            if (column == FileSizeColumn && mediaData.File != null)
            {
                return mediaData.File.Size;
            }

            return 0UL;
        }

        private Image GetRowImage(object mediaDataObject, OLVColumn column)
        {
            // Returning null leaves the cell without a picture.
            if (!(mediaDataObject is IMediaData) || !this.Frame.Device.IsConnected) return null;

            var mediaData = (IMediaData)mediaDataObject;

            if (column == RatingColumn && mediaData.Statistic != null)
            {
                // Any rating outside one to five stars, including none, draws the empty-star
                // picture.
                switch (mediaData.Statistic.UserStars)
                {
                    case Star.Star_1:
                        return Properties.Resources._1Star_16;
                    case Star.Star_2:
                        return Properties.Resources._2Stars_16;
                    case Star.Star_3:
                        return Properties.Resources._3Stars_16;
                    case Star.Star_4:
                        return Properties.Resources._4Stars_16;
                    case Star.Star_5:
                        return Properties.Resources._5Stars_16;
                    default:
                        return Properties.Resources._0Stars_16;
                }
            }

            return null;
        }

        /// <summary>
        /// Returning -1 means no icon is drawn from the image lists.
        /// </summary>
        private int GetRowImageIndex(object mediaDataObject, OLVColumn column)
        {
            if (!(mediaDataObject is IMediaData) || !this.Frame.Device.IsConnected)
            {
                return -1;
            }

            var mediaData = (IMediaData)mediaDataObject;

            if (column == TitleColumn)
            {
                // A missing file passes a null name to the icon lookup instead of throwing here.
                return GetImageIndexForFile(mediaData.File?.Name);
            }

            return -1;
        }

        /// <summary>
        /// Called with true when a load or upload starts and with false when it ends. Only the
        /// false call touches the search box, the empty-list message and the listeners, and it does
        /// so before the controls are enabled again.
        /// </summary>
        private void InProgress(bool running)
        {
            if (!running)
            {
                // Clearing the text and then running the Leave logic resets any search and puts
                // the gray placeholder back, so a finished load is shown unfiltered.
                SearchTextBox.Text = null;
                SearchTextBox_Leave(null, EventArgs.Empty);

                FilesListView.EmptyListMsg = null;

                // Listeners learn that the busy state has ended, through an Uploaded event with
                // null text and a Loaded event.
                OnUploaded(new EventArgs<string>(null));
                OnLoaded(EventArgs.Empty);
            }

            FilesListView.Enabled = !running;
            SearchTaskbox.Enabled = !running;
            FilesContextMenuStrip.Enabled = !running;
            UploadToIPhoneButton.Enabled = !running;
            DownloadFileFromIPhoneButton.Enabled = !running;
            // The cursor follows the busy state in both directions, which also undoes the wait
            // cursor set by the handlers.
            Cursor = running ? Cursors.WaitCursor : Cursors.Default;
        }

        #endregion


        #region Auto generated code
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Video2Control));
            this.FilesCountLabel = new System.Windows.Forms.Label();
            this.DownloadFileFromIPhoneButton = new Evrefen.Controls.GlassButton();
            this.DownloadMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.FilesListView = new Evrefen.Controls.ObjectListView.VirtualObjectListView();
            this.TitleColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
            this.TimeColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
            this.ArtistColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
            this.GenreColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
            this.YearColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
            this.RatingColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
            this.FileSizeColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
            this.FilesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DesktopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MyVideoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EmailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadAllToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadSelectedToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.UploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.UploadDialog = new System.Windows.Forms.OpenFileDialog();
            this.DownloadBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SearchTaskbox = new Evrefen.Controls.ThemedControls.TaskboxSpecial();
            this.SearchTextBox = new System.Windows.Forms.TextBox();
            this.UploadToIPhoneButton = new Evrefen.Controls.GlassButton();
            this.DownloadMenuStrip.SuspendLayout();
            this.DownloadAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.FilesListView)).BeginInit();
            this.FilesContextMenuStrip.SuspendLayout();
            this.SearchTaskbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // FilesCountLabel
            // 
            this.FilesCountLabel.AutoSize = true;
            this.FilesCountLabel.ForeColor = System.Drawing.Color.White;
            this.FilesCountLabel.Location = new System.Drawing.Point(1, 4);
            this.FilesCountLabel.Name = "FilesCountLabel";
            this.FilesCountLabel.Size = new System.Drawing.Size(68, 13);
            this.FilesCountLabel.TabIndex = 17;
            this.FilesCountLabel.Text = "Count of files";
            // 
            // DownloadFileFromIPhoneButton
            // 
            this.DownloadFileFromIPhoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DownloadFileFromIPhoneButton.ContextMenuStrip = this.DownloadMenuStrip;
            this.DownloadFileFromIPhoneButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DownloadFileFromIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DownloadFileFromIPhoneButton.Location = new System.Drawing.Point(491, 397);
            this.DownloadFileFromIPhoneButton.Margin = new System.Windows.Forms.Padding(1);
            this.DownloadFileFromIPhoneButton.Name = "DownloadFileFromIPhoneButton";
            this.DownloadFileFromIPhoneButton.Padding = new System.Windows.Forms.Padding(2);
            this.DownloadFileFromIPhoneButton.Size = new System.Drawing.Size(155, 34);
            this.DownloadFileFromIPhoneButton.TabIndex = 16;
            this.DownloadFileFromIPhoneButton.Text = "» Download Files »";
            this.DownloadFileFromIPhoneButton.Click += new System.EventHandler(this.DownloadFromIPhoneButton_Click);
            // 
            // DownloadMenuStrip
            // 
            this.DownloadMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DownloadAllToolStripMenuItem,
            this.DownloadSelectedToolStripMenuItem});
            this.DownloadMenuStrip.Name = "DownloadMenuStrip";
            this.DownloadMenuStrip.Size = new System.Drawing.Size(119, 48);
            // 
            // DownloadAllToolStripMenuItem
            // 
            this.DownloadAllToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.undo16;
            this.DownloadAllToolStripMenuItem.Name = "DownloadAllToolStripMenuItem";
            this.DownloadAllToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.DownloadAllToolStripMenuItem.Text = "All";
            this.DownloadAllToolStripMenuItem.Click += new System.EventHandler(this.DownloadAllToolStripMenuItem_Click);
            // 
            // DownloadSelectedToolStripMenuItem
            // 
            this.DownloadSelectedToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.undo16;
            this.DownloadSelectedToolStripMenuItem.Name = "DownloadSelectedToolStripMenuItem";
            this.DownloadSelectedToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.DownloadSelectedToolStripMenuItem.Text = "Selected";
            this.DownloadSelectedToolStripMenuItem.Click += new System.EventHandler(this.DownloadSelectedToolStripMenuItem_Click);
            // 
            // FilesListView
            // 
            this.FilesListView.AllowDrop = true;
            this.FilesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.FilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.TitleColumn,
            this.TimeColumn,
            this.ArtistColumn,
            this.GenreColumn,
            this.YearColumn,
            this.RatingColumn,
            this.FileSizeColumn});
            this.FilesListView.ContextMenuStrip = this.FilesContextMenuStrip;
            this.FilesListView.EmptyListMsg = "No items found";
            this.FilesListView.FullRowSelect = true;
            this.FilesListView.Location = new System.Drawing.Point(4, 19);
            this.FilesListView.Name = "FilesListView";
            this.FilesListView.ShowGroups = false;
            this.FilesListView.ShowImagesOnSubItems = true;
            this.FilesListView.ShowItemToolTips = true;
            this.FilesListView.Size = new System.Drawing.Size(643, 307);
            this.FilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.FilesListView.TabIndex = 15;
            this.FilesListView.UseCompatibleStateImageBehavior = false;
            this.FilesListView.View = System.Windows.Forms.View.Details;
            this.FilesListView.VirtualMode = true;
            this.FilesListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FilesListView_ItemDrag);
            this.FilesListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragDrop);
            this.FilesListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragEnter);
            this.FilesListView.DragOver += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragOver);
            this.FilesListView.DoubleClick += new System.EventHandler(this.FilesListView_DoubleClick);
            this.FilesListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Video2Control_KeyUp);
            this.FilesListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FilesListView_MouseClick);
            this.FilesListView.MouseHover += new System.EventHandler(this.FilesListView_MouseHover);
            // 
            // TitleColumn
            // 
            this.TitleColumn.CellPadding = null;
            this.TitleColumn.Text = "Title";
            this.TitleColumn.Width = 200;
            // 
            // TimeColumn
            // 
            this.TimeColumn.CellPadding = null;
            this.TimeColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TimeColumn.Text = "Time";
            this.TimeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TimeColumn.Width = 50;
            // 
            // ArtistColumn
            // 
            this.ArtistColumn.CellPadding = null;
            this.ArtistColumn.Text = "Artist";
            this.ArtistColumn.Width = 100;
            // 
            // GenreColumn
            // 
            this.GenreColumn.CellPadding = null;
            this.GenreColumn.Text = "Genre";
            this.GenreColumn.Width = 100;
            // 
            // YearColumn
            // 
            this.YearColumn.CellPadding = null;
            this.YearColumn.Text = "Year";
            this.YearColumn.Width = 40;
            // 
            // RatingColumn
            // 
            this.RatingColumn.CellPadding = null;
            this.RatingColumn.Text = "Rating";
            this.RatingColumn.Width = 80;
            // 
            // FileSizeColumn
            // 
            this.FileSizeColumn.CellPadding = null;
            this.FileSizeColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FileSizeColumn.Text = "File size";
            this.FileSizeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FileSizeColumn.Width = 100;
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
            this.toolStripSeparator2,
            this.RefreshToolStripMenuItem});
            this.FilesContextMenuStrip.Name = "FilesContextMenuStrip";
            this.FilesContextMenuStrip.Size = new System.Drawing.Size(171, 148);
            // 
            // PreviewToolStripMenuItem
            // 
            this.PreviewToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.Preview_16;
            this.PreviewToolStripMenuItem.Name = "PreviewToolStripMenuItem";
            this.PreviewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
            this.PreviewToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.PreviewToolStripMenuItem.Text = "Preview";
            this.PreviewToolStripMenuItem.Click += new System.EventHandler(this.PreviewButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // SendToolStripMenuItem
            // 
            this.SendToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DesktopMenuItem,
            this.MyVideoMenuItem,
            this.EmailToolStripMenuItem});
            this.SendToolStripMenuItem.Name = "SendToolStripMenuItem";
            this.SendToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.SendToolStripMenuItem.Text = "Send to";
            // 
            // DesktopMenuItem
            // 
            this.DesktopMenuItem.Name = "DesktopMenuItem";
            this.DesktopMenuItem.Size = new System.Drawing.Size(117, 22);
            this.DesktopMenuItem.Text = "Desktop";
            this.DesktopMenuItem.Click += new System.EventHandler(this.DesktopMenuItem_Click);
            // 
            // MyVideoMenuItem
            // 
            this.MyVideoMenuItem.Name = "MyVideoMenuItem";
            this.MyVideoMenuItem.Size = new System.Drawing.Size(117, 22);
            this.MyVideoMenuItem.Text = "Photo";
            this.MyVideoMenuItem.Click += new System.EventHandler(this.MyPictureMenuItem_Click);
            // 
            // EmailToolStripMenuItem
            // 
            this.EmailToolStripMenuItem.Name = "EmailToolStripMenuItem";
            this.EmailToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.EmailToolStripMenuItem.Text = "Email";
            this.EmailToolStripMenuItem.Click += new System.EventHandler(this.EmailToolStripMenuItem_Click);
            // 
            // DownloadToolStripMenuItem
            // 
            this.DownloadToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DownloadAllToolStripMenuItem1,
            this.DownloadSelectedToolStripMenuItem1});
            this.DownloadToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.undo16;
            this.DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
            this.DownloadToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control)));
            this.DownloadToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.DownloadToolStripMenuItem.Text = "Download";
            this.DownloadToolStripMenuItem.Click += new System.EventHandler(this.DownloadFromIPhoneButton_Click);
            // 
            // DownloadAllToolStripMenuItem1
            // 
            this.DownloadAllToolStripMenuItem1.Name = "DownloadAllToolStripMenuItem1";
            this.DownloadAllToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.DownloadAllToolStripMenuItem1.Text = "All";
            this.DownloadAllToolStripMenuItem1.Click += new System.EventHandler(this.DownloadAllToolStripMenuItem_Click);
            // 
            // DownloadSelectedToolStripMenuItem1
            // 
            this.DownloadSelectedToolStripMenuItem1.Name = "DownloadSelectedToolStripMenuItem1";
            this.DownloadSelectedToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.DownloadSelectedToolStripMenuItem1.Text = "Selected";
            this.DownloadSelectedToolStripMenuItem1.Click += new System.EventHandler(this.DownloadSelectedToolStripMenuItem_Click);
            // 
            // UploadToolStripMenuItem
            // 
            this.UploadToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.redo16;
            this.UploadToolStripMenuItem.Name = "UploadToolStripMenuItem";
            this.UploadToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control)));
            this.UploadToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.UploadToolStripMenuItem.Text = "Upload";
            this.UploadToolStripMenuItem.Visible = false;
            this.UploadToolStripMenuItem.Click += new System.EventHandler(this.UploadToIPhoneButton_Click);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.delete16;
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.DeleteToolStripMenuItem.Text = "Delete";
            this.DeleteToolStripMenuItem.Visible = false;
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(167, 6);
            // 
            // RefreshToolStripMenuItem
            // 
            this.RefreshToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.refresh_16;
            this.RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
            this.RefreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.RefreshToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.RefreshToolStripMenuItem.Text = "Refresh";
            this.RefreshToolStripMenuItem.Click += new System.EventHandler(this.RefreshToolStripMenuItem_Click);
            // 
            // DownloadFileDialog
            // 
            this.DownloadFileDialog.RestoreDirectory = true;
            // 
            // UploadDialog
            // 
            this.UploadDialog.Multiselect = true;
            // 
            // SearchTaskbox
            // 
            this.SearchTaskbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchTaskbox.BackColor = System.Drawing.Color.Transparent;
            this.SearchTaskbox.Controls.Add(this.SearchTextBox);
            this.SearchTaskbox.DisableOnCollapse = false;
            this.SearchTaskbox.HeaderText = "Title Search";
            this.SearchTaskbox.Location = new System.Drawing.Point(3, 313);
            this.SearchTaskbox.Name = "SearchTaskbox";
            this.SearchTaskbox.Padding = new System.Windows.Forms.Padding(4, 44, 4, 4);
            this.SearchTaskbox.Size = new System.Drawing.Size(643, 80);
            this.SearchTaskbox.TabIndex = 25;
            this.SearchTaskbox.Theme = Evrefen.Controls.ThemedControls.ThemeStyle.Olive;
            this.SearchTaskbox.ThemeFormat.BodyColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
            this.SearchTaskbox.ThemeFormat.BodyFont = new System.Drawing.Font("Tahoma", 8F);
            this.SearchTaskbox.ThemeFormat.BodyTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
            this.SearchTaskbox.ThemeFormat.BorderColor = System.Drawing.Color.White;
            this.SearchTaskbox.ThemeFormat.ChevronDown = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronDown")));
            this.SearchTaskbox.ThemeFormat.ChevronDownHighlight = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronDownHighlight")));
            this.SearchTaskbox.ThemeFormat.ChevronUp = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronUp")));
            this.SearchTaskbox.ThemeFormat.ChevronUpHighlight = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronUpHighlight")));
            this.SearchTaskbox.ThemeFormat.HeaderFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.SearchTaskbox.ThemeFormat.HeaderTextColor = System.Drawing.Color.White;
            this.SearchTaskbox.ThemeFormat.HeaderTextHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(231)))), ((int)(((byte)(184)))));
            this.SearchTaskbox.ThemeFormat.LeftHeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(142)))), ((int)(((byte)(67)))));
            this.SearchTaskbox.ThemeFormat.RightHeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
            // 
            // SearchTextBox
            // 
            this.SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchTextBox.Location = new System.Drawing.Point(10, 48);
            this.SearchTextBox.Name = "SearchTextBox";
            this.SearchTextBox.Size = new System.Drawing.Size(626, 20);
            this.SearchTextBox.TabIndex = 0;
            this.SearchTextBox.TextChanged += new System.EventHandler(this.SearchText_Changed);
            this.SearchTextBox.Enter += new System.EventHandler(this.SearchTextBox_Enter);
            this.SearchTextBox.Leave += new System.EventHandler(this.SearchTextBox_Leave);
            // 
            // UploadToIPhoneButton
            // 
            this.UploadToIPhoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.UploadToIPhoneButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UploadToIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UploadToIPhoneButton.Location = new System.Drawing.Point(334, 397);
            this.UploadToIPhoneButton.Margin = new System.Windows.Forms.Padding(1);
            this.UploadToIPhoneButton.Name = "UploadToIPhoneButton";
            this.UploadToIPhoneButton.Padding = new System.Windows.Forms.Padding(2);
            this.UploadToIPhoneButton.Size = new System.Drawing.Size(150, 34);
            this.UploadToIPhoneButton.TabIndex = 26;
            this.UploadToIPhoneButton.Text = "» Upload Files »";
            this.UploadToIPhoneButton.Click += new System.EventHandler(this.UploadToIPhoneButton_Click);
            // 
            // Video2Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.UploadToIPhoneButton);
            this.Controls.Add(this.FilesCountLabel);
            this.Controls.Add(this.FilesListView);
            this.Controls.Add(this.DownloadFileFromIPhoneButton);
            this.Controls.Add(this.SearchTaskbox);
            this.Name = "Video2Control";
            this.Size = new System.Drawing.Size(649, 435);
            this.Load += new System.EventHandler(this.Video2Control_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Video2Control_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.FilesListView)).EndInit();
            this.FilesContextMenuStrip.ResumeLayout(false);
            this.SearchTaskbox.ResumeLayout(false);
            this.SearchTaskbox.PerformLayout();
            this.DownloadMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion

        #region Fields
        /// <summary>
        /// This color doubles as the flag that the search box is showing the placeholder.
        /// </summary>
        private readonly Color SEARCH_DEFAULT_COLOR = Color.Gray;
        /// <summary>
        /// Holds the current placeholder text. It stays null until Frame_CultureChanged first runs,
        /// so with the parameterless constructor Enter and Leave compare against null.
        /// </summary>
        private string _searchBoxPreviewText;
        private System.ComponentModel.IContainer components;
        private Label FilesCountLabel;
        /// <summary>
        /// Its ContextMenuStrip is DownloadMenuStrip, which its click handler opens with a left
        /// click too.
        /// </summary>
        private GlassButton DownloadFileFromIPhoneButton;
        private VirtualObjectListView FilesListView;
        private OLVColumn TitleColumn;
        private OLVColumn TimeColumn;
        private OLVColumn ArtistColumn;
        private SaveFileDialog DownloadFileDialog;
        private System.Windows.Forms.ContextMenuStrip FilesContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem PreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem DownloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem RefreshToolStripMenuItem;
        private OpenFileDialog UploadDialog;
        /// <summary>
        /// A folder the user picks stays for the life of the control, and both folder downloads
        /// share it.
        /// </summary>
        private FolderBrowserDialog DownloadBrowserDialog;
        private OLVColumn GenreColumn;
        private OLVColumn RatingColumn;
        private OLVColumn FileSizeColumn;
        private OLVColumn YearColumn;
        private TaskboxSpecial SearchTaskbox;
        private TextBox SearchTextBox;
        private System.Windows.Forms.ToolStripMenuItem SendToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DesktopMenuItem;
        /// <summary>
        /// The designer text "Photo" is replaced by Strings.Video whenever the culture handler
        /// runs.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MyVideoMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EmailToolStripMenuItem;
        private GlassButton UploadToIPhoneButton;
        private System.Windows.Forms.ToolStripMenuItem UploadToolStripMenuItem;
        /// <summary>
        /// These two entries sit in the Download submenu of the files context menu. The two entries
        /// in the button's menu share their handlers.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem DownloadAllToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem DownloadSelectedToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip DownloadMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem DownloadAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DownloadSelectedToolStripMenuItem;
        #endregion
    }
}
