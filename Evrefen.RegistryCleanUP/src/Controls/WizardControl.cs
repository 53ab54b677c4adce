/*
 * Runs a step-by-step registry maintenance wizard. The user toggles option buttons for analysis
 * with cleaning, defragmentation and a Windows restart, then presses start. The start handler
 * btnStartWizard_Click is the single dispatcher of a state machine held in _wizardProcess. Each
 * step method sets the next state and then does one of two things: it starts background work whose
 * completion event re-enters the dispatcher, or, when its option is off, it re-enters the
 * dispatcher at once. The run goes NotSet, analysis, cleaning, defragmentation, restart and back
 * to NotSet, and option clicks count only while the state is NotSet.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Registry;
using Evrefen.RegistryCleanUP.Forms;
using Evrefen.RegistryCleanUP.Properties;
using Evrefen.RegistryCleanUP.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.RegistryCleanUP.Controls
{
    public partial class WizardControl : UserControl
    {
        /// <summary>
        /// Host frame that supplies the app settings, main form, restore-point flag, scan exception
        /// list and backup files, and raises the culture-change and main-form-closing events
        /// handled here.
        /// </summary>
        private readonly IFrame _frame;

        /// <summary>
        /// Backing field for the RegScan property; Frame_MainFormClosing tests this field directly
        /// so that closing never creates a scanner just to stop it.
        /// </summary>
        private RegScan _regScan;
        private Defragment _defrag;

        /// <summary>
        /// Current wizard step; NotSet means idle, and it is the only state in which the option
        /// buttons react to clicks.
        /// </summary>
        private WizardProgress _wizardProcess;

        public event EventHandler StartWizard;

        protected virtual void OnStartWizard(EventArgs e)
        {
            // The handler is copied to a local before the null test, so a handler removed between
            // the test and the call cannot make the call hit null.
            var myEvent = StartWizard;
            if (myEvent != null)
            {
                myEvent(this, e);
            }
        }

        public event EventHandler EndWizard;

        protected virtual void OnEndWizard(EventArgs e)
        {
            var myEvent = EndWizard;
            if (myEvent != null)
            {
                myEvent(this, e);
            }
        }

        /// <summary>
        /// Creates the scanner on first use and subscribes its completion and error handlers once,
        /// at creation.
        /// </summary>
        private RegScan RegScan
        {
            get
            {

                if (_regScan == null)
                {
                    _regScan = new RegScan();

                    _regScan.ScanIsDone += RegScan_ScanIsDone;
                    _regScan.RegistryAnalyseException += RegScan_RegistryAnalyseException;
                }
                return _regScan;
            }
        }
        /// <summary>
        /// Same lazy pattern as RegScan; the setter stores the value as given, and the getter
        /// subscribes handlers only to instances it creates itself.
        /// </summary>
        public Defragment Defragmentation
        {
            get
            {

                if (_defrag == null)
                {
                    _defrag = new Defragment();

                    _defrag.DefragException += Defragmentation_DefragException;
                    _defrag.DefragFinish += Defragmentation_DefragFinish;
                }
                return _defrag;

            }
            set { _defrag = value; }
        }

        public WizardControl(IFrame frame)
        {
            if (frame == null)
            {
                Trace.WriteLine(null, TraceLevel.Info, "frame variable is null", GetType().Name);
            }

            _frame = frame;
            _frame.CultureChanged += SetDefaultTexts;
            _frame.MainFormClosing += Frame_MainFormClosing;
            Evrefen.Controls.Forms.Themes.ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;



            _wizardProcess = WizardProgress.NotSet;

            // InitializeComponent must run before the next two calls, because both write to
            // controls it creates.
            InitializeComponent();
            SetDefaultTexts(null, null);
            ThemeManager_SchemeChanged(null, null);
        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            BackColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.ClientBackColor;
            pnlAction.BackColor = this.BackColor;
            borderPanel1.BackColor = this.BackColor;

        }

        /// <summary>
        /// Runs at construction and on every culture change; on a change it also puts the status
        /// label back to the not-started text, whatever step is running, with the app display name
        /// filling the format placeholder.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            cptRegistryWizard.Text = strings.WizardHeader;
            lblStatus.Text = string.Format(strings.WizardNotStarted, _frame.AppSettings.AppDisplayName);

            btnRegistryAnalysis.Text = strings.WizardRegistryAnalysis;
            btnDefragmentation.Text = strings.WizardRegistryDefrag;
            btnWindowsRestart.Text = strings.WizardWindowsRestart;
            btnStartWizard.Text = strings.WizardStartWizard;
            cptAction.Text = strings.Actions;
            lblWizardDescription.Text = strings.WizardHeaderDescription;
        }

        private void btnRegistryAnalysis_Click(object sender, EventArgs e)
        {
            // While a run is in progress the click is dropped, so the choices cannot change
            // mid-run.
            if (_wizardProcess != WizardProgress.NotSet)
            {
                return;
            }
            OptionButtonIsPressed_Changed(sender, e);
            CheckEnableStartWizardButton();

            // Break_32 marks a chosen option and Stop_32 a skipped one; ResetOptionButtons uses
            // the same pairing.
            btnRegistryAnalysis.Image = btnRegistryAnalysis.IsPressed ? Properties.Resources.Break_32 : Properties.Resources.Stop_32;
        }

        private void btnDefragmentation_Click(object sender, EventArgs e)
        {
            if (_wizardProcess != WizardProgress.NotSet)
            {
                return;
            }
            OptionButtonIsPressed_Changed(sender, e);
            CheckEnableStartWizardButton();

            // Restart follows defragmentation: pressing defragmentation enables restart, and
            // releasing it also releases and disables restart and gives it the skipped image.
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
            if (_wizardProcess != WizardProgress.NotSet)
            {
                return;
            }
            // Confirmation is asked only when switching restart on; No is the default button, and
            // answering No leaves the button untouched.
            if (!btnWindowsRestart.IsPressed)
            {
                if (MessageBox.Show(this, strings.RestartWarning, strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
            }

            OptionButtonIsPressed_Changed(sender, e);
            CheckEnableStartWizardButton();
            btnWindowsRestart.Image = btnWindowsRestart.IsPressed ? Properties.Resources.Break_32 : Properties.Resources.Stop_32;
        }

        /// <summary>
        /// Flips IsPressed on a RibbonButton sender and ignores any other sender; static, so it
        /// touches no field.
        /// </summary>
        private static void OptionButtonIsPressed_Changed(object sender, EventArgs e)
        {
            if (sender is Evrefen.Controls.Ribbon.RibbonButton)
            {
                ((Evrefen.Controls.Ribbon.RibbonButton)sender).IsPressed = !((Evrefen.Controls.Ribbon.RibbonButton)sender).IsPressed;
            }
        }

        /// <summary>
        /// Entered by the user's click and re-entered by the step methods and completion handlers
        /// after they set the state. Each entry disables the start button, shows the marquee bar
        /// and resets the status font and colour before acting on the current state.
        /// </summary>
        private void btnStartWizard_Click(object sender, EventArgs e)
        {
            btnStartWizard.Enabled = false;

            pgbProgress.Visible = true;

            lblStatus.Font = new Font(lblStatus.Font, FontStyle.Regular);
            lblStatus.ForeColor = SystemColors.ControlText;

            switch (_wizardProcess)
            {
                case WizardProgress.NotSet:
                    // Refreshes the option images from the current choices, replacing the Play_32
                    // or Finish_32 images left from an earlier run.
                    ResetOptionButtons();
                    //first create restorepoint - the assistant is called from other modules
                    if (!_frame.IsRestorePointCreated)
                    {
                        // The wait form is shown modeless, and DoEvents lets it paint before
                        // RestorePoint.Create blocks the UI thread; finally closes it whether or
                        // not creation threw.
                        FormRestorePoint waitForm = null;
                        try
                        {
                            waitForm = new FormRestorePoint();
                            waitForm.Show(_frame.Form);
                            Application.DoEvents();

                            RestorePoint.Create(string.Format("{0} {1}", strings.WizardHeader, _frame.AppSettings.AppDisplayName), RestorePointType.ModifySettings);

                            // mark as created, avoid to call this next time here
                            _frame.IsRestorePointCreated = true;
                        }
                        catch (Exception ex)
                        {
                            // A failed restore point is only traced; the flag stays false, so the
                            // next run tries again, and this run goes on to the analysis.
                            Trace.WriteLine(this, TraceLevel.Warning, ex);
                        }
                        finally
                        {
                            if (waitForm != null)
                            {
                                waitForm.Close();
                            }
                        }
                    }
                    lblStatus.Text = strings.WizardAnalysis;
                    RegistryAnalysis();
                    break;

                // Reached from RegScan_ScanIsDone once the scan has finished.
                case WizardProgress.AnalysisFinish:
                    RegistryCleaning();
                    break;

                case WizardProgress.RegistryCleaningFinish:
                    lblStatus.Text = strings.WizardDefrag;
                    RegistryDefragmentation();
                    break;

                // Reached when defragmentation finished or was skipped. With restart off,
                // WindowsRestart re-enters the dispatcher, whose WindowsRestart case calls
                // AssistantFinish. Control then returns here to call AssistantFinish again, hide
                // the bar and set the finish text, ending in NotSet.
                case WizardProgress.DefragmentationFinish:
                    WindowsRestart();
                    AssistantFinish();
                    pgbProgress.Visible = false;
                    lblStatus.Text = strings.WizardFinish;
                    break;

                // Only reached by the re-entry from WindowsRestart when the restart option is off.
                case WizardProgress.WindowsRestart:
                    AssistantFinish();
                    _wizardProcess = WizardProgress.NotSet;
                    break;
            }

        }

        /// <summary>
        /// A run needs analysis or defragmentation chosen; restart alone never enables start.
        /// </summary>
        private void CheckEnableStartWizardButton()
        {
            if (btnDefragmentation.IsPressed || btnRegistryAnalysis.IsPressed)
            {
                btnStartWizard.Enabled = true;
            }
            else
            {
                btnStartWizard.Enabled = false;
            }
        }

        /// <summary>
        /// With analysis on, the scan starts and the dispatcher resumes from ScanIsDone. With it
        /// off, the state jumps to RegistryCleaningFinish, so the re-entry goes straight to
        /// defragmentation and skips cleaning.
        /// </summary>
        private void RegistryAnalysis()
        {
            _wizardProcess = WizardProgress.AnalysisStarted;
            if (btnRegistryAnalysis.IsPressed)
            {
                RegScan.Start(Registry.Data.Category.GetCategories(), _frame.UserSettings.CultureInfo, _frame.ScanExceptionList);
                btnRegistryAnalysis.Image = Properties.Resources.Play_32;
            }
            else
            {
                _wizardProcess = WizardProgress.RegistryCleaningFinish;
                btnStartWizard_Click(null, EventArgs.Empty);
                return;
            }
        }
        private void RegistryCleaning()
        {
            _wizardProcess = WizardProgress.RegistryCleaningFinish;

            if (btnRegistryAnalysis.IsPressed)
            {
                // Found errors are written to a fresh backup file before DeleteErrors removes
                // them; swapping the two calls would delete entries without a copy.
                RegScan.BackupErrors(_frame.CreateRegistryBackupFile(BackupTypes.Normal), BackupTypes.Normal);
                RegScan.DeleteErrors();

                btnRegistryAnalysis.Image = Properties.Resources.Finish_32;
            }

            // Runs whether or not analysis was on; with RegistryCleaningFinish set, the dispatcher
            // moves on to defragmentation at once.
            btnStartWizard_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// With defragmentation on, it starts and the run resumes from DefragFinish; with it off,
        /// the state becomes DefragmentationFinish and the dispatcher is re-entered.
        /// </summary>
        private void RegistryDefragmentation()
        {
            _wizardProcess = WizardProgress.DefragmentationStarted;
            if (btnDefragmentation.IsPressed)
            {
                btnDefragmentation.Image = Properties.Resources.Play_32;
                Defragmentation.Start(_frame.UserSettings.CultureInfo);
            }
            else
            {
                _wizardProcess = WizardProgress.DefragmentationFinish;
                btnStartWizard_Click(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// With restart on, Windows is restarted and the main form is closed, and the caller's
        /// DefragmentationFinish case still runs afterwards; with it off, the re-entry lands in the
        /// WindowsRestart case.
        /// </summary>
        private void WindowsRestart()
        {
            _wizardProcess = WizardProgress.WindowsRestart;
            if (btnWindowsRestart.IsPressed)
            {
                Windows.Restart();
                _frame.Form.Close();
            }
            else
            {
                btnStartWizard_Click(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Re-enables every button and returns to NotSet, so options can change and a new run can
        /// start; the finish text is shown in bold green.
        /// </summary>
        private void AssistantFinish()
        {
            btnDefragmentation.Enabled = true;
            btnRegistryAnalysis.Enabled = true;
            btnStartWizard.Enabled = true;
            btnWindowsRestart.Enabled = true;

            _wizardProcess = WizardProgress.NotSet;

            lblStatus.ForeColor = Color.Green;
            lblStatus.Font = new Font(lblStatus.Font, FontStyle.Bold);
            lblStatus.Text = strings.WizardFinish;
        }

        private void ResetOptionButtons()
        {
            btnRegistryAnalysis.Image = btnRegistryAnalysis.IsPressed ? Properties.Resources.Break_32 : Properties.Resources.Stop_32;
            btnDefragmentation.Image = btnDefragmentation.IsPressed ? Properties.Resources.Break_32 : Properties.Resources.Stop_32;
            btnWindowsRestart.Image = btnWindowsRestart.IsPressed ? Properties.Resources.Break_32 : Properties.Resources.Stop_32;
        }

        private void RegScan_ScanIsDone(object sender, EventArgs e)
        {
            // The scan ends on its own thread; the wizard goes on on the UI thread.
            if (InvokeRequired)
            {
                // BeginInvoke queues this same handler with the same arguments and returns at
                // once; on the UI thread InvokeRequired is false and the state moves on.
                BeginInvoke(new EventHandler(RegScan_ScanIsDone), sender, e);
                return;
            }
            _wizardProcess = WizardProgress.AnalysisFinish;
            btnStartWizard_Click(sender, e);
        }

        /// <summary>
        /// Marks defragmentation finished and re-enters the dispatcher, which runs the restart
        /// step.
        /// </summary>
        private void Defragmentation_DefragFinish(object sender, EventArgs e)
        {
            _wizardProcess = WizardProgress.DefragmentationFinish;
            btnDefragmentation.Image = Properties.Resources.Finish_32;
            btnStartWizard_Click(sender, e);
        }

        /// <summary>
        /// Stops a scan only if one was created. Reading Defragmentation creates a Defragment
        /// instance if none exists. A user close during defragmentation is cancelled with a
        /// message, while closes for other reasons go ahead.
        /// </summary>
        private void Frame_MainFormClosing(object sender, FormClosingEventArgs e)
        {
            if (_regScan != null)
            {
                RegScan.Stop();
            }

            if (e.CloseReason == CloseReason.UserClosing && Defragmentation.IsRunning)
            {
                e.Cancel = true;
                MessageBox.Show(this, strings.WaitForEndOfDefrag, strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Scan errors are only traced at Info level; the wizard keeps going.
        /// </summary>
        private void RegScan_RegistryAnalyseException(object sender, RegistryExceptionEventArgs e)
        {
            Trace.WriteLine(this, TraceLevel.Info, "Registry Assistant Analysis");
            Trace.WriteLine(this, TraceLevel.Info, e.RegKey.ToString());
            Trace.WriteLine(this, TraceLevel.Info, e.RegistryException);
        }

        private void Defragmentation_DefragException(object sender, RegistryExceptionEventArgs e)
        {
            Trace.WriteLine(this, TraceLevel.Info, "Registry Assistant Defrag");
            Trace.WriteLine(this, TraceLevel.Info, e.RegistryException);
        }
        /// <summary>
        /// Each value is a distinct bit, but the code only tests states for equality, in the switch
        /// and in the idle checks.
        /// </summary>
        private enum WizardProgress : byte
        {
            NotSet = 0, AnalysisStarted = 1, AnalysisFinish = 2, RegistryCleaningFinish = 4, DefragmentationStarted = 8, DefragmentationFinish = 16, WindowsRestart = 32
        }
    }
}
