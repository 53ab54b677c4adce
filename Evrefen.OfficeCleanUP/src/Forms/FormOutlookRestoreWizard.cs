/*
 * Restores Outlook data from backups in a WinForms wizard. It lists the .ocb2 archives in a chosen
 * folder, imports the accounts from the selected archive with EMail.Import, then imports every
 * .pst and .ost file found in that same folder with PSTFile.Import. Callers open it through
 * ShowDialog(owner, frame), which stores the frame before Load reads its user settings.
 * CheckForRaiseEvent keeps Finish enabled only while a path is typed, its drive root exists and a
 * backup is selected. Closing runs the frame's slide-out animation, and the form closes when that
 * animation ends.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Office;
using Evrefen.Office.Data;
using Evrefen.OfficeCleanUP.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.OfficeCleanUP.Forms
{
    internal class FormOutlookRestoreWizard : FormOutlookWizard
    {
        private System.ComponentModel.IContainer components;
        private GlassButton btnFinish;
        private GlassButton btnClose;
        private ListView lvwAvailableBackupFiles;
        private ColumnHeader colBackupDate;
        private Label lblBackup;
        private Label lblWizardOLKBackupDescription;
        private GlassButton btnSourcePath;
        private FolderBrowserDialog folderBrowserDialog1;
        private ComboBox cboSourcePathList;
        private ToolTip toolTip1;


        /// <summary>
        /// InitializeComponent runs first, so the theme's header color replaces the designer's
        /// white on the form and both labels; the shared ColumnSorter is attached so column clicks
        /// can re-sort the list.
        /// </summary>
        internal FormOutlookRestoreWizard()
        {
            InitializeComponent();
            ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            lblBackup.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            lblWizardOLKBackupDescription.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            lvwAvailableBackupFiles.ListViewItemSorter = ColumnSorter;
        }

        /// <summary>
        /// Load calls this once, and ShowDialog subscribes it to the frame's CultureChanged event,
        /// so the localized texts replace the designer's English defaults whenever the culture
        /// changes.
        /// </summary>
        private void SetCultureTexts(object sender, EventArgs e)
        {
            Text = strings.WizardOLKRestoreHeader;
            lblWizardOLKBackupDescription.Text = strings.WizardOLKRestoreDescription;
            lblBackup.Text = strings.WizardOLKAvailableBackupFiles;
            btnSourcePath.ToolTipText = strings.SelectFolderSource;
            toolTip1.SetToolTip(cboSourcePathList, strings.SelectFolderSourceCombo);
            colBackupDate.Text = strings.CreateDate;
            btnClose.Text = strings.Cancel;
            btnFinish.Text = strings.Finish;
        }

        /// <summary>
        /// With no saved backup folders, the combo text is set to the user's Documents folder.
        /// Setting the text raises TextChanged, which already reloads the list; the explicit
        /// LoadBackupFiles call then loads it once more.
        /// </summary>
        private void FormOutlookBackupWizard_Load(object sender, EventArgs e)
        {
            cboSourcePathList.Items.Clear();
            if (_frame.UserSettings.OutlookBackupFolders.Count == 0)
            {
                cboSourcePathList.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            else
            {
                foreach (var folder in _frame.UserSettings.OutlookBackupFolders)
                {
                    cboSourcePathList.Items.Add(folder.DestinationPath);
                }
                // The combo is Sorted, so index 0 is the alphabetically first saved folder, not
                // necessarily the first one in the settings; selecting it also raises
                // SelectedIndexChanged and reloads the list.
                cboSourcePathList.SelectedIndex = 0;
            }
            SetCultureTexts(sender, e);
            LoadBackupFiles();
            WindowsAPI.ReduceAppMemory();
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            // The restore is refused while Outlook is running; the message names the installed
            // Outlook version's full application name.
            if (OutlookComponent.IsRunning)
            {
                MessageBox.Show(this, string.Format(strings.ExportImportCanntBeStarting, string.Format("{0} {1}", OutlookComponent.VersionReader.FullAppName, strings.AppIsStarted)), strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                Cursor = Cursors.WaitCursor;
                // Finish is enabled only with a selection, so SelectedItems[0] exists here; its
                // Tag is the FileInfo stored by LoadBackupFiles.
                var bkpZipFile = lvwAvailableBackupFiles.SelectedItems[0].Tag as FileInfo;
                if (!bkpZipFile.Exists)
                {
                    // Thrown to the outer catch, which shows the message and keeps the wizard
                    // open.
                    throw new FileNotFoundException(string.Format(Resources.strings.SelectedFileNotFound, bkpZipFile.FullName));
                }
                var success = true;
                try
                {
                    // An exception from the account import is logged and sets success to false,
                    // which stops the restore just like an explicit false result.
                    success = EMail.Import(bkpZipFile, default(BackupTypes));
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                    success = false;
                }
                if (!success)
                {
                    throw new Exception(strings.ErrorAtAccountImport);
                }
                // PST files are read from the same folder that lists the backups; if that folder
                // does not exist, the PST step is skipped and the restore still counts as
                // successful.
                var pstSourceFolder = new DirectoryInfo(cboSourcePathList.Text);
                if (pstSourceFolder.Exists)
                {
                    StringBuilder failedFiles = null;
                    // Only IOException is caught per file, so one failed copy does not stop the
                    // remaining files; any other exception leaves the loop and reaches the outer
                    // catch.
                    foreach (var pstFile in pstSourceFolder.GetFiles("*.pst"))
                    {
                        try
                        {
                            string destinationPath;
                            PSTFile.Import(OutlookComponent, pstFile.FullName, out destinationPath, this);
                        }
                        catch (IOException ex)
                        {
                            if (failedFiles == null)
                            {
                                failedFiles = new StringBuilder();
                            }
                            failedFiles.AppendLine(pstFile.Name);
                            Trace.WriteLine(null, TraceLevel.Error, ex);
                        }
                    }
                    // .ost files go through the same import, and their failures are collected in
                    // the same builder as the .pst failures.
                    foreach (var pstFile in pstSourceFolder.GetFiles("*.ost"))
                    {
                        try
                        {
                            string destinationPath;
                            PSTFile.Import(OutlookComponent, pstFile.FullName, out destinationPath, this);
                        }
                        catch (IOException ex)
                        {
                            if (failedFiles == null)
                            {
                                failedFiles = new StringBuilder();
                            }
                            failedFiles.AppendLine(pstFile.Name);
                            Trace.WriteLine(null, TraceLevel.Error, ex);
                        }
                    }
                    // This runs only after every file has been attempted; the collected names are
                    // not put into the thrown message, which stays generic.
                    if (failedFiles != null)
                    {
                        throw new IOException(strings.ErrorAtCopingPSTFiles);
                    }
                }
                if (success)
                {
                    if (_frame.UserSettings.ShowImportSuccess)
                    {
                        // The success dialog's result is stored as the new setting, so it decides
                        // whether the dialog appears on later restores; FormSuccess is cleared
                        // after use.
                        _frame.UserSettings.ShowImportSuccess = FormSuccess.ShowDialog(this, _frame, strings.OutlookImportSuccess);
                        FormSuccess = null;
                    }
                    // Reuses the Close button's path so the form leaves through the slide-out
                    // animation.
                    btnClose_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                // All failures end here and are reported; the wizard stays open so the user can
                // retry.
                Trace.WriteLine(this, TraceLevel.Error, ex);
                MessageBox.Show(this, ex.Message, strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The handler is added once and removes itself; the form only closes once the slide-out
            // animation ends.
            _frame.FormSlider.SliderEnd -= FormSlider_SliderEnd;
            _frame.FormSlider.SliderEnd += FormSlider_SliderEnd;
            _frame.FormSlider.StartFormSlider(this, false);
        }

        private void lvwEMails_MouseHover(object sender, EventArgs e)
        {
            lvwAvailableBackupFiles.Focus();
        }

        /// <summary>
        /// Only the path's root is checked, not the folder itself: "D:\Backups\Old" enables Finish
        /// whenever drive D:\ exists and a list item is selected. The handler runs when the list
        /// selection or the combo changes.
        /// </summary>
        private void CheckForRaiseEvent(object sender, EventArgs e)
        {
            btnFinish.Enabled = !string.IsNullOrEmpty(cboSourcePathList.Text) && Directory.Exists(Path.GetPathRoot(cboSourcePathList.Text)) && lvwAvailableBackupFiles.SelectedItems.Count > 0;
        }

        private void btnDestinationPath_Click(object sender, EventArgs e)
        {
            // The chosen folder is written to Text, and the resulting TextChanged reloads the
            // backup list.
            cboSourcePathList.Text = SelectFolderPath(cboSourcePathList.Text, strings.SelectFolderSource);
        }

        /// <summary>
        /// Wired to both SelectedIndexChanged and TextChanged, so typing a path reloads the list on
        /// every keystroke.
        /// </summary>
        private void cboSourcePathList_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckForRaiseEvent(sender, e);
            LoadBackupFiles();
        }

        private void lvwAvailableBackupFiles_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The order flips on every click, whatever column is clicked: after an ascending sort,
            // a click on any column sorts it descending.
            if (ColumnSorter.Order == SortOrder.Ascending)
            {
                ColumnSorter.Order = SortOrder.Descending;
            }
            else
            {
                ColumnSorter.Order = SortOrder.Ascending;
            }
            ColumnSorter.SortColumn = e.Column;
            lvwAvailableBackupFiles.Sort();
        }

        private void lvwAvailableBackupFiles_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            if (e == null || e.Item == null)
            {
                return;
            }
            // Items without a FileInfo tag get no tooltip.
            var file = e.Item.Tag as FileInfo;
            if (file == null)
            {
                return;
            }
            var text = new StringBuilder();
            text.AppendFormat("{0}:\t{1}\n", strings.Name, file.Name);
            text.AppendFormat("{0}:\t{1}", strings.Size, _frame.GetFormatedFileSize(file));
            toolTip1.ToolTipTitle = e.Item.Text;
            // The balloon appears at the last point recorded by MouseMove, in list coordinates;
            // its title is the item's date text.
            toolTip1.Show(text.ToString(), lvwAvailableBackupFiles, _mousePosition);
        }

        private void lvwAvailableBackupFiles_MouseMove(object sender, MouseEventArgs e)
        {
            _mousePosition = e.Location;
        }

        private void FormSlider_SliderEnd(object sender, EventArgs e)
        {
            // The handler removes itself before closing, so later slides on the shared FormSlider
            // do not close this form again.
            _frame.FormSlider.SliderEnd -= FormSlider_SliderEnd;
            Close();
        }

        /// <summary>
        /// Setting the frame before the slider starts and ShowDialog(owner) runs is required,
        /// because Load and the button handlers read _frame. Opacity starts at 0 for the slide-in,
        /// and the call blocks until the form closes.
        /// </summary>
        internal void ShowDialog(IWin32Window owner, IFrame frame)
        {
            _frame = frame;
            _frame.CultureChanged += SetCultureTexts;
            Opacity = 0.0;
            _frame.FormSlider.StartFormSlider(this, true);
            ShowDialog(owner);
        }

        private void LoadBackupFiles()
        {
            // When Outlook is not installed or its major version is 8 or lower, the source
            // controls are disabled and a not-supported message replaces the description; the list
            // is left as it is.
            if (OutlookComponent is ComponentNotInstalled || OutlookComponent.Version.Major <= 8)
            {
                btnSourcePath.Enabled = false;
                cboSourcePathList.Enabled = false;
                lvwAvailableBackupFiles.Enabled = false;
                lblWizardOLKBackupDescription.Text = strings.OutlookExportWasNotSupported;
                return;
            }
            if (OutlookComponent == null)
            {
                return;
            }
            // The list is cleared before the path checks, so an empty or missing folder leaves an
            // empty list.
            lvwAvailableBackupFiles.Items.Clear();
            if (string.IsNullOrEmpty(cboSourcePathList.Text))
            {
                return;
            }
            var backupPathInfo = new DirectoryInfo(cboSourcePathList.Text);
            if (!backupPathInfo.Exists)
            {
                return;
            }
            // The pattern expands to "*.ocb2". Each match becomes one row showing its creation
            // date and time in long format, with the FileInfo kept in Tag for the import and the
            // tooltip.
            foreach (var bkpZipFile in backupPathInfo.GetFiles(string.Format("*{0}", ".ocb2")))
            {
                if (bkpZipFile != null)
                {
                    var item = new ListViewItem();
                    item.Text = string.Format("{0} {1}", bkpZipFile.CreationTime.ToLongDateString(), bkpZipFile.CreationTime.ToLongTimeString());
                    item.Tag = bkpZipFile;
                    lvwAvailableBackupFiles.Items.Add(item);
                }
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The event wiring here matters: list selection changes go to CheckForRaiseEvent, and both
        /// combo events go to the reload handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnFinish = new Evrefen.Controls.GlassButton();
            this.btnClose = new Evrefen.Controls.GlassButton();
            this.lvwAvailableBackupFiles = new System.Windows.Forms.ListView();
            this.colBackupDate = new System.Windows.Forms.ColumnHeader();
            this.lblBackup = new System.Windows.Forms.Label();
            this.lblWizardOLKBackupDescription = new System.Windows.Forms.Label();
            this.btnSourcePath = new Evrefen.Controls.GlassButton();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.cboSourcePathList = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnFinish
            // 
            this.btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFinish.AnimateGlow = true;
            this.btnFinish.Location = new System.Drawing.Point(365, 270);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(108, 23);
            this.btnFinish.TabIndex = 0;
            this.btnFinish.Text = "Finish";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.AnimateGlow = true;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(17, 270);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(108, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lvwAvailableBackupFiles
            // 
            this.lvwAvailableBackupFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwAvailableBackupFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colBackupDate});
            this.lvwAvailableBackupFiles.FullRowSelect = true;
            this.lvwAvailableBackupFiles.Location = new System.Drawing.Point(32, 134);
            this.lvwAvailableBackupFiles.Name = "lvwAvailableBackupFiles";
            this.lvwAvailableBackupFiles.Size = new System.Drawing.Size(427, 117);
            this.lvwAvailableBackupFiles.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwAvailableBackupFiles.TabIndex = 135;
            this.lvwAvailableBackupFiles.UseCompatibleStateImageBehavior = false;
            this.lvwAvailableBackupFiles.View = System.Windows.Forms.View.Details;
            this.lvwAvailableBackupFiles.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.lvwAvailableBackupFiles_ItemMouseHover);
            this.lvwAvailableBackupFiles.SelectedIndexChanged += new System.EventHandler(this.CheckForRaiseEvent);
            this.lvwAvailableBackupFiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwAvailableBackupFiles_ColumnClick);
            this.lvwAvailableBackupFiles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvwAvailableBackupFiles_MouseMove);
            this.lvwAvailableBackupFiles.MouseHover += new System.EventHandler(this.lvwEMails_MouseHover);
            // 
            // colBackupDate
            // 
            this.colBackupDate.Text = "Create date";
            this.colBackupDate.Width = 400;
            // 
            // lblBackup
            // 
            this.lblBackup.AutoSize = true;
            this.lblBackup.ForeColor = System.Drawing.Color.White;
            this.lblBackup.Location = new System.Drawing.Point(29, 118);
            this.lblBackup.Name = "lblBackup";
            this.lblBackup.Size = new System.Drawing.Size(136, 13);
            this.lblBackup.TabIndex = 134;
            this.lblBackup.Text = "Available Outlook backup\'s";
            // 
            // lblWizardOLKBackupDescription
            // 
            this.lblWizardOLKBackupDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWizardOLKBackupDescription.ForeColor = System.Drawing.Color.White;
            this.lblWizardOLKBackupDescription.Location = new System.Drawing.Point(20, 45);
            this.lblWizardOLKBackupDescription.Name = "lblWizardOLKBackupDescription";
            this.lblWizardOLKBackupDescription.Size = new System.Drawing.Size(450, 40);
            this.lblWizardOLKBackupDescription.TabIndex = 132;
            this.lblWizardOLKBackupDescription.Text = "What do you do?";
            // 
            // btnSourcePath
            // 
            this.btnSourcePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSourcePath.AnimateGlow = true;
            this.btnSourcePath.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.folder_16;
            this.btnSourcePath.Location = new System.Drawing.Point(431, 87);
            this.btnSourcePath.Name = "btnSourcePath";
            this.btnSourcePath.Size = new System.Drawing.Size(28, 23);
            this.btnSourcePath.TabIndex = 131;
            this.btnSourcePath.Click += new System.EventHandler(this.btnDestinationPath_Click);
            // 
            // cboSourcePathList
            // 
            this.cboSourcePathList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboSourcePathList.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboSourcePathList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.cboSourcePathList.FormattingEnabled = true;
            this.cboSourcePathList.Location = new System.Drawing.Point(32, 89);
            this.cboSourcePathList.MaxDropDownItems = 10;
            this.cboSourcePathList.Name = "cboSourcePathList";
            this.cboSourcePathList.Size = new System.Drawing.Size(393, 21);
            this.cboSourcePathList.Sorted = true;
            this.cboSourcePathList.TabIndex = 137;
            this.cboSourcePathList.SelectedIndexChanged += new System.EventHandler(this.cboSourcePathList_SelectedIndexChanged);
            this.cboSourcePathList.TextChanged += new System.EventHandler(this.cboSourcePathList_SelectedIndexChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.AliceBlue;
            this.toolTip1.IsBalloon = true;
            // 
            // FormOutlookRestoreWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 310);
            this.Controls.Add(this.cboSourcePathList);
            this.Controls.Add(this.lvwAvailableBackupFiles);
            this.Controls.Add(this.lblBackup);
            this.Controls.Add(this.lblWizardOLKBackupDescription);
            this.Controls.Add(this.btnSourcePath);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnFinish);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOutlookRestoreWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Outlook restore wizard";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormOutlookBackupWizard_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
