namespace Evrefen.OfficeCleanUP.Controls {
    partial class VisioControl {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tmrStart = new System.Windows.Forms.Timer(this.components);
            this.borderPanel1 = new Evrefen.Controls.BorderPanel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabRepair = new Evrefen.Controls.Ribbon.RibbonTab();
            this.ckbRepairToolbars = new System.Windows.Forms.CheckBox();
            this.lblCorrectDescription = new System.Windows.Forms.Label();
            this.btnCorrect = new Evrefen.Controls.GlassButton();
            this.btnRepairWithInstaller = new Evrefen.Controls.GlassButton();
            this.divider2 = new Evrefen.Controls.Divider();
            this.divider1 = new Evrefen.Controls.Divider();
            this.lvwDisabledItems = new System.Windows.Forms.ListView();
            this.colDisabledItemID = new System.Windows.Forms.ColumnHeader();
            this.colDisabledFileName = new System.Windows.Forms.ColumnHeader();
            this.cmnDisabledItems = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuRefreshDisabledItems = new System.Windows.Forms.ToolStripMenuItem();
            this.lblDisabledItemsCount = new System.Windows.Forms.Label();
            this.ckbRepairWithInstallerInclUser = new System.Windows.Forms.CheckBox();
            this.ckbCorrectAll = new System.Windows.Forms.CheckBox();
            this.ckbCorrectDocumentRecovery = new System.Windows.Forms.CheckBox();
            this.ckbCorrectAutorun = new System.Windows.Forms.CheckBox();
            this.ckbCorrectDisabledElements = new System.Windows.Forms.CheckBox();
            this.ckbRepairFactory = new System.Windows.Forms.CheckBox();
            this.ckbRepairOptions = new System.Windows.Forms.CheckBox();
            this.btnQuickRepair = new Evrefen.Controls.GlassButton();
            this.tabAddins = new Evrefen.Controls.Ribbon.RibbonTab();
            this.btnAddinChange = new Evrefen.Controls.GlassButton();
            this.lblTitleAddins = new System.Windows.Forms.Label();
            this.lblAddinTitleName = new System.Windows.Forms.Label();
            this.cboLoadBehavior = new System.Windows.Forms.ComboBox();
            this.lvwAddins = new System.Windows.Forms.ListView();
            this.colAddinsTitle = new System.Windows.Forms.ColumnHeader();
            this.colAddinsDescription = new System.Windows.Forms.ColumnHeader();
            this.colAddinsLoadBehavior = new System.Windows.Forms.ColumnHeader();
            this.colAddinsFileName = new System.Windows.Forms.ColumnHeader();
            this.colAddinsType = new System.Windows.Forms.ColumnHeader();
            this.cmnAddins = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddinsRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshAddins = new System.Windows.Forms.ToolStripMenuItem();
            this.tabFolder = new Evrefen.Controls.Ribbon.RibbonTab();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnFolderApply = new Evrefen.Controls.GlassButton();
            this.btnFolderChange = new Evrefen.Controls.GlassButton();
            this.txtFolderPath = new System.Windows.Forms.TextBox();
            this.lblFolderTitle = new System.Windows.Forms.Label();
            this.lvwDefaultFolders = new System.Windows.Forms.ListView();
            this.colFolderDescription = new System.Windows.Forms.ColumnHeader();
            this.colFolderPath = new System.Windows.Forms.ColumnHeader();
            this.cmnFolders = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuFolderRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshFolders = new System.Windows.Forms.ToolStripMenuItem();
            this.tabSecurity = new Evrefen.Controls.Ribbon.RibbonTab();
            this.ckbDeveloper = new System.Windows.Forms.CheckBox();
            this.ckbNoVBA = new System.Windows.Forms.CheckBox();
            this.ckbLoadVBAProjectsFromText = new System.Windows.Forms.CheckBox();
            this.ckbEventsEnabled = new System.Windows.Forms.CheckBox();
            this.ckbEnableCOMAddIns = new System.Windows.Forms.CheckBox();
            this.ckbCreateVBAProjects = new System.Windows.Forms.CheckBox();
            this.btnSetExtendedSecureByDefault = new Evrefen.Controls.GlassButton();
            this.divider3 = new Evrefen.Controls.Divider();
            this.btnDefault = new Evrefen.Controls.GlassButton();
            this.ckbTrustVBProjects = new System.Windows.Forms.CheckBox();
            this.ckbTrustAddins = new System.Windows.Forms.CheckBox();
            this.rdoLow = new System.Windows.Forms.RadioButton();
            this.rdoMiddle = new System.Windows.Forms.RadioButton();
            this.rdoHigh = new System.Windows.Forms.RadioButton();
            this.rdoVeryHigh = new System.Windows.Forms.RadioButton();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.borderPanel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabRepair.SuspendLayout();
            this.cmnDisabledItems.SuspendLayout();
            this.tabAddins.SuspendLayout();
            this.cmnAddins.SuspendLayout();
            this.tabFolder.SuspendLayout();
            this.cmnFolders.SuspendLayout();
            this.tabSecurity.SuspendLayout();
            this.SuspendLayout();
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
            this.tabControl1.Controls.Add(this.tabFolder);
            this.tabControl1.Controls.Add(this.tabSecurity);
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
            this.tabRepair.Controls.Add(this.ckbRepairToolbars);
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
            this.tabRepair.Controls.Add(this.btnQuickRepair);
            this.tabRepair.Location = new System.Drawing.Point(4, 22);
            this.tabRepair.Name = "tabRepair";
            this.tabRepair.Padding = new System.Windows.Forms.Padding(3);
            this.tabRepair.Size = new System.Drawing.Size(702, 368);
            this.tabRepair.TabIndex = 0;
            this.tabRepair.Text = "Repair";
            this.tabRepair.UseVisualStyleBackColor = true;
            // 
            // ckbRepairToolbars
            // 
            this.ckbRepairToolbars.AutoSize = true;
            this.ckbRepairToolbars.Location = new System.Drawing.Point(13, 62);
            this.ckbRepairToolbars.Name = "ckbRepairToolbars";
            this.ckbRepairToolbars.Size = new System.Drawing.Size(156, 17);
            this.ckbRepairToolbars.TabIndex = 40;
            this.ckbRepairToolbars.Text = "Symbolleisten zurücksetzen";
            this.ckbRepairToolbars.UseVisualStyleBackColor = true;
            this.ckbRepairToolbars.Click += new System.EventHandler(this.RepairCheckboxes_Click);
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
            this.btnCorrect.AnimateGlow = true;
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
            this.btnRepairWithInstaller.AnimateGlow = true;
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
            // cmnDisabledItems
            // 
            this.cmnDisabledItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRefreshDisabledItems});
            this.cmnDisabledItems.Name = "cmnDisabledItems";
            this.cmnDisabledItems.Size = new System.Drawing.Size(136, 26);
            // 
            // mnuRefreshDisabledItems
            // 
            this.mnuRefreshDisabledItems.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.refresh_16;
            this.mnuRefreshDisabledItems.Name = "mnuRefreshDisabledItems";
            this.mnuRefreshDisabledItems.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuRefreshDisabledItems.Size = new System.Drawing.Size(135, 22);
            this.mnuRefreshDisabledItems.Text = "Refresh";
            this.mnuRefreshDisabledItems.Click += new System.EventHandler(this.RefreshDisabledItems_Click);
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
            // btnQuickRepair
            // 
            this.btnQuickRepair.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQuickRepair.AnimateGlow = true;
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
            this.tabAddins.Controls.Add(this.btnAddinChange);
            this.tabAddins.Controls.Add(this.lblTitleAddins);
            this.tabAddins.Controls.Add(this.lblAddinTitleName);
            this.tabAddins.Controls.Add(this.cboLoadBehavior);
            this.tabAddins.Controls.Add(this.lvwAddins);
            this.tabAddins.Location = new System.Drawing.Point(4, 22);
            this.tabAddins.Name = "tabAddins";
            this.tabAddins.Padding = new System.Windows.Forms.Padding(3);
            this.tabAddins.Size = new System.Drawing.Size(702, 368);
            this.tabAddins.TabIndex = 5;
            this.tabAddins.Text = "Addins";
            this.tabAddins.UseVisualStyleBackColor = true;
            // 
            // btnAddinChange
            // 
            this.btnAddinChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddinChange.AnimateGlow = true;
            this.btnAddinChange.Location = new System.Drawing.Point(584, 330);
            this.btnAddinChange.Name = "btnAddinChange";
            this.btnAddinChange.Size = new System.Drawing.Size(108, 29);
            this.btnAddinChange.TabIndex = 13;
            this.btnAddinChange.Text = "Apply";
            this.btnAddinChange.Click += new System.EventHandler(this.AddinChange_Click);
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
            // cmnAddins
            // 
            this.cmnAddins.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddinsRemove,
            this.mnuRefreshAddins});
            this.cmnAddins.Name = "cmnAddins";
            this.cmnAddins.Size = new System.Drawing.Size(178, 48);
            // 
            // mnuAddinsRemove
            // 
            this.mnuAddinsRemove.Enabled = false;
            this.mnuAddinsRemove.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.delete_16;
            this.mnuAddinsRemove.Name = "mnuAddinsRemove";
            this.mnuAddinsRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuAddinsRemove.Size = new System.Drawing.Size(177, 22);
            this.mnuAddinsRemove.Text = "Remove entry";
            this.mnuAddinsRemove.Click += new System.EventHandler(this.AddinsRemove_Click);
            // 
            // mnuRefreshAddins
            // 
            this.mnuRefreshAddins.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.refresh_16;
            this.mnuRefreshAddins.Name = "mnuRefreshAddins";
            this.mnuRefreshAddins.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuRefreshAddins.Size = new System.Drawing.Size(177, 22);
            this.mnuRefreshAddins.Text = "Refresh";
            this.mnuRefreshAddins.Click += new System.EventHandler(this.RefreshAddins_Click);
            // 
            // tabFolder
            // 
            this.tabFolder.Controls.Add(this.lblTitle);
            this.tabFolder.Controls.Add(this.btnFolderApply);
            this.tabFolder.Controls.Add(this.btnFolderChange);
            this.tabFolder.Controls.Add(this.txtFolderPath);
            this.tabFolder.Controls.Add(this.lblFolderTitle);
            this.tabFolder.Controls.Add(this.lvwDefaultFolders);
            this.tabFolder.Location = new System.Drawing.Point(4, 22);
            this.tabFolder.Name = "tabFolder";
            this.tabFolder.Size = new System.Drawing.Size(702, 368);
            this.tabFolder.TabIndex = 3;
            this.tabFolder.Text = "Default Folders";
            this.tabFolder.UseVisualStyleBackColor = true;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(7, 320);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(30, 13);
            this.lblTitle.TabIndex = 8;
            this.lblTitle.Text = "Titel:";
            // 
            // btnFolderApply
            // 
            this.btnFolderApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderApply.AnimateGlow = true;
            this.btnFolderApply.Location = new System.Drawing.Point(584, 330);
            this.btnFolderApply.Name = "btnFolderApply";
            this.btnFolderApply.Size = new System.Drawing.Size(108, 29);
            this.btnFolderApply.TabIndex = 10;
            this.btnFolderApply.Text = "Apply";
            this.btnFolderApply.Click += new System.EventHandler(this.FolderApply_Click);
            // 
            // btnFolderChange
            // 
            this.btnFolderChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderChange.AnimateGlow = true;
            this.btnFolderChange.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.folder_16;
            this.btnFolderChange.Location = new System.Drawing.Point(548, 330);
            this.btnFolderChange.Name = "btnFolderChange";
            this.btnFolderChange.Size = new System.Drawing.Size(29, 29);
            this.btnFolderChange.TabIndex = 9;
            this.btnFolderChange.Click += new System.EventHandler(this.FolderChange_Click);
            // 
            // txtFolderPath
            // 
            this.txtFolderPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFolderPath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtFolderPath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.txtFolderPath.Location = new System.Drawing.Point(10, 336);
            this.txtFolderPath.MaxLength = 256;
            this.txtFolderPath.Name = "txtFolderPath";
            this.txtFolderPath.Size = new System.Drawing.Size(527, 20);
            this.txtFolderPath.TabIndex = 6;
            // 
            // lblFolderTitle
            // 
            this.lblFolderTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFolderTitle.AutoSize = true;
            this.lblFolderTitle.Location = new System.Drawing.Point(38, 320);
            this.lblFolderTitle.Name = "lblFolderTitle";
            this.lblFolderTitle.Size = new System.Drawing.Size(0, 13);
            this.lblFolderTitle.TabIndex = 5;
            // 
            // lvwDefaultFolders
            // 
            this.lvwDefaultFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwDefaultFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFolderDescription,
            this.colFolderPath});
            this.lvwDefaultFolders.ContextMenuStrip = this.cmnFolders;
            this.lvwDefaultFolders.FullRowSelect = true;
            this.lvwDefaultFolders.Location = new System.Drawing.Point(10, 12);
            this.lvwDefaultFolders.Name = "lvwDefaultFolders";
            this.lvwDefaultFolders.Size = new System.Drawing.Size(682, 293);
            this.lvwDefaultFolders.TabIndex = 0;
            this.lvwDefaultFolders.UseCompatibleStateImageBehavior = false;
            this.lvwDefaultFolders.View = System.Windows.Forms.View.Details;
            this.lvwDefaultFolders.SelectedIndexChanged += new System.EventHandler(this.DefaultFolders_SelectedIndexChanged);
            this.lvwDefaultFolders.DoubleClick += new System.EventHandler(this.FolderChange_Click);
            this.lvwDefaultFolders.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
            // 
            // colFolderDescription
            // 
            this.colFolderDescription.Text = "Bezeichnung";
            this.colFolderDescription.Width = 160;
            // 
            // colFolderPath
            // 
            this.colFolderPath.Text = "Ordner";
            this.colFolderPath.Width = 450;
            // 
            // cmnFolders
            // 
            this.cmnFolders.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFolderRemove,
            this.mnuRefreshFolders});
            this.cmnFolders.Name = "cmnFolders";
            this.cmnFolders.Size = new System.Drawing.Size(178, 48);
            // 
            // mnuFolderRemove
            // 
            this.mnuFolderRemove.Enabled = false;
            this.mnuFolderRemove.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.delete_16;
            this.mnuFolderRemove.Name = "mnuFolderRemove";
            this.mnuFolderRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuFolderRemove.Size = new System.Drawing.Size(177, 22);
            this.mnuFolderRemove.Text = "Remove entry";
            this.mnuFolderRemove.Click += new System.EventHandler(this.FolderRemove_Click);
            // 
            // mnuRefreshFolders
            // 
            this.mnuRefreshFolders.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.refresh_16;
            this.mnuRefreshFolders.Name = "mnuRefreshFolders";
            this.mnuRefreshFolders.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuRefreshFolders.Size = new System.Drawing.Size(177, 22);
            this.mnuRefreshFolders.Text = "Refresh";
            this.mnuRefreshFolders.Click += new System.EventHandler(this.RefreshFolders_Click);
            // 
            // tabSecurity
            // 
            this.tabSecurity.Controls.Add(this.ckbDeveloper);
            this.tabSecurity.Controls.Add(this.ckbNoVBA);
            this.tabSecurity.Controls.Add(this.ckbLoadVBAProjectsFromText);
            this.tabSecurity.Controls.Add(this.ckbEventsEnabled);
            this.tabSecurity.Controls.Add(this.ckbEnableCOMAddIns);
            this.tabSecurity.Controls.Add(this.ckbCreateVBAProjects);
            this.tabSecurity.Controls.Add(this.btnSetExtendedSecureByDefault);
            this.tabSecurity.Controls.Add(this.divider3);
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
            // ckbDeveloper
            // 
            this.ckbDeveloper.AutoSize = true;
            this.ckbDeveloper.Location = new System.Drawing.Point(15, 274);
            this.ckbDeveloper.Name = "ckbDeveloper";
            this.ckbDeveloper.Size = new System.Drawing.Size(139, 17);
            this.ckbDeveloper.TabIndex = 22;
            this.ckbDeveloper.Text = "Run in Developer Mode";
            this.ckbDeveloper.UseVisualStyleBackColor = true;
            this.ckbDeveloper.Click += new System.EventHandler(this.SetExtendedSecurity);
            // 
            // ckbNoVBA
            // 
            this.ckbNoVBA.AutoSize = true;
            this.ckbNoVBA.Location = new System.Drawing.Point(15, 152);
            this.ckbNoVBA.Name = "ckbNoVBA";
            this.ckbNoVBA.Size = new System.Drawing.Size(235, 17);
            this.ckbNoVBA.TabIndex = 21;
            this.ckbNoVBA.Text = "Enable Microsoft Visual Basic für Applikation";
            this.ckbNoVBA.UseVisualStyleBackColor = true;
            this.ckbNoVBA.Click += new System.EventHandler(this.SetExtendedSecurity);
            this.ckbNoVBA.CheckedChanged += new System.EventHandler(this.NoVBA_CheckedChanged);
            // 
            // ckbLoadVBAProjectsFromText
            // 
            this.ckbLoadVBAProjectsFromText.AutoSize = true;
            this.ckbLoadVBAProjectsFromText.Enabled = false;
            this.ckbLoadVBAProjectsFromText.Location = new System.Drawing.Point(15, 201);
            this.ckbLoadVBAProjectsFromText.Name = "ckbLoadVBAProjectsFromText";
            this.ckbLoadVBAProjectsFromText.Size = new System.Drawing.Size(165, 17);
            this.ckbLoadVBAProjectsFromText.TabIndex = 20;
            this.ckbLoadVBAProjectsFromText.Text = "Load VBA Projects From Text";
            this.ckbLoadVBAProjectsFromText.UseVisualStyleBackColor = true;
            this.ckbLoadVBAProjectsFromText.Click += new System.EventHandler(this.SetExtendedSecurity);
            // 
            // ckbEventsEnabled
            // 
            this.ckbEventsEnabled.AutoSize = true;
            this.ckbEventsEnabled.Location = new System.Drawing.Point(15, 249);
            this.ckbEventsEnabled.Name = "ckbEventsEnabled";
            this.ckbEventsEnabled.Size = new System.Drawing.Size(152, 17);
            this.ckbEventsEnabled.TabIndex = 19;
            this.ckbEventsEnabled.Text = "Event Automation Enabled";
            this.ckbEventsEnabled.UseVisualStyleBackColor = true;
            this.ckbEventsEnabled.Click += new System.EventHandler(this.SetExtendedSecurity);
            // 
            // ckbEnableCOMAddIns
            // 
            this.ckbEnableCOMAddIns.AutoSize = true;
            this.ckbEnableCOMAddIns.Location = new System.Drawing.Point(15, 224);
            this.ckbEnableCOMAddIns.Name = "ckbEnableCOMAddIns";
            this.ckbEnableCOMAddIns.Size = new System.Drawing.Size(119, 17);
            this.ckbEnableCOMAddIns.TabIndex = 18;
            this.ckbEnableCOMAddIns.Text = "Enable COMAddIns";
            this.ckbEnableCOMAddIns.UseVisualStyleBackColor = true;
            this.ckbEnableCOMAddIns.Click += new System.EventHandler(this.SetExtendedSecurity);
            // 
            // ckbCreateVBAProjects
            // 
            this.ckbCreateVBAProjects.AutoSize = true;
            this.ckbCreateVBAProjects.Enabled = false;
            this.ckbCreateVBAProjects.Location = new System.Drawing.Point(15, 176);
            this.ckbCreateVBAProjects.Name = "ckbCreateVBAProjects";
            this.ckbCreateVBAProjects.Size = new System.Drawing.Size(168, 17);
            this.ckbCreateVBAProjects.TabIndex = 17;
            this.ckbCreateVBAProjects.Text = "Enable VBA Projekt Erstellung";
            this.ckbCreateVBAProjects.UseVisualStyleBackColor = true;
            this.ckbCreateVBAProjects.Click += new System.EventHandler(this.SetExtendedSecurity);
            // 
            // btnSetExtendedSecureByDefault
            // 
            this.btnSetExtendedSecureByDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetExtendedSecureByDefault.AnimateGlow = true;
            this.btnSetExtendedSecureByDefault.Location = new System.Drawing.Point(534, 152);
            this.btnSetExtendedSecureByDefault.Name = "btnSetExtendedSecureByDefault";
            this.btnSetExtendedSecureByDefault.Size = new System.Drawing.Size(154, 39);
            this.btnSetExtendedSecureByDefault.TabIndex = 7;
            this.btnSetExtendedSecureByDefault.Text = "Default settings";
            this.btnSetExtendedSecureByDefault.Click += new System.EventHandler(this.SetExtendedSecureByDefault_Click);
            // 
            // divider3
            // 
            this.divider3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.divider3.DirectionX = Evrefen.Controls.Direction.Horizontal;
            this.divider3.Location = new System.Drawing.Point(15, 126);
            this.divider3.Name = "divider3";
            this.divider3.PointColor = System.Drawing.Color.DarkGray;
            this.divider3.PointSize = new System.Drawing.Size(3, 3);
            this.divider3.ShadowColor = System.Drawing.Color.Transparent;
            this.divider3.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider3.Size = new System.Drawing.Size(673, 11);
            this.divider3.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider3.TabIndex = 16;
            // 
            // btnDefault
            // 
            this.btnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDefault.AnimateGlow = true;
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
            // VisioControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.borderPanel1);
            this.Name = "VisioControl";
            this.Load += new System.EventHandler(this.VisioControl_Load);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.borderPanel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabRepair.ResumeLayout(false);
            this.tabRepair.PerformLayout();
            this.cmnDisabledItems.ResumeLayout(false);
            this.tabAddins.ResumeLayout(false);
            this.tabAddins.PerformLayout();
            this.cmnAddins.ResumeLayout(false);
            this.tabFolder.ResumeLayout(false);
            this.tabFolder.PerformLayout();
            this.cmnFolders.ResumeLayout(false);
            this.tabSecurity.ResumeLayout(false);
            this.tabSecurity.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer tmrStart;
        private Evrefen.Controls.BorderPanel borderPanel1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TabControl tabControl1;
        private Evrefen.Controls.Ribbon.RibbonTab tabRepair;
        private Evrefen.Controls.Ribbon.RibbonTab tabFolder;
        private System.Windows.Forms.Label lblTitle;
        private Evrefen.Controls.GlassButton btnFolderApply;
        private Evrefen.Controls.GlassButton btnFolderChange;
        private System.Windows.Forms.TextBox txtFolderPath;
        private System.Windows.Forms.Label lblFolderTitle;
        private System.Windows.Forms.ListView lvwDefaultFolders;
        private System.Windows.Forms.ColumnHeader colFolderDescription;
        private System.Windows.Forms.ColumnHeader colFolderPath;
        private Evrefen.Controls.Ribbon.RibbonTab tabSecurity;
        private Evrefen.Controls.GlassButton btnQuickRepair;
        private Evrefen.Controls.Ribbon.RibbonTab tabAddins;
        private System.Windows.Forms.Label lblTitleAddins;
        private System.Windows.Forms.Label lblAddinTitleName;
        private System.Windows.Forms.ComboBox cboLoadBehavior;
        private System.Windows.Forms.ListView lvwAddins;
        private System.Windows.Forms.ColumnHeader colAddinsTitle;
        private System.Windows.Forms.ColumnHeader colAddinsDescription;
        private System.Windows.Forms.ColumnHeader colAddinsLoadBehavior;
        private System.Windows.Forms.ColumnHeader colAddinsFileName;
        private System.Windows.Forms.ColumnHeader colAddinsType;
        private Evrefen.Controls.GlassButton btnAddinChange;
        private System.Windows.Forms.CheckBox ckbTrustVBProjects;
        private System.Windows.Forms.CheckBox ckbTrustAddins;
        private System.Windows.Forms.RadioButton rdoLow;
        private System.Windows.Forms.RadioButton rdoMiddle;
        private System.Windows.Forms.RadioButton rdoHigh;
        private System.Windows.Forms.RadioButton rdoVeryHigh;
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
        private Evrefen.Controls.GlassButton btnCorrect;
        private Evrefen.Controls.GlassButton btnRepairWithInstaller;
        private Evrefen.Controls.Divider divider2;
        private Evrefen.Controls.Divider divider1;
        private Evrefen.Controls.GlassButton btnDefault;
        private System.Windows.Forms.ContextMenuStrip cmnDisabledItems;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshDisabledItems;
        private System.Windows.Forms.ContextMenuStrip cmnAddins;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshAddins;
        private System.Windows.Forms.ContextMenuStrip cmnFolders;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshFolders;
        private System.Windows.Forms.Label lblCorrectDescription;
        private System.Windows.Forms.ToolStripMenuItem mnuAddinsRemove;
        private System.Windows.Forms.ToolStripMenuItem mnuFolderRemove;
        private Evrefen.Controls.GlassButton btnSetExtendedSecureByDefault;
        private System.Windows.Forms.CheckBox ckbDeveloper;
        private System.Windows.Forms.CheckBox ckbNoVBA;
        private System.Windows.Forms.CheckBox ckbLoadVBAProjectsFromText;
        private System.Windows.Forms.CheckBox ckbEventsEnabled;
        private System.Windows.Forms.CheckBox ckbEnableCOMAddIns;
        private System.Windows.Forms.CheckBox ckbCreateVBAProjects;
        private Evrefen.Controls.Divider divider3;
        private System.Windows.Forms.CheckBox ckbRepairToolbars;
    }
}
