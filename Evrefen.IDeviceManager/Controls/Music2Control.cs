/*
 * Lists the songs of the connected device in a virtual list view and lets the user search, play,
 * download, upload and hand a track on for ringtone conversion. A load clears the list and
 * disables the controls, then runs GetMediaDataAsync in the background. UpdateUIMediaData stores
 * the full result in _mediaDatas, shows it and re-enables the controls. Each search keystroke
 * builds a new view data source from _mediaDatas, so the list is not fetched again. Upload goes
 * from the button through UploadMediaAsync to UploadMediaFinished, which refreshes the list on
 * success. Every download path checks the download limit first, and DownloadFinished subtracts one
 * unit per file that arrived.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Evrefen.Controls.ObjectListView;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Properties;
using Evrefen.IDeviceManager.Resources;
using ID3Lib;
using Evrefen.Common;
using Trace = Evrefen.Common.Trace;
using Application = System.Windows.Forms.Application;

namespace Evrefen.IDeviceManager.Controls
{
	[Limitation.Limitation()]
	public class Music2Control : MultiMediaBaseControl
	{
		/// <summary>
		/// Raised through OnConvertToRingtone with the chosen track. This happens from the context
		/// menu, or from a selection while _selectToRingtone is set.
		/// </summary>
		public event EventHandler<EventArgs<IMediaData>> ConvertToRingtone;

		/// <summary>
		/// Raised only when a load started with reload true ends without an error. That means
		/// connect or Refresh, never LoadFiles or a search that starts a load.
		/// </summary>
		public event EventHandler DataReloaded;
		/// <summary>
		/// Set by LoadFilesForRingtoneMaker. While set, the next playable track selected is handed
		/// to ConvertToRingtone instead of the player.
		/// </summary>
		private bool _selectToRingtone;

		/// <summary>
		/// Full, unfiltered result of the last load; search filters from it. Null means nothing is
		/// loaded, and a search then triggers a load.
		/// </summary>
		private List<IMediaData> _mediaDatas;

		/// <summary>
		/// Placeholder listing the searchable fields. It is shown in SearchBoxDefaultForeColor,
		/// which is how the rest of the code tells it from user input.
		/// </summary>
		private string _searchBoxPreviewText;

		#region Constructor

		/// <summary>
		/// Designer constructor; it does not subscribe to device or culture events.
		/// </summary>
		public Music2Control()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The virtual list calls the getters wired below for each visible row. They must therefore
		/// handle rows that are not tracks, and a disconnected device.
		/// </summary>
		public Music2Control(Frame frame)
			: base(frame, ListType.ALBUMS)
		{
			InitializeComponent();

			// Both task boxes stay expanded; the user cannot collapse them.
			SearchTaskbox.IsCollapsible = false;

			PlayerTaskbox.IsCollapsible = false;

			// Subscribed here and not in the designer constructor. Connecting reloads the list,
			// and disconnecting only disables the whole control.
			frame.Device.Connected += Frame_IPhoneConnected;
			frame.Device.Disconnected += Frame_IPhoneDisconnected;
			frame.CultureChanged += Frame_CultureChanged;

			// Apply the texts once now, since CultureChanged only reports later changes.
			Frame_CultureChanged(null, EventArgs.Empty);

			// Null replaces the designer's empty-list text, so nothing shows until
			// FillListViewAsync sets the loading message.
			FilesListView.EmptyListMsg = null;
			FilesListView.View = View.Details;
			FilesListView.SmallImageList = IconManager.SmallImageList;
			FilesListView.LargeImageList = IconManager.LargeImageList;
			FilesListView.MouseMove += FilesListView_MouseMove;
			FilesListView.CellToolTipGetter += FilesListView_ItemMouseHover;
			// Each column calls one shared helper, GetRowText, GetRowImage or GetRowImageIndex,
			// which branches on the column passed in.
			TitleColumn.ImageGetter += delegate(object rowObject) { return GetRowImageIndex(rowObject, TitleColumn); };
			TitleColumn.AspectGetter += delegate(object rowObject) { return GetRowText(rowObject, TitleColumn); };
			TimeColumn.AspectGetter += delegate(object rowObject) { return GetRowText(rowObject, TimeColumn); };
			ArtistColumn.AspectGetter += delegate(object rowObject) { return GetRowText(rowObject, ArtistColumn); };
			AlbumColumn.AspectGetter += delegate(object rowObject) { return GetRowText(rowObject, AlbumColumn); };
			YearColumn.AspectGetter += delegate(object rowObject) { return GetRowText(rowObject, YearColumn); };
			GenreColumn.AspectGetter += delegate(object rowObject) { return GetRowText(rowObject, GenreColumn); };
			RatingColumn.ImageGetter += delegate(object rowObject) { return GetRowImage(rowObject, RatingColumn); };
			// The aspect is the numeric rating, 0 without statistics, while the image getter draws
			// the stars.
			RatingColumn.AspectGetter += delegate(object rowObject) { return rowObject is IMediaData ? (((IMediaData)rowObject).Statistic != null ? ((IMediaData)rowObject).Statistic.UserRating : 0) : 0; };

            // The raw byte count is the aspect so the column sorts by number; the converter
            // formats it for display.
            FileSizeColumn.AspectGetter += delegate(object rowObject) { return GetRowFileSize(rowObject, FileSizeColumn); };
			FileSizeColumn.AspectToStringConverter += FileSizeToStringConverter;
            
			// The designer sets the player's Frame to null, so the real frame is given here.
			WMPlayerSmallControl.Frame = frame;
		}
		
		#endregion

		#region Protected Methods

		protected virtual void OnConvertToRingtone(EventArgs<IMediaData> e)
		{
			// Cleared before raising, so a handler that changes the selection does not hand off a
			// second track through FilesListView_SelectedIndexChanged.
			_selectToRingtone = false;

			if (ConvertToRingtone != null)
				ConvertToRingtone(this, e);
		}

		protected virtual void OnDataReloaded(EventArgs e)
		{
			if (DataReloaded != null)
				DataReloaded(this, e);
		}

		#endregion
	 
		#region EventMethods

		/// <summary>
		/// Runs when the control is first shown. The email item appears only if
		/// CheckOutlookInstalled returns true, the info strip is hidden, and a screen view and a
		/// load event go to the analytics tracker.
		/// </summary>
		private void Music2Control_Load(object sender, EventArgs e)
		{
			EmailMenuItem.Visible = CheckOutlookInstalled();

			OnHideInfoStrip(e);

            GoogleAnalytics.EasyTracker.GetTracker().SendView("Music");
            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Screen loaded", "Music", null, 0);
		}

		/// <summary>
		/// Applies the current language strings to headers, menus, dialogs and the search
		/// placeholder. The constructor calls it once with a null sender; after that it runs on
		/// each culture change.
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
			AlbumColumn.Text = Strings.Album;

			DownloadBrowserDialog.Description = Strings.ExportFolderBrowserDialogDesc;
			UploadDialog.Filter = Strings.AudioFileOpenFilter;
            // Captions wrap the word in guillemets, e.g. "» Upload »".
            UploadToIPhoneButton.Text   = string.Format("» {0} »", Strings.Upload);
		    // Upload is offered only for devices with major version below 5, here, on connect and
		    // in InProcess.
		    UploadToIPhoneButton.Visible = this.Frame.Device.ProductVersion.Major < 5;
			DownloadFileFromIPhoneButton.Text = string.Format("» {0} »", Strings.Download);

			DownloadToolStripMenuItem.Text = Strings.Download;
			RefreshToolStripMenuItem.Text = Strings.Refresh;
			DeleteToolStripMenuItem.Text = Strings.DeleteFolder;
			ConvertToRingtoneToolStripMenuItem.Text = Strings.ConvertToRingtone;

			// If the box shows the old placeholder or is blank, show the placeholder in the new
			// language. Otherwise keep the user's text and only update the stored placeholder, so
			// Enter and Leave compare against the new one.
			if (string.Equals(_searchBoxPreviewText, SearchTextBox.Text) || SearchTextBox.Text.IsNullOrTrimmedEmpty())
			{
				// The colour must be set before the placeholder text, because SearchText_Changed
				// ignores changes only while the box has the default colour; otherwise the
				// placeholder itself would be run as a search.
				SearchTextBox.ForeColor = SearchBoxDefaultForeColor;
				_searchBoxPreviewText = "{0} / {1} / {2} / {3} / {4}".FormatPlaceHolders(Strings.Title, Strings.Album, Strings.Artist, Strings.Genre, Strings.Year);
				SearchTextBox.Text = _searchBoxPreviewText;
			}
			else
				_searchBoxPreviewText = "{0} / {1} / {2} / {3} / {4}".FormatPlaceHolders(Strings.Title, Strings.Album, Strings.Artist, Strings.Genre, Strings.Year);

			SearchTaskbox.HeaderText = Strings.Search;
			PlayerTaskbox.HeaderText = Strings.Player;

			PreviewToolStripMenuItem.Text = Strings.PlayExternal;
			PlayMenuItem.Text = Strings.Play;
			SendToMenuItem.Text = Strings.SendTo;
			DesktopMenuItem.Text = Strings.Desktop;
			MyMusicMenuItem.Text = Strings.MyMusic;
			EmailMenuItem.Text = Strings.EmailReceiver;
			DownloadAllToolStripMenuItem.Text = Strings.DownloadAllItems;
			DownloadAllToolStripMenuItem1.Text = Strings.DownloadAllItems;
			DownloadSelectedToolStripMenuItem.Text = Strings.DownloadSelectedItem;
			DownloadSelectedToolStripMenuItem1.Text = Strings.DownloadSelectedItem;

			// Counts the view's current items, so after a search the label shows the filtered
			// count.
			FilesCountLabel.Text = Strings.FilesCount.Format(FilesListView.GetItemCount());

			WMPlayerSmallControl.SetCultureTexts(sender, e);
		}

		/// <summary>
		/// Re-enables the control and reloads with reload true. That value is passed to
		/// GetMediaData and leads to DataReloaded once the load succeeds.
		/// </summary>
		private void Frame_IPhoneConnected(object sender, ConnectEventArgs e)
		{
			Enabled = true;
            UploadToIPhoneButton.Visible = this.Frame.Device.ProductVersion.Major < 5;
			FillListViewAsync(true);
		}

		/// <summary>
		/// Only disables the control. The rows stay, and the row getters show them blank while the
		/// device is disconnected.
		/// </summary>
		private void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args)
		{
			Enabled = false;
		}

		private void DownloadFromIPhoneButton_Click(object sender, EventArgs e)
		{
			// Opens the menu 5 pixels inside the button's bottom-left corner.
			DownloadFileFromIPhoneButton.ContextMenuStrip.Show(DownloadFileFromIPhoneButton, new Point(5, DownloadFileFromIPhoneButton.Height - 5));
		}

		/// <summary>
		/// Downloads every object the view holds. After a search that is only the filtered tracks.
		/// </summary>
		private void DownloadAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
		    // Checked before any dialog, so nothing opens once the limit is reached.
		    if (IsLimitReached(LimitationType.Download, GetType(), true))
				return;

			try
			{
				// Defaults to My Music the first time; later keeps the last chosen folder.
				if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
					DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);

				if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
					return;

				Cursor = Cursors.WaitCursor;

			    // Runs in the background; DownloadFinished, overridden below, is called when it
			    // ends.
			    DownloadFilesAsync<IMediaData>(FilesListView.Objects, DownloadBrowserDialog.SelectedPath, true, DownloadFinished, false, false);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(this, TraceLevel.Error, ex);
				// On success the wait cursor stays until the download callback runs.
				Cursor = Cursors.Default;
			}
		}

		private void DownloadSelectedToolStripMenuItem_Click(object sender, EventArgs e)
		{
		    // An empty selection only shows a notice. The limit is checked after this test.
		    if (FilesListView.SelectedObjects.Count == 0)
			{
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

            if (IsLimitReached(LimitationType.Download, GetType(), true))
				return;

		    // This may change the selection, so the selection count below is read only after it.
		    if (IsLimited())
		        UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);

			try
			{
				// Several tracks go to a chosen folder; a single track gets a save dialog with a
				// suggested name.
				if (FilesListView.SelectedObjects.Count > 1)
				{
					if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
						DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);

					if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
						return;
					
					Cursor = Cursors.WaitCursor;
					DownloadFilesAsync<IMediaData>(FilesListView.SelectedObjects, DownloadBrowserDialog.SelectedPath, true, DownloadFinished, false, false);
				}
				else if (FilesListView.SelectedObject is IMediaData)
				{
					// Reached only when exactly one object is selected and it is a track; any
					// other single row does nothing.
					var mediaData = (IMediaData)FilesListView.SelectedObject;
					// A track flagged IsUserDisabled is reported by title as not found, and
					// nothing is downloaded.
					if (mediaData.IsUserDisabled)
					{
                        MessageBox.Show(this, Strings.FileNotFound.FormatPlaceHolders(mediaData.Title), Strings.Info, MessageBoxButtons.OK);
					    return;
					}

					var file = mediaData.File;
					if (file == null)
						return;

					if (DownloadFileDialog.InitialDirectory.IsNullOrTrimmedEmpty())
						DownloadFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);

				    // The suggested name comes from CreateFileName. The extension and filter come
				    // from the device file, with an empty extension in the filter when it has
				    // none.
				    DownloadFileDialog.FileName = CreateFileName(mediaData);
					DownloadFileDialog.DefaultExt = mediaData.File.Extension;
                    DownloadFileDialog.Filter = Strings.AudioDownloadFileOpenFilter.FormatPlaceHolders((file.Extension ?? string.Empty));
					// The dialog itself does not ask before an existing file is replaced.
					DownloadFileDialog.OverwritePrompt = false;

					// Falls back to the title when CreateFileName yields nothing or "---".
					if (string.IsNullOrEmpty(DownloadFileDialog.FileName) || DownloadFileDialog.FileName.Equals("---"))
						DownloadFileDialog.FileName = mediaData.Title;

					if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
						return;

					Cursor = Cursors.WaitCursor;

					DownloadFileAsync(mediaData, DownloadFileDialog.FileName, true, DownloadFinished, true);
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(this, TraceLevel.Error, ex);
				Cursor = Cursors.Default;
			}
		    
		}

		/// <summary>
		/// Copies the selected tracks to the user's custom temp path and passes the result to
		/// DownloadForPreviewFinished. No limit check is made on this path.
		/// </summary>
		private void PreviewButton_Click(object sender, EventArgs e)
		{
		    DownloadFilesAsync<IMediaData>(FilesListView.SelectedObjects, Frame.UserSettings.CustomTempPath, true, DownloadForPreviewFinished, false, false);
		}

		/// <summary>
		/// Bound to both the control and the list view. F5 reuses the Refresh handler, and Ctrl+A
		/// selects the tracks held in _mediaDatas.
		/// </summary>
		private void Music2Control_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F5)
				RefreshToolStripMenuItem_Click(sender, e);
			else if (e.KeyCode == Keys.A && e.Control)
			{
				FilesListView.ItemSelectionChanged -= FilesListView_SelectedIndexChanged;
				FilesListView.SelectObjects(_mediaDatas);
				FilesListView.ItemSelectionChanged += FilesListView_SelectedIndexChanged;
			}
		}

		/// <summary>
		/// On right-click, preview, the download button and the download item are enabled only when
		/// at least one row is selected.
		/// </summary>
		private void FilesListView_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				var selection = FilesListView.SelectedObjects.Count > 0;

				PreviewToolStripMenuItem.Enabled = selection;
				DownloadFileFromIPhoneButton.Enabled = selection;
				DownloadToolStripMenuItem.Enabled = selection;
			}
		}

        /// <summary>
        /// Dragging rows out is also a download. It passes the same limit checks as the menu items
        /// before ItemDrag starts the drag.
        /// </summary>
        private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {          
            if (IsLimitReached(LimitationType.Download, GetType(), true))
                return;

            if (IsLimited())
                UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);

            ItemDrag<IMediaData>(FilesListView, GetType(), false);
        }
		
		private void FilesListView_DragOver(object sender, DragEventArgs e)
		{
			// Only file lists from the shell are accepted, and only as a copy.
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Gives the same effect as DragOver at the moment the drag first enters.
		/// </summary>
		private void FilesListView_DragEnter(object sender, DragEventArgs e)
		{
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		private void ConvertToRingtoneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Acts only when exactly one row is selected; with none or several, the click does
				// nothing.
				if (FilesListView.SelectedObjects.Count == 1)
				{
					var mediaData = FilesListView.SelectedObjects[0] as IMediaData;

				    // Without QuickTime only .mp3 files can be converted; any other file is
				    // unselected and nothing is raised.
				    if (mediaData != null && mediaData.File != null && !Frame.ITunes.IsQuicktimeInstalled && !mediaData.File.Name.IsFileExtensionEquals(".mp3"))
				    {
						FilesListView.UnselectObject(FilesListView.SelectedIndices[0]);
						return;
				    }

					// The tooltip stays off while the track is handed on and is switched back on
					// afterwards.
					ListViewItemToolTip.Active = false;

					// Processes pending window messages before the handlers run.
					Application.DoEvents();
					OnConvertToRingtone(new EventArgs<IMediaData>(mediaData));
					// OnLoaded follows the hand-off, as it does in the selection path.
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

		}
		
		/// <summary>
		/// Hovering focuses the list, so F5 and Ctrl+A reach its KeyUp handler without a click.
		/// </summary>
		private void FilesListView_MouseHover(object sender, EventArgs e)
		{
			FilesListView.Focus();
		}

		private void SearchText_Changed(object sender, EventArgs e)
		{
			// While the box shows the placeholder in its default colour, a text change is the
			// placeholder being set, not a search.
			if (SearchTextBox.ForeColor == SearchBoxDefaultForeColor)
				return;

			// Matches a case-insensitive substring of title, artist, album, genre or year, so "19"
			// finds year 1998. An empty search text matches every track with a non-null title,
			// artist, album or genre, since IndexOf of an empty string returns 0. The year alone
			// needs at least one character.
			if (_mediaDatas != null)
				FilesListView.VirtualListDataSource = new VirtualListDataSource<IMediaData>(FilesListView, _mediaDatas.FindAll(m =>
				{
					if (m.Title != null && m.Title.IndexOf(SearchTextBox.Text, StringComparison.InvariantCultureIgnoreCase) > -1)
						return true;

					if (m.Artist != null && m.Artist.IndexOf(SearchTextBox.Text, StringComparison.InvariantCultureIgnoreCase) > -1)
						return true;

					if (m.Album != null && m.Album.IndexOf(SearchTextBox.Text, StringComparison.InvariantCultureIgnoreCase) > -1)
						return true;

					if (m.Genre != null && m.Genre.IndexOf(SearchTextBox.Text, StringComparison.InvariantCultureIgnoreCase) > -1)
						return true;

					return m.Year.HasValue && (SearchTextBox.Text.Length > 0) && m.Year.Value.ToString(CultureInfo.InvariantCulture).IndexOf(SearchTextBox.Text, StringComparison.InvariantCultureIgnoreCase) > -1;
				}));
			else
				FillListViewAsync(false);

			// The count follows the filter, e.g. 3 matches among 200 loaded tracks shows 3.
			FilesCountLabel.Text = Strings.FilesCount.Format(FilesListView.GetItemCount());
		}

		private void FilesListView_SelectedIndexChanged(object sender, EventArgs e)
		{
		    // The first selected track is loaded into the player, or handed on when ringtone mode
		    // is set.
		    if (FilesListView.SelectedObjects.Count == 0)
		        return;

			try
			{
				// Only the first selected row counts; any other selected rows are ignored here.
				var mediaData = FilesListView.SelectedObjects[0] as IMediaData;
                if (mediaData == null)
					return;

				var file = mediaData.File;
				if (file == null)
					return;

                //Preview only MP3 files, if QT is not installed
                if (!Frame.ITunes.IsQuicktimeInstalled && !file.Name.IsFileExtensionEquals(".mp3"))
                {
                    // The unplayable track is unselected, so it is neither played nor handed on.
                    FilesListView.UnselectObject(FilesListView.SelectedIndices[0]);
                    return;
                }

                // OnConvertToRingtone clears the flag, so only one track is handed on per
                // LoadFilesForRingtoneMaker call.
                if (_selectToRingtone)
                {
                	ListViewItemToolTip.Active = false;

                    Application.DoEvents();
                    OnConvertToRingtone(new EventArgs<IMediaData>(mediaData));
                    OnLoaded(EventArgs.Empty);
					ListViewItemToolTip.Active = true;
                }                
				else
					WMPlayerSmallControl.SetFileToPlay(file.FullFilePath);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
		}

		private void DesktopMenuItem_Click(object sender, EventArgs e)
		{
          // Same checks and transfer as My Music, but the target is the desktop.
          CheckForLimitReachedBeforeDownload(Environment.SpecialFolder.DesktopDirectory);         
		}

		private void MyMusicMenuItem_Click(object sender, EventArgs e)
		{
            CheckForLimitReachedBeforeDownload(Environment.SpecialFolder.MyMusic);       	
		}	

		/// <summary>
		/// Same limit checks as a download, then the selection is mailed through
		/// SendListItemsPerEmail. The item is visible only if CheckOutlookInstalled returned true
		/// at load.
		/// </summary>
		private void EmailMenuItem_Click(object sender, EventArgs e)
		{
		    if (IsLimitReached(LimitationType.Download, GetType(), true))
				return;

            if (IsLimited())
                UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);
           
		    SendListItemsPerEmail<IMediaData>(FilesListView);
		}

		private void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
		{
            // Clearing first lets SearchTextBox_Leave see an empty box and restore the
            // placeholder.
            SearchTextBox.Text = null;
            SearchTextBox_Leave(null, EventArgs.Empty);
			// Reload true, so DataReloaded follows a successful load.
			FillListViewAsync(true);
		}

		/// <summary>
		/// Also handles the Play menu item.
		/// </summary>
		private void FilesListView_DoubleClick(object sender, EventArgs e)
		{
			WMPlayerSmallControl.CheckFileAndPlay();
		}

		private void SearchTextBox_Enter(object sender, EventArgs e)
		{
			// Switch to the user colour before clearing, so typing is treated as search input.
			SearchTextBox.ForeColor = SystemColors.WindowText;

			// Only the placeholder is cleared; text the user typed earlier stays.
			if (_searchBoxPreviewText == SearchTextBox.Text)
				SearchTextBox.Text = string.Empty;
		}

		/// <summary>
		/// Restores the placeholder when the box is blank or unchanged. The default colour is set
		/// before the text, so SearchText_Changed ignores the change.
		/// </summary>
		private void SearchTextBox_Leave(object sender, EventArgs e)
		{
			if (_searchBoxPreviewText == SearchTextBox.Text || SearchTextBox.Text.IsNullOrTrimmedEmpty())
			{
				SearchTextBox.ForeColor = SearchBoxDefaultForeColor;
				SearchTextBox.Text = _searchBoxPreviewText;
			}
		}

        /// <summary>
        /// Sends the chosen files to UploadMediaAsync in the background. If anything throws before
        /// the start, the catch re-enables the controls.
        /// </summary>
        private void UploadToIPhoneButton_Click(object sender, EventArgs e)
        {
           try
           {
				if (UploadDialog.InitialDirectory.IsNullOrTrimmedEmpty())
					UploadDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);

				if (UploadDialog.ShowDialog(this) == DialogResult.Cancel)
					return;

				// Locks the list, task boxes, menus and buttons until UploadMediaFinished runs.
				InProcess(true);

					Trace.WriteLine(null, TraceLevel.Info, "UploadMediaAsync starting");
				// OnUploading and OnLoading are paired by OnLoaded and OnUploaded in
				// UploadMediaFinished.
				OnUploading(new EventArgs<string>(null));
                OnLoading(new EventArgs<string>(Strings.MediaDatabaseUploading));
				AsyncExecutionFinishedCallback<IEnumerable<string>, TransferResult>.Execute(UploadMediaAsync, UploadDialog.FileNames, UploadMediaFinished);
                Application.DoEvents();
           }
           catch (Exception ex)
           {
               Trace.WriteLine(this, TraceLevel.Error, ex);
               InProcess(false);
           }
        }

		/// <summary>
		/// Reads tags for each chosen file and then saves them to the device in one call. Tags are
		/// taken in this order: ID3v2, then ID3v1, then QuickTime. A file with no readable tag is
		/// left out of the upload. A missing or locked file is recorded in NotLoaded, and the loop
		/// goes on with the next file.
		/// </summary>
		private AsyncResult<IEnumerable<string>, TransferResult> UploadMediaAsync(IEnumerable<string> argument)
		{
			var asyncResult = new AsyncResult<IEnumerable<string>, TransferResult>
				{
					Argument = argument,
					Result = new TransferResult()
				};

			Trace.WriteLine(null, TraceLevel.Info, "UploadMediaAsync =>");

			// Keyed by path, so a file chosen twice is uploaded once.
			var filesToUpload = new Dictionary<string, IID3>();
            foreach (var file in asyncResult.Argument)
            {
				try
				{
					// The existence and in-use checks throw into the catch below, so the file is
					// recorded in NotLoaded and not parsed.
					FileInfo fi = new FileInfo(file);
					if (!fi.Exists)
						throw new FileNotFoundException("The file '{0}' were not found.".FormatPlaceHolders(file), file);

                    if(FileFunctions.IsFileInUse(fi))
                        throw new IOException("The file '{0}' is not accessible.".FormatPlaceHolders(file));

					ID3Info id3 = new ID3Info(this, file, true);
					IID3 id3Tag = null;

					if (id3.ID3v2Info.HaveTag)
					{
						Trace.WriteLine(null, TraceLevel.Verbose, "File is ID3v2Info");
						id3Tag = id3.ID3v2Info;
					}
					else if (id3.ID3v1Info.HaveTag)
					{
						Trace.WriteLine(null, TraceLevel.Verbose, "File is ID3v1Info");
						id3Tag = id3.ID3v1Info;
					}
					else if (id3.QTReader.HaveTag)
					{
						Trace.WriteLine(null, TraceLevel.Verbose, "File is QTReader");
						id3Tag = id3.QTReader;
					}

					// A file with no tag is skipped without an entry in NotLoaded.
					if (id3Tag != null && !filesToUpload.ContainsKey(file))
						filesToUpload.Add(file, id3Tag);
				}
				catch (Exception ex)
				{
					Trace.WriteLine(null, TraceLevel.Error, ex);
					// Only the last failure is kept here; every failure is in NotLoaded.
					asyncResult.Exception = ex;
					asyncResult.Result.NotLoaded.Add(new TransferException(file, string.Empty, ex));
				}
			}

			// When SaveMediaDatas returns false, this method adds nothing to either Loaded or
			// NotLoaded.
			ICollection<string> notUploaded;
			
            // Loaded is filled only when SaveMediaDatas returns true. A file the device rejected
            // gets a generic upload error, unless it already has an entry from the tag step.
            if(Frame.Device.MultiMedia.SaveMediaDatas(filesToUpload, out notUploaded, OnUploadDownloadProgress))
			{
				// Example: 4 files sent and 1 rejected with no earlier entry. The 3 others go to
				// Loaded, and the rejected one goes to NotLoaded with the generic upload message.
				foreach (KeyValuePair<string, IID3> uploadedFile in filesToUpload)
					if (!notUploaded.Contains(uploadedFile.Key))
						asyncResult.Result.Loaded.Add(uploadedFile.Key);
					else
                        if (!asyncResult.Result.NotLoaded.Exists(nl => string.Equals(nl.File, uploadedFile.Key)))
                    {
                        asyncResult.FailureReasonMessage = Strings.IPhoneOccursUploadError;
						asyncResult.Result.NotLoaded.Add(new TransferException(uploadedFile.Key, string.Empty, null));
                    }
			}

			Trace.WriteLine(null, TraceLevel.Info, "UploadMediaAsync <=");

			return asyncResult;
		}

		/// <summary>
		/// Runs when the background upload ends. InProcess(false) comes first, so the controls are
		/// usable before any message box.
		/// </summary>
		private void UploadMediaFinished(AsyncResult<IEnumerable<string>, TransferResult> transferResult)
		{
			InProcess(false);
            OnLoaded(EventArgs.Empty);
		    OnUploaded(new EventArgs<string>(null));

		    // On success, Refresh clears the search and reloads the list; on failure the per-file
		    // errors are shown.
		    if (transferResult.Success)
		        RefreshToolStripMenuItem_Click(null, EventArgs.Empty);
		    else if (transferResult.Result.NotLoaded.Count > 0)
		    {
				// GenerateErrorMessage builds the text from the failures. A blank text shows no
				// box, and a failure with an empty NotLoaded shows nothing.
				var errorMessage = GenerateErrorMessage(transferResult.Result.NotLoaded);
				if (!errorMessage.IsNullOrTrimmedEmpty())
					MessageBox.Show(this, errorMessage, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		    }

			Trace.WriteLine(null, TraceLevel.Info, "UploadMediaAsync finished");
		}

        /// <summary>
        /// Overrides the base handler used by every download path in this control. The base runs
        /// first, then the limit units are subtracted.
        /// </summary>
        protected override void DownloadFinished(TransferResult result)
        {
            base.DownloadFinished(result);

			// One Subtract per file that actually arrived: three loaded and one failed gives three
			// subtractions.
			if (IsLimited())
				for (int i = 0; i < result.Loaded.Count; i++)
					if (GetLimitProvider(LimitationType.Download) != null)
						GetLimitProvider(LimitationType.Download).Subtract(GetType());
        }

		#endregion

		#region Public Methods

		/// <summary>
		/// Loads only when the list is empty, so repeated calls do not reload.
		/// </summary>
		public void LoadFiles()
		{
			if (FilesListView.GetItemCount() == 0)
				FillListViewAsync(false);
		}

		/// <summary>
		/// After a load, _mediaDatas is the same list the view's data source wraps. Clearing it
		/// empties the old source before the new one is set.
		/// </summary>
		public void ClearList()
		{
			if (_mediaDatas != null)
				_mediaDatas.Clear();

			// Null makes the next search load the list again instead of filtering.
			_mediaDatas = null;

			FilesListView.VirtualListDataSource = new VirtualListDataSource<IMediaData>(FilesListView, _mediaDatas);
		}

		/// <summary>
		/// Sets ringtone mode, then loads the list only if the view is empty.
		/// </summary>
		public void LoadFilesForRingtoneMaker(bool recursive, params string[] iPhoneStartupPath)
		{
			_selectToRingtone = true;

			LoadFiles();
		}

	    /// <summary>
	    /// Switches the list view's display mode. Small and large icons come from the IconManager
	    /// lists set in the constructor.
	    /// </summary>
	    public override void SetFileView(View view)
		{
			FilesListView.View = view;
		}
		#endregion

		#region Helper
        /// <summary>
        /// Sends the selection straight to a special folder, with no dialog.
        /// </summary>
        private void CheckForLimitReachedBeforeDownload(Environment.SpecialFolder target)
        {
            if (IsLimitReached(LimitationType.Download, GetType(), true))
                return;

            if (IsLimited())
                UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);
         
            // Unlike the dialog paths, no wait cursor is set here.
            DownloadFilesAsync<IMediaData>(FilesListView.SelectedObjects, target, false, DownloadFinished, false);
        }

		/// <summary>
		/// Clears the list and loads the device's songs in the background; UpdateUIMediaData shows
		/// them.
		/// </summary>
		private void FillListViewAsync(bool reload)
		{
			// ClearList empties the view first, so the loading message set next is visible while
			// the load runs.
			ClearList();
			FilesListView.EmptyListMsg = Strings.LoadingMusic;
			InProcess(true);

			// Only songs are requested. Reload is passed to GetMediaData and comes back to
			// UpdateUIMediaData through Argument.
			var container = new MediaTransferContainer(Frame.Device, new MediaSearchCriterias { MediaTypes = new[] { MediaType.Song } }) { Reload = reload };
			AsyncExecutionFinishedCallback<MediaTransferContainer, List<IMediaData>>.Execute(GetMediaDataAsync, container, UpdateUIMediaData);
		}

		/// <summary>
		/// Never throws: errors go into Exception. A null argument gives an empty result. An
		/// inaccessible database deletes the temporary database copy and reports a DataException.
		/// </summary>
		private AsyncResult<MediaTransferContainer, List<IMediaData>> GetMediaDataAsync(MediaTransferContainer argument)
		{
			var asyncResult = new AsyncResult<MediaTransferContainer, List<IMediaData>>
				{
					Argument = argument,
					Result = new List<IMediaData>()
				};

			if (argument == null)
				return asyncResult;

			try
			{
				if (!argument.Device.MultiMedia.IsAccessible)
				{
					DeleteTempFile(argument.Device.MultiMedia.CopyOfDatabaseFile);

					asyncResult.Exception = new DataException(Strings.CouldNotConnectToDatabase);
					return asyncResult;
				}

				IMediaData[] data = argument.Device.MultiMedia.GetMediaData(argument.SearchCriteria, argument.Reload);
				// A null result leaves the list empty.
				if (data != null)
				{
					asyncResult.Result.Clear();
					asyncResult.Result.AddRange(data);
				}
			}
			catch (Exception ex)
			{
				asyncResult.Exception = ex;
			}

			return asyncResult;
		}

		/// <summary>
		/// The result is shown even after an error, so the list then shows what was loaded, or
		/// nothing. DataReloaded is raised only for an error-free reload.
		/// </summary>
		private void UpdateUIMediaData(AsyncResult<MediaTransferContainer, List<IMediaData>> result)
		{
			try
			{
				// The whole list is kept for searches; the view is given the same instance.
				_mediaDatas = result.Result;

				FillView(_mediaDatas);

				if (result.Exception != null)
					Trace.WriteLine(null, TraceLevel.Error, result.Exception);
				else if (result.Argument.Reload)
					OnDataReloaded(EventArgs.Empty);

				// A box appears only for a DataException that also carries a FailureReasonMessage.
				// Other errors are only traced.
				if (result.Exception is DataException && !result.FailureReasonMessage.IsNullOrTrimmedEmpty())
					MessageBox.Show(this, result.FailureReasonMessage, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally
			{
				// Runs even when filling fails, so the controls are always re-enabled.
				InProcess(false);
			}
		}

		/// <summary>
		/// A null list is shown as empty with a count of 0.
		/// </summary>
		private void FillView(List<IMediaData> mediaDatas)
		{
			if (mediaDatas == null)
				mediaDatas = new List<IMediaData>();

			FilesListView.VirtualListDataSource = new VirtualListDataSource<IMediaData>(FilesListView, mediaDatas);

			FilesCountLabel.Text = Strings.FilesCount.Format(mediaDatas.Count);
		}

		/// <summary>
		/// Picks the text by comparing the column reference. A column with no matching branch, or a
		/// missing year, genre or file, gives an empty string.
		/// </summary>
		private string GetRowText(object mediaDataObject, OLVColumn column)
		{
			var mediaData = mediaDataObject as IMediaData;
			// Rows show blank while the device is disconnected.
			if (mediaData == null || !Frame.Device.IsConnected)
				return string.Empty;

			if (column == TitleColumn)
				return mediaData.Title;
			if (column == TimeColumn)
				return mediaData.TotalTime.ToString("mm:ss");
			if (column == ArtistColumn)
				return mediaData.Artist;
			if (column == AlbumColumn)
				return mediaData.Album;
			// A year of 0 or less is shown blank.
			if (column == YearColumn && (mediaData.Year.HasValue && mediaData.Year.Value > 0))
				return mediaData.Year.ToString();
			// A track without a genre shows blank.
			if (column == GenreColumn && mediaData.GetGenre() != null)
				return mediaData.GetGenre().Name;
            if (column == FileSizeColumn && mediaData.File != null)
                return Frame.GetFormatedFileSize(mediaData.File.Size, true);

			return string.Empty;
		}

		/// <summary>
		/// Bytes of the track file; 0 for non-track rows, a disconnected device or a missing file.
		/// </summary>
		private ulong GetRowFileSize(object mediaDataObject, OLVColumn column)
		{			

            var mediaData = mediaDataObject as IMediaData;
            if (mediaData == null || !Frame.Device.IsConnected)
                return 0;

            if (column == FileSizeColumn && mediaData.File != null)
                return mediaData.File.Size;
            
            return 0;
		}

		/// <summary>
		/// Maps the track's UserStars value to a 16-pixel star image for the rating column.
		/// </summary>
		private Image GetRowImage(object mediaDataObject, OLVColumn column)
		{
			var mediaData = mediaDataObject as IMediaData;
			if (mediaData == null || !Frame.Device.IsConnected)
				return null;

			if (column == RatingColumn && mediaData.Statistic != null)
			{
				switch (mediaData.Statistic.UserStars)
				{
					case Star.Star1:
						return Properties.Resources._1Star_16;
					case Star.Star2:
						return Properties.Resources._2Stars_16;
					case Star.Star3:
						return Properties.Resources._3Stars_16;
					case Star.Star4:
						return Properties.Resources._4Stars_16;
					case Star.Star5:
						return Properties.Resources._5Stars_16;
					// Any other star value shows the empty rating image; rows without statistics
					// get no image.
					default:
						return Properties.Resources._0Stars_16;
				}
			}

			return null;
		}

		private int GetRowImageIndex(object mediaDataObject, OLVColumn column)
		{
			// -1 means no icon.
			if (mediaDataObject == null || !(mediaDataObject is IMediaData) || !Frame.Device.IsConnected)
				return -1;

			IMediaData mediaData = (IMediaData)mediaDataObject;

			// Only the title column gets an icon, chosen from the file name. A track without a
			// file passes null to GetImageIndexForFile.
			if (column == TitleColumn)
				return GetImageIndexForFile(mediaData.File != null ? mediaData.File.Name : null);

			return -1;
		}

		/// <summary>
		/// Called with true when a load or upload starts and with false when it ends. The false
		/// path resets the search box before the controls are re-enabled.
		/// </summary>
		private void InProcess(bool running)
		{
			// Finishing also resets the search box to the placeholder and hides the empty-list
			// message.
			if (!running)
			{
                // If the box is in the user colour, this change first runs SearchText_Changed with
                // empty text.
                SearchTextBox.Text = null;
                SearchTextBox_Leave(null, EventArgs.Empty);
				FilesListView.EmptyListMsg = null;
			}

			FilesListView.Enabled = !running;
			SearchTaskbox.Enabled = !running;
			PlayerTaskbox.Enabled = !running;
			FilesContextMenuStrip.Enabled = !running;
			// Upload stays disabled for devices with major version 5 or above, matching its hidden
			// state.
			UploadToIPhoneButton.Enabled = !running && Frame.Device.ProductVersion.Major < 5;
			DownloadFileFromIPhoneButton.Enabled = !running;
			Cursor = running ? Cursors.WaitCursor : Cursors.Default;
		}
		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label FilesCountLabel;
		private Evrefen.Controls.GlassButton DownloadFileFromIPhoneButton;
		/// <summary>
		/// Virtual list: rows come from the VirtualListDataSource set in FillView, ClearList and
		/// the search. Cell values come from the getters wired in the constructor.
		/// </summary>
		private Evrefen.Controls.ObjectListView.VirtualObjectListView FilesListView;
		private Evrefen.Controls.ObjectListView.OLVColumn TitleColumn;
		private Evrefen.Controls.ObjectListView.OLVColumn TimeColumn;
		private Evrefen.Controls.ObjectListView.OLVColumn ArtistColumn;
		private Evrefen.Controls.ObjectListView.OLVColumn AlbumColumn;
		/// <summary>
		/// Used only when a single track is downloaded.
		/// </summary>
		private SaveFileDialog DownloadFileDialog;
		private ContextMenuStrip FilesContextMenuStrip;
		private ToolStripMenuItem PreviewToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem DownloadToolStripMenuItem;
		private ToolStripMenuItem ConvertToRingtoneToolStripMenuItem;
		private ToolStripMenuItem DeleteToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem RefreshToolStripMenuItem;
		/// <summary>
		/// Multiselect is on, so FileNames can hold several files for one upload.
		/// </summary>
		private OpenFileDialog UploadDialog;
		/// <summary>
		/// Shared by Download All and by a Download Selected of several tracks, so the last chosen
		/// folder is reused.
		/// </summary>
		private FolderBrowserDialog DownloadBrowserDialog;
		private Evrefen.Controls.ObjectListView.OLVColumn GenreColumn;
		private Evrefen.Controls.ObjectListView.OLVColumn RatingColumn;
		private Evrefen.Controls.ObjectListView.OLVColumn FileSizeColumn;
		private Evrefen.Controls.ObjectListView.OLVColumn YearColumn;
		private Evrefen.Controls.ThemedControls.TaskboxSpecial SearchTaskbox;
		private Evrefen.Controls.ThemedControls.TaskboxSpecial PlayerTaskbox;
		/// <summary>
		/// Also shows the placeholder; its ForeColor tells the placeholder apart from search input.
		/// </summary>
		private System.Windows.Forms.TextBox SearchTextBox;
		/// <summary>
		/// Embedded player. A selection loads a file into it, and double-click or Play starts it.
		/// </summary>
		private WMPlayerSmallControl WMPlayerSmallControl;
		private ToolStripMenuItem SendToMenuItem;
		private ToolStripMenuItem DesktopMenuItem;
		private ToolStripMenuItem MyMusicMenuItem;
		private ToolStripMenuItem EmailMenuItem;
		private ToolStripMenuItem PlayMenuItem;
		private Evrefen.Controls.GlassButton UploadToIPhoneButton;
		/// <summary>
		/// Opened by the download button near its lower left corner. Its items share handlers with
		/// the context menu's Download submenu.
		/// </summary>
		private ContextMenuStrip DownloadMenuStrip;
		private ToolStripMenuItem DownloadAllToolStripMenuItem;
		private ToolStripMenuItem DownloadSelectedToolStripMenuItem;
		/// <summary>
		/// Context-menu copies of the All and Selected items, bound to the same handlers as the
		/// button's menu.
		/// </summary>
		private ToolStripMenuItem DownloadAllToolStripMenuItem1;
		private ToolStripMenuItem DownloadSelectedToolStripMenuItem1;

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			// components holds the two context menus created with it; base.Dispose releases the
			// rest.
			if (disposing && (components != null))
				components.Dispose();
			
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Music2Control));
			this.FilesCountLabel = new System.Windows.Forms.Label();
			this.DownloadFileFromIPhoneButton = new Evrefen.Controls.GlassButton();
			this.DownloadMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.DownloadAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DownloadSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.FilesListView = new Evrefen.Controls.ObjectListView.VirtualObjectListView();
			this.TitleColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
			this.TimeColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
			this.ArtistColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
			this.AlbumColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
			this.GenreColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
			this.YearColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
			this.RatingColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
			this.FileSizeColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
			this.FilesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.PreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PlayMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.SendToMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DesktopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MyMusicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.EmailMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DownloadAllToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.DownloadSelectedToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.ConvertToRingtoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.RefreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DownloadFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.UploadDialog = new System.Windows.Forms.OpenFileDialog();
			this.DownloadBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.SearchTaskbox = new Evrefen.Controls.ThemedControls.TaskboxSpecial();
			this.SearchTextBox = new System.Windows.Forms.TextBox();
			this.PlayerTaskbox = new Evrefen.Controls.ThemedControls.TaskboxSpecial();
			this.WMPlayerSmallControl = new Evrefen.IDeviceManager.Controls.WMPlayerSmallControl();
			this.UploadToIPhoneButton = new Evrefen.Controls.GlassButton();
			this.DownloadMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FilesListView)).BeginInit();
			this.FilesContextMenuStrip.SuspendLayout();
			this.SearchTaskbox.SuspendLayout();
			this.PlayerTaskbox.SuspendLayout();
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
			this.DownloadFileFromIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.DownloadFileFromIPhoneButton.Location = new System.Drawing.Point(635, 534);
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
			this.FilesListView.AllowColumnReorder = true;
			this.FilesListView.AllowDrop = true;
			this.FilesListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.FilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.TitleColumn,
            this.TimeColumn,
            this.ArtistColumn,
            this.AlbumColumn,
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
			this.FilesListView.Size = new System.Drawing.Size(786, 357);
			this.FilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.FilesListView.TabIndex = 15;
			this.FilesListView.UseCompatibleStateImageBehavior = false;
			this.FilesListView.UseExplorerTheme = true;
			this.FilesListView.View = System.Windows.Forms.View.Details;
			this.FilesListView.VirtualMode = true;
			this.FilesListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FilesListView_ItemDrag);
			this.FilesListView.SelectedIndexChanged += new System.EventHandler(this.FilesListView_SelectedIndexChanged);
			this.FilesListView.DoubleClick += new System.EventHandler(this.FilesListView_DoubleClick);
			this.FilesListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Music2Control_KeyUp);
			this.FilesListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragEnter);
			this.FilesListView.DragOver += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragOver);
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
			// AlbumColumn
			// 
			this.AlbumColumn.CellPadding = null;
			this.AlbumColumn.Text = "Album";
			this.AlbumColumn.Width = 100;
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
			this.FileSizeColumn.Width = 80;
			// 
			// FilesContextMenuStrip
			// 
			this.FilesContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PreviewToolStripMenuItem,
            this.PlayMenuItem,
            this.toolStripSeparator1,
            this.SendToMenuItem,
            this.DownloadToolStripMenuItem,
            this.ConvertToRingtoneToolStripMenuItem,
            this.DeleteToolStripMenuItem,
            this.toolStripSeparator2,
            this.RefreshToolStripMenuItem});
			this.FilesContextMenuStrip.Name = "FilesContextMenuStrip";
			this.FilesContextMenuStrip.Size = new System.Drawing.Size(221, 170);
			// 
			// PreviewToolStripMenuItem
			// 
			this.PreviewToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.Preview_16;
			this.PreviewToolStripMenuItem.Name = "PreviewToolStripMenuItem";
			this.PreviewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.PreviewToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.PreviewToolStripMenuItem.Text = "Preview";
			this.PreviewToolStripMenuItem.Click += new System.EventHandler(this.PreviewButton_Click);
			// 
			// PlayMenuItem
			// 
			this.PlayMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.Play_1_Normal_icon_16;
			this.PlayMenuItem.Name = "PlayMenuItem";
			this.PlayMenuItem.Size = new System.Drawing.Size(220, 22);
			this.PlayMenuItem.Text = "Play";
			this.PlayMenuItem.Click += new System.EventHandler(this.FilesListView_DoubleClick);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(217, 6);
			// 
			// SendToMenuItem
			// 
			this.SendToMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DesktopMenuItem,
            this.MyMusicMenuItem,
            this.EmailMenuItem});
			this.SendToMenuItem.Name = "SendToMenuItem";
			this.SendToMenuItem.Size = new System.Drawing.Size(220, 22);
			this.SendToMenuItem.Text = "Send to";
			// 
			// DesktopMenuItem
			// 
			this.DesktopMenuItem.Name = "DesktopMenuItem";
			this.DesktopMenuItem.Size = new System.Drawing.Size(126, 22);
			this.DesktopMenuItem.Text = "Desktop";
			this.DesktopMenuItem.Click += new System.EventHandler(this.DesktopMenuItem_Click);
			// 
			// MyMusicMenuItem
			// 
			this.MyMusicMenuItem.Name = "MyMusicMenuItem";
			this.MyMusicMenuItem.Size = new System.Drawing.Size(126, 22);
			this.MyMusicMenuItem.Text = "My Music";
			this.MyMusicMenuItem.Click += new System.EventHandler(this.MyMusicMenuItem_Click);
			// 
			// EmailMenuItem
			// 
			this.EmailMenuItem.Name = "EmailMenuItem";
			this.EmailMenuItem.Size = new System.Drawing.Size(126, 22);
			this.EmailMenuItem.Text = "Email";
			this.EmailMenuItem.Click += new System.EventHandler(this.EmailMenuItem_Click);
			// 
			// DownloadToolStripMenuItem
			// 
			this.DownloadToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DownloadAllToolStripMenuItem1,
            this.DownloadSelectedToolStripMenuItem1});
			this.DownloadToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.undo16;
			this.DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
			this.DownloadToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
			this.DownloadToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.DownloadToolStripMenuItem.Text = "Download";
			// 
			// DownloadAllToolStripMenuItem1
			// 
			this.DownloadAllToolStripMenuItem1.Name = "DownloadAllToolStripMenuItem1";
			this.DownloadAllToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
			this.DownloadAllToolStripMenuItem1.Text = "All";
			this.DownloadAllToolStripMenuItem1.Click += new System.EventHandler(this.DownloadAllToolStripMenuItem_Click);
			// 
			// DownloadSelectedToolStripMenuItem1
			// 
			this.DownloadSelectedToolStripMenuItem1.Name = "DownloadSelectedToolStripMenuItem1";
			this.DownloadSelectedToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
			this.DownloadSelectedToolStripMenuItem1.Text = "Selected";
			this.DownloadSelectedToolStripMenuItem1.Click += new System.EventHandler(this.DownloadSelectedToolStripMenuItem_Click);
			// 
			// ConvertToRingtoneToolStripMenuItem
			// 
			this.ConvertToRingtoneToolStripMenuItem.Name = "ConvertToRingtoneToolStripMenuItem";
			this.ConvertToRingtoneToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.ConvertToRingtoneToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.ConvertToRingtoneToolStripMenuItem.Text = "Convert to ringtone";
			this.ConvertToRingtoneToolStripMenuItem.Click += new System.EventHandler(this.ConvertToRingtoneToolStripMenuItem_Click);
			// 
			// DeleteToolStripMenuItem
			// 
			this.DeleteToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.delete16;
			this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
			this.DeleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.DeleteToolStripMenuItem.Text = "Delete";
			this.DeleteToolStripMenuItem.Visible = false;
			this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(217, 6);
			// 
			// RefreshToolStripMenuItem
			// 
			this.RefreshToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.refresh_16;
			this.RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
			this.RefreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.RefreshToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.RefreshToolStripMenuItem.Text = "Refresh";
			this.RefreshToolStripMenuItem.Click += new System.EventHandler(this.RefreshToolStripMenuItem_Click);
			// 
			// UploadDialog
			// 
			this.UploadDialog.AddExtension = false;
			this.UploadDialog.Multiselect = true;
			// 
			// SearchTaskbox
			// 
			this.SearchTaskbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.SearchTaskbox.BackColor = System.Drawing.Color.Transparent;
			this.SearchTaskbox.Controls.Add(this.SearchTextBox);
			this.SearchTaskbox.DisableOnCollapse = false;
			this.SearchTaskbox.HeaderText = "Search";
			this.SearchTaskbox.Location = new System.Drawing.Point(3, 364);
			this.SearchTaskbox.Name = "SearchTaskbox";
			this.SearchTaskbox.Padding = new System.Windows.Forms.Padding(4, 44, 4, 4);
			this.SearchTaskbox.Size = new System.Drawing.Size(786, 78);
			this.SearchTaskbox.TabIndex = 25;
			this.SearchTaskbox.Theme = Evrefen.Controls.ThemedControls.ThemeStyle.OliveGreen;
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
			this.SearchTextBox.Size = new System.Drawing.Size(769, 20);
			this.SearchTextBox.TabIndex = 0;
			this.SearchTextBox.TextChanged += new System.EventHandler(this.SearchText_Changed);
			this.SearchTextBox.Enter += new System.EventHandler(this.SearchTextBox_Enter);
			this.SearchTextBox.Leave += new System.EventHandler(this.SearchTextBox_Leave);
			// 
			// PlayerTaskbox
			// 
			this.PlayerTaskbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.PlayerTaskbox.BackColor = System.Drawing.Color.Transparent;
			this.PlayerTaskbox.Controls.Add(this.WMPlayerSmallControl);
			this.PlayerTaskbox.DisableOnCollapse = false;
			this.PlayerTaskbox.HeaderText = "Player";
			this.PlayerTaskbox.Location = new System.Drawing.Point(3, 431);
			this.PlayerTaskbox.Name = "PlayerTaskbox";
			this.PlayerTaskbox.Padding = new System.Windows.Forms.Padding(4, 44, 4, 4);
			this.PlayerTaskbox.Size = new System.Drawing.Size(786, 99);
			this.PlayerTaskbox.TabIndex = 27;
			this.PlayerTaskbox.Theme = Evrefen.Controls.ThemedControls.ThemeStyle.OliveGreen;
			this.PlayerTaskbox.ThemeFormat.BodyColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
			this.PlayerTaskbox.ThemeFormat.BodyFont = new System.Drawing.Font("Tahoma", 8F);
			this.PlayerTaskbox.ThemeFormat.BodyTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
			this.PlayerTaskbox.ThemeFormat.BorderColor = System.Drawing.Color.White;
			this.PlayerTaskbox.ThemeFormat.ChevronDown = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronDown1")));
			this.PlayerTaskbox.ThemeFormat.ChevronDownHighlight = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronDownHighlight1")));
			this.PlayerTaskbox.ThemeFormat.ChevronUp = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronUp1")));
			this.PlayerTaskbox.ThemeFormat.ChevronUpHighlight = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronUpHighlight1")));
			this.PlayerTaskbox.ThemeFormat.HeaderFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.PlayerTaskbox.ThemeFormat.HeaderTextColor = System.Drawing.Color.White;
			this.PlayerTaskbox.ThemeFormat.HeaderTextHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(231)))), ((int)(((byte)(184)))));
			this.PlayerTaskbox.ThemeFormat.LeftHeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(142)))), ((int)(((byte)(67)))));
			this.PlayerTaskbox.ThemeFormat.RightHeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
			// 
			// WMPlayerSmallControl
			// 
			this.WMPlayerSmallControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.WMPlayerSmallControl.Frame = null;
			this.WMPlayerSmallControl.ListTypes = null;
			this.WMPlayerSmallControl.Location = new System.Drawing.Point(7, 38);
			this.WMPlayerSmallControl.Name = "WMPlayerSmallControl";
			this.WMPlayerSmallControl.Size = new System.Drawing.Size(772, 54);
			this.WMPlayerSmallControl.TabIndex = 0;
			// 
			// UploadToIPhoneButton
			// 
			this.UploadToIPhoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.UploadToIPhoneButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.UploadToIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.UploadToIPhoneButton.Location = new System.Drawing.Point(478, 534);
			this.UploadToIPhoneButton.Margin = new System.Windows.Forms.Padding(1);
			this.UploadToIPhoneButton.Name = "UploadToIPhoneButton";
			this.UploadToIPhoneButton.Padding = new System.Windows.Forms.Padding(2);
			this.UploadToIPhoneButton.Size = new System.Drawing.Size(150, 34);
			this.UploadToIPhoneButton.TabIndex = 28;
			this.UploadToIPhoneButton.Text = "» Upload Files »";
			this.UploadToIPhoneButton.Click += new System.EventHandler(this.UploadToIPhoneButton_Click);
			// 
			// Music2Control
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.UploadToIPhoneButton);
			this.Controls.Add(this.FilesCountLabel);
			this.Controls.Add(this.FilesListView);
			this.Controls.Add(this.SearchTaskbox);
			this.Controls.Add(this.DownloadFileFromIPhoneButton);
			this.Controls.Add(this.PlayerTaskbox);
			this.DoubleBuffered = true;
			this.Name = "Music2Control";
			this.Size = new System.Drawing.Size(792, 572);
			this.Load += new System.EventHandler(this.Music2Control_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Music2Control_KeyUp);
			this.DownloadMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.FilesListView)).EndInit();
			this.FilesContextMenuStrip.ResumeLayout(false);
			this.SearchTaskbox.ResumeLayout(false);
			this.SearchTaskbox.PerformLayout();
			this.PlayerTaskbox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion 
		#endregion
	}
}
