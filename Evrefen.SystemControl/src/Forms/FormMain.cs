/*
 * Holds the state of the application's main ribbon window: designer-created ribbon tabs, groups,
 * buttons, context menus, notice panels and timers, along with references to secondary forms and
 * to one content control per ribbon function. None of the form and control reference fields has an
 * initializer, so each stays null until some code assigns it. A few boolean flags and the _frame
 * reference sit alongside them as state shared by all parts of the partial class. The only logic
 * here is Dispose, which releases the designer container before handing off to the base form's
 * disposal.
 */
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Ribbon;
using Evrefen.FileSystem;
using Evrefen.Registry;
using Evrefen.SysBackup;
using Evrefen.SysBackup.Forms;
using Evrefen.Tweak;
using Evrefen.TaskScheduler;
using Evrefen.SystemControl.Controls;
using Evrefen.Lima;
using Evrefen.ObserverLib;
using Directory = System.IO.Directory;
using File = System.IO.File;
using Path = System.IO.Path;


namespace Evrefen.SystemControl.Forms
{
    public partial class FormMain : FormGlass
    {

        #region Designer fields
        /// <summary>
        /// Container for non-visual components registered with it; Dispose releases everything it
        /// holds in a single call.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private RibbonControl rbcMain;
        private RibbonTab rbtTabHidden;
        private RibbonTab rbtTabPerformance;
        private RibbonTab rbtTabWindowsConfig;
        private RibbonTab rbtTabOffice;
        private RibbonTab rbtTabAdditional;
        private RibbonBulletButton btnStart;
        private ImageList imlIcons;
        private RibbonGroup rbgPerformanceFunctions;
        private RibbonGroup rbgWindowsConfigFunctions;
        private RibbonGroup rbgAdditionalFunctions;
        private RibbonButton rbbRegistryDefrag;
        private RibbonButton rbbRegistryAnalyse;
        private RibbonButton rbbRegistryEditor;
        private RibbonButton rbbRegistryRescue;
        private ToolTip toolTip1;
        private RibbonItem rbiHelp;
        private Panel pnlClient;
        private RibbonButton rbbAutoStart;
        private RibbonItem rbiAbout;
        private RibbonTab rbtTabService;
        private RibbonGroup rbgService;
        private RibbonButton rbbServiceFAQ;
        private RibbonButton rbbShop;
        /// <summary>
        /// The user-rights notice is split across four fields (panel, icon, label and close
        /// picture), so any change to its layout has to keep all four consistent.
        /// </summary>
        private Panel pnlUserRightsWarning;
        private PictureBox picUserRightsWarning;
        private Label lblUserRightsWarning;
        private PictureBox picUserRightsWarningClose;
        private RibbonButton rbbInternet;
        private RibbonButton rbbUpdate2;
        private RibbonGroup rbgAutostart;
        private RibbonButton rbbAutostartAdd;
        private RibbonItem rbiAutostartEnable;
        private RibbonItem rbiAutostartDelete;
        private RibbonItem rbiAutostartDisable;
        private ContextMenuStrip cmsOptions;
        private ToolStripMenuItem mnuLanguages;
        private ToolStripMenuItem mnuLanguagesGerman;
        private ToolStripMenuItem mnuLanguagesEnglish;
        private ToolStripMenuItem mnuColorScheme;
        private ToolStripMenuItem mnuColorSchemeBlack;
        private ToolStripMenuItem mnuColorSchemeBlue;
        private RibbonGroup rbgEditor;
        private RibbonItem rbiEditorDelete;
        private RibbonItem rbiEditorChange;
        private RibbonButton rbbEditorAdd;
        private Label lblOptions;
        private ToolStripMenuItem mnuColorSchemeOrange;
        /// <summary>
        /// The update notice uses the same panel, icon, label and close-picture layout as the
        /// user-rights notice.
        /// </summary>
        private Panel pnlUpdateAvailable;
        private PictureBox picUpdateAvailableClose;
        private PictureBox picUpdateIco;
        private Label lblUpdateAvailableText;
        /// <summary>
        /// The name is fully qualified because System.Threading is also imported and declares its
        /// own Timer, so the short name would be ambiguous.
        /// </summary>
        private System.Windows.Forms.Timer tmrLookForUpdate;
        private ToolStripMenuItem mnuEnableLookForUpdates;
        private ToolStripMenuItem mnuDeleteRecuseFiles;
        private ToolStripMenuItem mnuShowLogFile;
        private RibbonButton rbbMemoryDefrag;
        private RibbonGroup rbgOutlookFunctions;
        private RibbonButton rbbOutlookBackupWizard;
        private RibbonButton rbbOutlookRestoreWizard;
        private RibbonButton rbbOutlookImport;
        private RibbonButton rbbOutlookRemove;
        private RibbonButton rbbOutlookExport;
        private RibbonButton rbbOutlookConfigure;
        private RibbonGroup rbgOfficeFunctions;
        private RibbonButton rbbOffice;
        private RibbonButton rbbPowerpoint;
        private RibbonButton rbbAccess;
        private RibbonButton rbbExcel;
        private RibbonButton rbbOfficeWizard;
        private RibbonButton rbbWord;
        private RibbonButton rbbOutlook;
        private ContextMenuStrip cmsOtherFunctions;
        private ToolStripMenuItem mnuMinToTray;
        private ToolStripMenuItem mnuDisableSearchDownloadPrompt;
        private ToolStripMenuItem mnuOpenPSTRepairTool;
        private ToolStripMenuItem mnuOpenOSTRepairTool;
        private RibbonButton rbbAdditionalOfficeProducts;
        private ContextMenuStrip cmsAdditionalOfficeProducts;
        private ToolStripMenuItem mnuInfopath;
        private ToolStripMenuItem mnuOneNote;
        private ToolStripMenuItem mnuProject;
        private ToolStripMenuItem mnuPublisher;
        private ToolStripMenuItem mnuVisio;
        private ToolStripMenuItem mnuFrontpage;
        private RibbonButton rbbWindowsTools;
        private RibbonButton rbbScheduler;
        private ToolStripMenuItem mnuDialogs;
        private ToolStripMenuItem mnuRepairSuccess;
        private ToolStripMenuItem mnuExportSuccess;
        private ToolStripMenuItem mnuImportSuccess;
        private ToolStripMenuItem mnuShowRegistryAnalysisDetails;
        private ToolStripMenuItem mnuShowDefragSuccessMessage;
        private RibbonButton rbbHarddiskCleaning;
        private ToolStripMenuItem mnuShowRAMDefragSuccessMessage;
        private RibbonButton rbbAutomaticFolderClearing;
        private RibbonButton rbbFirefox;
        private RibbonButton rbbInternetExplorer;
        private RibbonButton rbbControlPanel;
        private RibbonButton rbbBackup;
        private ToolStripMenuItem mnuAppProtect;
        private ToolStripMenuItem SystemObserverAutomaticallyStartToolStripMenuItem;
        private RibbonButton WMIDefragButton;
        private RibbonButton OneClickOptimizerRibbonButton;
        /// <summary>
        /// The trial notice follows the same panel, picture and label layout as the other notice
        /// strips.
        /// </summary>
        private Panel TrailDaysPanel;
        private PictureBox TrailDaysPictureBox;
        private PictureBox pictureBox2;
        private Label TrailDaysLabel;
        /// <summary>
        /// This timer is fully qualified for the same reason as tmrLookForUpdate.
        /// </summary>
        private System.Windows.Forms.Timer TrailExpirationTimer;
        private ToolStripMenuItem ConvertToFullversionToolStripMenuItem;
        #endregion

        #region Properties
        /// <summary>
        /// These secondary windows have no initializer, so each one is null until assigned and has
        /// to be checked before use.
        /// </summary>
        private FormStartMenu _startButtonForm;
        private FormRescue _rescueForm;
        private FormAboutBox _aboutForm;

        /// <summary>
        /// There is one field per content control type. None of them is created here, so any code
        /// that reads one must allow for null.
        /// </summary>
        private UpdateControl _updateControl;
        private DefragControl _defragControl;
        private AnalyseControl _analyseControl;
        private ScanExceptionControl _scanExceptionControl;
        private RescueErrorListControl _rescueControl;
        private AutostartControl _autostartControl;
        private RegistryEditControl _editControl;
        private SchedulerControl _schedulerControl;
        private LicenseControl _licControl;
        private AccessControl _accessControl;
        private ExcelControl _excelControl;
        private PowerpointControl _powerpointControl;
        private WordControl _wordControl;
        private OfficeControl _officeControl;
        private OutlookControl _outlookControl;
        private ProjectControl _projectControl;
        private FrontpageControl _frontpageControl;
        private OneNoteControl _oneNoteControl;
        private PublisherControl _publisherControl;
        private InfopathControl _infopathControl;
        private VisioControl _visioControl;
        private OfficeWizardControl _officeWizardControl;
        private RAMDefragControl _memoryDefragControl;
        private WindowsToolsControl _windowsToolsControl;
        private HDDAnalysisControl _hddAnalysisControl;
        private HDDAutoClearingControl _hddAutoClearingControl;
        private ControlPanelControl _controlPanelControl;
        private IExplorerControl _iExplorerControl;
        private FirefoxControl _firefoxControl;
        private BackupMainControl _backupMainControl;
        private DefragWMIControl _defragWMIControl;

        private Frame _frame;

        /// <summary>
        /// Both flags start out false, as does _supportOutlookExtFunctions below, until some code
        /// sets them.
        /// </summary>
        private bool _optionsVisible;
        private bool _doNotLookForUpdates;
        /// <summary>
        /// The two wizard fields are also null until assigned.
        /// </summary>
        private FormOutlookBackupWizard _outlookBackupWizard;
        private FormOutlookRestoreWizard _outlookRestoreWizard;
        private bool _supportOutlookExtFunctions;

        #endregion properties

        #region Event Handlers

        /// <summary>
        /// This follows the standard dispose pattern. disposing is true for an explicit Dispose
        /// call and false when the call comes from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed objects must not be touched when disposing is false, and the null check
            // covers a container that was never created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // This runs in both cases and only after the container has been released, so the base
            // form can free its own resources last.
            base.Dispose(disposing);
        }

        #endregion events       

    }
}
