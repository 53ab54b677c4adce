/*
 * Lists the device's music tracks a page at a time, filters them by search criteria, plays the
 * selected track in the embedded player, downloads selections to disk and hands one track to a
 * ringtone-conversion handler. A device connect, a delete or a grouping change does not fill the
 * list directly: it starts LoadTimer, whose Tick stops the timer and calls FillListView.
 * FillListView binds genres, passes SearchCriterias and the grouping text to LoadMediaTracks, then
 * updates the count labels and pager buttons. The constructor runs Frame_CultureChanged once,
 * which fills the group-by, year and media-type lists that SearchCriterias and FillListView read.
 * The _selectToRingtone flag is set by LoadFilesForRingtoneMaker and cleared by
 * OnConvertToRingtone; while it is set, selecting a track raises ConvertToRingtone instead of
 * playing it.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using static System.ExtensionMethods;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.IPhoneLib;
using Evrefen.IPhoneLib.Data;
using Timer = System.Windows.Forms.Timer;
using Trace = Evrefen.Common.Trace;
using Application = System.Windows.Forms.Application;

#endregion

namespace Evrefen.IPhoneExplorer.Controls
{
    public partial class Music2Control : MultiMediaBaseControl, IMediaSearch
    {
        #region MediaTypeWrapper struct
        /// <summary>
        /// Wraps a nullable MediaType so the media-type combo box can hold an entry with no type,
        /// which SearchCriterias reads as "all types", next to the real types.
        /// </summary>
        private struct MediaTypeWrapper
        {
            public MediaType? MediaType { get; set; }

            public string MediaTypeName
            {
                get
                {
                    // The enum value's ToString is used as the resource key for the localised
                    // name; the wrapper with no type returns null.
                    return MediaType == null ? null : Resources.Strings.ResourceManager.GetString(MediaType.ToString());
                }
            }
        }

        #endregion

        /// <summary>
        /// While true, the next selection of a track with a file raises ConvertToRingtone instead
        /// of playing it.
        /// </summary>
        private bool _selectToRingtone;
        /// <summary>
        /// Set in YearComboBox_KeyDown and read in YearComboBox_KeyPress, because KeyPress carries
        /// only the character and not the key code.
        /// </summary>
        private bool _yearNonNumberEntered;

        /// <summary>
        /// Built fresh from the current state of the search controls on every read.
        /// </summary>
        public MediaSearchCriterias SearchCriterias
        {
            get
            {
                var searchCriterias = new MediaSearchCriterias
                    {
                        Album = AlbumComboBox.Text,
                        Artist = ArtistComboBox.Text,
                        Title = TitleComboBox.Text,
                        GenreID = GenreComboBox.SelectedItem == null ? (long?) null : ((IGenre) GenreComboBox.SelectedItem).ID
                    };

                // With a DataSource and no ValueMember, SelectedValue is the wrapper item itself.
                var mediaTypeWrapper = (MediaTypeWrapper) MediaTypeComboBox.SelectedValue;
                // The type-less wrapper expands to the six listed types; any other selection
                // becomes a one-element array.
                searchCriterias.MediaTypes = mediaTypeWrapper.MediaType == null ? new[]
                        {
                            MediaType.AudioBook,
                            MediaType.None,
                            MediaType.Podcast,
                            MediaType.Video,
                            MediaType.Audio,
                            MediaType.VoiceMemo
                        } : new[] {mediaTypeWrapper.MediaType.Value};

                int year;
                // Year is set only when the text parses as an integer: "1987" gives 1987, while ""
                // or "19a" gives null.
                if (Int32.TryParse(YearComboBox.Text, out year))
                {
                    searchCriterias.Year = year;
                }
                else
                {
                    searchCriterias.Year = null;
                }

                return searchCriterias;
            }
        }

        /// <summary>
        /// Raised with the media data of the track chosen for conversion.
        /// </summary>
        public EventHandler<EventArgs<IMediaData>> ConvertToRingtone;

        protected virtual void OnConvertToRingtone(EventArgs<IMediaData> e)
        {
            // The flag is cleared before subscribers run, so later selections go back to playback.
            _selectToRingtone = false;
            if (ConvertToRingtone != null)
                ConvertToRingtone(this, e);
        }

        #region Constructor

        /// <summary>
        /// Builds the controls only; no device events, frame or localised texts are wired up.
        /// </summary>
        public Music2Control()
        {
            InitializeComponent();
        }

        public Music2Control(Frame frame)
            : base(frame, ListType.Music)
        {
            InitializeComponent();

            frame.IDevice.Connect += Frame_IPhoneConnected;
            frame.IDevice.Disconnect += Frame_IPhoneDisconnected;
            frame.CultureChanged += Frame_CultureChanged;

            // Called directly so the texts and the group-by, year and media-type lists exist
            // before any load; the null sender is passed on to the player's SetCultureTexts.
            Frame_CultureChanged(null, EventArgs.Empty);

            FilesListView.MouseMove += FilesListView_MouseMove;
            FilesListView.ItemMouseHover += FilesListView_ItemMouseHover;

            WMPlayerSmallControl.Frame = frame;
        }
        #endregion

        #region EventHandlers

        private void Music2Control_Load(object sender, EventArgs e)
        {
            // The email option is shown only when CheckOutlookInstalled returns true at load time.
            EmailMenuItem.Visible = CheckOutlookInstalled();
        }

        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            TitleColumn.Text = Resources.Strings.Title;
            TimeColumn.Text = Resources.Strings.Time;
            ArtistColumn.Text = Resources.Strings.Artist;
            GenreColumn.Text = Resources.Strings.Genre;
            YearColumn.Text = Resources.Strings.Year;
            RatingColumn.Text = Resources.Strings.Rating;
            FileSizeColumn.Text = Resources.Strings.FileSize;

            DownloadBrowserDialog.Description = Resources.Strings.ExportFolderBrowserDialogDesc;

            PreviewToolStripMenuItem.Text = Resources.Strings.Preview;
            DownloadFileFromIPhoneButton.Text = String.Format("» {0} »", Resources.Strings.Download);
            DownloadToolStripMenuItem.Text = Resources.Strings.Download;
            RefreshToolStripMenuItem.Text = Resources.Strings.Refresh;
            DeleteToolStripMenuItem.Text = Resources.Strings.DeleteFolder;
            ConvertToRingtoneToolStripMenuItem.Text = Resources.Strings.ConvertToRingtone;

            TitleLabel.Text = Resources.Strings.Title;
            SearchTaskbox.HeaderText = Resources.Strings.TitleSearch;
            ArtistLabel.Text = Resources.Strings.Artist;
            AlbumLabel.Text = Resources.Strings.Album;
            GenreLabel.Text = Resources.Strings.Genre;
            YearLabel.Text = Resources.Strings.Year;
            MediaTypeLabel.Text = Resources.Strings.MediaType;
            PlayerTaskbox.HeaderText = Resources.Strings.Player;
            GroupByLabel.Text = Resources.Strings.GroupBy;

            SearchButton.Text = String.Format("» {0} »", Resources.Strings.Search);
            ResetSearchCriteriaButton.Text = Resources.Strings.Reset;

            SendToMenuItem.Text = Resources.Strings.SendTo;
            DesktopMenuItem.Text = Resources.Strings.Desktop;
            MyMusicMenuItem.Text = Resources.Strings.MyMusic;
            EmailMenuItem.Text = Resources.Strings.EmailReceiver;

            // Items are cleared and re-added so they follow the current culture;
            // GroupByComboBox.Text is what FillListView passes to LoadMediaTracks, so the grouping
            // is passed as localised text.
            GroupByComboBox.Items.Clear();
            GroupByComboBox.Items.Add(Resources.Strings.Default);
            GroupByComboBox.Items.Add(Resources.Strings.Artist);
            GroupByComboBox.Items.Add(Resources.Strings.Album);
            GroupByComboBox.Items.Add(Resources.Strings.Year);
            // On the first call the index is set before the handler below is attached, so this
            // selection starts no load.
            GroupByComboBox.SelectedIndex = 0;
            GroupByComboBox.SelectedIndexChanged += LoadTimer_Tick;

            YearComboBox.Items.Clear();
            // Fills years from the current year down to 1950, so the list holds the current year
            // minus 1949 entries.
            for (var year = DateTime.Today.Year; year > 1949; year--)
                YearComboBox.Items.Add(year);

            // Rebuilds the media-type data source so its display names take the new culture.
            LoadMediaTypes();

            FilesCountLabel.Text = Resources.Strings.FilesCount.Format(VirtualItemCount);
            ListCountLabel.Text = Resources.Strings.ListItemCount.Format(FilesListView.Items.Count);

            WMPlayerSmallControl.SetCultureTexts(sender, e);
        }

        private void Frame_IPhoneConnected(object sender, ConnectEventArgs e)
        {
            // Loading is deferred to the timer's Tick, which runs once the message loop handles
            // it.
            LoadTimer.Start();
        }

        private void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args)
        {
            // Only disables the list; its items stay in place.
            FilesListView.Enabled = false;
        }

        private void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the current sort column flips the order; a new column starts ascending.
            // Clicking column 2 twice gives ascending, then descending.
            if (e.Column == Sorter.SortColumn)
            {
                Sorter.Order = Sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                Sorter.Order = SortOrder.Ascending;
            }

            Sorter.SortColumn = e.Column;

            // The order is applied by refilling the list through FillListView, not by sorting it
            // in place.
            FillListView();
        }

        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes each Start produce exactly one fill. This handler also runs on
            // GroupByComboBox.SelectedIndexChanged.
            LoadTimer.Stop();
            FillListView();
        }

        private void DownloadFromIPhoneButton_Click(object sender, EventArgs e)
        {
            if (FilesListView.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Resources.Strings.NonFilesSelected, Resources.Strings.Warning,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            try
            {
                // Several items go to a folder chosen in the folder browser, one item to a file
                // named in the save dialog; both start in My Music when no location is set yet.
                if (FilesListView.SelectedItems.Count > 1)
                {
                    if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
                    {
                        DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                    }
                    if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    // In this method the wait cursor is reset only in the catch block.
                    Cursor = Cursors.WaitCursor;
                    DownloadFilesAsync(FilesListView.SelectedItems, DownloadBrowserDialog.SelectedPath, true, DownloadFinished);
                }
                else
                {
                    var listViewItem = FilesListView.SelectedItems[0];
                    var mediaInfo = listViewItem.Tag as IMediaData;
                    if (mediaInfo == null)
                    {
                        return;
                    }

                    var mediaFile = mediaInfo.File;
                    if (mediaFile == null)
                    {
                        return;
                    }

                    if (DownloadFileDialog.InitialDirectory.IsNullOrTrimmedEmpty())
                    {
                        DownloadFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                    }

                    // The suggested name comes from CreateFileName; the item's text replaces it
                    // when it is empty or "---".
                    DownloadFileDialog.FileName = CreateFileName(mediaInfo);
                    DownloadFileDialog.DefaultExt = mediaInfo.File.Extension;
                    DownloadFileDialog.Filter = Resources.Strings.AudioDownloadFileOpenFilter.FormatPlaceHolders(mediaFile.Extension ?? string.Empty);
                    // Choosing an existing file gives no overwrite confirmation.
                    DownloadFileDialog.OverwritePrompt = false;

                    if (string.IsNullOrEmpty(DownloadFileDialog.FileName) || DownloadFileDialog.FileName.Equals("---"))
                    {
                        DownloadFileDialog.FileName = listViewItem.Text;
                    }

                    if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    Cursor = Cursors.WaitCursor;
                    DownloadFileAsync(listViewItem, DownloadFileDialog.FileName, true, DownloadFinished);
                    // The item is deselected as soon as its download has started.
                    listViewItem.Selected = false;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
                Cursor = Cursors.Default;
            }
        }

        private void PreviewButton_Click(object sender, EventArgs e)
        {
            // Downloads the selection to the user's custom temp path and finishes through
            // DownloadForPreviewFinished instead of DownloadFinished.
            DownloadFilesAsync(FilesListView.SelectedItems, Frame.UserSettings.CustomTempPath, true, DownloadForPreviewFinished);
        }

        private void Music2Control_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                RefreshToolStripMenuItem_Click(sender, e);
            }
            else if (e.KeyCode == Keys.A && e.Control)
            {
                // The selection handler is detached while all items are selected, so it does not
                // run once for every item and load each one into the player; it is attached again
                // afterwards.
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
                // On right-click, preview and both download commands are enabled only when at
                // least one item is selected.
                var isEnabled = FilesListView.SelectedItems.Count > 0;
                PreviewToolStripMenuItem.Enabled = isEnabled;
                DownloadFileFromIPhoneButton.Enabled = isEnabled;
                DownloadToolStripMenuItem.Enabled = isEnabled;
            }
        }

        private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ItemDrag(FilesListView);
        }

        private void FilesListView_DragOver(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, as a copy; anything else shows the no-drop effect.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.None;
            else
                e.Effect = DragDropEffects.Copy;
        }

        private void FilesListView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void FilesListView_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void ConvertToRingtoneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Conversion runs only when exactly one item is selected; if that item's Tag is
                // not IMediaData, the event carries null.
                if (FilesListView.SelectedItems.Count == 1)
                {
                    // The tooltip is switched off and pending messages are pumped before the
                    // handler runs; OnLoaded follows it, and the tooltip is switched back on
                    // afterwards.
                    ListViewItemToolTip.Active = false;
                    Application.DoEvents();
                    OnConvertToRingtone(new EventArgs<IMediaData>(FilesListView.SelectedItems[0].Tag as IMediaData));
                    OnLoaded(e);
                    ListViewItemToolTip.Active = true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The list is reloaded only when DeleteFile returns true.
            if (DeleteFile(FilesListView))
                LoadTimer.Start();
        }

        private void FilesListView_MouseHover(object sender, EventArgs e)
        {
            // Focusing the list on hover lets its KeyUp shortcuts (F5, Ctrl+A) work without a
            // click first.
            FilesListView.Focus();
        }

        private void SearchButton_Click(object sender, EventArgs e)
        {
            // The button stays disabled while the synchronous fill runs with reload set to true.
            SearchButton.Enabled = false;
            FillListView(true);
            SearchButton.Enabled = true;
        }

        private void YearComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            _yearNonNumberEntered = false;
            // Top-row digits, keypad digits and Backspace are allowed; every other key is flagged,
            // and so is any key pressed with Shift held. '7' passes, 'A' is blocked, and Shift+7
            // is blocked.
            if (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9)
            {
                if (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9)
                {
                    if (e.KeyCode != Keys.Back)
                    {
                        _yearNonNumberEntered = true;
                    }
                }
            }
            if (ModifierKeys == Keys.Shift)
            {
                _yearNonNumberEntered = true;
            }
            e.Handled = _yearNonNumberEntered;
        }

        private void YearComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Suppresses the character when KeyDown flagged its key.
            e.Handled = _yearNonNumberEntered;
        }

        private void SearchTaskbox_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in any search field runs the same search as the search button.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                SearchButton_Click(sender, e);
            }
        }

        private void SearchTaskbox_Expanded(object sender, EventArgs e)
        {
            // Expanding sets the taskbox to 130 pixels high, enough to show both rows of search
            // fields, and puts the caret in the title field.
            SearchTaskbox.Height = 130;
            TitleComboBox.Focus();
        }

        private void FilesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the first selected item is used; items without media data or a file are
            // ignored.
            if (FilesListView.SelectedItems.Count == 0)
                return;

            try
            {
                var mediaInfo = FilesListView.SelectedItems[0].Tag as IMediaData;
                if (mediaInfo == null)
                    return;

                var mediaFile = mediaInfo.File;
                if (mediaFile == null)
                    return;

                // In ringtone mode the selection triggers conversion and returns without loading
                // the player.
                if (_selectToRingtone)
                {
                    ListViewItemToolTip.Active = false;
                    Application.DoEvents();
                    OnConvertToRingtone(new EventArgs<IMediaData>(mediaInfo));
                    OnLoaded(EventArgs.Empty);
                    ListViewItemToolTip.Active = true;
                    return;
                }

                this.WMPlayerSmallControl.SetFileToPlay(mediaFile.FullFilePath);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        private void ResetSearchCriteriaButton_Click(object sender, EventArgs e)
        {
            // Clears the text fields; the media-type selection is left as it is.
            TitleComboBox.Text = null;
            ArtistComboBox.Text = null;
            AlbumComboBox.Text = null;
            GenreComboBox.Text = null;
            YearComboBox.Text = null;
        }

        private void DesktopMenuItem_Click(object sender, EventArgs e)
        {
            // Sends the selected items to the desktop directory, and MyMusicMenuItem_Click below
            // to the My Music folder.
            DownloadFilesAsync(FilesListView, Environment.SpecialFolder.DesktopDirectory, DownloadFinished);
        }

        private void MyMusicMenuItem_Click(object sender, EventArgs e)
        {
            DownloadFilesAsync(FilesListView, Environment.SpecialFolder.MyMusic, DownloadFinished);
        }

        private void EmailMenuItem_Click(object sender, EventArgs e)
        {
            SendListItemsPerEmail(FilesListView);
        }

        private void PagerButton_ItemClicked(object sender, TravelButtonItemClickedEventArgs e)
        {
            // Center and None clicks are ignored; back and forward move PageIndex by one, and
            // FillListView then re-enables the arrows within the page bounds.
            if (e.ClickedItem == TravelButtonItem.CenterButton || e.ClickedItem == TravelButtonItem.None) return;
            if (e.ClickedItem == TravelButtonItem.BackButton)
            {
                PageIndex--;
            }
            else if (e.ClickedItem == TravelButtonItem.ForwardButton)
            {
                PageIndex++;
            }
            FillListView();
        }

        private void PagerContextMenuButton_Click(object sender, EventArgs e)
        {
            var button = sender as ToolStripButton;
            // Page menu buttons carry their target page index in Tag as an Int16; any other sender
            // or tag is ignored.
            if (button == null || !(button.Tag is Int16)) return;
            PageIndex = (Int16)button.Tag;
            FillListView();
        }

        private void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The device databases are reloaded before the list is refilled with reload set to
            // true.
            Frame.IDevice.ReloadDatabases();
            FillListView(true);
        }
        #endregion

        #region Methods

        public void LoadFiles()
        {
            // Does nothing when the list already has items; otherwise it clears the count labels
            // and starts the deferred load.
            if (FilesListView.Items.Count != 0)
                return;

            FilesCountLabel.Text = null;
            ListCountLabel.Text = null;
            LoadTimer.Start();
        }

        public void LoadFilesForRingtoneMaker(bool recursive, params string[] iPhoneStartupPath)
        {
            // Ringtone mode is set before the load, so the next track selected is sent for
            // conversion.
            _selectToRingtone = true;
            LoadFiles();
        }

        #endregion

        #region Private Methods

        private void LoadMediaTypes()
        {
            // The first entry has no type and stands for all media types.
            var mediaTypes = new List<MediaTypeWrapper> {new MediaTypeWrapper()};

            Array.ForEach((MediaType[])Enum.GetValues(typeof(MediaType)), mediaType =>
                {
                    // On devices whose product version is below 5, every MediaType value is
                    // offered; from 5 on, only AudioBook and Audio.
                    if (Frame.IDevice.SystemVersion.ProductVersion.Major < 5)
                    {
                        mediaTypes.Add(new MediaTypeWrapper { MediaType = mediaType });
                        return;
                    }

                    switch (mediaType)
                    {
                        case MediaType.AudioBook:
                        case MediaType.Audio:
                            mediaTypes.Add(new MediaTypeWrapper { MediaType = mediaType });
                            break;
                        default:
                            break;
                    }
                });

            // DisplayMember names the wrapper's localised name property.
            MediaTypeComboBox.DataSource = mediaTypes;
            MediaTypeComboBox.DisplayMember = "MediaTypeName";
        }

        private void FillListView(bool reload = false)
        {
            Frame.Form.Cursor = Cursors.WaitCursor;
            // Genres are bound only when the collection is not null.
            if (Genres != null)
            {
                GenreComboBox.DataSource = Genres;
                GenreComboBox.DisplayMember = "Name";
            }

            // The pager button and PagerContextMenuButton_Click are passed along, so the page
            // menu's buttons come back through that handler.
            LoadMediaTracks(FilesListView, SearchCriterias, GroupByComboBox.Text, ArtistComboBox, TitleComboBox, AlbumComboBox, PagerButton, PagerContextMenuButton_Click, reload);

            FilesCountLabel.Text = Resources.Strings.FilesCount.Format(VirtualItemCount);
            ListCountLabel.Text = Resources.Strings.ListItemCount.Format(FilesListView.Items.Count);

            CheckCurrentPagerPage(PagerButton);
            // Back is enabled from page index 1 and forward up to MaxPages − 2. With MaxPages 3:
            // index 0 enables only forward, index 2 only back; with MaxPages 0 or 1, forward stays
            // off.
            PagerButton.BackEnabled = (PageIndex > 0);
            PagerButton.ForwardEnabled = (PageIndex < MaxPages - 1);
            Frame.Form.Cursor = Cursors.Default;
        }

        #endregion

        /// <summary>
        /// Sets the display mode of the file list only.
        /// </summary>
        public override void SetFileView(View view)
        {
            FilesListView.View = view;
        }
    }
}
