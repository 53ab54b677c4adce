namespace Evrefen.SystemControl.Controls
{
    partial class IExplorerControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IExplorerControl));
            this.cptIExplorerHeader = new Evrefen.Controls.Caption();
            this.pnlIExplorerContent = new Evrefen.Controls.BorderPanel();
            this.ResetChanges = new Evrefen.Controls.GlassButton();
            this.ApplySettings = new Evrefen.Controls.GlassButton();
            this.DefaultSettings = new Evrefen.Controls.GlassButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.GeneralTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.lblGeneralDescription = new System.Windows.Forms.Label();
            this.ckbGeneralSelectAll = new System.Windows.Forms.CheckBox();
            this.lvwGeneral = new System.Windows.Forms.ListView();
            this.colGeneralName = new System.Windows.Forms.ColumnHeader();
            this.ContextMenuControl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.UnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.SecurityTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.ckbSecuritySelectAll = new System.Windows.Forms.CheckBox();
            this.lblSecurityDescription = new System.Windows.Forms.Label();
            this.lvwSecurity = new System.Windows.Forms.ListView();
            this.colSecurityName = new System.Windows.Forms.ColumnHeader();
            this.PrivacyTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.lblPrivacyDescription = new System.Windows.Forms.Label();
            this.ckbPrivacySelectAll = new System.Windows.Forms.CheckBox();
            this.lvwPrivacy = new System.Windows.Forms.ListView();
            this.colPrivayName = new System.Windows.Forms.ColumnHeader();
            this.ContentTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.lblContentDescription = new System.Windows.Forms.Label();
            this.ckbContentSelectAll = new System.Windows.Forms.CheckBox();
            this.lvwContent = new System.Windows.Forms.ListView();
            this.colContentName = new System.Windows.Forms.ColumnHeader();
            this.ConnectionTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.lblConnectionDescription = new System.Windows.Forms.Label();
            this.ckbConnectionSelectAll = new System.Windows.Forms.CheckBox();
            this.lvwConnection = new System.Windows.Forms.ListView();
            this.colConnectionName = new System.Windows.Forms.ColumnHeader();
            this.ProgramsTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.lblProgramsDescription = new System.Windows.Forms.Label();
            this.ckbProgramsSelectAll = new System.Windows.Forms.CheckBox();
            this.lvwPrograms = new System.Windows.Forms.ListView();
            this.colProgramsName = new System.Windows.Forms.ColumnHeader();
            this.AdvancedTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.lblAdvanedDescription = new System.Windows.Forms.Label();
            this.ckbAdvancedSelectAll = new System.Windows.Forms.CheckBox();
            this.lvwAdvanced = new System.Windows.Forms.ListView();
            this.colAdvancedName = new System.Windows.Forms.ColumnHeader();
            this.SearchTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.txtSearchURL = new System.Windows.Forms.TextBox();
            this.lblSearchURL = new System.Windows.Forms.Label();
            this.lblSearchProvider = new System.Windows.Forms.Label();
            this.cboSearch = new System.Windows.Forms.ComboBox();
            this.lblSearchDescription = new System.Windows.Forms.Label();
            this.BrowserTitleTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.lblBrowserTitleDescription = new System.Windows.Forms.Label();
            this.txtBrowserTitle = new System.Windows.Forms.TextBox();
            this.MenuAndOtherOptionsTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.lblMenuAndOtherDescription = new System.Windows.Forms.Label();
            this.ckbMenuAndOtherSelectAll = new System.Windows.Forms.CheckBox();
            this.lvwMenuAndOther = new System.Windows.Forms.ListView();
            this.colMenuAndOtherOptions = new System.Windows.Forms.ColumnHeader();
            this.BackgroundPictureTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.RemovePicture = new Evrefen.Controls.GlassButton();
            this.ChoosePicture = new Evrefen.Controls.GlassButton();
            this.lblBackgroundPictureDescription = new System.Windows.Forms.Label();
            this.lblBackgroundPreview = new System.Windows.Forms.Label();
            this.picToolbarBackground = new System.Windows.Forms.PictureBox();
            this.picNoBrowserOptions = new System.Windows.Forms.PictureBox();
            this.ckbNoBrowserOptions = new System.Windows.Forms.CheckBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.LoadTimer = new System.Windows.Forms.Timer(this.components);
            this.pnlIExplorerContent.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.GeneralTab.SuspendLayout();
            this.ContextMenuControl.SuspendLayout();
            this.SecurityTab.SuspendLayout();
            this.PrivacyTab.SuspendLayout();
            this.ContentTab.SuspendLayout();
            this.ConnectionTab.SuspendLayout();
            this.ProgramsTab.SuspendLayout();
            this.AdvancedTab.SuspendLayout();
            this.SearchTab.SuspendLayout();
            this.BrowserTitleTab.SuspendLayout();
            this.MenuAndOtherOptionsTab.SuspendLayout();
            this.BackgroundPictureTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picToolbarBackground)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNoBrowserOptions)).BeginInit();
            this.SuspendLayout();
            // 
            // cptIExplorerHeader
            // 
            this.cptIExplorerHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cptIExplorerHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cptIExplorerHeader.HeaderStyle = default(Evrefen.Controls.CaptionHeaderStyle);
            this.cptIExplorerHeader.Location = new System.Drawing.Point(4, 5);
            this.cptIExplorerHeader.Name = "cptIExplorerHeader";
            this.cptIExplorerHeader.Size = new System.Drawing.Size(716, 22);
            this.cptIExplorerHeader.TabIndex = 7;
            this.cptIExplorerHeader.Text = "Internet Explorer Special Settings";
            // 
            // pnlIExplorerContent
            // 
            this.pnlIExplorerContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlIExplorerContent.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlIExplorerContent.BottomBorderSize = 1;
            this.pnlIExplorerContent.Controls.Add(this.ResetChanges);
            this.pnlIExplorerContent.Controls.Add(this.ApplySettings);
            this.pnlIExplorerContent.Controls.Add(this.DefaultSettings);
            this.pnlIExplorerContent.Controls.Add(this.tabControl1);
            this.pnlIExplorerContent.Controls.Add(this.picNoBrowserOptions);
            this.pnlIExplorerContent.Controls.Add(this.ckbNoBrowserOptions);
            this.pnlIExplorerContent.LeftBorderSize = 1;
            this.pnlIExplorerContent.Location = new System.Drawing.Point(4, 28);
            this.pnlIExplorerContent.Name = "pnlIExplorerContent";
            this.pnlIExplorerContent.RightBorderSize = 1;
            this.pnlIExplorerContent.Size = new System.Drawing.Size(716, 458);
            this.pnlIExplorerContent.TabIndex = 8;
            this.pnlIExplorerContent.TopBorderSize = 1;
            // 
            // ResetChanges
            // 
            this.ResetChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ResetChanges.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ResetChanges.Enabled = false;
            this.ResetChanges.Location = new System.Drawing.Point(630, 396);
            this.ResetChanges.Name = "ResetChanges";
            this.ResetChanges.Size = new System.Drawing.Size(74, 55);
            this.ResetChanges.TabIndex = 70;
            this.ResetChanges.Text = "Reset Changes";
            this.ResetChanges.Click += new System.EventHandler(this.ResetChanges_Click);
            // 
            // ApplySettings
            // 
            this.ApplySettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ApplySettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ApplySettings.Enabled = false;
            this.ApplySettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ApplySettings.Location = new System.Drawing.Point(246, 396);
            this.ApplySettings.Name = "ApplySettings";
            this.ApplySettings.Size = new System.Drawing.Size(379, 55);
            this.ApplySettings.TabIndex = 68;
            this.ApplySettings.Tag = "";
            this.ApplySettings.Text = "» Apply Settings »";
            this.ApplySettings.UseCompatibleTextRendering = true;
            this.ApplySettings.Click += new System.EventHandler(this.ApplySettings_Click);
            // 
            // DefaultSettings
            // 
            this.DefaultSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DefaultSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DefaultSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DefaultSettings.Location = new System.Drawing.Point(11, 396);
            this.DefaultSettings.Name = "DefaultSettings";
            this.DefaultSettings.Size = new System.Drawing.Size(229, 55);
            this.DefaultSettings.TabIndex = 69;
            this.DefaultSettings.Text = "» Default Settings »";
            this.DefaultSettings.Click += new System.EventHandler(this.ResetChanges_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.GeneralTab);
            this.tabControl1.Controls.Add(this.SecurityTab);
            this.tabControl1.Controls.Add(this.PrivacyTab);
            this.tabControl1.Controls.Add(this.ContentTab);
            this.tabControl1.Controls.Add(this.ConnectionTab);
            this.tabControl1.Controls.Add(this.ProgramsTab);
            this.tabControl1.Controls.Add(this.AdvancedTab);
            this.tabControl1.Controls.Add(this.SearchTab);
            this.tabControl1.Controls.Add(this.BrowserTitleTab);
            this.tabControl1.Controls.Add(this.MenuAndOtherOptionsTab);
            this.tabControl1.Controls.Add(this.BackgroundPictureTab);
            this.tabControl1.ItemSize = new System.Drawing.Size(140, 18);
            this.tabControl1.Location = new System.Drawing.Point(0, 43);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(716, 333);
            this.tabControl1.TabIndex = 67;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // GeneralTab
            // 
            this.GeneralTab.Controls.Add(this.lblGeneralDescription);
            this.GeneralTab.Controls.Add(this.ckbGeneralSelectAll);
            this.GeneralTab.Controls.Add(this.lvwGeneral);
            this.GeneralTab.Location = new System.Drawing.Point(4, 40);
            this.GeneralTab.Name = "GeneralTab";
            this.GeneralTab.Padding = new System.Windows.Forms.Padding(3);
            this.GeneralTab.Size = new System.Drawing.Size(708, 289);
            this.GeneralTab.TabIndex = 0;
            this.GeneralTab.Text = "General";
            this.GeneralTab.UseVisualStyleBackColor = true;
            // 
            // lblGeneralDescription
            // 
            this.lblGeneralDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGeneralDescription.AutoEllipsis = true;
            this.lblGeneralDescription.Location = new System.Drawing.Point(10, 8);
            this.lblGeneralDescription.Name = "lblGeneralDescription";
            this.lblGeneralDescription.Size = new System.Drawing.Size(695, 29);
            this.lblGeneralDescription.TabIndex = 6;
            this.lblGeneralDescription.Text = "label1";
            // 
            // ckbGeneralSelectAll
            // 
            this.ckbGeneralSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbGeneralSelectAll.AutoSize = true;
            this.ckbGeneralSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbGeneralSelectAll.Location = new System.Drawing.Point(15, 262);
            this.ckbGeneralSelectAll.Name = "ckbGeneralSelectAll";
            this.ckbGeneralSelectAll.Size = new System.Drawing.Size(76, 18);
            this.ckbGeneralSelectAll.TabIndex = 5;
            this.ckbGeneralSelectAll.Text = "Select All";
            this.ckbGeneralSelectAll.Click += new System.EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lvwGeneral
            // 
            this.lvwGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwGeneral.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvwGeneral.CheckBoxes = true;
            this.lvwGeneral.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colGeneralName});
            this.lvwGeneral.ContextMenuStrip = this.ContextMenuControl;
            this.lvwGeneral.FullRowSelect = true;
            this.lvwGeneral.Location = new System.Drawing.Point(10, 40);
            this.lvwGeneral.Name = "lvwGeneral";
            this.lvwGeneral.Size = new System.Drawing.Size(696, 218);
            this.lvwGeneral.TabIndex = 4;
            this.lvwGeneral.UseCompatibleStateImageBehavior = false;
            this.lvwGeneral.View = System.Windows.Forms.View.Details;
            this.lvwGeneral.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwGeneral.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwGeneral.MouseHover += new System.EventHandler(this.ListView_MouseHover);
            // 
            // colGeneralName
            // 
            this.colGeneralName.Text = "Name";
            this.colGeneralName.Width = 700;
            // 
            // ContextMenuControl
            // 
            this.ContextMenuControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SelectAll,
            this.UnselectAll,
            this.toolStripMenuItem1,
            this.mnuUpdate});
            this.ContextMenuControl.Name = "contextMenuStrip1";
            this.ContextMenuControl.Size = new System.Drawing.Size(177, 76);
            // 
            // SelectAll
            // 
            this.SelectAll.Name = "SelectAll";
            this.SelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.SelectAll.Size = new System.Drawing.Size(176, 22);
            this.SelectAll.Text = "Select all";
            this.SelectAll.Click += new System.EventHandler(this.SelectAll_Click);
            // 
            // UnselectAll
            // 
            this.UnselectAll.Name = "UnselectAll";
            this.UnselectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.UnselectAll.Size = new System.Drawing.Size(176, 22);
            this.UnselectAll.Text = "Unselect all";
            this.UnselectAll.Click += new System.EventHandler(this.UnselectAll_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(173, 6);
            // 
            // mnuUpdate
            // 
            this.mnuUpdate.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
            this.mnuUpdate.Name = "mnuUpdate";
            this.mnuUpdate.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuUpdate.Size = new System.Drawing.Size(176, 22);
            this.mnuUpdate.Text = "Update";
            this.mnuUpdate.Click += new System.EventHandler(this.mnuUpdate_Click);
            // 
            // SecurityTab
            // 
            this.SecurityTab.Controls.Add(this.ckbSecuritySelectAll);
            this.SecurityTab.Controls.Add(this.lblSecurityDescription);
            this.SecurityTab.Controls.Add(this.lvwSecurity);
            this.SecurityTab.Location = new System.Drawing.Point(4, 40);
            this.SecurityTab.Name = "SecurityTab";
            this.SecurityTab.Padding = new System.Windows.Forms.Padding(3);
            this.SecurityTab.Size = new System.Drawing.Size(708, 289);
            this.SecurityTab.TabIndex = 1;
            this.SecurityTab.Text = "Security";
            this.SecurityTab.UseVisualStyleBackColor = true;
            // 
            // ckbSecuritySelectAll
            // 
            this.ckbSecuritySelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbSecuritySelectAll.AutoSize = true;
            this.ckbSecuritySelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbSecuritySelectAll.Location = new System.Drawing.Point(15, 262);
            this.ckbSecuritySelectAll.Name = "ckbSecuritySelectAll";
            this.ckbSecuritySelectAll.Size = new System.Drawing.Size(86, 18);
            this.ckbSecuritySelectAll.TabIndex = 12;
            this.ckbSecuritySelectAll.Text = "checkBox1";
            this.ckbSecuritySelectAll.Click += new System.EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lblSecurityDescription
            // 
            this.lblSecurityDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSecurityDescription.AutoEllipsis = true;
            this.lblSecurityDescription.Location = new System.Drawing.Point(10, 8);
            this.lblSecurityDescription.Name = "lblSecurityDescription";
            this.lblSecurityDescription.Size = new System.Drawing.Size(708, 29);
            this.lblSecurityDescription.TabIndex = 10;
            this.lblSecurityDescription.Text = "label1";
            // 
            // lvwSecurity
            // 
            this.lvwSecurity.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwSecurity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvwSecurity.CheckBoxes = true;
            this.lvwSecurity.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSecurityName});
            this.lvwSecurity.ContextMenuStrip = this.ContextMenuControl;
            this.lvwSecurity.FullRowSelect = true;
            this.lvwSecurity.Location = new System.Drawing.Point(10, 40);
            this.lvwSecurity.Name = "lvwSecurity";
            this.lvwSecurity.Size = new System.Drawing.Size(696, 218);
            this.lvwSecurity.TabIndex = 8;
            this.lvwSecurity.UseCompatibleStateImageBehavior = false;
            this.lvwSecurity.View = System.Windows.Forms.View.Details;
            this.lvwSecurity.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwSecurity.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwSecurity.MouseHover += new System.EventHandler(this.ListView_MouseHover);
            // 
            // colSecurityName
            // 
            this.colSecurityName.Text = "Name";
            this.colSecurityName.Width = 280;
            // 
            // PrivacyTab
            // 
            this.PrivacyTab.Controls.Add(this.lblPrivacyDescription);
            this.PrivacyTab.Controls.Add(this.ckbPrivacySelectAll);
            this.PrivacyTab.Controls.Add(this.lvwPrivacy);
            this.PrivacyTab.Location = new System.Drawing.Point(4, 40);
            this.PrivacyTab.Name = "PrivacyTab";
            this.PrivacyTab.Padding = new System.Windows.Forms.Padding(3);
            this.PrivacyTab.Size = new System.Drawing.Size(708, 289);
            this.PrivacyTab.TabIndex = 2;
            this.PrivacyTab.Text = "Privacy";
            this.PrivacyTab.UseVisualStyleBackColor = true;
            // 
            // lblPrivacyDescription
            // 
            this.lblPrivacyDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPrivacyDescription.AutoEllipsis = true;
            this.lblPrivacyDescription.Location = new System.Drawing.Point(10, 8);
            this.lblPrivacyDescription.Name = "lblPrivacyDescription";
            this.lblPrivacyDescription.Size = new System.Drawing.Size(708, 29);
            this.lblPrivacyDescription.TabIndex = 10;
            this.lblPrivacyDescription.Text = "label1";
            // 
            // ckbPrivacySelectAll
            // 
            this.ckbPrivacySelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbPrivacySelectAll.AutoSize = true;
            this.ckbPrivacySelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbPrivacySelectAll.Location = new System.Drawing.Point(15, 262);
            this.ckbPrivacySelectAll.Name = "ckbPrivacySelectAll";
            this.ckbPrivacySelectAll.Size = new System.Drawing.Size(76, 18);
            this.ckbPrivacySelectAll.TabIndex = 9;
            this.ckbPrivacySelectAll.Text = "Select All";
            this.ckbPrivacySelectAll.Click += new System.EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lvwPrivacy
            // 
            this.lvwPrivacy.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwPrivacy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvwPrivacy.CheckBoxes = true;
            this.lvwPrivacy.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPrivayName});
            this.lvwPrivacy.ContextMenuStrip = this.ContextMenuControl;
            this.lvwPrivacy.FullRowSelect = true;
            this.lvwPrivacy.Location = new System.Drawing.Point(10, 40);
            this.lvwPrivacy.Name = "lvwPrivacy";
            this.lvwPrivacy.Size = new System.Drawing.Size(696, 218);
            this.lvwPrivacy.TabIndex = 8;
            this.lvwPrivacy.UseCompatibleStateImageBehavior = false;
            this.lvwPrivacy.View = System.Windows.Forms.View.Details;
            this.lvwPrivacy.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwPrivacy.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwPrivacy.MouseHover += new System.EventHandler(this.ListView_MouseHover);
            // 
            // colPrivayName
            // 
            this.colPrivayName.Text = "Name";
            this.colPrivayName.Width = 700;
            // 
            // ContentTab
            // 
            this.ContentTab.Controls.Add(this.lblContentDescription);
            this.ContentTab.Controls.Add(this.ckbContentSelectAll);
            this.ContentTab.Controls.Add(this.lvwContent);
            this.ContentTab.Location = new System.Drawing.Point(4, 40);
            this.ContentTab.Name = "ContentTab";
            this.ContentTab.Padding = new System.Windows.Forms.Padding(3);
            this.ContentTab.Size = new System.Drawing.Size(708, 289);
            this.ContentTab.TabIndex = 3;
            this.ContentTab.Text = "Content";
            this.ContentTab.UseVisualStyleBackColor = true;
            // 
            // lblContentDescription
            // 
            this.lblContentDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblContentDescription.AutoEllipsis = true;
            this.lblContentDescription.Location = new System.Drawing.Point(10, 8);
            this.lblContentDescription.Name = "lblContentDescription";
            this.lblContentDescription.Size = new System.Drawing.Size(708, 29);
            this.lblContentDescription.TabIndex = 10;
            this.lblContentDescription.Text = "label1";
            // 
            // ckbContentSelectAll
            // 
            this.ckbContentSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbContentSelectAll.AutoSize = true;
            this.ckbContentSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbContentSelectAll.Location = new System.Drawing.Point(15, 262);
            this.ckbContentSelectAll.Name = "ckbContentSelectAll";
            this.ckbContentSelectAll.Size = new System.Drawing.Size(76, 18);
            this.ckbContentSelectAll.TabIndex = 9;
            this.ckbContentSelectAll.Text = "Select All";
            this.ckbContentSelectAll.Click += new System.EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lvwContent
            // 
            this.lvwContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvwContent.CheckBoxes = true;
            this.lvwContent.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colContentName});
            this.lvwContent.ContextMenuStrip = this.ContextMenuControl;
            this.lvwContent.FullRowSelect = true;
            this.lvwContent.Location = new System.Drawing.Point(10, 40);
            this.lvwContent.Name = "lvwContent";
            this.lvwContent.Size = new System.Drawing.Size(696, 218);
            this.lvwContent.TabIndex = 8;
            this.lvwContent.UseCompatibleStateImageBehavior = false;
            this.lvwContent.View = System.Windows.Forms.View.Details;
            this.lvwContent.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwContent.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwContent.MouseHover += new System.EventHandler(this.ListView_MouseHover);
            // 
            // colContentName
            // 
            this.colContentName.Text = "Name";
            this.colContentName.Width = 700;
            // 
            // ConnectionTab
            // 
            this.ConnectionTab.Controls.Add(this.lblConnectionDescription);
            this.ConnectionTab.Controls.Add(this.ckbConnectionSelectAll);
            this.ConnectionTab.Controls.Add(this.lvwConnection);
            this.ConnectionTab.Location = new System.Drawing.Point(4, 40);
            this.ConnectionTab.Name = "ConnectionTab";
            this.ConnectionTab.Padding = new System.Windows.Forms.Padding(3);
            this.ConnectionTab.Size = new System.Drawing.Size(708, 289);
            this.ConnectionTab.TabIndex = 4;
            this.ConnectionTab.Text = "Connection";
            this.ConnectionTab.UseVisualStyleBackColor = true;
            // 
            // lblConnectionDescription
            // 
            this.lblConnectionDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblConnectionDescription.AutoEllipsis = true;
            this.lblConnectionDescription.Location = new System.Drawing.Point(10, 8);
            this.lblConnectionDescription.Name = "lblConnectionDescription";
            this.lblConnectionDescription.Size = new System.Drawing.Size(708, 29);
            this.lblConnectionDescription.TabIndex = 10;
            this.lblConnectionDescription.Text = "label1";
            // 
            // ckbConnectionSelectAll
            // 
            this.ckbConnectionSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbConnectionSelectAll.AutoSize = true;
            this.ckbConnectionSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbConnectionSelectAll.Location = new System.Drawing.Point(15, 262);
            this.ckbConnectionSelectAll.Name = "ckbConnectionSelectAll";
            this.ckbConnectionSelectAll.Size = new System.Drawing.Size(86, 18);
            this.ckbConnectionSelectAll.TabIndex = 9;
            this.ckbConnectionSelectAll.Text = "checkBox1";
            this.ckbConnectionSelectAll.Click += new System.EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lvwConnection
            // 
            this.lvwConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwConnection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvwConnection.CheckBoxes = true;
            this.lvwConnection.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colConnectionName});
            this.lvwConnection.ContextMenuStrip = this.ContextMenuControl;
            this.lvwConnection.FullRowSelect = true;
            this.lvwConnection.Location = new System.Drawing.Point(10, 40);
            this.lvwConnection.Name = "lvwConnection";
            this.lvwConnection.Size = new System.Drawing.Size(696, 218);
            this.lvwConnection.TabIndex = 8;
            this.lvwConnection.UseCompatibleStateImageBehavior = false;
            this.lvwConnection.View = System.Windows.Forms.View.Details;
            this.lvwConnection.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwConnection.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwConnection.MouseHover += new System.EventHandler(this.ListView_MouseHover);
            // 
            // colConnectionName
            // 
            this.colConnectionName.Text = "Name";
            this.colConnectionName.Width = 700;
            // 
            // ProgramsTab
            // 
            this.ProgramsTab.Controls.Add(this.lblProgramsDescription);
            this.ProgramsTab.Controls.Add(this.ckbProgramsSelectAll);
            this.ProgramsTab.Controls.Add(this.lvwPrograms);
            this.ProgramsTab.Location = new System.Drawing.Point(4, 40);
            this.ProgramsTab.Name = "ProgramsTab";
            this.ProgramsTab.Padding = new System.Windows.Forms.Padding(3);
            this.ProgramsTab.Size = new System.Drawing.Size(708, 289);
            this.ProgramsTab.TabIndex = 5;
            this.ProgramsTab.Text = "Programs";
            this.ProgramsTab.UseVisualStyleBackColor = true;
            // 
            // lblProgramsDescription
            // 
            this.lblProgramsDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProgramsDescription.AutoEllipsis = true;
            this.lblProgramsDescription.Location = new System.Drawing.Point(10, 8);
            this.lblProgramsDescription.Name = "lblProgramsDescription";
            this.lblProgramsDescription.Size = new System.Drawing.Size(708, 29);
            this.lblProgramsDescription.TabIndex = 10;
            this.lblProgramsDescription.Text = "label1";
            // 
            // ckbProgramsSelectAll
            // 
            this.ckbProgramsSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbProgramsSelectAll.AutoSize = true;
            this.ckbProgramsSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbProgramsSelectAll.Location = new System.Drawing.Point(15, 262);
            this.ckbProgramsSelectAll.Name = "ckbProgramsSelectAll";
            this.ckbProgramsSelectAll.Size = new System.Drawing.Size(86, 18);
            this.ckbProgramsSelectAll.TabIndex = 9;
            this.ckbProgramsSelectAll.Text = "checkBox1";
            this.ckbProgramsSelectAll.Click += new System.EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lvwPrograms
            // 
            this.lvwPrograms.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwPrograms.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvwPrograms.CheckBoxes = true;
            this.lvwPrograms.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colProgramsName});
            this.lvwPrograms.ContextMenuStrip = this.ContextMenuControl;
            this.lvwPrograms.FullRowSelect = true;
            this.lvwPrograms.Location = new System.Drawing.Point(10, 40);
            this.lvwPrograms.Name = "lvwPrograms";
            this.lvwPrograms.Size = new System.Drawing.Size(696, 218);
            this.lvwPrograms.TabIndex = 8;
            this.lvwPrograms.UseCompatibleStateImageBehavior = false;
            this.lvwPrograms.View = System.Windows.Forms.View.Details;
            this.lvwPrograms.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwPrograms.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwPrograms.MouseHover += new System.EventHandler(this.ListView_MouseHover);
            // 
            // colProgramsName
            // 
            this.colProgramsName.Text = "Name";
            this.colProgramsName.Width = 700;
            // 
            // AdvancedTab
            // 
            this.AdvancedTab.Controls.Add(this.lblAdvanedDescription);
            this.AdvancedTab.Controls.Add(this.ckbAdvancedSelectAll);
            this.AdvancedTab.Controls.Add(this.lvwAdvanced);
            this.AdvancedTab.Location = new System.Drawing.Point(4, 40);
            this.AdvancedTab.Name = "AdvancedTab";
            this.AdvancedTab.Padding = new System.Windows.Forms.Padding(3);
            this.AdvancedTab.Size = new System.Drawing.Size(708, 289);
            this.AdvancedTab.TabIndex = 6;
            this.AdvancedTab.Text = "Advanced";
            this.AdvancedTab.UseVisualStyleBackColor = true;
            // 
            // lblAdvanedDescription
            // 
            this.lblAdvanedDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAdvanedDescription.AutoEllipsis = true;
            this.lblAdvanedDescription.Location = new System.Drawing.Point(10, 8);
            this.lblAdvanedDescription.Name = "lblAdvanedDescription";
            this.lblAdvanedDescription.Size = new System.Drawing.Size(708, 29);
            this.lblAdvanedDescription.TabIndex = 14;
            this.lblAdvanedDescription.Text = "label1";
            // 
            // ckbAdvancedSelectAll
            // 
            this.ckbAdvancedSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbAdvancedSelectAll.AutoSize = true;
            this.ckbAdvancedSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbAdvancedSelectAll.Location = new System.Drawing.Point(15, 262);
            this.ckbAdvancedSelectAll.Name = "ckbAdvancedSelectAll";
            this.ckbAdvancedSelectAll.Size = new System.Drawing.Size(86, 18);
            this.ckbAdvancedSelectAll.TabIndex = 13;
            this.ckbAdvancedSelectAll.Text = "checkBox1";
            this.ckbAdvancedSelectAll.Click += new System.EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lvwAdvanced
            // 
            this.lvwAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwAdvanced.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvwAdvanced.CheckBoxes = true;
            this.lvwAdvanced.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colAdvancedName});
            this.lvwAdvanced.ContextMenuStrip = this.ContextMenuControl;
            this.lvwAdvanced.FullRowSelect = true;
            this.lvwAdvanced.Location = new System.Drawing.Point(10, 40);
            this.lvwAdvanced.Name = "lvwAdvanced";
            this.lvwAdvanced.Size = new System.Drawing.Size(696, 218);
            this.lvwAdvanced.TabIndex = 12;
            this.lvwAdvanced.UseCompatibleStateImageBehavior = false;
            this.lvwAdvanced.View = System.Windows.Forms.View.Details;
            this.lvwAdvanced.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwAdvanced.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwAdvanced.MouseHover += new System.EventHandler(this.ListView_MouseHover);
            // 
            // colAdvancedName
            // 
            this.colAdvancedName.Text = "Name";
            this.colAdvancedName.Width = 700;
            // 
            // SearchTab
            // 
            this.SearchTab.Controls.Add(this.txtSearchURL);
            this.SearchTab.Controls.Add(this.lblSearchURL);
            this.SearchTab.Controls.Add(this.lblSearchProvider);
            this.SearchTab.Controls.Add(this.cboSearch);
            this.SearchTab.Controls.Add(this.lblSearchDescription);
            this.SearchTab.Location = new System.Drawing.Point(4, 40);
            this.SearchTab.Name = "SearchTab";
            this.SearchTab.Size = new System.Drawing.Size(708, 289);
            this.SearchTab.TabIndex = 7;
            this.SearchTab.Text = "Search";
            this.SearchTab.UseVisualStyleBackColor = true;
            // 
            // txtSearchURL
            // 
            this.txtSearchURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearchURL.Location = new System.Drawing.Point(33, 102);
            this.txtSearchURL.Name = "txtSearchURL";
            this.txtSearchURL.Size = new System.Drawing.Size(557, 20);
            this.txtSearchURL.TabIndex = 14;
            this.txtSearchURL.TextChanged += new System.EventHandler(this.txtSearchURL_TextChanged);
            // 
            // lblSearchURL
            // 
            this.lblSearchURL.AutoSize = true;
            this.lblSearchURL.Location = new System.Drawing.Point(33, 86);
            this.lblSearchURL.Name = "lblSearchURL";
            this.lblSearchURL.Size = new System.Drawing.Size(69, 13);
            this.lblSearchURL.TabIndex = 13;
            this.lblSearchURL.Text = "Search-URL:";
            // 
            // lblSearchProvider
            // 
            this.lblSearchProvider.AutoSize = true;
            this.lblSearchProvider.Location = new System.Drawing.Point(33, 46);
            this.lblSearchProvider.Name = "lblSearchProvider";
            this.lblSearchProvider.Size = new System.Drawing.Size(86, 13);
            this.lblSearchProvider.TabIndex = 12;
            this.lblSearchProvider.Text = "Search-Provider:";
            // 
            // cboSearch
            // 
            this.cboSearch.Location = new System.Drawing.Point(33, 62);
            this.cboSearch.Name = "cboSearch";
            this.cboSearch.Size = new System.Drawing.Size(264, 21);
            this.cboSearch.TabIndex = 11;
            this.cboSearch.SelectedIndexChanged += new System.EventHandler(this.cboSearch_SelectedIndexChanged);
            // 
            // lblSearchDescription
            // 
            this.lblSearchDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSearchDescription.AutoEllipsis = true;
            this.lblSearchDescription.Location = new System.Drawing.Point(10, 8);
            this.lblSearchDescription.Name = "lblSearchDescription";
            this.lblSearchDescription.Size = new System.Drawing.Size(708, 29);
            this.lblSearchDescription.TabIndex = 10;
            this.lblSearchDescription.Text = "label1";
            // 
            // BrowserTitleTab
            // 
            this.BrowserTitleTab.Controls.Add(this.lblBrowserTitleDescription);
            this.BrowserTitleTab.Controls.Add(this.txtBrowserTitle);
            this.BrowserTitleTab.Location = new System.Drawing.Point(4, 40);
            this.BrowserTitleTab.Name = "BrowserTitleTab";
            this.BrowserTitleTab.Size = new System.Drawing.Size(708, 289);
            this.BrowserTitleTab.TabIndex = 8;
            this.BrowserTitleTab.Text = "Browser Title";
            this.BrowserTitleTab.UseVisualStyleBackColor = true;
            // 
            // lblBrowserTitleDescription
            // 
            this.lblBrowserTitleDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBrowserTitleDescription.Location = new System.Drawing.Point(10, 8);
            this.lblBrowserTitleDescription.Name = "lblBrowserTitleDescription";
            this.lblBrowserTitleDescription.Size = new System.Drawing.Size(737, 32);
            this.lblBrowserTitleDescription.TabIndex = 15;
            this.lblBrowserTitleDescription.Text = "label1";
            // 
            // txtBrowserTitle
            // 
            this.txtBrowserTitle.Location = new System.Drawing.Point(13, 43);
            this.txtBrowserTitle.Name = "txtBrowserTitle";
            this.txtBrowserTitle.Size = new System.Drawing.Size(477, 20);
            this.txtBrowserTitle.TabIndex = 1;
            this.txtBrowserTitle.MouseLeave += new System.EventHandler(this.txtBrowserTitle_MouseLeave);
            // 
            // MenuAndOtherOptionsTab
            // 
            this.MenuAndOtherOptionsTab.Controls.Add(this.lblMenuAndOtherDescription);
            this.MenuAndOtherOptionsTab.Controls.Add(this.ckbMenuAndOtherSelectAll);
            this.MenuAndOtherOptionsTab.Controls.Add(this.lvwMenuAndOther);
            this.MenuAndOtherOptionsTab.Location = new System.Drawing.Point(4, 40);
            this.MenuAndOtherOptionsTab.Name = "MenuAndOtherOptionsTab";
            this.MenuAndOtherOptionsTab.Size = new System.Drawing.Size(708, 289);
            this.MenuAndOtherOptionsTab.TabIndex = 9;
            this.MenuAndOtherOptionsTab.Text = "Menu and other Options";
            this.MenuAndOtherOptionsTab.UseVisualStyleBackColor = true;
            // 
            // lblMenuAndOtherDescription
            // 
            this.lblMenuAndOtherDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMenuAndOtherDescription.AutoEllipsis = true;
            this.lblMenuAndOtherDescription.Location = new System.Drawing.Point(10, 8);
            this.lblMenuAndOtherDescription.Name = "lblMenuAndOtherDescription";
            this.lblMenuAndOtherDescription.Size = new System.Drawing.Size(751, 29);
            this.lblMenuAndOtherDescription.TabIndex = 9;
            this.lblMenuAndOtherDescription.Text = "label1";
            // 
            // ckbMenuAndOtherSelectAll
            // 
            this.ckbMenuAndOtherSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbMenuAndOtherSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbMenuAndOtherSelectAll.Location = new System.Drawing.Point(15, 264);
            this.ckbMenuAndOtherSelectAll.Name = "ckbMenuAndOtherSelectAll";
            this.ckbMenuAndOtherSelectAll.Size = new System.Drawing.Size(339, 16);
            this.ckbMenuAndOtherSelectAll.TabIndex = 8;
            this.ckbMenuAndOtherSelectAll.Text = "Select All";
            this.ckbMenuAndOtherSelectAll.Click += new System.EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lvwMenuAndOther
            // 
            this.lvwMenuAndOther.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwMenuAndOther.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvwMenuAndOther.CheckBoxes = true;
            this.lvwMenuAndOther.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colMenuAndOtherOptions});
            this.lvwMenuAndOther.ContextMenuStrip = this.ContextMenuControl;
            this.lvwMenuAndOther.FullRowSelect = true;
            this.lvwMenuAndOther.Location = new System.Drawing.Point(10, 40);
            this.lvwMenuAndOther.Name = "lvwMenuAndOther";
            this.lvwMenuAndOther.Size = new System.Drawing.Size(696, 218);
            this.lvwMenuAndOther.TabIndex = 7;
            this.lvwMenuAndOther.UseCompatibleStateImageBehavior = false;
            this.lvwMenuAndOther.View = System.Windows.Forms.View.Details;
            this.lvwMenuAndOther.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwMenuAndOther.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwMenuAndOther.MouseHover += new System.EventHandler(this.ListView_MouseHover);
            // 
            // colMenuAndOtherOptions
            // 
            this.colMenuAndOtherOptions.Text = "Name";
            this.colMenuAndOtherOptions.Width = 700;
            // 
            // BackgroundPictureTab
            // 
            this.BackgroundPictureTab.Controls.Add(this.RemovePicture);
            this.BackgroundPictureTab.Controls.Add(this.ChoosePicture);
            this.BackgroundPictureTab.Controls.Add(this.lblBackgroundPictureDescription);
            this.BackgroundPictureTab.Controls.Add(this.lblBackgroundPreview);
            this.BackgroundPictureTab.Controls.Add(this.picToolbarBackground);
            this.BackgroundPictureTab.Location = new System.Drawing.Point(4, 40);
            this.BackgroundPictureTab.Name = "BackgroundPictureTab";
            this.BackgroundPictureTab.Size = new System.Drawing.Size(708, 289);
            this.BackgroundPictureTab.TabIndex = 10;
            this.BackgroundPictureTab.Text = "Background Picture";
            this.BackgroundPictureTab.UseVisualStyleBackColor = true;
            // 
            // RemovePicture
            // 
            this.RemovePicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.RemovePicture.Location = new System.Drawing.Point(583, 224);
            this.RemovePicture.Name = "RemovePicture";
            this.RemovePicture.Size = new System.Drawing.Size(117, 41);
            this.RemovePicture.TabIndex = 12;
            this.RemovePicture.Text = "Remove Picture";
            this.RemovePicture.Click += new System.EventHandler(this.RemovePicture_Click);
            // 
            // ChoosePicture
            // 
            this.ChoosePicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ChoosePicture.Location = new System.Drawing.Point(583, 176);
            this.ChoosePicture.Name = "ChoosePicture";
            this.ChoosePicture.Size = new System.Drawing.Size(117, 42);
            this.ChoosePicture.TabIndex = 11;
            this.ChoosePicture.Text = "Choose Picture";
            this.ChoosePicture.Click += new System.EventHandler(this.ChoosePicture_Click);
            // 
            // lblBackgroundPictureDescription
            // 
            this.lblBackgroundPictureDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBackgroundPictureDescription.AutoEllipsis = true;
            this.lblBackgroundPictureDescription.Location = new System.Drawing.Point(10, 8);
            this.lblBackgroundPictureDescription.Name = "lblBackgroundPictureDescription";
            this.lblBackgroundPictureDescription.Size = new System.Drawing.Size(751, 29);
            this.lblBackgroundPictureDescription.TabIndex = 10;
            this.lblBackgroundPictureDescription.Text = "label1";
            // 
            // lblBackgroundPreview
            // 
            this.lblBackgroundPreview.Location = new System.Drawing.Point(9, 40);
            this.lblBackgroundPreview.Name = "lblBackgroundPreview";
            this.lblBackgroundPreview.Size = new System.Drawing.Size(100, 16);
            this.lblBackgroundPreview.TabIndex = 9;
            this.lblBackgroundPreview.Text = "Preview:";
            // 
            // picToolbarBackground
            // 
            this.picToolbarBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picToolbarBackground.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picToolbarBackground.Location = new System.Drawing.Point(10, 56);
            this.picToolbarBackground.Name = "picToolbarBackground";
            this.picToolbarBackground.Size = new System.Drawing.Size(567, 209);
            this.picToolbarBackground.TabIndex = 8;
            this.picToolbarBackground.TabStop = false;
            // 
            // picNoBrowserOptions
            // 
            this.picNoBrowserOptions.Image = ((System.Drawing.Image)(resources.GetObject("picNoBrowserOptions.Image")));
            this.picNoBrowserOptions.Location = new System.Drawing.Point(10, 5);
            this.picNoBrowserOptions.Name = "picNoBrowserOptions";
            this.picNoBrowserOptions.Size = new System.Drawing.Size(32, 32);
            this.picNoBrowserOptions.TabIndex = 66;
            this.picNoBrowserOptions.TabStop = false;
            // 
            // ckbNoBrowserOptions
            // 
            this.ckbNoBrowserOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbNoBrowserOptions.Location = new System.Drawing.Point(50, 13);
            this.ckbNoBrowserOptions.Name = "ckbNoBrowserOptions";
            this.ckbNoBrowserOptions.Size = new System.Drawing.Size(328, 16);
            this.ckbNoBrowserOptions.TabIndex = 65;
            this.ckbNoBrowserOptions.Text = "Forbid  access to the Internetoptions";
            this.ckbNoBrowserOptions.Click += new System.EventHandler(this.ckbNoBrowserOptions_Click);
            // 
            // LoadTimer
            // 
            this.LoadTimer.Tick += new System.EventHandler(this.LoadTimer_Tick);
            // 
            // IExplorerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cptIExplorerHeader);
            this.Controls.Add(this.pnlIExplorerContent);
            this.Name = "IExplorerControl";
            this.Size = new System.Drawing.Size(725, 491);
            this.Load += new System.EventHandler(this.IExplorerControl_Load);
            this.pnlIExplorerContent.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.GeneralTab.ResumeLayout(false);
            this.GeneralTab.PerformLayout();
            this.ContextMenuControl.ResumeLayout(false);
            this.SecurityTab.ResumeLayout(false);
            this.SecurityTab.PerformLayout();
            this.PrivacyTab.ResumeLayout(false);
            this.PrivacyTab.PerformLayout();
            this.ContentTab.ResumeLayout(false);
            this.ContentTab.PerformLayout();
            this.ConnectionTab.ResumeLayout(false);
            this.ConnectionTab.PerformLayout();
            this.ProgramsTab.ResumeLayout(false);
            this.ProgramsTab.PerformLayout();
            this.AdvancedTab.ResumeLayout(false);
            this.AdvancedTab.PerformLayout();
            this.SearchTab.ResumeLayout(false);
            this.SearchTab.PerformLayout();
            this.BrowserTitleTab.ResumeLayout(false);
            this.BrowserTitleTab.PerformLayout();
            this.MenuAndOtherOptionsTab.ResumeLayout(false);
            this.BackgroundPictureTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picToolbarBackground)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNoBrowserOptions)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Evrefen.Controls.Caption cptIExplorerHeader;
        private Evrefen.Controls.BorderPanel pnlIExplorerContent;
        private System.Windows.Forms.PictureBox picNoBrowserOptions;
        private System.Windows.Forms.CheckBox ckbNoBrowserOptions;
        private System.Windows.Forms.TabControl tabControl1;
        private Evrefen.Controls.Ribbon.RibbonTab GeneralTab;
        private System.Windows.Forms.Label lblGeneralDescription;
        private System.Windows.Forms.CheckBox ckbGeneralSelectAll;
        private System.Windows.Forms.ListView lvwGeneral;
        private System.Windows.Forms.ColumnHeader colGeneralName;
        private Evrefen.Controls.Ribbon.RibbonTab SecurityTab;
        private System.Windows.Forms.CheckBox ckbSecuritySelectAll;
        private System.Windows.Forms.Label lblSecurityDescription;
        private System.Windows.Forms.ListView lvwSecurity;
        private System.Windows.Forms.ColumnHeader colSecurityName;
        private Evrefen.Controls.Ribbon.RibbonTab PrivacyTab;
        private System.Windows.Forms.Label lblPrivacyDescription;
        private System.Windows.Forms.CheckBox ckbPrivacySelectAll;
        private System.Windows.Forms.ListView lvwPrivacy;
        private System.Windows.Forms.ColumnHeader colPrivayName;
        private Evrefen.Controls.Ribbon.RibbonTab ContentTab;
        private System.Windows.Forms.Label lblContentDescription;
        private System.Windows.Forms.CheckBox ckbContentSelectAll;
        private System.Windows.Forms.ListView lvwContent;
        private System.Windows.Forms.ColumnHeader colContentName;
        private Evrefen.Controls.Ribbon.RibbonTab ConnectionTab;
        private System.Windows.Forms.Label lblConnectionDescription;
        private System.Windows.Forms.CheckBox ckbConnectionSelectAll;
        private System.Windows.Forms.ListView lvwConnection;
        private System.Windows.Forms.ColumnHeader colConnectionName;
        private Evrefen.Controls.Ribbon.RibbonTab ProgramsTab;
        private System.Windows.Forms.Label lblProgramsDescription;
        private System.Windows.Forms.CheckBox ckbProgramsSelectAll;
        private System.Windows.Forms.ListView lvwPrograms;
        private System.Windows.Forms.ColumnHeader colProgramsName;
        private Evrefen.Controls.Ribbon.RibbonTab AdvancedTab;
        private System.Windows.Forms.Label lblAdvanedDescription;
        private System.Windows.Forms.CheckBox ckbAdvancedSelectAll;
        private System.Windows.Forms.ListView lvwAdvanced;
        private System.Windows.Forms.ColumnHeader colAdvancedName;
        private Evrefen.Controls.Ribbon.RibbonTab SearchTab;
        private System.Windows.Forms.Label lblSearchDescription;
        private Evrefen.Controls.Ribbon.RibbonTab BrowserTitleTab;
        private System.Windows.Forms.Label lblBrowserTitleDescription;
        private System.Windows.Forms.TextBox txtBrowserTitle;
        private Evrefen.Controls.Ribbon.RibbonTab MenuAndOtherOptionsTab;
        private System.Windows.Forms.Label lblMenuAndOtherDescription;
        private System.Windows.Forms.CheckBox ckbMenuAndOtherSelectAll;
        private System.Windows.Forms.ListView lvwMenuAndOther;
        private System.Windows.Forms.ColumnHeader colMenuAndOtherOptions;
        private Evrefen.Controls.Ribbon.RibbonTab BackgroundPictureTab;
        private System.Windows.Forms.TextBox txtSearchURL;
        private System.Windows.Forms.Label lblSearchURL;
        private System.Windows.Forms.Label lblSearchProvider;
        private System.Windows.Forms.ComboBox cboSearch;
        private System.Windows.Forms.Label lblBackgroundPictureDescription;
        private System.Windows.Forms.Label lblBackgroundPreview;
        private System.Windows.Forms.PictureBox picToolbarBackground;
        private Evrefen.Controls.GlassButton RemovePicture;
        private Evrefen.Controls.GlassButton ChoosePicture;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ContextMenuStrip ContextMenuControl;
        private System.Windows.Forms.ToolStripMenuItem SelectAll;
        private System.Windows.Forms.ToolStripMenuItem UnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuUpdate;
        private System.Windows.Forms.Timer LoadTimer;
        private Evrefen.Controls.GlassButton ResetChanges;
        private Evrefen.Controls.GlassButton ApplySettings;
        private Evrefen.Controls.GlassButton DefaultSettings;
    }
}
