/*
 * Shows media tracks from the connected device in a paged, sortable list, with a collapsible
 * search panel, a group-by choice and download, preview and delete actions. Almost every path ends
 * in FillListView: the device connect event and LoadFiles start LoadTimer, whose tick calls it,
 * and search, column clicks, paging, refresh and group-by changes call it directly. FillListView
 * hands SearchCriterias, the group-by text, the pager and its page-menu handler to
 * LoadMediaTracks, then updates the count labels and the pager arrows. PageIndex and Sorter are
 * read there and changed by the paging and column handlers. The year box filters keys through a
 * flag shared by its KeyDown and KeyPress handlers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.ShellLib;
using Evrefen.Controls;
using Evrefen.IPhoneExplorer.Properties;
using Evrefen.IPhoneLib;
using Evrefen.IPhoneLib.Data;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneExplorer.Controls
{
	public partial class Video2Control : MultiMediaBaseControl, IMediaSearch
	{
		#region field
		/// <summary>
		/// Set in YearComboBox_KeyDown and read in YearComboBox_KeyPress for the same keystroke, so
		/// the character can be blocked in both events.
		/// </summary>
		bool _yearNonNumberEntered;
		#endregion

		#region MediaSearchCriterias
		/// <summary>
		/// Builds a new criteria object on each read from the current search fields, always limited
		/// to movies, music, music videos and TV shows; GenreID is null when no genre is selected.
		/// </summary>
		public MediaSearchCriterias SearchCriterias
		{
			get
			{
				var url = new MediaSearchCriterias
				          {
				          	Artist = ArtistComboBox.Text,
				          	Title = TitleComboBox.Text,
				          	GenreID = GenreComboBox.SelectedItem == null ? (long?)null : ((IGenre)GenreComboBox.SelectedItem).ID,
							MediaTypes = new[] { MediaType.Movie , MediaType.Music  , MediaType.MusicVideo , MediaType.TVShow   }
				          };

				int year;
				// Year is taken only from text that parses as a whole number: "1999" gives 1999,
				// while "" or "19x" gives null and so no year filter.
				if (int.TryParse(YearComboBox.Text, out year))
				{
					url.Year = year;
				}
				else
				{
					url.Year = null;
				}

				return url;
			} 
		}
		#endregion

		#region ctor
		/// <summary>
		/// Used by the designer; it subscribes to no device or culture events.
		/// </summary>
		public Video2Control()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The controls must exist before the handlers below touch them, so InitializeComponent
		/// runs first; the direct Frame_CultureChanged call applies the current language straight
		/// away.
		/// </summary>
		public Video2Control(Frame frame): base(frame,ListType.Video)
		{
			InitializeComponent();

			frame.IDevice.Connect += Frame_IPhoneConnected;
			frame.IDevice.Disconnect += Frame_IPhoneDisconnected;

			frame.CultureChanged += Frame_CultureChanged;

			Frame_CultureChanged(null, EventArgs.Empty);

			FilesListView.MouseMove += FilesListView_MouseMove;
			FilesListView.ItemMouseHover += FilesListView_ItemMouseHover;
		}

		/// <summary>
		/// Sets every visible text from the resource strings and rebuilds the group-by and year
		/// lists, so it can be run again each time the culture changes.
		/// </summary>
		void Frame_CultureChanged(object sender, EventArgs e)
		{
			//media tracks
			TitleColumn.Text = Resources.Strings.Title ;
			TimeColumn.Text = Resources.Strings.Time;
			ArtistColumn.Text = Resources.Strings.Artist;
			GenreColumn.Text = Resources.Strings.Genre;
			YearColumn.Text = Resources.Strings.Year;
			RatingColumn.Text = Resources.Strings.Rating;
			FileSizeColumn.Text = Resources.Strings.FileSize;

			//export diaog
			DownloadBrowserDialog.Description = Resources.Strings.ExportFolderBrowserDialogDesc;

			PreviewToolStripMenuItem.Text = Resources.Strings.Preview;
			DownloadFileFromIPhoneButton.Text = string.Format("» {0} »", Resources.Strings.Download);
			DownloadToolStripMenuItem.Text = Resources.Strings.Download;
			RefreshToolStripMenuItem.Text = Resources.Strings.Refresh;
			DeleteToolStripMenuItem.Text = Resources.Strings.DeleteFolder;

			TitleLabel.Text = Resources.Strings.Title;

			SearchTaskbox.HeaderText = Resources.Strings.TitleSearch;
			ArtistLabel.Text = Resources.Strings.Artist;
			GenreLabel.Text = Resources.Strings.Genre;
			YearLabel.Text = Resources.Strings.Year;
			GroupByLabel.Text = Resources.Strings.GroupBy;

			SearchButton.Text = string.Format("» {0} »", Resources.Strings.Search);
			ResetSearchCriteriaButton.Text = Resources.Strings.Reset;
	
			// Clearing the list and setting SelectedIndex raise SelectedIndexChanged, which would
			// reload the list; the handler is detached while the items are rebuilt and attached
			// again afterwards.
			GroupByComboBox.SelectedIndexChanged -= LoadTimer_Tick;
			GroupByComboBox.Items.Clear();
			GroupByComboBox.Items.Add(Resources.Strings.Default);
			GroupByComboBox.Items.Add(Resources.Strings.Artist);
			GroupByComboBox.Items.Add(Resources.Strings.Year);
			GroupByComboBox.SelectedIndex = 0;
			GroupByComboBox.SelectedIndexChanged += LoadTimer_Tick;


			YearComboBox.Items.Clear();
			// Fills the years newest first, from the current year down to 1950 inclusive.
			for (int year = DateTime.Today.Year; year > 1949; year--)
			{
				YearComboBox.Items.Add(year);	
			}
			

			//bottom items
			FilesCountLabel.Text = Resources.Strings.FilesCount.FormatPlaceHolders(FilesListView.Items.Count);
			ListCountLabel.Text = Resources.Strings.ListItemCount.Format(FilesListView.Items.Count);
		}

		void Frame_IPhoneConnected(object sender, ConnectEventArgs e)
		{
			// Loading is deferred to the timer tick instead of running inside the connect event.
			LoadTimer.Start();
		}

		void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args)
		{
			FilesListView.Enabled = false;
		}

		void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Clicking the sorted column again flips its order, and clicking another column starts
			// ascending; for example, Year, Year, Title gives Year ascending, Year descending,
			// then Title ascending.
			if (e.Column == Sorter.SortColumn)
			{
				Sorter.Order = Sorter.Order == SortOrder.Ascending
				               ? SortOrder.Descending
				               : SortOrder.Ascending;
			}
			else
			{
				Sorter.Order = SortOrder.Ascending;
			}

			Sorter.SortColumn = e.Column;

			FillListView();
		}

		void LoadTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes each Start give one reload; this method also serves as the
			// group-by SelectedIndexChanged handler.
			LoadTimer.Stop();
			FillListView();
		}


		/// <summary>
		/// Several selected items go to a folder the user picks; a single item gets a save dialog
		/// named from its media data.
		/// </summary>
		void DownloadFromIPhoneButton_Click(object sender, EventArgs e)
		{
			if (FilesListView.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, Resources.Strings.NonFilesSelected, Resources.Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			try
			{
				//more items selesected?
				//more than one selected file asks for a folder, a single file asks for its file name
				if (FilesListView.SelectedItems.Count > 1)
				{
					//load default path
					try
					{
						// The default folder is set only while empty, so a folder chosen earlier
						// stays the default; if the shell lookup throws, the Pictures folder is
						// used.
						if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
						{
							DownloadBrowserDialog.SelectedPath = ShellFunctions.GetSpecialFolderPath(ShellApi.CSIDL.CSIDL_MYVIDEO);
						}

					}
					catch
					{
						DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);	
					}

					if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
					{
						return;
					}

					DownloadFilesAsync(FilesListView.SelectedItems, DownloadBrowserDialog.SelectedPath, true, DownloadFinished);
				}
				else
				{
					var selectedItem = FilesListView.SelectedItems[0];
					var Info = selectedItem.Tag as IMediaData;
					// Silently returns when the item carries no media data or no file.
					if (Info == null) return;
					var file = Info.File;
					if (file == null) return;

					//load default path
					try
					{
						if (DownloadFileDialog.InitialDirectory.IsNullOrTrimmedEmpty())
						{
							DownloadFileDialog.InitialDirectory = ShellFunctions.GetSpecialFolderPath(ShellApi.CSIDL.CSIDL_MYVIDEO);
						}
					}
					catch
					{
						DownloadFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);	
					}

					DownloadFileDialog.FileName = CreateFileName(Info); 
					DownloadFileDialog.DefaultExt = Info.File.Extension;
					DownloadFileDialog.Filter = Resources.Strings.VideoDownloadFileOpenFilter.FormatPlaceHolders(Info.File.Extension);
					DownloadFileDialog.OverwritePrompt = false;

					// Falls back to the list item's text when CreateFileName gives an empty name
					// or "---".
					if (string.IsNullOrEmpty(DownloadFileDialog.FileName) || DownloadFileDialog.FileName.Equals("---"))
					{
						DownloadFileDialog.FileName = selectedItem.Text;
					}

					if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
					{
						return;
					}

					// The item is deselected before the download starts.
					selectedItem.Selected = false;

					try
					{
						DownloadFileAsync(selectedItem, DownloadFileDialog.FileName, true, DownloadFinished);
					}
					catch (Exception ex)
					{
						Trace.WriteLine(this, TraceLevel.Error, ex, Resources.Strings.IPhoneOccursDownladError);
					}
				}
			}
			catch (Exception xx)
			{
				Trace.WriteLine(this, TraceLevel.Error, xx);
			}
		}

		void PreviewButton_Click(object sender, EventArgs e)
		{
			// Downloads the selection into the user's temp path; DownloadForPreviewFinished runs
			// when the download ends.
			DownloadFilesAsync(FilesListView.SelectedItems, this.Frame.UserSettings.CustomTempPath, true, DownloadForPreviewFinished);
		}



		void Video2Control_KeyUp(object sender, KeyEventArgs e)
		{
			// Ctrl+A selects every item; the handler is also attached to the list view itself.
			if (e.KeyCode == Keys.A && e.Control)
			{
				foreach (ListViewItem lv in FilesListView.Items)
				{
					lv.Selected = true;
				}
			}
		}

		void FilesListView_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// Runs on right click, before the context menu is used, so the actions match the
				// current selection.
				var anySelected = FilesListView.SelectedItems.Count > 0;
				PreviewToolStripMenuItem.Enabled = anySelected;
				DownloadFileFromIPhoneButton.Enabled = anySelected;
				DownloadToolStripMenuItem.Enabled = anySelected;
			}
		}

		void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			ItemDrag(FilesListView);
		}



		void FilesListView_DragOver(object sender, DragEventArgs e)
		{
			// Only file drops from the shell are accepted, and always as a copy.
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			e.Effect = DragDropEffects.Copy;
		}

		void FilesListView_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		void FilesListView_DragDrop(object sender, DragEventArgs e)
		{
		}

		#endregion

		#region Button events

		void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The list reloads only when DeleteFile returns true.
			if (DeleteFile(FilesListView))
			{
				LoadTimer.Start();
			}
		}

		void FilesListView_MouseHover(object sender, EventArgs e)
		{
			//workaround on shortcuts - set focus after mouse enters on the list view control
			FilesListView.Focus();
		}

		void SearchButton_Click(object sender, EventArgs e)
		{
			// The button is disabled during the synchronous fill so repeated clicks can't start
			// another search.
			SearchButton.Enabled = false;
			FillListView(true);
			SearchButton.Enabled = true;
		}

		void YearComboBox_KeyDown(object sender, KeyEventArgs e)
		{
			_yearNonNumberEntered = false;
			// Top-row and numpad digits and Backspace pass; any other key, or any key with Shift
			// held, is blocked, so Shift+1 ("!") never reaches the box.
			if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9))
			{
				if (e.KeyCode != Keys.Back)
				{
					_yearNonNumberEntered = true;
				}
			}

			if (Control.ModifierKeys == Keys.Shift)
			{
				_yearNonNumberEntered = true;
			}

			e.Handled = _yearNonNumberEntered;
		}

		void YearComboBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = _yearNonNumberEntered;
		}

		void SearchTaskbox_KeyUp(object sender, KeyEventArgs e)
		{
			// Enter in the taskbox or any of its search fields starts a search.
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
			{
				SearchButton_Click(sender, e);
			}
		}

		/// <summary>
		/// Handles both Collapsed and Expanded and branches on the new state. Expanding shrinks the
		/// list by 90 and moves the panel up 90; collapsing gives those 90 pixels back, so the two
		/// branches must keep the same amount.
		/// </summary>
		void SearchTaskbox_Expanded(object sender, EventArgs e)
		{
			if (SearchTaskbox.IsExpanded)
			{
				TitleComboBox.Focus();
				FilesListView.Height -= 90;
				SearchTaskbox.Top -= 90;
				SearchTaskbox.Height = 130;
			}
			else
			{
				FilesListView.Height += 90;
				SearchTaskbox.Top += 90;
			}
		}

		void ResetSearchCriteriaButton_Click(object sender, EventArgs e)
		{
			// Clears the fields only; the list is not reloaded until the next search.
			TitleComboBox.Text = null;
			ArtistComboBox.Text = null;
			GenreComboBox.Text = null;
			YearComboBox.Text = null;
		}

		#endregion

		#region TravelButton events
		void PagerButton_ItemClicked(object sender, TravelButtonItemClickedEventArgs e)
		{
			// First and Last are ignored; Back and Forward move one page and reload.
			if (e.ClickedItem == TravelButtonItem.First || e.ClickedItem == TravelButtonItem.Last)
				return;

			if (e.ClickedItem == TravelButtonItem.Back)
			{
				PageIndex--;
			}
			else if (e.ClickedItem == TravelButtonItem.Forward)
			{
				PageIndex++;
			}

			FillListView();
		}

		void PagerContextMenuButton_Click(object sender, EventArgs e)
		{
			// Handler for the page entries handed to LoadMediaTracks; the Tag holds a page index
			// as a short.
			var tsb = sender as ToolStripButton;
			//if the sender is not ToolStripButton or his Tag is not short, do nothing
			if (tsb == null || !(tsb.Tag is short))
			{
				return;
			}

			PageIndex = (short)tsb.Tag;

			FillListView();
		}
		#endregion

		#region RefreshToolStripMenuItem_Click
		void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The device databases are reloaded before the list is refilled with reload set.
			Frame.IDevice.ReloadDatabases();
			FillListView(true);
		}
		#endregion


		#region Methods

		public void LoadFiles()
		{
			// Loads only when the list is empty; the labels are cleared until the timer tick fills
			// them.
			if ( FilesListView.Items.Count == 0)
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
		#endregion

		#region FillListView
		/// <summary>
		/// Genres are bound to the genre box only when available. After the list is filled, Back is
		/// enabled when PageIndex &gt; 0 and Forward when PageIndex &lt; MaxPages - 1; with
		/// MaxPages 3 and PageIndex 2, only Back is enabled.
		/// </summary>
		void FillListView(bool reload=false)
		{
			//wait cursor
			Frame.Form.Cursor = Cursors.WaitCursor;

			if (Genres != null)
			{
				GenreComboBox.DataSource = Genres;
				GenreComboBox.DisplayMember = "Name";
			}

			LoadMediaTracks(FilesListView, SearchCriterias, GroupByComboBox.Text, ArtistComboBox, TitleComboBox, null,PagerButton, PagerContextMenuButton_Click, reload);

			FilesCountLabel.Text = Resources.Strings.FilesCount.Format(VirtualItemCount);
			ListCountLabel.Text = Resources.Strings.ListItemCount.Format(FilesListView.Items.Count);

			CheckCurrentPagerPage(PagerButton);
			PagerButton.BackEnabled = PageIndex > 0;
			PagerButton.ForwardEnabled = PageIndex < MaxPages - 1;
			
			//default cursor
			Frame.Form.Cursor = Cursors.Default;
		}
		#endregion
	}
}
