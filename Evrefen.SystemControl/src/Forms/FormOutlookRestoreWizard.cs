/*
 * Lets the user pick a folder and a backup file from it, then restores that backup and the data
 * files in that folder into Outlook. ShowDialog stores the frame, subscribes to its culture
 * changes and starts a slide-in before the modal loop. Load then fills the folder combo from the
 * frame's recent backup folders, sets the texts and lists the folder's files that have the export
 * extension, tagging each item with its FileInfo. Changing the folder reloads the list and
 * re-checks Finish. Finish imports the tagged file, then each .pst and .ost file in the folder;
 * closing runs through a slide-out whose end event closes the form.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Office;
using Evrefen.Office.Data;
using Evrefen.SystemControl.Forms;
using Evrefen.Controls;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;

namespace Evrefen.SystemControl.Forms
{
    /// <summary>
    /// Form for the selection of an Outlook backup and its restore
    /// </summary>
    internal partial class FormOutlookRestoreWizard :FormOutlookWizard
    {
        #region # Constructors and Destructor #

        /// <summary>
        /// Constructor
        /// </summary>
        internal FormOutlookRestoreWizard()
        {
            // The theme colours replace the White set in the designer, so these assignments must
            // come after InitializeComponent.
            this.InitializeComponent();
            this.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;           
            this.lblBackup.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;            
            this.lblWizardOLKBackupDescription.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;     
            // The column click handler changes this sorter's order and column and then re-sorts
            // the list.
            this.lvwAvailableBackupFiles.ListViewItemSorter = this.ColumnSorter;
        }

        #endregion

        #region # Methods, Propperties #

        /// <summary>
        /// Handler for the frame's CultureChanged event, which is subscribed in ShowDialog; Load
        /// also calls it directly so the first display shows the current culture's texts.
        /// </summary>
        private void SetCultureTexts(object sender, EventArgs e)
        {
            this.Text = global::Evrefen.SystemControl.Resources.strings.WizardOLKRestoreHeader;
            this.lblWizardOLKBackupDescription.Text = global::Evrefen.SystemControl.Resources.strings.WizardOLKRestoreDescription;
            this.lblBackup.Text = global::Evrefen.SystemControl.Resources.strings.WizardOLKAvailableBackupFiles;
            this.btnSourcePath.ToolTipText = Evrefen.SystemControl.Resources.strings.SelectFolderSource;
            this.toolTip1.SetToolTip(this.cboSourcePathList, Evrefen.SystemControl.Resources.strings.SelectFolderSourceCombo);
            this.colBackupDate.Text = Evrefen.SystemControl.Resources.strings.CreateDate;
            this.btnClose.Text = Evrefen.SystemControl.Resources.strings.Cancel;
            this.btnFinish.Text = Evrefen.SystemControl.Resources.strings.Finish;
        }

        /// <summary>
        /// Load is raised inside base.ShowDialog, after ShowDialog has set _frame, which this
        /// handler reads.
        /// </summary>
        private void FormOutlookBackupWizard_Load(object sender, EventArgs e)
        {
            this.cboSourcePathList.Items.Clear();
            // With no recent folders, the user's Personal folder is used. Otherwise the recent
            // paths are listed and the first in the combo's sorted order is selected. Either
            // assignment raises the combo's change handler, so the list is also built before the
            // explicit LoadBackupFiles call below.
            if (_frame.UserSettings.OutlookBackupFolders.Count == 0)
            {
                this.cboSourcePathList.Text = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            else
            {
                foreach (RecentFolder recentFolder in _frame.UserSettings.OutlookBackupFolders)
                {
                    this.cboSourcePathList.Items.Add(recentFolder.DestinationPath);
                }
                this.cboSourcePathList.SelectedIndex =0;
            }

            SetCultureTexts(sender, e);
            LoadBackupFiles();

            Evrefen.Common.WindowsAPI.ReduceAppMemory();
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            // The restore is refused while Outlook is running. The message names the running
            // application, and the method returns before the wait cursor is set.
            if (OutlookComponent.IsRunning)
            {
                MessageBox.Show(this,
                    string.Format(Evrefen.SystemControl.Resources.strings.ExportImportCanntBeStarting,
                    string.Format("{0} {1}", OutlookComponent.VersionReader.FullAppName, Evrefen.SystemControl.Resources.strings.AppIsStarted)),
                    Evrefen.SystemControl.Resources.strings.Information,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The backup file comes from the first selected item's Tag, which LoadBackupFiles
                // sets.
                FileInfo fileInfo = lvwAvailableBackupFiles.SelectedItems[0].Tag as FileInfo;
                if (!fileInfo.Exists)
                    throw new FileNotFoundException(string.Format(Evrefen.SystemControl.Resources.strings.SelectedFileNotFound, fileInfo.FullName));

                // An exception thrown inside the import is logged and stops the restore like a
                // false result.
                bool exitWithSuccess = true;
                try
                {
                    exitWithSuccess = EMail.Import(fileInfo, BackupTypes.XmlFormat);
                }
                catch (Exception ex_)
                {
                    Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex_);
                    exitWithSuccess = false;
                }

                // A false result from the account import stops here, before any data file is
                // touched, and ends up in the outer catch as a logged and shown error.
                if (!exitWithSuccess)
                    throw new Exception(Evrefen.SystemControl.Resources.strings.ErrorAtAccountImport);

                // The data files are taken from the folder currently in the combo text, not from
                // the backup file's own directory.
                DirectoryInfo sourcePath = new DirectoryInfo(this.cboSourcePathList.Text);
                if (sourcePath.Exists)
                {
                    // This is created only on the first failure, so it is still null after the
                    // loops when no import threw an IOException.
                    StringBuilder errorCopyedFiles = null;
                    string importMessage;
                    // Each .pst file is imported on its own. An IOException is logged and the file
                    // name is collected, so the remaining files are still tried; any other
                    // exception leaves the loops and reaches the outer catch.
                    foreach (FileInfo llf_PST_Source in sourcePath.GetFiles("*.pst"))
                    {
                        try
                        {
                            PSTFile.Import(this.OutlookComponent, llf_PST_Source.FullName, out importMessage, this);
                        }
                        catch (IOException iox_)
                        {
                            if (errorCopyedFiles == null)
                                errorCopyedFiles = new StringBuilder();
                            errorCopyedFiles.AppendLine(llf_PST_Source.Name);
                            Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, iox_);
                        }
                    }
                    // The .ost files follow all of the .pst files and are handled the same way.
                    foreach (FileInfo llf_OST_Source in sourcePath.GetFiles("*.ost"))
                    {
                        try
                        {
                            PSTFile.Import(this.OutlookComponent, llf_OST_Source.FullName, out importMessage, this);
                        }
                        catch (IOException iox_)
                        {
                            if (errorCopyedFiles == null)
                                errorCopyedFiles = new StringBuilder();
                            errorCopyedFiles.AppendLine(llf_OST_Source.Name);
                            Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, iox_);
                        }
                    }
                    // Collected failures from both loops become one IOException. This skips the
                    // success dialog and the closing, and shows only the general message.
                    if (errorCopyedFiles != null)
                    {
                        throw new IOException(Evrefen.SystemControl.Resources.strings.ErrorAtCopingPSTFiles);
                    }
                }
                if (exitWithSuccess)
                {
                    if (this._frame.UserSettings.ShowImportSuccess)
                    {
                        // The success dialog's return value becomes the new ShowImportSuccess
                        // setting, and FormSuccess is cleared after use.
                        this._frame.UserSettings.ShowImportSuccess = FormSuccess.ShowDialog(this, this._frame,
                            Evrefen.SystemControl.Resources.strings.OutlookImportSuccess);
                        this.FormSuccess = null;
                    }

                    // Closing uses the same slide-out path as the Close button.
                    btnClose_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                // Account import failures and data file failures both arrive here. The message is
                // shown and the form stays open.
                Evrefen.Common.Trace.WriteLine(this, TraceLevel.Error, ex);
                MessageBox.Show(this, ex.Message, Evrefen.SystemControl.Resources.strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Resets the cursor on every path once the wait cursor has been set, including
                // errors.
                this.Cursor = Cursors.Default;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The handler is added once and removes itself; the form is closed by
            // FormSlider_SliderEnd once the slide-out ends.
            _frame.FormSlider.SliderEnd -= new EventHandler(FormSlider_SliderEnd);
            _frame.FormSlider.SliderEnd += new EventHandler(FormSlider_SliderEnd); 
            // false starts the slide-out; ShowDialog passes true for the slide-in.
            _frame.FormSlider.StartFormSlider(this, false);
        }

        private void lvwEMails_MouseHover(object sender, EventArgs e)
        {
            // Hovering gives the list focus, so keyboard input goes to it without a click.
            this.lvwAvailableBackupFiles.Focus();
        }

        private void CheckForRaiseEvent(object sender, EventArgs e)
        {
            // Finish is enabled only when the combo has text whose root exists and an item is
            // selected. The folder itself isn't checked: for C:\Missing the root C:\ is enough,
            // while a relative text such as backup gives an empty root and disables Finish.
            this.btnFinish.Enabled = (!String.IsNullOrEmpty(this.cboSourcePathList.Text) && System.IO.Directory.Exists(System.IO.Path.GetPathRoot(this.cboSourcePathList.Text))
                && this.lvwAvailableBackupFiles.SelectedItems.Count > 0);
        }

        private void btnDestinationPath_Click(object sender, EventArgs e)
        {
            // The result is written to the combo text, which raises TextChanged and so reloads the
            // list.
            this.cboSourcePathList.Text = SelectFolderPath(this.cboSourcePathList.Text,
                Evrefen.SystemControl.Resources.strings.SelectFolderSource);
        }

        /// <summary>
        /// This handler is wired to both SelectedIndexChanged and TextChanged of the combo, so each
        /// keystroke in the folder box re-checks Finish and rescans the folder.
        /// </summary>
        private void cboSourcePathList_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckForRaiseEvent(sender, e);
            LoadBackupFiles();
        }

        /// <summary>
        /// Any column click flips the shared order, even when the clicked column differs from the
        /// previous one.
        /// </summary>
        private void lvwAvailableBackupFiles_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Toggle the sort order.
            if (this.ColumnSorter.Order == System.Windows.Forms.SortOrder.Ascending)
            {
                this.ColumnSorter.Order = System.Windows.Forms.SortOrder.Descending;
            }
            else
            {
                this.ColumnSorter.Order = System.Windows.Forms.SortOrder.Ascending;
            }


            // Set the column number that is to be sorted.
            this.ColumnSorter.SortColumn = e.Column;

            // Perform the sort with these new sort options.
            this.lvwAvailableBackupFiles.Sort();
        }

        /// <summary>
        /// Shows the hovered backup's name and size in the balloon tooltip, titled with the item's
        /// date text, at the last position recorded by MouseMove.
        /// </summary>
        private void lvwAvailableBackupFiles_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            // Items without a FileInfo tag show no tooltip.
            if (e == null || e.Item == null)
                return;

            FileInfo fileInfo = e.Item.Tag as FileInfo;
            if(fileInfo==null)
                return;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}:\t{1}\n", global::Evrefen.SystemControl.Resources.strings.Name, fileInfo.Name);
            sb.AppendFormat("{0}:\t{1}", global::Evrefen.SystemControl.Resources.strings.Size, _frame.GetFormatedFileSize(fileInfo));

            this.toolTip1.ToolTipTitle = e.Item.Text;
            this.toolTip1.Show(sb.ToString(), this.lvwAvailableBackupFiles, this._mousePosition);
        }

        private void lvwAvailableBackupFiles_MouseMove(object sender, MouseEventArgs e)
        {
            // e.Location is in the list view's client coordinates, which match the control passed
            // to toolTip1.Show.
            this._mousePosition = e.Location;
        }

        private void LoadBackupFiles()
        {
            // The Outlook component must not be ComponentNotInstalled and its major version must
            // be above 8. Otherwise the folder controls and the list are disabled, and the
            // description says export isn't supported.
            if (!(OutlookComponent is ComponentNotInstalled) && OutlookComponent.Version.Major > 8)
            {
                if (OutlookComponent != null)
                {
                    // The list is cleared before the existence check, so a missing folder leaves
                    // it empty.
                    this.lvwAvailableBackupFiles.Items.Clear();
                    DirectoryInfo sourcePath = new DirectoryInfo(this.cboSourcePathList.Text);
                    if (sourcePath.Exists)
                    {
                        ListViewItem item;
                        foreach (FileInfo backupFile in sourcePath.GetFiles(string.Format("*{0}", Frame.OUTLOOK_EXPORT_EXTENSION)))
                        {
                            if (backupFile != null)
                            {
                                item = new ListViewItem();
                                // The item text is the creation date and time in long formats.
                                item.Text = string.Format("{0} {1}", backupFile.CreationTime.ToLongDateString(), backupFile.CreationTime.ToLongTimeString());
                                // The Tag keeps the FileInfo that Finish and the hover tooltip
                                // read.
                                item.Tag = backupFile;
                                this.lvwAvailableBackupFiles.Items.Add(item);
                            }
                        }
                    }
                }
            }
            else
            {
                this.btnSourcePath.Enabled = false;
                this.cboSourcePathList.Enabled = false;
                this.lvwAvailableBackupFiles.Enabled = false;
                this.lblWizardOLKBackupDescription.Text = Evrefen.SystemControl.Resources.strings.OutlookExportWasNotSupported;
            }
        }

        #endregion

        #region # Events #

        private void FormSlider_SliderEnd(object sender, EventArgs e)
        {
            // The handler unsubscribes itself from the frame's shared slider before closing, so a
            // later slide on that slider doesn't call into this closed form.
            _frame.FormSlider.SliderEnd -= new EventHandler(FormSlider_SliderEnd);
            this.Close();
        }

        #endregion

        #region IWizardBase Members

        /// <summary>
        /// This hides the base ShowDialog, so a call through a base-type reference skips it. The
        /// frame must be set before base.ShowDialog because Load reads _frame. Opacity starts at 0
        /// so the form isn't visible before the slide-in begins.
        /// </summary>
        internal new void ShowDialog(IWin32Window owner, IFrame frame)
        {
            _frame = frame;
            _frame.CultureChanged += new EventHandler(SetCultureTexts);
            Opacity = 0.0;
            _frame.FormSlider.StartFormSlider(this, true);
            base.ShowDialog(owner);
        }

        #endregion
    }
}
