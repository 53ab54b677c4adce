/*
 * Backs up the mail client's account settings and data files into a folder the user picks. Callers
 * must use ShowDialog(owner, frame), which sets _frame before Load reads the remembered folders
 * from it. Load fills the folder combo and lists the accounts grouped by profile. Every change to
 * the folder text or the list goes through CheckForRaiseEvent, which enables Finish. Finish
 * creates and remembers the folder, exports all accounts in registry format and then the data
 * files, and closes through the frame's slide-out animation, as Cancel does. _frame,
 * OutlookComponent, ColumnSorter, FormSuccess and _mousePosition come from FormOutlookWizard.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Evrefen.Common;
using Evrefen.Office;
using Evrefen.Office.Data;
using Evrefen.SystemControl.Resources;
using Evrefen.Controls.Forms.Themes;

namespace Evrefen.SystemControl.Forms
{
    /// <summary>
    /// Only the layout and the backup steps are defined here; the shared wizard state and helpers
    /// such as SelectFolderPath come from FormOutlookWizard.
    /// </summary>
    internal class FormOutlookBackupWizard : FormOutlookWizard
    {
        /// <summary>
        /// Owns toolTip1, so disposing the container also disposes the tooltip.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Evrefen.Controls.GlassButton btnFinish;
        private Evrefen.Controls.GlassButton btnClose;
        private System.Windows.Forms.ListView lvwEMails;
        private System.Windows.Forms.ColumnHeader colEmailAccount;
        private System.Windows.Forms.ColumnHeader colEmailName;
        private System.Windows.Forms.ColumnHeader colEmailAddress;
        private System.Windows.Forms.Label lblBackup;
        private System.Windows.Forms.Label lblWizardOLKBackupDescription;
        private Evrefen.Controls.GlassButton btnDestinationPath;
        private System.Windows.Forms.ComboBox cboDestinationPathList;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// The container is released only on an explicit dispose (disposing true), and the base
        /// form is always disposed afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The English texts set here are placeholders that SetCultureTexts replaces on Load. Equal
        /// minimum and maximum sizes fix the form at 490x310. Folder text changes, folder selection
        /// and list selection are all wired to CheckForRaiseEvent, so Finish is checked again after
        /// any edit.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnFinish = new Evrefen.Controls.GlassButton();
            this.btnClose = new Evrefen.Controls.GlassButton();
            this.lvwEMails = new System.Windows.Forms.ListView();
            this.colEmailAccount = new System.Windows.Forms.ColumnHeader();
            this.colEmailName = new System.Windows.Forms.ColumnHeader();
            this.colEmailAddress = new System.Windows.Forms.ColumnHeader();
            this.lblBackup = new System.Windows.Forms.Label();
            this.lblWizardOLKBackupDescription = new System.Windows.Forms.Label();
            this.btnDestinationPath = new Evrefen.Controls.GlassButton();
            this.cboDestinationPathList = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnFinish
            // 
            this.btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(17, 270);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(108, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lvwEMails
            // 
            this.lvwEMails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwEMails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colEmailAccount,
            this.colEmailName,
            this.colEmailAddress});
            this.lvwEMails.FullRowSelect = true;
            this.lvwEMails.HideSelection = false;
            this.lvwEMails.Location = new System.Drawing.Point(32, 134);
            this.lvwEMails.Name = "lvwEMails";
            this.lvwEMails.Size = new System.Drawing.Size(427, 117);
            this.lvwEMails.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwEMails.TabIndex = 135;
            this.lvwEMails.UseCompatibleStateImageBehavior = false;
            this.lvwEMails.View = System.Windows.Forms.View.Details;
            this.lvwEMails.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.lvwEMails_ItemMouseHover);
            this.lvwEMails.SelectedIndexChanged += new System.EventHandler(this.CheckForRaiseEvent);
            this.lvwEMails.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwEMails_ColumnClick);
            this.lvwEMails.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvwEMail_MouseMove);
            this.lvwEMails.MouseHover += new System.EventHandler(this.lvwEMails_MouseHover);
            // 
            // colEmailAccount
            // 
            this.colEmailAccount.Text = "Account";
            this.colEmailAccount.Width = 100;
            // 
            // colEmailName
            // 
            this.colEmailName.Text = "Name";
            this.colEmailName.Width = 100;
            // 
            // colEmailAddress
            // 
            this.colEmailAddress.Text = "E-Mail-Adresse";
            this.colEmailAddress.Width = 200;
            // 
            // lblBackup
            // 
            this.lblBackup.AutoSize = true;
            this.lblBackup.ForeColor = System.Drawing.Color.White;
            this.lblBackup.Location = new System.Drawing.Point(29, 118);
            this.lblBackup.Name = "lblBackup";
            this.lblBackup.Size = new System.Drawing.Size(180, 13);
            this.lblBackup.TabIndex = 134;
            this.lblBackup.Text = "Available Outlook profiles for backup";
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
            // btnDestinationPath
            // 
            this.btnDestinationPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDestinationPath.Image = Evrefen.SystemControl.Properties.Resources.folder_16;
            this.btnDestinationPath.Location = new System.Drawing.Point(431, 87);
            this.btnDestinationPath.Name = "btnDestinationPath";
            this.btnDestinationPath.Size = new System.Drawing.Size(28, 23);
            this.btnDestinationPath.TabIndex = 131;
            this.btnDestinationPath.Click += new System.EventHandler(this.btnDestinationPath_Click);
            // 
            // cboDestinationPathList
            // 
            this.cboDestinationPathList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDestinationPathList.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboDestinationPathList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.cboDestinationPathList.FormattingEnabled = true;
            this.cboDestinationPathList.Location = new System.Drawing.Point(32, 89);
            this.cboDestinationPathList.MaxDropDownItems = 10;
            this.cboDestinationPathList.Name = "cboDestinationPathList";
            this.cboDestinationPathList.Size = new System.Drawing.Size(393, 21);
            this.cboDestinationPathList.Sorted = true;
            this.cboDestinationPathList.TabIndex = 137;
            this.cboDestinationPathList.SelectedIndexChanged += new System.EventHandler(this.CheckForRaiseEvent);
            this.cboDestinationPathList.TextChanged += new System.EventHandler(this.CheckForRaiseEvent);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.AliceBlue;
            this.toolTip1.IsBalloon = true;
            // 
            // FormOutlookBackupWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 310);
            this.Controls.Add(this.cboDestinationPathList);
            this.Controls.Add(this.lvwEMails);
            this.Controls.Add(this.lblBackup);
            this.Controls.Add(this.lblWizardOLKBackupDescription);
            this.Controls.Add(this.btnDestinationPath);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnFinish);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(490, 310);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(490, 310);
            this.Name = "FormOutlookBackupWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Outlook backup wizard";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormOutlookBackupWizard_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Only builds the controls; nothing that needs _frame can run here, because ShowDialog
        /// sets it afterwards.
        /// </summary>
        internal FormOutlookBackupWizard()
        {
            InitializeComponent();
            
            // Theme colours replace the designer's white, so the text matches the current header
            // theme.
            this.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            this.lblBackup.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            this.lblWizardOLKBackupDescription.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;

            // The sorter must be attached before items are loaded so the column-click handler's
            // sort state applies to them.
            this.lvwEMails.ListViewItemSorter = this.ColumnSorter;
        }
         
        /// <summary>
        /// Also subscribed to the frame's CultureChanged in ShowDialog, so texts are refreshed when
        /// the language changes while the wizard is open.
        /// </summary>
        private void SetCultureTexts(object sender, EventArgs e)
        {
            this.Text = strings.WizardOLKBackupHeader;
            this.lblWizardOLKBackupDescription.Text = strings.WizardOLKBackupDescription;
            this.lblBackup.Text = strings.WizardOLKAvailableEmails;
            this.btnDestinationPath.ToolTipText = strings.SelectFolderDestination;
            this.toolTip1.SetToolTip(this.cboDestinationPathList, strings.SelectFolderDestinationCombo);
            // The close button is labelled Cancel, although it also closes the wizard after a
            // successful backup.
            this.btnClose.Text = strings.Cancel;
            this.btnFinish.Text = strings.Finish;

            this.colEmailAccount.Text = strings.Account;
            this.colEmailAddress.Text = strings.EMailAddress;
            this.colEmailName.Text = strings.Name;
        }
        
        private void FormOutlookBackupWizard_Load(object sender, EventArgs e)
        {

            // Clearing first keeps a second Load from listing the remembered folders twice.
            this.cboDestinationPathList.Items.Clear();
            // With no remembered folders, the user's Documents folder is proposed; otherwise the
            // first remembered folder is selected, which in a sorted list is the alphabetically
            // first one.
            if (this._frame.UserSettings.OutlookBackupFolders.Count == 0)
            {
                // Only the text is set and no item is added, so the drop-down stays empty until a
                // backup folder is remembered.
                this.cboDestinationPathList.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            else
            {
                foreach (RecentFolder item in this._frame.UserSettings.OutlookBackupFolders)
                {
                    this.cboDestinationPathList.Items.Add(item.DestinationPath);
                }

                // Selecting an item raises SelectedIndexChanged, which runs CheckForRaiseEvent
                // before the account list is filled.
                this.cboDestinationPathList.SelectedIndex = 0;
            }

            this.SetCultureTexts(sender, e);

            // Accounts are listed only when the mail client is installed and its major version is
            // above 8; otherwise every input is disabled and the description shows the
            // not-supported message.
            if (!(this.OutlookComponent is Evrefen.Office.ComponentNotInstalled) && this.OutlookComponent.Version.Major > 8)
            {
                if (this.OutlookComponent != null)
                {
                    this.lvwEMails.Items.Clear();
                    // Null entries in the account collection are skipped, so the list can hold
                    // fewer rows than the collection.
                    foreach (EMail item in ((IOutlookBaseSupport)this.OutlookComponent).EMails)
                    {
                        if (item != null)
                        {
                            ListViewItem nwItem = new ListViewItem();
                            nwItem.Text = item.Account;
                            nwItem.SubItems.Add(item.Name);
                            nwItem.SubItems.Add(item.EMailAddress);
                            // Items are grouped by profile, so accounts with the same profile
                            // appear together.
                            nwItem.Group = this.GetListviewGroup(this.lvwEMails, item.Profile);
                            // The EMail object kept in Tag is what Finish exports and what the
                            // hover tooltip reads.
                            nwItem.Tag = item;
                            this.lvwEMails.Items.Add(nwItem);
                        }
                    }
                }
            }
            else
            {
                // Finish is not disabled here; it stays off because the account list is empty when
                // CheckForRaiseEvent runs.
                this.btnDestinationPath.Enabled = false;
                this.cboDestinationPathList.Enabled = false;
                this.lvwEMails.Enabled = false;
                this.lblWizardOLKBackupDescription.Text = strings.OutlookExportWasNotSupported;
            }

            // Run once after loading so the Finish button reflects the initial folder and account
            // list.
            this.CheckForRaiseEvent(sender, e);

            // Runs after every control has been filled.
            WindowsAPI.ReduceAppMemory();
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            // The backup refuses to start while the mail client is running and leaves the wizard
            // open.
            if (this.OutlookComponent.IsRunning)
            {
                // The message names the running application, built from its full name and the "is
                // started" text.
                MessageBox.Show(this, string.Format(strings.ExportImportCanntBeStarting, string.Format("{0} {1}", this.OutlookComponent.VersionReader.FullAppName, strings.AppIsStarted)), strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // A missing destination folder is created first; any failure ends in the catch,
                // which traces and shows the error and keeps the wizard open.
                if (!Directory.Exists(this.cboDestinationPathList.Text))
                {
                    // CreateDirectory creates any missing parent folders as well; the Exists check
                    // turns an unexpected result into a readable IOException.
                    DirectoryInfo directoryInfo = Directory.CreateDirectory(this.cboDestinationPathList.Text);
                    if (!directoryInfo.Exists)
                    {
                        throw new IOException(string.Format(strings.FolderCantCreating, this.cboDestinationPathList.Text));
                    }
                }

                // The folder is remembered before the export runs, so it stays in the recent list
                // even if the export then fails.
                if (this._frame.UserSettings.IsBackupFolderExists(this.cboDestinationPathList.Text) == false)
                {
                    // The duplicate check keeps the same folder from being added twice to the
                    // remembered list.
                    this._frame.UserSettings.OutlookBackupFolders.Add(new RecentFolder(this.cboDestinationPathList.Text));
                }

                // Every listed account is exported, not just the selected ones.
                List<EMail> emailList = new List<EMail>();
                foreach (ListViewItem item in this.lvwEMails.Items)
                {
                    // The tags are set only in Load, where each is an EMail, so this cast does not
                    // produce null for items added there.
                    emailList.Add(item.Tag as EMail);
                }

                // The export writes to the backup file path that the frame builds for this folder
                // and format. The frame alone decides the file name.
                bool emailExport = EMail.Export(this.OutlookComponent, emailList, _frame.CreateOutlookBackupFile(this.cboDestinationPathList.Text, BackupTypes.RegeditFormat), true, BackupTypes.RegeditFormat);
                Evrefen.Common.Trace.WriteLine(this, TraceLevel.Verbose, string.Format("email backup {0}", emailExport));
                // Data files are exported only after the account export succeeds; a failed account
                // export throws below and skips the success message and closing.
                if (emailExport)
                {
                    // The data files are read from the mail client's configuration and copied into
                    // the chosen folder, with this form passed as the owner.
                    PSTFile.Export(PSTFile.Read(this.OutlookComponent), this.cboDestinationPathList.Text, this);
                }
                Evrefen.Common.Trace.WriteLine(this, TraceLevel.Verbose, string.Format("pst backup {0}", emailExport));

                if (!emailExport)
                {
                    throw new Exception(strings.OutlookExportError);
                }

                if (this._frame.UserSettings.ShowExportSuccess)
                {
                    // The dialog's result decides whether the success message is shown on later
                    // backups.
                    this._frame.UserSettings.ShowExportSuccess = FormSuccess.ShowDialog(this, this._frame, strings.OutlookExportSuccess);
                    this.FormSuccess = null;
                }

                // Success ends the same way as Cancel, through the slide-out animation.
                this.btnClose_Click(sender, e);
            }
            catch (Exception ex)
            {
                // Errors are traced with full details, but the user sees only the exception
                // message.
                Evrefen.Common.Trace.WriteLine(this, TraceLevel.Error, ex);
                MessageBox.Show(this, ex.Message, strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs for success and for failure alike. The early return for a running mail
                // client happens before the wait cursor is set.
                this.Cursor = Cursors.Default;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing waits for the slide-out animation; the form closes only when SliderEnd
            // fires.
            this._frame.FormSlider.SliderEnd -= new EventHandler(FormSlider_SliderEnd);
            // Removing the handler before adding it means repeated clicks during the animation
            // attach it only once, so Close runs once.
            this._frame.FormSlider.SliderEnd += new EventHandler(FormSlider_SliderEnd);
            this._frame.FormSlider.StartFormSlider(this, false);
        }

        private void FormSlider_SliderEnd(object sender, EventArgs e)
        {
            // Unsubscribing stops any later slide on the shared FormSlider from closing this form
            // again.
            this._frame.FormSlider.SliderEnd -= new EventHandler(FormSlider_SliderEnd);
            this.Close();
        }

        private void lvwEMails_MouseHover(object sender, EventArgs e)
        {
            // Focus moves to the list as soon as the pointer rests on it, without a click.
            this.lvwEMails.Focus();
        }

        private void CheckForRaiseEvent(object sender, EventArgs e)
        {
            // Finish needs a non-empty path whose drive root exists and at least one listed
            // account; the folder itself may be missing because it is created on export. A path
            // that cannot be read (invalid characters, only spaces) keeps Finish disabled.
            try
            {
                // Examples: "C:\Backup\New" with drive C present and two accounts listed enables
                // Finish. An empty text disables it. "Q:\x" with no Q drive disables it. A
                // relative text like "backup" has an empty root, and Directory.Exists("") is
                // false, so Finish is disabled.
                this.btnFinish.Enabled = (!string.IsNullOrEmpty(this.cboDestinationPathList.Text) &&
                                          Directory.Exists(Path.GetPathRoot(this.cboDestinationPathList.Text))) &&
                                          this.lvwEMails.Items.Count > 0;
            }
            catch (ArgumentException)
            {
                this.btnFinish.Enabled = false;
            }
        }

        private void btnDestinationPath_Click(object sender, EventArgs e)
        {
            // Assigning Text raises TextChanged, which runs CheckForRaiseEvent on the new folder.
            this.cboDestinationPathList.Text = this.SelectFolderPath(this.cboDestinationPathList.Text, strings.SelectFolderDestination);
        }

        private void lvwEMails_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Each header click flips the order, even when a different column is clicked, and then
            // sorts by the clicked column.
            if (this.ColumnSorter.Order == SortOrder.Ascending)
            {
                this.ColumnSorter.Order = SortOrder.Descending;
            }
            else
            {
                this.ColumnSorter.Order = SortOrder.Ascending;
            }
            // The column index is 0 for the account, 1 for the name and 2 for the address, which
            // are the designer's column order.
            this.ColumnSorter.SortColumn = e.Column;
            this.lvwEMails.Sort();
        }

        private void lvwEMails_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            if (e == null || e.Item == null)
            {
                return;
            }

            // Any item whose Tag is not an EMail shows no tooltip.
            EMail email = e.Item.Tag as EMail;
            if (email == null)
            {
                return;
            }

            StringBuilder content = new StringBuilder();
            // The tooltip text has the form "Name:\t<name>\nProfile:\t<profile>", and a third line
            // follows only for the default profile.
            content.AppendFormat("{0}:\t{1}\n", strings.Name, email.Name);
            content.AppendFormat("{0}:\t{1}", strings.Profile, email.Profile);
            if (email.IsDefaultProfile)
            {
                content.AppendFormat("\n{0}", strings.DefaultProfile);
            }

            this.toolTip1.ToolTipTitle = email.Account;
            // Uses the last position recorded by MouseMove, so the balloon appears at the pointer
            // rather than at the item's corner.
            this.toolTip1.Show(content.ToString(), this.lvwEMails, this._mousePosition);
        }

        private void lvwEMail_MouseMove(object sender, MouseEventArgs e)
        {
            // The location is in the list's client coordinates, which is what toolTip1.Show
            // expects when the list is its window.
            this._mousePosition = e.Location;
        }

        internal void ShowDialog(IWin32Window owner, IFrame frame)
        {
            this._frame = frame;
            // This handler is added each time the method is called, and it refreshes the texts
            // while the dialog is open.
            this._frame.CultureChanged += new EventHandler(SetCultureTexts);

            // Starts fully transparent so the slide-in animation can fade the form in before the
            // modal loop begins.
            this.Opacity = 0;
            this._frame.FormSlider.StartFormSlider(this, true);

            // Calls the Form.ShowDialog(IWin32Window) overload, which blocks until
            // FormSlider_SliderEnd closes the form.
            this.ShowDialog(owner);
        }
    }
}
