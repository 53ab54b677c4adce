using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Evrefen.Controls.Ribbon;
using Evrefen.OfficeCleanUP.Resources;

namespace Evrefen.OfficeCleanUP.Forms
{
	partial class FormMain
	{
		private IContainer components;
		private RibbonControl rbcMain;
		private RibbonTab rbtTabHidden;
		private RibbonTab rbtTabMainOfficeApps;
		private ImageList imlIcons;
		private RibbonGroup rbgFunctions;
		private RibbonButton rbbWizard;
		private RibbonButton rbbWord;
		private RibbonButton rbbOutlook;
		private RibbonButton rbbExcel;
		private RibbonButton rbbAccess;
		private ToolTip toolTip1;
		private Panel pnlClient;
		private RibbonButton rbbPowerpoint;
		private RibbonItem rbiAbout;
		private RibbonTab rbtTabService;
		private RibbonGroup rbgService;
		private RibbonButton rbbServiceFAQ;
		private RibbonButton rbbShop;
		private Panel pnlUserRightsWarning;
		private PictureBox picUserRightsWarning;
		private Label lblUserRightsWarning;
		private PictureBox picUserRightsWarningClose;
		private RibbonButton rbbInternet;
		private RibbonButton rbbUpdate2;
		private ContextMenuStrip cmsOptions;
		private ToolStripMenuItem mnuLanguages;
		private ToolStripMenuItem mnuLanguagesGerman;
		private ToolStripMenuItem mnuLanguagesEnglish;
		private ToolStripMenuItem mnuColorScheme;
		private ToolStripMenuItem mnuColorSchemeBlack;
		private ToolStripMenuItem mnuColorSchemeBlue;
		private Label lblOptions;
		private ToolStripMenuItem mnuColorSchemeOrange;
		private Panel pnlUpdateAvailable;
		private PictureBox picUpdateAvailableClose;
		private PictureBox picUpdateIco;
		private Label lblUpdateAvailableText;
		private ToolStripMenuItem mnuEnableLookForUpdates;
		private ToolStripMenuItem mnuShowLogFile;
		private RibbonButton rbbOffice;
		private RibbonTab rbtTabOtherOfficeApps;
		private RibbonGroup rbgOutlookFunctions;
		private RibbonButton rbbOutlookConfigure;
		private RibbonButton rbbOutlookImport;
		private RibbonButton rbbOutlookRemove;
		private RibbonButton rbbOutlookExport;
		private RibbonGroup rbgOtherOfficeApplications;
		private RibbonButton rbbPublisher;
		private RibbonButton rbbVisio;
		private RibbonButton rbbProject;
		private RibbonButton rbbOneNote;
		private RibbonButton rbbInfopath;
		private RibbonButton rbbFrontpage;
		private ContextMenuStrip cmsOtherFunctions;
		private ToolStripMenuItem mnuMinToTray;
		private ToolStripMenuItem mnuDisableSearchDownloadPrompt;
		private ToolStripMenuItem mnuOpenPSTRepairTool;
		private ToolStripMenuItem mnuOpenOSTRepairTool;
		private ToolStripMenuItem mnuDialogs;
		private ToolStripMenuItem mnuRepairSuccess;
		private ToolStripMenuItem mnuImportSuccess;
		private ToolStripMenuItem mnuExportSuccess;
		private RibbonButton rbbOutlookBackupWizard;
		private RibbonButton rbbOutlookRestoreWizard;
		private System.Windows.Forms.Timer postLoadTimer;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMain));
			rbcMain = new RibbonControl();
			rbtTabHidden = new RibbonTab();
			rbtTabMainOfficeApps = new RibbonTab();
			rbgOutlookFunctions = new RibbonGroup();
			rbbOutlookBackupWizard = new RibbonButton();
			rbbOutlookRestoreWizard = new RibbonButton();
			rbbOutlookImport = new RibbonButton();
			rbbOutlookRemove = new RibbonButton();
			rbbOutlookExport = new RibbonButton();
			rbbOutlookConfigure = new RibbonButton();
			cmsOtherFunctions = new ContextMenuStrip(components);
			mnuMinToTray = new ToolStripMenuItem();
			mnuDisableSearchDownloadPrompt = new ToolStripMenuItem();
			mnuOpenPSTRepairTool = new ToolStripMenuItem();
			mnuOpenOSTRepairTool = new ToolStripMenuItem();
			rbgFunctions = new RibbonGroup();
			rbbOffice = new RibbonButton();
			rbbPowerpoint = new RibbonButton();
			rbbAccess = new RibbonButton();
			rbbExcel = new RibbonButton();
			rbbWizard = new RibbonButton();
			rbbWord = new RibbonButton();
			rbbOutlook = new RibbonButton();
			rbtTabOtherOfficeApps = new RibbonTab();
			rbgOtherOfficeApplications = new RibbonGroup();
			rbbPublisher = new RibbonButton();
			rbbVisio = new RibbonButton();
			rbbProject = new RibbonButton();
			rbbOneNote = new RibbonButton();
			rbbInfopath = new RibbonButton();
			rbbFrontpage = new RibbonButton();
			rbtTabService = new RibbonTab();
			rbgService = new RibbonGroup();
			rbbInternet = new RibbonButton();
			rbbUpdate2 = new RibbonButton();
			rbbServiceFAQ = new RibbonButton();
			rbbShop = new RibbonButton();
			cmsOptions = new ContextMenuStrip(components);
			mnuLanguages = new ToolStripMenuItem();
			mnuLanguagesGerman = new ToolStripMenuItem();
			mnuLanguagesEnglish = new ToolStripMenuItem();
			mnuColorScheme = new ToolStripMenuItem();
			mnuColorSchemeBlack = new ToolStripMenuItem();
			mnuColorSchemeBlue = new ToolStripMenuItem();
			mnuColorSchemeOrange = new ToolStripMenuItem();
			mnuEnableLookForUpdates = new ToolStripMenuItem();
			mnuShowLogFile = new ToolStripMenuItem();
			mnuDialogs = new ToolStripMenuItem();
			mnuRepairSuccess = new ToolStripMenuItem();
			mnuExportSuccess = new ToolStripMenuItem();
			mnuImportSuccess = new ToolStripMenuItem();
			imlIcons = new ImageList(components);
			toolTip1 = new ToolTip(components);
			pnlClient = new Panel();
			pnlUpdateAvailable = new Panel();
			picUpdateAvailableClose = new PictureBox();
			picUpdateIco = new PictureBox();
			lblUpdateAvailableText = new Label();
			pnlUserRightsWarning = new Panel();
			picUserRightsWarningClose = new PictureBox();
			picUserRightsWarning = new PictureBox();
			lblUserRightsWarning = new Label();
			lblOptions = new Label();
			rbiAbout = new RibbonItem();
			postLoadTimer = new System.Windows.Forms.Timer(components);
			rbcMain.SuspendLayout();
			rbtTabMainOfficeApps.SuspendLayout();
			rbgOutlookFunctions.SuspendLayout();
			cmsOtherFunctions.SuspendLayout();
			rbgFunctions.SuspendLayout();
			rbtTabOtherOfficeApps.SuspendLayout();
			rbgOtherOfficeApplications.SuspendLayout();
			rbtTabService.SuspendLayout();
			rbgService.SuspendLayout();
			cmsOptions.SuspendLayout();
			pnlClient.SuspendLayout();
			pnlUpdateAvailable.SuspendLayout();
			((ISupportInitialize)picUpdateAvailableClose).BeginInit();
			((ISupportInitialize)picUpdateIco).BeginInit();
			pnlUserRightsWarning.SuspendLayout();
			((ISupportInitialize)picUserRightsWarningClose).BeginInit();
			((ISupportInitialize)picUserRightsWarning).BeginInit();
			((ISupportInitialize)rbiAbout).BeginInit();
			SuspendLayout();
			// 
			// rbcMain
			// 
			rbcMain.Controls.Add(rbtTabHidden);
			rbcMain.Controls.Add(rbtTabHidden);
			rbcMain.Controls.Add(rbtTabMainOfficeApps);
			rbcMain.Controls.Add(rbtTabOtherOfficeApps);
			rbcMain.Controls.Add(rbtTabService);
			rbcMain.Dock = DockStyle.Top;
			rbcMain.EnableHomeButton = true;
			rbcMain.FirstTabInvisible = true;
			rbcMain.HomeButton.ContextMenu = null;
			rbcMain.HomeButton.Enabled = true;
			rbcMain.HomeButton.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			rbcMain.HomeButton.ForeColor = Color.White;
			rbcMain.HomeButton.ImageIndex = -1;
			rbcMain.HomeButton.Text = strings.Home;
			rbcMain.Location = new Point(4, 32);
			rbcMain.Name = "rbcMain";
			rbcMain.SelectedIndex = 1;
			rbcMain.Size = new Size(791, 113);
			rbcMain.TabIndex = 3;
			rbcMain.Popup += btnStart_Click;
			// 
			// rbtTabHidden
			// 
			rbtTabHidden.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			rbtTabHidden.ForeColor = Color.White;
			rbtTabHidden.Location = new Point(4, 25);
			rbtTabHidden.Name = "rbtTabHidden";
			rbtTabHidden.Size = new Size(783, 84);
			rbtTabHidden.TabIndex = 0;
			rbtTabHidden.Text = strings.Home;
			rbtTabHidden.UseVisualStyleBackColor = true;
			// 
			// rbtTabMainOfficeApps
			// 
			rbtTabMainOfficeApps.Controls.Add(rbgOutlookFunctions);
			rbtTabMainOfficeApps.Controls.Add(rbgFunctions);
			rbtTabMainOfficeApps.Location = new Point(4, 25);
			rbtTabMainOfficeApps.Name = "rbtTabMainOfficeApps";
			rbtTabMainOfficeApps.Size = new Size(783, 84);
			rbtTabMainOfficeApps.TabIndex = 1;
			rbtTabMainOfficeApps.Text = strings.Home;
			rbtTabMainOfficeApps.UseVisualStyleBackColor = true;
			// 
			// rbgOutlookFunctions
			// 
			rbgOutlookFunctions.Controls.Add(rbbOutlookBackupWizard);
			rbgOutlookFunctions.Controls.Add(rbbOutlookRestoreWizard);
			rbgOutlookFunctions.Controls.Add(rbbOutlookImport);
			rbgOutlookFunctions.Controls.Add(rbbOutlookRemove);
			rbgOutlookFunctions.Controls.Add(rbbOutlookExport);
			rbgOutlookFunctions.Controls.Add(rbbOutlookConfigure);
			rbgOutlookFunctions.Dock = DockStyle.Left;
			rbgOutlookFunctions.Location = new Point(544, 0);
			rbgOutlookFunctions.Margin = new Padding(1);
			rbgOutlookFunctions.Name = "rbgOutlookFunctions";
			rbgOutlookFunctions.Size = new Size(130, 84);
			rbgOutlookFunctions.TabIndex = 1;
			rbgOutlookFunctions.TabStop = false;
			rbgOutlookFunctions.Text = "Functions";
			rbgOutlookFunctions.Visible = false;
			// 
			// rbbOutlookBackupWizard
			// 
			rbbOutlookBackupWizard.Image = Properties.Resources.email_export_24;
			rbbOutlookBackupWizard.Location = new Point(95, 2);
			rbbOutlookBackupWizard.Margin = new Padding(1);
			rbbOutlookBackupWizard.Name = "rbbOutlookBackupWizard";
			rbbOutlookBackupWizard.Padding = new Padding(2);
			rbbOutlookBackupWizard.Size = new Size(32, 32);
			rbbOutlookBackupWizard.TabIndex = 6;
			rbbOutlookBackupWizard.TextAlign = ContentAlignment.MiddleCenter;
			rbbOutlookBackupWizard.ToolTipExtender.Image = Properties.Resources.email_export_24;
			rbbOutlookBackupWizard.ToolTipExtender.ShowAlways = false;
			rbbOutlookBackupWizard.ToolTipExtender.ToolTipText = null;
			rbbOutlookBackupWizard.ToolTipExtender.ToolTipTitle = null;
			rbbOutlookBackupWizard.ToolTipExtender.Visible = true;
			rbbOutlookBackupWizard.Click += StartButtonForm_OpenOutlookExport;
			// 
			// rbbOutlookRestoreWizard
			// 
			rbbOutlookRestoreWizard.Image = Properties.Resources.email_import_24;
			rbbOutlookRestoreWizard.Location = new Point(95, 33);
			rbbOutlookRestoreWizard.Margin = new Padding(1);
			rbbOutlookRestoreWizard.Name = "rbbOutlookRestoreWizard";
			rbbOutlookRestoreWizard.Padding = new Padding(2);
			rbbOutlookRestoreWizard.Size = new Size(32, 32);
			rbbOutlookRestoreWizard.TabIndex = 5;
			rbbOutlookRestoreWizard.TextAlign = ContentAlignment.MiddleCenter;
			rbbOutlookRestoreWizard.ToolTipExtender.Image = Properties.Resources.email_import_24;
			rbbOutlookRestoreWizard.ToolTipExtender.ShowAlways = false;
			rbbOutlookRestoreWizard.ToolTipExtender.ToolTipText = null;
			rbbOutlookRestoreWizard.ToolTipExtender.ToolTipTitle = null;
			rbbOutlookRestoreWizard.ToolTipExtender.Visible = true;
			rbbOutlookRestoreWizard.Click += StartButtonForm_OpenOutlookImport;
			// 
			// rbbOutlookImport
			// 
			rbbOutlookImport.Image = Properties.Resources.redo24;
			rbbOutlookImport.Location = new Point(33, 33);
			rbbOutlookImport.Margin = new Padding(1);
			rbbOutlookImport.Name = "rbbOutlookImport";
			rbbOutlookImport.Padding = new Padding(2);
			rbbOutlookImport.Size = new Size(32, 32);
			rbbOutlookImport.TabIndex = 1;
			rbbOutlookImport.TextAlign = ContentAlignment.MiddleCenter;
			rbbOutlookImport.ToolTipExtender.Image = Properties.Resources.redo24;
			rbbOutlookImport.ToolTipExtender.ShowAlways = false;
			rbbOutlookImport.ToolTipExtender.ToolTipText = null;
			rbbOutlookImport.ToolTipExtender.ToolTipTitle = null;
			rbbOutlookImport.ToolTipExtender.Visible = true;
			rbbOutlookImport.Click += rbbOutlookImport_Click;
			// 
			// rbbOutlookRemove
			// 
			rbbOutlookRemove.Image = Properties.Resources.delete_24;
			rbbOutlookRemove.Location = new Point(64, 33);
			rbbOutlookRemove.Margin = new Padding(1);
			rbbOutlookRemove.Name = "rbbOutlookRemove";
			rbbOutlookRemove.Padding = new Padding(2);
			rbbOutlookRemove.Size = new Size(32, 32);
			rbbOutlookRemove.TabIndex = 4;
			rbbOutlookRemove.TextAlign = ContentAlignment.MiddleCenter;
			rbbOutlookRemove.ToolTipExtender.Image = Properties.Resources.delete_24;
			rbbOutlookRemove.ToolTipExtender.ShowAlways = false;
			rbbOutlookRemove.ToolTipExtender.ToolTipText = null;
			rbbOutlookRemove.ToolTipExtender.ToolTipTitle = null;
			rbbOutlookRemove.ToolTipExtender.Visible = true;
			rbbOutlookRemove.Click += rbbOutlookRemove_Click;
			// 
			// rbbOutlookExport
			// 
			rbbOutlookExport.Image = Properties.Resources.undo24;
			rbbOutlookExport.Location = new Point(2, 33);
			rbbOutlookExport.Margin = new Padding(1);
			rbbOutlookExport.Name = "rbbOutlookExport";
			rbbOutlookExport.Padding = new Padding(2);
			rbbOutlookExport.Size = new Size(32, 32);
			rbbOutlookExport.TabIndex = 3;
			rbbOutlookExport.TextAlign = ContentAlignment.MiddleCenter;
			rbbOutlookExport.ToolTipExtender.Image = Properties.Resources.undo24;
			rbbOutlookExport.ToolTipExtender.ShowAlways = false;
			rbbOutlookExport.ToolTipExtender.ToolTipText = null;
			rbbOutlookExport.ToolTipExtender.ToolTipTitle = null;
			rbbOutlookExport.ToolTipExtender.Visible = true;
			rbbOutlookExport.Click += rbbOutlookExport_Click;
			// 
			// rbbOutlookConfigure
			// 
			rbbOutlookConfigure.ContextMenuStrip = cmsOtherFunctions;
			rbbOutlookConfigure.Location = new Point(2, 3);
			rbbOutlookConfigure.Margin = new Padding(1);
			rbbOutlookConfigure.Name = "rbbOutlookConfigure";
			rbbOutlookConfigure.Padding = new Padding(2);
			rbbOutlookConfigure.ShowArrow = true;
			rbbOutlookConfigure.Size = new Size(94, 32);
			rbbOutlookConfigure.TabIndex = 0;
			rbbOutlookConfigure.Text = "Configure";
			rbbOutlookConfigure.TextAlign = ContentAlignment.MiddleCenter;
			rbbOutlookConfigure.ToolTipExtender.ShowAlways = false;
			rbbOutlookConfigure.ToolTipExtender.ShowIfPressed = true;
			rbbOutlookConfigure.ToolTipExtender.ToolTipText = "Min to tray";
			rbbOutlookConfigure.ToolTipExtender.ToolTipTitle = "Min to tray";
			rbbOutlookConfigure.ToolTipExtender.Visible = true;
			// 
			// cmsOtherFunctions
			// 
			cmsOtherFunctions.Items.AddRange(new ToolStripItem[]
			{
				mnuMinToTray,
				mnuDisableSearchDownloadPrompt,
				mnuOpenPSTRepairTool,
				mnuOpenOSTRepairTool
			});
			cmsOtherFunctions.Name = "cmsOtherFunctions";
			cmsOtherFunctions.Size = new Size(249, 92);
			// 
			// mnuMinToTray
			// 
			mnuMinToTray.Name = "mnuMinToTray";
			mnuMinToTray.Size = new Size(248, 22);
			mnuMinToTray.Text = "Min to tray";
			mnuMinToTray.Click += mnuMinToTray_Click;
			// 
			// mnuDisableSearchDownloadPrompt
			// 
			mnuDisableSearchDownloadPrompt.Name = "mnuDisableSearchDownloadPrompt";
			mnuDisableSearchDownloadPrompt.Size = new Size(248, 22);
			mnuDisableSearchDownloadPrompt.Text = "Disable search download prompt";
			mnuDisableSearchDownloadPrompt.Click += mnuDisableSearchDownloadPrompt_Click;
			// 
			// mnuOpenPSTRepairTool
			// 
			mnuOpenPSTRepairTool.Image = Properties.Resources.Emergency4_16;
			mnuOpenPSTRepairTool.Name = "mnuOpenPSTRepairTool";
			mnuOpenPSTRepairTool.Size = new Size(248, 22);
			mnuOpenPSTRepairTool.Text = "Open PST repair tool";
			mnuOpenPSTRepairTool.Click += mnuOpenPSTRepairTool_Click;
			// 
			// mnuOpenOSTRepairTool
			// 
			mnuOpenOSTRepairTool.Image = Properties.Resources.Emergency3_16;
			mnuOpenOSTRepairTool.Name = "mnuOpenOSTRepairTool";
			mnuOpenOSTRepairTool.Size = new Size(248, 22);
			mnuOpenOSTRepairTool.Text = "Open OST repair tool";
			mnuOpenOSTRepairTool.Click += mnuOpenOSTRepairTool_Click;
			// 
			// rbgFunctions
			// 
			rbgFunctions.Controls.Add(rbbOffice);
			rbgFunctions.Controls.Add(rbbPowerpoint);
			rbgFunctions.Controls.Add(rbbAccess);
			rbgFunctions.Controls.Add(rbbExcel);
			rbgFunctions.Controls.Add(rbbWizard);
			rbgFunctions.Controls.Add(rbbWord);
			rbgFunctions.Controls.Add(rbbOutlook);
			rbgFunctions.Dock = DockStyle.Left;
			rbgFunctions.Location = new Point(0, 0);
			rbgFunctions.Margin = new Padding(1);
			rbgFunctions.Name = "rbgFunctions";
			rbgFunctions.Size = new Size(544, 84);
			rbgFunctions.TabIndex = 0;
			rbgFunctions.TabStop = false;
			rbgFunctions.Text = "Most available Office applications";
			// 
			// rbbOffice
			// 
			rbbOffice.BackColor = Color.Transparent;
			rbbOffice.Image = Properties.Resources.Office40;
			rbbOffice.ImageAlign = ContentAlignment.TopCenter;
			rbbOffice.Location = new Point(464, 3);
			rbbOffice.Margin = new Padding(1);
			rbbOffice.Name = "rbbOffice";
			rbbOffice.Padding = new Padding(2);
			rbbOffice.Size = new Size(77, 62);
			rbbOffice.TabIndex = 6;
			rbbOffice.Text = "Office";
			rbbOffice.TextAlign = ContentAlignment.BottomCenter;
			rbbOffice.ToolTipExtender.Image = Properties.Resources.Office40;
			rbbOffice.ToolTipExtender.ShowAlways = false;
			rbbOffice.ToolTipExtender.ToolTipText = "Scheduler";
			rbbOffice.ToolTipExtender.ToolTipTitle = "Scheduler";
			rbbOffice.ToolTipExtender.Visible = true;
			rbbOffice.Click += rbbOffice_Click;
			// 
			// rbbPowerpoint
			// 
			rbbPowerpoint.BackColor = Color.Transparent;
			rbbPowerpoint.Image = Properties.Resources.PowerPoint40;
			rbbPowerpoint.ImageAlign = ContentAlignment.TopCenter;
			rbbPowerpoint.Location = new Point(310, 3);
			rbbPowerpoint.Margin = new Padding(1);
			rbbPowerpoint.Name = "rbbPowerpoint";
			rbbPowerpoint.Padding = new Padding(2);
			rbbPowerpoint.Size = new Size(77, 62);
			rbbPowerpoint.TabIndex = 5;
			rbbPowerpoint.Text = "Powerpoint";
			rbbPowerpoint.TextAlign = ContentAlignment.BottomCenter;
			rbbPowerpoint.ToolTipExtender.Image = Properties.Resources.PowerPoint40;
			rbbPowerpoint.ToolTipExtender.ShowAlways = false;
			rbbPowerpoint.ToolTipExtender.ToolTipText = "Autostart";
			rbbPowerpoint.ToolTipExtender.ToolTipTitle = "Autostart";
			rbbPowerpoint.ToolTipExtender.Visible = true;
			rbbPowerpoint.Click += rbbPowerpoint_Click;
			// 
			// rbbAccess
			// 
			rbbAccess.Image = Properties.Resources.Access40;
			rbbAccess.ImageAlign = ContentAlignment.TopCenter;
			rbbAccess.Location = new Point(387, 3);
			rbbAccess.Margin = new Padding(1);
			rbbAccess.Name = "rbbAccess";
			rbbAccess.Padding = new Padding(2);
			rbbAccess.Size = new Size(77, 62);
			rbbAccess.TabIndex = 4;
			rbbAccess.Text = "Access";
			rbbAccess.TextAlign = ContentAlignment.BottomCenter;
			rbbAccess.ToolTipExtender.Image = Properties.Resources.Access40;
			rbbAccess.ToolTipExtender.ShowAlways = false;
			rbbAccess.ToolTipExtender.ToolTipText = "Rescue";
			rbbAccess.ToolTipExtender.ToolTipTitle = "Rescue";
			rbbAccess.ToolTipExtender.Visible = true;
			rbbAccess.Click += rbbAccess_Click;
			// 
			// rbbExcel
			// 
			rbbExcel.BackColor = Color.Transparent;
			rbbExcel.Image = Properties.Resources.Excel40;
			rbbExcel.ImageAlign = ContentAlignment.TopCenter;
			rbbExcel.Location = new Point(233, 3);
			rbbExcel.Margin = new Padding(1);
			rbbExcel.Name = "rbbExcel";
			rbbExcel.Padding = new Padding(2);
			rbbExcel.Size = new Size(77, 62);
			rbbExcel.TabIndex = 3;
			rbbExcel.Text = "Excel";
			rbbExcel.TextAlign = ContentAlignment.BottomCenter;
			rbbExcel.ToolTipExtender.Image = Properties.Resources.Excel40;
			rbbExcel.ToolTipExtender.ShowAlways = false;
			rbbExcel.ToolTipExtender.ToolTipText = "Editor";
			rbbExcel.ToolTipExtender.ToolTipTitle = "Editor";
			rbbExcel.ToolTipExtender.Visible = true;
			rbbExcel.Click += rbbExcel_Click;
			// 
			// rbbWizard
			// 
			rbbWizard.Image = (Image)resources.GetObject("rbbWizard.Image");
			rbbWizard.ImageAlign = ContentAlignment.TopCenter;
			rbbWizard.Location = new Point(2, 3);
			rbbWizard.Margin = new Padding(1);
			rbbWizard.Name = "rbbWizard";
			rbbWizard.Padding = new Padding(2);
			rbbWizard.Size = new Size(77, 62);
			rbbWizard.TabIndex = 1;
			rbbWizard.Text = "Wizard";
			rbbWizard.TextAlign = ContentAlignment.BottomCenter;
			rbbWizard.ToolTipExtender.Image = (Image)resources.GetObject("rbbWizard.ToolTipExtender.Image");
			rbbWizard.ToolTipExtender.ShowAlways = false;
			rbbWizard.ToolTipExtender.ToolTipText = "Wizard";
			rbbWizard.ToolTipExtender.ToolTipTitle = "Wizard";
			rbbWizard.ToolTipExtender.Visible = true;
			rbbWizard.Click += rbbWizard_Click;
			// 
			// rbbWord
			// 
			rbbWord.Image = Properties.Resources.Word40;
			rbbWord.ImageAlign = ContentAlignment.TopCenter;
			rbbWord.Location = new Point(156, 3);
			rbbWord.Margin = new Padding(1);
			rbbWord.Name = "rbbWord";
			rbbWord.Padding = new Padding(2);
			rbbWord.Size = new Size(77, 62);
			rbbWord.TabIndex = 2;
			rbbWord.Text = "Word";
			rbbWord.TextAlign = ContentAlignment.BottomCenter;
			rbbWord.ToolTipExtender.Image = Properties.Resources.Word40;
			rbbWord.ToolTipExtender.ShowAlways = false;
			rbbWord.ToolTipExtender.ToolTipText = "Defrag";
			rbbWord.ToolTipExtender.ToolTipTitle = "Defrag";
			rbbWord.ToolTipExtender.Visible = true;
			rbbWord.Click += rbbWord_Click;
			// 
			// rbbOutlook
			// 
			rbbOutlook.Image = Properties.Resources.Outlook40;
			rbbOutlook.ImageAlign = ContentAlignment.TopCenter;
			rbbOutlook.Location = new Point(79, 3);
			rbbOutlook.Margin = new Padding(1);
			rbbOutlook.Name = "rbbOutlook";
			rbbOutlook.Padding = new Padding(2);
			rbbOutlook.Size = new Size(77, 62);
			rbbOutlook.TabIndex = 2;
			rbbOutlook.Text = "Outlook";
			rbbOutlook.TextAlign = ContentAlignment.BottomCenter;
			rbbOutlook.ToolTipExtender.Image = Properties.Resources.Outlook40;
			rbbOutlook.ToolTipExtender.ShowAlways = false;
			rbbOutlook.ToolTipExtender.ToolTipText = "Analyse";
			rbbOutlook.ToolTipExtender.ToolTipTitle = "Analyse";
			rbbOutlook.ToolTipExtender.Visible = true;
			rbbOutlook.Click += rbbOutlook_Click;
			// 
			// rbtTabOtherOfficeApps
			// 
			rbtTabOtherOfficeApps.Controls.Add(rbgOtherOfficeApplications);
			rbtTabOtherOfficeApps.Location = new Point(4, 25);
			rbtTabOtherOfficeApps.Name = "rbtTabOtherOfficeApps";
			rbtTabOtherOfficeApps.Size = new Size(783, 84);
			rbtTabOtherOfficeApps.TabIndex = 3;
			rbtTabOtherOfficeApps.Text = strings.Home;
			rbtTabOtherOfficeApps.UseVisualStyleBackColor = true;
			// 
			// rbgOtherOfficeApplications
			// 
			rbgOtherOfficeApplications.Controls.Add(rbbPublisher);
			rbgOtherOfficeApplications.Controls.Add(rbbVisio);
			rbgOtherOfficeApplications.Controls.Add(rbbProject);
			rbgOtherOfficeApplications.Controls.Add(rbbOneNote);
			rbgOtherOfficeApplications.Controls.Add(rbbInfopath);
			rbgOtherOfficeApplications.Controls.Add(rbbFrontpage);
			rbgOtherOfficeApplications.Dock = DockStyle.Left;
			rbgOtherOfficeApplications.Location = new Point(0, 0);
			rbgOtherOfficeApplications.Margin = new Padding(1);
			rbgOtherOfficeApplications.Name = "rbgOtherOfficeApplications";
			rbgOtherOfficeApplications.Size = new Size(467, 84);
			rbgOtherOfficeApplications.TabIndex = 1;
			rbgOtherOfficeApplications.TabStop = false;
			rbgOtherOfficeApplications.Text = "Other Office applications";
			// 
			// rbbPublisher
			// 
			rbbPublisher.BackColor = Color.Transparent;
			rbbPublisher.Image = Properties.Resources.Publisher40;
			rbbPublisher.ImageAlign = ContentAlignment.TopCenter;
			rbbPublisher.Location = new Point(310, 3);
			rbbPublisher.Margin = new Padding(1);
			rbbPublisher.Name = "rbbPublisher";
			rbbPublisher.Padding = new Padding(2);
			rbbPublisher.Size = new Size(77, 62);
			rbbPublisher.TabIndex = 5;
			rbbPublisher.Text = "Publisher";
			rbbPublisher.TextAlign = ContentAlignment.BottomCenter;
			rbbPublisher.ToolTipExtender.Image = Properties.Resources.Publisher40;
			rbbPublisher.ToolTipExtender.ShowAlways = false;
			rbbPublisher.ToolTipExtender.ToolTipText = "Publisher";
			rbbPublisher.ToolTipExtender.ToolTipTitle = "Publisher";
			rbbPublisher.ToolTipExtender.Visible = true;
			rbbPublisher.Click += rbbPublisher_Click;
			// 
			// rbbVisio
			// 
			rbbVisio.Image = Properties.Resources.Visio40;
			rbbVisio.ImageAlign = ContentAlignment.TopCenter;
			rbbVisio.Location = new Point(387, 3);
			rbbVisio.Margin = new Padding(1);
			rbbVisio.Name = "rbbVisio";
			rbbVisio.Padding = new Padding(2);
			rbbVisio.Size = new Size(77, 62);
			rbbVisio.TabIndex = 4;
			rbbVisio.Text = "Visio";
			rbbVisio.TextAlign = ContentAlignment.BottomCenter;
			rbbVisio.ToolTipExtender.Image = Properties.Resources.Visio40;
			rbbVisio.ToolTipExtender.ShowAlways = false;
			rbbVisio.ToolTipExtender.ToolTipText = "Visio";
			rbbVisio.ToolTipExtender.ToolTipTitle = "Visio";
			rbbVisio.ToolTipExtender.Visible = true;
			rbbVisio.Click += rbbVisio_Click;
			// 
			// rbbProject
			// 
			rbbProject.BackColor = Color.Transparent;
			rbbProject.Image = Properties.Resources.Project40;
			rbbProject.ImageAlign = ContentAlignment.TopCenter;
			rbbProject.Location = new Point(233, 3);
			rbbProject.Margin = new Padding(1);
			rbbProject.Name = "rbbProject";
			rbbProject.Padding = new Padding(2);
			rbbProject.Size = new Size(77, 62);
			rbbProject.TabIndex = 3;
			rbbProject.Text = "Project";
			rbbProject.TextAlign = ContentAlignment.BottomCenter;
			rbbProject.ToolTipExtender.Image = Properties.Resources.Project40;
			rbbProject.ToolTipExtender.ShowAlways = false;
			rbbProject.ToolTipExtender.ToolTipText = "Project";
			rbbProject.ToolTipExtender.ToolTipTitle = "Project";
			rbbProject.ToolTipExtender.Visible = true;
			rbbProject.Click += rbbProject_Click;
			// 
			// rbbOneNote
			// 
			rbbOneNote.Image = Properties.Resources.OneNote40;
			rbbOneNote.ImageAlign = ContentAlignment.TopCenter;
			rbbOneNote.Location = new Point(2, 3);
			rbbOneNote.Margin = new Padding(1);
			rbbOneNote.Name = "rbbOneNote";
			rbbOneNote.Padding = new Padding(2);
			rbbOneNote.Size = new Size(77, 62);
			rbbOneNote.TabIndex = 1;
			rbbOneNote.Text = "OneNote";
			rbbOneNote.TextAlign = ContentAlignment.BottomCenter;
			rbbOneNote.ToolTipExtender.Image = Properties.Resources.OneNote40;
			rbbOneNote.ToolTipExtender.ShowAlways = false;
			rbbOneNote.ToolTipExtender.ToolTipText = "OneNote";
			rbbOneNote.ToolTipExtender.ToolTipTitle = "OneNote";
			rbbOneNote.ToolTipExtender.Visible = true;
			rbbOneNote.Click += rbbOneNote_Click;
			// 
			// rbbInfopath
			// 
			rbbInfopath.Image = Properties.Resources.Infopath40;
			rbbInfopath.ImageAlign = ContentAlignment.TopCenter;
			rbbInfopath.Location = new Point(156, 3);
			rbbInfopath.Margin = new Padding(1);
			rbbInfopath.Name = "rbbInfopath";
			rbbInfopath.Padding = new Padding(2);
			rbbInfopath.Size = new Size(77, 62);
			rbbInfopath.TabIndex = 2;
			rbbInfopath.Text = "Infopath";
			rbbInfopath.TextAlign = ContentAlignment.BottomCenter;
			rbbInfopath.ToolTipExtender.Image = Properties.Resources.Infopath40;
			rbbInfopath.ToolTipExtender.ShowAlways = false;
			rbbInfopath.ToolTipExtender.ToolTipText = "Infopath";
			rbbInfopath.ToolTipExtender.ToolTipTitle = "Infopath";
			rbbInfopath.ToolTipExtender.Visible = true;
			rbbInfopath.Click += rbbInfopath_Click;
			// 
			// rbbFrontpage
			// 
			rbbFrontpage.Image = Properties.Resources.Frontpage40;
			rbbFrontpage.ImageAlign = ContentAlignment.TopCenter;
			rbbFrontpage.Location = new Point(79, 3);
			rbbFrontpage.Margin = new Padding(1);
			rbbFrontpage.Name = "rbbFrontpage";
			rbbFrontpage.Padding = new Padding(2);
			rbbFrontpage.Size = new Size(77, 62);
			rbbFrontpage.TabIndex = 2;
			rbbFrontpage.Text = "Frontpage";
			rbbFrontpage.TextAlign = ContentAlignment.BottomCenter;
			rbbFrontpage.ToolTipExtender.Image = Properties.Resources.Frontpage40;
			rbbFrontpage.ToolTipExtender.ShowAlways = false;
			rbbFrontpage.ToolTipExtender.ToolTipText = "Frontpage";
			rbbFrontpage.ToolTipExtender.ToolTipTitle = "Frontpage";
			rbbFrontpage.ToolTipExtender.Visible = true;
			rbbFrontpage.Click += rbbFrontpage_Click;
			// 
			// rbtTabService
			// 
			rbtTabService.Controls.Add(rbgService);
			rbtTabService.Location = new Point(4, 25);
			rbtTabService.Name = "rbtTabService";
			rbtTabService.Size = new Size(783, 84);
			rbtTabService.TabIndex = 2;
			rbtTabService.Text = "Service";
			rbtTabService.UseVisualStyleBackColor = true;
			// 
			// rbgService
			// 
			rbgService.Controls.Add(rbbInternet);
			rbgService.Controls.Add(rbbUpdate2);
			rbgService.Controls.Add(rbbServiceFAQ);
			rbgService.Controls.Add(rbbShop);
			rbgService.Dock = DockStyle.Left;
			rbgService.Location = new Point(0, 0);
			rbgService.Margin = new Padding(1);
			rbgService.Name = "rbgService";
			rbgService.Size = new Size(313, 84);
			rbgService.TabIndex = 2;
			rbgService.TabStop = false;
			rbgService.Text = "Service";
			// 
			// rbbInternet
			// 
			rbbInternet.Image = Properties.Resources.earth_48;
			rbbInternet.ImageAlign = ContentAlignment.TopCenter;
			rbbInternet.Location = new Point(156, 3);
			rbbInternet.Margin = new Padding(1);
			rbbInternet.Name = "rbbInternet";
			rbbInternet.Padding = new Padding(2);
			rbbInternet.Size = new Size(77, 62);
			rbbInternet.TabIndex = 4;
			rbbInternet.Text = "Internet";
			rbbInternet.TextAlign = ContentAlignment.BottomCenter;
			rbbInternet.ToolTipExtender.Image = Properties.Resources.earth_48;
			rbbInternet.ToolTipExtender.ShowAlways = false;
			rbbInternet.ToolTipExtender.ToolTipText = "Internet";
			rbbInternet.ToolTipExtender.ToolTipTitle = "Internet";
			rbbInternet.ToolTipExtender.Visible = true;
			rbbInternet.Click += rbbInternet_Click;
			// 
			// rbbUpdate2
			// 
			rbbUpdate2.Image = Properties.Resources.update_48;
			rbbUpdate2.ImageAlign = ContentAlignment.TopCenter;
			rbbUpdate2.Location = new Point(233, 3);
			rbbUpdate2.Margin = new Padding(1);
			rbbUpdate2.Name = "rbbUpdate2";
			rbbUpdate2.Padding = new Padding(2);
			rbbUpdate2.Size = new Size(77, 62);
			rbbUpdate2.TabIndex = 5;
			rbbUpdate2.Text = "Update";
			rbbUpdate2.TextAlign = ContentAlignment.BottomCenter;
			rbbUpdate2.ToolTipExtender.Image = Properties.Resources.update_48;
			rbbUpdate2.ToolTipExtender.ToolTipText = "Update";
			rbbUpdate2.ToolTipExtender.ToolTipTitle = "Update";
			rbbUpdate2.ToolTipExtender.Visible = true;
			rbbUpdate2.Click += rbiUpdate_Click;
			// 
			// rbbServiceFAQ
			// 
			rbbServiceFAQ.Image = Properties.Resources.chat_48;
			rbbServiceFAQ.ImageAlign = ContentAlignment.TopCenter;
			rbbServiceFAQ.Location = new Point(79, 3);
			rbbServiceFAQ.Margin = new Padding(1);
			rbbServiceFAQ.Name = "rbbServiceFAQ";
			rbbServiceFAQ.Padding = new Padding(2);
			rbbServiceFAQ.Size = new Size(77, 62);
			rbbServiceFAQ.TabIndex = 3;
			rbbServiceFAQ.Text = "Service";
			rbbServiceFAQ.TextAlign = ContentAlignment.BottomCenter;
			rbbServiceFAQ.ToolTipExtender.Image = Properties.Resources.chat_48;
			rbbServiceFAQ.ToolTipExtender.ShowAlways = false;
			rbbServiceFAQ.ToolTipExtender.ToolTipText = "Service";
			rbbServiceFAQ.ToolTipExtender.ToolTipTitle = "Service";
			rbbServiceFAQ.ToolTipExtender.Visible = true;
			rbbServiceFAQ.Click += rbbServiceFAQ_Click;
			// 
			// rbbShop
			// 
			rbbShop.Image = Properties.Resources.cart_48;
			rbbShop.ImageAlign = ContentAlignment.TopCenter;
			rbbShop.Location = new Point(2, 3);
			rbbShop.Margin = new Padding(0);
			rbbShop.Name = "rbbShop";
			rbbShop.Padding = new Padding(2);
			rbbShop.Size = new Size(77, 62);
			rbbShop.TabIndex = 2;
			rbbShop.Text = "Shop";
			rbbShop.TextAlign = ContentAlignment.BottomCenter;
			rbbShop.ToolTipExtender.Image = Properties.Resources.cart_48;
			rbbShop.ToolTipExtender.ShowAlways = false;
			rbbShop.ToolTipExtender.ToolTipText = "Shop";
			rbbShop.ToolTipExtender.ToolTipTitle = "Shop";
			rbbShop.ToolTipExtender.Visible = true;
			rbbShop.Click += rbbShop_Click;
			// 
			// cmsOptions
			// 
			cmsOptions.Items.AddRange(new ToolStripItem[]
			{
				mnuLanguages,
				mnuColorScheme,
				mnuEnableLookForUpdates,
				mnuShowLogFile,
				mnuDialogs
			});
			cmsOptions.Name = "cmsOptions";
			cmsOptions.Size = new Size(165, 114);
			cmsOptions.Closed += cmsOptions_Closed;
			// 
			// mnuLanguages
			// 
			mnuLanguages.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuLanguagesGerman,
				mnuLanguagesEnglish
			});
			mnuLanguages.Name = "mnuLanguages";
			mnuLanguages.Size = new Size(164, 22);
			mnuLanguages.Text = "Languages";
			// 
			// mnuLanguagesGerman
			// 
			mnuLanguagesGerman.Name = "mnuLanguagesGerman";
			mnuLanguagesGerman.Size = new Size(116, 22);
			mnuLanguagesGerman.Text = "German";
			mnuLanguagesGerman.Click += Language_Changed;
			// 
			// mnuLanguagesEnglish
			// 
			mnuLanguagesEnglish.Name = "mnuLanguagesEnglish";
			mnuLanguagesEnglish.Size = new Size(116, 22);
			mnuLanguagesEnglish.Text = "English";
			mnuLanguagesEnglish.Click += Language_Changed;
			// 
			// mnuColorScheme
			// 
			mnuColorScheme.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuColorSchemeBlack,
				mnuColorSchemeBlue,
				mnuColorSchemeOrange
			});
			mnuColorScheme.Name = "mnuColorScheme";
			mnuColorScheme.Size = new Size(164, 22);
			mnuColorScheme.Text = "Color scheme";
			// 
			// mnuColorSchemeBlack
			// 
			mnuColorSchemeBlack.Name = "mnuColorSchemeBlack";
			mnuColorSchemeBlack.Size = new Size(113, 22);
			mnuColorSchemeBlack.Text = "Black";
			mnuColorSchemeBlack.Click += ColorScheme_Changed;
			// 
			// mnuColorSchemeBlue
			// 
			mnuColorSchemeBlue.Name = "mnuColorSchemeBlue";
			mnuColorSchemeBlue.Size = new Size(113, 22);
			mnuColorSchemeBlue.Text = "Blue";
			mnuColorSchemeBlue.Click += ColorScheme_Changed;
			// 
			// mnuColorSchemeOrange
			// 
			mnuColorSchemeOrange.Name = "mnuColorSchemeOrange";
			mnuColorSchemeOrange.Size = new Size(113, 22);
			mnuColorSchemeOrange.Text = "Orange";
			mnuColorSchemeOrange.Click += ColorScheme_Changed;
			// 
			// mnuEnableLookForUpdates
			// 
			mnuEnableLookForUpdates.Checked = true;
			mnuEnableLookForUpdates.CheckState = CheckState.Checked;
			mnuEnableLookForUpdates.Name = "mnuEnableLookForUpdates";
			mnuEnableLookForUpdates.Size = new Size(164, 22);
			mnuEnableLookForUpdates.Text = "Look for Updates";
			mnuEnableLookForUpdates.Click += mnuEnableLookForUpdates_Click;
			// 
			// mnuShowLogFile
			// 
			mnuShowLogFile.Name = "mnuShowLogFile";
			mnuShowLogFile.Size = new Size(164, 22);
			mnuShowLogFile.Text = "Show Log file";
			mnuShowLogFile.Visible = false;
			mnuShowLogFile.Click += mnuShowLogFile_Click;
			// 
			// mnuDialogs
			// 
			mnuDialogs.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuRepairSuccess,
				mnuExportSuccess,
				mnuImportSuccess
			});
			mnuDialogs.Name = "mnuDialogs";
			mnuDialogs.Size = new Size(164, 22);
			mnuDialogs.Text = "Dialogs";
			// 
			// mnuRepairSuccess
			// 
			mnuRepairSuccess.Name = "mnuRepairSuccess";
			mnuRepairSuccess.Size = new Size(237, 22);
			mnuRepairSuccess.Text = "Enable Repair success";
			mnuRepairSuccess.Click += mnuRepairSuccess_Click;
			// 
			// mnuExportSuccess
			// 
			mnuExportSuccess.Name = "mnuExportSuccess";
			mnuExportSuccess.Size = new Size(237, 22);
			mnuExportSuccess.Text = "Enable Outlook export success";
			mnuExportSuccess.Click += mnuExportSuccess_Click;
			// 
			// mnuImportSuccess
			// 
			mnuImportSuccess.Name = "mnuImportSuccess";
			mnuImportSuccess.Size = new Size(237, 22);
			mnuImportSuccess.Text = "Enable Outlook import success";
			mnuImportSuccess.Click += mnuImportSuccess_Click;
			// 
			// imlIcons
			// 
			imlIcons.ColorDepth = ColorDepth.Depth8Bit;
			imlIcons.ImageSize = new Size(16, 16);
			imlIcons.TransparentColor = Color.Transparent;
			// 
			// toolTip1
			// 
			toolTip1.BackColor = Color.AliceBlue;
			toolTip1.IsBalloon = true;
			// 
			// pnlClient
			// 
			pnlClient.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			pnlClient.BackColor = SystemColors.Control;
			pnlClient.Controls.Add(pnlUpdateAvailable);
			pnlClient.Controls.Add(pnlUserRightsWarning);
			pnlClient.Location = new Point(8, 145);
			pnlClient.Name = "pnlClient";
			pnlClient.Size = new Size(783, 448);
			pnlClient.TabIndex = 6;
			// 
			// pnlUpdateAvailable
			// 
			pnlUpdateAvailable.BackColor = Color.LightYellow;
			pnlUpdateAvailable.Controls.Add(picUpdateAvailableClose);
			pnlUpdateAvailable.Controls.Add(picUpdateIco);
			pnlUpdateAvailable.Controls.Add(lblUpdateAvailableText);
			pnlUpdateAvailable.Cursor = Cursors.Hand;
			pnlUpdateAvailable.Dock = DockStyle.Top;
			pnlUpdateAvailable.Location = new Point(0, 22);
			pnlUpdateAvailable.Name = "pnlUpdateAvailable";
			pnlUpdateAvailable.Size = new Size(783, 22);
			pnlUpdateAvailable.TabIndex = 1;
			pnlUpdateAvailable.Visible = false;
			// 
			// picUpdateAvailableClose
			// 
			picUpdateAvailableClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			picUpdateAvailableClose.Image = (Image)resources.GetObject("picUpdateAvailableClose.Image");
			picUpdateAvailableClose.Location = new Point(762, 3);
			picUpdateAvailableClose.Name = "picUpdateAvailableClose";
			picUpdateAvailableClose.Size = new Size(16, 16);
			picUpdateAvailableClose.TabIndex = 2;
			picUpdateAvailableClose.TabStop = false;
			picUpdateAvailableClose.Click += picUpdateAvailableClose_Click;
			// 
			// picUpdateIco
			// 
			picUpdateIco.Cursor = Cursors.Hand;
			picUpdateIco.Image = Properties.Resources.update_16;
			picUpdateIco.Location = new Point(7, 2);
			picUpdateIco.Name = "picUpdateIco";
			picUpdateIco.Size = new Size(16, 16);
			picUpdateIco.TabIndex = 1;
			picUpdateIco.TabStop = false;
			picUpdateIco.Click += rbiUpdate_Click;
			// 
			// lblUpdateAvailableText
			// 
			lblUpdateAvailableText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lblUpdateAvailableText.AutoEllipsis = true;
			lblUpdateAvailableText.Cursor = Cursors.Hand;
			lblUpdateAvailableText.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			lblUpdateAvailableText.Location = new Point(30, 5);
			lblUpdateAvailableText.Name = "lblUpdateAvailableText";
			lblUpdateAvailableText.Size = new Size(724, 13);
			lblUpdateAvailableText.TabIndex = 0;
			lblUpdateAvailableText.Text = "A new update for this application is available. Click here to start the update process.";
			lblUpdateAvailableText.Click += rbiUpdate_Click;
			// 
			// pnlUserRightsWarning
			// 
			pnlUserRightsWarning.BackColor = Color.LightYellow;
			pnlUserRightsWarning.Controls.Add(picUserRightsWarningClose);
			pnlUserRightsWarning.Controls.Add(picUserRightsWarning);
			pnlUserRightsWarning.Controls.Add(lblUserRightsWarning);
			pnlUserRightsWarning.Cursor = Cursors.Hand;
			pnlUserRightsWarning.Dock = DockStyle.Top;
			pnlUserRightsWarning.Location = new Point(0, 0);
			pnlUserRightsWarning.Name = "pnlUserRightsWarning";
			pnlUserRightsWarning.Size = new Size(783, 22);
			pnlUserRightsWarning.TabIndex = 0;
			// 
			// picUserRightsWarningClose
			// 
			picUserRightsWarningClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			picUserRightsWarningClose.Image = (Image)resources.GetObject("picUserRightsWarningClose.Image");
			picUserRightsWarningClose.Location = new Point(762, 3);
			picUserRightsWarningClose.Name = "picUserRightsWarningClose";
			picUserRightsWarningClose.Size = new Size(16, 16);
			picUserRightsWarningClose.TabIndex = 2;
			picUserRightsWarningClose.TabStop = false;
			picUserRightsWarningClose.Click += picUserRightsWarningClose_Click;
			// 
			// picUserRightsWarning
			// 
			picUserRightsWarning.Cursor = Cursors.Hand;
			picUserRightsWarning.Image = (Image)resources.GetObject("picUserRightsWarning.Image");
			picUserRightsWarning.Location = new Point(7, 2);
			picUserRightsWarning.Name = "picUserRightsWarning";
			picUserRightsWarning.Size = new Size(16, 16);
			picUserRightsWarning.TabIndex = 1;
			picUserRightsWarning.TabStop = false;
			// 
			// lblUserRightsWarning
			// 
			lblUserRightsWarning.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lblUserRightsWarning.AutoEllipsis = true;
			lblUserRightsWarning.Cursor = Cursors.Hand;
			lblUserRightsWarning.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			lblUserRightsWarning.Location = new Point(30, 5);
			lblUserRightsWarning.Name = "lblUserRightsWarning";
			lblUserRightsWarning.Size = new Size(724, 13);
			lblUserRightsWarning.TabIndex = 0;
			lblUserRightsWarning.Text = "Not enough rights! The application was started with user rights. Start the program as administrator.";
			// 
			// lblOptions
			// 
			lblOptions.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			lblOptions.ForeColor = Color.White;
			lblOptions.Location = new Point(667, 37);
			lblOptions.Name = "lblOptions";
			lblOptions.Size = new Size(95, 17);
			lblOptions.TabIndex = 8;
			lblOptions.Text = "Options";
			lblOptions.TextAlign = ContentAlignment.TopRight;
			lblOptions.Click += lblOptions_Click;
			// 
			// rbiAbout
			// 
			rbiAbout.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			rbiAbout.Image = (Image)resources.GetObject("rbiAbout.Image");
			rbiAbout.Location = new Point(766, 31);
			rbiAbout.Margin = new Padding(0);
			rbiAbout.Name = "rbiAbout";
			rbiAbout.Size = new Size(24, 24);
			rbiAbout.TabIndex = 7;
			rbiAbout.TabStop = false;
			rbiAbout.ToolTipExtender.Image = (Image)resources.GetObject("rbiAbout.ToolTipExtender.Image");
			rbiAbout.ToolTipExtender.ToolTipText = null;
			rbiAbout.ToolTipExtender.ToolTipTitle = null;
			rbiAbout.Click += rbiAbout_Click;
			// 
			// postLoadTimer
			// 
			postLoadTimer.Enabled = true;
			postLoadTimer.Interval = 5000;
			postLoadTimer.Tick += PostLoadTimer_Tick;
			// 
			// FormMain
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.FromArgb(83, 83, 83);
			ClientSize = new Size(800, 600);
			Controls.Add(lblOptions);
			Controls.Add(rbiAbout);
			Controls.Add(pnlClient);
			Controls.Add(rbcMain);
			Cursor = Cursors.Default;
			Icon = (Icon)resources.GetObject("$this.Icon");
			MinimumSize = new Size(800, 600);
			Name = "FormMain";
			ShowIconOnlyInTray = true;
			StartPosition = FormStartPosition.CenterScreen;
			FormClosing += FormMain_FormClosing;
			Load += FormMain_Load;
			MouseDown += FormMain_MouseDown;
			rbcMain.ResumeLayout(false);
			rbtTabMainOfficeApps.ResumeLayout(false);
			rbgOutlookFunctions.ResumeLayout(false);
			cmsOtherFunctions.ResumeLayout(false);
			rbgFunctions.ResumeLayout(false);
			rbtTabOtherOfficeApps.ResumeLayout(false);
			rbgOtherOfficeApplications.ResumeLayout(false);
			rbtTabService.ResumeLayout(false);
			rbgService.ResumeLayout(false);
			cmsOptions.ResumeLayout(false);
			pnlClient.ResumeLayout(false);
			pnlUpdateAvailable.ResumeLayout(false);
			((ISupportInitialize)picUpdateAvailableClose).EndInit();
			((ISupportInitialize)picUpdateIco).EndInit();
			pnlUserRightsWarning.ResumeLayout(false);
			((ISupportInitialize)picUserRightsWarningClose).EndInit();
			((ISupportInitialize)picUserRightsWarning).EndInit();
			((ISupportInitialize)rbiAbout).EndInit();
			ResumeLayout(false);
		}
	}
}
