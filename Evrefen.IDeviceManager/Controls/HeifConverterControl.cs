/*
 * Keeps a list of existing HEIF/HEIC files, added through a file dialog or by dropping them on the
 * list, and converts them to JPEG on background tasks. Every change to the list goes through
 * FillView, which filters by extension and existence, drops duplicate paths, rebuilds the virtual
 * data source from the _existingFiles field and enables Convert only when rows remain.
 * ConvertButton_Click asks for one save path or one output folder, starts one task per file and
 * removes each file's row when its task succeeds. Failed files stay listed after an error box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls.ObjectListView;
using Evrefen.Drawing;
using Evrefen.IDeviceManager.Resources;
using Trace = Evrefen.Common.Trace;

// ReSharper disable RedundantExtendsListEntry
namespace Evrefen.IDeviceManager.Controls
{
	/// <summary>
	/// Panel that collects HEIF/HEIC files and converts them to JPEG, removing each file from the
	/// list once its conversion ends.
	/// </summary>
	public class HeifConverterControl
		: DependencyLessUserControl
	{
		/// <summary>
		/// Rebuilt by every FillView call and handed to the view's data source, so it always holds
		/// exactly the rows shown.
		/// </summary>
		private List<FileInfo> _existingFiles;
		/// <summary>
		/// Matched against FileInfo.Extension ignoring case, so ".HEIC" passes too.
		/// </summary>
		private readonly string[] _supportedFileExtensions = { ".heif", ".heic" };

		public HeifConverterControl()
		{
			InitializeComponent();
			// Keeps the taskbox always expanded.
			ConverterTaskbox.IsCollapsible = false;
		}

		/// <summary>
		/// Only this constructor wires the column getters and culture updates. The parameterless
		/// one just builds the layout.
		/// </summary>
		public HeifConverterControl(Frame frame)
			: base(frame, new[] { ListType.Picture })
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			ConverterTaskbox.IsCollapsible = false;
			frame.CultureChanged += FrameOnCultureChanged;

			FilesListView.EmptyListMsg = null;
			FilesListView.View = View.Details;
			// GetRowImageIndex returns indices into these shared image lists.
			FilesListView.SmallImageList = IconManager.SmallImageList;
			FilesListView.LargeImageList = IconManager.LargeImageList;
			FilesListView.MouseMove += FilesListView_MouseMove;
			FilesListView.CellToolTipGetter += FilesListView_ItemMouseHover;
			// Groups rows by file type; the designer sets ShowGroups to false, so this only
			// applies if grouping is turned on.
			FileNameColumn.GroupKeyGetter += GetGroup;
			FileNameColumn.ImageGetter += rowObject => GetRowImageIndex(rowObject, FileNameColumn);
			FileNameColumn.AspectGetter += rowObject => GetRowText(rowObject, FileNameColumn);
			FileNameColumn.WordWrap = true;
			FilePathColumn.ImageGetter += rowObject => GetRowImageIndex(rowObject, FilePathColumn);
			FilePathColumn.AspectGetter += rowObject => GetRowText(rowObject, FilePathColumn);
			FilePathColumn.WordWrap = true;
			// The size column's aspect is the raw byte count, so it sorts numerically; the
			// converter supplies the display text.
			FileSizeColumn.AspectGetter += rowObject => GetRowFileSize(rowObject, FileSizeColumn);
			FileSizeColumn.AspectToStringConverter += FileSizeToStringConverter;
			FileSizeColumn.WordWrap = true;

			OnHideInfoStrip(EventArgs.Empty);
		}

		private void FileUploadControl_Load(object sender, EventArgs e)
		{
			// Applies the localized texts once on load; later changes arrive through
			// CultureChanged.
			FrameOnCultureChanged(sender, e);
		}

		private void FrameOnCultureChanged(object sender, EventArgs e)
		{
			FileNameColumn.Text = Strings.FileName;
			FilePathColumn.Text = Strings.FilePath;
			FileSizeColumn.Text = Strings.FileSize;
			SelectFilesButton.Text = Strings.SelectFilesToConvert;
			ConvertButton.Text = "» " + Strings.ConvertToJpg + " »";
			// Re-evaluated here because a culture change may occur while rows exist.
			ConvertButton.Enabled = FilesListView.Items.Count > 0;
			RemoveToolStripMenuItem.Text = Strings.Remove;
			RemoveAllToolStripMenuItem.Text = Strings.RemoveAll;
			ConverterTaskbox.HeaderText = Strings.HeifConverterText;
		}

		private void SelectFilesButton_Click(object sender, EventArgs e)
		{
			OpenFileDialog.Filter = Strings.HeifFileOpenFilter;
			// Only a Cancel result leaves the list untouched; multi-select is on, so all chosen
			// names are appended.
			if (OpenFileDialog.ShowDialog(this) == DialogResult.Cancel)
			{
				return;
			}
			AppendFileListView(OpenFileDialog.FileNames);
		}

		private async void ConvertButton_Click(object sender, EventArgs e)
		{
			// Keys are full paths; FillView never lists the same FullName twice, so ToDictionary
			// cannot meet a duplicate key here. The Convert button is enabled only when the list
			// has rows, so First() below has a file to read.
			var processFileList = FilesListView.Objects.Cast<FileInfo>().ToDictionary(f => f.FullName);
			try
			{
				FilesListView.Enabled = false;
				SelectFilesButton.Enabled = false;
				ConvertButton.Enabled = false;
				// One converter instance is used by every task started below.
				Evrefen.Drawing.Contracts.IHighEfficiencyImageFileConverter heifConverter = new HighEfficiencyImageFileConverter();
				// Maps each task to its source file, so a finished task can be matched back to its
				// row.
				var processTaskList = new Dictionary<Task, FileInfo>();
				// In the single-file branch this variable is captured by the task and also reused
				// as the out target below. There is only one task, and it has ended before
				// TryGetValue reassigns the variable.
				FileInfo fileInfo;
				fileInfo = processFileList.Values.First();
				// One file gets a save-as dialog; two or more get a single output folder.
				if (processFileList.Count == 1)
				{
					// single file
					saveFileDialog1.Filter = Strings.JPGFileSaveFilter;
					saveFileDialog1.OverwritePrompt = true;
					// Swaps the extension text in the name, e.g. "IMG_1.HEIC" becomes "IMG_1.jpg".
					saveFileDialog1.FileName = fileInfo.Name.Replace(fileInfo.Extension, ".jpg");
					// Set only while empty, so later conversions keep the first value set here.
					if (string.IsNullOrEmpty(saveFileDialog1.InitialDirectory))
					{
						saveFileDialog1.InitialDirectory = fileInfo.DirectoryName;
					}
					if (saveFileDialog1.ShowDialog(this) == DialogResult.Cancel)
					{
						// Returning here still runs the finally block, which re-enables the
						// controls and empties the list.
						return;
					}
					// The conversion runs on a pool thread, keeping the UI responsive while the
					// await below waits.
					var task = Task.Run(() =>
					{
						try
						{
							// Conversion errors are logged and rethrown, so the task faults
							// and the failure is reported to the user.
							heifConverter.ToJpg(fileInfo.FullName, saveFileDialog1.FileName);
						}
						catch (Exception ex)
						{
							Trace.WriteLine(null, TraceLevel.Error, ex);
							throw;
						}
					});
					processTaskList.Add(task, fileInfo);
				}
				else
				{
					// Select folder
					if (string.IsNullOrEmpty(folderBrowserDialog1.SelectedPath))
					{
						folderBrowserDialog1.SelectedPath = fileInfo.DirectoryName;
					}
					// Cancelling returns before any task starts, and the finally block restores
					// the controls.
					if (folderBrowserDialog1.ShowDialog(this) == DialogResult.Cancel)
					{
						return;
					}
					foreach (var fi in processFileList.Values)
					{
						// Each output keeps its source name with a .jpg extension, inside the
						// chosen folder.
						var filename = fi.Name.Replace(fi.Extension, ".jpg");
						// For example, folder "D:\out" and "IMG_2.heic" give "D:\out\IMG_2.jpg".
						var newFilePath = Path.Combine(folderBrowserDialog1.SelectedPath, filename);
						// fi and newFilePath are fresh on each iteration, so every task converts
						// its own file.
						var task = Task.Run(() =>
						{
							try
							{
								heifConverter.ToJpg(fi.FullName, newFilePath);
							}
							catch (Exception ex)
							{
								Trace.WriteLine(null, TraceLevel.Error, ex);
								throw;
							}
						});
						processTaskList.Add(task, fi);
					}
				}
				// Runs once per started task, since each pass removes the task that finished.
				do
				{
					// The key array is taken again each pass because finished tasks have been
					// removed from the dictionary.
					var tasks = processTaskList.Keys.ToArray();
					// Waits for whichever conversion ends first, so files leave the list in
					// finishing order, not list order.
					var index = Array.IndexOf(tasks, await Task.WhenAny(tasks));
					if (index > -1 && processTaskList.TryGetValue(tasks[index], out fileInfo))
					{
						processTaskList.Remove(tasks[index]);
						if (tasks[index].IsFaulted)
						{
							// Shows the file path with the innermost exception message, under the
							// taskbox header text.
							MessageBox.Show(this, fileInfo.FullName + Environment.NewLine + tasks[index].Exception.GetBaseException().Message, ConverterTaskbox.HeaderText, MessageBoxButtons.OK, MessageBoxIcon.Error);
							// In a do-while, continue jumps to the loop condition, so the failed
							// file's row is not removed.
							continue;
						}
						// The Remove handler drops every selected row, so selecting only the
						// finished file first makes it the only one removed.
						FilesListView.SelectedObject = fileInfo;
						// This handler rebuilds the list through FillView, which also rechecks
						// that the other files still exist.
						RemoveToolStripMenuItem_Click(sender, EventArgs.Empty);
					}
					Task.Delay(100);
				} while (processTaskList.Count > 0);
			}
			catch (Exception ex)
			{
				// Catches errors raised outside the tasks, such as from the dialogs; the handler
				// is async void, so nothing else would observe them.
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally
			{
				FilesListView.Enabled = true;
				SelectFilesButton.Enabled = true;
				ConvertButton.Enabled = true;
				// Must run after the Enabled resets: FillView on an empty list sets ConvertButton
				// back to disabled. Files whose conversion failed stay in the list.
				FillView(FilesListView.Objects.Cast<FileInfo>().ToList());
			}
		}

		private void FilesListView_DragOver(object sender, DragEventArgs e)
		{
			// Only file drops are accepted here; extension and existence checks happen later in
			// FillView.
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			e.Effect = DragDropEffects.Copy;
		}

		private void FilesListView_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		private void FilesListView_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				// The wait cursor covers the file checks in FillView; the finally block restores
				// it even on error.
				Cursor = Cursors.WaitCursor;
				if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
				{
					// Anything other than a string array of paths is ignored.
					var data = e.Data.GetData(DataFormats.FileDrop, false) as string[];
					if (data == null)
					{
						return;
					}
					AppendFileListView(data);
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void RemoveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The selected objects are the same instances held in this list, so Remove finds them.
			var existingList = FilesListView.Objects.Cast<FileInfo>().ToList();
			foreach (var fileInfo in FilesListView.SelectedObjects.Cast<FileInfo>())
			{
				existingList.Remove(fileInfo);
			}
			// A non-append FillView replaces the rows, so files deleted from disk in the meantime
			// also drop out.
			FillView(existingList);
		}

		private void RemoveAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// An empty input clears every row and disables Convert.
			FillView(new FileInfo[0]);
		}

		private void FilesListView_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				RemoveToolStripMenuItem_Click(sender, e);
			}
		}

		private void AppendFileListView(IEnumerable<string> files)
		{
			var fileInfos = new List<FileInfo>();
			foreach (var filePath in files)
			{
				// Paths to folders or missing files still become FileInfo objects; FillView drops
				// them because Exists is false.
				var fileInfo = new FileInfo(filePath);
				fileInfos.Add(fileInfo);
			}
			FillView(fileInfos, true);
		}

		/// <summary>
		/// Rebuilds the list from the given files, keeping current rows only when append is set. A
		/// null input counts as empty. Files are kept only if they exist and have a HEIF/HEIC
		/// extension in any letter case. Paths already listed are skipped, compared by exact
		/// string.
		/// </summary>
		private void FillView(IEnumerable<FileInfo> files, bool append = false)
		{
			// Treating null as empty means a non-append call with null clears the list.
			if (files == null)
			{
				files = new List<FileInfo>();
			}
			if (append)
			{
				_existingFiles = FilesListView.Objects.Cast<FileInfo>().ToList();
			}
			else
			{
				_existingFiles = new List<FileInfo>();
			}
			// For example, "C:\p\a.HEIC" that exists is kept, while "a.jpg" or a deleted "b.heif"
			// is skipped.
			foreach (var fileInfo in
				files.Where(
					fi => fi.Exists && Array.Exists(_supportedFileExtensions, s => s.Equals(fi.Extension, StringComparison.OrdinalIgnoreCase))))
			{
				// Added files join _existingFiles at once, so the same path given twice in one
				// call is kept only once.
				if (!_existingFiles.Exists(fi => fi.FullName == fileInfo.FullName))
				{
					_existingFiles.Add(fileInfo);
				}
			}
			FilesListView.VirtualListDataSource = new VirtualListDataSource<FileInfo>(FilesListView, _existingFiles);
			// Keeps the Convert button disabled whenever the list is empty.
			ConvertButton.Enabled = _existingFiles.Count > 0;
		}

		private string GetGroup(object rowObject)
		{
			// Rows that are not FileInfo get no group key.
			var rowData = rowObject as FileInfo;
			if (rowData == null)
			{
				return null;
			}
			return Frame.GetFileType(rowData.Name);
		}

		private string GetRowText(object dataObject, OLVColumn column)
		{
			// Rows of any other type show blank text.
			if (!(dataObject is FileInfo))
			{
				return string.Empty;
			}
			var fileInfo = (FileInfo)dataObject;
			if (column == FileNameColumn)
			{
				return fileInfo.Name;
			}
			if (column == FilePathColumn)
			{
				return fileInfo.DirectoryName;
			}
			if (column == FileSizeColumn)
			{
				// Gives the formatted size text; the size column's own aspect comes from
				// GetRowFileSize.
				return Frame.GetFormatedFileSize(fileInfo.Length, true);
			}
			return string.Empty;
		}

		private long GetRowFileSize(object dataObject, OLVColumn column)
		{
			var fileInfo = dataObject as FileInfo;
			if (fileInfo == null)
			{
				// long.MinValue marks rows with no size, so they sort below every real file.
				return long.MinValue;
			}
			if (column == FileSizeColumn)
			{
				return fileInfo.Length;
			}
			return long.MinValue;
		}

		private int GetRowImageIndex(object dataObject, OLVColumn column)
		{
			if (!(dataObject is FileInfo))
			{
				// -1 means no image; only the name column shows an icon.
				return (-1);
			}
			var fileInfo = (FileInfo)dataObject;
			if (column == FileNameColumn)
			{
				return GetImageIndexForFile(fileInfo.Name);
			}
			return (-1);
		}

		/// <summary>
		/// components owns the context menu, so disposing it releases that too; the finalizer path
		/// with disposing false skips this.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the child controls and wires the click, drag, key and Load events, so the
		/// parameterless constructor also gets these handlers. Its English texts are replaced by
		/// FrameOnCultureChanged on load.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeifConverterControl));
			this.ConvertButton = new Evrefen.Controls.GlassButton();
			this.SelectFilesButton = new Evrefen.Controls.GlassButton();
			this.FileListViewContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.RemoveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RemoveAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.ConverterTaskbox = new Evrefen.Controls.ThemedControls.TaskboxSpecial();
			this.FilesListView = new Evrefen.Controls.ObjectListView.VirtualObjectListView();
			this.FileNameColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
			this.FilePathColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
			this.FileSizeColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.FileListViewContextMenu.SuspendLayout();
			this.ConverterTaskbox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FilesListView)).BeginInit();
			this.SuspendLayout();
			// 
			// ConvertButton
			// 
			this.ConvertButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ConvertButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.ConvertButton.Location = new System.Drawing.Point(704, 521);
			this.ConvertButton.Margin = new System.Windows.Forms.Padding(1);
			this.ConvertButton.Name = "ConvertButton";
			this.ConvertButton.Padding = new System.Windows.Forms.Padding(2);
			this.ConvertButton.Size = new System.Drawing.Size(224, 34);
			this.ConvertButton.TabIndex = 32;
			this.ConvertButton.Text = "» Upload Files »";
			this.ConvertButton.Click += new System.EventHandler(this.ConvertButton_Click);
			// 
			// SelectFilesButton
			// 
			this.SelectFilesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.SelectFilesButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.SelectFilesButton.Location = new System.Drawing.Point(9, 521);
			this.SelectFilesButton.Margin = new System.Windows.Forms.Padding(1);
			this.SelectFilesButton.Name = "SelectFilesButton";
			this.SelectFilesButton.Padding = new System.Windows.Forms.Padding(2);
			this.SelectFilesButton.Size = new System.Drawing.Size(289, 34);
			this.SelectFilesButton.TabIndex = 28;
			this.SelectFilesButton.Text = "Select Files";
			this.SelectFilesButton.Click += new System.EventHandler(this.SelectFilesButton_Click);
			// 
			// FileListViewContextMenu
			// 
			this.FileListViewContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RemoveToolStripMenuItem,
            this.RemoveAllToolStripMenuItem});
			this.FileListViewContextMenu.Name = "FileListViewContextMenu";
			this.FileListViewContextMenu.Size = new System.Drawing.Size(142, 48);
			// 
			// RemoveToolStripMenuItem
			// 
			this.RemoveToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.delete16;
			this.RemoveToolStripMenuItem.Name = "RemoveToolStripMenuItem";
			this.RemoveToolStripMenuItem.ShortcutKeyDisplayString = "";
			this.RemoveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.RemoveToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.RemoveToolStripMenuItem.Text = "Remove";
			this.RemoveToolStripMenuItem.Click += new System.EventHandler(this.RemoveToolStripMenuItem_Click);
			// 
			// RemoveAllToolStripMenuItem
			// 
			this.RemoveAllToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.delete16;
			this.RemoveAllToolStripMenuItem.Name = "RemoveAllToolStripMenuItem";
			this.RemoveAllToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.RemoveAllToolStripMenuItem.Text = "Remove all";
			this.RemoveAllToolStripMenuItem.Click += new System.EventHandler(this.RemoveAllToolStripMenuItem_Click);
			// 
			// OpenFileDialog
			// 
			this.OpenFileDialog.AddExtension = false;
			this.OpenFileDialog.Multiselect = true;
			this.OpenFileDialog.Title = "Select files to upload";
			// 
			// ConverterTaskbox
			// 
			this.ConverterTaskbox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ConverterTaskbox.BackColor = System.Drawing.Color.Transparent;
			this.ConverterTaskbox.Controls.Add(this.FilesListView);
			this.ConverterTaskbox.DisableOnCollapse = false;
			this.ConverterTaskbox.HeaderText = "HEIF to JPG Converter";
			this.ConverterTaskbox.Location = new System.Drawing.Point(3, -12);
			this.ConverterTaskbox.Name = "ConverterTaskbox";
			this.ConverterTaskbox.Padding = new System.Windows.Forms.Padding(4, 44, 4, 4);
			this.ConverterTaskbox.Size = new System.Drawing.Size(929, 529);
			this.ConverterTaskbox.TabIndex = 33;
			this.ConverterTaskbox.Theme = Evrefen.Controls.ThemedControls.ThemeStyle.Olive;
			this.ConverterTaskbox.ThemeFormat.BodyColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
			this.ConverterTaskbox.ThemeFormat.BodyFont = new System.Drawing.Font("Tahoma", 8F);
			this.ConverterTaskbox.ThemeFormat.BodyTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
			this.ConverterTaskbox.ThemeFormat.BorderColor = System.Drawing.Color.White;
			this.ConverterTaskbox.ThemeFormat.ChevronDown = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronDown")));
			this.ConverterTaskbox.ThemeFormat.ChevronDownHighlight = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronDownHighlight")));
			this.ConverterTaskbox.ThemeFormat.ChevronUp = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronUp")));
			this.ConverterTaskbox.ThemeFormat.ChevronUpHighlight = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronUpHighlight")));
			this.ConverterTaskbox.ThemeFormat.HeaderFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.ConverterTaskbox.ThemeFormat.HeaderTextColor = System.Drawing.Color.White;
			this.ConverterTaskbox.ThemeFormat.HeaderTextHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(231)))), ((int)(((byte)(184)))));
			this.ConverterTaskbox.ThemeFormat.LeftHeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(142)))), ((int)(((byte)(67)))));
			this.ConverterTaskbox.ThemeFormat.RightHeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
			// 
			// FilesListView
			// 
			this.FilesListView.AllowDrop = true;
			this.FilesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.FilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FileNameColumn,
            this.FilePathColumn,
            this.FileSizeColumn});
			this.FilesListView.ContextMenuStrip = this.FileListViewContextMenu;
			this.FilesListView.FullRowSelect = true;
			this.FilesListView.Location = new System.Drawing.Point(6, 47);
			this.FilesListView.Name = "FilesListView";
			this.FilesListView.ShowGroups = false;
			this.FilesListView.Size = new System.Drawing.Size(916, 475);
			this.FilesListView.TabIndex = 31;
			this.FilesListView.UseCompatibleStateImageBehavior = false;
			this.FilesListView.View = System.Windows.Forms.View.Details;
			this.FilesListView.VirtualMode = true;
			this.FilesListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragDrop);
			this.FilesListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragEnter);
			this.FilesListView.DragOver += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragOver);
			this.FilesListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FilesListView_KeyUp);
			// 
			// FileNameColumn
			// 
			this.FileNameColumn.CellPadding = null;
			this.FileNameColumn.Text = "FileName";
			this.FileNameColumn.Width = 240;
			// 
			// FilePathColumn
			// 
			this.FilePathColumn.CellPadding = null;
			this.FilePathColumn.Text = "Path";
			this.FilePathColumn.Width = 500;
			// 
			// FileSizeColumn
			// 
			this.FileSizeColumn.CellPadding = null;
			this.FileSizeColumn.Text = "File Size";
			this.FileSizeColumn.Width = 120;
			// 
			// HeifConverterControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.ConverterTaskbox);
			this.Controls.Add(this.ConvertButton);
			this.Controls.Add(this.SelectFilesButton);
			this.Name = "HeifConverterControl";
			this.Size = new System.Drawing.Size(935, 560);
			this.Load += new System.EventHandler(this.FileUploadControl_Load);
			this.FileListViewContextMenu.ResumeLayout(false);
			this.ConverterTaskbox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.FilesListView)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Container that holds the context menu and is disposed in Dispose.
		/// </summary>
		private IContainer components;
		private Evrefen.Controls.GlassButton SelectFilesButton;
		private OpenFileDialog OpenFileDialog;
		private Evrefen.Controls.GlassButton ConvertButton;
		private ContextMenuStrip FileListViewContextMenu;
		private ToolStripMenuItem RemoveToolStripMenuItem;
		private ToolStripMenuItem RemoveAllToolStripMenuItem;
		private Evrefen.Controls.ThemedControls.TaskboxSpecial ConverterTaskbox;
		private VirtualObjectListView FilesListView;
		private OLVColumn FileNameColumn;
		private OLVColumn FilePathColumn;
		private OLVColumn FileSizeColumn;
		private SaveFileDialog saveFileDialog1;
		private FolderBrowserDialog folderBrowserDialog1;
	}
}
