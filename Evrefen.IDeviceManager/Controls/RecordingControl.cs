/*
 * Lists the connected device's voice-memo recordings in a virtual list, lets the user filter them
 * by title, play the selected one, and copy them to disk, the desktop, the music folder or an
 * email. Loading always goes through FillListViewAsync, which clears the list, disables the
 * controls through InProcress, and passes GetRecordingsAsync and UpdateUIRecording to
 * AsyncExecutionFinishedCallback.Execute; UpdateUIRecording then stores the full list and shows
 * it. The full list in _mediaDatas is the source for every search: each keystroke builds a new
 * data source from it rather than refetching. Each download path first checks the download limit
 * and may trim the selection before any transfer starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.ShellLib;
using Evrefen.Controls.ObjectListView;
using Evrefen.Controls.ThemedControls;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Properties;
using Evrefen.IDeviceManager.Resources;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.IDeviceManager.Controls
{
    [Limitation]
    public partial class RecordingControl : BaseUserControl
    {
        /// <summary>
        /// Raised by OnDataReloaded only after a load that asked for Reload and finished without an
        /// exception.
        /// </summary>
        public EventHandler DataReloaded;
        /// <summary>
        /// A search box whose text has this colour is showing the placeholder, not a real query;
        /// SearchText_Changed ignores text changes while this colour is set.
        /// </summary>
        private readonly Color SEARCH_DEFAULT_COLOR = Color.Gray;
        /// <summary>
        /// The full, unfiltered list from the last load. It is null after ClearList and until
        /// UpdateUIRecording runs; while it is null, a search change triggers a fresh load instead
        /// of filtering.
        /// </summary>
        private List<IRecording> _mediaDatas;
        /// <summary>
        /// Placeholder text shown in the empty search box, kept so Enter and Leave can tell it
        /// apart from a typed query.
        /// </summary>
        private string _searchBoxPreviewText;

        public RecordingControl()
        {
            InitializeComponent();
            OnHideInfoStrip(EventArgs.Empty);
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one wires the control to a device frame:
        /// connection events, culture changes, list icons, the column getters and the player.
        /// </summary>
        public RecordingControl(Frame frame) : base(frame, ListType.Video)
        {
            InitializeComponent();
            SearchTaskbox.IsCollapsible = false;
            PlayerTaskbox.IsCollapsible = false;

            frame.Device.Connected += Frame_IPhoneConnected;
            frame.Device.Disconnected += Frame_IPhoneDisconnected;
            frame.CultureChanged += Frame_CultureChanged;
            // Called once here so the localized texts and the search placeholder are in place
            // before the first load.
            Frame_CultureChanged(null, EventArgs.Empty);

            FilesListView.EmptyListMsg = null;
            FilesListView.View = View.Details;
            FilesListView.SmallImageList = IconManager.SmallImageList;
            FilesListView.LargeImageList = IconManager.LargeImageList;
            FilesListView.MouseMove += FilesListView_MouseMove;
            FilesListView.CellToolTipGetter += FilesListView_ItemMouseHover;

#pragma warning disable 168
            // Each getter receives its own column so that the shared row methods can tell which
            // value was asked for.
            TitleColumn.AspectGetter += (rowObject => GetRowText(rowObject, TitleColumn));
            TimeColumn.AspectGetter += (rowObject => GetRowText(rowObject, TimeColumn));
            CreateDateColumn.AspectGetter += (rowObject => GetRowDateTime(rowObject, CreateDateColumn));
            FileSizeColumn.AspectGetter += (rowObject => GetRowFileSize(rowObject, FileSizeColumn));
            FileSizeColumn.AspectToStringConverter += FileSizeToStringConverter; 
#pragma warning restore 168

            WMPlayerSmallControl.Frame = frame;

            OnHideInfoStrip(EventArgs.Empty);
        }

        protected virtual void OnDataReloaded(EventArgs e)
        {
            DataReloaded?.Invoke(this, e);
        }

        private void RecordingControl_Load(object sender, EventArgs e)
        {
            // Loads with reload set to true, so a successful first load also raises DataReloaded.
            FillListViewAsync(true);
        }

        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            TitleColumn.Text = Evrefen.IDeviceManager.Resources.Strings.Title;
            TimeColumn.Text = Evrefen.IDeviceManager.Resources.Strings.Time;
            CreateDateColumn.Text = Evrefen.IDeviceManager.Resources.Strings.CreateDate;
            FileSizeColumn.Text = Evrefen.IDeviceManager.Resources.Strings.FileSize;

            DownloadBrowserDialog.Description = Evrefen.IDeviceManager.Resources.Strings.ExportFolderBrowserDialogDesc;

            PreviewToolStripMenuItem.Text = Evrefen.IDeviceManager.Resources.Strings.Preview;
            DownloadFileFromIPhoneButton.Text = "» " + Evrefen.IDeviceManager.Resources.Strings.Download + " »";

            SendToolStripMenuItem.Text = Evrefen.IDeviceManager.Resources.Strings.SendTo;
            DesktopMenuItem.Text = Evrefen.IDeviceManager.Resources.Strings.Desktop;
            MyMusicMenuItem.Text = Evrefen.IDeviceManager.Resources.Strings.Music;
            EmailToolStripMenuItem.Text = Evrefen.IDeviceManager.Resources.Strings.EmailReceiver;

            DownloadToolStripMenuItem.Text = Evrefen.IDeviceManager.Resources.Strings.Download;
            RefreshToolStripMenuItem.Text = Evrefen.IDeviceManager.Resources.Strings.Refresh;
            DeleteToolStripMenuItem.Text = Evrefen.IDeviceManager.Resources.Strings.DeleteFolder;
            DownloadAllToolStripMenuItem.Text = Evrefen.IDeviceManager.Resources.Strings.DownloadAllItems;
            DownloadAllToolStripMenuItem1.Text = Evrefen.IDeviceManager.Resources.Strings.DownloadAllItems;
            DownloadSelectedToolStripMenuItem.Text = Evrefen.IDeviceManager.Resources.Strings.DownloadSelectedItem;
            DownloadSelectedToolStripMenuItem1.Text = Evrefen.IDeviceManager.Resources.Strings.DownloadSelectedItem;
            // If the box holds the old placeholder or nothing, it gets the placeholder in the new
            // language; the colour is set before the text, so SearchText_Changed ignores the
            // change. A typed query is left as it is, and only the stored placeholder is updated.
            if (string.Equals(_searchBoxPreviewText, SearchTextBox.Text) ||
                SearchTextBox.Text.IsNullOrTrimmedEmpty())
            {
                SearchTextBox.ForeColor = SEARCH_DEFAULT_COLOR;
                _searchBoxPreviewText = Evrefen.IDeviceManager.Resources.Strings.Title;
                SearchTextBox.Text = _searchBoxPreviewText;
            }
            else _searchBoxPreviewText = Evrefen.IDeviceManager.Resources.Strings.Title;
            SearchTaskbox.HeaderText = Evrefen.IDeviceManager.Resources.Strings.Search;

            WMPlayerSmallControl.SetCultureTexts(sender, e);

            // The count comes from the list view, so with a filter active it shows the number of
            // filtered rows.
            FilesCountLabel.Text = Resources.Strings.FilesCount.Format(FilesListView.GetItemCount());
        }

        private void Frame_IPhoneConnected(object sender, ConnectEventArgs e)
        {
            Enabled = true;
            // A new connection always refetches with reload set to true.
            FillListViewAsync(true);
        }

        private void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args)
        {
            Enabled = false;
        }

        private void DownloadFromIPhoneButton_Click(object sender, EventArgs e)
        {
            // The Download button and the Download context-menu item both end up here; the All or
            // Selected choice opens at (5, Height - 5) relative to the button, just inside its
            // lower-left corner.
            DownloadFileFromIPhoneButton.ContextMenuStrip.Show(DownloadFileFromIPhoneButton,
                new Point(5, DownloadFileFromIPhoneButton.Height - 5));
        }

        private void DownloadAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns before any dialog opens when the download limit is already reached.
                if (IsLimitReached(LimitationType.Download, GetType(), true)) return;
                try
                {
                    // Falls back in two steps: a remembered folder is kept; otherwise the shell
                    // music folder is used, and if that lookup throws, the .NET MyMusic path is
                    // used instead.
                    if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
                        DownloadBrowserDialog.SelectedPath = ShellFunctions.GetSpecialFolderPath(ShellApi.CSIDL.CSIDL_MYMUSIC);
                }
                catch
#pragma warning disable 168
                (Exception exc)
#pragma warning restore 168
                {                   
                    DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                }
                // Cancelling returns before the wait cursor is set, so the cursor does not change.
                if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel) return;
                Cursor = Cursors.WaitCursor;
                DownloadFilesAsync(FilesListView.Objects, DownloadBrowserDialog.SelectedPath, true, DownloadFinished);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(this, TraceLevel.Error, exc);
            }
        }

        private void DownloadSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With nothing selected, only a warning is shown, before any limit check.
            if (FilesListView.SelectedObjects.Count == 0)
            {
                MessageBox.Show(this,
                                Evrefen.IDeviceManager.Resources.Strings.NonFilesSelected,
                                Evrefen.IDeviceManager.Resources.Strings.Info,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                if (IsLimitReached(LimitationType.Download, GetType(), true)) return;
                // When limited, the selection may be trimmed here, so the count checked next can
                // be smaller than the one that passed the first test.
                if (IsLimited()) UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);
                // Two or more items go to a folder chosen in a folder dialog; a single item gets a
                // save dialog with a file name.
                if (FilesListView.SelectedObjects.Count > 1)
                {
                    try
                    {
                        if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
                            DownloadBrowserDialog.SelectedPath = ShellFunctions.GetSpecialFolderPath(ShellApi.CSIDL.CSIDL_MYMUSIC);
                    }
                    catch
#pragma warning disable 168
                    (Exception exc)
#pragma warning restore 168
                    {
                        DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                    }
                    if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel) return;
                    Cursor = Cursors.WaitCursor;
                    DownloadFilesAsync(FilesListView.SelectedObjects, DownloadBrowserDialog.SelectedPath, true, DownloadFinished);
                }
                else
                {
                    var selectedPhoto = FilesListView.SelectedObject as IRecording;
                    // Also covers the case where trimming left no selection, because
                    // SelectedObject is then not an IRecording and the null-conditional yields
                    // null.
                    if (selectedPhoto?.FilePathInfo == null) return;
                    try
                    {
                        if (DownloadFileDialog.InitialDirectory.IsNullOrTrimmedEmpty())
                            DownloadFileDialog.InitialDirectory = ShellFunctions.GetSpecialFolderPath(ShellApi.CSIDL.CSIDL_MYMUSIC);
                    }
                    catch
#pragma warning disable 168
                    (Exception exc)
#pragma warning restore 168
                    {
                        DownloadFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                    }
                    DownloadFileDialog.FileName = selectedPhoto.FilePathInfo.Name;
                    DownloadFileDialog.DefaultExt = selectedPhoto.FilePathInfo.Extension;
                    DownloadFileDialog.Filter = Evrefen.IDeviceManager.Resources.Strings.AudioDownloadFileOpenFilter.FormatPlaceHolders(selectedPhoto.FilePathInfo.Extension ?? string.Empty);
                    // The save dialog does not warn when the chosen file already exists.
                    DownloadFileDialog.OverwritePrompt = false;
                    // A file name that is empty or exactly "---" is replaced with the recording's
                    // title.
                    if (string.IsNullOrEmpty(DownloadFileDialog.FileName) || DownloadFileDialog.FileName.Equals("---")) DownloadFileDialog.FileName = selectedPhoto.Title;
                    if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel) return;
                    Cursor = Cursors.WaitCursor;
                    DownloadFileAsync(selectedPhoto, DownloadFileDialog.FileName, true, DownloadFinished, true);
                }

            }
            catch (Exception exc)
            {
                Trace.WriteLine(this, TraceLevel.Error, exc);
            }
        }

        private void FilesListView_MouseClick(object sender, MouseEventArgs e)
        {
            // Only on a right-click, so the menu and button states match the selection at the
            // moment the context menu opens.
            if (e.Button == MouseButtons.Right)
            {
                var active = FilesListView.SelectedObjects.Count > 0;
                PreviewToolStripMenuItem.Enabled = active;
                DownloadFileFromIPhoneButton.Enabled = active;
                DownloadToolStripMenuItem.Enabled = active;
            }
        }

        private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Starting a drag counts as a download, so it goes through the same limit check and
            // selection trimming before ItemDrag.
            if (IsLimitReached(LimitationType.Download, GetType(), true)) return;
            if (IsLimited())
                UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);
            ItemDrag<IRecording>(FilesListView, GetType(), false);
        }

        private void FilesListView_DragOver(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, and only as a copy; any other data gets no effect.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            e.Effect = DragDropEffects.Copy;
        }

        private void FilesListView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.Copy; else e.Effect = DragDropEffects.None;
        }

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The list is reloaded only when DeleteFile reports true, and with reload set to
            // false.
            if (DeleteFile(FilesListView)) FillListViewAsync(false);
        }

        private void FilesListView_MouseHover(object sender, EventArgs e)
        {
            FilesListView.Focus();
        }

        private void SearchText_Changed(object sender, EventArgs e)
        {
            // A change made while the placeholder colour is showing (setting or restoring the
            // placeholder) is not a query and is skipped.
            if (SearchTextBox.ForeColor == SEARCH_DEFAULT_COLOR) return;
            // Filtering is a case-insensitive substring match on Title over the full list, and
            // titles that are null never match. An empty query (for example after InProcress sets
            // the text to null) matches every non-null title, because IndexOf of an empty string
            // returns 0.
            if (_mediaDatas != null)
                FilesListView.VirtualListDataSource =
                    new VirtualListDataSource<IRecording>(FilesListView, _mediaDatas.FindAll(m =>
                        m.Title != null &&
                        m.Title.IndexOf(SearchTextBox.Text,
                                        StringComparison.InvariantCultureIgnoreCase) >
                        -1));
            else FillListViewAsync(false);
            FilesCountLabel.Text = Resources.Strings.FilesCount.Format(FilesListView.GetItemCount());
        }

        private void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillListViewAsync(true);
        }

        private void SearchTextBox_Enter(object sender, EventArgs e)
        {
            SearchTextBox.ForeColor = SystemColors.WindowText;
            // Clears the box only when it holds the placeholder, so a real query survives focus
            // changes.
            if (_searchBoxPreviewText == SearchTextBox.Text) SearchTextBox.Text = null;
        }

        private void SearchTextBox_Leave(object sender, EventArgs e)
        {
            // An empty box or one still holding the placeholder goes back to grey placeholder
            // text; the colour is set first so the text change is not taken as a search.
            if (_searchBoxPreviewText == SearchTextBox.Text || SearchTextBox.Text.IsNullOrTrimmedEmpty())
            {
                SearchTextBox.ForeColor = SEARCH_DEFAULT_COLOR;
                SearchTextBox.Text = _searchBoxPreviewText;
            }
        }

        private void DesktopMenuItem_Click(object sender, EventArgs e)
        {
            // Send-to copies the current selection straight into the special folder, with no
            // dialog.
            CheckForLimitReachedBeforeDownload(Environment.SpecialFolder.DesktopDirectory);
        }

        private void MyMusicMenuItem_Click(object sender, EventArgs e)
        {
            CheckForLimitReachedBeforeDownload(Environment.SpecialFolder.MyMusic);
        }

        private void EmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsLimitReached(LimitationType.Download, GetType(), true)) return;
            if (IsLimited())
                UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);
            // Email is treated as a download for the limit check and the selection trimming.
            SendListItemsPerEmail<IRecording>(FilesListView);
        }

        protected override void DownloadFinished(TransferResult result)
        {
            base.DownloadFinished(result);
            // When limited, the download allowance is reduced once for each loaded item; for
            // example, 3 loaded files mean 3 calls to Subtract. The provider is fetched again on
            // each pass and skipped if it is null.
            if (IsLimited())
                for (int i = 0; i < result.Loaded.Count; i++)
                    if (GetLimitProvider(LimitationType.Download) != null)
                        GetLimitProvider(LimitationType.Download).Subtract(GetType());
        }

        private void FilesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the first selected recording is sent to the player, and only when it has file
            // path information.
            if (FilesListView.SelectedObjects.Count == 0) return;
            try
            {
                var media = FilesListView.SelectedObjects[0] as IRecording;
                if (media == null) return;
                var fileInfo = media.FilePathInfo;
                if (fileInfo == null) return;
                WMPlayerSmallControl.SetFileToPlay(fileInfo.FullFilePath);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(null, TraceLevel.Error, exc);
            }
        }

        public void LoadFiles()
        {
            // Loads only when the list is empty, so calling this again does not refetch shown
            // data.
            if (FilesListView.GetItemCount() == 0)
                FillListViewAsync(false);
        }

        public void ClearList()
        {
            // Clears and drops the full list, so a later search change starts a new load instead
            // of filtering an old list.
            _mediaDatas?.Clear();
            _mediaDatas = null;
            FilesListView.VirtualListDataSource = new VirtualListDataSource<IRecording>(FilesListView, _mediaDatas);
        }

        public override void SetFileView(View view)
        {
            FilesListView.View = view;
        }

        /// <summary>
        /// The device's voice memos; the search box filters the loaded list.
        /// </summary>
        public MediaSearchCriterias SearchCriterias
        {
            // A new criteria object is built on each read, always asking for the voice-memo media
            // type and nothing else.
            get { return new MediaSearchCriterias { MediaTypes = new[] { MediaType.VoiceMemo } }; }
        }

        private void CheckForLimitReachedBeforeDownload(Environment.SpecialFolder target)
        {
            if (IsLimitReached(LimitationType.Download, GetType(), true)) return;
            if (IsLimited())
                UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);
            DownloadFilesAsync<IRecording>(FilesListView.SelectedObjects, target, false, DownloadFinished);
        }

        private void FillListViewAsync(bool reload)
        {
            ClearList();

            // Devices below the iOS6 entry of iOSVersion only get a not-supported message.
            // InProcress is not called on this path, so the controls stay enabled and the list
            // stays empty.
            if (Frame.Device.ProductVersion.Major < (int)iOSVersion.iOS6)
            {
                FilesListView.EmptyListMsg = $"iOS {Frame.Device.ProductVersion} - {Evrefen.IDeviceManager.Resources.Strings.ERROR_NotSupportedFromDevice}";
                return;
            }

            FilesListView.EmptyListMsg = Evrefen.IDeviceManager.Resources.Strings.LoadingVoiceMemos;

            // Controls are disabled here and re-enabled only in UpdateUIRecording's finally block.
            InProcress(true);
            var container = new MediaTransferContainer(Frame.Device, SearchCriterias, null) {Reload = reload};
            // GetRecordingsAsync is passed as the work and UpdateUIRecording as the completion
            // callback; the container carries the device, the criteria and the reload flag between
            // them.
            AsyncExecutionFinishedCallback<MediaTransferContainer,List<IRecording>>.Execute(GetRecordingsAsync, container, UpdateUIRecording);
        }

        private Evrefen.Common.AsyncResult<MediaTransferContainer,List<IRecording>> GetRecordingsAsync(MediaTransferContainer argument)
        {
            // The result is always returned with a non-null, initially empty list, and errors are
            // stored in Exception rather than thrown, so UpdateUIRecording always gets something
            // it can show.
            var result = new Evrefen.Common.AsyncResult<MediaTransferContainer, List<IRecording>> { Argument = argument, Result = new List<IRecording>() };
            if (argument == null) return result;
            try
            {
                // When the recording database cannot be accessed, its temporary copy is deleted
                // and a DataException is stored; UpdateUIRecording shows a message only for this
                // exception type.
                if (!argument.Device.Recording.IsAccessible)
                {
                    DeleteTempFile(argument.Device.Recording.CopyOfDatabaseFile);
                    result.Exception = new DataException(Evrefen.IDeviceManager.Resources.Strings.CouldNotConnectToDatabase);
                    return result;
                }
            
                var recordings = argument.Device.Recording.GetRecordings(argument.Reload);
                if (recordings != null)
                {
                    // The list is filled only when the device returns one; a null answer leaves
                    // the empty list.
                    result.Result.Clear();
                    result.Result.AddRange(recordings);
                }
            }
            catch (Exception exc)
            {
                result.Exception = exc;
            }
            return result;
        }

        private void UpdateUIRecording(Evrefen.Common.AsyncResult<MediaTransferContainer,List<IRecording>> result)
        {
            try
            {
                // The result list is stored even when loading failed, which in that case is the
                // empty list built by GetRecordingsAsync.
                _mediaDatas = result.Result;
                FillView(_mediaDatas);
                if (result.Exception != null)
                    Trace.WriteLine(null, TraceLevel.Error, result.Exception);
                else if (result.Argument.Reload) 
                    OnDataReloaded(EventArgs.Empty);
                // A message box appears only for a DataException that also has a non-empty failure
                // reason; other exceptions are only traced.
                if (result.Exception is DataException && !result.FailureReasonMessage.IsNullOrTrimmedEmpty())
                    MessageBox.Show(this,
                                    result.FailureReasonMessage,
                                    Evrefen.IDeviceManager.Resources.Strings.Error,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(null, TraceLevel.Error, exc);
            }
            finally
            {
                // Runs even if showing the data threw, so the controls are always re-enabled and
                // the search box reset.
                InProcress(false);
            }
        }

        private void FillView(List<IRecording> mediaDatas)
        {
            // A null list becomes an empty one, so the count label shows 0.
            if (mediaDatas == null) mediaDatas = new List<IRecording>();
            FilesListView.VirtualListDataSource = new VirtualListDataSource<IRecording>(FilesListView, mediaDatas);

            FilesCountLabel.Text = Resources.Strings.FilesCount.Format(mediaDatas.Count);
        }

        private string GetRowText(object mediaDataObject, OLVColumn column)
        {
            var mediaData = mediaDataObject as IRecording;
            // While the device is disconnected every cell is blank, even though the loaded list is
            // still held.
            if (mediaData == null || !Frame.Device.IsConnected) return string.Empty;
            if (column == TitleColumn)
                return mediaData.Title;
            if (column == TimeColumn)
                return TimeSpan.FromSeconds(mediaData.Duration).ToString("g");
            return string.Empty;
        }

        private DateTime GetRowDateTime(object mediaDataObject, OLVColumn column)
        {
            var mediaData = mediaDataObject as IRecording;
            // Disconnected devices and unknown columns give DateTime.MinValue instead of a date.
            if (mediaData == null || !Frame.Device.IsConnected) return DateTime.MinValue;
            if (column == CreateDateColumn) return mediaData.GetCreateDate();
            return DateTime.MinValue;
        }

        private ulong GetRowFileSize(object mediaDataObject, OLVColumn column)
        {
            var mediaData = mediaDataObject as IRecording;
            // Returns 0 when disconnected or when the recording has no file path information.
            if (mediaData == null || !Frame.Device.IsConnected) return 0;
            if (column == FileSizeColumn && mediaData.FilePathInfo != null)
                return mediaData.FilePathInfo.Size;
            return 0;
        }

        private void InProcress(bool running)
        {
            // When loading ends, the search text is cleared and then Leave restores the grey
            // placeholder; the loading message is also removed so only the configured empty-list
            // text remains.
            if (!running)
            {
                SearchTextBox.Text = null;
                SearchTextBox_Leave(null, EventArgs.Empty);
                FilesListView.EmptyListMsg = null;
            }
            FilesListView.Enabled = !running;
            SearchTaskbox.Enabled = !running;
            FilesContextMenuStrip.Enabled = !running;
            UploadToIPhoneButton.Enabled = !running;
            DownloadFileFromIPhoneButton.Enabled = !running;
            // The wait cursor lasts as long as the load and is reset when it ends, including after
            // a download handler set it before the load.
            Cursor = running ? Cursors.WaitCursor : Cursors.Default;
        }
    }
}
