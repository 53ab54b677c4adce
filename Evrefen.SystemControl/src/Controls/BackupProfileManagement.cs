/*
 * Lists backup profiles in a checkbox list and lets the user import profile files into the data
 * folder, export the checked ones to a chosen folder, or delete them. The list is rebuilt from
 * UserProfiles in LoadTimer_Tick. Load starts that timer, delete restarts it, and import calls the
 * tick directly when it finishes. Import first reads each file as an XML Profile and, if anything
 * in that step throws, falls back to ProfileConverter. While import runs, WaitTimer can show the
 * progress form, which the FormProgress property creates on demand and which the finally block
 * closes. Closing that form stops the converter and disposes the instance.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Controls.Forms;
using Evrefen.SysBackup.Data;
using Evrefen.SysBackup.Forms;
using Evrefen.SystemControl.Forms;
using Evrefen.SysBackup;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.SystemControl.Controls
{
    /// <summary>
    /// Backup profile manager
    /// </summary>
    public partial class BackupProfileManagement : BackupBaseControl
    {
        /// <summary>
        /// Backing field for FormProgress. It is null until the getter first creates a form, and it
        /// returns to null when that form closes.
        /// </summary>
        private FormProgress _formProgress;

        #region Constructors

        /// <summary>
        /// c'tor
        /// </summary>
        private BackupProfileManagement() : this(null)
        {
            InitializeComponent();
        }

        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="frame"></param>
        public BackupProfileManagement(IFrame frame) : base(frame)
        {
            InitializeComponent();

            frame.CultureChanged += SetDefaultTexts;
            ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;

            // Lets ProfilesListView_ColumnClick reorder the items through ListViewSort.
            ProfilesListView.ListViewItemSorter = ColumnSorter;
        }

        #endregion

        #region Events

        #region Form

        /// <summary>
        /// There occures if the user control is loaded for the first
        /// </summary>
        private void BackupProfileManagement_Load(object sender, EventArgs e)
        {
            // The handler ignores its arguments, so null is passed. Starting LoadTimer defers the
            // profile reload to its first tick, after Load has returned.
            SetDefaultTexts(null, null);
            LoadTimer.Start();

            // Applies the current scheme colors now by reusing the SchemeChanged handler.
            ThemeManager_SchemeChanged(sender, e);
        }

        #endregion

        #region Theme

        /// <summary>
        /// Occurs if the scheme of the current theme was changed
        /// </summary>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
            MainPanel.BackColor = BackColor;
        }

        #endregion

        #region Timer

        /// <summary>
        /// Reloads the profiles and fills the list
        /// </summary>
        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes each Start produce exactly one reload. ReloadProfileLists
            // refreshes UserProfiles before it is read below.
            LoadTimer.Stop();
            ReloadProfileLists();

            ListViewItem lvi;
            ProfilesListView.Items.Clear();
            foreach (var profile in UserProfiles)
            {
                lvi = new ListViewItem(profile.Name);
                // Sub-items follow the column order Name, Compress, Only changed, Size, Last
                // changed; "X" marks a set flag and an empty string a cleared one.
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, profile.Compress ? "X" : string.Empty));
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, profile.OnlyNewOrChangedFiles ? "X" : string.Empty));
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, Frame.GetFormatedFileSize(profile.ProfileFileSize)));
                // Date and time use the current culture's short formats, joined by a space.
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, string.Format("{0} {1}", profile.LastChanged.ToShortDateString(), profile.LastChanged.ToShortTimeString())));
                ProfilesListView.Items.Add(lvi);
            }
        }

        #endregion

        #region Buttons Back, Forward, First

        /// <summary>
        /// Occurs if the back button was pushed
        /// </summary>
        private void BackButton_Click(object sender, EventArgs e)
        {
            // Asks the hosting frame to switch back to the SelectType step.
            OnControlChanged(new EventArgs<BackupControlStep>(BackupControlStep.SelectType));
        }

        #endregion

        #region Buttons Import, Export

        /// <summary>
        /// Occurs if the import button was pressed
        /// </summary>
        private void ImportButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog is reset on every click: the documents folder, no preselected file
                // and the localized filter. Disabling the button blocks a second import until the
                // finally block enables it again.
                FileOpen.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                FileOpen.FileName = null;
                FileOpen.Filter = Resources.strings.BackupFileFilter;
                ImportButton.Enabled = false;

                if (FileOpen.ShowDialog(Frame.Form) == DialogResult.OK)
                {
                    Cursor = Cursors.WaitCursor;
                    // If this timer ticks before the import ends, WaitTimer_Tick shows the
                    // progress form; the finally block stops the timer and closes the form.
                    WaitTimer.Start();
                    foreach (var fileName in FileOpen.FileNames)
                    {
                        try
                        {
                            var profile = Evrefen.Common.XMLSerializer<Profile>.Deserialize(fileName);
                            // ProfilePath is set to the data folder before ProfileFullFilePath is
                            // read for the overwrite check below.
                            profile.ProfilePath = Frame.DataPath;
                            var profileFullFilePath = Frame.DataPath + profile.ProfileFileName;
                            // The copy is skipped when the chosen file already is the
                            // data-folder path, ignoring case.
                            if (!fileName.Equals(profileFullFilePath, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // CheckForExistsProfile returns Yes when no file exists there, so
                                // the copy then proceeds without asking.
                                if (CheckForExistsProfile(profile.ProfileFullFilePath, profile.Name) == DialogResult.Yes)
                                {
                                    Frame.FileFunction.Copy(fileName, Frame.DataPath + profile.ProfileFileName);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            //Last solution
                            Trace.WriteLine(null, TraceLevel.Info, ex);
                            try
                            {
                                // Reached when deserializing, the path checks or the copy throw.
                                // The file is converted from the Version1 format, and the result
                                // is saved instead of copied.
                                var profile = ProfileConverter.Start(fileName, Evrefen.SysBackup.ProfileVersionType.Version1);
                                profile.ProfilePath = Frame.DataPath;
                                // FormProgress_FormClosed calls ProfileConverter.Stop, so closing
                                // the progress form during conversion skips saving.
                                if (ProfileConverter.IsStopped == false)
                                {
                                    if (CheckForExistsProfile(profile.ProfileFullFilePath, profile.Name) == DialogResult.Yes)
                                    {
                                        Profile.Save(profile, Frame.DataPath);
                                    }
                                }
                            }
                            catch (Exception ex2)
                            {
                                Trace.WriteLine(null, TraceLevel.Info, ex2);
                                // Unlike the Info traces, this one passes the frame form and
                                // reports the file as not being a profile.
                                Trace.WriteLine(Frame.Form, TraceLevel.Error, string.Format(Resources.strings.IsNotBackupProfile, fileName, Frame.AppSettings.AppDisplayName));
                            }
                        }
                    }
                }
                // Rebuilds the list synchronously; this also runs when the dialog was cancelled.
                LoadTimer_Tick(sender, e);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                WaitTimer.Stop();
                // Goes through the getter, which creates a form first if none exists.
                FormProgress.Close();
                ImportButton.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Occurs if the export button was pressed
        /// </summary>
        private void ExportButton_Click(object sender, EventArgs e)
        {
            string folderName;
            if (FolderBrowse(Environment.GetFolderPath(Environment.SpecialFolder.Personal), out folderName) == DialogResult.OK)
            {
                // Ensures concatenation lands inside the folder: "C:\Export" becomes "C:\Export\"
                // before the profile file name is appended.
                if (!folderName.EndsWith("\\"))
                    folderName = string.Format("{0}\\", folderName);

                //Copy offline backups
                foreach (ListViewItem item in ProfilesListView.CheckedItems)
                {
                    // Items are matched to profiles by their text equal to the profile name; Find
                    // returns the first match.
                    Profile profile = UserProfiles.Find(profileInt => profileInt.Name.Equals(item.Text));
                    var zipExportFile = folderName + profile.ProfileFileName;
                    if (CheckForExistsProfile(zipExportFile, profile.Name) == DialogResult.Yes)
                    {
                        // Unlike the import copy, this passes the frame's window handle to the
                        // copy.
                        Frame.FileFunction.Copy(profile.ProfileFullFilePath, zipExportFile, Frame.Form.Handle);
                    }

                    // Deselect the item after export (to remove the checkbox markers)
                    item.Checked = false;
                }
            }
        }

        /// <summary>
        /// Occurs if the delete button was pressed
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            // Each checked profile is confirmed separately, and No is the default button.
            foreach (ListViewItem item in ProfilesListView.CheckedItems)
            {
                Profile profile = UserProfiles.Find(profileInt => profileInt.Name.Equals(item.Text));
                if (MessageBox.Show(this, string.Format(Resources.strings.DeleteProfileWarning, profile.Name), Resources.strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    Frame.FileFunction.Delete(profile.ProfileFullFilePath);
                }
            }
            // The list is rebuilt on the next LoadTimer tick rather than immediately.
            LoadTimer.Start();
        }

        /// <summary>
        /// Occurs if any item of the list was checked
        /// </summary>
        private void ProfilesListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Both buttons are enabled only while at least one item is checked. Unchecking items
            // during export runs this handler too.
            DeleteButton.Enabled = ProfilesListView.CheckedItems.Count > 0;
            ExportButton.Enabled = ProfilesListView.CheckedItems.Count > 0;
        }

        private void WaitTimer_Tick(object sender, EventArgs e)
        {
            WaitTimer.Stop();
            // Shows the lazily created progress form with the frame form as owner.
            FormProgress.Show(Frame.Form);
        }

        private void FormProgress_FormClosed(object sender, EventArgs e)
        {
            // Assigning null makes the setter dispose this instance, so the next read of
            // FormProgress creates a fresh form.
            ProfileConverter.Stop();
            FormProgress = null;
        }

        private void ProfilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewSort(ProfilesListView, e);
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Sets the localized texts of the controls
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            // Replaces the designer texts with localized strings; this also runs on every
            // CultureChanged event.
            BackButton.Text = Resources.strings.Back;
            DeleteButton.Text = Resources.strings.RescueDelete;
            ImportButton.Text = Resources.strings.Import;
            ExportButton.Text = Resources.strings.Export;
            NameColumn.Text = Resources.strings.Name;
            CompressColumn.Text = Resources.strings.CompressionCheckBox;
            OnlyNewColumn.Text = Resources.strings.OnlyNewOrChanges;
            SizeColumn.Text = Resources.strings.Size;
            LastChangedColumn.Text = Resources.strings.LastChanges;
            BackupProfileHeader.Text = Resources.strings.BackupProfileHeader;
            DescriptionLabel.Text = Resources.strings.ProfileManagementDesc;
        }

        /// <summary>
        /// Asks the user whether an existing profile file may be overwritten
        /// </summary>
        private DialogResult CheckForExistsProfile(string profileFullFilePath, string profileName)
        {
            // Only an existing target triggers the question. The user's answer is returned with No
            // as the default, and a missing file yields Yes.
            if (Frame.FileFunction.FileExists(profileFullFilePath))
            {
                return MessageBox.Show(this, string.Format(Resources.strings.ProfileIsExists, profileName), Resources.strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            }
            return DialogResult.Yes;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Creates the progress form on first read and hooks FormClosed once per instance.
        /// </summary>
        private FormProgress FormProgress
        {
            get
            {
                //Instance creation
                if (_formProgress == null)
                {
                    _formProgress = new FormProgress(Frame);
                    _formProgress.FormClosed += FormProgress_FormClosed;
                }
                return _formProgress;
            }

            set
            {
                // Disposes the current form only when it is being cleared; assigning a non-null
                // value just replaces the reference.
                if (value == null && _formProgress != null)
                    _formProgress.Dispose();
                _formProgress = value;
            }
        }

        #endregion
    }
}
