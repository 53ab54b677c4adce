/*
 * Lets the user pick a backup profile in a combo box, edit its destination path, its compression
 * and only-new-or-changed flags and its checked files and folders in a file-system tree, then save
 * it. Load hooks up the tree and texts and starts a timer. The timer's single tick binds the
 * profile list, builds the tree and loads the selected profile. CurrentProfile and AllProfiles
 * come from the base class and are shared by every handler, while _stopSelectedIndexChangedEvent
 * keeps selection handling off while the list is rebound. Apply checks the name and drive, saves,
 * shows a dialog that may move to another step, then rebinds and selects the profile again by
 * name.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Evrefen.Common;
using Evrefen.Controls.Forms.Themes;
using Evrefen.SysBackup.Data;
using Evrefen.SystemControl.Forms;
using Helper = Evrefen.SysBackup.Helper;

namespace Evrefen.SystemControl.Controls
{
    public partial class BackupProfileControl : BackupBaseControl
    {
        /// <summary>
        /// Set by BindProfileList while it rebinds the combo box, so
        /// ProfileComboBox_SelectedIndexChanged returns early and the data-source and index changes
        /// don't load a profile halfway through.
        /// </summary>
        private bool _stopSelectedIndexChangedEvent;

        public BackupProfileControl(IFrame frame)
            : base(frame)
        {
            // When this event arrives with a non-null sender, SetDefaultTexts also rebinds the
            // profile list, unlike the call from Load.
            Frame.CultureChanged += SetDefaultTexts;
            ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;
            InitializeComponent();
        }

        /// <summary>
        /// Builds the controls with a null frame and hooks neither the culture nor the theme event.
        /// </summary>
        private BackupProfileControl()
            : base(null)
        {
            InitializeComponent();
        }

        //#####################################
        // AT STARTUP
        //#####################################
        private void BackupProfileControl_Load(object sender, EventArgs e)
        {
            // The frame is handed to the tree here because InitializeComponent sets the tree's
            // Frame to null.
            FileSystemTreeObject.Frame = Frame;
            // Any change to the tree's check marks counts as an edit of the current profile.
            FileSystemTreeObject.CheckedChanged += FileSystemTreeObject_CheckedChanged;
            // A null sender sets the texts without rebinding the profile list, which the timer
            // tick does later.
            SetDefaultTexts(null, null);

            // The slow work runs on the first tick, 200 ms later from the message loop, after Load
            // has returned.
            StartupTimer.Start();
            ThemeManager_SchemeChanged(sender, e);
        }

        //#####################################
        // THEMES: CHANGED
        //#####################################
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            BackColor = ThemeManager.ColorSettings.ClientBackColor;

            // The panel copies the control's back color so both follow the theme.
            pnlAnalyseInformations.BackColor = BackColor;
        }

        private void FileSystemTreeObject_CheckedChanged(object sender, EventArgs e)
        {
            CurrentProfile.IsChanged = true;
            EnableControls();
        }

        //#####################################
        // STARTUP TIMER
        //#####################################
        private void StartupTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the binding and tree building run only once.
            StartupTimer.Stop();

            Cursor = Cursors.WaitCursor;
            // GET ALL BACKUP PROFILES
            BindProfileList();

            // CHECKED THE PREVIOUS PROILE AFRE INIT
            FileSystemTreeObject.InitSystemTree();
            
            // The tree is built by InitSystemTree before the profile is loaded, because loading it
            // checks files and folders in that tree. The binding, with the events stopped, has
            // selected the previous profile again, or the first one when its name is gone, so the
            // selected profile is then loaded as the current one.
            ProfileComboBox_SelectedIndexChanged(ProfileComboBox, EventArgs.Empty);
            Cursor = Cursors.Default;
        }

        //#####################################
        // OPEN SELECT FILE/FOLDER DIALOG
        //#####################################
        private void SelectDestinationButton_Click(object sender, EventArgs e)
        {
            string path;
            // The folder dialog starts from the path already typed in the text box.
            if (FolderBrowse(BackupPathTextBox.Text, out path) == DialogResult.OK)
            {
                // Only fixed, removable or network drives are accepted; for any other type the
                // message names the path root, e.g. D:\ for a folder on D:. Setting the text runs
                // BackupPathTextBox_TextChanged, which stores the path in the profile.
                switch (Helper.GetDriveType(Frame, path))
                {
                    case DriveType.Fixed:
                    case DriveType.Removable:
                    case DriveType.Network:
                        BackupPathTextBox.Text = path;
                        break;
                    default:
                        MessageBox.Show(Frame.Form, String.Format(Resources.strings.NotSupportedBackupDrive, Path.GetPathRoot(path)),
                            Resources.strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);                       
                        break;
                }
            }
        }

        //#####################################
        // PROFILE COMBO BOX CHANGE
        //#####################################
        private void ProfileComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns while BindProfileList rebinds, so only the final selection is loaded.
            if (_stopSelectedIndexChangedEvent)
                return;

            CurrentProfile = ProfileComboBox.SelectedItem as Profile;

            // Setting the text runs BackupPathTextBox_TextChanged, which writes the path back into
            // CurrentProfile.
            BackupPathTextBox.Text = CurrentProfile.BackupPath;
            CompressionCheckBox.Checked = CurrentProfile.Compress;
            CompressionCheckBox.Checked = CurrentProfile.Compress;
            OnlyNewOrChanges.Checked = CurrentProfile.OnlyNewOrChangedFiles;
            ProfileNameAndCreateDateLabel.Text = CurrentProfile.Description;

            // Restores the tree's check marks from the profile's file list and exception list.
            FileSystemTreeObject.CheckFilesAndFolders(CurrentProfile.BackupFileList, CurrentProfile.ExceptionList);

            EnableControls();
        }
        
        //#####################################
        // APPLY PROFILE CHANGES
        //#####################################
        private void ApplyProfileSettingsButton_Click(object sender, EventArgs e)
        {
            // Earlier error marks are cleared so only this attempt's failure is shown.
            SelectedPathErrorProvider.Clear();
            // A TEMPORARY PROFILE MUST GET A NEW NAME
            if (CurrentProfile.Type == ProfileType.Application && CurrentProfile.Name.Equals(ProfileComboBox.Text, StringComparison.InvariantCultureIgnoreCase))
            {
                // The name comparison ignores case, so typing "default" over "Default" still
                // counts as the same name and is refused.
                SelectedPathErrorProvider.SetError(ProfileComboBox, Resources.strings.RenameDefaultProfile);
                ProfileComboBox.SelectAll();
                InfoToolTip.Show(Resources.strings.RenameDefaultProfile, this, ProfileComboBox.Location, 5000);
                return;
            }

            // The screen values go into the profile before the drive check, so a failed check
            // leaves them in the profile unsaved.
            CurrentProfile.BackupFileList = FileSystemTreeObject.CheckedElements;
            CurrentProfile.ExceptionList = FileSystemTreeObject.ExceptedElements;
            CurrentProfile.BackupPath = BackupPathTextBox.Text;
            CurrentProfile.Compress = CompressionCheckBox.Checked;
            CurrentProfile.OnlyNewOrChangedFiles = OnlyNewOrChanges.Checked;

            // BackupDrive is read after BackupPath was set from the text box above.
            if (!Helper.IsDriveExist(Frame, CurrentProfile.BackupDrive))
            {
                SelectedPathErrorProvider.SetError(BackupPathTextBox, Resources.strings.PleaseSelectPath);
                BackupPathTextBox.Focus();
                BackupPathTextBox.SelectAll();
                InfoToolTip.Show(Resources.strings.PleaseSelectPath, this, BackupPathTextBox.Location, 5000);
                return;
            }

            // CHECKED TEMPORARY PROFILE
            if (CurrentProfile.Type == ProfileType.Application)
                CurrentProfile.Type = ProfileType.User;

            // An Application profile turned into a User profile just above always lands here,
            // because the earlier check refused its own name, so it is always renamed.
            if (CurrentProfile.Type == ProfileType.User && !CurrentProfile.Name.Equals(ProfileComboBox.Text, StringComparison.InvariantCultureIgnoreCase))
            {
                CurrentProfile.Name = ProfileComboBox.Text;
                CurrentProfile.ProfileFileName = null;
            }
            CurrentProfile.Save();

            // SHOW THE NEXT STEP SHORTCUT
            FormProfileSaved formProfileSaved = new FormProfileSaved(Frame);
            // The dialog returns the step to go to, and any step other than Profile raises
            // ControlChanged; the rebinding below still runs in that case.
            var gotoStep = formProfileSaved.ShowDialog(Frame.Form);
            if (gotoStep != BackupControlStep.Profile)
            {
                OnControlChanged(new EventArgs<BackupControlStep>(gotoStep));
            }
            
            // The typed name is captured before BindProfileList replaces the data source and the
            // combo box text; after rebinding, the profile is found again by that name, ignoring
            // case.
            string profileToReset = ProfileComboBox.Text;
            EnableControls();

            // RELOAD PROFILE LIST
            BindProfileList();

            // RESET TO THE RENAMED OR THE CURRENT PROFILE
            ProfileComboBox.SelectedItem = AllProfiles.Find(profileInt => profileInt.Name.Equals(profileToReset, StringComparison.InvariantCultureIgnoreCase));
        }
        
        //#####################################
        // RESET CHANGES
        //#####################################
        private void ResetChangesButton_Click(object sender, EventArgs e)
        {
            // The profiles are read again and the current one is loaded afresh, so the edited
            // values in the profile and on screen go back to the saved ones.
            BindProfileList();
            ProfileComboBox_SelectedIndexChanged(ProfileComboBox, EventArgs.Empty);
            // Cleared only after the reload, so EnableControls then turns off both Apply and
            // Reset.
            CurrentProfile.IsChanged = false;
            EnableControls();
        }

        // AT ENTER / RETURN APPLY PROFILE SETTINGS
        private void Control_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the path text box does not apply; from the combo box or either check box it
            // runs the apply handler as if the button were clicked.
            if (!(sender is TextBox))
                if (e.KeyData == Keys.Return || e.KeyData == Keys.Return)
                    ApplyProfileSettingsButton_Click(sender, e);
        }

        // ON ONLY NEW OR CHANGED FILES CHANGED
        private void OnlyNewOrChanges_Click(object sender, EventArgs e)
        {
            // The flag goes into the profile on each click; Apply copies it again from the check
            // box.
            CurrentProfile.OnlyNewOrChangedFiles = OnlyNewOrChanges.Checked;
            EnableControls();
        }

        // ON COMPRESSION CHANGED
        private void CompressionCheckBox_Click(object sender, EventArgs e)
        {
            CurrentProfile.Compress = CompressionCheckBox.Checked;
            EnableControls();
        }

        //#####################################
        // REFRESH: SCAN FOR NEW PROFILES
        //#####################################
        private void RefreshMenu_Click(object sender, EventArgs e)
        {
            // Rebinding keeps the loaded profile and its unsaved edits when its name is still in
            // the list.
            BindProfileList();
        }

        //#####################################
        // BACK BUTTON CLICKED
        //#####################################
        private void BackButton_Click(object sender, EventArgs e)
        {
            OnControlChanged(new EventArgs<BackupControlStep>(BackupControlStep.Start));
        }

        // CHECKED WHEN SYSTEM DRIVE CHANGED
        private void BackupPathTextBox_TextChanged(object sender, EventArgs e)
        {
            // Text shorter than two characters is not checked, e.g. "C" is skipped while "C:" is
            // checked.
            if (string.IsNullOrEmpty(BackupPathTextBox.Text) || BackupPathTextBox.Text.Length < 2)
                return;

            // Any exception from the checks below is swallowed, so a path that can't be checked is
            // simply not stored.
            try
            {
                var driveType = Helper.GetDriveType(Frame, BackupPathTextBox.Text);
                switch (driveType)
                {
                        case DriveType.Fixed:
                        case DriveType.Removable:
                        case DriveType.Network:
                            break;
                        default:
                            // The message returns before the path is stored, so the profile keeps
                            // its previous path.
                            MessageBox.Show(Frame.Form, String.Format(Resources.strings.NotSupportedBackupDrive, Path.GetPathRoot(BackupPathTextBox.Text)),
                                Resources.strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                }

                if ((driveType == DriveType.CDRom) || (driveType == DriveType.Ram))
                {
                    CurrentProfile.OnlyNewOrChangedFiles = false;
                    OnlyNewOrChanges.Checked = false;
                    OnlyNewOrChanges.Enabled = false;
                }
                else
                {
                    OnlyNewOrChanges.Enabled = true;
                }

                // The path is stored only once a profile has been loaded.
                if (CurrentProfile != null)
                    CurrentProfile.BackupPath = BackupPathTextBox.Text;

                EnableControls();
            }
            catch (Exception)
            {
                // IGNORE WRONG ENTRY
            }
        }

        //#####################################
        // SET RESOURSE TEXTS
        //#####################################
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            // The resource texts replace the texts set in InitializeComponent.
            BackupProfileHeader.Text = Resources.strings.BackupProfileHeader;
            ApplyProfileSettingsButton.Text = Resources.strings.ApplyProfileSettingsButton;
            ResetChangesButton.Text = Resources.strings.ResetChanges;
            BackButton.Text = Resources.strings.Back;

            ProfileNameLabel.Text = Resources.strings.ProfileNameLabel;
            DestinationPathLabel.Text = Resources.strings.DestinationPathLabel;
            CompressionCheckBox.Text = Resources.strings.CompressionCheckBox;
            OnlyNewOrChanges.Text = Resources.strings.OnlyNewOrChanges;
            // The description is cleared here; BindProfileList fills it again.
            ProfileNameAndCreateDateLabel.Text = null;

            RefreshMenu.Text = Resources.strings.Refresh;

            if (sender != null)
                BindProfileList();
        }

        //#####################################
        // CONTROL HELPER METHODES
        //#####################################
        private void EnableControls()
        {
            // Both buttons follow one rule: on only while a profile is loaded and marked changed.
            ApplyProfileSettingsButton.Enabled = (CurrentProfile != null && CurrentProfile.IsChanged);
            ResetChangesButton.Enabled = (CurrentProfile != null && CurrentProfile.IsChanged);
        }

        // BIND PROFILES TO COMBOBOX
        private void BindProfileList()
        {
			_stopSelectedIndexChangedEvent = true;

            // ReloadProfileLists refills AllProfiles before it becomes the data source.
            ReloadProfileLists();
            ProfileComboBox.DataSource = AllProfiles;
            // The name serves as both display and value, so the combo box text is the profile name
            // that Apply compares and renames by.
            ProfileComboBox.DisplayMember = "Name";
            ProfileComboBox.ValueMember = "Name";

            // The loaded profile stays shown under its name, with its unsaved edits. When no profile
            // is loaded yet, or its name is gone, the first profile is shown, and a loaded profile
            // is then replaced by it below.
            int shownIndex = CurrentProfile == null ? -1 : AllProfiles.FindIndex(profileInt => CurrentProfile.Name.Equals(profileInt.Name));
            // When the name is not found, FindIndex gives -1 and Math.Max turns it into 0, the
            // first profile.
            ProfileComboBox.SelectedIndex = Math.Max(0, shownIndex);

            // Reads the shown profile without a count check, so an empty profile list throws here.
            ProfileNameAndCreateDateLabel.Text = (AllProfiles[Math.Max(0, shownIndex)]).Description;

			// Cleared before the handler call below so that call is not swallowed; when no profile
			// was loaded yet, the caller loads the selection itself, as the timer tick does.
			_stopSelectedIndexChangedEvent = false;
            if (CurrentProfile != null && shownIndex < 0)
                ProfileComboBox_SelectedIndexChanged(ProfileComboBox, EventArgs.Empty);
        }
    }
}
