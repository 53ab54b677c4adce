namespace Evrefen.SystemControl.Controls
{
  partial class OutlookControl
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.tmrStart = new System.Windows.Forms.Timer(this.components);
      this.cmnDisabledItems = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.mnuRefreshDisabledItems = new System.Windows.Forms.ToolStripMenuItem();
      this.cmnAddins = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.mnuAddinsRemove = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuRefreshAddins = new System.Windows.Forms.ToolStripMenuItem();
      this.cmnEMails = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.mnuEMailExport = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuEMailImport = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuEMailRefresh = new System.Windows.Forms.ToolStripMenuItem();
      this.borderPanel1 = new Evrefen.Controls.BorderPanel();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabRepair = new Evrefen.Controls.Ribbon.RibbonTab();
      this.ckbRepairSendReceiveSettings = new System.Windows.Forms.CheckBox();
      this.ckbRepairOutlookBar = new System.Windows.Forms.CheckBox();
      this.ckbRepairEmailAddressesBar = new System.Windows.Forms.CheckBox();
      this.lblCorrectDescription = new System.Windows.Forms.Label();
      this.btnCorrect = new Evrefen.Controls.GlassButton();
      this.btnRepairWithInstaller = new Evrefen.Controls.GlassButton();
      this.divider2 = new Evrefen.Controls.Divider();
      this.divider1 = new Evrefen.Controls.Divider();
      this.lvwDisabledItems = new System.Windows.Forms.ListView();
      this.colDisabledItemID = new System.Windows.Forms.ColumnHeader();
      this.colDisabledFileName = new System.Windows.Forms.ColumnHeader();
      this.lblDisabledItemsCount = new System.Windows.Forms.Label();
      this.ckbRepairWithInstallerInclUser = new System.Windows.Forms.CheckBox();
      this.ckbCorrectAll = new System.Windows.Forms.CheckBox();
      this.ckbCorrectDocumentRecovery = new System.Windows.Forms.CheckBox();
      this.ckbCorrectAutorun = new System.Windows.Forms.CheckBox();
      this.ckbCorrectDisabledElements = new System.Windows.Forms.CheckBox();
      this.ckbRepairFactory = new System.Windows.Forms.CheckBox();
      this.ckbRepairOptions = new System.Windows.Forms.CheckBox();
      this.ckbRepairToolbars = new System.Windows.Forms.CheckBox();
      this.btnQuickRepair = new Evrefen.Controls.GlassButton();
      this.tabAddins = new Evrefen.Controls.Ribbon.RibbonTab();
      this.lblTitleAddins = new System.Windows.Forms.Label();
      this.lblAddinTitleName = new System.Windows.Forms.Label();
      this.cboLoadBehavior = new System.Windows.Forms.ComboBox();
      this.btnAddinChange = new Evrefen.Controls.GlassButton();
      this.lvwAddins = new System.Windows.Forms.ListView();
      this.colAddinsTitle = new System.Windows.Forms.ColumnHeader();
      this.colAddinsDescription = new System.Windows.Forms.ColumnHeader();
      this.colAddinsLoadBehavior = new System.Windows.Forms.ColumnHeader();
      this.colAddinsFileName = new System.Windows.Forms.ColumnHeader();
      this.colAddinsType = new System.Windows.Forms.ColumnHeader();
      this.tabSecurity = new Evrefen.Controls.Ribbon.RibbonTab();
      this.btnDefault = new Evrefen.Controls.GlassButton();
      this.ckbTrustVBProjects = new System.Windows.Forms.CheckBox();
      this.ckbTrustAddins = new System.Windows.Forms.CheckBox();
      this.rdoLow = new System.Windows.Forms.RadioButton();
      this.rdoMiddle = new System.Windows.Forms.RadioButton();
      this.rdoHigh = new System.Windows.Forms.RadioButton();
      this.rdoVeryHigh = new System.Windows.Forms.RadioButton();
      this.tabEMails = new Evrefen.Controls.Ribbon.RibbonTab();
      this.lblDefaultProfile = new System.Windows.Forms.Label();
      this.cboOutlookProfiles = new System.Windows.Forms.ComboBox();
      this.lvwEMails = new System.Windows.Forms.ListView();
      this.colEmailAccount = new System.Windows.Forms.ColumnHeader();
      this.colEmailName = new System.Windows.Forms.ColumnHeader();
      this.colEmailAddress = new System.Windows.Forms.ColumnHeader();
      this.colEmailPOP3 = new System.Windows.Forms.ColumnHeader();
      this.colEmailSMTP = new System.Windows.Forms.ColumnHeader();
      this.tabAttachments = new Evrefen.Controls.Ribbon.RibbonTab();
      this.ckbSecurityManagedByExchange = new System.Windows.Forms.CheckBox();
      this.lblListOfUnblockedAttaches = new System.Windows.Forms.Label();
      this.lblListOfBlockedAttaches = new System.Windows.Forms.Label();
      this.btnAttachUnblockAll = new Evrefen.Controls.GlassButton();
      this.btnAttachUnblockCurrent = new Evrefen.Controls.GlassButton();
      this.btnAttachBlockCurrent = new Evrefen.Controls.GlassButton();
      this.btnAttachBlockAll = new Evrefen.Controls.GlassButton();
      this.lvwAttachUnblocked = new System.Windows.Forms.ListView();
      this.colAttachUnBlockedExtension = new System.Windows.Forms.ColumnHeader();
      this.colAttachUnBlockedDescription = new System.Windows.Forms.ColumnHeader();
      this.cmnAttachBlock = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.mnuAttachBlockCurrent = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuAttachBlockAll = new System.Windows.Forms.ToolStripMenuItem();
      this.lvwAttachBlocked = new System.Windows.Forms.ListView();
      this.colAttachBlockedExtension = new System.Windows.Forms.ColumnHeader();
      this.colAttachBlockedDescription = new System.Windows.Forms.ColumnHeader();
      this.cmnAttachUnblock = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.mnuAttachUnblockCurrent = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuAttachUnblockAll = new System.Windows.Forms.ToolStripMenuItem();
      this.tabSignatures = new Evrefen.Controls.Ribbon.RibbonTab();
      this.lblListOfSignatures = new System.Windows.Forms.Label();
      this.lblSignsPreview = new System.Windows.Forms.Label();
      this.lvwSignatures = new System.Windows.Forms.ListView();
      this.colSignatureTitle = new System.Windows.Forms.ColumnHeader();
      this.cmnSigns = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.mnuSignsExport = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuSignsImport = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuSignsDelete = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuSignsRefresh = new System.Windows.Forms.ToolStripMenuItem();
      this.rtfSignature = new System.Windows.Forms.RichTextBox();
      this.tabPSTFiles = new Evrefen.Controls.Ribbon.RibbonTab();
      this.lvwPSTFiles = new System.Windows.Forms.ListView();
      this.colPSTName = new System.Windows.Forms.ColumnHeader();
      this.colPSTComment = new System.Windows.Forms.ColumnHeader();
      this.colPSTFile = new System.Windows.Forms.ColumnHeader();
      this.colPSTFileSize = new System.Windows.Forms.ColumnHeader();
      this.colPSTFileLastChanged = new System.Windows.Forms.ColumnHeader();
      this.colPSTFilePath = new System.Windows.Forms.ColumnHeader();
      this.cmnPSTFiles = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.mnuPSTFilesExport = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuPSTFilesImport = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuPSTFileOpenPath = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuPSTFileDelete = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuPSTFilesRefresh = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuStartPSTRepairTool = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuStartOSTRepairTool = new System.Windows.Forms.ToolStripMenuItem();
      this.tabJournal = new Evrefen.Controls.Ribbon.RibbonTab();
      this.ckbCheckUncheckAllJournals = new System.Windows.Forms.CheckBox();
      this.lvwJournals = new System.Windows.Forms.ListView();
      this.colOLKDescription = new System.Windows.Forms.ColumnHeader();
      this.colOLKConfigurable = new System.Windows.Forms.ColumnHeader();
      this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
      this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.cmnDisabledItems.SuspendLayout();
      this.cmnAddins.SuspendLayout();
      this.cmnEMails.SuspendLayout();
      this.borderPanel1.SuspendLayout();
      this.tabControl1.SuspendLayout();
      this.tabRepair.SuspendLayout();
      this.tabAddins.SuspendLayout();
      this.tabSecurity.SuspendLayout();
      this.tabEMails.SuspendLayout();
      this.tabAttachments.SuspendLayout();
      this.cmnAttachBlock.SuspendLayout();
      this.cmnAttachUnblock.SuspendLayout();
      this.tabSignatures.SuspendLayout();
      this.cmnSigns.SuspendLayout();
      this.tabPSTFiles.SuspendLayout();
      this.cmnPSTFiles.SuspendLayout();
      this.tabJournal.SuspendLayout();
      this.SuspendLayout();
      // 
      // cmnDisabledItems
      // 
      this.cmnDisabledItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRefreshDisabledItems});
      this.cmnDisabledItems.Name = "cmnDisabledItems";
      this.cmnDisabledItems.Size = new System.Drawing.Size(133, 26);
      // 
      // mnuRefreshDisabledItems
      // 
      this.mnuRefreshDisabledItems.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
      this.mnuRefreshDisabledItems.Name = "mnuRefreshDisabledItems";
      this.mnuRefreshDisabledItems.ShortcutKeys = System.Windows.Forms.Keys.F5;
      this.mnuRefreshDisabledItems.Size = new System.Drawing.Size(132, 22);
      this.mnuRefreshDisabledItems.Text = "Refresh";
      this.mnuRefreshDisabledItems.Click += new System.EventHandler(this.RefreshDisabledItems_Click);
      // 
      // cmnAddins
      // 
      this.cmnAddins.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddinsRemove,
            this.mnuRefreshAddins});
      this.cmnAddins.Name = "cmnAddins";
      this.cmnAddins.Size = new System.Drawing.Size(172, 48);
      // 
      // mnuAddinsRemove
      // 
      this.mnuAddinsRemove.Enabled = false;
      this.mnuAddinsRemove.Image = global::Evrefen.SystemControl.Properties.Resources.delete_16;
      this.mnuAddinsRemove.Name = "mnuAddinsRemove";
      this.mnuAddinsRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
      this.mnuAddinsRemove.Size = new System.Drawing.Size(171, 22);
      this.mnuAddinsRemove.Text = "Remove entry";
      this.mnuAddinsRemove.Click += new System.EventHandler(this.AddinsRemove_Click);
      // 
      // mnuRefreshAddins
      // 
      this.mnuRefreshAddins.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
      this.mnuRefreshAddins.Name = "mnuRefreshAddins";
      this.mnuRefreshAddins.ShortcutKeys = System.Windows.Forms.Keys.F5;
      this.mnuRefreshAddins.Size = new System.Drawing.Size(171, 22);
      this.mnuRefreshAddins.Text = "Refresh";
      this.mnuRefreshAddins.Click += new System.EventHandler(this.RefreshAddins_Click);
      // 
      // cmnEMails
      // 
      this.cmnEMails.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEMailExport,
            this.mnuEMailImport,
            this.mnuEMailRefresh});
      this.cmnEMails.Name = "cmnEMails";
      this.cmnEMails.Size = new System.Drawing.Size(137, 70);
      // 
      // mnuEMailExport
      // 
      this.mnuEMailExport.Image = global::Evrefen.SystemControl.Properties.Resources.undo16;
      this.mnuEMailExport.Name = "mnuEMailExport";
      this.mnuEMailExport.Size = new System.Drawing.Size(136, 22);
      this.mnuEMailExport.Text = "Exportieren";
      this.mnuEMailExport.Click += new System.EventHandler(this.EMailExport_Click);
      // 
      // mnuEMailImport
      // 
      this.mnuEMailImport.Image = global::Evrefen.SystemControl.Properties.Resources.redo16;
      this.mnuEMailImport.Name = "mnuEMailImport";
      this.mnuEMailImport.Size = new System.Drawing.Size(136, 22);
      this.mnuEMailImport.Text = "Importieren";
      this.mnuEMailImport.Click += new System.EventHandler(this.EMailImport_Click);
      // 
      // mnuEMailRefresh
      // 
      this.mnuEMailRefresh.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
      this.mnuEMailRefresh.Name = "mnuEMailRefresh";
      this.mnuEMailRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
      this.mnuEMailRefresh.Size = new System.Drawing.Size(136, 22);
      this.mnuEMailRefresh.Text = "Refresh";
      this.mnuEMailRefresh.Click += new System.EventHandler(this.EMailRefresh_Click);
      // 
      // borderPanel1
      // 
      this.borderPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.borderPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
      this.borderPanel1.BottomBorderSize = 1;
      this.borderPanel1.Controls.Add(this.tabControl1);
      this.borderPanel1.LeftBorderSize = 1;
      this.borderPanel1.Location = new System.Drawing.Point(4, 28);
      this.borderPanel1.Name = "borderPanel1";
      this.borderPanel1.RightBorderSize = 1;
      this.borderPanel1.Size = new System.Drawing.Size(710, 404);
      this.borderPanel1.TabIndex = 60;
      this.borderPanel1.TopBorderSize = 1;
      // 
      // tabControl1
      // 
      this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.tabControl1.Controls.Add(this.tabRepair);
      this.tabControl1.Controls.Add(this.tabAddins);
      this.tabControl1.Controls.Add(this.tabSecurity);
      this.tabControl1.Controls.Add(this.tabEMails);
      this.tabControl1.Controls.Add(this.tabAttachments);
      this.tabControl1.Controls.Add(this.tabSignatures);
      this.tabControl1.Controls.Add(this.tabPSTFiles);
      this.tabControl1.Controls.Add(this.tabJournal);
      this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.tabControl1.Location = new System.Drawing.Point(0, 10);
      this.tabControl1.Multiline = true;
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(710, 394);
      this.tabControl1.TabIndex = 54;
      this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.TabControl1_Selected);
      this.tabControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TabControl1_KeyDown);
      // 
      // tabRepair
      // 
      this.tabRepair.Controls.Add(this.ckbRepairSendReceiveSettings);
      this.tabRepair.Controls.Add(this.ckbRepairOutlookBar);
      this.tabRepair.Controls.Add(this.ckbRepairEmailAddressesBar);
      this.tabRepair.Controls.Add(this.lblCorrectDescription);
      this.tabRepair.Controls.Add(this.btnCorrect);
      this.tabRepair.Controls.Add(this.btnRepairWithInstaller);
      this.tabRepair.Controls.Add(this.divider2);
      this.tabRepair.Controls.Add(this.divider1);
      this.tabRepair.Controls.Add(this.lvwDisabledItems);
      this.tabRepair.Controls.Add(this.lblDisabledItemsCount);
      this.tabRepair.Controls.Add(this.ckbRepairWithInstallerInclUser);
      this.tabRepair.Controls.Add(this.ckbCorrectAll);
      this.tabRepair.Controls.Add(this.ckbCorrectDocumentRecovery);
      this.tabRepair.Controls.Add(this.ckbCorrectAutorun);
      this.tabRepair.Controls.Add(this.ckbCorrectDisabledElements);
      this.tabRepair.Controls.Add(this.ckbRepairFactory);
      this.tabRepair.Controls.Add(this.ckbRepairOptions);
      this.tabRepair.Controls.Add(this.ckbRepairToolbars);
      this.tabRepair.Controls.Add(this.btnQuickRepair);
      this.tabRepair.Location = new System.Drawing.Point(4, 22);
      this.tabRepair.Name = "tabRepair";
      this.tabRepair.Padding = new System.Windows.Forms.Padding(3);
      this.tabRepair.Size = new System.Drawing.Size(702, 368);
      this.tabRepair.TabIndex = 0;
      this.tabRepair.Text = "Repair";
      this.tabRepair.UseVisualStyleBackColor = true;
      // 
      // ckbRepairSendReceiveSettings
      // 
      this.ckbRepairSendReceiveSettings.AutoSize = true;
      this.ckbRepairSendReceiveSettings.Location = new System.Drawing.Point(244, 62);
      this.ckbRepairSendReceiveSettings.Name = "ckbRepairSendReceiveSettings";
      this.ckbRepairSendReceiveSettings.Size = new System.Drawing.Size(164, 17);
      this.ckbRepairSendReceiveSettings.TabIndex = 41;
      this.ckbRepairSendReceiveSettings.Text = "Reset Send Receive settings";
      this.ckbRepairSendReceiveSettings.UseVisualStyleBackColor = true;
      this.ckbRepairSendReceiveSettings.Click += new System.EventHandler(this.RepairCheckboxes_Click);
      // 
      // ckbRepairOutlookBar
      // 
      this.ckbRepairOutlookBar.AutoSize = true;
      this.ckbRepairOutlookBar.Location = new System.Drawing.Point(244, 16);
      this.ckbRepairOutlookBar.Name = "ckbRepairOutlookBar";
      this.ckbRepairOutlookBar.Size = new System.Drawing.Size(155, 17);
      this.ckbRepairOutlookBar.TabIndex = 40;
      this.ckbRepairOutlookBar.Text = "Reset Outlook favorites bar";
      this.ckbRepairOutlookBar.UseVisualStyleBackColor = true;
      this.ckbRepairOutlookBar.Click += new System.EventHandler(this.RepairCheckboxes_Click);
      // 
      // ckbRepairEmailAddressesBar
      // 
      this.ckbRepairEmailAddressesBar.AutoSize = true;
      this.ckbRepairEmailAddressesBar.Location = new System.Drawing.Point(244, 39);
      this.ckbRepairEmailAddressesBar.Name = "ckbRepairEmailAddressesBar";
      this.ckbRepairEmailAddressesBar.Size = new System.Drawing.Size(252, 17);
      this.ckbRepairEmailAddressesBar.TabIndex = 39;
      this.ckbRepairEmailAddressesBar.Text = "Reset temporary memorized email addresses bar";
      this.ckbRepairEmailAddressesBar.UseVisualStyleBackColor = true;
      this.ckbRepairEmailAddressesBar.Click += new System.EventHandler(this.RepairCheckboxes_Click);
      // 
      // lblCorrectDescription
      // 
      this.lblCorrectDescription.AutoSize = true;
      this.lblCorrectDescription.Location = new System.Drawing.Point(11, 180);
      this.lblCorrectDescription.Name = "lblCorrectDescription";
      this.lblCorrectDescription.Size = new System.Drawing.Size(341, 13);
      this.lblCorrectDescription.TabIndex = 38;
      this.lblCorrectDescription.Text = "Select here determines what of the disabled types should be corrected.";
      // 
      // btnCorrect
      // 
      this.btnCorrect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCorrect.Enabled = false;
      this.btnCorrect.Location = new System.Drawing.Point(534, 178);
      this.btnCorrect.Name = "btnCorrect";
      this.btnCorrect.Size = new System.Drawing.Size(154, 36);
      this.btnCorrect.TabIndex = 37;
      this.btnCorrect.Text = "Correct";
      this.btnCorrect.Click += new System.EventHandler(this.Correct_Click);
      // 
      // btnRepairWithInstaller
      // 
      this.btnRepairWithInstaller.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnRepairWithInstaller.Location = new System.Drawing.Point(534, 112);
      this.btnRepairWithInstaller.Name = "btnRepairWithInstaller";
      this.btnRepairWithInstaller.Size = new System.Drawing.Size(154, 36);
      this.btnRepairWithInstaller.TabIndex = 36;
      this.btnRepairWithInstaller.Text = "Repair with Installer";
      this.btnRepairWithInstaller.Click += new System.EventHandler(this.RepairWithInstaller_Click);
      // 
      // divider2
      // 
      this.divider2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.divider2.DirectionX = Evrefen.Controls.Direction.Horizontal;
      this.divider2.Location = new System.Drawing.Point(14, 93);
      this.divider2.Name = "divider2";
      this.divider2.PointColor = System.Drawing.Color.DarkGray;
      this.divider2.PointSize = new System.Drawing.Size(3, 3);
      this.divider2.ShadowColor = System.Drawing.Color.Transparent;
      this.divider2.ShadowSize = new System.Drawing.Size(5, 5);
      this.divider2.Size = new System.Drawing.Size(680, 10);
      this.divider2.SpacingSize = new System.Drawing.Size(2, 2);
      this.divider2.TabIndex = 21;
      // 
      // divider1
      // 
      this.divider1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.divider1.DirectionX = Evrefen.Controls.Direction.Horizontal;
      this.divider1.Location = new System.Drawing.Point(11, 159);
      this.divider1.Name = "divider1";
      this.divider1.PointColor = System.Drawing.Color.DarkGray;
      this.divider1.PointSize = new System.Drawing.Size(3, 3);
      this.divider1.ShadowColor = System.Drawing.Color.Transparent;
      this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
      this.divider1.Size = new System.Drawing.Size(680, 10);
      this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
      this.divider1.TabIndex = 35;
      // 
      // lvwDisabledItems
      // 
      this.lvwDisabledItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.lvwDisabledItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDisabledItemID,
            this.colDisabledFileName});
      this.lvwDisabledItems.ContextMenuStrip = this.cmnDisabledItems;
      this.lvwDisabledItems.FullRowSelect = true;
      this.lvwDisabledItems.Location = new System.Drawing.Point(11, 256);
      this.lvwDisabledItems.Name = "lvwDisabledItems";
      this.lvwDisabledItems.Size = new System.Drawing.Size(677, 95);
      this.lvwDisabledItems.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.lvwDisabledItems.TabIndex = 34;
      this.lvwDisabledItems.UseCompatibleStateImageBehavior = false;
      this.lvwDisabledItems.View = System.Windows.Forms.View.Details;
      this.lvwDisabledItems.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
      // 
      // colDisabledItemID
      // 
      this.colDisabledItemID.Text = "ID";
      this.colDisabledItemID.Width = 120;
      // 
      // colDisabledFileName
      // 
      this.colDisabledFileName.Text = "Datei";
      this.colDisabledFileName.Width = 550;
      // 
      // lblDisabledItemsCount
      // 
      this.lblDisabledItemsCount.AutoSize = true;
      this.lblDisabledItemsCount.Location = new System.Drawing.Point(11, 240);
      this.lblDisabledItemsCount.Name = "lblDisabledItemsCount";
      this.lblDisabledItemsCount.Size = new System.Drawing.Size(0, 13);
      this.lblDisabledItemsCount.TabIndex = 33;
      // 
      // ckbRepairWithInstallerInclUser
      // 
      this.ckbRepairWithInstallerInclUser.AutoSize = true;
      this.ckbRepairWithInstallerInclUser.Location = new System.Drawing.Point(14, 121);
      this.ckbRepairWithInstallerInclUser.Name = "ckbRepairWithInstallerInclUser";
      this.ckbRepairWithInstallerInclUser.Size = new System.Drawing.Size(200, 17);
      this.ckbRepairWithInstallerInclUser.TabIndex = 32;
      this.ckbRepairWithInstallerInclUser.Text = "Entferne auch Benutzereinstellungen";
      this.ckbRepairWithInstallerInclUser.UseVisualStyleBackColor = true;
      // 
      // ckbCorrectAll
      // 
      this.ckbCorrectAll.AutoSize = true;
      this.ckbCorrectAll.Location = new System.Drawing.Point(211, 223);
      this.ckbCorrectAll.Name = "ckbCorrectAll";
      this.ckbCorrectAll.Size = new System.Drawing.Size(85, 17);
      this.ckbCorrectAll.TabIndex = 30;
      this.ckbCorrectAll.Text = "Alle Einträge";
      this.ckbCorrectAll.UseVisualStyleBackColor = true;
      this.ckbCorrectAll.Click += new System.EventHandler(this.CorrectCheckboxes_CheckedChanged);
      this.ckbCorrectAll.CheckedChanged += new System.EventHandler(this.CorrectAll_CheckedChanged);
      // 
      // ckbCorrectDocumentRecovery
      // 
      this.ckbCorrectDocumentRecovery.AutoSize = true;
      this.ckbCorrectDocumentRecovery.Location = new System.Drawing.Point(14, 223);
      this.ckbCorrectDocumentRecovery.Name = "ckbCorrectDocumentRecovery";
      this.ckbCorrectDocumentRecovery.Size = new System.Drawing.Size(172, 17);
      this.ckbCorrectDocumentRecovery.TabIndex = 29;
      this.ckbCorrectDocumentRecovery.Text = "Wiederherstellbare Dokumente";
      this.ckbCorrectDocumentRecovery.UseVisualStyleBackColor = true;
      this.ckbCorrectDocumentRecovery.CheckedChanged += new System.EventHandler(this.CorrectCheckboxes_CheckedChanged);
      // 
      // ckbCorrectAutorun
      // 
      this.ckbCorrectAutorun.AutoSize = true;
      this.ckbCorrectAutorun.Location = new System.Drawing.Point(211, 199);
      this.ckbCorrectAutorun.Name = "ckbCorrectAutorun";
      this.ckbCorrectAutorun.Size = new System.Drawing.Size(166, 17);
      this.ckbCorrectAutorun.TabIndex = 28;
      this.ckbCorrectAutorun.Text = "Deaktivierte Autostarteinträge";
      this.ckbCorrectAutorun.UseVisualStyleBackColor = true;
      this.ckbCorrectAutorun.CheckedChanged += new System.EventHandler(this.CorrectCheckboxes_CheckedChanged);
      // 
      // ckbCorrectDisabledElements
      // 
      this.ckbCorrectDisabledElements.AutoSize = true;
      this.ckbCorrectDisabledElements.Location = new System.Drawing.Point(14, 199);
      this.ckbCorrectDisabledElements.Name = "ckbCorrectDisabledElements";
      this.ckbCorrectDisabledElements.Size = new System.Drawing.Size(130, 17);
      this.ckbCorrectDisabledElements.TabIndex = 27;
      this.ckbCorrectDisabledElements.Text = "Deaktivierte Elemente";
      this.ckbCorrectDisabledElements.UseVisualStyleBackColor = true;
      this.ckbCorrectDisabledElements.CheckedChanged += new System.EventHandler(this.CorrectCheckboxes_CheckedChanged);
      // 
      // ckbRepairFactory
      // 
      this.ckbRepairFactory.AutoSize = true;
      this.ckbRepairFactory.Location = new System.Drawing.Point(14, 16);
      this.ckbRepairFactory.Name = "ckbRepairFactory";
      this.ckbRepairFactory.Size = new System.Drawing.Size(114, 17);
      this.ckbRepairFactory.TabIndex = 23;
      this.ckbRepairFactory.Text = "Alles zurücksetzen";
      this.ckbRepairFactory.UseVisualStyleBackColor = true;
      this.ckbRepairFactory.Click += new System.EventHandler(this.RepairCheckboxes_Click);
      this.ckbRepairFactory.CheckedChanged += new System.EventHandler(this.RepairFactory_CheckedChanged);
      // 
      // ckbRepairOptions
      // 
      this.ckbRepairOptions.AutoSize = true;
      this.ckbRepairOptions.Location = new System.Drawing.Point(14, 39);
      this.ckbRepairOptions.Name = "ckbRepairOptions";
      this.ckbRepairOptions.Size = new System.Drawing.Size(155, 17);
      this.ckbRepairOptions.TabIndex = 24;
      this.ckbRepairOptions.Text = "Einstellungen zurücksetzen";
      this.ckbRepairOptions.UseVisualStyleBackColor = true;
      this.ckbRepairOptions.Click += new System.EventHandler(this.RepairCheckboxes_Click);
      // 
      // ckbRepairToolbars
      // 
      this.ckbRepairToolbars.AutoSize = true;
      this.ckbRepairToolbars.Location = new System.Drawing.Point(14, 62);
      this.ckbRepairToolbars.Name = "ckbRepairToolbars";
      this.ckbRepairToolbars.Size = new System.Drawing.Size(156, 17);
      this.ckbRepairToolbars.TabIndex = 25;
      this.ckbRepairToolbars.Text = "Symbolleisten zurücksetzen";
      this.ckbRepairToolbars.UseVisualStyleBackColor = true;
      this.ckbRepairToolbars.Click += new System.EventHandler(this.RepairCheckboxes_Click);
      // 
      // btnQuickRepair
      // 
      this.btnQuickRepair.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnQuickRepair.Enabled = false;
      this.btnQuickRepair.Location = new System.Drawing.Point(534, 14);
      this.btnQuickRepair.Name = "btnQuickRepair";
      this.btnQuickRepair.Size = new System.Drawing.Size(154, 36);
      this.btnQuickRepair.TabIndex = 22;
      this.btnQuickRepair.Text = "Quick repair";
      this.btnQuickRepair.Click += new System.EventHandler(this.QuickRepair_Click);
      // 
      // tabAddins
      // 
      this.tabAddins.Controls.Add(this.lblTitleAddins);
      this.tabAddins.Controls.Add(this.lblAddinTitleName);
      this.tabAddins.Controls.Add(this.cboLoadBehavior);
      this.tabAddins.Controls.Add(this.btnAddinChange);
      this.tabAddins.Controls.Add(this.lvwAddins);
      this.tabAddins.Location = new System.Drawing.Point(4, 22);
      this.tabAddins.Name = "tabAddins";
      this.tabAddins.Padding = new System.Windows.Forms.Padding(3);
      this.tabAddins.Size = new System.Drawing.Size(702, 368);
      this.tabAddins.TabIndex = 5;
      this.tabAddins.Text = "Addins";
      this.tabAddins.UseVisualStyleBackColor = true;
      // 
      // lblTitleAddins
      // 
      this.lblTitleAddins.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblTitleAddins.AutoSize = true;
      this.lblTitleAddins.Location = new System.Drawing.Point(7, 319);
      this.lblTitleAddins.Name = "lblTitleAddins";
      this.lblTitleAddins.Size = new System.Drawing.Size(30, 13);
      this.lblTitleAddins.TabIndex = 12;
      this.lblTitleAddins.Text = "Titel:";
      // 
      // lblAddinTitleName
      // 
      this.lblAddinTitleName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblAddinTitleName.AutoSize = true;
      this.lblAddinTitleName.Location = new System.Drawing.Point(43, 319);
      this.lblAddinTitleName.Name = "lblAddinTitleName";
      this.lblAddinTitleName.Size = new System.Drawing.Size(0, 13);
      this.lblAddinTitleName.TabIndex = 11;
      // 
      // cboLoadBehavior
      // 
      this.cboLoadBehavior.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cboLoadBehavior.FormattingEnabled = true;
      this.cboLoadBehavior.Location = new System.Drawing.Point(389, 334);
      this.cboLoadBehavior.Name = "cboLoadBehavior";
      this.cboLoadBehavior.Size = new System.Drawing.Size(186, 21);
      this.cboLoadBehavior.TabIndex = 9;
      // 
      // btnAddinChange
      // 
      this.btnAddinChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnAddinChange.Location = new System.Drawing.Point(584, 330);
      this.btnAddinChange.Name = "btnAddinChange";
      this.btnAddinChange.Size = new System.Drawing.Size(108, 29);
      this.btnAddinChange.TabIndex = 13;
      this.btnAddinChange.Text = "Apply";
      this.btnAddinChange.Click += new System.EventHandler(this.AddinChange_Click);
      // 
      // lvwAddins
      // 
      this.lvwAddins.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.lvwAddins.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colAddinsTitle,
            this.colAddinsDescription,
            this.colAddinsLoadBehavior,
            this.colAddinsFileName,
            this.colAddinsType});
      this.lvwAddins.ContextMenuStrip = this.cmnAddins;
      this.lvwAddins.FullRowSelect = true;
      this.lvwAddins.Location = new System.Drawing.Point(10, 12);
      this.lvwAddins.Name = "lvwAddins";
      this.lvwAddins.Size = new System.Drawing.Size(682, 293);
      this.lvwAddins.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.lvwAddins.TabIndex = 8;
      this.lvwAddins.UseCompatibleStateImageBehavior = false;
      this.lvwAddins.View = System.Windows.Forms.View.Details;
      this.lvwAddins.SelectedIndexChanged += new System.EventHandler(this.Addins_SelectedIndexChanged);
      this.lvwAddins.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
      // 
      // colAddinsTitle
      // 
      this.colAddinsTitle.Text = "Titel";
      this.colAddinsTitle.Width = 160;
      // 
      // colAddinsDescription
      // 
      this.colAddinsDescription.Text = "Bezeichnung";
      this.colAddinsDescription.Width = 200;
      // 
      // colAddinsLoadBehavior
      // 
      this.colAddinsLoadBehavior.Text = "Ladeverhalten";
      this.colAddinsLoadBehavior.Width = 160;
      // 
      // colAddinsFileName
      // 
      this.colAddinsFileName.Text = "Datei";
      this.colAddinsFileName.Width = 100;
      // 
      // colAddinsType
      // 
      this.colAddinsType.Text = "Addin-Typ";
      this.colAddinsType.Width = 100;
      // 
      // tabSecurity
      // 
      this.tabSecurity.Controls.Add(this.btnDefault);
      this.tabSecurity.Controls.Add(this.ckbTrustVBProjects);
      this.tabSecurity.Controls.Add(this.ckbTrustAddins);
      this.tabSecurity.Controls.Add(this.rdoLow);
      this.tabSecurity.Controls.Add(this.rdoMiddle);
      this.tabSecurity.Controls.Add(this.rdoHigh);
      this.tabSecurity.Controls.Add(this.rdoVeryHigh);
      this.tabSecurity.Location = new System.Drawing.Point(4, 22);
      this.tabSecurity.Name = "tabSecurity";
      this.tabSecurity.Padding = new System.Windows.Forms.Padding(3);
      this.tabSecurity.Size = new System.Drawing.Size(702, 368);
      this.tabSecurity.TabIndex = 4;
      this.tabSecurity.Text = "Security";
      this.tabSecurity.UseVisualStyleBackColor = true;
      // 
      // btnDefault
      // 
      this.btnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDefault.Location = new System.Drawing.Point(534, 14);
      this.btnDefault.Name = "btnDefault";
      this.btnDefault.Size = new System.Drawing.Size(154, 36);
      this.btnDefault.TabIndex = 14;
      this.btnDefault.Text = "Default settings";
      this.btnDefault.Click += new System.EventHandler(this.Default_Click);
      // 
      // ckbTrustVBProjects
      // 
      this.ckbTrustVBProjects.AutoSize = true;
      this.ckbTrustVBProjects.Location = new System.Drawing.Point(15, 98);
      this.ckbTrustVBProjects.Name = "ckbTrustVBProjects";
      this.ckbTrustVBProjects.Size = new System.Drawing.Size(224, 17);
      this.ckbTrustVBProjects.TabIndex = 12;
      this.ckbTrustVBProjects.Text = "Zugriff auf Visual-Basic-Projekte vertrauen";
      this.ckbTrustVBProjects.UseVisualStyleBackColor = true;
      this.ckbTrustVBProjects.Click += new System.EventHandler(this.TrustVBProjects_Click);
      // 
      // ckbTrustAddins
      // 
      this.ckbTrustAddins.AutoSize = true;
      this.ckbTrustAddins.Location = new System.Drawing.Point(15, 74);
      this.ckbTrustAddins.Name = "ckbTrustAddins";
      this.ckbTrustAddins.Size = new System.Drawing.Size(228, 17);
      this.ckbTrustAddins.TabIndex = 11;
      this.ckbTrustAddins.Text = "Installierten Addins und Verlagen vertrauen";
      this.ckbTrustAddins.UseVisualStyleBackColor = true;
      this.ckbTrustAddins.Click += new System.EventHandler(this.TrustAddins_Click);
      // 
      // rdoLow
      // 
      this.rdoLow.AutoSize = true;
      this.rdoLow.Location = new System.Drawing.Point(135, 37);
      this.rdoLow.Name = "rdoLow";
      this.rdoLow.Size = new System.Drawing.Size(58, 17);
      this.rdoLow.TabIndex = 10;
      this.rdoLow.Text = "Niedrig";
      this.rdoLow.UseVisualStyleBackColor = true;
      this.rdoLow.Click += new System.EventHandler(this.SetSecurity);
      // 
      // rdoMiddle
      // 
      this.rdoMiddle.AutoSize = true;
      this.rdoMiddle.Location = new System.Drawing.Point(15, 37);
      this.rdoMiddle.Name = "rdoMiddle";
      this.rdoMiddle.Size = new System.Drawing.Size(50, 17);
      this.rdoMiddle.TabIndex = 9;
      this.rdoMiddle.Text = "Mittel";
      this.rdoMiddle.UseVisualStyleBackColor = true;
      this.rdoMiddle.Click += new System.EventHandler(this.SetSecurity);
      // 
      // rdoHigh
      // 
      this.rdoHigh.AutoSize = true;
      this.rdoHigh.Location = new System.Drawing.Point(135, 13);
      this.rdoHigh.Name = "rdoHigh";
      this.rdoHigh.Size = new System.Drawing.Size(51, 17);
      this.rdoHigh.TabIndex = 8;
      this.rdoHigh.Text = "Hoch";
      this.rdoHigh.UseVisualStyleBackColor = true;
      this.rdoHigh.Click += new System.EventHandler(this.SetSecurity);
      // 
      // rdoVeryHigh
      // 
      this.rdoVeryHigh.AutoSize = true;
      this.rdoVeryHigh.Checked = true;
      this.rdoVeryHigh.Location = new System.Drawing.Point(15, 13);
      this.rdoVeryHigh.Name = "rdoVeryHigh";
      this.rdoVeryHigh.Size = new System.Drawing.Size(74, 17);
      this.rdoVeryHigh.TabIndex = 7;
      this.rdoVeryHigh.TabStop = true;
      this.rdoVeryHigh.Text = "Sehr hoch";
      this.rdoVeryHigh.UseVisualStyleBackColor = true;
      this.rdoVeryHigh.Click += new System.EventHandler(this.SetSecurity);
      // 
      // tabEMails
      // 
      this.tabEMails.Controls.Add(this.lblDefaultProfile);
      this.tabEMails.Controls.Add(this.cboOutlookProfiles);
      this.tabEMails.Controls.Add(this.lvwEMails);
      this.tabEMails.Location = new System.Drawing.Point(4, 22);
      this.tabEMails.Name = "tabEMails";
      this.tabEMails.Padding = new System.Windows.Forms.Padding(3);
      this.tabEMails.Size = new System.Drawing.Size(702, 368);
      this.tabEMails.TabIndex = 4;
      this.tabEMails.Text = "E-Mails";
      this.tabEMails.UseVisualStyleBackColor = true;
      // 
      // lblDefaultProfile
      // 
      this.lblDefaultProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblDefaultProfile.AutoSize = true;
      this.lblDefaultProfile.Location = new System.Drawing.Point(9, 315);
      this.lblDefaultProfile.Name = "lblDefaultProfile";
      this.lblDefaultProfile.Size = new System.Drawing.Size(35, 13);
      this.lblDefaultProfile.TabIndex = 7;
      this.lblDefaultProfile.Text = "label1";
      // 
      // cboOutlookProfiles
      // 
      this.cboOutlookProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.cboOutlookProfiles.FormattingEnabled = true;
      this.cboOutlookProfiles.Location = new System.Drawing.Point(12, 331);
      this.cboOutlookProfiles.Name = "cboOutlookProfiles";
      this.cboOutlookProfiles.Size = new System.Drawing.Size(207, 21);
      this.cboOutlookProfiles.TabIndex = 6;
      this.cboOutlookProfiles.SelectedIndexChanged += new System.EventHandler(this.cboOutlookProfiles_SelectedIndexChanged);
      // 
      // lvwEMails
      // 
      this.lvwEMails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.lvwEMails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colEmailAccount,
            this.colEmailName,
            this.colEmailAddress,
            this.colEmailPOP3,
            this.colEmailSMTP});
      this.lvwEMails.ContextMenuStrip = this.cmnEMails;
      this.lvwEMails.FullRowSelect = true;
      this.lvwEMails.Location = new System.Drawing.Point(10, 12);
      this.lvwEMails.Name = "lvwEMails";
      this.lvwEMails.Size = new System.Drawing.Size(682, 300);
      this.lvwEMails.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.lvwEMails.TabIndex = 0;
      this.lvwEMails.UseCompatibleStateImageBehavior = false;
      this.lvwEMails.View = System.Windows.Forms.View.Details;
      this.lvwEMails.SelectedIndexChanged += new System.EventHandler(this.lvwEMails_SelectedIndexChanged);
      this.lvwEMails.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
      this.lvwEMails.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwEMails_MouseDown);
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
      // colEmailPOP3
      // 
      this.colEmailPOP3.Text = "POP3-Server";
      this.colEmailPOP3.Width = 100;
      // 
      // colEmailSMTP
      // 
      this.colEmailSMTP.Text = "SMTP-Server";
      this.colEmailSMTP.Width = 100;
      // 
      // tabAttachments
      // 
      this.tabAttachments.Controls.Add(this.ckbSecurityManagedByExchange);
      this.tabAttachments.Controls.Add(this.lblListOfUnblockedAttaches);
      this.tabAttachments.Controls.Add(this.lblListOfBlockedAttaches);
      this.tabAttachments.Controls.Add(this.btnAttachUnblockAll);
      this.tabAttachments.Controls.Add(this.btnAttachUnblockCurrent);
      this.tabAttachments.Controls.Add(this.btnAttachBlockCurrent);
      this.tabAttachments.Controls.Add(this.btnAttachBlockAll);
      this.tabAttachments.Controls.Add(this.lvwAttachUnblocked);
      this.tabAttachments.Controls.Add(this.lvwAttachBlocked);
      this.tabAttachments.Location = new System.Drawing.Point(4, 22);
      this.tabAttachments.Name = "tabAttachments";
      this.tabAttachments.Size = new System.Drawing.Size(702, 368);
      this.tabAttachments.TabIndex = 5;
      this.tabAttachments.Text = "Attachments";
      this.tabAttachments.UseVisualStyleBackColor = true;
      // 
      // ckbSecurityManagedByExchange
      // 
      this.ckbSecurityManagedByExchange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.ckbSecurityManagedByExchange.AutoSize = true;
      this.ckbSecurityManagedByExchange.Location = new System.Drawing.Point(12, 348);
      this.ckbSecurityManagedByExchange.Name = "ckbSecurityManagedByExchange";
      this.ckbSecurityManagedByExchange.Size = new System.Drawing.Size(311, 17);
      this.ckbSecurityManagedByExchange.TabIndex = 12;
      this.ckbSecurityManagedByExchange.Text = "Attachment security managed by Microsoft Exchange Server";
      this.ckbSecurityManagedByExchange.UseVisualStyleBackColor = true;
      this.ckbSecurityManagedByExchange.CheckedChanged += new System.EventHandler(this.ckbSecurityManagedByExchange_CheckedChanged);
      // 
      // lblListOfUnblockedAttaches
      // 
      this.lblListOfUnblockedAttaches.AutoSize = true;
      this.lblListOfUnblockedAttaches.Location = new System.Drawing.Point(373, 9);
      this.lblListOfUnblockedAttaches.Name = "lblListOfUnblockedAttaches";
      this.lblListOfUnblockedAttaches.Size = new System.Drawing.Size(132, 13);
      this.lblListOfUnblockedAttaches.TabIndex = 11;
      this.lblListOfUnblockedAttaches.Text = "List of unblocked file types";
      // 
      // lblListOfBlockedAttaches
      // 
      this.lblListOfBlockedAttaches.AutoSize = true;
      this.lblListOfBlockedAttaches.Location = new System.Drawing.Point(9, 9);
      this.lblListOfBlockedAttaches.Name = "lblListOfBlockedAttaches";
      this.lblListOfBlockedAttaches.Size = new System.Drawing.Size(120, 13);
      this.lblListOfBlockedAttaches.TabIndex = 10;
      this.lblListOfBlockedAttaches.Text = "List of blocked file types";
      // 
      // btnAttachUnblockAll
      // 
      this.btnAttachUnblockAll.Location = new System.Drawing.Point(328, 235);
      this.btnAttachUnblockAll.Name = "btnAttachUnblockAll";
      this.btnAttachUnblockAll.ShowSpecialSymbol = true;
      this.btnAttachUnblockAll.Size = new System.Drawing.Size(40, 40);
      this.btnAttachUnblockAll.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.ArrowDoubleRight;
      this.btnAttachUnblockAll.TabIndex = 9;
      this.btnAttachUnblockAll.Click += new System.EventHandler(this.AttachUnblockAll_Click);
      // 
      // btnAttachUnblockCurrent
      // 
      this.btnAttachUnblockCurrent.Location = new System.Drawing.Point(328, 189);
      this.btnAttachUnblockCurrent.Name = "btnAttachUnblockCurrent";
      this.btnAttachUnblockCurrent.ShowSpecialSymbol = true;
      this.btnAttachUnblockCurrent.Size = new System.Drawing.Size(40, 40);
      this.btnAttachUnblockCurrent.TabIndex = 8;
      this.btnAttachUnblockCurrent.Click += new System.EventHandler(this.AttachUnblockCurrent_Click);
      // 
      // btnAttachBlockCurrent
      // 
      this.btnAttachBlockCurrent.Location = new System.Drawing.Point(328, 143);
      this.btnAttachBlockCurrent.Name = "btnAttachBlockCurrent";
      this.btnAttachBlockCurrent.ShowSpecialSymbol = true;
      this.btnAttachBlockCurrent.Size = new System.Drawing.Size(40, 40);
      this.btnAttachBlockCurrent.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.ArrowLeft;
      this.btnAttachBlockCurrent.TabIndex = 7;
      this.btnAttachBlockCurrent.Click += new System.EventHandler(this.AttachBlockCurrent_Click);
      // 
      // btnAttachBlockAll
      // 
      this.btnAttachBlockAll.Location = new System.Drawing.Point(328, 97);
      this.btnAttachBlockAll.Name = "btnAttachBlockAll";
      this.btnAttachBlockAll.ShowSpecialSymbol = true;
      this.btnAttachBlockAll.Size = new System.Drawing.Size(40, 40);
      this.btnAttachBlockAll.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.ArrowDoubleLeft;
      this.btnAttachBlockAll.TabIndex = 6;
      this.btnAttachBlockAll.Click += new System.EventHandler(this.AttachBlockAll_Click);
      // 
      // lvwAttachUnblocked
      // 
      this.lvwAttachUnblocked.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.lvwAttachUnblocked.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colAttachUnBlockedExtension,
            this.colAttachUnBlockedDescription});
      this.lvwAttachUnblocked.ContextMenuStrip = this.cmnAttachBlock;
      this.lvwAttachUnblocked.FullRowSelect = true;
      this.lvwAttachUnblocked.Location = new System.Drawing.Point(374, 24);
      this.lvwAttachUnblocked.Name = "lvwAttachUnblocked";
      this.lvwAttachUnblocked.Size = new System.Drawing.Size(318, 319);
      this.lvwAttachUnblocked.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.lvwAttachUnblocked.TabIndex = 1;
      this.lvwAttachUnblocked.UseCompatibleStateImageBehavior = false;
      this.lvwAttachUnblocked.View = System.Windows.Forms.View.Details;
      this.lvwAttachUnblocked.SelectedIndexChanged += new System.EventHandler(this.lvwAttachUnblocked_SelectedIndexChanged);
      this.lvwAttachUnblocked.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
      this.lvwAttachUnblocked.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwAttachUnblocked_MouseDown);
      // 
      // colAttachUnBlockedExtension
      // 
      this.colAttachUnBlockedExtension.Text = "Extension";
      // 
      // colAttachUnBlockedDescription
      // 
      this.colAttachUnBlockedDescription.Text = "Beschreibung";
      this.colAttachUnBlockedDescription.Width = 200;
      // 
      // cmnAttachBlock
      // 
      this.cmnAttachBlock.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAttachBlockCurrent,
            this.mnuAttachBlockAll});
      this.cmnAttachBlock.Name = "cmnAttachBlock";
      this.cmnAttachBlock.Size = new System.Drawing.Size(177, 48);
      // 
      // mnuAttachBlockCurrent
      // 
      this.mnuAttachBlockCurrent.Name = "mnuAttachBlockCurrent";
      this.mnuAttachBlockCurrent.Size = new System.Drawing.Size(176, 22);
      this.mnuAttachBlockCurrent.Text = "Block selected item";
      this.mnuAttachBlockCurrent.Click += new System.EventHandler(this.AttachBlockCurrent_Click);
      // 
      // mnuAttachBlockAll
      // 
      this.mnuAttachBlockAll.Name = "mnuAttachBlockAll";
      this.mnuAttachBlockAll.Size = new System.Drawing.Size(176, 22);
      this.mnuAttachBlockAll.Text = "Block all items";
      this.mnuAttachBlockAll.Click += new System.EventHandler(this.AttachBlockAll_Click);
      // 
      // lvwAttachBlocked
      // 
      this.lvwAttachBlocked.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)));
      this.lvwAttachBlocked.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colAttachBlockedExtension,
            this.colAttachBlockedDescription});
      this.lvwAttachBlocked.ContextMenuStrip = this.cmnAttachUnblock;
      this.lvwAttachBlocked.FullRowSelect = true;
      this.lvwAttachBlocked.Location = new System.Drawing.Point(10, 24);
      this.lvwAttachBlocked.Name = "lvwAttachBlocked";
      this.lvwAttachBlocked.Size = new System.Drawing.Size(311, 319);
      this.lvwAttachBlocked.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.lvwAttachBlocked.TabIndex = 0;
      this.lvwAttachBlocked.UseCompatibleStateImageBehavior = false;
      this.lvwAttachBlocked.View = System.Windows.Forms.View.Details;
      this.lvwAttachBlocked.SelectedIndexChanged += new System.EventHandler(this.lvwAttachBlocked_SelectedIndexChanged);
      this.lvwAttachBlocked.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
      this.lvwAttachBlocked.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwAttachBlocked_MouseDown);
      // 
      // colAttachBlockedExtension
      // 
      this.colAttachBlockedExtension.Text = "Extension";
      // 
      // colAttachBlockedDescription
      // 
      this.colAttachBlockedDescription.Text = "Beschreibung";
      this.colAttachBlockedDescription.Width = 200;
      // 
      // cmnAttachUnblock
      // 
      this.cmnAttachUnblock.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAttachUnblockCurrent,
            this.mnuAttachUnblockAll});
      this.cmnAttachUnblock.Name = "cmnAttachUnblock";
      this.cmnAttachUnblock.Size = new System.Drawing.Size(192, 48);
      // 
      // mnuAttachUnblockCurrent
      // 
      this.mnuAttachUnblockCurrent.Name = "mnuAttachUnblockCurrent";
      this.mnuAttachUnblockCurrent.Size = new System.Drawing.Size(191, 22);
      this.mnuAttachUnblockCurrent.Text = "Unblock selected item";
      this.mnuAttachUnblockCurrent.Click += new System.EventHandler(this.AttachUnblockCurrent_Click);
      // 
      // mnuAttachUnblockAll
      // 
      this.mnuAttachUnblockAll.Name = "mnuAttachUnblockAll";
      this.mnuAttachUnblockAll.Size = new System.Drawing.Size(191, 22);
      this.mnuAttachUnblockAll.Text = "Unblock all items";
      this.mnuAttachUnblockAll.Click += new System.EventHandler(this.AttachUnblockAll_Click);
      // 
      // tabSignatures
      // 
      this.tabSignatures.Controls.Add(this.lblListOfSignatures);
      this.tabSignatures.Controls.Add(this.lblSignsPreview);
      this.tabSignatures.Controls.Add(this.lvwSignatures);
      this.tabSignatures.Controls.Add(this.rtfSignature);
      this.tabSignatures.Location = new System.Drawing.Point(4, 22);
      this.tabSignatures.Name = "tabSignatures";
      this.tabSignatures.Size = new System.Drawing.Size(702, 368);
      this.tabSignatures.TabIndex = 6;
      this.tabSignatures.Text = "Signaturen";
      this.tabSignatures.UseVisualStyleBackColor = true;
      // 
      // lblListOfSignatures
      // 
      this.lblListOfSignatures.AutoSize = true;
      this.lblListOfSignatures.Location = new System.Drawing.Point(9, 8);
      this.lblListOfSignatures.Name = "lblListOfSignatures";
      this.lblListOfSignatures.Size = new System.Drawing.Size(113, 13);
      this.lblListOfSignatures.TabIndex = 7;
      this.lblListOfSignatures.Text = "List of email signatures";
      // 
      // lblSignsPreview
      // 
      this.lblSignsPreview.AutoSize = true;
      this.lblSignsPreview.Location = new System.Drawing.Point(229, 9);
      this.lblSignsPreview.Name = "lblSignsPreview";
      this.lblSignsPreview.Size = new System.Drawing.Size(45, 13);
      this.lblSignsPreview.TabIndex = 6;
      this.lblSignsPreview.Text = "Preview";
      // 
      // lvwSignatures
      // 
      this.lvwSignatures.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)));
      this.lvwSignatures.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSignatureTitle});
      this.lvwSignatures.ContextMenuStrip = this.cmnSigns;
      this.lvwSignatures.FullRowSelect = true;
      this.lvwSignatures.Location = new System.Drawing.Point(10, 24);
      this.lvwSignatures.Name = "lvwSignatures";
      this.lvwSignatures.Size = new System.Drawing.Size(213, 334);
      this.lvwSignatures.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.lvwSignatures.TabIndex = 5;
      this.lvwSignatures.UseCompatibleStateImageBehavior = false;
      this.lvwSignatures.View = System.Windows.Forms.View.Details;
      this.lvwSignatures.SelectedIndexChanged += new System.EventHandler(this.Signatures_SelectedIndexChanged);
      this.lvwSignatures.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
      this.lvwSignatures.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwSignatures_MouseDown);
      // 
      // colSignatureTitle
      // 
      this.colSignatureTitle.Text = "Title";
      this.colSignatureTitle.Width = 190;
      // 
      // cmnSigns
      // 
      this.cmnSigns.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSignsExport,
            this.mnuSignsImport,
            this.mnuSignsDelete,
            this.mnuSignsRefresh});
      this.cmnSigns.Name = "cmnSigns";
      this.cmnSigns.Size = new System.Drawing.Size(133, 92);
      // 
      // mnuSignsExport
      // 
      this.mnuSignsExport.Image = global::Evrefen.SystemControl.Properties.Resources.undo16;
      this.mnuSignsExport.Name = "mnuSignsExport";
      this.mnuSignsExport.Size = new System.Drawing.Size(132, 22);
      this.mnuSignsExport.Text = "Export";
      this.mnuSignsExport.Click += new System.EventHandler(this.SignatureExport_Click);
      // 
      // mnuSignsImport
      // 
      this.mnuSignsImport.Image = global::Evrefen.SystemControl.Properties.Resources.redo16;
      this.mnuSignsImport.Name = "mnuSignsImport";
      this.mnuSignsImport.Size = new System.Drawing.Size(132, 22);
      this.mnuSignsImport.Text = "Import";
      this.mnuSignsImport.Click += new System.EventHandler(this.SignatureImport_Click);
      // 
      // mnuSignsDelete
      // 
      this.mnuSignsDelete.Image = global::Evrefen.SystemControl.Properties.Resources.delete_16;
      this.mnuSignsDelete.Name = "mnuSignsDelete";
      this.mnuSignsDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
      this.mnuSignsDelete.Size = new System.Drawing.Size(132, 22);
      this.mnuSignsDelete.Text = "Delete";
      this.mnuSignsDelete.Click += new System.EventHandler(this.SignatureDelete_Click);
      // 
      // mnuSignsRefresh
      // 
      this.mnuSignsRefresh.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
      this.mnuSignsRefresh.Name = "mnuSignsRefresh";
      this.mnuSignsRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
      this.mnuSignsRefresh.Size = new System.Drawing.Size(132, 22);
      this.mnuSignsRefresh.Text = "Refresh";
      this.mnuSignsRefresh.Click += new System.EventHandler(this.SignatureRefresh_Click);
      // 
      // rtfSignature
      // 
      this.rtfSignature.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.rtfSignature.Location = new System.Drawing.Point(229, 24);
      this.rtfSignature.Name = "rtfSignature";
      this.rtfSignature.ReadOnly = true;
      this.rtfSignature.Size = new System.Drawing.Size(462, 332);
      this.rtfSignature.TabIndex = 0;
      this.rtfSignature.Text = "";
      // 
      // tabPSTFiles
      // 
      this.tabPSTFiles.Controls.Add(this.lvwPSTFiles);
      this.tabPSTFiles.Location = new System.Drawing.Point(4, 22);
      this.tabPSTFiles.Name = "tabPSTFiles";
      this.tabPSTFiles.Size = new System.Drawing.Size(702, 368);
      this.tabPSTFiles.TabIndex = 7;
      this.tabPSTFiles.Text = "Datendateien";
      this.tabPSTFiles.UseVisualStyleBackColor = true;
      // 
      // lvwPSTFiles
      // 
      this.lvwPSTFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.lvwPSTFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPSTName,
            this.colPSTComment,
            this.colPSTFile,
            this.colPSTFileSize,
            this.colPSTFileLastChanged,
            this.colPSTFilePath});
      this.lvwPSTFiles.ContextMenuStrip = this.cmnPSTFiles;
      this.lvwPSTFiles.FullRowSelect = true;
      this.lvwPSTFiles.Location = new System.Drawing.Point(10, 12);
      this.lvwPSTFiles.Name = "lvwPSTFiles";
      this.lvwPSTFiles.Size = new System.Drawing.Size(682, 346);
      this.lvwPSTFiles.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.lvwPSTFiles.TabIndex = 4;
      this.lvwPSTFiles.UseCompatibleStateImageBehavior = false;
      this.lvwPSTFiles.View = System.Windows.Forms.View.Details;
      this.lvwPSTFiles.SelectedIndexChanged += new System.EventHandler(this.PSTFiles_SelectedIndexChanged);
      this.lvwPSTFiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
      this.lvwPSTFiles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwPSTFiles_MouseDown);
      // 
      // colPSTName
      // 
      this.colPSTName.Text = "Name";
      this.colPSTName.Width = 140;
      // 
      // colPSTComment
      // 
      this.colPSTComment.Text = "Kommentar";
      this.colPSTComment.Width = 100;
      // 
      // colPSTFile
      // 
      this.colPSTFile.Text = "Datei";
      this.colPSTFile.Width = 150;
      // 
      // colPSTFileSize
      // 
      this.colPSTFileSize.Text = "Größe";
      this.colPSTFileSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.colPSTFileSize.Width = 100;
      // 
      // colPSTFileLastChanged
      // 
      this.colPSTFileLastChanged.Text = "Last changed";
      this.colPSTFileLastChanged.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.colPSTFileLastChanged.Width = 120;
      // 
      // colPSTFilePath
      // 
      this.colPSTFilePath.Text = "Path";
      this.colPSTFilePath.Width = 120;
      // 
      // cmnPSTFiles
      // 
      this.cmnPSTFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPSTFilesExport,
            this.mnuPSTFilesImport,
            this.mnuPSTFileOpenPath,
            this.mnuPSTFileDelete,
            this.mnuPSTFilesRefresh,
            this.mnuStartPSTRepairTool,
            this.mnuStartOSTRepairTool});
      this.cmnPSTFiles.Name = "cmnPSTFiles";
      this.cmnPSTFiles.Size = new System.Drawing.Size(200, 180);
      // 
      // mnuPSTFilesExport
      // 
      this.mnuPSTFilesExport.Image = global::Evrefen.SystemControl.Properties.Resources.undo16;
      this.mnuPSTFilesExport.Name = "mnuPSTFilesExport";
      this.mnuPSTFilesExport.Size = new System.Drawing.Size(199, 22);
      this.mnuPSTFilesExport.Text = "Export";
      this.mnuPSTFilesExport.Click += new System.EventHandler(this.PSTFileExport_Click);
      // 
      // mnuPSTFilesImport
      // 
      this.mnuPSTFilesImport.Image = global::Evrefen.SystemControl.Properties.Resources.redo16;
      this.mnuPSTFilesImport.Name = "mnuPSTFilesImport";
      this.mnuPSTFilesImport.Size = new System.Drawing.Size(199, 22);
      this.mnuPSTFilesImport.Text = "Import";
      this.mnuPSTFilesImport.Click += new System.EventHandler(this.PSTFileImport_Click);
      // 
      // mnuPSTFileOpenPath
      // 
      this.mnuPSTFileOpenPath.Image = global::Evrefen.SystemControl.Properties.Resources.folder_16;
      this.mnuPSTFileOpenPath.Name = "mnuPSTFileOpenPath";
      this.mnuPSTFileOpenPath.Size = new System.Drawing.Size(199, 22);
      this.mnuPSTFileOpenPath.Text = "Open folder in Explorer";
      this.mnuPSTFileOpenPath.Click += new System.EventHandler(this.mnuPSTFileOpenPath_Click);
      // 
      // mnuPSTFileDelete
      // 
      this.mnuPSTFileDelete.Image = global::Evrefen.SystemControl.Properties.Resources.delete_16;
      this.mnuPSTFileDelete.Name = "mnuPSTFileDelete";
      this.mnuPSTFileDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
      this.mnuPSTFileDelete.Size = new System.Drawing.Size(199, 22);
      this.mnuPSTFileDelete.Text = "Delete";
      this.mnuPSTFileDelete.Click += new System.EventHandler(this.mnuPSTFileDelete_Click);
      // 
      // mnuPSTFilesRefresh
      // 
      this.mnuPSTFilesRefresh.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
      this.mnuPSTFilesRefresh.Name = "mnuPSTFilesRefresh";
      this.mnuPSTFilesRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
      this.mnuPSTFilesRefresh.Size = new System.Drawing.Size(199, 22);
      this.mnuPSTFilesRefresh.Text = "Refresh";
      this.mnuPSTFilesRefresh.Click += new System.EventHandler(this.PSTFilesRefresh_Click);
      // 
      // mnuStartPSTRepairTool
      // 
      this.mnuStartPSTRepairTool.Name = "mnuStartPSTRepairTool";
      this.mnuStartPSTRepairTool.Size = new System.Drawing.Size(199, 22);
      this.mnuStartPSTRepairTool.Text = "Start PST file repair tool";
      this.mnuStartPSTRepairTool.Click += new System.EventHandler(this.PSTFileRepairTool_Click);
      // 
      // mnuStartOSTRepairTool
      // 
      this.mnuStartOSTRepairTool.Name = "mnuStartOSTRepairTool";
      this.mnuStartOSTRepairTool.Size = new System.Drawing.Size(199, 22);
      this.mnuStartOSTRepairTool.Text = "Start OST file repair tool";
      this.mnuStartOSTRepairTool.Click += new System.EventHandler(this.OSTFileRepairTool_Click);
      // 
      // tabJournal
      // 
      this.tabJournal.Controls.Add(this.ckbCheckUncheckAllJournals);
      this.tabJournal.Controls.Add(this.lvwJournals);
      this.tabJournal.Location = new System.Drawing.Point(4, 22);
      this.tabJournal.Name = "tabJournal";
      this.tabJournal.Padding = new System.Windows.Forms.Padding(3);
      this.tabJournal.Size = new System.Drawing.Size(702, 368);
      this.tabJournal.TabIndex = 8;
      this.tabJournal.Text = "Journal";
      this.tabJournal.UseVisualStyleBackColor = true;
      // 
      // ckbCheckUncheckAllJournals
      // 
      this.ckbCheckUncheckAllJournals.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.ckbCheckUncheckAllJournals.AutoSize = true;
      this.ckbCheckUncheckAllJournals.Location = new System.Drawing.Point(16, 343);
      this.ckbCheckUncheckAllJournals.Name = "ckbCheckUncheckAllJournals";
      this.ckbCheckUncheckAllJournals.Size = new System.Drawing.Size(161, 17);
      this.ckbCheckUncheckAllJournals.TabIndex = 1;
      this.ckbCheckUncheckAllJournals.Text = "Alle aktivieren / deaktivieren";
      this.ckbCheckUncheckAllJournals.UseVisualStyleBackColor = true;
      this.ckbCheckUncheckAllJournals.CheckedChanged += new System.EventHandler(this.CheckUncheckAllJournals_CheckedChanged);
      // 
      // lvwJournals
      // 
      this.lvwJournals.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.lvwJournals.CheckBoxes = true;
      this.lvwJournals.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colOLKDescription,
            this.colOLKConfigurable});
      this.lvwJournals.FullRowSelect = true;
      this.lvwJournals.Location = new System.Drawing.Point(10, 12);
      this.lvwJournals.Name = "lvwJournals";
      this.lvwJournals.Size = new System.Drawing.Size(682, 325);
      this.lvwJournals.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.lvwJournals.TabIndex = 0;
      this.lvwJournals.UseCompatibleStateImageBehavior = false;
      this.lvwJournals.View = System.Windows.Forms.View.Details;
      this.lvwJournals.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.Journals_ItemCheck);
      this.lvwJournals.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
      // 
      // colOLKDescription
      // 
      this.colOLKDescription.Text = "Beschreibung";
      this.colOLKDescription.Width = 200;
      // 
      // colOLKConfigurable
      // 
      this.colOLKConfigurable.Text = "Konfigurierbar";
      this.colOLKConfigurable.Width = 100;
      // 
      // openFileDialog1
      // 
      this.openFileDialog1.FileName = "openFileDialog1";
      // 
      // toolTip1
      // 
      this.toolTip1.BackColor = System.Drawing.Color.AliceBlue;
      this.toolTip1.IsBalloon = true;
      // 
      // OutlookControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.borderPanel1);
      this.Name = "OutlookControl";
      this.Load += new System.EventHandler(this.OutlookControl_Load);
      this.cmnDisabledItems.ResumeLayout(false);
      this.cmnAddins.ResumeLayout(false);
      this.cmnEMails.ResumeLayout(false);
      this.borderPanel1.ResumeLayout(false);
      this.tabControl1.ResumeLayout(false);
      this.tabRepair.ResumeLayout(false);
      this.tabRepair.PerformLayout();
      this.tabAddins.ResumeLayout(false);
      this.tabAddins.PerformLayout();
      this.tabSecurity.ResumeLayout(false);
      this.tabSecurity.PerformLayout();
      this.tabEMails.ResumeLayout(false);
      this.tabEMails.PerformLayout();
      this.tabAttachments.ResumeLayout(false);
      this.tabAttachments.PerformLayout();
      this.cmnAttachBlock.ResumeLayout(false);
      this.cmnAttachUnblock.ResumeLayout(false);
      this.tabSignatures.ResumeLayout(false);
      this.tabSignatures.PerformLayout();
      this.cmnSigns.ResumeLayout(false);
      this.tabPSTFiles.ResumeLayout(false);
      this.cmnPSTFiles.ResumeLayout(false);
      this.tabJournal.ResumeLayout(false);
      this.tabJournal.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Timer tmrStart;
    private Evrefen.Controls.BorderPanel borderPanel1;
    private System.Windows.Forms.ContextMenuStrip cmnDisabledItems;
    private System.Windows.Forms.ToolStripMenuItem mnuRefreshDisabledItems;
    private System.Windows.Forms.ContextMenuStrip cmnAddins;
    private System.Windows.Forms.ToolStripMenuItem mnuRefreshAddins;
    private System.Windows.Forms.ToolStripMenuItem mnuAddinsRemove;
    private Evrefen.Controls.Ribbon.RibbonTab tabEMails;
    private System.Windows.Forms.ListView lvwEMails;
    private System.Windows.Forms.ColumnHeader colEmailAccount;
    private System.Windows.Forms.ColumnHeader colEmailName;
    private System.Windows.Forms.ColumnHeader colEmailAddress;
    private System.Windows.Forms.ColumnHeader colEmailPOP3;
    private System.Windows.Forms.ColumnHeader colEmailSMTP;
    private Evrefen.Controls.Ribbon.RibbonTab tabAttachments;
    private System.Windows.Forms.ListView lvwAttachUnblocked;
    private System.Windows.Forms.ColumnHeader colAttachUnBlockedExtension;
    private System.Windows.Forms.ColumnHeader colAttachUnBlockedDescription;
    private System.Windows.Forms.ListView lvwAttachBlocked;
    private System.Windows.Forms.ColumnHeader colAttachBlockedExtension;
    private System.Windows.Forms.ColumnHeader colAttachBlockedDescription;
    private Evrefen.Controls.Ribbon.RibbonTab tabSignatures;
    private System.Windows.Forms.ListView lvwSignatures;
    private System.Windows.Forms.RichTextBox rtfSignature;
    private Evrefen.Controls.Ribbon.RibbonTab tabPSTFiles;
    private System.Windows.Forms.ListView lvwPSTFiles;
    private System.Windows.Forms.ColumnHeader colPSTName;
    private System.Windows.Forms.ColumnHeader colPSTComment;
    private System.Windows.Forms.ColumnHeader colPSTFile;
    private System.Windows.Forms.ColumnHeader colPSTFileSize;
    private Evrefen.Controls.Ribbon.RibbonTab tabJournal;
    private System.Windows.Forms.ListView lvwJournals;
    private System.Windows.Forms.ColumnHeader colOLKDescription;
    private System.Windows.Forms.ColumnHeader colOLKConfigurable;
    private System.Windows.Forms.TabControl tabControl1;
    private Evrefen.Controls.Ribbon.RibbonTab tabRepair;
    private System.Windows.Forms.Label lblCorrectDescription;
    private Evrefen.Controls.GlassButton btnCorrect;
    private Evrefen.Controls.GlassButton btnRepairWithInstaller;
    private Evrefen.Controls.Divider divider2;
    private Evrefen.Controls.Divider divider1;
    private System.Windows.Forms.ListView lvwDisabledItems;
    private System.Windows.Forms.ColumnHeader colDisabledItemID;
    private System.Windows.Forms.ColumnHeader colDisabledFileName;
    private System.Windows.Forms.Label lblDisabledItemsCount;
    private System.Windows.Forms.CheckBox ckbRepairWithInstallerInclUser;
    private System.Windows.Forms.CheckBox ckbCorrectAll;
    private System.Windows.Forms.CheckBox ckbCorrectDocumentRecovery;
    private System.Windows.Forms.CheckBox ckbCorrectAutorun;
    private System.Windows.Forms.CheckBox ckbCorrectDisabledElements;
    private System.Windows.Forms.CheckBox ckbRepairFactory;
    private System.Windows.Forms.CheckBox ckbRepairOptions;
    private System.Windows.Forms.CheckBox ckbRepairToolbars;
    private Evrefen.Controls.GlassButton btnQuickRepair;
    private Evrefen.Controls.Ribbon.RibbonTab tabAddins;
    private System.Windows.Forms.Label lblTitleAddins;
    private System.Windows.Forms.Label lblAddinTitleName;
    private System.Windows.Forms.ComboBox cboLoadBehavior;
    private Evrefen.Controls.GlassButton btnAddinChange;
    private System.Windows.Forms.ListView lvwAddins;
    private System.Windows.Forms.ColumnHeader colAddinsTitle;
    private System.Windows.Forms.ColumnHeader colAddinsDescription;
    private System.Windows.Forms.ColumnHeader colAddinsLoadBehavior;
    private System.Windows.Forms.ColumnHeader colAddinsFileName;
    private System.Windows.Forms.ColumnHeader colAddinsType;
    private Evrefen.Controls.Ribbon.RibbonTab tabSecurity;
    private Evrefen.Controls.GlassButton btnDefault;
    private System.Windows.Forms.CheckBox ckbTrustVBProjects;
    private System.Windows.Forms.CheckBox ckbTrustAddins;
    private System.Windows.Forms.RadioButton rdoLow;
    private System.Windows.Forms.RadioButton rdoMiddle;
    private System.Windows.Forms.RadioButton rdoHigh;
    private System.Windows.Forms.RadioButton rdoVeryHigh;
    private System.Windows.Forms.ContextMenuStrip cmnEMails;
    private System.Windows.Forms.ToolStripMenuItem mnuEMailExport;
    private System.Windows.Forms.ToolStripMenuItem mnuEMailImport;
    private System.Windows.Forms.ToolStripMenuItem mnuEMailRefresh;
    private Evrefen.Controls.GlassButton btnAttachUnblockAll;
    private Evrefen.Controls.GlassButton btnAttachUnblockCurrent;
    private Evrefen.Controls.GlassButton btnAttachBlockCurrent;
    private Evrefen.Controls.GlassButton btnAttachBlockAll;
    private System.Windows.Forms.ContextMenuStrip cmnSigns;
    private System.Windows.Forms.ToolStripMenuItem mnuSignsExport;
    private System.Windows.Forms.ToolStripMenuItem mnuSignsImport;
    private System.Windows.Forms.ToolStripMenuItem mnuSignsDelete;
    private System.Windows.Forms.ToolStripMenuItem mnuSignsRefresh;
    private System.Windows.Forms.ContextMenuStrip cmnPSTFiles;
    private System.Windows.Forms.ToolStripMenuItem mnuPSTFilesExport;
    private System.Windows.Forms.ToolStripMenuItem mnuPSTFilesImport;
    private System.Windows.Forms.ToolStripMenuItem mnuPSTFilesRefresh;
    private System.Windows.Forms.ToolStripMenuItem mnuStartPSTRepairTool;
    private System.Windows.Forms.ToolStripMenuItem mnuStartOSTRepairTool;
    private System.Windows.Forms.ContextMenuStrip cmnAttachUnblock;
    private System.Windows.Forms.ToolStripMenuItem mnuAttachUnblockCurrent;
    private System.Windows.Forms.ToolStripMenuItem mnuAttachUnblockAll;
    private System.Windows.Forms.ContextMenuStrip cmnAttachBlock;
    private System.Windows.Forms.ToolStripMenuItem mnuAttachBlockCurrent;
    private System.Windows.Forms.ToolStripMenuItem mnuAttachBlockAll;
    private System.Windows.Forms.Label lblListOfUnblockedAttaches;
    private System.Windows.Forms.Label lblListOfBlockedAttaches;
    private System.Windows.Forms.Label lblListOfSignatures;
    private System.Windows.Forms.Label lblSignsPreview;
    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    private System.Windows.Forms.OpenFileDialog openFileDialog1;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.ComboBox cboOutlookProfiles;
    private System.Windows.Forms.Label lblDefaultProfile;
    private System.Windows.Forms.ColumnHeader colSignatureTitle;
    private System.Windows.Forms.CheckBox ckbRepairOutlookBar;
    private System.Windows.Forms.CheckBox ckbRepairEmailAddressesBar;
    private System.Windows.Forms.CheckBox ckbSecurityManagedByExchange;
    private System.Windows.Forms.CheckBox ckbRepairSendReceiveSettings;
    private System.Windows.Forms.CheckBox ckbCheckUncheckAllJournals;
    private System.Windows.Forms.ColumnHeader colPSTFileLastChanged;
    private System.Windows.Forms.ColumnHeader colPSTFilePath;
    private System.Windows.Forms.ToolStripMenuItem mnuPSTFileOpenPath;
    private System.Windows.Forms.ToolStripMenuItem mnuPSTFileDelete;
  }
}
