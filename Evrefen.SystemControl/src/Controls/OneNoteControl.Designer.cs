namespace Evrefen.SystemControl.Controls
{
	partial class OneNoteControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tmrStart = new System.Windows.Forms.Timer(this.components);
			this.borderPanel1 = new Evrefen.Controls.BorderPanel();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabRepair = new Evrefen.Controls.Ribbon.RibbonTab();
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
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.borderPanel1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabRepair.SuspendLayout();
			this.cmnDisabledItems.SuspendLayout();
			this.tabFolder.SuspendLayout();
			this.cmnFolders.SuspendLayout();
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
			this.tabControl1.Controls.Add(this.tabFolder);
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
			this.mnuRefreshDisabledItems.Image = Evrefen.SystemControl.Properties.Resources.refresh_16;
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
			this.btnFolderChange.Image = Evrefen.SystemControl.Properties.Resources.folder_16;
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
			this.mnuFolderRemove.Image = Evrefen.SystemControl.Properties.Resources.delete_16;
			this.mnuFolderRemove.Name = "mnuFolderRemove";
			this.mnuFolderRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.mnuFolderRemove.Size = new System.Drawing.Size(177, 22);
			this.mnuFolderRemove.Text = "Remove entry";
			this.mnuFolderRemove.Click += new System.EventHandler(this.FolderRemove_Click);
			// 
			// mnuRefreshFolders
			// 
			this.mnuRefreshFolders.Image = Evrefen.SystemControl.Properties.Resources.refresh_16;
			this.mnuRefreshFolders.Name = "mnuRefreshFolders";
			this.mnuRefreshFolders.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.mnuRefreshFolders.Size = new System.Drawing.Size(177, 22);
			this.mnuRefreshFolders.Text = "Refresh";
			this.mnuRefreshFolders.Click += new System.EventHandler(this.RefreshFolders_Click);
			// 
			// OneNoteControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.borderPanel1);
			this.Name = "OneNoteControl";
			this.Load += new System.EventHandler(this.OneNoteControl_Load);
			this.Controls.SetChildIndex(this.borderPanel1, 0);
			this.borderPanel1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabRepair.ResumeLayout(false);
			this.tabRepair.PerformLayout();
			this.cmnDisabledItems.ResumeLayout(false);
			this.tabFolder.ResumeLayout(false);
			this.tabFolder.PerformLayout();
			this.cmnFolders.ResumeLayout(false);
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
		private Evrefen.Controls.GlassButton btnQuickRepair;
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
		private System.Windows.Forms.ContextMenuStrip cmnDisabledItems;
		private System.Windows.Forms.ToolStripMenuItem mnuRefreshDisabledItems;
		private System.Windows.Forms.ContextMenuStrip cmnFolders;
		private System.Windows.Forms.ToolStripMenuItem mnuRefreshFolders;
		private System.Windows.Forms.Label lblCorrectDescription;
		private System.Windows.Forms.ToolStripMenuItem mnuFolderRemove;
	}
}
