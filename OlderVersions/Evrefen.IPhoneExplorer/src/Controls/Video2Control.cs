/*
 * Lists the device's video media tracks and lets the user search, group, sort, page through,
 * preview and download them. Device connect and disconnect, a delete that succeeds, a change of
 * grouping and LoadFiles on an empty list all start LoadTimer. Its tick stops the timer and calls
 * FillListView, which passes the search criteria, the grouping text and the pager to the base
 * class's LoadMediaTracks. Sorting, paging and refresh call FillListView directly. The sort column
 * and order, page index, page count, total item count and genre list all come from the inherited
 * Sorter, PageIndex, MaxPages, VirtualItemCount and Genres.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.ShellLib;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneLib;
using Evrefen.IPhoneLib.Data;
using Evrefen.Serialization;
using Evrefen.Util;

namespace Evrefen.IPhoneExplorer.Controls
{
    public partial class Video2Control : MultiMediaBaseControl, IMediaSearch
    {
        /// <summary>
        /// Only builds the child controls. It subscribes to no device or culture events, so nothing
        /// loads on its own.
        /// </summary>
        public Video2Control()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Calls Frame_CultureChanged once by hand so that localized texts, the grouping choices
        /// and the year list are in place before the first fill.
        /// </summary>
        public Video2Control(Frame frame)
            : base(frame, ListType.MediaTracksByType)
        {
            InitializeComponent();
            Frame.IPhone.Connect += Frame_IPhoneConnectionChanged;
            Frame.IPhone.Disconnect += Frame_IPhoneConnectionChanged;
            Frame.CultureChanged += Frame_CultureChanged;
            Frame_CultureChanged(null, EventArgs.Empty);
            FilesListView.MouseMove += FilesListView_MouseMove;
            FilesListView.ItemMouseHover += FilesListView_ItemMouseHover;
        }

        /// <summary>
        /// Rewrites every visible caption from Strings and rebuilds the Group by and Year lists, so
        /// it can run again whenever the culture changes.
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
            DownloadFileFromIPhoneButton.Text = string.Format("» {0} »", Strings.Download);
            DownloadToolStripMenuItem.Text = Strings.Download;
            RefreshToolStripMenuItem.Text = Strings.Refresh;
            DeleteToolStripMenuItem.Text = Strings.DeleteFolder;
            TitleLabel.Text = Strings.Title;
            SearchTaskbox.HeaderText = Strings.TitleSearch;
            ArtistLabel.Text = Strings.Artist;
            GenreLabel.Text = Strings.Genre;
            YearLabel.Text = Strings.Year;
            GroupByLabel.Text = Strings.GroupBy;
            SearchButton.Text = string.Format("» {0} »", Strings.Search);
            ResetSearchCriteriaButton.Text = Strings.Reset;
            //Group by
            GroupByComboBox.Items.Clear();
            // Default is added first, so index 0 means no grouping. FillListView passes the
            // selected text, not the index, to LoadMediaTracks.
            GroupByComboBox.Items.Add(Strings.Default);
            GroupByComboBox.Items.Add(Strings.Artist);
            GroupByComboBox.Items.Add(Strings.Year);
            GroupByComboBox.SelectedIndex = 0;
            GroupByComboBox.SelectedIndexChanged += LoadTimer_Tick;
            //Year
            YearComboBox.Items.Clear();
            // Fills the years from the current year down to 1950 inclusive, newest first.
            for (int i = DateTime.Today.Year; i > 1949; i--)
            {
                YearComboBox.Items.Add(i);
            }
			FilesCountLabel.Text = Strings.FilesCount.FormatPlaceHolders(FilesListView.Items.Count);
			ListCountLabel.Text = Strings.ListItemCount.Format(FilesListView.Items.Count);
        }

        /// <summary>
        /// Defers the reload to the next LoadTimer tick rather than filling inside the device
        /// event.
        /// </summary>
        private void Frame_IPhoneConnectionChanged(object sender, ConnectEventArgs e)
        {
            LoadTimer.Start();
        }

        /// <summary>
        /// Clicking the column that is already sorted flips its order. Clicking any other column
        /// starts it ascending. For example, clicking Title twice sorts ascending, then descending.
        /// The list is then rebuilt to apply the new sort.
        /// </summary>
        private void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == Sorter.SortColumn)
            {
                if (Sorter.Order == SortOrder.Ascending)
                {
                    Sorter.Order = SortOrder.Descending;
                }
                else
                {
                    Sorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                Sorter.Order = SortOrder.Ascending;
            }
            Sorter.SortColumn = e.Column;
            FillListView();
        }

        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once for each Start, even though FillListView
            // can take a while.
            LoadTimer.Stop();
			FillListView();
        }

        private void DownloadFromIPhoneButton_Click(object sender, EventArgs e)
        {
            // With nothing selected, the user gets a warning and nothing is downloaded.
            if (FilesListView.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                if (FilesListView.SelectedItems.Count > 1)
                {
                    try
                    {
                        // A default folder is set only when the path is empty, so a folder the
                        // user picked earlier stays the default. If the My Videos lookup throws,
                        // the catch falls back to My Pictures.
                        if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
                            DownloadBrowserDialog.SelectedPath = ShellFunctions.GetSpecialFolderPath(ShellApi.CSIDL.CSIDL_MYVIDEO);
                    }
                    catch (Exception)
                    {
                        DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                    }

                    if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
                        return;
                    DownloadFilesAsync(FilesListView.SelectedItems, DownloadBrowserDialog.SelectedPath, true, DownloadFinished);
                }
                else
                {
                    var item = FilesListView.SelectedItems[0];
                    // Items without MediaData in their Tag, or whose MediaData has no File, are
                    // skipped without a message.
                    var mediaData = item.Tag as MediaData;
                    if (mediaData == null)
                        return;
                    var mediaFile = mediaData.File;
                    if (mediaFile == null)
                        return;
                    try
                    {
                        if (DownloadFileDialog.InitialDirectory.IsNullOrTrimmedEmpty())
                            DownloadFileDialog.InitialDirectory = ShellFunctions.GetSpecialFolderPath(ShellApi.CSIDL.CSIDL_MYVIDEO);
                    }
                    catch (Exception)
                    {
                        DownloadFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                    }
                    DownloadFileDialog.FileName = CreateFileName(mediaData);
                    DownloadFileDialog.DefaultExt = mediaData.File.Extension;
                    DownloadFileDialog.Filter = Strings.VideoDownloadFileOpenFilter.FormatPlaceHolders(mediaData.File.Extension);
                    DownloadFileDialog.OverwritePrompt = false;
                    // When CreateFileName gives an empty name or "---", the list item's text is
                    // used as the suggested file name.
                    if (string.IsNullOrEmpty(DownloadFileDialog.FileName) || DownloadFileDialog.FileName.Equals(@"---"))
                        DownloadFileDialog.FileName = item.Text;
                    if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
                        return;
                    // The item is deselected before the asynchronous download starts. Errors
                    // thrown when starting it are traced, not shown.
                    item.Selected = false;
                    try
                    {
                        DownloadFileAsync(item, DownloadFileDialog.FileName, true, DownloadFinished);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(this, System.Diagnostics.TraceLevel.Error, ex, Strings.IPhoneOccursDownladError);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, System.Diagnostics.TraceLevel.Error, ex);
            }
        }

        private void PreviewButton_Click(object sender, EventArgs e)
        {
			// Downloads every selected item into the user's temp path. DownloadForPreviewFinished
			// is used instead of DownloadFinished as the completion callback.
			DownloadFilesAsync(FilesListView.SelectedItems, Frame.UserSettings.CustomTempPath, true, DownloadForPreviewFinished);
        }

        /// <summary>
        /// Wired to both the list view's and the control's KeyUp. F5 refreshes and Ctrl+A selects
        /// every item in the list.
        /// </summary>
        private void Video2Control_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                RefreshToolStripMenuItem_Click(sender, e);
            }
	        if (e.KeyCode == Keys.A && e.Control)
	        {
                foreach (ListViewItem item in FilesListView.Items)
		        {
                    item.Selected = true;
		        }
	        }
        }

        private void FilesListView_MouseClick(object sender, MouseEventArgs e)
        {
            // On right-click, the preview and download commands are enabled only if at least one
            // item is selected.
            if (e.Button == MouseButtons.Right)
            {
                var enabled = FilesListView.SelectedItems.Count > 0;
                PreviewToolStripMenuItem.Enabled = enabled;
                DownloadFileFromIPhoneButton.Enabled = enabled;
                DownloadToolStripMenuItem.Enabled = enabled;
            }
        }

        private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // DownloadFiles returns null when there is nothing to drag, and then no drag is
            // started. Otherwise the returned names are offered as a file drop for copying.
            var fileNames = DownloadFiles(FilesListView);
            if (fileNames != null)
            {
                DoDragDrop(new DataObject(DataFormats.FileDrop, fileNames), DragDropEffects.Copy);
            }
        }

        private void FilesListView_DragOver(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, and only as a copy.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.None;
            }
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
        }

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The list is reloaded only when DeleteFile returns true.
            if (DeleteFile(FilesListView))
                LoadTimer.Start();
        }

        private void FilesListView_MouseHover(object sender, EventArgs e)
        {
            // Gives the list keyboard focus on hover so its key shortcuts work without a click
            // first.
            FilesListView.Focus();
        }

        private void SearchButton_Click(object sender, EventArgs e)
        {
            // FillListView runs synchronously, so the button stays disabled until the list has
            // been rebuilt.
            SearchButton.Enabled = false;
            FillListView();
            SearchButton.Enabled = true;
        }

        private void YearComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            // The flag is reset on every key. Only top-row digits, keypad digits and Backspace
            // leave it false, and any key pressed with Shift sets it. Setting Handled in KeyDown
            // does not stop the character, so YearComboBox_KeyPress uses the same flag to drop it.
            _yearNonNumberEntered = false;

            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9) && e.KeyCode != Keys.Back)
            {
                _yearNonNumberEntered = true;                
            }

            if (Control.ModifierKeys == Keys.Shift)
            {
                _yearNonNumberEntered = true;                
            }

            e.Handled = _yearNonNumberEntered;
        }

        private void YearComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = _yearNonNumberEntered;
        }

        private void SearchTaskbox_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the taskbox or any of its combo boxes runs the search.
            if (e.KeyCode == Keys.Enter || e.KeyData == Keys.Enter)
            {
                SearchButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Handles both Expanded and Collapsed, so it reads IsExpanded to tell which one happened.
        /// </summary>
        private void SearchTaskbox_Expanded(object sender, EventArgs e)
        {
            if (SearchTaskbox.IsExpanded)
            {
                TitleComboBox.Focus();
                // On expand, the list shrinks by 90 pixels and the taskbox moves up 90 and grows
                // from 40 to 130 pixels high, so its bottom edge stays put. On collapse, only the
                // list height and the taskbox top are restored here.
                FilesListView.Height = FilesListView.Height - 90;
                SearchTaskbox.Top = SearchTaskbox.Top - 90;
                SearchTaskbox.Height = 40 + 90;
            }
            else
            {
                FilesListView.Height = FilesListView.Height + 90;
                SearchTaskbox.Top = SearchTaskbox.Top + 90;
            }
        }

        private void ResetSearchCriteriaButton_Click(object sender, EventArgs e)
        {
            // Clears the criteria but does not refill the list. The next search or fill reads the
            // cleared values through SearchCriterias.
            TitleComboBox.Text = null;
            ArtistComboBox.Text = null;
            GenreComboBox.Text = null;
            YearComboBox.Text = null;
        }

        private void PagerButton_ItemClicked(object sender, TravelButtonItemClickedEventArgs e)
        {
            // Root and ContextMenu clicks are ignored. Back and Forward move PageIndex by one, and
            // FillListView's enabling of those arrows keeps the index within 0 to MaxPages - 1.
            if (e.ClickedItem == TravelButtonItem.Root || e.ClickedItem == TravelButtonItem.ContextMenu)
                return;
            if (e.ClickedItem == TravelButtonItem.Back)
            {
				PageIndex = (short)(PageIndex - 1);
            }
            else if (e.ClickedItem == TravelButtonItem.Forward)
            {
				PageIndex = (short)(PageIndex + 1);
            }
            FillListView();
        }

        private void PagerContextMenuButton_Click(object sender, EventArgs e)
        {
            // Page menu entries hand this handler to LoadMediaTracks. Only a ToolStripButton whose
            // Tag is a short page index is acted on.
            var item = sender as ToolStripButton;
            if (item == null || !(item.Tag is short))
                return;
			PageIndex = (short)item.Tag;
            FillListView();
        }

        private void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reloads the databases before asking for a full reload of the list.
            ReloadDatabases();
            FillListView(true);
        }

        public void LoadFiles()
        {
            // Acts only while the list is empty, so calling it again after a load does not
            // refetch. The count labels are blanked until the timer's fill sets them again.
            if (FilesListView.Items.Count == 0)
            {
                FilesCountLabel.Text = null;
                ListCountLabel.Text = null;
                LoadTimer.Start();
            }
        }

        public override void SetFileView(View view)
        {
            FilesListView.View = view;
        }

		/// <summary>
		/// Shows a wait cursor, rebinds the genre list when Genres is set, loads the tracks for the
		/// current page and then updates the counts and the pager.
		/// </summary>
		private void FillListView(bool reload = false)
		{
            Frame.Form.Cursor = Cursors.WaitCursor;
            if (Genres != null)
            {
                GenreComboBox.DataSource = Genres;
                GenreComboBox.DisplayMember = "Name";
            }
            LoadMediaTracks(FilesListView, SearchCriterias, GroupByComboBox.Text, ArtistComboBox, TitleComboBox, null, PagerButton, PagerContextMenuButton_Click,reload);
            // FilesCountLabel shows the total number of matching tracks (VirtualItemCount), while
            // ListCountLabel shows only the rows on the current page.
            FilesCountLabel.Text = Strings.FilesCount.Format(VirtualItemCount);
            ListCountLabel.Text = Strings.ListItemCount.Format(FilesListView.Items.Count);
            CheckCurrentPagerPage(PagerButton);
            PagerButton.BackEnabled = PageIndex > 0;
            // With MaxPages 3, PageIndex 0 enables only Forward and PageIndex 2 enables only Back.
            PagerButton.ForwardEnabled = PageIndex < MaxPages - 1;
            Frame.Form.Cursor = Cursors.Default;
        }
    }
}
