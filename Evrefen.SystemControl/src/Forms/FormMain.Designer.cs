using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Controls.Forms;

namespace Evrefen.SystemControl.Forms
{
    public partial class FormMain : FormGlass
    {
        /// <summary>
        /// Designer layout: ribbon tabs, banners, options menu; hidden groups start with
        /// Visible=false.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Evrefen.SystemControl.Forms.FormMain));
            this.rbcMain = new Evrefen.Controls.Ribbon.RibbonControl();
            this.rbtTabHidden = new Evrefen.Controls.Ribbon.RibbonTab();
            this.rbtTabPerformance = new Evrefen.Controls.Ribbon.RibbonTab();
            this.rbgAutostart = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.rbiAutostartDelete = new Evrefen.Controls.Ribbon.RibbonItem();
            this.rbiAutostartDisable = new Evrefen.Controls.Ribbon.RibbonItem();
            this.rbiAutostartEnable = new Evrefen.Controls.Ribbon.RibbonItem();
            this.rbbAutostartAdd = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbgPerformanceFunctions = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.OneClickOptimizerRibbonButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.WMIDefragButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbScheduler = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbMemoryDefrag = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbAutoStart = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbRegistryDefrag = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbRegistryRescue = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbRegistryAnalyse = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbtTabWindowsConfig = new Evrefen.Controls.Ribbon.RibbonTab();
            this.rbgWindowsConfigFunctions = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.rbbFirefox = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbInternetExplorer = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbControlPanel = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbAutomaticFolderClearing = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbHarddiskCleaning = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbtTabOffice = new Evrefen.Controls.Ribbon.RibbonTab();
            this.rbgOutlookFunctions = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.rbbOutlookBackupWizard = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbOutlookRestoreWizard = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbOutlookImport = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbOutlookRemove = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbOutlookExport = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbOutlookConfigure = new Evrefen.Controls.Ribbon.RibbonButton();
            this.cmsOtherFunctions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuMinToTray = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDisableSearchDownloadPrompt = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenPSTRepairTool = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenOSTRepairTool = new System.Windows.Forms.ToolStripMenuItem();
            this.rbgOfficeFunctions = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.rbbAdditionalOfficeProducts = new Evrefen.Controls.Ribbon.RibbonButton();
            this.cmsAdditionalOfficeProducts = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuFrontpage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInfopath = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOneNote = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProject = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPublisher = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVisio = new System.Windows.Forms.ToolStripMenuItem();
            this.rbbOffice = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbPowerpoint = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbAccess = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbExcel = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbOfficeWizard = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbWord = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbOutlook = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbtTabAdditional = new Evrefen.Controls.Ribbon.RibbonTab();
            this.rbgEditor = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.rbiEditorDelete = new Evrefen.Controls.Ribbon.RibbonItem();
            this.rbiEditorChange = new Evrefen.Controls.Ribbon.RibbonItem();
            this.rbbEditorAdd = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbgAdditionalFunctions = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.rbbBackup = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbWindowsTools = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbRegistryEditor = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbtTabService = new Evrefen.Controls.Ribbon.RibbonTab();
            this.rbgService = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.rbbInternet = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbUpdate2 = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbServiceFAQ = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbShop = new Evrefen.Controls.Ribbon.RibbonButton();
            this.imlIcons = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlClient = new System.Windows.Forms.Panel();
            this.TrailDaysPanel = new System.Windows.Forms.Panel();
            this.TrailDaysPictureBox = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.TrailDaysLabel = new System.Windows.Forms.Label();
            this.pnlUpdateAvailable = new System.Windows.Forms.Panel();
            this.picUpdateAvailableClose = new System.Windows.Forms.PictureBox();
            this.picUpdateIco = new System.Windows.Forms.PictureBox();
            this.lblUpdateAvailableText = new System.Windows.Forms.Label();
            this.pnlUserRightsWarning = new System.Windows.Forms.Panel();
            this.picUserRightsWarningClose = new System.Windows.Forms.PictureBox();
            this.picUserRightsWarning = new System.Windows.Forms.PictureBox();
            this.lblUserRightsWarning = new System.Windows.Forms.Label();
            this.cmsOptions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuLanguages = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLanguagesGerman = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLanguagesEnglish = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColorScheme = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColorSchemeBlack = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColorSchemeBlue = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColorSchemeOrange = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEnableLookForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteRecuseFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowLogFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDialogs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRepairSuccess = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportSuccess = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportSuccess = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowRegistryAnalysisDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowDefragSuccessMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowRAMDefragSuccessMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAppProtect = new System.Windows.Forms.ToolStripMenuItem();
            this.ConvertToFullversionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SystemObserverAutomaticallyStartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblOptions = new System.Windows.Forms.Label();
            this.tmrLookForUpdate = new System.Windows.Forms.Timer(this.components);
            this.rbiAbout = new Evrefen.Controls.Ribbon.RibbonItem();
            this.rbiHelp = new Evrefen.Controls.Ribbon.RibbonItem();
            this.btnStart = new Evrefen.Controls.Ribbon.RibbonBulletButton();
            this.TrailExpirationTimer = new System.Windows.Forms.Timer(this.components);
            this.rbcMain.SuspendLayout();
            this.rbtTabPerformance.SuspendLayout();
            this.rbgAutostart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbiAutostartDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbiAutostartDisable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbiAutostartEnable)).BeginInit();
            this.rbgPerformanceFunctions.SuspendLayout();
            this.rbtTabWindowsConfig.SuspendLayout();
            this.rbgWindowsConfigFunctions.SuspendLayout();
            this.rbtTabOffice.SuspendLayout();
            this.rbgOutlookFunctions.SuspendLayout();
            this.cmsOtherFunctions.SuspendLayout();
            this.rbgOfficeFunctions.SuspendLayout();
            this.cmsAdditionalOfficeProducts.SuspendLayout();
            this.rbtTabAdditional.SuspendLayout();
            this.rbgEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbiEditorDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbiEditorChange)).BeginInit();
            this.rbgAdditionalFunctions.SuspendLayout();
            this.rbtTabService.SuspendLayout();
            this.rbgService.SuspendLayout();
            this.pnlClient.SuspendLayout();
            this.TrailDaysPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrailDaysPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.pnlUpdateAvailable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picUpdateAvailableClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpdateIco)).BeginInit();
            this.pnlUserRightsWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picUserRightsWarningClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUserRightsWarning)).BeginInit();
            this.cmsOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbiAbout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbiHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // rbcMain
            // 
            this.rbcMain.Controls.Add(this.rbtTabHidden);
            this.rbcMain.Controls.Add(this.rbtTabPerformance);
            this.rbcMain.Controls.Add(this.rbtTabWindowsConfig);
            this.rbcMain.Controls.Add(this.rbtTabOffice);
            this.rbcMain.Controls.Add(this.rbtTabAdditional);
            this.rbcMain.Controls.Add(this.rbtTabService);
            this.rbcMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbcMain.Location = new System.Drawing.Point(4, 32);
            this.rbcMain.Name = "rbcMain";
            this.rbcMain.SelectedIndex = 1;
            this.rbcMain.Size = new System.Drawing.Size(843, 113);
            this.rbcMain.TabIndex = 3;
            this.rbcMain.Popup += new System.EventHandler(this.btnStart_Click);
            this.rbcMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rbcMain_KeyDown);
            // 
            // rbtTabHidden
            // 
            this.rbtTabHidden.Location = new System.Drawing.Point(4, 25);
            this.rbtTabHidden.Name = "rbtTabHidden";
            this.rbtTabHidden.Size = new System.Drawing.Size(835, 84);
            this.rbtTabHidden.TabIndex = 0;
            this.rbtTabHidden.UseVisualStyleBackColor = true;
            // 
            // rbtTabPerformance
            // 
            this.rbtTabPerformance.Controls.Add(this.rbgAutostart);
            this.rbtTabPerformance.Controls.Add(this.rbgPerformanceFunctions);
            this.rbtTabPerformance.Location = new System.Drawing.Point(4, 25);
            this.rbtTabPerformance.Name = "rbtTabPerformance";
            this.rbtTabPerformance.Size = new System.Drawing.Size(835, 84);
            this.rbtTabPerformance.TabIndex = 1;
            this.rbtTabPerformance.Text = "Performance";
            this.rbtTabPerformance.UseVisualStyleBackColor = true;
            // 
            // rbgAutostart
            // 
            this.rbgAutostart.Controls.Add(this.rbiAutostartDelete);
            this.rbgAutostart.Controls.Add(this.rbiAutostartDisable);
            this.rbgAutostart.Controls.Add(this.rbiAutostartEnable);
            this.rbgAutostart.Controls.Add(this.rbbAutostartAdd);
            this.rbgAutostart.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbgAutostart.Location = new System.Drawing.Point(734, 0);
            this.rbgAutostart.Margin = new System.Windows.Forms.Padding(1);
            this.rbgAutostart.Name = "rbgAutostart";
            this.rbgAutostart.Size = new System.Drawing.Size(102, 84);
            this.rbgAutostart.TabIndex = 2;
            this.rbgAutostart.TabStop = false;
            this.rbgAutostart.Text = "Autostart";
            this.rbgAutostart.Visible = false;
            // 
            // rbiAutostartDelete
            // 
            this.rbiAutostartDelete.Image = global::Evrefen.SystemControl.Properties.Resources.delete_24;
            this.rbiAutostartDelete.Location = new System.Drawing.Point(67, 33);
            this.rbiAutostartDelete.Margin = new System.Windows.Forms.Padding(0);
            this.rbiAutostartDelete.Name = "rbiAutostartDelete";
            this.rbiAutostartDelete.Size = new System.Drawing.Size(32, 32);
            this.rbiAutostartDelete.TabIndex = 6;
            this.rbiAutostartDelete.TabStop = false;
            this.rbiAutostartDelete.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.delete_24;
            this.rbiAutostartDelete.ToolTipExtender.ShowAlways = false;
            this.rbiAutostartDelete.ToolTipExtender.ToolTipText = null;
            this.rbiAutostartDelete.ToolTipExtender.ToolTipTitle = null;
            this.rbiAutostartDelete.ToolTipExtender.Visible = true;
            this.rbiAutostartDelete.Click += new System.EventHandler(this.rbiAutostartDelete_Click);
            // 
            // rbiAutostartDisable
            // 
            this.rbiAutostartDisable.Image = global::Evrefen.SystemControl.Properties.Resources.Handstop_24;
            this.rbiAutostartDisable.Location = new System.Drawing.Point(35, 33);
            this.rbiAutostartDisable.Margin = new System.Windows.Forms.Padding(0);
            this.rbiAutostartDisable.Name = "rbiAutostartDisable";
            this.rbiAutostartDisable.Size = new System.Drawing.Size(32, 32);
            this.rbiAutostartDisable.TabIndex = 5;
            this.rbiAutostartDisable.TabStop = false;
            this.rbiAutostartDisable.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.Handstop_24;
            this.rbiAutostartDisable.ToolTipExtender.ShowAlways = false;
            this.rbiAutostartDisable.ToolTipExtender.ToolTipText = null;
            this.rbiAutostartDisable.ToolTipExtender.ToolTipTitle = null;
            this.rbiAutostartDisable.ToolTipExtender.Visible = true;
            this.rbiAutostartDisable.Click += new System.EventHandler(this.rbiAutostartDisable_Click);
            // 
            // rbiAutostartEnable
            // 
            this.rbiAutostartEnable.Image = global::Evrefen.SystemControl.Properties.Resources.WizardFinish_24;
            this.rbiAutostartEnable.Location = new System.Drawing.Point(3, 33);
            this.rbiAutostartEnable.Margin = new System.Windows.Forms.Padding(0);
            this.rbiAutostartEnable.Name = "rbiAutostartEnable";
            this.rbiAutostartEnable.Size = new System.Drawing.Size(32, 32);
            this.rbiAutostartEnable.TabIndex = 4;
            this.rbiAutostartEnable.TabStop = false;
            this.rbiAutostartEnable.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.WizardFinish_24;
            this.rbiAutostartEnable.ToolTipExtender.ShowAlways = false;
            this.rbiAutostartEnable.ToolTipExtender.ToolTipText = null;
            this.rbiAutostartEnable.ToolTipExtender.ToolTipTitle = null;
            this.rbiAutostartEnable.ToolTipExtender.Visible = true;
            this.rbiAutostartEnable.Click += new System.EventHandler(this.rbiAutostartEnable_Click);
            // 
            // rbbAutostartAdd
            // 
            this.rbbAutostartAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rbbAutostartAdd.Location = new System.Drawing.Point(2, 3);
            this.rbbAutostartAdd.Margin = new System.Windows.Forms.Padding(1);
            this.rbbAutostartAdd.Name = "rbbAutostartAdd";
            this.rbbAutostartAdd.Padding = new System.Windows.Forms.Padding(2);
            this.rbbAutostartAdd.Size = new System.Drawing.Size(97, 29);
            this.rbbAutostartAdd.TabIndex = 0;
            this.rbbAutostartAdd.Text = "Add";
            this.rbbAutostartAdd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbbAutostartAdd.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.new_file_32;
            this.rbbAutostartAdd.ToolTipExtender.ToolTipText = "Add";
            this.rbbAutostartAdd.ToolTipExtender.ToolTipTitle = "Add";
            this.rbbAutostartAdd.ToolTipExtender.Visible = true;
            this.rbbAutostartAdd.Click += new System.EventHandler(this.rbbAutostartAdd_Click);
            // 
            // rbgPerformanceFunctions
            // 
            this.rbgPerformanceFunctions.Controls.Add(this.OneClickOptimizerRibbonButton);
            this.rbgPerformanceFunctions.Controls.Add(this.WMIDefragButton);
            this.rbgPerformanceFunctions.Controls.Add(this.rbbScheduler);
            this.rbgPerformanceFunctions.Controls.Add(this.rbbMemoryDefrag);
            this.rbgPerformanceFunctions.Controls.Add(this.rbbAutoStart);
            this.rbgPerformanceFunctions.Controls.Add(this.rbbRegistryDefrag);
            this.rbgPerformanceFunctions.Controls.Add(this.rbbRegistryRescue);
            this.rbgPerformanceFunctions.Controls.Add(this.rbbRegistryAnalyse);
            this.rbgPerformanceFunctions.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbgPerformanceFunctions.Location = new System.Drawing.Point(0, 0);
            this.rbgPerformanceFunctions.Margin = new System.Windows.Forms.Padding(1);
            this.rbgPerformanceFunctions.Name = "rbgPerformanceFunctions";
            this.rbgPerformanceFunctions.Size = new System.Drawing.Size(734, 84);
            this.rbgPerformanceFunctions.TabIndex = 0;
            this.rbgPerformanceFunctions.TabStop = false;
            this.rbgPerformanceFunctions.Text = "Functions";
            // 
            // OneClickOptimizerRibbonButton
            // 
            this.OneClickOptimizerRibbonButton.BackColor = System.Drawing.Color.Transparent;
            this.OneClickOptimizerRibbonButton.Image = global::Evrefen.SystemControl.Properties.Resources.wizard_32;
            this.OneClickOptimizerRibbonButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.OneClickOptimizerRibbonButton.Location = new System.Drawing.Point(1, 3);
            this.OneClickOptimizerRibbonButton.Margin = new System.Windows.Forms.Padding(1);
            this.OneClickOptimizerRibbonButton.Name = "OneClickOptimizerRibbonButton";
            this.OneClickOptimizerRibbonButton.Padding = new System.Windows.Forms.Padding(2);
            this.OneClickOptimizerRibbonButton.Size = new System.Drawing.Size(77, 62);
            this.OneClickOptimizerRibbonButton.TabIndex = 10;
            this.OneClickOptimizerRibbonButton.Text = "OneClick Optimizer";
            this.OneClickOptimizerRibbonButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.OneClickOptimizerRibbonButton.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.wizard_32;
            this.OneClickOptimizerRibbonButton.ToolTipExtender.ShowAlways = false;
            this.OneClickOptimizerRibbonButton.ToolTipExtender.ToolTipText = "OneClick Optimizer";
            this.OneClickOptimizerRibbonButton.ToolTipExtender.ToolTipTitle = "OneClick Optimizer";
            this.OneClickOptimizerRibbonButton.ToolTipExtender.Visible = true;
            this.OneClickOptimizerRibbonButton.Click += new System.EventHandler(this.StartButtonForm_OpenOneClickOptimizer);
            // 
            // WMIDefragButton
            // 
            this.WMIDefragButton.BackColor = System.Drawing.Color.Transparent;
            this.WMIDefragButton.Image = global::Evrefen.SystemControl.Properties.Resources.drive_defrag_48;
            this.WMIDefragButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.WMIDefragButton.Location = new System.Drawing.Point(478, 3);
            this.WMIDefragButton.Margin = new System.Windows.Forms.Padding(1);
            this.WMIDefragButton.Name = "WMIDefragButton";
            this.WMIDefragButton.Padding = new System.Windows.Forms.Padding(2);
            this.WMIDefragButton.Size = new System.Drawing.Size(100, 62);
            this.WMIDefragButton.TabIndex = 9;
            this.WMIDefragButton.Text = "Disk Defrag";
            this.WMIDefragButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.WMIDefragButton.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.drive_defrag_48;
            this.WMIDefragButton.ToolTipExtender.ShowAlways = false;
            this.WMIDefragButton.ToolTipExtender.ToolTipText = "Disk defrag";
            this.WMIDefragButton.ToolTipExtender.ToolTipTitle = "Disk defrag";
            this.WMIDefragButton.ToolTipExtender.Visible = true;
            this.WMIDefragButton.Click += new System.EventHandler(this.WMIDefragButton_Click);
            // 
            // rbbScheduler
            // 
            this.rbbScheduler.BackColor = System.Drawing.Color.Transparent;
            this.rbbScheduler.Image = global::Evrefen.SystemControl.Properties.Resources.schedule_44;
            this.rbbScheduler.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbScheduler.Location = new System.Drawing.Point(655, 3);
            this.rbbScheduler.Margin = new System.Windows.Forms.Padding(1);
            this.rbbScheduler.Name = "rbbScheduler";
            this.rbbScheduler.Padding = new System.Windows.Forms.Padding(2);
            this.rbbScheduler.Size = new System.Drawing.Size(77, 62);
            this.rbbScheduler.TabIndex = 8;
            this.rbbScheduler.Text = "Scheduler";
            this.rbbScheduler.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbScheduler.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.schedule_44;
            this.rbbScheduler.ToolTipExtender.ShowAlways = false;
            this.rbbScheduler.ToolTipExtender.ToolTipText = "Scheduler";
            this.rbbScheduler.ToolTipExtender.ToolTipTitle = "Scheduler";
            this.rbbScheduler.ToolTipExtender.Visible = true;
            this.rbbScheduler.Click += new System.EventHandler(this.rbbScheduler_Click);
            // 
            // rbbMemoryDefrag
            // 
            this.rbbMemoryDefrag.Image = ((System.Drawing.Image)(resources.GetObject("rbbMemoryDefrag.Image")));
            this.rbbMemoryDefrag.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbMemoryDefrag.Location = new System.Drawing.Point(378, 3);
            this.rbbMemoryDefrag.Margin = new System.Windows.Forms.Padding(1);
            this.rbbMemoryDefrag.Name = "rbbMemoryDefrag";
            this.rbbMemoryDefrag.Padding = new System.Windows.Forms.Padding(2);
            this.rbbMemoryDefrag.Size = new System.Drawing.Size(100, 62);
            this.rbbMemoryDefrag.TabIndex = 6;
            this.rbbMemoryDefrag.Text = "Memory Optimizer";
            this.rbbMemoryDefrag.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbMemoryDefrag.ToolTipExtender.Image = ((System.Drawing.Image)(resources.GetObject("rbbMemoryDefrag.ToolTipExtender.Image")));
            this.rbbMemoryDefrag.ToolTipExtender.ShowAlways = false;
            this.rbbMemoryDefrag.ToolTipExtender.ToolTipText = "Defrag";
            this.rbbMemoryDefrag.ToolTipExtender.ToolTipTitle = "Defrag";
            this.rbbMemoryDefrag.ToolTipExtender.Visible = true;
            this.rbbMemoryDefrag.Click += new System.EventHandler(this.rbbMemoryDefrag_Click);
            // 
            // rbbAutoStart
            // 
            this.rbbAutoStart.BackColor = System.Drawing.Color.Transparent;
            this.rbbAutoStart.Image = ((System.Drawing.Image)(resources.GetObject("rbbAutoStart.Image")));
            this.rbbAutoStart.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbAutoStart.Location = new System.Drawing.Point(278, 3);
            this.rbbAutoStart.Margin = new System.Windows.Forms.Padding(1);
            this.rbbAutoStart.Name = "rbbAutoStart";
            this.rbbAutoStart.Padding = new System.Windows.Forms.Padding(2);
            this.rbbAutoStart.Size = new System.Drawing.Size(100, 62);
            this.rbbAutoStart.TabIndex = 5;
            this.rbbAutoStart.Text = "Autostart Manager";
            this.rbbAutoStart.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbAutoStart.ToolTipExtender.Image = ((System.Drawing.Image)(resources.GetObject("rbbAutoStart.ToolTipExtender.Image")));
            this.rbbAutoStart.ToolTipExtender.ShowAlways = false;
            this.rbbAutoStart.ToolTipExtender.ToolTipText = "Autostart";
            this.rbbAutoStart.ToolTipExtender.ToolTipTitle = "Autostart";
            this.rbbAutoStart.ToolTipExtender.Visible = true;
            this.rbbAutoStart.Click += new System.EventHandler(this.rbbAutoStart_Click);
            // 
            // rbbRegistryDefrag
            // 
            this.rbbRegistryDefrag.Image = global::Evrefen.SystemControl.Properties.Resources.registry_compress_48;
            this.rbbRegistryDefrag.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbRegistryDefrag.Location = new System.Drawing.Point(178, 3);
            this.rbbRegistryDefrag.Margin = new System.Windows.Forms.Padding(1);
            this.rbbRegistryDefrag.Name = "rbbRegistryDefrag";
            this.rbbRegistryDefrag.Padding = new System.Windows.Forms.Padding(2);
            this.rbbRegistryDefrag.Size = new System.Drawing.Size(100, 62);
            this.rbbRegistryDefrag.TabIndex = 2;
            this.rbbRegistryDefrag.Text = "Registry Defrag";
            this.rbbRegistryDefrag.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbRegistryDefrag.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.registry_compress_48;
            this.rbbRegistryDefrag.ToolTipExtender.ShowAlways = false;
            this.rbbRegistryDefrag.ToolTipExtender.ToolTipText = "Defrag";
            this.rbbRegistryDefrag.ToolTipExtender.ToolTipTitle = "Defrag";
            this.rbbRegistryDefrag.ToolTipExtender.Visible = true;
            this.rbbRegistryDefrag.Click += new System.EventHandler(this.rbbRegistryDefrag_Click);
            // 
            // rbbRegistryRescue
            // 
            this.rbbRegistryRescue.Image = ((System.Drawing.Image)(resources.GetObject("rbbRegistryRescue.Image")));
            this.rbbRegistryRescue.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbRegistryRescue.Location = new System.Drawing.Point(578, 3);
            this.rbbRegistryRescue.Margin = new System.Windows.Forms.Padding(1);
            this.rbbRegistryRescue.Name = "rbbRegistryRescue";
            this.rbbRegistryRescue.Padding = new System.Windows.Forms.Padding(2);
            this.rbbRegistryRescue.ShowArrow = true;
            this.rbbRegistryRescue.Size = new System.Drawing.Size(77, 62);
            this.rbbRegistryRescue.TabIndex = 4;
            this.rbbRegistryRescue.Text = "Rescue";
            this.rbbRegistryRescue.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbRegistryRescue.ToolTipExtender.Image = ((System.Drawing.Image)(resources.GetObject("rbbRegistryRescue.ToolTipExtender.Image")));
            this.rbbRegistryRescue.ToolTipExtender.ShowAlways = false;
            this.rbbRegistryRescue.ToolTipExtender.ToolTipText = "Rescue";
            this.rbbRegistryRescue.ToolTipExtender.ToolTipTitle = "Rescue";
            this.rbbRegistryRescue.ToolTipExtender.Visible = true;
            this.rbbRegistryRescue.Popup += new System.EventHandler(this.rbbRegistryRescue_Click);
            // 
            // rbbRegistryAnalyse
            // 
            this.rbbRegistryAnalyse.Image = global::Evrefen.SystemControl.Properties.Resources.registry_test_48;
            this.rbbRegistryAnalyse.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbRegistryAnalyse.Location = new System.Drawing.Point(78, 3);
            this.rbbRegistryAnalyse.Margin = new System.Windows.Forms.Padding(1);
            this.rbbRegistryAnalyse.Name = "rbbRegistryAnalyse";
            this.rbbRegistryAnalyse.Padding = new System.Windows.Forms.Padding(2);
            this.rbbRegistryAnalyse.Size = new System.Drawing.Size(100, 62);
            this.rbbRegistryAnalyse.TabIndex = 2;
            this.rbbRegistryAnalyse.Text = "Registry Analyse";
            this.rbbRegistryAnalyse.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbRegistryAnalyse.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.registry_test_48;
            this.rbbRegistryAnalyse.ToolTipExtender.ShowAlways = false;
            this.rbbRegistryAnalyse.ToolTipExtender.ToolTipText = "Analyse";
            this.rbbRegistryAnalyse.ToolTipExtender.ToolTipTitle = "Analyse";
            this.rbbRegistryAnalyse.ToolTipExtender.Visible = true;
            this.rbbRegistryAnalyse.Click += new System.EventHandler(this.rbbRegistryScan_Click);
            // 
            // rbtTabWindowsConfig
            // 
            this.rbtTabWindowsConfig.Controls.Add(this.rbgWindowsConfigFunctions);
            this.rbtTabWindowsConfig.Location = new System.Drawing.Point(4, 25);
            this.rbtTabWindowsConfig.Name = "rbtTabWindowsConfig";
            this.rbtTabWindowsConfig.Size = new System.Drawing.Size(835, 84);
            this.rbtTabWindowsConfig.TabIndex = 3;
            this.rbtTabWindowsConfig.Text = "Windows Configuration";
            this.rbtTabWindowsConfig.UseVisualStyleBackColor = true;
            // 
            // rbgWindowsConfigFunctions
            // 
            this.rbgWindowsConfigFunctions.Controls.Add(this.rbbFirefox);
            this.rbgWindowsConfigFunctions.Controls.Add(this.rbbInternetExplorer);
            this.rbgWindowsConfigFunctions.Controls.Add(this.rbbControlPanel);
            this.rbgWindowsConfigFunctions.Controls.Add(this.rbbAutomaticFolderClearing);
            this.rbgWindowsConfigFunctions.Controls.Add(this.rbbHarddiskCleaning);
            this.rbgWindowsConfigFunctions.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbgWindowsConfigFunctions.Location = new System.Drawing.Point(0, 0);
            this.rbgWindowsConfigFunctions.Margin = new System.Windows.Forms.Padding(1);
            this.rbgWindowsConfigFunctions.Name = "rbgWindowsConfigFunctions";
            this.rbgWindowsConfigFunctions.Size = new System.Drawing.Size(534, 84);
            this.rbgWindowsConfigFunctions.TabIndex = 0;
            this.rbgWindowsConfigFunctions.TabStop = false;
            this.rbgWindowsConfigFunctions.Text = "Functions";
            // 
            // rbbFirefox
            // 
            this.rbbFirefox.Image = global::Evrefen.SystemControl.Properties.Resources.firefox40;
            this.rbbFirefox.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbFirefox.Location = new System.Drawing.Point(432, 3);
            this.rbbFirefox.Margin = new System.Windows.Forms.Padding(1);
            this.rbbFirefox.Name = "rbbFirefox";
            this.rbbFirefox.Padding = new System.Windows.Forms.Padding(2);
            this.rbbFirefox.Size = new System.Drawing.Size(100, 62);
            this.rbbFirefox.TabIndex = 4;
            this.rbbFirefox.Text = "Firefox Browser";
            this.rbbFirefox.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbFirefox.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.firefox40;
            this.rbbFirefox.ToolTipExtender.ToolTipText = "Firefox";
            this.rbbFirefox.ToolTipExtender.ToolTipTitle = "Firefox";
            this.rbbFirefox.ToolTipExtender.Visible = true;
            this.rbbFirefox.Click += new System.EventHandler(this.rbbFirefox_Click);
            // 
            // rbbInternetExplorer
            // 
            this.rbbInternetExplorer.Image = global::Evrefen.SystemControl.Properties.Resources.Internet_Explorer40;
            this.rbbInternetExplorer.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbInternetExplorer.Location = new System.Drawing.Point(332, 3);
            this.rbbInternetExplorer.Margin = new System.Windows.Forms.Padding(1);
            this.rbbInternetExplorer.Name = "rbbInternetExplorer";
            this.rbbInternetExplorer.Padding = new System.Windows.Forms.Padding(2);
            this.rbbInternetExplorer.Size = new System.Drawing.Size(100, 62);
            this.rbbInternetExplorer.TabIndex = 3;
            this.rbbInternetExplorer.Text = "Internet Explorer";
            this.rbbInternetExplorer.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbInternetExplorer.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.Internet_Explorer40;
            this.rbbInternetExplorer.ToolTipExtender.ToolTipText = "Windows Explorer";
            this.rbbInternetExplorer.ToolTipExtender.ToolTipTitle = "Windows Explorer";
            this.rbbInternetExplorer.ToolTipExtender.Visible = true;
            this.rbbInternetExplorer.Click += new System.EventHandler(this.rbbInternetExplorer_Click);
            // 
            // rbbControlPanel
            // 
            this.rbbControlPanel.Image = global::Evrefen.SystemControl.Properties.Resources.ControlPanel40;
            this.rbbControlPanel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbControlPanel.Location = new System.Drawing.Point(232, 3);
            this.rbbControlPanel.Margin = new System.Windows.Forms.Padding(1);
            this.rbbControlPanel.Name = "rbbControlPanel";
            this.rbbControlPanel.Padding = new System.Windows.Forms.Padding(2);
            this.rbbControlPanel.Size = new System.Drawing.Size(100, 62);
            this.rbbControlPanel.TabIndex = 2;
            this.rbbControlPanel.Text = "Control Panel";
            this.rbbControlPanel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbControlPanel.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.ControlPanel40;
            this.rbbControlPanel.ToolTipExtender.ToolTipText = "Control Panel";
            this.rbbControlPanel.ToolTipExtender.ToolTipTitle = "Control Panel";
            this.rbbControlPanel.ToolTipExtender.Visible = true;
            this.rbbControlPanel.Click += new System.EventHandler(this.rbbControlPanel_Click);
            // 
            // rbbAutomaticFolderClearing
            // 
            this.rbbAutomaticFolderClearing.Image = global::Evrefen.SystemControl.Properties.Resources.schedule_44;
            this.rbbAutomaticFolderClearing.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbAutomaticFolderClearing.Location = new System.Drawing.Point(117, 3);
            this.rbbAutomaticFolderClearing.Margin = new System.Windows.Forms.Padding(1);
            this.rbbAutomaticFolderClearing.Name = "rbbAutomaticFolderClearing";
            this.rbbAutomaticFolderClearing.Padding = new System.Windows.Forms.Padding(2);
            this.rbbAutomaticFolderClearing.Size = new System.Drawing.Size(115, 62);
            this.rbbAutomaticFolderClearing.TabIndex = 1;
            this.rbbAutomaticFolderClearing.Text = "Automatic clearing";
            this.rbbAutomaticFolderClearing.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbAutomaticFolderClearing.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.schedule_44;
            this.rbbAutomaticFolderClearing.ToolTipExtender.ToolTipText = "Automatic clearing";
            this.rbbAutomaticFolderClearing.ToolTipExtender.ToolTipTitle = "Automatic clearing";
            this.rbbAutomaticFolderClearing.ToolTipExtender.Visible = true;
            this.rbbAutomaticFolderClearing.Click += new System.EventHandler(this.rbbAutomaticFolderClearing_Click);
            // 
            // rbbHarddiskCleaning
            // 
            this.rbbHarddiskCleaning.Image = global::Evrefen.SystemControl.Properties.Resources.drive_clean_48;
            this.rbbHarddiskCleaning.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbHarddiskCleaning.Location = new System.Drawing.Point(2, 3);
            this.rbbHarddiskCleaning.Margin = new System.Windows.Forms.Padding(1);
            this.rbbHarddiskCleaning.Name = "rbbHarddiskCleaning";
            this.rbbHarddiskCleaning.Padding = new System.Windows.Forms.Padding(2);
            this.rbbHarddiskCleaning.Size = new System.Drawing.Size(115, 62);
            this.rbbHarddiskCleaning.TabIndex = 0;
            this.rbbHarddiskCleaning.Text = "Harddisk cleaning";
            this.rbbHarddiskCleaning.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbHarddiskCleaning.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.drive_clean_48;
            this.rbbHarddiskCleaning.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.rbbHarddiskCleaning.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.rbbHarddiskCleaning.ToolTipExtender.Visible = true;
            this.rbbHarddiskCleaning.Click += new System.EventHandler(this.rbbHarddiskCleaning_Click);
            // 
            // rbtTabOffice
            // 
            this.rbtTabOffice.Controls.Add(this.rbgOutlookFunctions);
            this.rbtTabOffice.Controls.Add(this.rbgOfficeFunctions);
            this.rbtTabOffice.Location = new System.Drawing.Point(4, 25);
            this.rbtTabOffice.Name = "rbtTabOffice";
            this.rbtTabOffice.Size = new System.Drawing.Size(835, 84);
            this.rbtTabOffice.TabIndex = 4;
            this.rbtTabOffice.Text = "Office Tools";
            this.rbtTabOffice.UseVisualStyleBackColor = true;
            // 
            // rbgOutlookFunctions
            // 
            this.rbgOutlookFunctions.Controls.Add(this.rbbOutlookBackupWizard);
            this.rbgOutlookFunctions.Controls.Add(this.rbbOutlookRestoreWizard);
            this.rbgOutlookFunctions.Controls.Add(this.rbbOutlookImport);
            this.rbgOutlookFunctions.Controls.Add(this.rbbOutlookRemove);
            this.rbgOutlookFunctions.Controls.Add(this.rbbOutlookExport);
            this.rbgOutlookFunctions.Controls.Add(this.rbbOutlookConfigure);
            this.rbgOutlookFunctions.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbgOutlookFunctions.Location = new System.Drawing.Point(620, 0);
            this.rbgOutlookFunctions.Margin = new System.Windows.Forms.Padding(1);
            this.rbgOutlookFunctions.Name = "rbgOutlookFunctions";
            this.rbgOutlookFunctions.Size = new System.Drawing.Size(130, 84);
            this.rbgOutlookFunctions.TabIndex = 3;
            this.rbgOutlookFunctions.TabStop = false;
            this.rbgOutlookFunctions.Text = "Functions";
            this.rbgOutlookFunctions.Visible = false;
            // 
            // rbbOutlookBackupWizard
            // 
            this.rbbOutlookBackupWizard.Image = global::Evrefen.SystemControl.Properties.Resources.email_export_24;
            this.rbbOutlookBackupWizard.Location = new System.Drawing.Point(95, 2);
            this.rbbOutlookBackupWizard.Margin = new System.Windows.Forms.Padding(1);
            this.rbbOutlookBackupWizard.Name = "rbbOutlookBackupWizard";
            this.rbbOutlookBackupWizard.Padding = new System.Windows.Forms.Padding(2);
            this.rbbOutlookBackupWizard.Size = new System.Drawing.Size(32, 32);
            this.rbbOutlookBackupWizard.TabIndex = 6;
            this.rbbOutlookBackupWizard.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbbOutlookBackupWizard.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.email_export_24;
            this.rbbOutlookBackupWizard.ToolTipExtender.ShowAlways = false;
            this.rbbOutlookBackupWizard.ToolTipExtender.ToolTipText = null;
            this.rbbOutlookBackupWizard.ToolTipExtender.ToolTipTitle = null;
            this.rbbOutlookBackupWizard.ToolTipExtender.Visible = true;
            this.rbbOutlookBackupWizard.Click += new System.EventHandler(this.StartButtonForm_OpenOutlookExport);
            // 
            // rbbOutlookRestoreWizard
            // 
            this.rbbOutlookRestoreWizard.Image = global::Evrefen.SystemControl.Properties.Resources.email_import_24;
            this.rbbOutlookRestoreWizard.Location = new System.Drawing.Point(95, 33);
            this.rbbOutlookRestoreWizard.Margin = new System.Windows.Forms.Padding(1);
            this.rbbOutlookRestoreWizard.Name = "rbbOutlookRestoreWizard";
            this.rbbOutlookRestoreWizard.Padding = new System.Windows.Forms.Padding(2);
            this.rbbOutlookRestoreWizard.Size = new System.Drawing.Size(32, 32);
            this.rbbOutlookRestoreWizard.TabIndex = 5;
            this.rbbOutlookRestoreWizard.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbbOutlookRestoreWizard.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.email_import_24;
            this.rbbOutlookRestoreWizard.ToolTipExtender.ShowAlways = false;
            this.rbbOutlookRestoreWizard.ToolTipExtender.ToolTipText = null;
            this.rbbOutlookRestoreWizard.ToolTipExtender.ToolTipTitle = null;
            this.rbbOutlookRestoreWizard.ToolTipExtender.Visible = true;
            this.rbbOutlookRestoreWizard.Click += new System.EventHandler(this.StartButtonForm_OpenOutlookImport);
            // 
            // rbbOutlookImport
            // 
            this.rbbOutlookImport.Image = global::Evrefen.SystemControl.Properties.Resources.redo24;
            this.rbbOutlookImport.Location = new System.Drawing.Point(33, 33);
            this.rbbOutlookImport.Margin = new System.Windows.Forms.Padding(1);
            this.rbbOutlookImport.Name = "rbbOutlookImport";
            this.rbbOutlookImport.Padding = new System.Windows.Forms.Padding(2);
            this.rbbOutlookImport.Size = new System.Drawing.Size(32, 32);
            this.rbbOutlookImport.TabIndex = 1;
            this.rbbOutlookImport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbbOutlookImport.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.redo24;
            this.rbbOutlookImport.ToolTipExtender.ShowAlways = false;
            this.rbbOutlookImport.ToolTipExtender.ToolTipText = null;
            this.rbbOutlookImport.ToolTipExtender.ToolTipTitle = null;
            this.rbbOutlookImport.ToolTipExtender.Visible = true;
            this.rbbOutlookImport.Click += new System.EventHandler(this.rbbOutlookImport_Click);
            // 
            // rbbOutlookRemove
            // 
            this.rbbOutlookRemove.Image = global::Evrefen.SystemControl.Properties.Resources.delete_24;
            this.rbbOutlookRemove.Location = new System.Drawing.Point(64, 33);
            this.rbbOutlookRemove.Margin = new System.Windows.Forms.Padding(1);
            this.rbbOutlookRemove.Name = "rbbOutlookRemove";
            this.rbbOutlookRemove.Padding = new System.Windows.Forms.Padding(2);
            this.rbbOutlookRemove.Size = new System.Drawing.Size(32, 32);
            this.rbbOutlookRemove.TabIndex = 4;
            this.rbbOutlookRemove.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbbOutlookRemove.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.delete_24;
            this.rbbOutlookRemove.ToolTipExtender.ShowAlways = false;
            this.rbbOutlookRemove.ToolTipExtender.ToolTipText = null;
            this.rbbOutlookRemove.ToolTipExtender.ToolTipTitle = null;
            this.rbbOutlookRemove.ToolTipExtender.Visible = true;
            this.rbbOutlookRemove.Click += new System.EventHandler(this.rbbOutlookRemove_Click);
            // 
            // rbbOutlookExport
            // 
            this.rbbOutlookExport.Image = global::Evrefen.SystemControl.Properties.Resources.undo24;
            this.rbbOutlookExport.Location = new System.Drawing.Point(2, 33);
            this.rbbOutlookExport.Margin = new System.Windows.Forms.Padding(1);
            this.rbbOutlookExport.Name = "rbbOutlookExport";
            this.rbbOutlookExport.Padding = new System.Windows.Forms.Padding(2);
            this.rbbOutlookExport.Size = new System.Drawing.Size(32, 32);
            this.rbbOutlookExport.TabIndex = 3;
            this.rbbOutlookExport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbbOutlookExport.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.undo24;
            this.rbbOutlookExport.ToolTipExtender.ShowAlways = false;
            this.rbbOutlookExport.ToolTipExtender.ToolTipText = null;
            this.rbbOutlookExport.ToolTipExtender.ToolTipTitle = null;
            this.rbbOutlookExport.ToolTipExtender.Visible = true;
            this.rbbOutlookExport.Click += new System.EventHandler(this.rbbOutlookExport_Click);
            // 
            // rbbOutlookConfigure
            // 
            this.rbbOutlookConfigure.ContextMenuStrip = this.cmsOtherFunctions;
            this.rbbOutlookConfigure.Location = new System.Drawing.Point(2, 3);
            this.rbbOutlookConfigure.Margin = new System.Windows.Forms.Padding(1);
            this.rbbOutlookConfigure.Name = "rbbOutlookConfigure";
            this.rbbOutlookConfigure.Padding = new System.Windows.Forms.Padding(2);
            this.rbbOutlookConfigure.ShowArrow = true;
            this.rbbOutlookConfigure.Size = new System.Drawing.Size(94, 32);
            this.rbbOutlookConfigure.TabIndex = 0;
            this.rbbOutlookConfigure.Text = "Configure";
            this.rbbOutlookConfigure.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbbOutlookConfigure.ToolTipExtender.ShowAlways = false;
            this.rbbOutlookConfigure.ToolTipExtender.ShowIfPressed = true;
            this.rbbOutlookConfigure.ToolTipExtender.ToolTipText = "Min to tray";
            this.rbbOutlookConfigure.ToolTipExtender.ToolTipTitle = "Min to tray";
            this.rbbOutlookConfigure.ToolTipExtender.Visible = true;
            // 
            // cmsOtherFunctions
            // 
            this.cmsOtherFunctions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMinToTray,
            this.mnuDisableSearchDownloadPrompt,
            this.mnuOpenPSTRepairTool,
            this.mnuOpenOSTRepairTool});
            this.cmsOtherFunctions.Name = "cmsOtherFunctions";
            this.cmsOtherFunctions.Size = new System.Drawing.Size(249, 92);
            // 
            // mnuMinToTray
            // 
            this.mnuMinToTray.Name = "mnuMinToTray";
            this.mnuMinToTray.Size = new System.Drawing.Size(248, 22);
            this.mnuMinToTray.Text = "Min to tray";
            this.mnuMinToTray.Click += new System.EventHandler(this.mnuMinToTray_Click);
            // 
            // mnuDisableSearchDownloadPrompt
            // 
            this.mnuDisableSearchDownloadPrompt.Name = "mnuDisableSearchDownloadPrompt";
            this.mnuDisableSearchDownloadPrompt.Size = new System.Drawing.Size(248, 22);
            this.mnuDisableSearchDownloadPrompt.Text = "Disable search download prompt";
            this.mnuDisableSearchDownloadPrompt.Click += new System.EventHandler(this.mnuDisableSearchDownloadPrompt_Click);
            // 
            // mnuOpenPSTRepairTool
            // 
            this.mnuOpenPSTRepairTool.Image = global::Evrefen.SystemControl.Properties.Resources.Emergency4_16;
            this.mnuOpenPSTRepairTool.Name = "mnuOpenPSTRepairTool";
            this.mnuOpenPSTRepairTool.Size = new System.Drawing.Size(248, 22);
            this.mnuOpenPSTRepairTool.Text = "Open PST repair tool";
            this.mnuOpenPSTRepairTool.Click += new System.EventHandler(this.mnuOpenPSTRepairTool_Click);
            // 
            // mnuOpenOSTRepairTool
            // 
            this.mnuOpenOSTRepairTool.Image = global::Evrefen.SystemControl.Properties.Resources.Emergency3_16;
            this.mnuOpenOSTRepairTool.Name = "mnuOpenOSTRepairTool";
            this.mnuOpenOSTRepairTool.Size = new System.Drawing.Size(248, 22);
            this.mnuOpenOSTRepairTool.Text = "Open OST repair tool";
            this.mnuOpenOSTRepairTool.Click += new System.EventHandler(this.mnuOpenOSTRepairTool_Click);
            // 
            // rbgOfficeFunctions
            // 
            this.rbgOfficeFunctions.Controls.Add(this.rbbAdditionalOfficeProducts);
            this.rbgOfficeFunctions.Controls.Add(this.rbbOffice);
            this.rbgOfficeFunctions.Controls.Add(this.rbbPowerpoint);
            this.rbgOfficeFunctions.Controls.Add(this.rbbAccess);
            this.rbgOfficeFunctions.Controls.Add(this.rbbExcel);
            this.rbgOfficeFunctions.Controls.Add(this.rbbOfficeWizard);
            this.rbgOfficeFunctions.Controls.Add(this.rbbWord);
            this.rbgOfficeFunctions.Controls.Add(this.rbbOutlook);
            this.rbgOfficeFunctions.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbgOfficeFunctions.Location = new System.Drawing.Point(0, 0);
            this.rbgOfficeFunctions.Margin = new System.Windows.Forms.Padding(1);
            this.rbgOfficeFunctions.Name = "rbgOfficeFunctions";
            this.rbgOfficeFunctions.Size = new System.Drawing.Size(620, 84);
            this.rbgOfficeFunctions.TabIndex = 2;
            this.rbgOfficeFunctions.TabStop = false;
            this.rbgOfficeFunctions.Text = "Most available Office applications";
            // 
            // rbbAdditionalOfficeProducts
            // 
            this.rbbAdditionalOfficeProducts.BackColor = System.Drawing.Color.Transparent;
            this.rbbAdditionalOfficeProducts.ContextMenuStrip = this.cmsAdditionalOfficeProducts;
            this.rbbAdditionalOfficeProducts.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbAdditionalOfficeProducts.Location = new System.Drawing.Point(541, 3);
            this.rbbAdditionalOfficeProducts.Margin = new System.Windows.Forms.Padding(1);
            this.rbbAdditionalOfficeProducts.Name = "rbbAdditionalOfficeProducts";
            this.rbbAdditionalOfficeProducts.Padding = new System.Windows.Forms.Padding(2);
            this.rbbAdditionalOfficeProducts.ShowArrow = true;
            this.rbbAdditionalOfficeProducts.Size = new System.Drawing.Size(77, 62);
            this.rbbAdditionalOfficeProducts.TabIndex = 7;
            this.rbbAdditionalOfficeProducts.Text = "Additional Office Products";
            this.rbbAdditionalOfficeProducts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbbAdditionalOfficeProducts.ToolTipExtender.ShowAlways = false;
            this.rbbAdditionalOfficeProducts.ToolTipExtender.ToolTipText = "Additional Office Products";
            this.rbbAdditionalOfficeProducts.ToolTipExtender.ToolTipTitle = "Additional Office Products";
            this.rbbAdditionalOfficeProducts.ToolTipExtender.Visible = true;
            // 
            // cmsAdditionalOfficeProducts
            // 
            this.cmsAdditionalOfficeProducts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFrontpage,
            this.mnuInfopath,
            this.mnuOneNote,
            this.mnuProject,
            this.mnuPublisher,
            this.mnuVisio});
            this.cmsAdditionalOfficeProducts.Name = "cmsAdditionalOfficeProducts";
            this.cmsAdditionalOfficeProducts.Size = new System.Drawing.Size(129, 136);
            // 
            // mnuFrontpage
            // 
            this.mnuFrontpage.Image = global::Evrefen.SystemControl.Properties.Resources.Frontpage40;
            this.mnuFrontpage.Name = "mnuFrontpage";
            this.mnuFrontpage.Size = new System.Drawing.Size(128, 22);
            this.mnuFrontpage.Text = "Frontpage";
            this.mnuFrontpage.Click += new System.EventHandler(this.rbbFrontpage_Click);
            // 
            // mnuInfopath
            // 
            this.mnuInfopath.Image = global::Evrefen.SystemControl.Properties.Resources.Infopath40;
            this.mnuInfopath.Name = "mnuInfopath";
            this.mnuInfopath.Size = new System.Drawing.Size(128, 22);
            this.mnuInfopath.Text = "Infopath";
            this.mnuInfopath.Click += new System.EventHandler(this.rbbInfopath_Click);
            // 
            // mnuOneNote
            // 
            this.mnuOneNote.Image = global::Evrefen.SystemControl.Properties.Resources.OneNote40;
            this.mnuOneNote.Name = "mnuOneNote";
            this.mnuOneNote.Size = new System.Drawing.Size(128, 22);
            this.mnuOneNote.Text = "OneNote";
            this.mnuOneNote.Click += new System.EventHandler(this.rbbOneNote_Click);
            // 
            // mnuProject
            // 
            this.mnuProject.Image = global::Evrefen.SystemControl.Properties.Resources.Project40;
            this.mnuProject.Name = "mnuProject";
            this.mnuProject.Size = new System.Drawing.Size(128, 22);
            this.mnuProject.Text = "Project";
            this.mnuProject.Click += new System.EventHandler(this.rbbProject_Click);
            // 
            // mnuPublisher
            // 
            this.mnuPublisher.Image = global::Evrefen.SystemControl.Properties.Resources.Publisher40;
            this.mnuPublisher.Name = "mnuPublisher";
            this.mnuPublisher.Size = new System.Drawing.Size(128, 22);
            this.mnuPublisher.Text = "Publisher";
            this.mnuPublisher.Click += new System.EventHandler(this.rbbPublisher_Click);
            // 
            // mnuVisio
            // 
            this.mnuVisio.Image = global::Evrefen.SystemControl.Properties.Resources.Visio40;
            this.mnuVisio.Name = "mnuVisio";
            this.mnuVisio.Size = new System.Drawing.Size(128, 22);
            this.mnuVisio.Text = "Visio";
            this.mnuVisio.Click += new System.EventHandler(this.rbbVisio_Click);
            // 
            // rbbOffice
            // 
            this.rbbOffice.BackColor = System.Drawing.Color.Transparent;
            this.rbbOffice.Image = global::Evrefen.SystemControl.Properties.Resources.Office40;
            this.rbbOffice.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbOffice.Location = new System.Drawing.Point(464, 3);
            this.rbbOffice.Margin = new System.Windows.Forms.Padding(1);
            this.rbbOffice.Name = "rbbOffice";
            this.rbbOffice.Padding = new System.Windows.Forms.Padding(2);
            this.rbbOffice.Size = new System.Drawing.Size(77, 62);
            this.rbbOffice.TabIndex = 6;
            this.rbbOffice.Text = "Office";
            this.rbbOffice.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbOffice.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.Office40;
            this.rbbOffice.ToolTipExtender.ShowAlways = false;
            this.rbbOffice.ToolTipExtender.ToolTipText = "Scheduler";
            this.rbbOffice.ToolTipExtender.ToolTipTitle = "Scheduler";
            this.rbbOffice.ToolTipExtender.Visible = true;
            this.rbbOffice.Click += new System.EventHandler(this.rbbOffice_Click);
            // 
            // rbbPowerpoint
            // 
            this.rbbPowerpoint.BackColor = System.Drawing.Color.Transparent;
            this.rbbPowerpoint.Image = global::Evrefen.SystemControl.Properties.Resources.PowerPoint40;
            this.rbbPowerpoint.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbPowerpoint.Location = new System.Drawing.Point(310, 3);
            this.rbbPowerpoint.Margin = new System.Windows.Forms.Padding(1);
            this.rbbPowerpoint.Name = "rbbPowerpoint";
            this.rbbPowerpoint.Padding = new System.Windows.Forms.Padding(2);
            this.rbbPowerpoint.Size = new System.Drawing.Size(77, 62);
            this.rbbPowerpoint.TabIndex = 5;
            this.rbbPowerpoint.Text = "Powerpoint";
            this.rbbPowerpoint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbPowerpoint.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.PowerPoint40;
            this.rbbPowerpoint.ToolTipExtender.ShowAlways = false;
            this.rbbPowerpoint.ToolTipExtender.ToolTipText = "Autostart";
            this.rbbPowerpoint.ToolTipExtender.ToolTipTitle = "Autostart";
            this.rbbPowerpoint.ToolTipExtender.Visible = true;
            this.rbbPowerpoint.Click += new System.EventHandler(this.rbbPowerpoint_Click);
            // 
            // rbbAccess
            // 
            this.rbbAccess.Image = global::Evrefen.SystemControl.Properties.Resources.Access40;
            this.rbbAccess.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbAccess.Location = new System.Drawing.Point(387, 3);
            this.rbbAccess.Margin = new System.Windows.Forms.Padding(1);
            this.rbbAccess.Name = "rbbAccess";
            this.rbbAccess.Padding = new System.Windows.Forms.Padding(2);
            this.rbbAccess.Size = new System.Drawing.Size(77, 62);
            this.rbbAccess.TabIndex = 4;
            this.rbbAccess.Text = "Access";
            this.rbbAccess.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbAccess.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.Access40;
            this.rbbAccess.ToolTipExtender.ShowAlways = false;
            this.rbbAccess.ToolTipExtender.ToolTipText = "Rescue";
            this.rbbAccess.ToolTipExtender.ToolTipTitle = "Rescue";
            this.rbbAccess.ToolTipExtender.Visible = true;
            this.rbbAccess.Click += new System.EventHandler(this.rbbAccess_Click);
            // 
            // rbbExcel
            // 
            this.rbbExcel.BackColor = System.Drawing.Color.Transparent;
            this.rbbExcel.Image = global::Evrefen.SystemControl.Properties.Resources.Excel40;
            this.rbbExcel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbExcel.Location = new System.Drawing.Point(233, 3);
            this.rbbExcel.Margin = new System.Windows.Forms.Padding(1);
            this.rbbExcel.Name = "rbbExcel";
            this.rbbExcel.Padding = new System.Windows.Forms.Padding(2);
            this.rbbExcel.Size = new System.Drawing.Size(77, 62);
            this.rbbExcel.TabIndex = 3;
            this.rbbExcel.Text = "Excel";
            this.rbbExcel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbExcel.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.Excel40;
            this.rbbExcel.ToolTipExtender.ShowAlways = false;
            this.rbbExcel.ToolTipExtender.ToolTipText = "Editor";
            this.rbbExcel.ToolTipExtender.ToolTipTitle = "Editor";
            this.rbbExcel.ToolTipExtender.Visible = true;
            this.rbbExcel.Click += new System.EventHandler(this.rbbExcel_Click);
            // 
            // rbbOfficeWizard
            // 
            this.rbbOfficeWizard.Image = ((System.Drawing.Image)(resources.GetObject("rbbOfficeWizard.Image")));
            this.rbbOfficeWizard.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbOfficeWizard.Location = new System.Drawing.Point(2, 3);
            this.rbbOfficeWizard.Margin = new System.Windows.Forms.Padding(1);
            this.rbbOfficeWizard.Name = "rbbOfficeWizard";
            this.rbbOfficeWizard.Padding = new System.Windows.Forms.Padding(2);
            this.rbbOfficeWizard.Size = new System.Drawing.Size(77, 62);
            this.rbbOfficeWizard.TabIndex = 1;
            this.rbbOfficeWizard.Text = "Wizard";
            this.rbbOfficeWizard.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbOfficeWizard.ToolTipExtender.Image = ((System.Drawing.Image)(resources.GetObject("rbbOfficeWizard.ToolTipExtender.Image")));
            this.rbbOfficeWizard.ToolTipExtender.ShowAlways = false;
            this.rbbOfficeWizard.ToolTipExtender.ToolTipText = "Wizard";
            this.rbbOfficeWizard.ToolTipExtender.ToolTipTitle = "Wizard";
            this.rbbOfficeWizard.ToolTipExtender.Visible = true;
            this.rbbOfficeWizard.Click += new System.EventHandler(this.rbbOfficeWizard_Click);
            // 
            // rbbWord
            // 
            this.rbbWord.Image = global::Evrefen.SystemControl.Properties.Resources.Word40;
            this.rbbWord.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbWord.Location = new System.Drawing.Point(156, 3);
            this.rbbWord.Margin = new System.Windows.Forms.Padding(1);
            this.rbbWord.Name = "rbbWord";
            this.rbbWord.Padding = new System.Windows.Forms.Padding(2);
            this.rbbWord.Size = new System.Drawing.Size(77, 62);
            this.rbbWord.TabIndex = 2;
            this.rbbWord.Text = "Word";
            this.rbbWord.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbWord.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.Word40;
            this.rbbWord.ToolTipExtender.ShowAlways = false;
            this.rbbWord.ToolTipExtender.ToolTipText = "Defrag";
            this.rbbWord.ToolTipExtender.ToolTipTitle = "Defrag";
            this.rbbWord.ToolTipExtender.Visible = true;
            this.rbbWord.Click += new System.EventHandler(this.rbbWord_Click);
            // 
            // rbbOutlook
            // 
            this.rbbOutlook.Image = global::Evrefen.SystemControl.Properties.Resources.Outlook40;
            this.rbbOutlook.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbOutlook.Location = new System.Drawing.Point(79, 3);
            this.rbbOutlook.Margin = new System.Windows.Forms.Padding(1);
            this.rbbOutlook.Name = "rbbOutlook";
            this.rbbOutlook.Padding = new System.Windows.Forms.Padding(2);
            this.rbbOutlook.Size = new System.Drawing.Size(77, 62);
            this.rbbOutlook.TabIndex = 2;
            this.rbbOutlook.Text = "Outlook";
            this.rbbOutlook.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbOutlook.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.Outlook40;
            this.rbbOutlook.ToolTipExtender.ShowAlways = false;
            this.rbbOutlook.ToolTipExtender.ToolTipText = "Analyse";
            this.rbbOutlook.ToolTipExtender.ToolTipTitle = "Analyse";
            this.rbbOutlook.ToolTipExtender.Visible = true;
            this.rbbOutlook.Click += new System.EventHandler(this.rbbOutlook_Click);
            // 
            // rbtTabAdditional
            // 
            this.rbtTabAdditional.Controls.Add(this.rbgEditor);
            this.rbtTabAdditional.Controls.Add(this.rbgAdditionalFunctions);
            this.rbtTabAdditional.Location = new System.Drawing.Point(4, 25);
            this.rbtTabAdditional.Name = "rbtTabAdditional";
            this.rbtTabAdditional.Size = new System.Drawing.Size(835, 84);
            this.rbtTabAdditional.TabIndex = 5;
            this.rbtTabAdditional.Text = "Additional Tools";
            this.rbtTabAdditional.UseVisualStyleBackColor = true;
            // 
            // rbgEditor
            // 
            this.rbgEditor.Controls.Add(this.rbiEditorDelete);
            this.rbgEditor.Controls.Add(this.rbiEditorChange);
            this.rbgEditor.Controls.Add(this.rbbEditorAdd);
            this.rbgEditor.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbgEditor.Location = new System.Drawing.Point(205, 0);
            this.rbgEditor.Margin = new System.Windows.Forms.Padding(1);
            this.rbgEditor.Name = "rbgEditor";
            this.rbgEditor.Size = new System.Drawing.Size(71, 84);
            this.rbgEditor.TabIndex = 3;
            this.rbgEditor.TabStop = false;
            this.rbgEditor.Text = "Editor";
            this.rbgEditor.Visible = false;
            // 
            // rbiEditorDelete
            // 
            this.rbiEditorDelete.Image = global::Evrefen.SystemControl.Properties.Resources.delete_24;
            this.rbiEditorDelete.Location = new System.Drawing.Point(36, 33);
            this.rbiEditorDelete.Margin = new System.Windows.Forms.Padding(0);
            this.rbiEditorDelete.Name = "rbiEditorDelete";
            this.rbiEditorDelete.Size = new System.Drawing.Size(32, 32);
            this.rbiEditorDelete.TabIndex = 6;
            this.rbiEditorDelete.TabStop = false;
            this.rbiEditorDelete.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.delete_24;
            this.rbiEditorDelete.ToolTipExtender.ShowAlways = false;
            this.rbiEditorDelete.ToolTipExtender.ToolTipText = null;
            this.rbiEditorDelete.ToolTipExtender.ToolTipTitle = null;
            this.rbiEditorDelete.ToolTipExtender.Visible = true;
            this.rbiEditorDelete.Click += new System.EventHandler(this.rbiEditorDelete_Click);
            // 
            // rbiEditorChange
            // 
            this.rbiEditorChange.Image = global::Evrefen.SystemControl.Properties.Resources.backup_restore_24;
            this.rbiEditorChange.Location = new System.Drawing.Point(3, 33);
            this.rbiEditorChange.Margin = new System.Windows.Forms.Padding(0);
            this.rbiEditorChange.Name = "rbiEditorChange";
            this.rbiEditorChange.Size = new System.Drawing.Size(32, 32);
            this.rbiEditorChange.TabIndex = 4;
            this.rbiEditorChange.TabStop = false;
            this.rbiEditorChange.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.backup_restore_24;
            this.rbiEditorChange.ToolTipExtender.ShowAlways = false;
            this.rbiEditorChange.ToolTipExtender.ToolTipText = null;
            this.rbiEditorChange.ToolTipExtender.ToolTipTitle = null;
            this.rbiEditorChange.ToolTipExtender.Visible = true;
            this.rbiEditorChange.Click += new System.EventHandler(this.rbiEditorChange_Click);
            // 
            // rbbEditorAdd
            // 
            this.rbbEditorAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rbbEditorAdd.Location = new System.Drawing.Point(2, 3);
            this.rbbEditorAdd.Margin = new System.Windows.Forms.Padding(1);
            this.rbbEditorAdd.Name = "rbbEditorAdd";
            this.rbbEditorAdd.Padding = new System.Windows.Forms.Padding(2);
            this.rbbEditorAdd.Size = new System.Drawing.Size(66, 29);
            this.rbbEditorAdd.TabIndex = 0;
            this.rbbEditorAdd.Text = "Add";
            this.rbbEditorAdd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbbEditorAdd.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.new_file_32;
            this.rbbEditorAdd.ToolTipExtender.ToolTipText = "Add";
            this.rbbEditorAdd.ToolTipExtender.ToolTipTitle = "Add";
            this.rbbEditorAdd.ToolTipExtender.Visible = true;
            this.rbbEditorAdd.Click += new System.EventHandler(this.rbbEditorAdd_Click);
            // 
            // rbgAdditionalFunctions
            // 
            this.rbgAdditionalFunctions.Controls.Add(this.rbbBackup);
            this.rbgAdditionalFunctions.Controls.Add(this.rbbWindowsTools);
            this.rbgAdditionalFunctions.Controls.Add(this.rbbRegistryEditor);
            this.rbgAdditionalFunctions.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbgAdditionalFunctions.Location = new System.Drawing.Point(0, 0);
            this.rbgAdditionalFunctions.Margin = new System.Windows.Forms.Padding(1);
            this.rbgAdditionalFunctions.Name = "rbgAdditionalFunctions";
            this.rbgAdditionalFunctions.Size = new System.Drawing.Size(205, 84);
            this.rbgAdditionalFunctions.TabIndex = 0;
            this.rbgAdditionalFunctions.TabStop = false;
            this.rbgAdditionalFunctions.Text = "Functions";
            // 
            // rbbBackup
            // 
            this.rbbBackup.BackColor = System.Drawing.Color.Transparent;
            this.rbbBackup.Image = global::Evrefen.SystemControl.Properties.Resources.drive_backup_restore_48;
            this.rbbBackup.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbBackup.Location = new System.Drawing.Point(203, 3);
            this.rbbBackup.Margin = new System.Windows.Forms.Padding(1);
            this.rbbBackup.Name = "rbbBackup";
            this.rbbBackup.Padding = new System.Windows.Forms.Padding(2);
            this.rbbBackup.Size = new System.Drawing.Size(100, 62);
            this.rbbBackup.TabIndex = 5;
            this.rbbBackup.Text = "Backup Tool";
            this.rbbBackup.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbBackup.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.drive_backup_restore_48;
            this.rbbBackup.ToolTipExtender.ShowAlways = false;
            this.rbbBackup.ToolTipExtender.ToolTipText = "Backup Tool";
            this.rbbBackup.ToolTipExtender.ToolTipTitle = "Backup Tool";
            this.rbbBackup.ToolTipExtender.Visible = true;
            this.rbbBackup.Visible = false;
            this.rbbBackup.Click += new System.EventHandler(this.rbbBackup_Click);
            // 
            // rbbWindowsTools
            // 
            this.rbbWindowsTools.BackColor = System.Drawing.Color.Transparent;
            this.rbbWindowsTools.Image = global::Evrefen.SystemControl.Properties.Resources.windows_restore_48;
            this.rbbWindowsTools.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbWindowsTools.Location = new System.Drawing.Point(103, 3);
            this.rbbWindowsTools.Margin = new System.Windows.Forms.Padding(1);
            this.rbbWindowsTools.Name = "rbbWindowsTools";
            this.rbbWindowsTools.Padding = new System.Windows.Forms.Padding(2);
            this.rbbWindowsTools.Size = new System.Drawing.Size(100, 62);
            this.rbbWindowsTools.TabIndex = 4;
            this.rbbWindowsTools.Text = "Windows Tools";
            this.rbbWindowsTools.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbWindowsTools.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.windows_restore_48;
            this.rbbWindowsTools.ToolTipExtender.ShowAlways = false;
            this.rbbWindowsTools.ToolTipExtender.ToolTipText = "Windows Tools";
            this.rbbWindowsTools.ToolTipExtender.ToolTipTitle = "Windows Tools";
            this.rbbWindowsTools.ToolTipExtender.Visible = true;
            this.rbbWindowsTools.Click += new System.EventHandler(this.rbbWindowsTools_Click);
            // 
            // rbbRegistryEditor
            // 
            this.rbbRegistryEditor.BackColor = System.Drawing.Color.Transparent;
            this.rbbRegistryEditor.Image = global::Evrefen.SystemControl.Properties.Resources.registry_find_48;
            this.rbbRegistryEditor.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbRegistryEditor.Location = new System.Drawing.Point(3, 3);
            this.rbbRegistryEditor.Margin = new System.Windows.Forms.Padding(1);
            this.rbbRegistryEditor.Name = "rbbRegistryEditor";
            this.rbbRegistryEditor.Padding = new System.Windows.Forms.Padding(2);
            this.rbbRegistryEditor.Size = new System.Drawing.Size(100, 62);
            this.rbbRegistryEditor.TabIndex = 3;
            this.rbbRegistryEditor.Text = "Registry Editor";
            this.rbbRegistryEditor.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbRegistryEditor.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.registry_find_48;
            this.rbbRegistryEditor.ToolTipExtender.ShowAlways = false;
            this.rbbRegistryEditor.ToolTipExtender.ToolTipText = "Editor";
            this.rbbRegistryEditor.ToolTipExtender.ToolTipTitle = "Editor";
            this.rbbRegistryEditor.ToolTipExtender.Visible = true;
            this.rbbRegistryEditor.Click += new System.EventHandler(this.rbbRegistryEditor_Click);
            // 
            // rbtTabService
            // 
            this.rbtTabService.Controls.Add(this.rbgService);
            this.rbtTabService.Location = new System.Drawing.Point(4, 25);
            this.rbtTabService.Name = "rbtTabService";
            this.rbtTabService.Size = new System.Drawing.Size(835, 84);
            this.rbtTabService.TabIndex = 2;
            this.rbtTabService.Text = "Service";
            this.rbtTabService.UseVisualStyleBackColor = true;
            // 
            // rbgService
            // 
            this.rbgService.Controls.Add(this.rbbInternet);
            this.rbgService.Controls.Add(this.rbbUpdate2);
            this.rbgService.Controls.Add(this.rbbServiceFAQ);
            this.rbgService.Controls.Add(this.rbbShop);
            this.rbgService.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbgService.Location = new System.Drawing.Point(0, 0);
            this.rbgService.Margin = new System.Windows.Forms.Padding(1);
            this.rbgService.Name = "rbgService";
            this.rbgService.Size = new System.Drawing.Size(313, 84);
            this.rbgService.TabIndex = 2;
            this.rbgService.TabStop = false;
            this.rbgService.Text = "Service";
            // 
            // rbbInternet
            // 
            this.rbbInternet.Image = global::Evrefen.SystemControl.Properties.Resources.earth_48;
            this.rbbInternet.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbInternet.Location = new System.Drawing.Point(156, 3);
            this.rbbInternet.Margin = new System.Windows.Forms.Padding(1);
            this.rbbInternet.Name = "rbbInternet";
            this.rbbInternet.Padding = new System.Windows.Forms.Padding(2);
            this.rbbInternet.Size = new System.Drawing.Size(77, 62);
            this.rbbInternet.TabIndex = 4;
            this.rbbInternet.Text = "Internet";
            this.rbbInternet.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbInternet.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.earth_48;
            this.rbbInternet.ToolTipExtender.ShowAlways = false;
            this.rbbInternet.ToolTipExtender.ToolTipText = "Internet";
            this.rbbInternet.ToolTipExtender.ToolTipTitle = "Internet";
            this.rbbInternet.ToolTipExtender.Visible = true;
            this.rbbInternet.Click += new System.EventHandler(this.rbbInternet_Click);
            // 
            // rbbUpdate2
            // 
            this.rbbUpdate2.Image = global::Evrefen.SystemControl.Properties.Resources.update_48;
            this.rbbUpdate2.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbUpdate2.Location = new System.Drawing.Point(233, 3);
            this.rbbUpdate2.Margin = new System.Windows.Forms.Padding(1);
            this.rbbUpdate2.Name = "rbbUpdate2";
            this.rbbUpdate2.Padding = new System.Windows.Forms.Padding(2);
            this.rbbUpdate2.Size = new System.Drawing.Size(77, 62);
            this.rbbUpdate2.TabIndex = 5;
            this.rbbUpdate2.Text = "Update";
            this.rbbUpdate2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbUpdate2.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.update_48;
            this.rbbUpdate2.ToolTipExtender.ToolTipText = "Update";
            this.rbbUpdate2.ToolTipExtender.ToolTipTitle = "Update";
            this.rbbUpdate2.ToolTipExtender.Visible = true;
            this.rbbUpdate2.Click += new System.EventHandler(this.rbiUpdate_Click);
            // 
            // rbbServiceFAQ
            // 
            this.rbbServiceFAQ.Image = global::Evrefen.SystemControl.Properties.Resources.chat_48;
            this.rbbServiceFAQ.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbServiceFAQ.Location = new System.Drawing.Point(79, 3);
            this.rbbServiceFAQ.Margin = new System.Windows.Forms.Padding(1);
            this.rbbServiceFAQ.Name = "rbbServiceFAQ";
            this.rbbServiceFAQ.Padding = new System.Windows.Forms.Padding(2);
            this.rbbServiceFAQ.Size = new System.Drawing.Size(77, 62);
            this.rbbServiceFAQ.TabIndex = 3;
            this.rbbServiceFAQ.Text = "Service";
            this.rbbServiceFAQ.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbServiceFAQ.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.chat_48;
            this.rbbServiceFAQ.ToolTipExtender.ShowAlways = false;
            this.rbbServiceFAQ.ToolTipExtender.ToolTipText = "Service";
            this.rbbServiceFAQ.ToolTipExtender.ToolTipTitle = "Service";
            this.rbbServiceFAQ.ToolTipExtender.Visible = true;
            this.rbbServiceFAQ.Click += new System.EventHandler(this.rbbServiceFAQ_Click);
            // 
            // rbbShop
            // 
            this.rbbShop.Image = global::Evrefen.SystemControl.Properties.Resources.cart_48;
            this.rbbShop.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbbShop.Location = new System.Drawing.Point(2, 3);
            this.rbbShop.Margin = new System.Windows.Forms.Padding(0);
            this.rbbShop.Name = "rbbShop";
            this.rbbShop.Padding = new System.Windows.Forms.Padding(2);
            this.rbbShop.Size = new System.Drawing.Size(77, 62);
            this.rbbShop.TabIndex = 2;
            this.rbbShop.Text = "Shop";
            this.rbbShop.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rbbShop.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.cart_48;
            this.rbbShop.ToolTipExtender.ShowAlways = false;
            this.rbbShop.ToolTipExtender.ToolTipText = "Shop";
            this.rbbShop.ToolTipExtender.ToolTipTitle = "Shop";
            this.rbbShop.ToolTipExtender.Visible = true;
            this.rbbShop.Click += new System.EventHandler(this.rbbShop_Click);
            // 
            // imlIcons
            // 
            this.imlIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcons.ImageStream")));
            this.imlIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlIcons.Images.SetKeyName(0, "RegistryCleanUP40.png");
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.AliceBlue;
            this.toolTip1.IsBalloon = true;
            // 
            // pnlClient
            // 
            this.pnlClient.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlClient.BackColor = System.Drawing.SystemColors.Control;
            this.pnlClient.Controls.Add(this.TrailDaysPanel);
            this.pnlClient.Controls.Add(this.pnlUpdateAvailable);
            this.pnlClient.Controls.Add(this.pnlUserRightsWarning);
            this.pnlClient.Location = new System.Drawing.Point(8, 145);
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.Size = new System.Drawing.Size(835, 448);
            this.pnlClient.TabIndex = 6;
            // 
            // TrailDaysPanel
            // 
            this.TrailDaysPanel.BackColor = System.Drawing.Color.LightYellow;
            this.TrailDaysPanel.Controls.Add(this.TrailDaysPictureBox);
            this.TrailDaysPanel.Controls.Add(this.pictureBox2);
            this.TrailDaysPanel.Controls.Add(this.TrailDaysLabel);
            this.TrailDaysPanel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TrailDaysPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TrailDaysPanel.Location = new System.Drawing.Point(0, 44);
            this.TrailDaysPanel.Name = "TrailDaysPanel";
            this.TrailDaysPanel.Size = new System.Drawing.Size(835, 22);
            this.TrailDaysPanel.TabIndex = 3;
            this.TrailDaysPanel.Visible = false;
            // 
            // TrailDaysPictureBox
            // 
            this.TrailDaysPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TrailDaysPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("TrailDaysPictureBox.Image")));
            this.TrailDaysPictureBox.Location = new System.Drawing.Point(814, 3);
            this.TrailDaysPictureBox.Name = "TrailDaysPictureBox";
            this.TrailDaysPictureBox.Size = new System.Drawing.Size(16, 16);
            this.TrailDaysPictureBox.TabIndex = 2;
            this.TrailDaysPictureBox.TabStop = false;
            this.TrailDaysPictureBox.Click += new System.EventHandler(this.TrailDaysPictureBox_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox2.Image = global::Evrefen.SystemControl.Properties.Resources.Clock_16;
            this.pictureBox2.Location = new System.Drawing.Point(7, 2);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // TrailDaysLabel
            // 
            this.TrailDaysLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TrailDaysLabel.AutoEllipsis = true;
            this.TrailDaysLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TrailDaysLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TrailDaysLabel.Location = new System.Drawing.Point(30, 5);
            this.TrailDaysLabel.Name = "TrailDaysLabel";
            this.TrailDaysLabel.Size = new System.Drawing.Size(776, 13);
            this.TrailDaysLabel.TabIndex = 0;
            this.TrailDaysLabel.Text = "10 of 30 days of the trial period has expired.";
            this.TrailDaysLabel.Click += new System.EventHandler(this.TrailDaysLabel_Click);
            // 
            // pnlUpdateAvailable
            // 
            this.pnlUpdateAvailable.BackColor = System.Drawing.Color.LightYellow;
            this.pnlUpdateAvailable.Controls.Add(this.picUpdateAvailableClose);
            this.pnlUpdateAvailable.Controls.Add(this.picUpdateIco);
            this.pnlUpdateAvailable.Controls.Add(this.lblUpdateAvailableText);
            this.pnlUpdateAvailable.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlUpdateAvailable.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUpdateAvailable.Location = new System.Drawing.Point(0, 22);
            this.pnlUpdateAvailable.Name = "pnlUpdateAvailable";
            this.pnlUpdateAvailable.Size = new System.Drawing.Size(835, 22);
            this.pnlUpdateAvailable.TabIndex = 1;
            this.pnlUpdateAvailable.Visible = false;
            // 
            // picUpdateAvailableClose
            // 
            this.picUpdateAvailableClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picUpdateAvailableClose.Image = ((System.Drawing.Image)(resources.GetObject("picUpdateAvailableClose.Image")));
            this.picUpdateAvailableClose.Location = new System.Drawing.Point(814, 3);
            this.picUpdateAvailableClose.Name = "picUpdateAvailableClose";
            this.picUpdateAvailableClose.Size = new System.Drawing.Size(16, 16);
            this.picUpdateAvailableClose.TabIndex = 2;
            this.picUpdateAvailableClose.TabStop = false;
            this.picUpdateAvailableClose.Click += new System.EventHandler(this.picUpdateAvailableClose_Click);
            // 
            // picUpdateIco
            // 
            this.picUpdateIco.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picUpdateIco.Image = global::Evrefen.SystemControl.Properties.Resources.update_16;
            this.picUpdateIco.Location = new System.Drawing.Point(7, 2);
            this.picUpdateIco.Name = "picUpdateIco";
            this.picUpdateIco.Size = new System.Drawing.Size(16, 16);
            this.picUpdateIco.TabIndex = 1;
            this.picUpdateIco.TabStop = false;
            this.picUpdateIco.Click += new System.EventHandler(this.rbiUpdate_Click);
            // 
            // lblUpdateAvailableText
            // 
            this.lblUpdateAvailableText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpdateAvailableText.AutoEllipsis = true;
            this.lblUpdateAvailableText.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblUpdateAvailableText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdateAvailableText.Location = new System.Drawing.Point(30, 5);
            this.lblUpdateAvailableText.Name = "lblUpdateAvailableText";
            this.lblUpdateAvailableText.Size = new System.Drawing.Size(776, 13);
            this.lblUpdateAvailableText.TabIndex = 0;
            this.lblUpdateAvailableText.Text = "A new update for this application is available. Click here to start the update pr" +
                "ocess.";
            this.lblUpdateAvailableText.Click += new System.EventHandler(this.rbiUpdate_Click);
            // 
            // pnlUserRightsWarning
            // 
            this.pnlUserRightsWarning.BackColor = System.Drawing.Color.LightYellow;
            this.pnlUserRightsWarning.Controls.Add(this.picUserRightsWarningClose);
            this.pnlUserRightsWarning.Controls.Add(this.picUserRightsWarning);
            this.pnlUserRightsWarning.Controls.Add(this.lblUserRightsWarning);
            this.pnlUserRightsWarning.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlUserRightsWarning.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUserRightsWarning.Location = new System.Drawing.Point(0, 0);
            this.pnlUserRightsWarning.Name = "pnlUserRightsWarning";
            this.pnlUserRightsWarning.Size = new System.Drawing.Size(835, 22);
            this.pnlUserRightsWarning.TabIndex = 0;
            this.pnlUserRightsWarning.Click += new System.EventHandler(this.rbiHelp_Click);
            // 
            // picUserRightsWarningClose
            // 
            this.picUserRightsWarningClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picUserRightsWarningClose.Image = ((System.Drawing.Image)(resources.GetObject("picUserRightsWarningClose.Image")));
            this.picUserRightsWarningClose.Location = new System.Drawing.Point(814, 3);
            this.picUserRightsWarningClose.Name = "picUserRightsWarningClose";
            this.picUserRightsWarningClose.Size = new System.Drawing.Size(16, 16);
            this.picUserRightsWarningClose.TabIndex = 2;
            this.picUserRightsWarningClose.TabStop = false;
            this.picUserRightsWarningClose.Click += new System.EventHandler(this.picUserRightsWarningClose_Click);
            // 
            // picUserRightsWarning
            // 
            this.picUserRightsWarning.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picUserRightsWarning.Image = ((System.Drawing.Image)(resources.GetObject("picUserRightsWarning.Image")));
            this.picUserRightsWarning.Location = new System.Drawing.Point(7, 2);
            this.picUserRightsWarning.Name = "picUserRightsWarning";
            this.picUserRightsWarning.Size = new System.Drawing.Size(16, 16);
            this.picUserRightsWarning.TabIndex = 1;
            this.picUserRightsWarning.TabStop = false;
            this.picUserRightsWarning.Click += new System.EventHandler(this.rbiHelp_Click);
            // 
            // lblUserRightsWarning
            // 
            this.lblUserRightsWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUserRightsWarning.AutoEllipsis = true;
            this.lblUserRightsWarning.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblUserRightsWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserRightsWarning.Location = new System.Drawing.Point(30, 5);
            this.lblUserRightsWarning.Name = "lblUserRightsWarning";
            this.lblUserRightsWarning.Size = new System.Drawing.Size(776, 13);
            this.lblUserRightsWarning.TabIndex = 0;
            this.lblUserRightsWarning.Text = "Not enough rights! The application was started with user rights. Start the progra" +
                "m as administrator.";
            this.lblUserRightsWarning.Click += new System.EventHandler(this.rbiHelp_Click);
            // 
            // cmsOptions
            // 
            this.cmsOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLanguages,
            this.mnuColorScheme,
            this.mnuEnableLookForUpdates,
            this.mnuDeleteRecuseFiles,
            this.mnuShowLogFile,
            this.mnuDialogs,
            this.mnuAppProtect,
            this.ConvertToFullversionToolStripMenuItem,
            this.SystemObserverAutomaticallyStartToolStripMenuItem});
            this.cmsOptions.Name = "cmsOptions";
            this.cmsOptions.Size = new System.Drawing.Size(264, 224);
            this.cmsOptions.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.cmsOptions_Closed);
            this.cmsOptions.Opening += new System.ComponentModel.CancelEventHandler(this.cmsOptions_Opening);
            // 
            // mnuLanguages
            // 
            this.mnuLanguages.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLanguagesGerman,
            this.mnuLanguagesEnglish});
            this.mnuLanguages.Name = "mnuLanguages";
            this.mnuLanguages.Size = new System.Drawing.Size(263, 22);
            this.mnuLanguages.Text = "Languages";
            // 
            // mnuLanguagesGerman
            // 
            this.mnuLanguagesGerman.Name = "mnuLanguagesGerman";
            this.mnuLanguagesGerman.Size = new System.Drawing.Size(116, 22);
            this.mnuLanguagesGerman.Text = "German";
            this.mnuLanguagesGerman.Click += new System.EventHandler(this.Language_Changed);
            // 
            // mnuLanguagesEnglish
            // 
            this.mnuLanguagesEnglish.Name = "mnuLanguagesEnglish";
            this.mnuLanguagesEnglish.Size = new System.Drawing.Size(116, 22);
            this.mnuLanguagesEnglish.Text = "English";
            this.mnuLanguagesEnglish.Click += new System.EventHandler(this.Language_Changed);
            // 
            // mnuColorScheme
            // 
            this.mnuColorScheme.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuColorSchemeBlack,
            this.mnuColorSchemeBlue,
            this.mnuColorSchemeOrange});
            this.mnuColorScheme.Name = "mnuColorScheme";
            this.mnuColorScheme.Size = new System.Drawing.Size(263, 22);
            this.mnuColorScheme.Text = "Color scheme";
            // 
            // mnuColorSchemeBlack
            // 
            this.mnuColorSchemeBlack.Name = "mnuColorSchemeBlack";
            this.mnuColorSchemeBlack.Size = new System.Drawing.Size(113, 22);
            this.mnuColorSchemeBlack.Text = "Black";
            this.mnuColorSchemeBlack.Click += new System.EventHandler(this.ColorScheme_Changed);
            // 
            // mnuColorSchemeBlue
            // 
            this.mnuColorSchemeBlue.Name = "mnuColorSchemeBlue";
            this.mnuColorSchemeBlue.Size = new System.Drawing.Size(113, 22);
            this.mnuColorSchemeBlue.Text = "Blue";
            this.mnuColorSchemeBlue.Click += new System.EventHandler(this.ColorScheme_Changed);
            // 
            // mnuColorSchemeOrange
            // 
            this.mnuColorSchemeOrange.Name = "mnuColorSchemeOrange";
            this.mnuColorSchemeOrange.Size = new System.Drawing.Size(113, 22);
            this.mnuColorSchemeOrange.Text = "Orange";
            this.mnuColorSchemeOrange.Click += new System.EventHandler(this.ColorScheme_Changed);
            // 
            // mnuEnableLookForUpdates
            // 
            this.mnuEnableLookForUpdates.Checked = true;
            this.mnuEnableLookForUpdates.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuEnableLookForUpdates.Name = "mnuEnableLookForUpdates";
            this.mnuEnableLookForUpdates.Size = new System.Drawing.Size(263, 22);
            this.mnuEnableLookForUpdates.Text = "Look for Updates";
            this.mnuEnableLookForUpdates.Click += new System.EventHandler(this.mnuEnableLookForUpdates_Click);
            // 
            // mnuDeleteRecuseFiles
            // 
            this.mnuDeleteRecuseFiles.Checked = true;
            this.mnuDeleteRecuseFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuDeleteRecuseFiles.Name = "mnuDeleteRecuseFiles";
            this.mnuDeleteRecuseFiles.Size = new System.Drawing.Size(263, 22);
            this.mnuDeleteRecuseFiles.Text = "Delete Rescue file after x days";
            this.mnuDeleteRecuseFiles.Click += new System.EventHandler(this.mnuDeleteRecuseFiles_Click);
            // 
            // mnuShowLogFile
            // 
            this.mnuShowLogFile.Name = "mnuShowLogFile";
            this.mnuShowLogFile.Size = new System.Drawing.Size(263, 22);
            this.mnuShowLogFile.Text = "Show Log file";
            this.mnuShowLogFile.Visible = false;
            this.mnuShowLogFile.Click += new System.EventHandler(this.mnuShowLogFile_Click);
            // 
            // mnuDialogs
            // 
            this.mnuDialogs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRepairSuccess,
            this.mnuExportSuccess,
            this.mnuImportSuccess,
            this.mnuShowRegistryAnalysisDetails,
            this.mnuShowDefragSuccessMessage,
            this.mnuShowRAMDefragSuccessMessage});
            this.mnuDialogs.Name = "mnuDialogs";
            this.mnuDialogs.Size = new System.Drawing.Size(263, 22);
            this.mnuDialogs.Text = "Dialogs";
            // 
            // mnuRepairSuccess
            // 
            this.mnuRepairSuccess.Name = "mnuRepairSuccess";
            this.mnuRepairSuccess.Size = new System.Drawing.Size(262, 22);
            this.mnuRepairSuccess.Text = "Enable Repair success";
            this.mnuRepairSuccess.Click += new System.EventHandler(this.mnuRepairSuccess_Click);
            // 
            // mnuExportSuccess
            // 
            this.mnuExportSuccess.Name = "mnuExportSuccess";
            this.mnuExportSuccess.Size = new System.Drawing.Size(262, 22);
            this.mnuExportSuccess.Text = "Enable Outlook export success";
            this.mnuExportSuccess.Click += new System.EventHandler(this.mnuExportSuccess_Click);
            // 
            // mnuImportSuccess
            // 
            this.mnuImportSuccess.Name = "mnuImportSuccess";
            this.mnuImportSuccess.Size = new System.Drawing.Size(262, 22);
            this.mnuImportSuccess.Text = "Enable Outlook import success";
            this.mnuImportSuccess.Click += new System.EventHandler(this.mnuImportSuccess_Click);
            // 
            // mnuShowRegistryAnalysisDetails
            // 
            this.mnuShowRegistryAnalysisDetails.Name = "mnuShowRegistryAnalysisDetails";
            this.mnuShowRegistryAnalysisDetails.Size = new System.Drawing.Size(262, 22);
            this.mnuShowRegistryAnalysisDetails.Text = "Show Registry analysis details";
            this.mnuShowRegistryAnalysisDetails.Click += new System.EventHandler(this.mnuShowRegistryAnalysisDetails_Click);
            // 
            // mnuShowDefragSuccessMessage
            // 
            this.mnuShowDefragSuccessMessage.Name = "mnuShowDefragSuccessMessage";
            this.mnuShowDefragSuccessMessage.Size = new System.Drawing.Size(262, 22);
            this.mnuShowDefragSuccessMessage.Text = "Show Defrag success message";
            this.mnuShowDefragSuccessMessage.Click += new System.EventHandler(this.mnuShowDefragSuccessMessage_Click);
            // 
            // mnuShowRAMDefragSuccessMessage
            // 
            this.mnuShowRAMDefragSuccessMessage.Name = "mnuShowRAMDefragSuccessMessage";
            this.mnuShowRAMDefragSuccessMessage.Size = new System.Drawing.Size(262, 22);
            this.mnuShowRAMDefragSuccessMessage.Text = "Show RAM Defrag success message";
            this.mnuShowRAMDefragSuccessMessage.Click += new System.EventHandler(this.mnuShowRAMDefragSuccessMessage_Click);
            // 
            // mnuAppProtect
            // 
            this.mnuAppProtect.Name = "mnuAppProtect";
            this.mnuAppProtect.Size = new System.Drawing.Size(263, 22);
            this.mnuAppProtect.Text = "Application protection";
            this.mnuAppProtect.Click += new System.EventHandler(this.mnuAppProtect_Click);
            // 
            // ConvertToFullversionToolStripMenuItem
            // 
            this.ConvertToFullversionToolStripMenuItem.Name = "ConvertToFullversionToolStripMenuItem";
            this.ConvertToFullversionToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
            this.ConvertToFullversionToolStripMenuItem.Text = "Convert to fullversion";
            this.ConvertToFullversionToolStripMenuItem.Click += new System.EventHandler(this.ConvertToFullversionToolStripMenuItem_Click);
            // 
            // SystemObserverAutomaticallyStartToolStripMenuItem
            // 
            this.SystemObserverAutomaticallyStartToolStripMenuItem.Name = "SystemObserverAutomaticallyStartToolStripMenuItem";
            this.SystemObserverAutomaticallyStartToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
            this.SystemObserverAutomaticallyStartToolStripMenuItem.Text = "System Observer automatically start";
            this.SystemObserverAutomaticallyStartToolStripMenuItem.Click += new System.EventHandler(this.SystemObserverAutomaticallyStartToolStripMenuItem_Click);
            // 
            // lblOptions
            // 
            this.lblOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOptions.ForeColor = System.Drawing.Color.White;
            this.lblOptions.Location = new System.Drawing.Point(696, 37);
            this.lblOptions.Name = "lblOptions";
            this.lblOptions.Size = new System.Drawing.Size(95, 17);
            this.lblOptions.TabIndex = 8;
            this.lblOptions.Text = "Options";
            this.lblOptions.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblOptions.Click += new System.EventHandler(this.lblOptions_Click);
            // 
            // tmrLookForUpdate
            // 
            this.tmrLookForUpdate.Interval = 30000;
            this.tmrLookForUpdate.Tick += new System.EventHandler(this.tmrLookForUpdate_Tick);
            // 
            // rbiAbout
            // 
            this.rbiAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbiAbout.Image = ((System.Drawing.Image)(resources.GetObject("rbiAbout.Image")));
            this.rbiAbout.Location = new System.Drawing.Point(818, 31);
            this.rbiAbout.Margin = new System.Windows.Forms.Padding(0);
            this.rbiAbout.Name = "rbiAbout";
            this.rbiAbout.Size = new System.Drawing.Size(24, 24);
            this.rbiAbout.TabIndex = 7;
            this.rbiAbout.TabStop = false;
            this.rbiAbout.ToolTipExtender.Image = ((System.Drawing.Image)(resources.GetObject("rbiAbout.ToolTipExtender.Image")));
            this.rbiAbout.ToolTipExtender.ToolTipText = null;
            this.rbiAbout.ToolTipExtender.ToolTipTitle = null;
            this.rbiAbout.Click += new System.EventHandler(this.rbiAbout_Click);
            // 
            // rbiHelp
            // 
            this.rbiHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbiHelp.Image = ((System.Drawing.Image)(resources.GetObject("rbiHelp.Image")));
            this.rbiHelp.Location = new System.Drawing.Point(794, 31);
            this.rbiHelp.Margin = new System.Windows.Forms.Padding(0);
            this.rbiHelp.Name = "rbiHelp";
            this.rbiHelp.Size = new System.Drawing.Size(24, 24);
            this.rbiHelp.TabIndex = 5;
            this.rbiHelp.TabStop = false;
            this.rbiHelp.ToolTipExtender.Image = ((System.Drawing.Image)(resources.GetObject("rbiHelp.ToolTipExtender.Image")));
            this.rbiHelp.ToolTipExtender.ToolTipText = null;
            this.rbiHelp.ToolTipExtender.ToolTipTitle = null;
            this.rbiHelp.Click += new System.EventHandler(this.rbiHelp_Click);
            // 
            // btnStart
            // 
            this.btnStart.BackColor = System.Drawing.Color.Transparent;
            this.btnStart.ColorScheme = Evrefen.Controls.Forms.Themes.ColorScheme.Black;
            this.btnStart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStart.Image = global::Evrefen.SystemControl.Properties.Resources.systemcontrol_24;
            this.btnStart.Location = new System.Drawing.Point(11, 7);
            this.btnStart.Margin = new System.Windows.Forms.Padding(1);
            this.btnStart.Name = "btnStart";
            this.btnStart.Padding = new System.Windows.Forms.Padding(2);
            this.btnStart.Size = new System.Drawing.Size(40, 40);
            this.btnStart.TabIndex = 4;
            this.btnStart.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnStart.ToolTipExtender.Duration = 10000;
            this.btnStart.ToolTipExtender.Image = global::Evrefen.SystemControl.Properties.Resources.systemcontrol_24;
            this.btnStart.ToolTipExtender.ShowAlways = false;
            this.btnStart.ToolTipExtender.ToolTipText = null;
            this.btnStart.ToolTipExtender.ToolTipTitle = null;
            this.btnStart.ToolTipExtender.Visible = true;
            this.btnStart.UseBaseColorScheme = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // TrailExpirationTimer
            // 
            this.TrailExpirationTimer.Interval = 6000;
            this.TrailExpirationTimer.Tick += new System.EventHandler(this.TrailExpirationTimer_Tick);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.ClientSize = new System.Drawing.Size(852, 600);
            this.Controls.Add(this.lblOptions);
            this.Controls.Add(this.rbiAbout);
            this.Controls.Add(this.pnlClient);
            this.Controls.Add(this.rbiHelp);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.rbcMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(852, 600);
            this.Name = "FormMain";
            this.ShowIconOnlyInTray = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.rbcMain.ResumeLayout(false);
            this.rbtTabPerformance.ResumeLayout(false);
            this.rbgAutostart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbiAutostartDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbiAutostartDisable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbiAutostartEnable)).EndInit();
            this.rbgPerformanceFunctions.ResumeLayout(false);
            this.rbtTabWindowsConfig.ResumeLayout(false);
            this.rbgWindowsConfigFunctions.ResumeLayout(false);
            this.rbtTabOffice.ResumeLayout(false);
            this.rbgOutlookFunctions.ResumeLayout(false);
            this.cmsOtherFunctions.ResumeLayout(false);
            this.rbgOfficeFunctions.ResumeLayout(false);
            this.cmsAdditionalOfficeProducts.ResumeLayout(false);
            this.rbtTabAdditional.ResumeLayout(false);
            this.rbgEditor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbiEditorDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbiEditorChange)).EndInit();
            this.rbgAdditionalFunctions.ResumeLayout(false);
            this.rbtTabService.ResumeLayout(false);
            this.rbgService.ResumeLayout(false);
            this.pnlClient.ResumeLayout(false);
            this.TrailDaysPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TrailDaysPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.pnlUpdateAvailable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picUpdateAvailableClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpdateIco)).EndInit();
            this.pnlUserRightsWarning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picUserRightsWarningClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUserRightsWarning)).EndInit();
            this.cmsOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbiAbout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbiHelp)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
