/*
 * Shows a device's music library in a paged list view, with search, grouping, preview, download,
 * drag-out and a small player. Device connect and disconnect, deletes and LoadFiles only start
 * LoadTimer, and its first tick stops it and calls FillListView. Search, sort, group and paging
 * changes call FillListView directly. FillListView hands SearchCriterias, the grouping text, the
 * combo boxes and the pager to the inherited LoadMediaTracks, then updates the count labels and
 * pager arrows. Selecting a row either plays the file or, when ringtone mode is set, raises
 * ConvertToRingtone. Culture changes rewrite every caption and rebuild the group, year and media
 * type lists.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls.ThemedControls;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneLib;
using Evrefen.IPhoneLib.Data;
using Evrefen.IPhoneLib.Data.DataBaseFile;
using Control = System.Windows.Forms.Control;
using SearchCriterias = Evrefen.IPhoneLib.Data.MediaData.SearchCriterias;
using TraceLevel = System.Diagnostics.TraceLevel;

#endregion

namespace Evrefen.IPhoneExplorer.Controls
{
    /// <summary>
    /// The Music view.
    /// </summary>
    public partial class Music2Control : MultiMediaBaseControl, IMediaSearch
    {
        #region Fields and Structs

        /// <summary>
        /// Raised by OnConvertToRingtone with the chosen track; subscribers receive this control as
        /// sender.
        /// </summary>
        public EventHandler<EventArgs<MediaData>> ConvertToRingtone;
        /// <summary>
        /// Ringtone mode: set by LoadFilesForRingtoneMaker and cleared by OnConvertToRingtone, so
        /// only the next selection is routed to ringtone conversion instead of the player.
        /// </summary>
        private bool _selectToRingtone;
        /// <summary>
        /// Shared between YearComboBox_KeyDown and YearComboBox_KeyPress, because KeyPress has no
        /// key code and must reuse the decision KeyDown made for the same keystroke.
        /// </summary>
        private bool _yearNonNumberEntered;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Music2Control"/> class.
        /// </summary>
        public Music2Control()
        {
            // Builds the controls only; no frame, device or culture events are wired on this path.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Music2Control"/> class.
        /// </summary>
        /// <param name="frame"></param>
        public Music2Control(Frame frame)
            : base(frame, ListType.Music)
        {
            InitializeComponent();

            // Both connect and disconnect just start LoadTimer, so the list reloads on the timer's
            // tick rather than inside the device event.
            frame.IPhone.Connect += Frame_IPhoneConnectionChanged;
            frame.IPhone.Disconnect += Frame_IPhoneConnectionChanged;
            frame.CultureChanged += Frame_CultureChanged;
            // Applies captions at once; the null sender is passed on to
            // WMPlayerSmallControl.SetCultureTexts at the end.
            Frame_CultureChanged(null, System.EventArgs.Empty);

            FilesListView.MouseMove += FilesListView_MouseMove;
            FilesListView.ItemMouseHover += FilesListView_ItemMouseHover;

            // from Player Extended control
            WMPlayerSmallControl.Frame = frame;
        }

        #endregion

        #region Events

        /// <summary>
        /// Load event of the control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Music2Control_Load(object sender, System.EventArgs e)
        {
            // check wether is Office available or not ?
            EmailMenuItem.Visible = CheckOutlookInstalled();
        }

        /// <summary>
        /// Clears ringtone mode before notifying subscribers, so a handler that changes the
        /// selection sends it to the player, not back into conversion.
        /// </summary>
        protected virtual void OnConvertToRingtone(EventArgs<MediaData> args)
        {
            _selectToRingtone = false;
            if (ConvertToRingtone != null) ConvertToRingtone(this, args);
        }

        /// <summary>
        /// Event for Frame_CultureChanged event.
        /// Change the culture and set matching captions.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Frame_CultureChanged(object sender, System.EventArgs e)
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
            // The » marks wrap the localized word, so the button reads like "» Download »" in
            // every language.
            DownloadFileFromIPhoneButton.Text = string.Format("» {0} »", Strings.Download);
            DownloadToolStripMenuItem.Text = Strings.Download;
            RefreshToolStripMenuItem.Text = Strings.Refresh;
            DeleteToolStripMenuItem.Text = Strings.DeleteFolder;
            ConvertToRingtoneToolStripMenuItem.Text = Strings.ConvertToRingtone;

            TitleLabel.Text = Strings.Title;
            SearchTaskbox.HeaderText = Strings.TitleSearch;
            ArtistLabel.Text = Strings.Artist;
            AlbumLabel.Text = Strings.Album;
            GenreLabel.Text = Strings.Genre;
            YearLabel.Text = Strings.Year;
            MediaTypeLabel.Text = Strings.MediaType;
            PlayerTaskbox.HeaderText = Strings.Player;
            GroupByLabel.Text = Strings.GroupBy;

            SearchButton.Text = string.Format("» {0} »", Strings.Search);
            ResetSearchCriteriaButton.Text = Strings.Reset;

            // SendTo menu
            SendToMenuItem.Text = Strings.SendTo;
            DesktopMenuItem.Text = Strings.Desktop;
            MyMusicMenuItem.Text = Strings.MyMusic;
            EmailMenuItem.Text = Strings.EmailReceiver;

            // GroupByComboBox
            GroupByComboBox.Items.Clear();
            // Index 0 is the default grouping; FillListView passes the shown text of this box to
            // LoadMediaTracks, so these localized strings are what decides the grouping.
            GroupByComboBox.Items.Add(Strings.Default);
            GroupByComboBox.Items.Add(Strings.Artist);
            GroupByComboBox.Items.Add(Strings.Album);
            GroupByComboBox.Items.Add(Strings.Year);
            GroupByComboBox.SelectedIndex = 0;
            // Any later grouping change reloads through LoadTimer_Tick, which stops the timer and
            // fills the list at once.
            GroupByComboBox.SelectedIndexChanged += LoadTimer_Tick;

            YearComboBox.Items.Clear();

            // Lists years from the current one down to 1950 inclusive; with a current year Y the
            // box holds Y − 1949 entries.
            for (int i = DateTime.Today.Year; i > 1949; i--)
            {
                YearComboBox.Items.Add(i);
            }

            // Rebuilt here so media type names follow the new culture.
            LoadMediaTypes();

            // Counts are refreshed with the new format strings; VirtualItemCount is the total of
            // matching files, the second label only the rows now shown.
            FilesCountLabel.Text = Strings.FilesCount.Format(VirtualItemCount);
            ListCountLabel.Text = Strings.ListItemCount.Format(FilesListView.Items.Count);

            // player
            WMPlayerSmallControl.SetCultureTexts(sender, e);
        }

        /// <summary>
        /// Event for Frame_IPhoneConnectionChanged event.
        /// Loads view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Frame_IPhoneConnectionChanged(object sender, ConnectEventArgs e)
        {
            // A WinForms timer ticks on the UI thread, so FillListView runs there after the
            // timer's interval.
            LoadTimer.Start();
        }

        /// <summary>
        /// ColumnClick event of the FilesListView view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if the clicked column is already the column that is 
            // being sorted.
            if (e.Column == Sorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                Sorter.Order = Sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                Sorter.Order = SortOrder.Ascending;
            }
            // Set the sort column to the new sort order.
            Sorter.SortColumn = e.Column;
            // Perform the sort with these new sort options.
            FillListView();
        }

        /// <summary>
        /// Tick event of the timer control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopped first so one start yields exactly one reload, however many starts came
            // before the tick.
            LoadTimer.Stop();
            FillListView();
        }

        /// <summary>
        /// Download folder button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DownloadFromIPhoneButton_Click(object sender, System.EventArgs e)
        {
            // Also used by the Download menu item, so both paths show the same warning when
            // nothing is selected.
            if (FilesListView.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            }

            try
            {
                if (FilesListView.SelectedItems.Count > 1)
                {
                    // The folder dialog opens in My Music only until a folder has been chosen;
                    // later it reopens at the last one.
                    if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
                    {
                        DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                    }

                    if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel) return;

                    Cursor = Cursors.WaitCursor;
                    // Several files go to one folder; the cursor set to waiting here is left to
                    // the DownloadFinished path or the catch below.
                    DownloadFilesAsync(FilesListView.SelectedItems, DownloadBrowserDialog.SelectedPath, true, DownloadFinished);
                }
                else
                {
                    // Exactly one item is selected here, so the first entry is the only one.
                    var selected = FilesListView.SelectedItems[0];

                    var mediaData = selected.Tag as MediaData;
                    if (mediaData == null) return;

                    var mediaFile = mediaData.File;
                    if (mediaFile == null) return;

                    if (DownloadFileDialog.InitialDirectory.IsNullOrTrimmedEmpty())
                    {
                        DownloadFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                    }
                    // The file name comes from CreateFileName using the track's metadata, and the
                    // filter is built from the file's extension, an empty string when it has none.
                    DownloadFileDialog.FileName = CreateFileName(mediaData);
                    DownloadFileDialog.DefaultExt = mediaData.File.Extension;
                    DownloadFileDialog.Filter = Strings.AudioDownloadFileOpenFilter.FormatPlaceHolders(mediaFile.Extension != null ? mediaFile.Extension : string.Empty);
                    // No overwrite prompt is shown, so an existing file of the chosen name is not
                    // questioned by the dialog.
                    DownloadFileDialog.OverwritePrompt = false;

                    // When no usable name comes back, empty or the "---" placeholder, the row's
                    // caption is used instead.
                    if (string.IsNullOrEmpty(DownloadFileDialog.FileName) || DownloadFileDialog.FileName.Equals("---"))
                    {
                        DownloadFileDialog.FileName = selected.Text;
                    }
                    if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel) return;

                    Cursor = Cursors.WaitCursor;
                    DownloadFileAsync(selected, DownloadFileDialog.FileName, true, DownloadFinished);
                    // Deselecting after starting means the single-file download does not keep the
                    // row marked.
                    selected.Selected = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced; the cursor is reset so the control does not stay in the
                // wait state.
                Trace.WriteLine(this, TraceLevel.Error, ex);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Start fot preview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreviewButton_Click(object sender, System.EventArgs e)
        {
            // Preview downloads the selection into the user's temp path;
            // DownloadForPreviewFinished handles the files once they arrive.
            DownloadFilesAsync(FilesListView.SelectedItems, Frame.UserSettings.CustomTempPath, true, DownloadForPreviewFinished);
        }

        /// <summary>
        /// KeyUp event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Music2Control_KeyUp(object sender, KeyEventArgs e)
        {
            // Bound to both the list view's and the control's KeyUp, so F5 and Ctrl+A work while
            // either has focus.
            if (e.KeyCode == Keys.F5)
            {
                // call refresh
                RefreshToolStripMenuItem_Click(sender, e);
            }
            if (e.KeyCode == Keys.A && e.Control)
            {
                // The selection handler is detached while selecting everything; otherwise each row
                // would fire it and load that file into the player in turn.
                FilesListView.SelectedIndexChanged -= FilesListView_SelectedIndexChanged;
                foreach (ListViewItem item in FilesListView.Items)
                {
                    item.Selected = true;
                }
                FilesListView.SelectedIndexChanged += FilesListView_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// Event for FilesListView_MouseClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilesListView_MouseClick(object sender, MouseEventArgs e)
        {
            // Menu and button states are recomputed only on right-click, just before the context
            // menu opens.
            if (e.Button == MouseButtons.Right)
            {
                var enable = FilesListView.SelectedItems.Count > 0;
                PreviewToolStripMenuItem.Enabled = enable;
                DownloadFileFromIPhoneButton.Enabled = enable;
                DownloadToolStripMenuItem.Enabled = enable;
            }
        }

        private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // DownloadFiles returns the local paths of the selected files; null means there is
            // nothing to drag, so no drag starts.
            string[] fileNames = DownloadFiles(FilesListView);
            if (fileNames != null) DoDragDrop(new DataObject(DataFormats.FileDrop, fileNames), DragDropEffects.Copy);
        }

        private void FilesListView_DragOver(object sender, DragEventArgs e)
        {
            // Only Explorer-style file lists are accepted; anything else shows the no-drop cursor.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.None;
            else
                e.Effect = DragDropEffects.Copy;
        }

        private void FilesListView_DragEnter(object sender, DragEventArgs e)
        {
            // Same rule as DragOver, applied when the drag first enters the list.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop)
                           ? DragDropEffects.Copy
                           : DragDropEffects.None;
        }

        /// <summary>
        /// filesListView_DragDrop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilesListView_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void ConvertToRingtoneToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // call selection change
            try
            {
                // Conversion needs exactly one track; with none or several nothing happens.
                if (FilesListView.SelectedItems.Count == 1)
                {
                    // The tooltip is turned off and pending messages are pumped so it is hidden
                    // before the conversion subscriber runs.
                    ListViewItemToolTip.Active = false;
                    Application.DoEvents();

                    // A Tag that is not MediaData is passed on as null data.
                    OnConvertToRingtone(new EventArgs<MediaData>(FilesListView.SelectedItems[0].Tag as MediaData));

                    // OnLoaded is raised after the conversion request, then the tooltip is turned
                    // back on.
                    OnLoaded(e);

                    ListViewItemToolTip.Active = true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Delete event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Reloads only when DeleteFile reports success, again through LoadTimer.
            if (DeleteFile(FilesListView))
                LoadTimer.Start();
        }

        /// <summary>
        /// Taking focus on hover lets the list receive F5 and Ctrl+A without a click first.
        /// </summary>
        private void FilesListView_MouseHover(object sender, System.EventArgs e)
        {
            // Focus for  keyup events
            FilesListView.Focus();
        }

        /// <summary>
        /// SearchButton click eevent.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchButton_Click(object sender, System.EventArgs e)
        {
            // The button is disabled while the synchronous reload runs, so clicks during it cannot
            // start another.
            SearchButton.Enabled = false;
            FillListView();
            SearchButton.Enabled = true;
        }

        /// <summary>
        /// Event for YearComboBox_KeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void YearComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Reset on every key so a digit after a rejected key is allowed again.
            _yearNonNumberEntered = false;
            //if expression matches 0-9 key value
            if (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9)
            {
                // if expression matches numerical keypad numeric keya value
                if (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9)
                {
                    //if expression matches Backspace
                    if (e.KeyCode != Keys.Back)
                    {
                        // Any key outside the top-row digits, the keypad digits and Backspace is
                        // rejected; for example "A" or "-" is blocked, "7" and Backspace pass.
                        _yearNonNumberEntered = true;
                    }
                }
            }
            //If shift key was pressed
            if (ModifierKeys == Keys.Shift)
            {
                // Shift alone also rejects, so Shift+5 cannot slip a symbol in through a digit
                // key.
                _yearNonNumberEntered = true;
            }
            // Marks the key down as handled; the same flag then suppresses the character in
            // KeyPress.
            e.Handled = _yearNonNumberEntered;
        }

        /// <summary>
        /// Event for YearComboBox_KeyPress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void YearComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Suppresses the character that the rejected key would have typed into the box.
            e.Handled = _yearNonNumberEntered;
        }

        /// <summary>
        /// Event for SearchTaskbox_KeyUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchTaskbox_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in any search field runs the search just like clicking the Start button.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                SearchButton_Click(sender, e);
            }
        }

        private void SearchTaskbox_Expanded(object sender, System.EventArgs e)
        {
            // Expands to 130 pixels so the second row of fields, which ends near 121 pixels, is
            // fully visible; the collapsed height is 40.
            SearchTaskbox.Height = 130;
            TitleComboBox.Focus();
        }

        /// <summary>
        /// Event for FilesListView_SelectedIndexChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilesListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Deselection also fires this event; with nothing selected there is nothing to play.
            if (FilesListView.SelectedItems.Count == 0) return;

            try
            {
                // Only the first selected row is used, even when several are selected.
                var mediaData = FilesListView.SelectedItems[0].Tag as MediaData;
                if (mediaData == null) return;

                var mediaFile = mediaData.File;
                if (mediaFile == null) return;

                // In ringtone mode the selection is a pick for conversion, so it goes to
                // OnConvertToRingtone and the player is left alone.
                if (_selectToRingtone)
                {
                    ListViewItemToolTip.Active = false;
                    Application.DoEvents();

                    OnConvertToRingtone(new EventArgs<MediaData>(FilesListView.SelectedItems[0].Tag as MediaData));
                    OnLoaded(System.EventArgs.Empty);

                    ListViewItemToolTip.Active = true;
                    return;
                }

                // Otherwise the player is pointed at the track's full path on the connected
                // device.
                WMPlayerSmallControl.SetFileToPlay(mediaFile.FullFilePath(Frame.IPhone));
            }
            catch (Exception ex)
            {
                // Failures are traced and swallowed so a bad row does not stop selection.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Reset search criteria button handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetSearchCriteriaButton_Click(object sender, System.EventArgs e)
        {
            // Only the text fields are cleared; the media type choice stays and no new search is
            // run until Start or Enter.
            TitleComboBox.Text = null;
            ArtistComboBox.Text = null;
            AlbumComboBox.Text = null;
            GenreComboBox.Text = null;
            YearComboBox.Text = null;
        }

        /// <summary>
        /// SendTo/Desktop menu item click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DesktopMenuItem_Click(object sender, System.EventArgs e)
        {
            // Sends the current selection to the desktop folder; the overload takes a special
            // folder rather than a path.
            DownloadFilesAsync(FilesListView, Environment.SpecialFolder.DesktopDirectory, DownloadFinished);
        }

        /// <summary>
        /// SendTo/MyMusic menu item click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyMusicMenuItem_Click(object sender, System.EventArgs e)
        {
            DownloadFilesAsync(FilesListView, Environment.SpecialFolder.MyMusic, DownloadFinished);
        }

        /// <summary>
        /// SendTo/Email menu item click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EmailMenuItem_Click(object sender, System.EventArgs e)
        {
            // This item is shown only when CheckOutlookInstalled returned true during Load.
            SendListItemsPerEmail(FilesListView);
        }

        private void PagerButton_ItemClicked(object sender, TravelButtonItemClickedEventArgs e)
        {
            // More and Current do not change the page, so they return without a reload.
            if (e.ClickedItem == TravelButtonItem.More || e.ClickedItem == TravelButtonItem.Current) return;

            // PageIndex stays in range because FillListView disables Back on the first page and
            // Forward on the last.
            if (e.ClickedItem == TravelButtonItem.Back) PageIndex--;
            else if (e.ClickedItem == TravelButtonItem.Forward) PageIndex++;

            FillListView();
        }

        private void PagerContextMenuButton_Click(object sender, System.EventArgs e)
        {
            // These buttons are built by LoadMediaTracks with this handler; their Tag must be a
            // short page index, anything else is ignored.
            var menuItem = sender as ToolStripButton;
            if (menuItem == null || !(menuItem.Tag is short)) return;

            PageIndex = (short)menuItem.Tag;
            FillListView();
        }

        /// <summary>
        /// Refresh event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Reloads the databases first, then refills with reload set so the new data is used
            // rather than any cached list.
            ReloadDatabases();
            FillListView(true);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Load files to the view.
        /// </summary>
        public void LoadFiles()
        {
            // Only an empty list triggers a load; calling again once rows are shown does nothing,
            // and F5 is the way to reload.
            if (FilesListView.Items.Count == 0)
            {
                FilesCountLabel.Text = null;
                ListCountLabel.Text = null;

                LoadTimer.Start();
            }
        }

        /// <summary>
        /// Loads music files to the select compose ringtones control.
        /// </summary>
        public void LoadFilesForRingtoneMaker(bool recursive, params string[] iPhoneStartupPath)
        {
            // Turns on ringtone mode so the next selected track is sent to ConvertToRingtone
            // instead of the player.
            _selectToRingtone = true;
            LoadFiles();
        }

        /// <summary>
        /// Sets the view element view attribute.
        /// </summary>
        /// <param name="view"></param>
        public override void SetFileView(View view)
        {
            // Switches the list view between its display modes, such as details or icons.
            FilesListView.View = view;
        }

        #endregion

        #region Private Methods

        private void LoadMediaTypes()
        {
            // The first wrapper has no media type and stands for all types; its display name is
            // null, so it shows as a blank entry.
            var itemsList = new List<MediaTypeWrapper> {(new MediaTypeWrapper())};

            // One entry follows for each MediaType value, in declaration order.
            Array.ForEach((MediaType[])Enum.GetValues(typeof(MediaType)), mediaType => itemsList.Add(new MediaTypeWrapper { MediaType = mediaType }));

            MediaTypeComboBox.DataSource = itemsList;
            // With no ValueMember set, SelectedValue later returns the whole wrapper, which
            // SearchCriterias relies on.
            MediaTypeComboBox.DisplayMember = "MediaTypeName";
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="reload"></param>
        private void FillListView(bool reload = false)
        {
            // The wait cursor is set on the whole form, not just this control, while tracks load.
            Frame.Form.Cursor = Cursors.WaitCursor;

            // Genres is bound only once it is available; until then the genre box keeps its
            // earlier items.
            if (Genres != null)
            {
                GenreComboBox.DataSource = Genres;
                GenreComboBox.DisplayMember = "Name";
            }

            // LoadMediaTracks fills the list with the page at PageIndex, using the search fields,
            // the grouping text and the sort state, and builds the pager menu entries wired to
            // PagerContextMenuButton_Click.
            LoadMediaTracks(FilesListView, SearchCriterias, GroupByComboBox.Text, ArtistComboBox, TitleComboBox, AlbumComboBox, PagerButton, PagerContextMenuButton_Click, reload);

            FilesCountLabel.Text = Strings.FilesCount.Format(VirtualItemCount);
            ListCountLabel.Text = Strings.ListItemCount.Format(FilesListView.Items.Count);

            // CheckCurrentPagerPage updates the pager's page entries to match the current page.
            CheckCurrentPagerPage(PagerButton);

            // Back is allowed after the first page and Forward before the last; for example with
            // MaxPages 3, page 0 enables only Forward and page 2 only Back, and with MaxPages 0
            // both are off.
            PagerButton.BackEnabled = PageIndex > 0;
            PagerButton.ForwardEnabled = PageIndex < MaxPages - 1;

            Frame.Form.Cursor = Cursors.Default;
        }

        #region Nested type: MediaTypeWrapper

        /// <summary>
        /// Wraps the enum so the combo box can hold a no-filter entry and show localized names.
        /// </summary>
        private struct MediaTypeWrapper
        {
            /// <summary>
            /// Null means no media type filter.
            /// </summary>
            public MediaType? MediaType { get; set; }

            public string MediaTypeName
            {
                // The enum name is the resource key, so each MediaType value needs a matching
                // string in Strings or its name comes back null.
                get { return MediaType == null ? null : Strings.ResourceManager.GetString(MediaType.ToString()); }
            }
        }

        #endregion

        public SearchCriterias SearchCriterias
        {
            get
            {
                // Built fresh on every read from the current field contents; texts are passed as
                // typed, and GenreID is null when no genre is selected.
                var searchCriterias = new SearchCriterias
                                          {
                                              Album = AlbumComboBox.Text,
                                              Artist = ArtistComboBox.Text,
                                              Title = TitleComboBox.Text,
                                              GenreID = GenreComboBox.SelectedItem == null
                                                            ? (int?)null
                                                            : ((Genre)GenreComboBox.SelectedItem).ID
                                          };

                // The cast works because SelectedValue is the bound wrapper itself.
                var item = (MediaTypeWrapper)MediaTypeComboBox.SelectedValue;

                // The no-filter entry becomes a fixed list of six types, including the enum's
                // default value, not every defined type; a chosen entry filters on that one type
                // only.
                searchCriterias.MediaTypes = item.MediaType == null ? new[] { MediaType.Libary, default(MediaType), MediaType.VoiceMemo, MediaType.PopvoiceMemo, MediaType.PodcastMemo, MediaType.ITunesMemo } : new[] { item.MediaType.Value };

                int year;
                // A year is set only when the text parses as a whole number; "1985" gives 1985,
                // while an empty or non-numeric text leaves the year filter off.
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

        #endregion
    }
}
