/*
 * Builds the main window in code and passes its service actions to a controller through public
 * events. The constructor creates the controls and a Frame bound to this form. It then reads the
 * unattended flag from the command line and sets the localized texts, which are rebuilt on every
 * culture change of the frame. Each client-area view is created by its property on first access,
 * added once to a shared panel and brought to the front on later visits, while the matching
 * registry button is marked pressed. When the form is first shown, it either starts the unattended
 * analysis or checks application protection and opens the wizard.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common.Settings;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Ribbon;
using Evrefen.Registry.Data;
using Evrefen.RegistryCleanUP.Controls;
using Evrefen.RegistryCleanUP.Resources;

namespace Evrefen.RegistryCleanUP.Forms
{
    /// <summary>
    /// Main window: a ribbon whose buttons switch the client area between the registry wizard,
    /// the analysis (categories and error list), the scan exceptions, the scheduler and the
    /// Windows tools, and whose service tab raises the events the controller handles.
    /// Started with /auto, it runs the analysis, cleans every error found and closes.
    /// </summary>
    public class FormMain : FormGlass
    {
        /// <summary>
        /// Width of every ribbon button. NewRibbonButton places button n at x = 3 + n * 102, so
        /// index 4 lands at 411. The group widths use the same step: five registry buttons give 5 *
        /// 102 + 6 = 516.
        /// </summary>
        private const int BUTTON_WIDTH = 100;

        /// <summary>
        /// Supplies the settings section, config path and log file name read by ShowStatusBar and
        /// ShowMenuProtokoll.
        /// </summary>
        private readonly Controller _controller;
        /// <summary>
        /// Created in the constructor after InitializeComponent. It is handed to every client view
        /// and to the protection dialog.
        /// </summary>
        private readonly Frame _frame;

        private RibbonControl rbcMain;
        private RibbonTab rbtRegistry;
        private RibbonTab rbtService;
        private RibbonGroup rbgRegistry;
        private RibbonGroup rbgService;
        private RibbonButton rbbWizard;
        private RibbonButton rbbAnalysis;
        private RibbonButton rbbScanExceptions;
        private RibbonButton rbbScheduler;
        private RibbonButton rbbWindowsTools;
        private RibbonButton rbbOptions;
        private RibbonButton rbbAppProtection;
        private RibbonButton rbbProtokoll;
        private RibbonButton rbbRegister;
        private RibbonButton rbbOrder;
        private RibbonButton rbbHomepage;
        private RibbonButton rbbUpdate;
        private RibbonButton rbbInfo;
        private RibbonButton rbbExit;
        private RibbonButton rbbAppPath;
        private RibbonButton rbbRegedit;
        private RibbonButton rbbSupport;
        private Panel pnlClient;
        private StatusStrip stbStatus;
        private ToolStripStatusLabel lblStatus;

        /// <summary>
        /// Backing fields for the lazily created views. Once created they are reused rather than
        /// rebuilt, so a view keeps its contents when the user switches back.
        /// </summary>
        private WizardControl _wizardControl;
        private AnalyseControl _analyseControl;
        private ScanExceptionControl _scanExceptionControl;
        private SchedulerControl _schedulerControl;
        private WindowsToolsControl _windowsToolsControl;

        /// <summary>
        /// Raised through Raise by the service-tab buttons. With no subscriber, a click does
        /// nothing beyond its own handler code.
        /// </summary>
        public event EventHandler OnExit;
        public event EventHandler OnShowFormOptions;
        public event EventHandler OnShowFormInfo;
        public event EventHandler OnShowProtokoll;
        public event EventHandler OnShowAppPath;
        public event EventHandler OnRegeditStart;
        public event EventHandler OnShowRegisterForm;
        public event EventHandler OnShowServicecenter;
        public event EventHandler OnShowEvrefenInWeb;
        public event EventHandler OnUpdaterStart;
        public event EventHandler OnShowOrderPage;

        public FormMain(Controller controller)
        {
            _controller = controller;
            InitializeComponent();
            // Must come before the following lines, which read AppSettings from the frame and
            // subscribe to its CultureChanged event.
            _frame = new Frame(this);
            // Compares every command-line argument, the program path included, with
            // SCHEDULE_AUTO_PARAM while ignoring case, so any casing of the switch enables
            // unattended mode.
            AutoMode = Array.Exists(Environment.GetCommandLineArgs(), arg => string.Equals(arg, Frame.SCHEDULE_AUTO_PARAM, StringComparison.OrdinalIgnoreCase));
            Text = _frame.AppSettings.AppDisplayName;
            _frame.CultureChanged += SetDefaultTexts;
            // Called once by hand so the texts are set before any culture change happens.
            SetDefaultTexts(null, EventArgs.Empty);
            // The first view is chosen on Shown rather than here, so the protection dialog gets a
            // visible owner and Close acts on a shown window.
            Shown += FormMain_Shown;
        }

        #region Properties

        public Frame Frame
        {
            get { return _frame; }
        }

        /// <summary>
        /// Unattended run (/auto): analysis, cleaning with backup, then the window closes.
        /// </summary>
        public bool AutoMode { get; set; }

        public WizardControl WizardControl
        {
            get
            {
                if (_wizardControl == null)
                {
                    _wizardControl = new WizardControl(_frame) { Dock = DockStyle.Fill };
                }
                return _wizardControl;
            }
        }

        /// <summary>
        /// The three handlers are attached only when the control is created, so the events never
        /// get duplicate subscriptions however often the property is read.
        /// </summary>
        public AnalyseControl AnalyseControl
        {
            get
            {
                if (_analyseControl == null)
                {
                    _analyseControl = new AnalyseControl(_frame) { Dock = DockStyle.Fill };
                    _analyseControl.EditScanExceptions += AnalyseControl_EditScanExceptions;
                    _analyseControl.AnalysisStarted += AnalyseControl_AnalysisStarted;
                    _analyseControl.AnalysisFinish += AnalyseControl_AnalysisFinish;
                }
                return _analyseControl;
            }
        }

        public ScanExceptionControl ScanExceptionControl
        {
            get
            {
                if (_scanExceptionControl == null)
                {
                    // Back and SaveChanges are wired once at creation, like the analysis events.
                    _scanExceptionControl = new ScanExceptionControl(_frame) { Dock = DockStyle.Fill };
                    _scanExceptionControl.Back += ScanExceptionControl_Back;
                    _scanExceptionControl.SaveChanges += ScanExceptionControl_SaveChanges;
                }
                return _scanExceptionControl;
            }
        }

        public SchedulerControl SchedulerControl
        {
            get
            {
                if (_schedulerControl == null)
                {
                    _schedulerControl = new SchedulerControl(_frame) { Dock = DockStyle.Fill };
                }
                return _schedulerControl;
            }
        }

        public WindowsToolsControl WindowsToolsControl
        {
            get
            {
                if (_windowsToolsControl == null)
                {
                    _windowsToolsControl = new WindowsToolsControl(_frame) { Dock = DockStyle.Fill };
                }
                return _windowsToolsControl;
            }
        }

        #endregion

        #region Methods called by the controller

        /// <summary>
        /// Shows or hides the status bar as the options say.
        /// </summary>
        public void ShowStatusBar(object sender, EventArgs e)
        {
            // Reads a boolean from the controller's settings section. The default of true applies
            // when no value is stored.
            stbStatus.Visible = (bool)Settings.GetValue(_controller.XMLSECTION, "ShowStatusBar", true);
        }

        /// <summary>
        /// The log file button is offered once a log file exists.
        /// </summary>
        public void ShowMenuProtokoll(object sender, EventArgs e)
        {
            // The path is a plain concatenation of ConfigPath and PROTOKOLLFILE, so ConfigPath is
            // expected to end with a separator. Without a controller the button stays disabled.
            rbbProtokoll.Enabled = _controller != null && File.Exists(_controller.ConfigPath + _controller.PROTOKOLLFILE);
        }

        #endregion

        #region Client area

        private void AddClientControl(Control control, object sender)
        {
            // A null view is ignored, so no button is marked pressed either.
            if (control == null)
            {
                return;
            }
            // Each view is added to the panel at most once. Index 0 is the front of the z-order,
            // and since every view is docked Fill, only the front one is visible.
            if (!pnlClient.Controls.Contains(control))
            {
                pnlClient.Controls.Add(control);
            }
            pnlClient.Controls.SetChildIndex(control, 0);
            // The sender is either the clicked ribbon button or a button passed in by a redirect.
            // Any other sender leaves the pressed states as they are.
            SetPressedInMenuButton(sender as RibbonButton);
        }

        private void SetPressedInMenuButton(RibbonButton button)
        {
            if (button == null)
            {
                return;
            }
            // Only the registry group is scanned, so exactly one of its buttons ends up pressed
            // and service-tab buttons are never marked.
            foreach (Control control in rbgRegistry.Controls)
            {
                RibbonButton ribbonButton = control as RibbonButton;
                if (ribbonButton != null)
                {
                    ribbonButton.IsPressed = ribbonButton == button;
                }
            }
        }

        #endregion

        #region Event handlers

        private void FormMain_Shown(object sender, EventArgs e)
        {
            // Unattended mode skips the protection dialog and the wizard.
            // AnalyseControl_AnalysisFinish later cleans the errors and closes the window.
            if (AutoMode)
            {
                rbbAnalysis_Click(rbbAnalysis, e);
                AnalyseControl.StartAnalysis();
                return;
            }
            // A failed protection check closes the window before any view is shown.
            if (_frame.UserSettings.UseApplicationProtection && !new FormProtection(_frame).ShowDialog(this, false))
            {
                Close();
                return;
            }
            rbbWizard_Click(rbbWizard, e);
            // The log-file button state is refreshed here and whenever the controller calls
            // ShowMenuProtokoll.
            ShowMenuProtokoll(this, e);
        }

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            rbtRegistry.Text = strings.Registry;
            rbtService.Text = strings.Service;
            rbgRegistry.Text = strings.Functions;
            rbgService.Text = strings.Service;
            rbbWizard.Text = strings.WizardHeader;
            rbbAnalysis.Text = strings.Analysis;
            rbbScanExceptions.Text = strings.RegistryAnalysisExceptions;
            rbbScheduler.Text = strings.TaskSchedulerHeader;
            rbbWindowsTools.Text = strings.cptWindowsTools;
            rbbOptions.Text = strings.Options;
            rbbAppProtection.Text = strings.AppProtection;
            rbbProtokoll.Text = strings.Protokoll;
            rbbRegister.Text = strings.Register;
            rbbOrder.Text = strings.Order;
            rbbHomepage.Text = strings.Homepage;
            rbbUpdate.Text = strings.Update;
            rbbInfo.Text = strings.Info;
            rbbExit.Text = strings.Close;
            rbbAppPath.Text = strings.DataFolder;
            rbbRegedit.Text = strings.Regedit;
            rbbSupport.Text = strings.Support;
        }

        private void rbbWizard_Click(object sender, EventArgs e)
        {
            AddClientControl(WizardControl, sender);
        }

        private void rbbAnalysis_Click(object sender, EventArgs e)
        {
            AddClientControl(AnalyseControl, sender);
        }

        private void rbbScanExceptions_Click(object sender, EventArgs e)
        {
            AddClientControl(ScanExceptionControl, sender);
            // The list is reloaded on every visit, so exceptions saved since the last visit
            // appear.
            ScanExceptionControl.LoadScanExceptions();
        }

        private void rbbScheduler_Click(object sender, EventArgs e)
        {
            AddClientControl(SchedulerControl, sender);
        }

        private void rbbWindowsTools_Click(object sender, EventArgs e)
        {
            AddClientControl(WindowsToolsControl, sender);
        }

        private void AnalyseControl_EditScanExceptions(object sender, EventArgs e)
        {
            // The ribbon button is passed as sender, so the pressed state follows the redirect.
            rbbScanExceptions_Click(rbbScanExceptions, e);
        }

        private void ScanExceptionControl_Back(object sender, EventArgs e)
        {
            rbbAnalysis_Click(rbbAnalysis, e);
        }

        private void ScanExceptionControl_SaveChanges(object sender, EventArgs e)
        {
            // A wait cursor is shown while the frame saves the exception list synchronously.
            Cursor = Cursors.WaitCursor;
            _frame.SaveScanExceptionList();
            Cursor = Cursors.Default;
        }

        private void AnalyseControl_AnalysisStarted(object sender, EventArgs e)
        {
            lblStatus.Text = strings.WizardAnalysis;
        }

        /// <summary>
        /// After an unattended analysis every error found is backed up and removed, then the
        /// window closes, which ends the program.
        /// </summary>
        private void AnalyseControl_AnalysisFinish(object sender, EventArgs e)
        {
            RegKeyExList errors = AnalyseControl.RegKeyExList;
            // A null list is reported as 0 errors.
            lblStatus.Text = string.Format(strings.AnalysisErrorsFound, errors == null ? 0 : errors.Count);
            if (!AutoMode)
            {
                return;
            }
            if (errors != null && errors.Count > 0)
            {
                RegKeyExList toDelete = new RegKeyExList();
                // Only non-null entries flagged Delete are cleaned. For example, 10 errors with 7
                // flagged pass 7 entries on.
                toDelete.AddRange(errors.FindAll(regKeyEx => regKeyEx != null && regKeyEx.Delete));
                AnalyseControl.ClearRegistryErrors(toDelete);
            }
            // Reached in unattended mode even when no errors were found, so the run always ends.
            Close();
        }

        private void rbbOptions_Click(object sender, EventArgs e)
        {
            Raise(OnShowFormOptions);
        }

        private void rbbAppProtection_Click(object sender, EventArgs e)
        {
            // Opened modally from the ribbon directly, without going through a controller event.
            new FormProtection(_frame).ShowDialog(this, true);
        }

        private void rbbProtokoll_Click(object sender, EventArgs e)
        {
            Raise(OnShowProtokoll);
        }

        private void rbbRegister_Click(object sender, EventArgs e)
        {
            Raise(OnShowRegisterForm);
        }

        private void rbbOrder_Click(object sender, EventArgs e)
        {
            Raise(OnShowOrderPage);
        }

        private void rbbHomepage_Click(object sender, EventArgs e)
        {
            Raise(OnShowEvrefenInWeb);
        }

        private void rbbUpdate_Click(object sender, EventArgs e)
        {
            Raise(OnUpdaterStart);
        }

        private void rbbInfo_Click(object sender, EventArgs e)
        {
            Raise(OnShowFormInfo);
        }

        private void rbbAppPath_Click(object sender, EventArgs e)
        {
            Raise(OnShowAppPath);
        }

        private void rbbRegedit_Click(object sender, EventArgs e)
        {
            Raise(OnRegeditStart);
        }

        private void rbbSupport_Click(object sender, EventArgs e)
        {
            Raise(OnShowServicecenter);
        }

        private void rbbExit_Click(object sender, EventArgs e)
        {
            // Handlers run before Close, so the controller still sees an open form.
            Raise(OnExit);
            Close();
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                // A null handler means no subscriber, and the call is skipped.
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        private RibbonButton NewRibbonButton(string name, Image image, int index, EventHandler click)
        {
            // Text starts as the control name. SetDefaultTexts later replaces it with the
            // localized caption.
            RibbonButton button = new RibbonButton
            {
                Name = name,
                Text = name,
                Image = image,
                ImageAlign = ContentAlignment.TopCenter,
                TextAlign = ContentAlignment.BottomCenter,
                BackColor = Color.Transparent,
                Location = new Point(3 + index * (BUTTON_WIDTH + 2), 3),
                Size = new Size(BUTTON_WIDTH, 62),
                Padding = new Padding(2),
                Margin = new Padding(1)
            };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Buttons are placed by index inside their group, so the service group grows to 12 * 102 +
        /// 6 = 1230 pixels. Controls are added as panel, ribbon, then status strip. WinForms docks
        /// in reverse z-order, so the status strip and the top ribbon claim their edges before the
        /// panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            rbcMain = new RibbonControl();
            rbtRegistry = new RibbonTab();
            rbtService = new RibbonTab();
            rbgRegistry = new RibbonGroup();
            rbgService = new RibbonGroup();
            pnlClient = new Panel();
            stbStatus = new StatusStrip();
            lblStatus = new ToolStripStatusLabel();

            rbbWizard = NewRibbonButton("rbbWizard", Properties.Resources.registry_fix_24, 0, rbbWizard_Click);
            rbbAnalysis = NewRibbonButton("rbbAnalysis", Properties.Resources.registry_test_48, 1, rbbAnalysis_Click);
            rbbScanExceptions = NewRibbonButton("rbbScanExceptions", Properties.Resources.Handstop_32, 2, rbbScanExceptions_Click);
            rbbScheduler = NewRibbonButton("rbbScheduler", Properties.Resources.schedule_44, 3, rbbScheduler_Click);
            rbbWindowsTools = NewRibbonButton("rbbWindowsTools", Properties.Resources.windows_restore_48, 4, rbbWindowsTools_Click);

            rbbOptions = NewRibbonButton("rbbOptions", Properties.Resources.options3d_24, 0, rbbOptions_Click);
            rbbAppProtection = NewRibbonButton("rbbAppProtection", Properties.Resources.Handstop_24, 1, rbbAppProtection_Click);
            rbbProtokoll = NewRibbonButton("rbbProtokoll", Properties.Resources.new_file_32, 2, rbbProtokoll_Click);
            rbbRegister = NewRibbonButton("rbbRegister", Properties.Resources.I_like_hand, 3, rbbRegister_Click);
            rbbOrder = NewRibbonButton("rbbOrder", Properties.Resources.cart_48, 4, rbbOrder_Click);
            rbbHomepage = NewRibbonButton("rbbHomepage", Properties.Resources.earth_48, 5, rbbHomepage_Click);
            rbbUpdate = NewRibbonButton("rbbUpdate", Properties.Resources.update_48, 6, rbbUpdate_Click);
            rbbInfo = NewRibbonButton("rbbInfo", Properties.Resources.chat_48, 7, rbbInfo_Click);
            rbbAppPath = NewRibbonButton("rbbAppPath", Properties.Resources.folder_16, 8, rbbAppPath_Click);
            rbbRegedit = NewRibbonButton("rbbRegedit", Properties.Resources.registry_find_48, 9, rbbRegedit_Click);
            rbbSupport = NewRibbonButton("rbbSupport", Properties.Resources.desktop_48, 10, rbbSupport_Click);
            rbbExit = NewRibbonButton("rbbExit", Properties.Resources.delete_24, 11, rbbExit_Click);

            rbcMain.SuspendLayout();
            rbtRegistry.SuspendLayout();
            rbtService.SuspendLayout();
            SuspendLayout();

            rbgRegistry.Controls.AddRange(new Control[] { rbbWizard, rbbAnalysis, rbbScanExceptions, rbbScheduler, rbbWindowsTools });
            rbgRegistry.Dock = DockStyle.Left;
            rbgRegistry.Name = "rbgRegistry";
            rbgRegistry.Size = new Size(5 * (BUTTON_WIDTH + 2) + 6, 84);

            rbgService.Controls.AddRange(new Control[] { rbbOptions, rbbAppProtection, rbbProtokoll, rbbRegister, rbbOrder, rbbHomepage, rbbUpdate, rbbInfo, rbbAppPath, rbbRegedit, rbbSupport, rbbExit });
            rbgService.Dock = DockStyle.Left;
            rbgService.Name = "rbgService";
            rbgService.Size = new Size(12 * (BUTTON_WIDTH + 2) + 6, 84);

            rbtRegistry.Controls.Add(rbgRegistry);
            rbtRegistry.Name = "rbtRegistry";
            rbtService.Controls.Add(rbgService);
            rbtService.Name = "rbtService";

            rbcMain.Controls.Add(rbtRegistry);
            rbcMain.Controls.Add(rbtService);
            rbcMain.Dock = DockStyle.Top;
            rbcMain.Name = "rbcMain";
            rbcMain.Size = new Size(843, 113);

            pnlClient.Dock = DockStyle.Fill;
            pnlClient.Name = "pnlClient";

            stbStatus.Items.Add(lblStatus);
            stbStatus.Name = "stbStatus";

            ClientSize = new Size(900, 650);
            MinimumSize = new Size(800, 600);
            Controls.Add(pnlClient);
            Controls.Add(rbcMain);
            Controls.Add(stbStatus);
            Name = "FormMain";
            StartPosition = FormStartPosition.CenterScreen;
            rbtService.ResumeLayout(false);
            rbtRegistry.ResumeLayout(false);
            rbcMain.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
