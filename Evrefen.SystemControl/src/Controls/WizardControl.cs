/*
 * Drives a wizard that runs up to three registry steps in order: analysis with cleaning,
 * defragmentation, and a Windows restart, each chosen by toggling a ribbon button. The private
 * _wizardProcess field is the shared state. btnStartWizard_Click reads it and dispatches to the
 * next step, and each step method writes its own state before acting. The scan and the
 * defragmentation start their work and the wizard advances only when their completion events set
 * the finished state and re-enter btnStartWizard_Click. Skipped steps set the next state and
 * re-enter it directly, and AssistantFinish puts the state back to NotSet at the end.
 */
using System;
using Evrefen.Common;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using System.Drawing;
using Evrefen.SystemControl.Forms;
using Evrefen.Registry;
using Evrefen.Controls.Forms.Themes;
using Trace = Evrefen.Common.Trace;


namespace Evrefen.SystemControl.Controls
{
    public partial class WizardControl : UserControl
    {
        /// <summary>
        /// Values are powers of two, but the code compares them one at a time and never combines
        /// them. AnalysisStarted and DefragmentationStarted mark a step waiting for its completion
        /// event and fall into the default case of btnStartWizard_Click.
        /// </summary>
        private enum WizardProgress : byte
        {
            NotSet = 0,
            AnalysisStarted = 1,
            AnalysisFinish = 2,
            RegistryCleaningFinish = 4,
            DefragmentationStarted = 8,
            DefragmentationFinish = 16,
            WindowsRestart = 32
        }

        public event EventHandler StartWizard;
        public event EventHandler EndWizard;

        /// <summary>
        /// Host frame that supplies settings, the main form, the restore-point flag, backup files
        /// and the scan exception list; the constructor dereferences it.
        /// </summary>
        private IFrame _frame;
        private RegScan _regScan;
        private Defragment _defrag;

        private WizardProgress _wizardProcess;

        #region Public Methods

        /// <summary>
        /// Copies the delegate to a local before the null check, so a subscriber removed between
        /// the check and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnStartWizard(EventArgs e)
        {
            EventHandler hh = StartWizard;
            if (null != hh)
                hh(this, e);
        }

        /// <summary>
        /// Same local-copy pattern as OnStartWizard.
        /// </summary>
        protected virtual void OnEndWizard(EventArgs e)
        {
            EventHandler hh = EndWizard;
            if (null != hh)
                hh(this, e);
        }
        
        #endregion

        #region Properties

        /// <summary>
        /// Creates the scanner on first read and attaches its completion and exception handlers at
        /// that moment; an instance assigned through the setter gets no handlers from here.
        /// Assigning null stops and disposes the current scanner, so the next read builds a fresh
        /// one.
        /// </summary>
        private RegScan RegScan 
        {
            get
            {
                if (null == _regScan)
                {
                    _regScan = new RegScan();
                    _regScan.ScanIsDone += new EventHandler(RegScan_ScanIsDone);
                    _regScan.RegistryAnalyseException += new EventHandler<Common.RegistryLib.RegistryExceptionEventArgs>(RegScan_RegistryAnalyseException);
                }
                return _regScan;
            }
            set
            {
                if (null != _regScan && null == value)
                {
                    _regScan.Stop();
                    _regScan.Dispose();
                }
                _regScan = value;
            }
        }

        /// <summary>
        /// Lazily builds the defragmenter and wires its finish and exception events on first read;
        /// the setter only replaces the field.
        /// </summary>
        public Defragment Defragmentation
        {
            get
            {
                if (null == _defrag)
                {
                    _defrag = new Defragment();
                    _defrag.DefragException += new EventHandler<Common.RegistryLib.RegistryExceptionEventArgs>(Defragmentation_DefragException);
                    _defrag.DefragFinish += new EventHandler(Defragmentation_DefragFinish);
                }
                return _defrag;
            }
            set
            {
                _defrag = value;
            }
        }
        #endregion

        #region Constructor
        
        /// <summary>
        /// Event subscriptions come before InitializeComponent, but SetDefaultTexts and the theme
        /// handler are called after it because both write to designer-created controls.
        /// SchemeChanged is subscribed on the ThemeManager type itself, not on an instance.
        /// </summary>
        public WizardControl(IFrame frame)
        {
            if (frame == null)
            {
                Trace.WriteLine(null, TraceLevel.Info, "frame variable is null", this.GetType().Name);
            }

            _frame = frame;
            _frame.CultureChanged += new EventHandler(SetDefaultTexts);
            _frame.MainFormClosing += new FormClosingEventHandler(Frame_MainFormClosing);
            ThemeManager.SchemeChanged += new EventHandler(ThemeManager_SchemeChanged);

            _wizardProcess = WizardProgress.NotSet;

            InitializeComponent();
            SetDefaultTexts(null, null);
            ThemeManager_SchemeChanged(null, null);
        }
        #endregion

        #region Private Methods
        
        /// <summary>
        /// Runs at construction and on every culture change of the frame. It also rewrites
        /// lblStatus with the not-started text, so a culture change during a run replaces the
        /// current status message.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            cptRegistryWizard.Text = Resources.strings.WizardHeader;
            lblStatus.Text = string.Format(Resources.strings.WizardNotStarted, _frame.AppSettings.AppDisplayName);
            btnRegistryAnalysis.Text = Resources.strings.WizardRegistryAnalysis;
            btnDefragmentation.Text = Resources.strings.WizardRegistryDefrag;
            btnWindowsRestart.Text = Resources.strings.WizardWindowsRestart;
            btnStartWizard.Text = Resources.strings.WizardStartWizard;
            cptAction.Text = Resources.strings.Actions;
            lblWizardDescription.Text = Resources.strings.WizardHeaderDescription;
        }

        /// <summary>
        /// The designer leaves both panels Transparent; here they get the theme's client back
        /// colour explicitly, so they match the control after each scheme change.
        /// </summary>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            BackColor = ThemeManager.ColorSettings.ClientBackColor;

            borderPanel1.BackColor = BackColor;
            pnlAction.BackColor = BackColor;
        }

        /// <summary>
        /// Each option click flips IsPressed, recomputes the start button, then shows Break_32 for
        /// selected and Stop_32 for deselected. IsPressed is read after the toggle, so it reflects
        /// the new choice.
        /// </summary>
        private void btnRegistryAnalysis_Click(object sender, EventArgs e)
        {   // Registry Analysis and cleaning
            if (_wizardProcess != WizardProgress.NotSet)    // if wizard is started, do not enable or disable any more option
                return;

            OptionButtonIsPressed_Changed(sender, e);
            CheckEnableStartWizardButton();

            if (btnRegistryAnalysis.IsPressed)
                btnRegistryAnalysis.Image = Properties.Resources.Break_32;
            else
                btnRegistryAnalysis.Image = Properties.Resources.Stop_32;
        }

        /// <summary>
        /// Restart can only be chosen together with defragmentation. Deselecting defragmentation
        /// also deselects and disables restart, and selecting it again re-enables restart but
        /// leaves it unpressed.
        /// </summary>
        private void btnDefragmentation_Click(object sender, EventArgs e)
        {
            if (_wizardProcess != WizardProgress.NotSet)    // if wizard is started, do not enable or disable any more option
                return;

            OptionButtonIsPressed_Changed(sender, e);
            CheckEnableStartWizardButton();

            if (btnDefragmentation.IsPressed)
            {
                btnDefragmentation.Image = Properties.Resources.Break_32;
                btnWindowsRestart.Enabled = true;
            }
            else
            {
                btnDefragmentation.Image = Properties.Resources.Stop_32;
                btnWindowsRestart.IsPressed = false;
                btnWindowsRestart.Enabled = false;
                btnWindowsRestart.Image = Properties.Resources.Stop_32;
            }
        }

        private void btnWindowsRestart_Click(object sender, EventArgs e)
        {
            if (_wizardProcess != WizardProgress.NotSet)    // if wizard is started, do not enable or disable any more option
                return;

            // IsPressed still holds the old value here, so false means the user is about to select
            // restart. That case needs a Yes on the warning, and No returns before anything is
            // toggled.
            if (!btnWindowsRestart.IsPressed)
            {
                if (MessageBox.Show(this, Resources.strings.RestartWarning, Resources.strings.Question, 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }

            OptionButtonIsPressed_Changed(sender, e);
            CheckEnableStartWizardButton();

            if (btnWindowsRestart.IsPressed)
                btnWindowsRestart.Image = Properties.Resources.Break_32;
            else
                btnWindowsRestart.Image = Properties.Resources.Stop_32;
        }

        /// <summary>
        /// Toggles IsPressed on a RibbonButton sender; any other sender, including null, is
        /// ignored.
        /// </summary>
        private void OptionButtonIsPressed_Changed(object sender, EventArgs e)
        {
            if ((sender as Evrefen.Controls.Ribbon.RibbonButton) != null)
            {
                (sender as Evrefen.Controls.Ribbon.RibbonButton).IsPressed = !(sender as Evrefen.Controls.Ribbon.RibbonButton).IsPressed;
            }
        }

        private void btnStartWizard_Click(object sender, EventArgs e)
        { // To ensure all data is stored we store here status of our wizard process
            // Runs for the user's click and for every internal re-entry, so each step briefly
            // disables the button and shows the marquee bar. The regular font undoes the bold set
            // by AssistantFinish.
            btnStartWizard.Enabled = false;
            pgbProgress.Visible = true;
            Font font = new Font(lblStatus.Font, FontStyle.Regular);
            lblStatus.Font = font;
            lblStatus.ForeColor = SystemColors.ControlText;

            switch (_wizardProcess)
            {
                case WizardProgress.NotSet:
                    // Images are refreshed from the current selection, so Play_32 and Finish_32
                    // marks from a previous run disappear.
                    ResetOptionButtons();
                    // The restore point is created once per frame. On failure the exception is
                    // traced as a warning, the flag stays false and the wizard continues, so the
                    // next run tries again.
                    if (!_frame.IsRestorePointCreated)
                    {
                        FormRestorePoint restorePointForm = null;
                        try
                        {   // create restore point in advance for wizard
                            restorePointForm = new FormRestorePoint();
                            restorePointForm.Show(_frame.Form);
                            // Lets the restore-point form paint before the RestorePoint.Create
                            // call runs.
                            Application.DoEvents();
                            RestorePoint.Create(string.Format("{0} {1}", Resources.strings.WizardHeader, _frame.AppSettings.AppDisplayName), RestorePointType.ModifySettings);
                            _frame.IsRestorePointCreated = true;
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(this, TraceLevel.Warning, ex);
                        }
                        finally
                        {
                            // Closes the progress form whether creation succeeded or threw.
                            if (null != restorePointForm)
                                restorePointForm.Close();
                        }
                    }

                    lblStatus.Text = Resources.strings.WizardAnalysis;
                    RegistryAnalysis();
                    break;
                
                case WizardProgress.AnalysisFinish:
                    RegistryCleaning();
                    break;
                
                case WizardProgress.RegistryCleaningFinish:
                    lblStatus.Text = Resources.strings.WizardDefrag;
                    RegistryDefragmentation();
                    break;
                
                // WindowsRestart sets the WindowsRestart state. Without restart it re-enters this
                // method, whose WindowsRestart case runs AssistantFinish and resets the state.
                // Control then returns here, AssistantFinish runs again and the marquee bar is
                // hidden.
                case WizardProgress.DefragmentationFinish:
                    WindowsRestart();
                    AssistantFinish();
                    pgbProgress.Visible = false;
                    lblStatus.Text = Resources.strings.WizardFinish;
                    break;

                case WizardProgress.WindowsRestart:
                    AssistantFinish();
                    _wizardProcess = WizardProgress.NotSet;
                    break;

                // AnalysisStarted and DefragmentationStarted land here: a step is running, and its
                // completion event will advance the wizard.
                default:
                    break;
            }
        }

        /// <summary>
        /// Only analysis and defragmentation count, so selecting restart alone cannot enable the
        /// start button.
        /// </summary>
        private void CheckEnableStartWizardButton()
        {   // enables our wizard button only if at least one action is selected
            if (btnDefragmentation.IsPressed || btnRegistryAnalysis.IsPressed)
                btnStartWizard.Enabled = true;
            else
                btnStartWizard.Enabled = false;
        }

        /// <summary>
        /// Example: with analysis deselected and defragmentation selected, the state jumps to
        /// RegistryCleaningFinish and the re-entered click goes straight to the defragmentation
        /// case, skipping cleaning.
        /// </summary>
        private void RegistryAnalysis()
        {   // prepares and calls registry analysis if this option is selected in wizard
            _wizardProcess = WizardProgress.AnalysisStarted;
            if (btnRegistryAnalysis.IsPressed)
            {   // if analysis of registry is selected start with regscan, else start with defragmentation
                // The wizard continues only when RegScan_ScanIsDone sets AnalysisFinish and
                // re-enters the dispatcher. Play_32 marks the step as running.
                RegScan.Start(Registry.Data.Category.GetCategories(), _frame.UserSettings.CultureInfo, _frame.ScanExceptionList);
                btnRegistryAnalysis.Image = Properties.Resources.Play_32;
            }
            else
            {   // if regscan is not checked, check defrag
                _wizardProcess = WizardProgress.RegistryCleaningFinish;
                btnStartWizard_Click(null, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// The state is set before the re-entry so the dispatch lands on the defragmentation case.
        /// The found errors are written to a new Normal backup file before DeleteErrors removes
        /// them.
        /// </summary>
        private void RegistryCleaning()
        {
            _wizardProcess = WizardProgress.RegistryCleaningFinish;
            if (btnRegistryAnalysis.IsPressed)
            {
                RegScan.BackupErrors(_frame.CreateRegistryBackupFile(BackupTypes.Normal), BackupTypes.Normal);
                RegScan.DeleteErrors();
                btnRegistryAnalysis.Image = Properties.Resources.Finish_32;
            }
            btnStartWizard_Click(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Works like RegistryAnalysis: a selected defragmentation waits for
        /// Defragmentation_DefragFinish. Otherwise the state is set to DefragmentationFinish and
        /// the wizard moves on at once.
        /// </summary>
        private void RegistryDefragmentation()
        {   // prepares and calls registry defragmentation if this option is selected in wizard
            _wizardProcess = WizardProgress.DefragmentationStarted;
            if (btnDefragmentation.IsPressed)
            {
                btnDefragmentation.Image = Properties.Resources.Play_32;
                Defragmentation.Start(_frame.UserSettings.CultureInfo);
            }
            else
            {
                _wizardProcess = WizardProgress.DefragmentationFinish;
                btnStartWizard_Click(null, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// When restart is selected, the system restart is requested and the main form is closed;
        /// the caller still runs AssistantFinish afterwards.
        /// </summary>
        private void WindowsRestart()
        {   // restart is called if option is selected
            _wizardProcess = WizardProgress.WindowsRestart;
            if (btnWindowsRestart.IsPressed)
            {
                Windows.Restart();
                _frame.Form.Close();
            }
            else
            {
                btnStartWizard_Click(null, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Re-enables all option buttons and the start button and shows the finished text in bold
        /// green. Returning to NotSet lets the option buttons respond to clicks again.
        /// </summary>
        private void AssistantFinish()
        {
            btnDefragmentation.Enabled = true;
            btnRegistryAnalysis.Enabled = true;
            btnStartWizard.Enabled = true;
            btnWindowsRestart.Enabled = true;
            _wizardProcess = WizardProgress.NotSet;
            lblStatus.ForeColor = Color.Green;
            Font font = new Font(lblStatus.Font, FontStyle.Bold);
            lblStatus.Font = font;
            lblStatus.Text = Resources.strings.WizardFinish;
        }

        private void ResetOptionButtons()
        {
            if (btnRegistryAnalysis.IsPressed)
                btnRegistryAnalysis.Image = Properties.Resources.Break_32;
            else
                btnRegistryAnalysis.Image = Properties.Resources.Stop_32;
            if (btnDefragmentation.IsPressed)
                btnDefragmentation.Image = Properties.Resources.Break_32;
            else
                btnDefragmentation.Image = Properties.Resources.Stop_32;
            if (btnWindowsRestart.IsPressed)
                btnWindowsRestart.Image = Properties.Resources.Break_32;
            else
                btnWindowsRestart.Image = Properties.Resources.Stop_32;
        }

        /// <summary>
        /// Completion handler for the scan: records AnalysisFinish and re-enters the dispatcher,
        /// which moves on to cleaning.
        /// </summary>
        private void RegScan_ScanIsDone(object sender, EventArgs e)
        {
            _wizardProcess = WizardProgress.AnalysisFinish;
            btnStartWizard_Click(sender, e);
        }

        /// <summary>
        /// Marks the defragmentation step finished in both the state and the image, then lets the
        /// dispatcher run the restart and finish steps.
        /// </summary>
        private void Defragmentation_DefragFinish(object sender, EventArgs e)
        {
            _wizardProcess = WizardProgress.DefragmentationFinish;
            btnDefragmentation.Image = Properties.Resources.Finish_32;
            btnStartWizard_Click(sender, e);
        }

        /// <summary>
        /// Reading RegScan and Defragmentation here creates either object if it does not exist yet.
        /// Closing is cancelled while defragmentation runs, with a message asking the user to wait;
        /// a scan is simply stopped.
        /// </summary>
        private void Frame_MainFormClosing(object sender, FormClosingEventArgs e)
        {
            RegScan.Stop();

            if (Defragmentation.IsRunning)
            {
                e.Cancel = true;
                MessageBox.Show(this, Resources.strings.WaitForEndOfDefrag, Resources.strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Scan errors are only traced at Info level, with the key and the exception; the handler
        /// does not change the wizard state.
        /// </summary>
        private void RegScan_RegistryAnalyseException(object sender, Common.RegistryLib.RegistryExceptionEventArgs e)
        {
            Trace.WriteLine(this, TraceLevel.Info, "Registry Assistant Analysis");
            Trace.WriteLine(this, TraceLevel.Info, e.RegKey.ToString());
            Trace.WriteLine(this, TraceLevel.Info, e.RegistryException);
        }

        /// <summary>
        /// Defragmentation errors are traced the same way, without the key.
        /// </summary>
        private void Defragmentation_DefragException(object sender, Common.RegistryLib.RegistryExceptionEventArgs e)
        {
            Trace.WriteLine(this, TraceLevel.Info, "Registry Assistant Defrag");
            Trace.WriteLine(this, TraceLevel.Info, e.RegistryException);
        }

        #endregion
    }
}
