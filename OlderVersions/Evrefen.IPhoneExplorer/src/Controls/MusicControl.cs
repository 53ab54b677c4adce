/*
 * Lists music files from the connected device in a list view, lets the user download, preview,
 * delete and drag files out, and shows tag details and a player for a selected mp3 or m4a. Loading
 * is deferred through LoadTimer: device connect and disconnect, F5, a successful delete and
 * LoadFiles all start it, and its tick fills the list from DeviceStartupPath using
 * SearchFilesRecursive, both set by LoadFiles. Selecting an mp3 or m4a downloads it asynchronously
 * into OpenID3Info, which either fills the tag view and player or, when _selectToRingtone is set,
 * passes the file to ConvertToRingtone instead.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneLib;

namespace Evrefen.IPhoneExplorer.Controls
{
    public partial class MusicControl : BaseUserControl
    {
        #region Private fields

        /// <summary>
        /// When true, the next file reaching OpenID3Info goes to ConvertToRingtone instead of the
        /// tag view and player; set by LoadFilesForRingtoneMaker and cleared by
        /// OnConvertToRingtone.
        /// </summary>
        private bool _selectToRingtone;

        #endregion

        #region events

        /// <summary>
        /// Handlers receive a path string: the selected item's Tag from the context menu, or the
        /// locally downloaded file from OpenID3Info.
        /// </summary>
        public EventHandler<EventArgs<string>> ConvertToRingtone;

        protected virtual void OnConvertToRingtone(EventArgs<string> e)
        {
            // Clearing the flag before raising makes ringtone mode cover one hand-off; later
            // selections show tags again unless LoadFilesForRingtoneMaker is called again.
            _selectToRingtone = false;
            if (ConvertToRingtone != null)
            {
                ConvertToRingtone(this, e);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Only builds the controls; no device or culture events are hooked up, so the list is not
        /// reloaded on connect.
        /// </summary>
        public MusicControl()
        {
            InitializeComponent();
        }

        public MusicControl(Frame frame)
            : base(frame, ListType.Music)
        {
            if (frame == null)
            {
                throw new ArgumentNullException("frame", "The parameter 'frame' can not be null.");
            }
            InitializeComponent();

            // Connect and disconnect both just restart LoadTimer, so the reload happens on the
            // next tick rather than inside the device callback.
            frame.IDevice.Connect += Frame_IPhoneConnectionChanged;
            frame.IDevice.Disconnect += Frame_IPhoneConnectionChanged;
            frame.CultureChanged += Frame_CultureChanged;
            // Called once directly so the texts match the current culture before any change is
            // raised.
            Frame_CultureChanged(null, EventArgs.Empty);

            FilesListView.SmallImageList = FilesSmallImageList;
            FilesListView.LargeImageList = FilesLargeImageList;
        }

        #endregion

        #region Control events
        
        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            FileNameColumn.Text = Strings.FileName;
            FileSizeColumn.Text = Strings.Size;
            FileTypeColumn.Text = Strings.Type;

            DownloadBrowserDialog.Description = Strings.ExportFolderBrowserDialogDesc;
            PreviewToolStripMenuItem.Text = Strings.Preview;
            // The localized word is wrapped in guillemets, e.g. "Download" becomes "» Download »".
            DownloadFileFromIPhoneButton.Text = String.Format("» {0} »", Strings.Download);
            DownloadToolStripMenuItem.Text = Strings.Download;
            RefreshToolStripMenuItem.Text = Strings.Refresh;
            DeleteToolStripMenuItem.Text = Strings.DeleteFolder;
            ConvertToRingtoneToolStripMenuItem.Text = Strings.ConvertToRingtone;
        }

        private void Frame_IPhoneConnectionChanged(object sender, ConnectEventArgs e)
        {
            LoadTimer.Start();
        }

        private void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListView_ColumnClick(FilesListView, e);
        }

        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer one-shot: each Start yields one reload, and several
            // Starts before a tick collapse into a single reload.
            LoadTimer.Stop();
            LoadFiles(FilesListView, SearchFilesRecursive, DeviceStartupPath);
            // Strings.FilesCount is a format string that takes the item count as its first
            // argument.
            FilesCountLabel.Text = String.Format(Strings.FilesCount, FilesListView.Items.Count);
        }

        private void DownloadFromIPhoneButton_Click(object sender, EventArgs e)
        {
            if (FilesListView.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            if (FilesListView.SelectedItems.Count > 1)
            {
                if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }
                
                foreach (ListViewItem item in FilesListView.SelectedItems)
                {
                    string tempFile = DownloadFile(item, Path.GetTempPath());
                    // Each file is saved under its list name in the chosen folder, after going
                    // through the temp folder; a file of that name there is overwritten.
                    string fileName = String.Format("{0}\\{1}", DownloadBrowserDialog.SelectedPath, item.Text);
                    File.Copy(tempFile, fileName, true);
                    OnDownloadFromIPhone(new EventArgs<string>(String.Format(Strings.DownloadFile, item.Text)));
                }
            }
            else
            {
                ListViewItem item = FilesListView.SelectedItems[0];
                // Album, track number, title and artist are joined with hyphens, e.g. "A", 3, "T",
                // "X" gives "A-3-T-X"; with all four empty the result is "---", which the
                // following check replaces with the list item's text.
                DownloadFileDialog.FileName = String.Format("{0}-{1}-{2}-{3}", MusicID3Info.Album, MusicID3Info.TrackNumber,
                                                            MusicID3Info.Title, MusicID3Info.Artist);
                DownloadFileDialog.DefaultExt = Path.GetExtension(item.Text);
                DownloadFileDialog.Filter = String.Format("*.{0}|*.{0}", DownloadFileDialog.DefaultExt);
                if (String.IsNullOrEmpty(DownloadFileDialog.FileName) || DownloadFileDialog.FileName.Equals("---"))
                {
                    DownloadFileDialog.FileName = item.Text;
                }
                
                if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }
                // The file is fetched only after the dialog is confirmed, into the system temp
                // folder, then copied over the chosen path.
                string tempFile = DownloadFile(item, Path.GetTempPath());
                File.Copy(tempFile, DownloadFileDialog.FileName, true);
                OnDownloadFromIPhone(new EventArgs<string>(String.Format(Strings.DownloadFile, DownloadFileDialog.FileName)));
            }
            // Raised after either branch completes; the early returns for no selection or a
            // cancelled dialog skip it.
            OnLoaded(EventArgs.Empty);
        }
        
        private void PreviewButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in FilesListView.SelectedItems)
            {
                // Each selected item is downloaded to the default location and opened with
                // Processing.ProgramStart, one program start per item.
                string tempFile = DownloadFile(item);
                Processing.ProgramStart(tempFile);
            }
        }

        private void MusicControl_KeyUp(object sender, KeyEventArgs e)
        {
            // F5 in the list triggers the same deferred reload as a device connection.
            if (e.KeyData == Keys.F5)
            {
                LoadTimer.Start();
            }
        }

        private void FilesListView_MouseClick(object sender, MouseEventArgs e)
        {
            // The menu items and the download button follow the selection only when the user
            // right-clicks.
            if (e.Button == MouseButtons.Right)
            {
                // Enable/disable buttons
                bool isSel = FilesListView.SelectedItems.Count > 0;
                PreviewToolStripMenuItem.Enabled = isSel;
                DownloadFileFromIPhoneButton.Enabled = isSel;
                DownloadToolStripMenuItem.Enabled = isSel;
            }
        }

        private void FilesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items without a Tag, such as those added by a drop, which get text only, are
            // ignored.
            if (FilesListView.SelectedItems.Count == 0 || FilesListView.SelectedItems[0].Tag == null)
            {
                return;
            }
            string itemExt = FilesListView.SelectedItems[0].Tag.ToString();
            try
            {
                string ext = Path.GetExtension(itemExt);
                // Only .mp3 and .m4a, in any letter case, are fetched for tags; selecting other
                // files loads nothing.
                if (ext.Equals(".mp3", StringComparison.InvariantCultureIgnoreCase) || ext.Equals(".m4a", StringComparison.InvariantCultureIgnoreCase))
                {
                    OnLoading(new EventArgs<string>(String.Format(Strings.LoadingMusicTitle, FilesListView.SelectedItems[0].Text)));
                    // The callback passes the first loaded file, or null when none loaded, to
                    // OpenID3Info, which raises OnLoaded to end the loading state begun here.
                    DownloadFileAsync(FilesListView.SelectedItems[0], Frame.UserSettings.CustomTempPath, true, result => OpenID3Info(result.Loaded.Count > 0 ? result.Loaded[0] : null));
                }
            }
            catch (Exception ex)
            {
                // An exception while starting the download still raises OnLoaded so the loading
                // state ends, and the exception is traced.
                OnLoaded(EventArgs.Empty);
                Common.Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // DownloadFiles yields local paths for the selection; the drag starts only when it
            // returns non-null and offers them as a file drop for copying.
            string[] selection = DownloadFiles(FilesListView);
            if (selection != null)
            {
                DoDragDrop(new DataObject(DataFormats.FileDrop, selection), DragDropEffects.Copy);
            }
        }

        private void FilesListView_DragOver(object sender, DragEventArgs e)
        {
            // Like DragEnter, only file drops are accepted, and only as a copy.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            e.Effect = DragDropEffects.Copy;
            string[] drigDropFiles = (string[]) e.Data.GetData(DataFormats.FileDrop);
            Point cp = FilesListView.PointToClient(new Point(e.X, e.Y));
            ListViewItem dragDropTargetItem = FilesListView.GetItemAt(cp.X, cp.Y);
        }

        private void FilesListView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }
            e.Effect = DragDropEffects.None;
        }

        private void FilesListView_DragDrop(object sender, DragEventArgs e)
        {
            String[] droppedFiles = (String[]) e.Data.GetData(DataFormats.FileDrop, false);
            foreach (string file in droppedFiles)
            {
                // Each dropped path only becomes a list item with the path as its text; nothing is
                // sent to the device and no Tag is set.
                FilesListView.Items.Add(new ListViewItem(file));
            }
        }

        private void ConvertToRingtoneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Conversion needs exactly one selected item with a Tag; the Tag string is passed on
            // unchanged.
            if (FilesListView.SelectedItems.Count == 1 && FilesListView.SelectedItems[0].Tag != null)
            {
                OnConvertToRingtone(new EventArgs<string>(FilesListView.SelectedItems[0].Tag.ToString()));
            }
        }

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The list reloads only when DeleteFile reports success.
            if (DeleteFile(FilesListView))
            {
                LoadTimer.Start();
            }
        }

        private void FilesListView_MouseHover(object sender, EventArgs e)
        {
            // Focusing on hover lets key presses such as F5 reach the list without a click first.
            FilesListView.Focus();
        }

        #endregion

        #region Private methods
        private void OpenID3Info(string downloadedFile)
        {
            // In ringtone mode the file is handed on and the tag view and player keep their
            // previous content.
            if (_selectToRingtone)
            {
                OnConvertToRingtone(new EventArgs<string>(downloadedFile));
                OnLoaded(EventArgs.Empty);
                return;
            }
            MusicID3Info.ShowID3Info(downloadedFile);
            AudioPlayer.SetFileToPlay(downloadedFile);
            OnLoaded(EventArgs.Empty);
        }
        #endregion
                
        #region Public fields and methods
        /// <summary>
        /// Non-recursive form of the overload below.
        /// </summary>
        public void LoadFiles(params string[] iPhoneStartupPath)
        {
            LoadFiles(false, iPhoneStartupPath);
        }
        public void LoadFiles(bool recursive, params string[] iPhoneStartupPath)
        {
            FilesCountLabel.Text = null;
            // Loading is queued only while the list is empty; a filled list keeps its items and
            // the new path and flag are ignored, though the count label is still cleared.
            if (FilesListView.Items.Count == 0)
            {
                SearchFilesRecursive = recursive;
                DeviceStartupPath = iPhoneStartupPath;
                LoadTimer.Start();
            }
        }

        public void LoadFilesForRingtoneMaker(bool recursive, params string[] iPhoneStartupPath)
        {
            // The flag is set even when the list already has items, so the next selected mp3 or
            // m4a goes to ringtone conversion without a reload.
            _selectToRingtone = true;
            if (FilesListView.Items.Count == 0)
            {
                LoadFiles(recursive, iPhoneStartupPath);
            }
        }

        public override void SetFileView(View view)
        {
            FilesListView.View = view;
        }

        #endregion
    }
}
