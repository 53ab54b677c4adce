/*
 * Scans one drive, every local hard disk or a browsed folder using the ticked options for empty
 * files, empty folders and orphaned shortcuts, lists the hits with tick boxes, and deletes the
 * ticked ones; a second panel clears temporary folders and the Recycle Bin. A scan click builds
 * the criteria in FindFiles and starts FileSearch, whose find handlers only fill the _foundedFiles
 * buffer. FileFindTimer_Tick moves that buffer into the list view every 3000 ms, and
 * FileSearch_Finish stops the timer and flushes what is left. _buttonType carries the state from
 * one click to the next, so the same button starts a scan, cancels it or deletes the results. All
 * visible texts come from resource strings and are set again when the frame reports a culture
 * change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.IconHelper;
using Evrefen.Common.WMI;
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;
using Evrefen.FileSystem;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.SystemControl.Controls
{
    public partial class HDDAnalysisControl : BaseControl
    {
        #region private enum
        /// <summary>
        /// The scan button has three jobs; this value decides what a click on it does, and only
        /// ScanButtonChanged and FileSearch_Finish set it.
        /// </summary>
        private enum ButtonType : byte
        {
            Scanning,
            Cancel,
            Clearing
        }
        #endregion

        #region private fields
        /// <summary>
        /// The host frame; its Form gets the wait cursor during clean-up, and its CultureChanged
        /// event drives SetDefaultTexts.
        /// </summary>
        private IFrame _frame;
        private ButtonType _buttonType;
        /// <summary>
        /// Backing fields for the two list view groups, created on first use by FilesGroup and
        /// FoldersGroup.
        /// </summary>
        private ListViewGroup _filesGroup;
        private ListViewGroup _foldersGroup;
        /// <summary>
        /// Cache behind DriveList; setting it to null makes the next DriveList read build a fresh
        /// list.
        /// </summary>
        private List<NamedDrive> _driveList;
        /// <summary>
        /// Created and wired to its handlers by the FileSearch property, never directly.
        /// </summary>
        private FileSearch _fileSearch;
        /// <summary>
        /// Number of hits put into the list view during the current scan. It is reset at scan start
        /// and read by FileSearch_Finish to choose Clearing or Scanning and to enable Discard;
        /// deleting items does not lower it.
        /// </summary>
        private int _foundedFileAndFolderCount;
        private IconListManager _iconManager;
        /// <summary>
        /// Buffer between the find handlers, which append, and AddToListView, which empties it;
        /// each scan replaces it with a new list.
        /// </summary>
        private List<FileSystemInfo> _foundedFiles;
        /// <summary>
        /// Holds the timer, image lists, context menu and focus provider, so Dispose releases them
        /// together.
        /// </summary>
        private IContainer components;
        private Evrefen.Controls.Caption cptTempFolderAndRecycleBin;
        private Evrefen.Controls.BorderPanel pnlTempFolderAndRecycleBin;
        private Evrefen.Controls.Provider.FocusProvider focusProvider1;
        private System.Windows.Forms.Panel pnlCategories;
        private Evrefen.Controls.BorderPanel pnlAnalyseInformations;
        private Evrefen.Controls.Caption cptHarddiskAnalysingAndCleaning;
        private Evrefen.Controls.GlassButtonDesc TempFileAndRecycleBinCleanButton;
        private System.Windows.Forms.ProgressBar FileCleanProgress;
        private System.Windows.Forms.CheckBox ckbTempFolderClearing;
        private System.Windows.Forms.CheckBox ckbRecycleBinClearing;
        private System.Windows.Forms.CheckBox ckbOrphanedShortCuts;
        private System.Windows.Forms.CheckBox ckbFindEmptyFiles;
        private System.Windows.Forms.CheckBox ckbFindEmptyFolders;
        private Evrefen.Controls.GlassButton StartHarddiskScanButton;
        private System.Windows.Forms.ComboBox cboAvailableDrives;
        private Evrefen.Controls.GlassButton DiscardResultButton;
        private Evrefen.Controls.ListViewWithEmbeddedControls FilesListView;
        private System.Windows.Forms.ColumnHeader NameColumn;
        private System.Windows.Forms.ColumnHeader TypeColumn;
        private System.Windows.Forms.ColumnHeader ChangeDateColumn;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem cmnuSelectAll;
        private System.Windows.Forms.ToolStripMenuItem cmnuUnselectAll;
        private System.Windows.Forms.ProgressBar ScanningProgress;
        private System.Windows.Forms.ImageList imlLargeImages;
        private System.Windows.Forms.ImageList imlSmallImages;
        private System.Windows.Forms.Label lblScannedFolderCount;
        private System.Windows.Forms.Label lblScannedFileCount;
        private System.Windows.Forms.Label lblCurrentScannedFolder;
        private System.Windows.Forms.Label lblFoundedFileAndFolderCount;
        private Evrefen.Controls.Divider divider1;
        private System.Windows.Forms.CheckBox ckbSearchInSubFolders;
        /// <summary>
        /// Ticks every 3000 ms, as set in InitializeComponent, and is started and stopped only
        /// around a scan.
        /// </summary>
        private System.Windows.Forms.Timer FileFindTimer;
        #endregion

        #region private properties
        /// <summary>
        /// The constructor reads this before SetDefaultTexts sets its header, so the group exists
        /// from construction on.
        /// </summary>
        private ListViewGroup FilesGroup
        {
            get
            {
                if (this._filesGroup == null)
                {
                    _filesGroup = new ListViewGroup();
                }
                return _filesGroup;
            }
        }
        private ListViewGroup FoldersGroup
        {
            get
            {
                if (this._foldersGroup == null)
                {
                    _foldersGroup = new ListViewGroup();
                }
                return _foldersGroup;
            }
        }
        /// <summary>
        /// The search object is created the first time it is used, and its handlers are attached
        /// only once, so they are never subscribed twice.
        /// </summary>
        private FileSearch FileSearch
        {
            get
            {
                if (this._fileSearch == null)
                {
                    _fileSearch = new FileSearch();
                    _fileSearch.CurrentScannedPath += FileSearch_CurrentScannedPath;
                    _fileSearch.FindDirectory += FileSearch_FindDirectory;
                    _fileSearch.FindFile += FileSearch_FindFile;
                    _fileSearch.Finish += FileSearch_Finish;
                    _fileSearch.ScannedFileCount += FileSearch_ScannedFileCount;
                    _fileSearch.ScannedFolderCount += FileSearch_ScannedFolderCount;
                }
                return _fileSearch;
            }
        }
        /// <summary>
        /// Takes the two image lists when it is created, so its first use must come after
        /// InitializeComponent has built them.
        /// </summary>
        private IconListManager IconList
        {
            get
            {
                if (this._iconManager == null)
                {
                    _iconManager = new IconListManager(this.imlSmallImages, this.imlLargeImages);
                }
                return _iconManager;
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// hidden/ not used empty constructor
        /// </summary>
        private HDDAnalysisControl()
            : base(null)
        {
            // Leaves out the frame subscription, groups, sorter and initial texts that the public
            // constructor sets up.
            InitializeComponent();
        }

        /// <summary>
        /// parameterized constructor
        /// </summary>
        /// <param name="frame">IFrame</param>
        public HDDAnalysisControl(IFrame frame)
            : base(frame)
        {
            // A null frame is only logged; the subscription just below still uses it.
            if (frame == null)
            {
                Trace.WriteLine(null, TraceLevel.Info, "frame variable is null", GetType().Name);
            }
            // Every control is created here, so it has to run before any line below touches a
            // control.
            InitializeComponent();
            _frame = frame;
            // Re-running SetDefaultTexts on each culture change swaps every text and rebuilds the
            // drive names.
            _frame.CultureChanged += SetDefaultTexts;
            this._buttonType = ButtonType.Scanning;
            // Both groups are added before any item is inserted, so AddToListView can assign items
            // to them.
            FilesListView.Groups.Add(this.FilesGroup);
            FilesListView.Groups.Add(this.FoldersGroup);
            // The list view starts one progress-bar height taller; StartScanning takes that height
            // away while a scan runs and gives it back afterwards, so the two calls have to come
            // in pairs.
            FilesListView.Height += ScanningProgress.Height;
            // FilesListView_ColumnClick later changes the column and order of this same sorter.
            FilesListView.ListViewItemSorter = this.ListViewSorter;

            // Both handlers are called directly with null arguments; neither reads sender or e, so
            // this applies the first texts and colours.
            this.SetDefaultTexts(null, null);
            this.ThemeManager_SchemeChanged(null, null);
        }
        #endregion

        #region private methods

        /// <summary>
        /// Also resets the three count labels and the scanned-path label, so a culture change in
        /// mid-scan shows zero counts until the next search event updates them.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            this.cptHarddiskAnalysingAndCleaning.Text = SystemControl.Resources.strings.cptHarddiskAnalysingAndCleaning;
            this.cptTempFolderAndRecycleBin.Text = SystemControl.Resources.strings.cptTempFolderAndRecycleBin;
            this.TempFileAndRecycleBinCleanButton.Text = SystemControl.Resources.strings.btnTempFileAndRecycleBinClean;
            this.TempFileAndRecycleBinCleanButton.DescriptionText = SystemControl.Resources.strings.btnTempFileAndRecycleBinCleanDesc;
            this.ckbRecycleBinClearing.Text = SystemControl.Resources.strings.ckbRecycleBinClearing;
            this.ckbTempFolderClearing.Text = SystemControl.Resources.strings.ckbTempFolderClearing;
            this.StartHarddiskScanButton.Text = SystemControl.Resources.strings.btnStartHarddiskScan;
            this.DiscardResultButton.Text = SystemControl.Resources.strings.btnDiscard;
            this.ckbFindEmptyFiles.Text = SystemControl.Resources.strings.ckbFindEmptyFiles;
            this.ckbFindEmptyFolders.Text = SystemControl.Resources.strings.ckbFindEmptyFolders;
            this.ckbOrphanedShortCuts.Text = SystemControl.Resources.strings.ckbOrphanedShortCuts;
            this.ckbSearchInSubFolders.Text = SystemControl.Resources.strings.ckbSearchInSubFolders;
            this.NameColumn.Text = SystemControl.Resources.strings.FileName;
            this.TypeColumn.Text = SystemControl.Resources.strings.Type;
            this.ChangeDateColumn.Text = SystemControl.Resources.strings.ChangeDate;
            this.FilesGroup.Header = SystemControl.Resources.strings.FilesGroup;
            this.FoldersGroup.Header = SystemControl.Resources.strings.FoldersGroup;
            this.cmnuSelectAll.Text = SystemControl.Resources.strings.SelectAll;
            this.cmnuUnselectAll.Text = SystemControl.Resources.strings.UnselectAll;
            if (_driveList != null)
            {
                _driveList.Clear();
            }
            // Any folder chosen through Browse is lost here, because the rebuilt list holds only
            // the standard entries.
            _driveList = null;
            // The drive list is set back to null first, so DriveList builds a new list, with names
            // in the current culture.
            this.cboAvailableDrives.DataSource = DriveList;
            this.cboAvailableDrives.DisplayMember = "Name";
            if (DriveList != null)
            {
                // Picks the first hard drive; if there is none, FindIndex gives -1 and the combo
                // box shows no selection.
                int selectedDrive = this.DriveList.FindIndex(drive =>
                                                             drive.LogicalDisk != null &&
                                                             drive.LogicalDisk.DriveType ==
                                                             DriveTypeValues.Local_Disk);
                // With entries "All drives", "C:", "D:", Browse, where C: is a local disk,
                // FindIndex gives 1 and C: is selected. Setting SelectedIndex fires
                // AvailableDrives_SelectedIndexChanged, which acts only on the Browse entry.
                this.cboAvailableDrives.SelectedIndex = selectedDrive;
            }
            // These use plain 0, which shows as "0", while the search handlers format with
            // "#,###", which shows 0 as an empty string.
            this.lblCurrentScannedFolder.Text = string.Format(SystemControl.Resources.strings.CurrentScannedPath, string.Empty);
            this.lblFoundedFileAndFolderCount.Text = string.Format(
                SystemControl.Resources.strings.FoundedFileAndFolderCount, 0);
            this.lblScannedFileCount.Text = string.Format(SystemControl.Resources.strings.ScannedFileCount, 0);
            this.lblScannedFolderCount.Text = string.Format(SystemControl.Resources.strings.ScannedFolderCount, 0);
        }

        /// <summary>
        /// Copies the theme's client background colour to the control and both bordered panels. In
        /// this class only the constructor calls it.
        /// </summary>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            this.BackColor = ThemeManager.ColorSettings.ClientBackColor;
            this.pnlAnalyseInformations.BackColor = BackColor;
            this.pnlTempFolderAndRecycleBin.BackColor = BackColor;
        }

        /// <summary>
        /// Temporary folders are cleared before the Recycle Bin, and both calls share one try
        /// block, so an exception in the first step also skips the second.
        /// </summary>
        private void TempFileAndRecycleBinClean_Click(object sender, EventArgs e)
        {
            try
            {
                // With neither box ticked, nothing changes, not even the cursor.
                if (!this.ckbTempFolderClearing.Checked && !this.ckbRecycleBinClearing.Checked)
                {
                    return;
                }
                this.FileCleanProgress.Visible = true;
                // The wait cursor is set on the frame's form rather than on this control, so it
                // covers the whole window.
                this._frame.Form.Cursor = Cursors.WaitCursor;
                this.TempFileAndRecycleBinCleanButton.Enabled = false;
                if (this.ckbTempFolderClearing.Checked)
                    Frame.Windows.Tools.ClearTempFolders(!this.ckbRecycleBinClearing.Checked, this);
                if (this.ckbRecycleBinClearing.Checked)
                    WindowsTools.ClearRecycleBin(this);
            }
            catch (Exception ee)
            {
                Trace.WriteLine(this, TraceLevel.Error, ee);
            }
            finally
            {
                // Runs even when a clean-up step throws, so the cursor, progress bar and button
                // always go back to normal.
                this._frame.Form.Cursor = Cursors.Default;
                this.FileCleanProgress.Visible = false;
                this.TempFileAndRecycleBinCleanButton.Enabled = true;
            }
        }

        /// <summary>
        /// Both boxes start unticked in InitializeComponent, where the button also starts disabled,
        /// so the button is enabled only while at least one box is ticked.
        /// </summary>
        private void TempFilesRecycleBin_CheckedChanged(object sender, EventArgs e)
        {
            TempFileAndRecycleBinCleanButton.Enabled = ckbRecycleBinClearing.Checked || ckbTempFolderClearing.Checked;
        }

        /// <summary>
        /// Sets the button back to Scanning and disables Discard. The hit count and buffer are left
        /// as they are; the next scan resets them.
        /// </summary>
        private void DiscardResult_Click(object sender, EventArgs e)
        {
            ScanButtonChanged(false);
            this.FilesListView.Items.Clear();
        }

        private void StartHarddiskScan_Click(object sender, EventArgs e)
        {
            // Dispatches on _buttonType, which ScanButtonChanged and FileSearch_Finish set between
            // clicks.
            if (this._buttonType == ButtonType.Scanning) /// scanning         
            {
                // A fresh buffer for each scan; the find handlers add to it and the timer drains
                // it.
                this._foundedFiles = new List<FileSystemInfo>();
                // With sorting off, the Insert(0, …) calls in AddToListView keep their position
                // while the scan runs.
                FilesListView.Sorting = SortOrder.None;
                // This call with true is paired with a StartScanning(false) in the Cancel branch
                // or in FileSearch_Finish.
                this.StartScanning(true);
                this.ScanButtonChanged(true);
                // The count is reset before FindFiles runs, because FileSearch_Finish reads it to
                // choose between Clearing and Scanning.
                this._foundedFileAndFolderCount = 0;
                FilesListView.Items.Clear();
                // The icon lists are emptied before the folder icons are added again, so the
                // folder icon is the first image again for this scan.
                this.IconList.ClearLists();
                Icon icon = IconReader.GetFolderIcon(IconReader.IconSize.Large, IconReader.FolderType.Closed);
                IconList.AddFileIcon(icon,"folderLarge");
                icon = IconReader.GetFolderIcon(IconReader.IconSize.Small, IconReader.FolderType.Closed);
                IconList.AddFileIcon(icon, "folderSmall");
                this.lblCurrentScannedFolder.Text = string.Format(SystemControl.Resources.strings.CurrentScannedPath, string.Empty);
                this.lblFoundedFileAndFolderCount.Text = string.Format(SystemControl.Resources.strings.FoundedFileAndFolderCount, 0);
                this.lblScannedFileCount.Text = string.Format(SystemControl.Resources.strings.ScannedFileCount, 0);
                this.lblScannedFolderCount.Text = string.Format(SystemControl.Resources.strings.ScannedFolderCount, 0);
                // The timer is started before the search, so the buffer is drained from the first
                // interval onward.
                this.FileFindTimer.Start();
                this.FindFiles();
            }
            else if (this._buttonType == ButtonType.Cancel) /// canceling the scan/ find the files
            {
                // Stopping is only a flag on the search, so hits that are already buffered stay,
                // and the timer stops without a final flush.
                this.FileSearch.IsSearchStopped = true;
                ScanButtonChanged(false);
                // Gives back the list view height taken at scan start and unlocks the options.
                StartScanning(false);
                FileFindTimer.Stop();
            }
            else /// clearing of the found files
            {
                // This branch sets the cursor on this control, unlike the temp clean-up, which
                // sets it on the frame's form.
                this.Cursor = Cursors.WaitCursor;
                // The search is flagged to stop before the list is changed, so no late hits are
                // added while the ticked items are being removed.
                this.FileSearch.IsSearchStopped = true;
                FilesListView.Sorting = SortOrder.None;

                this.FilesListView.BeginUpdate();
                List<string> files = new List<string>(); /// list of the chosen files
                // The loop header adds one to i and takes it away again, so i stays 0 and each
                // pass reads and removes the first checked item; the loop ends once the checked
                // items are used up. With 3 ticked rows it runs 3 times, each time at index 0.
                for (int i = 0; i < this.FilesListView.CheckedItems.Count; i++, i--)
                {
                    files.Add(FilesListView.CheckedItems[i].Text);
                    this.FilesListView.Items.Remove(FilesListView.CheckedItems[i]);
                }
                // Sorting is switched off during the removal and turned back on once the removal
                // loop has finished.
                FilesListView.Sorting = SortOrder.Ascending;
                this.FilesListView.EndUpdate();
                // The paths are taken from the item text, which AddToListView sets to FullName.
                Frame.FileFunction.Delete(files.ToArray(), true, Frame.Form);
                // Resets the button to Scanning and disables Discard, even when unticked items are
                // still listed.
                this.ScanButtonChanged(false);
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// At least one of the three search kinds must be ticked; the subfolder box alone does not
        /// enable scanning.
        /// </summary>
        private void ScanAndCleaningCheckboxes_CheckedChanged(object sender, EventArgs e)
        {
            this.StartHarddiskScanButton.Enabled = ckbFindEmptyFiles.Checked || ckbFindEmptyFolders.Checked ||
                                                   ckbOrphanedShortCuts.Checked;
        }

        /// <summary>
        /// "All drives" first, then the local drives of this computer, then the entry that lets
        /// the user browse for a folder.
        /// </summary>
        private List<NamedDrive> DriveList
        {
            get
            {
                if (_driveList == null)
                {
                    _driveList = new List<NamedDrive> { new NamedDrive(SystemControl.Resources.strings.AllDrives, null) };
                    // Computerinfo is disposed as soon as the drives have been read; only the
                    // LogicalDisk objects are kept.
                    using (var computerinfo = new Computerinfo())
                    {
                        // Drives of every type listed here can be picked one at a time, but "All
                        // drives" in FindFiles searches only those of type Local_Disk.
                        foreach (LogicalDisk disk in computerinfo.AvailableLocalDrives)
                        {
                            _driveList.Add(new NamedDrive(disk.Name, disk));
                        }
                    }
                    _driveList.Add(new NamedDrive(SystemControl.Resources.strings.Browse, null));
                }
                return _driveList;
            }
        }

        private void AvailableDrives_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With a DataSource and no ValueMember, SelectedValue is the bound NamedDrive itself,
            // so this cast yields the entry.
            NamedDrive drive = this.cboAvailableDrives.SelectedValue as NamedDrive;
            if (drive == null)
            {
                return;
            }
            if (drive.Name.Equals(SystemControl.Resources.strings.Browse)) /// solve the alternative drive
            {
                string folderName;
                // When the dialog is not confirmed, nothing changes and the Browse entry stays
                // selected.
                if (this.FolderBrowse(out folderName) == DialogResult.OK)
                {
                    // Uses the last path segment as the display name, so "C:\Data\Logs" shows as
                    // "Logs". A path that ends in '\' keeps its full text.
                    int lastIndex = folderName.LastIndexOf('\\');
                    string driveName = folderName;
                    // For "C:\" lastIndex is 2 and 3 < 3 is false, so the name stays "C:\"; for
                    // "C:\Data\Logs" lastIndex is 7 and the name becomes "Logs".
                    if (lastIndex + 1 < folderName.Length)
                    {
                        driveName = folderName.Remove(0, lastIndex + 1);
                    }
                    NamedDrive newDrive = new NamedDrive(driveName, null);
                    newDrive.AlternativeFolder = folderName;
                    if (_driveList != null)
                    {
                        _driveList.Clear();
                    }
                    // Rebuilding the list throws away any folder chosen earlier; only the newest
                    // chosen folder is kept, and it goes at the end of the list.
                    _driveList = null;
                    // The rebuilt list already ends with the Browse entry, so the new folder is
                    // placed after Browse.
                    DriveList.Add(newDrive);
                    this.cboAvailableDrives.DataSource = DriveList;
                    // Selecting the new entry fires this handler again, but its name is the folder
                    // name, not Browse, so it passes through without opening the dialog.
                    this.cboAvailableDrives.SelectedIndex = DriveList.Count - 1;
                }
            }
        }

        /// <summary>
        /// Sorted ascending by column 0, a click on column 0 turns the order to descending; a later
        /// click on column 2 sorts ascending by column 2.
        /// </summary>
        private void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (this.ListViewSorter.SortColumn == e.Column)
            {
                this.ListViewSorter.Order = ListViewSorter.Order == SortOrder.Ascending
                                                        ? SortOrder.Descending
                                                        : SortOrder.Ascending;
            }
            else
            {
                this.ListViewSorter.Order = SortOrder.Ascending;
            }
            this.ListViewSorter.SortColumn = e.Column;
            FilesListView.Sort();
        }

        /// <summary>
        /// BeginUpdate and EndUpdate hold back repaints until every item is ticked. Ctrl+A in the
        /// context menu runs this too.
        /// </summary>
        private void SelectAll_Click(object sender, EventArgs e)
        {
            this.FilesListView.BeginUpdate();
            foreach (ListViewItem item in FilesListView.Items)
            {
                item.Checked = true;
            }
            this.FilesListView.EndUpdate();
        }

        /// <summary>
        /// Same as SelectAll_Click but clears each tick; Ctrl+U in the context menu runs it.
        /// </summary>
        private void UnselectAll_Click(object sender, EventArgs e)
        {
            this.FilesListView.BeginUpdate();
            foreach (ListViewItem item in FilesListView.Items)
            {
                item.Checked = false;
            }
            this.FilesListView.EndUpdate();
        }

        /// <summary>
        /// Builds one SearchCriteria per root, all with the same option flags, and passes the whole
        /// list to a single Start call. With C: and D: as local disks and "All drives" chosen, the
        /// list holds two criteria.
        /// </summary>
        private void FindFiles()
        {
            List<SearchCriteria> list = new List<SearchCriteria>();
            SearchCriteria search;
            // Index 0 is handled as "all drives", and every entry with a hard-drive LogicalDisk is
            // searched.
            if (this.cboAvailableDrives.SelectedIndex == 0) // all drives
            {
                foreach (NamedDrive drive in DriveList)
                {
                    if (drive.LogicalDisk != null && drive.LogicalDisk.DriveType == DriveTypeValues.Local_Disk)
                    {
                        // The disk's Caption is used as the root path of the search.
                        search = new SearchCriteria(drive.LogicalDisk.Caption, this.ckbSearchInSubFolders.Checked);
                        search.EmptyFoldes = this.ckbFindEmptyFolders.Checked;
                        search.NullByteFiles = this.ckbFindEmptyFiles.Checked;
                        search.OrphanedShortCuts = this.ckbOrphanedShortCuts.Checked;
                        list.Add(search);
                    }
                }
            }
            else /// only one drive is chosen
            {
                NamedDrive drive = this.DriveList[this.cboAvailableDrives.SelectedIndex];
                // A folder the user browsed to has no LogicalDisk, so its AlternativeFolder is
                // searched.
                if (drive.LogicalDisk != null)
                {
                    search = new SearchCriteria(drive.LogicalDisk.Caption, this.ckbSearchInSubFolders.Checked);
                }
                else
                {
                    search = new SearchCriteria(drive.AlternativeFolder, this.ckbSearchInSubFolders.Checked);
                }
                search.EmptyFoldes = this.ckbFindEmptyFolders.Checked;
                search.NullByteFiles = this.ckbFindEmptyFiles.Checked;
                search.OrphanedShortCuts = this.ckbOrphanedShortCuts.Checked;
                list.Add(search);
            }

            this.FileSearch.Start(list);
        }

        /// <summary>
        /// Switches the scan button between Cancel (true) and Scanning (false). Discard is always
        /// disabled here, and only FileSearch_Finish turns it on again.
        /// </summary>
        private void ScanButtonChanged(bool enable)
        {
            this.DiscardResultButton.Enabled = false;
            if (enable)
            {
                this._buttonType = ButtonType.Cancel;
                this.StartHarddiskScanButton.Text = SystemControl.Resources.strings.btnStartHarddiskScanCancel;
                // This is the control's own cursor, which FileSearch_Finish also sets back to
                // Default.
                this.Cursor = Cursors.WaitCursor;
            }
            else
            {
                this._buttonType = ButtonType.Scanning;
                this.StartHarddiskScanButton.Text = SystemControl.Resources.strings.btnStartHarddiskScan;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Shrinks or grows the list view to make room for the progress bar, and locks the scan
        /// options while the scan runs. A call with true must be followed by a call with false, or
        /// the height drifts.
        /// </summary>
        private void StartScanning(bool enable)
        {
            if (enable)
            {
                // Takes away the height that the constructor added, so the list view does not
                // overlap the visible progress bar.
                this.FilesListView.Height -= this.ScanningProgress.Height;
            }
            else
            {
                this.FilesListView.Height += this.ScanningProgress.Height;
            }
            // The scan button itself stays enabled, since it serves as Cancel while the scan runs.
            this.ScanningProgress.Visible = enable;
            this.ckbFindEmptyFiles.Enabled = !enable;
            this.ckbFindEmptyFolders.Enabled = !enable;
            this.ckbOrphanedShortCuts.Enabled = !enable;
            this.cboAvailableDrives.Enabled = !enable;
            this.ckbSearchInSubFolders.Enabled = !enable;
        }

        /// <summary>
        /// Ends a scan: flushes the buffer, sets the button state from the hit count, unlocks the
        /// options and sorts the list.
        /// </summary>
        private void FileSearch_Finish(object sender, EventArgs e)
        {
            this.FileFindTimer.Stop();
            // The timer is stopped first so that no tick runs while this last flush is adding the
            // leftover hits. The flush comes before the count is read below.
            this.FileFindTimer_Tick(sender, e);
            // With nothing found the button goes back to Scanning, so the next click starts a new
            // scan and does not run the delete branch.
            if (_foundedFileAndFolderCount > 0)
            {
                this._buttonType = ButtonType.Clearing;
                this.StartHarddiskScanButton.Text = SystemControl.Resources.strings.btnStartHarddiskScanClear;
            }
            else
            {
                this._buttonType = ButtonType.Scanning;
                this.StartHarddiskScanButton.Text = SystemControl.Resources.strings.btnStartHarddiskScan;
            }
            this.Cursor = Cursors.Default;
            // This is the false call that pairs with StartScanning(true) from the scan click.
            this.StartScanning(false);
            this.DiscardResultButton.Enabled = this._foundedFileAndFolderCount > 0;
            // The list is sorted once, with the ListViewSorter set in the constructor, after every
            // hit is in place.
            FilesListView.Sorting = SortOrder.Ascending;
            FilesListView.Sort();
        }

        /// <summary>
        /// Files and folders go into one FileSystemInfo buffer; AddToListView later tells them
        /// apart by extension.
        /// </summary>
        private void FileSearch_FindFile(object sender, EventArgs<FileInfo> e)
        {
            // Files with the System attribute are never listed, so a System file cannot be ticked
            // for deletion.
            if (e == null || e.Value == null || (e.Value.Attributes & FileAttributes.System) == FileAttributes.System)
            {
                return;
            }
            // Hits are only buffered here; FileFindTimer_Tick moves them into the list view every
            // 3000 ms, and FileSearch_Finish flushes the rest.
            this._foundedFiles.Add(e.Value);
        }

        /// <summary>
        /// Unlike FileSearch_FindFile, this handler does not filter on the System attribute, so
        /// system folders are buffered as well.
        /// </summary>
        private void FileSearch_FindDirectory(object sender, EventArgs<DirectoryInfo> e)
        {
            if (e == null || e.Value == null)
            {
                return;
            }
            this._foundedFiles.Add(e.Value);
        }

        private void AddToListView(IList<FileSystemInfo> fileSystemInfoList)
        {
            if (fileSystemInfoList == null)
            {
                return;
            }
            // Same pattern as the delete loop: i stays 0, so item 0 is handled and then removed by
            // RemoveAt below. The list ends up empty, and the next timer tick only gets what the
            // search added since.
            for (int i = 0; i < fileSystemInfoList.Count; i++, i--)
            {
                FileSystemInfo val = fileSystemInfoList[i];
                ListViewGroup group; 
                string type;
                int index;
                // An entry with no extension counts as a folder here, so a file without an
                // extension also lands in the folders group and gets the folder icon.
                if (string.IsNullOrEmpty(val.Extension))
                {
                    group = FoldersGroup;
                    // Index 0 is the large folder icon that StartHarddiskScan_Click adds first,
                    // right after it clears the icon lists.
                    index = 0;
                    type = SystemControl.Resources.strings.Folder;
                }
                else
                {
                    group = FilesGroup;
                    // AddFileIcon returns the image index for this file's icon, which becomes the
                    // item's ImageIndex.
                    index = this.IconList.AddFileIcon(val.FullName);
                    type = SystemControl.Resources.strings.FileSimply;
                }
                // The item is built with FoldersGroup and then moved to the group picked above, so
                // the folders group is only a starting value.
                ListViewItem item = new ListViewItem(val.FullName, FoldersGroup);
                item.Checked = true;
                item.Group = group;
                item.ImageIndex = index;
                item.SubItems.Add(type);
                item.SubItems.Add(val.LastWriteTime.ToString(DateTimeFormatInfo.CurrentInfo));
                // Items go in at index 0, so a tick that adds A then B shows B above A. Sorting is
                // set to None before a scan, and the list is only sorted again in
                // FileSearch_Finish.
                FilesListView.Items.Insert(0, item);
                this._foundedFileAndFolderCount ++;
                // After the first hit the label shows "1"; at 1234 hits it shows "1,234" in an
                // en-US culture.
                this.lblFoundedFileAndFolderCount.Text = String.Format(SystemControl.Resources.strings.FoundedFileAndFolderCount,
                                                                       this._foundedFileAndFolderCount.ToString(
                                                                           "#,###"));
                fileSystemInfoList.RemoveAt(i);
            }
        }

        #region FileSearch methods
        /// <summary>
        /// Events with an empty or null path are ignored, so the label keeps the last path it
        /// showed.
        /// </summary>
        void FileSearch_CurrentScannedPath(object sender, StringReturnEventArgs e)
        {
            if (e == null || e.IsEmpty || e.IsNull)
            {
                return;
            }
            this.lblCurrentScannedFolder.Text = string.Format(SystemControl.Resources.strings.CurrentScannedPath, e.Text);
        }

        void FileSearch_ScannedFolderCount(object sender, EventArgs<int> e)
        {
            // With "#,###" a count of 0 shows as an empty string, so the label shows no number at
            // all, and 1234 shows as "1,234" in an en-US culture.
            this.lblScannedFolderCount.Text = string.Format(SystemControl.Resources.strings.ScannedFolderCount, e.Value.ToString("#,###"));
        }

        void FileSearch_ScannedFileCount(object sender, EventArgs<int> e)
        {
            // Uses the same "#,###" format as the folder count, so a count of 0 shows no number.
            this.lblScannedFileCount.Text = string.Format(SystemControl.Resources.strings.ScannedFileCount, e.Value.ToString("#,###"));
        }
        #endregion
        
        /// <summary>
        /// FileSearch_Finish also calls this directly for the last flush, passing its own sender
        /// and arguments.
        /// </summary>
        private void FileFindTimer_Tick(object sender, EventArgs e)
        {
            this.AddToListView(this._foundedFiles);
        }
        #endregion

        /// <summary>
        /// dispose the control
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components owns the timer, so disposing it also stops the timer from ticking.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three search boxes and the subfolder box start ticked and the clean-up boxes start
        /// unticked, matching the scan button starting enabled and the clean button disabled. Both
        /// progress bars start hidden.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlTempFolderAndRecycleBin = new Evrefen.Controls.BorderPanel();
            this.TempFileAndRecycleBinCleanButton = new Evrefen.Controls.GlassButtonDesc();
            this.FileCleanProgress = new System.Windows.Forms.ProgressBar();
            this.ckbTempFolderClearing = new System.Windows.Forms.CheckBox();
            this.ckbRecycleBinClearing = new System.Windows.Forms.CheckBox();
            this.cptTempFolderAndRecycleBin = new Evrefen.Controls.Caption();
            this.focusProvider1 = new Evrefen.Controls.Provider.FocusProvider(this.components);
            this.pnlCategories = new System.Windows.Forms.Panel();
            this.cptHarddiskAnalysingAndCleaning = new Evrefen.Controls.Caption();
            this.pnlAnalyseInformations = new Evrefen.Controls.BorderPanel();
            this.divider1 = new Evrefen.Controls.Divider();
            this.DiscardResultButton = new Evrefen.Controls.GlassButton();
            this.StartHarddiskScanButton = new Evrefen.Controls.GlassButton();
            this.ckbFindEmptyFiles = new System.Windows.Forms.CheckBox();
            this.FilesListView = new Evrefen.Controls.ListViewWithEmbeddedControls();
            this.NameColumn = new System.Windows.Forms.ColumnHeader();
            this.TypeColumn = new System.Windows.Forms.ColumnHeader();
            this.ChangeDateColumn = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmnuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.imlLargeImages = new System.Windows.Forms.ImageList(this.components);
            this.imlSmallImages = new System.Windows.Forms.ImageList(this.components);
            this.lblCurrentScannedFolder = new System.Windows.Forms.Label();
            this.ScanningProgress = new System.Windows.Forms.ProgressBar();
            this.ckbSearchInSubFolders = new System.Windows.Forms.CheckBox();
            this.ckbOrphanedShortCuts = new System.Windows.Forms.CheckBox();
            this.lblFoundedFileAndFolderCount = new System.Windows.Forms.Label();
            this.ckbFindEmptyFolders = new System.Windows.Forms.CheckBox();
            this.cboAvailableDrives = new System.Windows.Forms.ComboBox();
            this.lblScannedFolderCount = new System.Windows.Forms.Label();
            this.lblScannedFileCount = new System.Windows.Forms.Label();
            this.FileFindTimer = new System.Windows.Forms.Timer(this.components);
            this.pnlTempFolderAndRecycleBin.SuspendLayout();
            this.pnlCategories.SuspendLayout();
            this.pnlAnalyseInformations.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTempFolderAndRecycleBin
            // 
            this.pnlTempFolderAndRecycleBin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)); 
            this.pnlTempFolderAndRecycleBin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlTempFolderAndRecycleBin.BottomBorderSize = 1;
            this.pnlTempFolderAndRecycleBin.Controls.Add(this.TempFileAndRecycleBinCleanButton);
            this.pnlTempFolderAndRecycleBin.Controls.Add(this.FileCleanProgress);
            this.pnlTempFolderAndRecycleBin.Controls.Add(this.ckbTempFolderClearing);
            this.pnlTempFolderAndRecycleBin.Controls.Add(this.ckbRecycleBinClearing);
            this.pnlTempFolderAndRecycleBin.LeftBorderSize = 1;
            this.pnlTempFolderAndRecycleBin.Location = new System.Drawing.Point(4, 398);
            this.pnlTempFolderAndRecycleBin.Name = "pnlTempFolderAndRecycleBin";
            this.pnlTempFolderAndRecycleBin.RightBorderSize = 1;
            this.pnlTempFolderAndRecycleBin.Size = new System.Drawing.Size(772, 88);
            this.pnlTempFolderAndRecycleBin.TabIndex = 56;
            this.pnlTempFolderAndRecycleBin.TopBorderSize = 1;
            // 
            // TempFileAndRecycleBinCleanButton
            // 
            this.TempFileAndRecycleBinCleanButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right))); 
            this.TempFileAndRecycleBinCleanButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TempFileAndRecycleBinCleanButton.DescriptionForeColor = System.Drawing.Color.White;
            this.TempFileAndRecycleBinCleanButton.DescriptionText = "This function deletes the temporary files and cleaned the Recycle bin from harddisks";
            this.TempFileAndRecycleBinCleanButton.Enabled = false;
            this.TempFileAndRecycleBinCleanButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TempFileAndRecycleBinCleanButton.Image = global::Evrefen.SystemControl.Properties.Resources.drive_clean_48;
            this.TempFileAndRecycleBinCleanButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TempFileAndRecycleBinCleanButton.Location = new System.Drawing.Point(205, 15);
            this.TempFileAndRecycleBinCleanButton.Name = "TempFileAndRecycleBinCleanButton";
            this.TempFileAndRecycleBinCleanButton.Size = new System.Drawing.Size(554, 60);
            this.TempFileAndRecycleBinCleanButton.TabIndex = 87;
            this.TempFileAndRecycleBinCleanButton.Text = "Temporary files and Recycle bin cleaning";
            this.TempFileAndRecycleBinCleanButton.TextTopDistance = 4F;
            this.TempFileAndRecycleBinCleanButton.Click += new System.EventHandler(this.TempFileAndRecycleBinClean_Click);
            // 
            // FileCleanProgress
            // 
            this.FileCleanProgress.Location = new System.Drawing.Point(12, 52);
            this.FileCleanProgress.MarqueeAnimationSpeed = 10;
            this.FileCleanProgress.Name = "FileCleanProgress";
            this.FileCleanProgress.Size = new System.Drawing.Size(187, 23);
            this.FileCleanProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.FileCleanProgress.TabIndex = 88;
            this.FileCleanProgress.Visible = false;
            // 
            // ckbTempFolderClearing
            // 
            this.ckbTempFolderClearing.AutoSize = true;
            this.ckbTempFolderClearing.Location = new System.Drawing.Point(12, 34);
            this.ckbTempFolderClearing.Name = "ckbTempFolderClearing";
            this.ckbTempFolderClearing.Size = new System.Drawing.Size(110, 17);
            this.ckbTempFolderClearing.TabIndex = 86;
            this.ckbTempFolderClearing.Text = "Temporary folders";
            this.ckbTempFolderClearing.UseVisualStyleBackColor = true;
            this.ckbTempFolderClearing.CheckedChanged += new System.EventHandler(this.TempFilesRecycleBin_CheckedChanged);
            // 
            // ckbRecycleBinClearing
            // 
            this.ckbRecycleBinClearing.AutoSize = true;
            this.ckbRecycleBinClearing.Location = new System.Drawing.Point(12, 15);
            this.ckbRecycleBinClearing.Name = "ckbRecycleBinClearing";
            this.ckbRecycleBinClearing.Size = new System.Drawing.Size(125, 17);
            this.ckbRecycleBinClearing.TabIndex = 85;
            this.ckbRecycleBinClearing.Text = "Recycle bin cleaning";
            this.ckbRecycleBinClearing.UseVisualStyleBackColor = true;
            this.ckbRecycleBinClearing.CheckedChanged += new System.EventHandler(this.TempFilesRecycleBin_CheckedChanged);
            // 
            // cptTempFolderAndRecycleBin
            // 
            this.cptTempFolderAndRecycleBin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right))); 
            this.cptTempFolderAndRecycleBin.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cptTempFolderAndRecycleBin.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Standard;
            this.cptTempFolderAndRecycleBin.Location = new System.Drawing.Point(4, 375);
            this.cptTempFolderAndRecycleBin.Name = "cptTempFolderAndRecycleBin";
            this.cptTempFolderAndRecycleBin.Size = new System.Drawing.Size(772, 22);
            this.cptTempFolderAndRecycleBin.TabIndex = 55;
            this.cptTempFolderAndRecycleBin.Text = "Tempfolder and Recycle bin cleaning";
            // 
            // pnlCategories
            // 
            this.pnlCategories.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right))); 
            this.pnlCategories.Controls.Add(this.cptHarddiskAnalysingAndCleaning);
            this.pnlCategories.Controls.Add(this.pnlAnalyseInformations);
            this.pnlCategories.Location = new System.Drawing.Point(4, 3);
            this.pnlCategories.Name = "pnlCategories";
            this.pnlCategories.Size = new System.Drawing.Size(773, 369);
            this.pnlCategories.TabIndex = 64;
            // 
            // cptHarddiskAnalysingAndCleaning
            // 
            this.cptHarddiskAnalysingAndCleaning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right))); 
            this.cptHarddiskAnalysingAndCleaning.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cptHarddiskAnalysingAndCleaning.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Standard;
            this.cptHarddiskAnalysingAndCleaning.Location = new System.Drawing.Point(0, 2);
            this.cptHarddiskAnalysingAndCleaning.Name = "cptHarddiskAnalysingAndCleaning";
            this.cptHarddiskAnalysingAndCleaning.Size = new System.Drawing.Size(772, 22);
            this.cptHarddiskAnalysingAndCleaning.TabIndex = 5;
            this.cptHarddiskAnalysingAndCleaning.Text = "Harddisk scan and cleaning";
            // 
            // pnlAnalyseInformations
            // 
            this.pnlAnalyseInformations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right))); 
            this.pnlAnalyseInformations.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlAnalyseInformations.BottomBorderSize = 1;
            this.pnlAnalyseInformations.Controls.Add(this.divider1);
            this.pnlAnalyseInformations.Controls.Add(this.DiscardResultButton);
            this.pnlAnalyseInformations.Controls.Add(this.StartHarddiskScanButton);
            this.pnlAnalyseInformations.Controls.Add(this.ckbFindEmptyFiles);
            this.pnlAnalyseInformations.Controls.Add(this.FilesListView);
            this.pnlAnalyseInformations.Controls.Add(this.lblCurrentScannedFolder);
            this.pnlAnalyseInformations.Controls.Add(this.ScanningProgress);
            this.pnlAnalyseInformations.Controls.Add(this.ckbSearchInSubFolders);
            this.pnlAnalyseInformations.Controls.Add(this.ckbOrphanedShortCuts);
            this.pnlAnalyseInformations.Controls.Add(this.lblFoundedFileAndFolderCount);
            this.pnlAnalyseInformations.Controls.Add(this.ckbFindEmptyFolders);
            this.pnlAnalyseInformations.Controls.Add(this.cboAvailableDrives);
            this.pnlAnalyseInformations.Controls.Add(this.lblScannedFolderCount);
            this.pnlAnalyseInformations.Controls.Add(this.lblScannedFileCount);
            this.pnlAnalyseInformations.LeftBorderSize = 1;
            this.pnlAnalyseInformations.Location = new System.Drawing.Point(0, 25);
            this.pnlAnalyseInformations.Name = "pnlAnalyseInformations";
            this.pnlAnalyseInformations.RightBorderSize = 1;
            this.pnlAnalyseInformations.Size = new System.Drawing.Size(772, 341);
            this.pnlAnalyseInformations.TabIndex = 6;
            this.pnlAnalyseInformations.TopBorderSize = 1;
            // 
            // divider1
            // 
            this.divider1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
            this.divider1.Location = new System.Drawing.Point(567, 9);
            this.divider1.Name = "divider1";
            this.divider1.PointColor = System.Drawing.Color.DarkGray;
            this.divider1.PointSize = new System.Drawing.Size(3, 3);
            this.divider1.ShadowColor = System.Drawing.Color.WhiteSmoke;
            this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider1.Size = new System.Drawing.Size(9, 49);
            this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider1.TabIndex = 67;
            // 
            // DiscardResultButton
            // 
            this.DiscardResultButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.DiscardResultButton.BackColor = System.Drawing.Color.Red;
            this.DiscardResultButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DiscardResultButton.Enabled = false;
            this.DiscardResultButton.GlowColor = System.Drawing.Color.Gray;
            this.DiscardResultButton.Location = new System.Drawing.Point(674, 280);
            this.DiscardResultButton.Name = "DiscardResultButton";
            this.DiscardResultButton.Size = new System.Drawing.Size(86, 55);
            this.DiscardResultButton.TabIndex = 8;
            this.DiscardResultButton.Text = "Discard";
            this.DiscardResultButton.Click += new System.EventHandler(this.DiscardResult_Click);
            // 
            // StartHarddiskScanButton
            // 
            this.StartHarddiskScanButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right))); 
            this.StartHarddiskScanButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.StartHarddiskScanButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StartHarddiskScanButton.Location = new System.Drawing.Point(12, 280);
            this.StartHarddiskScanButton.Name = "StartHarddiskScanButton";
            this.StartHarddiskScanButton.Size = new System.Drawing.Size(656, 55);
            this.StartHarddiskScanButton.TabIndex = 6;
            this.StartHarddiskScanButton.Text = "» Start Harddisk scanning »";
            this.StartHarddiskScanButton.Click += new System.EventHandler(this.StartHarddiskScan_Click);
            // 
            // ckbFindEmptyFiles
            // 
            this.ckbFindEmptyFiles.AutoSize = true;
            this.ckbFindEmptyFiles.Checked = true;
            this.ckbFindEmptyFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbFindEmptyFiles.Location = new System.Drawing.Point(12, 6);
            this.ckbFindEmptyFiles.Name = "ckbFindEmptyFiles";
            this.ckbFindEmptyFiles.Size = new System.Drawing.Size(122, 17);
            this.ckbFindEmptyFiles.TabIndex = 1;
            this.ckbFindEmptyFiles.Text = "Find empty 0 kb files";
            this.ckbFindEmptyFiles.UseVisualStyleBackColor = true;
            this.ckbFindEmptyFiles.CheckedChanged += new System.EventHandler(this.ScanAndCleaningCheckboxes_CheckedChanged);
            // 
            // FilesListView
            // 
            this.FilesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right))); 
            this.FilesListView.CheckBoxes = true;
            this.FilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameColumn,
            this.TypeColumn,
            this.ChangeDateColumn});
            this.FilesListView.ContextMenuStrip = this.contextMenuStrip1;
            this.FilesListView.LargeImageList = this.imlLargeImages;
            this.FilesListView.Location = new System.Drawing.Point(12, 58);
            this.FilesListView.Name = "FilesListView";
            this.FilesListView.Size = new System.Drawing.Size(748, 198);
            this.FilesListView.SmallImageList = this.imlSmallImages;
            this.FilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.FilesListView.TabIndex = 61;
            this.FilesListView.UseCompatibleStateImageBehavior = false;
            this.FilesListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.FilesListView_ColumnClick);
            // 
            // NameColumn
            // 
            this.NameColumn.Text = "Name";
            this.NameColumn.Width = 550;
            // 
            // TypeColumn
            // 
            this.TypeColumn.Text = "Type";
            this.TypeColumn.Width = 50;
            // 
            // ChangeDateColumn
            // 
            this.ChangeDateColumn.Text = "ChangeDate";
            this.ChangeDateColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ChangeDateColumn.Width = 120;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmnuSelectAll,
            this.cmnuUnselectAll});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(177, 48);
            // 
            // cmnuSelectAll
            // 
            this.cmnuSelectAll.Name = "cmnuSelectAll";
            this.cmnuSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.cmnuSelectAll.Size = new System.Drawing.Size(176, 22);
            this.cmnuSelectAll.Text = "Select all";
            this.cmnuSelectAll.Click += new System.EventHandler(this.SelectAll_Click);
            // 
            // cmnuUnselectAll
            // 
            this.cmnuUnselectAll.Name = "cmnuUnselectAll";
            this.cmnuUnselectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.cmnuUnselectAll.Size = new System.Drawing.Size(176, 22);
            this.cmnuUnselectAll.Text = "Unselect all";
            this.cmnuUnselectAll.Click += new System.EventHandler(this.UnselectAll_Click);
            // 
            // imlLargeImages
            // 
            this.imlLargeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imlLargeImages.ImageSize = new System.Drawing.Size(16, 16);
            this.imlLargeImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imlSmallImages
            // 
            this.imlSmallImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imlSmallImages.ImageSize = new System.Drawing.Size(16, 16);
            this.imlSmallImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lblCurrentScannedFolder
            // 
            this.lblCurrentScannedFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right))); 
            this.lblCurrentScannedFolder.AutoEllipsis = true;
            this.lblCurrentScannedFolder.Location = new System.Drawing.Point(9, 259);
            this.lblCurrentScannedFolder.Name = "lblCurrentScannedFolder";
            this.lblCurrentScannedFolder.Size = new System.Drawing.Size(514, 13);
            this.lblCurrentScannedFolder.TabIndex = 63;
            this.lblCurrentScannedFolder.Text = "Scanned folder:";
            // 
            // ScanningProgress
            // 
            this.ScanningProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.ScanningProgress.Location = new System.Drawing.Point(529, 259);
            this.ScanningProgress.MarqueeAnimationSpeed = 20;
            this.ScanningProgress.Name = "ScanningProgress";
            this.ScanningProgress.Size = new System.Drawing.Size(231, 17);
            this.ScanningProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.ScanningProgress.TabIndex = 62;
            this.ScanningProgress.Visible = false;
            // 
            // ckbSearchInSubFolders
            // 
            this.ckbSearchInSubFolders.AutoSize = true;
            this.ckbSearchInSubFolders.Checked = true;
            this.ckbSearchInSubFolders.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbSearchInSubFolders.Location = new System.Drawing.Point(244, 30);
            this.ckbSearchInSubFolders.Name = "ckbSearchInSubFolders";
            this.ckbSearchInSubFolders.Size = new System.Drawing.Size(125, 17);
            this.ckbSearchInSubFolders.TabIndex = 5;
            this.ckbSearchInSubFolders.Text = "Sub folders scanning";
            this.ckbSearchInSubFolders.UseVisualStyleBackColor = true;
            // 
            // ckbOrphanedShortCuts
            // 
            this.ckbOrphanedShortCuts.AutoSize = true;
            this.ckbOrphanedShortCuts.Checked = true;
            this.ckbOrphanedShortCuts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbOrphanedShortCuts.Location = new System.Drawing.Point(12, 39);
            this.ckbOrphanedShortCuts.Name = "ckbOrphanedShortCuts";
            this.ckbOrphanedShortCuts.Size = new System.Drawing.Size(140, 17);
            this.ckbOrphanedShortCuts.TabIndex = 3;
            this.ckbOrphanedShortCuts.Text = "Find orphaned shortcuts";
            this.ckbOrphanedShortCuts.UseVisualStyleBackColor = true;
            this.ckbOrphanedShortCuts.CheckedChanged += new System.EventHandler(this.ScanAndCleaningCheckboxes_CheckedChanged);
            // 
            // lblFoundedFileAndFolderCount
            // 
            this.lblFoundedFileAndFolderCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
            this.lblFoundedFileAndFolderCount.Location = new System.Drawing.Point(577, 42);
            this.lblFoundedFileAndFolderCount.Name = "lblFoundedFileAndFolderCount";
            this.lblFoundedFileAndFolderCount.Size = new System.Drawing.Size(183, 13);
            this.lblFoundedFileAndFolderCount.TabIndex = 66;
            this.lblFoundedFileAndFolderCount.Text = "Founded Files && Folders:";
            this.lblFoundedFileAndFolderCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ckbFindEmptyFolders
            // 
            this.ckbFindEmptyFolders.AutoSize = true;
            this.ckbFindEmptyFolders.Checked = true;
            this.ckbFindEmptyFolders.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbFindEmptyFolders.Location = new System.Drawing.Point(12, 22);
            this.ckbFindEmptyFolders.Name = "ckbFindEmptyFolders";
            this.ckbFindEmptyFolders.Size = new System.Drawing.Size(111, 17);
            this.ckbFindEmptyFolders.TabIndex = 2;
            this.ckbFindEmptyFolders.Text = "Find empty folders";
            this.ckbFindEmptyFolders.UseVisualStyleBackColor = true;
            this.ckbFindEmptyFolders.CheckedChanged += new System.EventHandler(this.ScanAndCleaningCheckboxes_CheckedChanged);
            // 
            // cboAvailableDrives
            // 
            this.cboAvailableDrives.FormattingEnabled = true;
            this.cboAvailableDrives.Location = new System.Drawing.Point(244, 6);
            this.cboAvailableDrives.Name = "cboAvailableDrives";
            this.cboAvailableDrives.Size = new System.Drawing.Size(194, 21);
            this.cboAvailableDrives.TabIndex = 4;
            this.cboAvailableDrives.SelectedIndexChanged += new System.EventHandler(this.AvailableDrives_SelectedIndexChanged);
            // 
            // lblScannedFolderCount
            // 
            this.lblScannedFolderCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
            this.lblScannedFolderCount.Location = new System.Drawing.Point(577, 28);
            this.lblScannedFolderCount.Name = "lblScannedFolderCount";
            this.lblScannedFolderCount.Size = new System.Drawing.Size(183, 13);
            this.lblScannedFolderCount.TabIndex = 65;
            this.lblScannedFolderCount.Text = "Scanned Folders:";
            this.lblScannedFolderCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblScannedFileCount
            // 
            this.lblScannedFileCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
            this.lblScannedFileCount.Location = new System.Drawing.Point(577, 14);
            this.lblScannedFileCount.Name = "lblScannedFileCount";
            this.lblScannedFileCount.Size = new System.Drawing.Size(183, 14);
            this.lblScannedFileCount.TabIndex = 64;
            this.lblScannedFileCount.Text = "Scanned Files:";
            this.lblScannedFileCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FileFindTimer
            // 
            this.FileFindTimer.Interval = 3000;
            this.FileFindTimer.Tick += new System.EventHandler(this.FileFindTimer_Tick);
            // 
            // HDDAnalysisControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlCategories);
            this.Controls.Add(this.pnlTempFolderAndRecycleBin);
            this.Controls.Add(this.cptTempFolderAndRecycleBin);
            this.Name = "HDDAnalysisControl";
            this.Size = new System.Drawing.Size(781, 491);
            this.pnlTempFolderAndRecycleBin.ResumeLayout(false);
            this.pnlTempFolderAndRecycleBin.PerformLayout();
            this.pnlCategories.ResumeLayout(false);
            this.pnlAnalyseInformations.ResumeLayout(false);
            this.pnlAnalyseInformations.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
