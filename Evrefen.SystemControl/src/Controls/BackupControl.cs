/*
 * Defines the wizard step and registry-clear enums and a backup page that lists profiles, starts a
 * backup and shows its progress. Profiles, the current profile and the worker come from the
 * BackupBaseControl base. Load calls FillProfiles, and the start button calls StartBackup, which
 * stores the chosen profile as CurrentProfile and reads a worker for it. The worker's Progress,
 * Finish and CriticalError events are moved onto the UI thread before they touch the bar, the
 * status label or the button, and Finish also raises BackupFinished. The back button passes the
 * Startup step to the base.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;

using Settings = Evrefen.SystemControl.Properties.Settings;
using Evrefen.Common;
using Evrefen.Registry.Data;
using Evrefen.Controls.Forms;
using Evrefen.Registry;
using Evrefen.SysBackup;
using Evrefen.SysBackup.Data;
using Microsoft.Win32;
using Evrefen.FileSystem;
using Evrefen.Lima;
using Evrefen.Tweak;

namespace Evrefen.SystemControl.Controls
{
    /// <summary>
    /// Wizard steps; stored as a byte, Startup is 0 and the rest follow in declaration order, so
    /// reordering changes stored or compared values.
    /// </summary>
    [Serializable()]public enum BackupControlStep : byte
    {
        /// <summary>
        /// Startup, Start, SelectType and Target all hold 0, and each Configure name shares its
        /// step's value. A switch over this type can therefore use only one name per value, and
        /// ToString on such a value may return any of its names.
        /// </summary>
        Startup = 0,
        Backup,
        Restore,
        Profile,
        RestoreAction,
        ProfileManagement,
        Scheduler,
        // Names the start, profile and restore pages use for the same steps.
        Start = Startup,
        SelectType = Startup,
        Target = Startup,
        ConfigureBackup = Backup,
        ConfigureRestore = Restore,
        ConfigureProfiles = Profile,
        ConfigureImportExport = ProfileManagement,
        ConfigureScheduler = Scheduler
    }

    /// <summary>
    /// Ordered from nothing removed to everything removed; values are implicit, so inserting a
    /// member shifts the later ones.
    /// </summary>
    [Serializable()]public enum RegistryClearStatus : byte
    {
        NoKeyRemoved = 0,
        PartitionRemoved,
        CompleteRemoved
    }

    /// <summary>
    /// Backup step of the backup tool: picks a profile, runs the backup worker of the profile's drive
    /// (BackupOnDisk) and shows its progress; Back returns to the start page.
    /// </summary>
    public class BackupControl : BackupBaseControl
    {
        private Label lblHeader;
        private ComboBox cboProfiles;
        private Button btnStartBackup;
        private Button btnBack;
        private ProgressBar prgBackup;
        private Label lblStatus;

        /// <summary>
        /// Texts are applied here and again on every culture change from the frame. The profile
        /// list waits for Load, so the combo box stays empty until the control is first shown.
        /// </summary>
        public BackupControl(IFrame frame)
            : base(frame)
        {
            InitializeComponent();
            frame.CultureChanged += SetDefaultTexts;
            SetDefaultTexts(null, EventArgs.Empty);
            Load += (sender, e) => FillProfiles();
        }

        /// <summary>
        /// Returns the combo box itself, so a caller can change the selection that StartBackup
        /// reads.
        /// </summary>
        public ComboBox ProfileComboBox
        {
            get { return cboProfiles; }
        }

        /// <summary>
        /// Returns the status label itself; StartBackup and the worker handlers overwrite its text.
        /// </summary>
        public Label StatusLabel
        {
            get { return lblStatus; }
        }

        /// <summary>Raised when the worker has finished the backup.</summary>
        public event EventHandler BackupFinished;

        /// <summary>
        /// Items.Contains uses the profiles' Equals, so the earlier CurrentProfile stays selected
        /// only if the reloaded list holds an equal entry. Otherwise the first profile is selected.
        /// An empty list leaves nothing selected, and StartBackup then returns without a message.
        /// </summary>
        public void FillProfiles()
        {
            ReloadProfileLists();
            cboProfiles.Items.Clear();
            foreach (Profile profile in AllProfiles)
            {
                cboProfiles.Items.Add(profile);
            }
            if (CurrentProfile != null && cboProfiles.Items.Contains(CurrentProfile))
            {
                cboProfiles.SelectedItem = CurrentProfile;
            }
            else if (cboProfiles.Items.Count > 0)
            {
                cboProfiles.SelectedIndex = 0;
            }
        }

        public void StartBackup()
        {
            var profile = cboProfiles.SelectedItem as Profile;
            if (profile == null)
            {
                return;
            }
            CurrentProfile = profile;
            // The worker is cleared and read back only after CurrentProfile is set. When the read
            // gives null, the call ends with the unsupported-drive message, nothing subscribed and
            // the button still enabled.
            BackupRestoreWorker = null;
            var worker = BackupRestoreWorker;
            if (worker == null)
            {
                lblStatus.Text = string.Format(Resources.strings.NotSupportedBackupDrive, profile.BackupDrive);
                return;
            }
            // Handlers are attached to each worker this method obtains. The button stays disabled
            // until Finish or CriticalError arrives.
            worker.Progress += Worker_Progress;
            worker.Finish += Worker_Finish;
            worker.CriticalError += Worker_CriticalError;
            btnStartBackup.Enabled = false;
            lblStatus.Text = Resources.strings.BackupStarted;
            worker.Start();
        }

        private void Worker_Progress(object sender, ProcessEventArgs e)
        {
            // Worker events may come from another thread, so the handler re-posts itself through
            // BeginInvoke, which queues the call and returns without waiting.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ProcessEventArgs>(Worker_Progress), sender, e);
                return;
            }
            // Maximum is raised to at least Minimum and Value is clamped into the range, because a
            // ProgressBar throws on a value outside it. For example, Minimum 0, Maximum 100 and
            // Value 130 shows 100.
            prgBackup.Minimum = e.Minimum;
            prgBackup.Maximum = Math.Max(e.Minimum, e.Maximum);
            prgBackup.Value = Math.Max(prgBackup.Minimum, Math.Min(prgBackup.Maximum, e.Value));
        }

        private void Worker_Finish(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Worker_Finish), sender, e);
                return;
            }
            // The page is updated before BackupFinished is raised, so subscribers see the finished
            // state.
            btnStartBackup.Enabled = true;
            prgBackup.Value = prgBackup.Maximum;
            lblStatus.Text = Resources.strings.BackupFinished;
            if (BackupFinished != null)
            {
                BackupFinished(this, e);
            }
        }

        private void Worker_CriticalError(object sender, EventArgs<Exception> e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<EventArgs<Exception>>(Worker_CriticalError), sender, e);
                return;
            }
            // Only the button and the status are restored: the progress bar keeps its last value
            // and BackupFinished is not raised. A null exception falls back to the generic error
            // text.
            btnStartBackup.Enabled = true;
            lblStatus.Text = e.Value == null ? Resources.strings.Error : e.Value.Message;
        }

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            lblHeader.Text = Resources.strings.BackupTool;
            btnStartBackup.Text = Resources.strings.StartBackup;
            btnBack.Text = Resources.strings.Back;
        }

        /// <summary>
        /// Fixed pixel layout. The two button lambdas are the only wiring, and Back passes the
        /// Startup step to the base class's OnControlChanged.
        /// </summary>
        private void InitializeComponent()
        {
            lblHeader = new Label { Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(690, 24), Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold) };
            cboProfiles = new ComboBox { Name = "cboProfiles", Location = new System.Drawing.Point(10, 44), Size = new System.Drawing.Size(400, 24), DropDownStyle = ComboBoxStyle.DropDownList };
            btnStartBackup = new Button { Name = "btnStartBackup", Location = new System.Drawing.Point(420, 42), Size = new System.Drawing.Size(180, 28) };
            prgBackup = new ProgressBar { Location = new System.Drawing.Point(10, 84), Size = new System.Drawing.Size(590, 20) };
            lblStatus = new Label { Name = "lblStatus", Location = new System.Drawing.Point(10, 114), Size = new System.Drawing.Size(690, 24) };
            btnBack = new Button { Name = "btnBack", Location = new System.Drawing.Point(10, 150), Size = new System.Drawing.Size(120, 28) };
            btnStartBackup.Click += (sender, e) => StartBackup();
            btnBack.Click += (sender, e) => OnControlChanged(new EventArgs<BackupControlStep>(BackupControlStep.Startup));
            Controls.AddRange(new Control[] { lblHeader, cboProfiles, btnStartBackup, prgBackup, lblStatus, btnBack });
            Name = "BackupControl";
        }
    }
}
