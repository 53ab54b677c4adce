/*
 * Presents a four-tab panel of Word settings for repair, add-ins, default folders and security,
 * each tab filled from the OfficeComponent and the support flags that the base class supplies for
 * OfficeProducts.Word. Each tab has a Set...Controls method that enables or shows controls
 * according to what the component supports and rebuilds its list from the component's data. Tab
 * selection and F5 call these methods directly, while the Refresh menu items call
 * OfficeComponent.Reload first. User actions either write straight into the component's security,
 * folder and add-in objects or go through base-class operations, and the affected list is rebuilt
 * afterwards. Captions come from the strings resources in SetDefaultTexts, which runs once during
 * construction and again on every CultureChanged raised by the frame.
 */
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Office;
using Evrefen.Office.Data;
using static Evrefen.Office.Data.DisabledElements;
using Evrefen.SystemControl.Properties;
using Evrefen.SystemControl.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace Evrefen.SystemControl.Controls
{
    /// <summary>
    /// Members used below but not declared here, such as OfficeComponent, Frame, ListViewSorter,
    /// the Count... and SecuritySupport... properties and the repair, folder and security
    /// operations called through base, are inherited from OfficeBaseControl.
    /// </summary>
    public class WordControl : OfficeBaseControl
    {
        /// <summary>
        /// Owns the timer and the three context menus that are created with it, so disposing this
        /// container releases them alongside the control tree.
        /// </summary>
        private System.ComponentModel.IContainer components;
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
        private System.Windows.Forms.CheckBox ckbDisableAllAddins;
        private System.Windows.Forms.CheckBox ckbNoTBPromptUnsignedAddin;
        private System.Windows.Forms.CheckBox ckbRequireAddSign;
        private System.Windows.Forms.ContextMenuStrip cmnDisabledItems;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshDisabledItems;
        private System.Windows.Forms.ContextMenuStrip cmnAddins;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshAddins;
        private System.Windows.Forms.ContextMenuStrip cmnFolders;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshFolders;
        private System.Windows.Forms.Label lblCorrectDescription;
        private System.Windows.Forms.CheckBox ckbRepairToolbars;
        private System.Windows.Forms.CheckBox ckbRepairNormalDOT;
        private System.Windows.Forms.ToolStripMenuItem mnuAddinsRemove;
        private System.Windows.Forms.ToolStripMenuItem mnuFolderRemove;

        /// <summary>
        /// The components container is disposed only on an explicit dispose and not during
        /// finalization; the base call then disposes the child controls held in the Controls
        /// collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        /// <summary>
        /// Builds the four tab pages and wires their events. Repair and security checkboxes that
        /// write settings react to Click, which only a user toggle raises. CheckedChanged is used
        /// only where code-driven changes must also cascade: the factory box, the "all" box, the
        /// three correction boxes and the signature box. A double click on the folder list opens
        /// the folder browser. The three Refresh menu items carry F5, and the two Remove items
        /// carry Delete and start disabled. Most captions set here are replaced by SetDefaultTexts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrStart = new System.Windows.Forms.Timer(this.components);
            this.borderPanel1 = new Evrefen.Controls.BorderPanel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabRepair = new Evrefen.Controls.Ribbon.RibbonTab();
            this.ckbRepairNormalDOT = new System.Windows.Forms.CheckBox();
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
            this.ckbDisableAllAddins = new System.Windows.Forms.CheckBox();
            this.ckbNoTBPromptUnsignedAddin = new System.Windows.Forms.CheckBox();
            this.ckbRequireAddSign = new System.Windows.Forms.CheckBox();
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
            this.tabRepair.Controls.Add(this.ckbRepairNormalDOT);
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
            // ckbRepairNormalDOT
            // 
            this.ckbRepairNormalDOT.AutoSize = true;
            this.ckbRepairNormalDOT.Location = new System.Drawing.Point(211, 16);
            this.ckbRepairNormalDOT.Name = "ckbRepairNormalDOT";
            this.ckbRepairNormalDOT.Size = new System.Drawing.Size(172, 17);
            this.ckbRepairNormalDOT.TabIndex = 40;
            this.ckbRepairNormalDOT.Text = "Basisdatei löschen (normal.dot)";
            this.ckbRepairNormalDOT.UseVisualStyleBackColor = true;
            this.ckbRepairNormalDOT.Click += new System.EventHandler(this.RepairCheckboxes_Click);
            // 
            // ckbRepairToolbars
            // 
            this.ckbRepairToolbars.AutoSize = true;
            this.ckbRepairToolbars.Location = new System.Drawing.Point(14, 62);
            this.ckbRepairToolbars.Name = "ckbRepairToolbars";
            this.ckbRepairToolbars.Size = new System.Drawing.Size(156, 17);
            this.ckbRepairToolbars.TabIndex = 39;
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
            this.lvwDisabledItems.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwDisabledItems.TabIndex = 34;
            this.lvwDisabledItems.UseCompatibleStateImageBehavior = false;
            this.lvwDisabledItems.View = System.Windows.Forms.View.Details;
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
            this.mnuRefreshDisabledItems.Image = Properties.Resources.refresh_16;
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
            this.mnuAddinsRemove.Image = Properties.Resources.delete_16;
            this.mnuAddinsRemove.Name = "mnuAddinsRemove";
            this.mnuAddinsRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuAddinsRemove.Size = new System.Drawing.Size(177, 22);
            this.mnuAddinsRemove.Text = "Remove entry";
            this.mnuAddinsRemove.Click += new System.EventHandler(this.AddinsRemove_Click);
            // 
            // mnuRefreshAddins
            // 
            this.mnuRefreshAddins.Image = Properties.Resources.refresh_16;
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
            this.btnFolderChange.Image = Properties.Resources.folder_16;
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
            this.lvwDefaultFolders.Sorting = System.Windows.Forms.SortOrder.Ascending;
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
            this.mnuFolderRemove.Image = Properties.Resources.delete_16;
            this.mnuFolderRemove.Name = "mnuFolderRemove";
            this.mnuFolderRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuFolderRemove.Size = new System.Drawing.Size(177, 22);
            this.mnuFolderRemove.Text = "Remove entry";
            this.mnuFolderRemove.Click += new System.EventHandler(this.FolderRemove_Click);
            // 
            // mnuRefreshFolders
            // 
            this.mnuRefreshFolders.Image = Properties.Resources.refresh_16;
            this.mnuRefreshFolders.Name = "mnuRefreshFolders";
            this.mnuRefreshFolders.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuRefreshFolders.Size = new System.Drawing.Size(177, 22);
            this.mnuRefreshFolders.Text = "Refresh";
            this.mnuRefreshFolders.Click += new System.EventHandler(this.RefreshFolders_Click);
            // 
            // tabSecurity
            // 
            this.tabSecurity.Controls.Add(this.ckbDisableAllAddins);
            this.tabSecurity.Controls.Add(this.ckbNoTBPromptUnsignedAddin);
            this.tabSecurity.Controls.Add(this.ckbRequireAddSign);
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
            // ckbDisableAllAddins
            // 
            this.ckbDisableAllAddins.AutoSize = true;
            this.ckbDisableAllAddins.Location = new System.Drawing.Point(15, 167);
            this.ckbDisableAllAddins.Name = "ckbDisableAllAddins";
            this.ckbDisableAllAddins.Size = new System.Drawing.Size(204, 17);
            this.ckbDisableAllAddins.TabIndex = 17;
            this.ckbDisableAllAddins.Text = "Alle Anwendungs-Addins deaktivieren";
            this.ckbDisableAllAddins.UseVisualStyleBackColor = true;
            this.ckbDisableAllAddins.Click += new System.EventHandler(this.DisableAllAddins_Click);
            // 
            // ckbNoTBPromptUnsignedAddin
            // 
            this.ckbNoTBPromptUnsignedAddin.AutoSize = true;
            this.ckbNoTBPromptUnsignedAddin.Enabled = false;
            this.ckbNoTBPromptUnsignedAddin.Location = new System.Drawing.Point(15, 144);
            this.ckbNoTBPromptUnsignedAddin.Name = "ckbNoTBPromptUnsignedAddin";
            this.ckbNoTBPromptUnsignedAddin.Size = new System.Drawing.Size(288, 17);
            this.ckbNoTBPromptUnsignedAddin.TabIndex = 16;
            this.ckbNoTBPromptUnsignedAddin.Text = "Benachrichtigung für nicht signierte Addins deaktivieren";
            this.ckbNoTBPromptUnsignedAddin.UseVisualStyleBackColor = true;
            this.ckbNoTBPromptUnsignedAddin.Click += new System.EventHandler(this.NoTBPromptUnsignedAddin_Click);
            // 
            // ckbRequireAddSign
            // 
            this.ckbRequireAddSign.AutoSize = true;
            this.ckbRequireAddSign.Location = new System.Drawing.Point(15, 121);
            this.ckbRequireAddSign.Name = "ckbRequireAddSign";
            this.ckbRequireAddSign.Size = new System.Drawing.Size(423, 17);
            this.ckbRequireAddSign.TabIndex = 15;
            this.ckbRequireAddSign.Text = "Anwendungs-Addins müssen von einem vertrauswürdigen Herausgeber signiert sein.";
            this.ckbRequireAddSign.UseVisualStyleBackColor = true;
            this.ckbRequireAddSign.Click += new System.EventHandler(this.RequireAddSign_Click);
            this.ckbRequireAddSign.CheckedChanged += new System.EventHandler(this.RequireAddSign_CheckedChanged);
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
            // WordControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.borderPanel1);
            this.Name = "WordControl";
            this.Load += new System.EventHandler(this.WordControl_Load);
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

        #endregion Designer

        /// <summary>
        /// The frame is handed to the base together with OfficeProducts.Word, which determines the
        /// OfficeComponent that every tab reads and writes.
        /// </summary>
        public WordControl(IFrame frame)
            :
            base(frame, OfficeProducts.Word)
        {
            // The handler is subscribed before InitializeComponent, so a culture change raised
            // during construction would reach SetDefaultTexts before the controls exist.
            this.Frame.CultureChanged += this.SetDefaultTexts;
            // Sets the theme colour for this control only. WordControl_Load later applies the same
            // colour to borderPanel1, which the designer sets to WhiteSmoke.
            this.BackColor = ThemeManager.ColorSettings.ClientBackColor;

            // Must run before the sorter assignments and SetDefaultTexts, because both dereference
            // fields that only InitializeComponent creates.
            InitializeComponent();

            // All three list views share one sorter from the base class, so a column click on
            // either sortable list changes the sort state they share.
            this.lvwAddins.ListViewItemSorter = this.ListViewSorter;
            this.lvwDefaultFolders.ListViewItemSorter = this.ListViewSorter;
            this.lvwDisabledItems.ListViewItemSorter = this.ListViewSorter;

            // Called with null arguments so the texts are set once without triggering the language
            // switch and tab refresh that a real culture change performs.
            SetDefaultTexts(null, null);
        }

        /// <summary>
        /// Has the EventHandler signature so that it can serve as the frame's CultureChanged
        /// handler. The strings resource properties are read for the current UI culture, so each
        /// call picks up the language that is active at that moment.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            this.folderBrowserDialog1.Description = Evrefen.SystemControl.Resources.strings.FolderBrowseDescription;

            this.btnQuickRepair.Text = Evrefen.SystemControl.Resources.strings.QuickRepair;
            this.btnRepairWithInstaller.Text = Evrefen.SystemControl.Resources.strings.RepairWithInstaller;
            this.btnCorrect.Text = Evrefen.SystemControl.Resources.strings.Correct;
            // The strings and Evrefen.SystemControl.Resources.strings forms refer to the same
            // resource class, brought in by the using directive for that namespace.
            this.ckbRepairFactory.Text = strings.ckbRepairFactory;
            this.ckbRepairOptions.Text = strings.ckbRepairOptions;
            this.ckbRepairToolbars.Text = strings.ckbRepairToolbars;
            // Major versions below 12 get one caption for the base template box and version 12 and
            // later get another, since the template file differs between them.
            if (this.OfficeComponent.Version.Major < 12)
            {
                this.ckbRepairNormalDOT.Text = strings.ckbRepairNormalDOT;
            }
            else
            {
                this.ckbRepairNormalDOT.Text = strings.ckbRepairNormalDOTV12;
            }
            this.ckbRepairWithInstallerInclUser.Text = strings.ckbRepairWithInstallerInclUser;
            this.ckbCorrectDisabledElements.Text = strings.ckbCorrectDisabledElements;
            this.ckbCorrectAutorun.Text = strings.ckbCorrectAutorun;
            this.ckbCorrectDocumentRecovery.Text = strings.ckbCorrectRestoreDocuments;
            this.ckbCorrectAll.Text = strings.ckbCorrectAll;
            this.lblCorrectDescription.Text = strings.CorrectDescription;

            this.tabRepair.Text = strings.TabRepair;
            this.tabAddins.Text = strings.Addins;
            this.tabFolder.Text = strings.TabFolder;
            this.tabSecurity.Text = strings.TabSecurity;

            this.colFolderDescription.Text = Evrefen.SystemControl.Resources.strings.Description;
            this.colFolderPath.Text = Evrefen.SystemControl.Resources.strings.Folder;
            this.colDisabledItemID.Text = Evrefen.SystemControl.Resources.strings.ID;
            this.colDisabledFileName.Text = Evrefen.SystemControl.Resources.strings.FileName;
            this.colAddinsDescription.Text = Evrefen.SystemControl.Resources.strings.Description;
            this.colAddinsFileName.Text = Evrefen.SystemControl.Resources.strings.FileName;
            this.colAddinsLoadBehavior.Text = strings.colAddinsLoadBehavior;
            this.colAddinsTitle.Text = Evrefen.SystemControl.Resources.strings.Title;
            this.colAddinsType.Text = Evrefen.SystemControl.Resources.strings.colAddinsType;

            // Both "Title:" labels, on the folder tab and on the add-in tab, take the same
            // resource text.
            this.lblTitle.Text = Evrefen.SystemControl.Resources.strings.TitleEndWithDot;
            this.lblTitleAddins.Text = Evrefen.SystemControl.Resources.strings.TitleEndWithDot;

            this.rdoVeryHigh.Text = Evrefen.SystemControl.Resources.strings.VeryHigh;
            this.rdoHigh.Text = Evrefen.SystemControl.Resources.strings.High;
            this.rdoMiddle.Text = Evrefen.SystemControl.Resources.strings.Middle;
            this.rdoLow.Text = Evrefen.SystemControl.Resources.strings.Low;
            this.btnDefault.Text = Evrefen.SystemControl.Resources.strings.DefaultSettings;
            this.btnFolderApply.Text = Evrefen.SystemControl.Resources.strings.Apply;
            this.btnAddinChange.Text = Evrefen.SystemControl.Resources.strings.Apply;
            this.ckbNoTBPromptUnsignedAddin.Text = Evrefen.SystemControl.Resources.strings.ckbNoTBPromptUnsignedAddin;
            this.ckbRequireAddSign.Text = Evrefen.SystemControl.Resources.strings.ckbRequireAddSign;
            this.ckbTrustAddins.Text = Evrefen.SystemControl.Resources.strings.ckbTrustAddins;
            this.ckbTrustVBProjects.Text = Evrefen.SystemControl.Resources.strings.ckbTrustVBProjects;
            this.ckbDisableAllAddins.Text = Evrefen.SystemControl.Resources.strings.ckbDisableAllAddins;

            this.mnuRefreshAddins.Text = Evrefen.SystemControl.Resources.strings.Refresh;
            this.mnuAddinsRemove.Text = Evrefen.SystemControl.Resources.strings.Remove;
            this.mnuRefreshDisabledItems.Text = Evrefen.SystemControl.Resources.strings.Refresh;
            mnuRefreshFolders.Text = Evrefen.SystemControl.Resources.strings.Refresh;
            this.mnuFolderRemove.Text = Evrefen.SystemControl.Resources.strings.Remove;

            // An empty label text is set to null so the later reads of this label treat "no
            // selection" the same way as the cleared state.
            if (String.IsNullOrEmpty(this.lblFolderTitle.Text))
            {
                this.lblFolderTitle.Text = null;
            }

            if (String.IsNullOrEmpty(this.lblAddinTitleName.Text))
            {
                this.lblAddinTitleName.Text = null;
            }


            // The load behaviour list comes from the frame and is rebound on every culture change,
            // so its display names follow the current culture.
            this.cboLoadBehavior.DataSource = this.Frame.LoadBehaviorList;
            // "Name" must match a public property of the items in LoadBehaviorList. The combo box
            // shows that property, whereas a name that does not match would make it fall back to
            // each item's ToString.
            this.cboLoadBehavior.DisplayMember = "Name";

            // A null EventArgs marks the call from the constructor, where the application language
            // is not changed and no tab refresh runs. Only a real CultureChanged event goes on to
            // switch the component's language and rebuild the controls of the selected tab.
            if (e == null) return;
            // Passes the UI culture of the thread that runs the handler, which is the culture the
            // resource reads above were made in, so the component language and the captions agree.
            OfficeComponent.ChangeApplicationLanguage(Thread.CurrentThread.CurrentUICulture);
            // Rebuilding the selected tab through its selection handler refills its lists and
            // captions in the new culture, so grouped or translated entries do not keep the old
            // language.
            this.TabControl1_Selected(sender, new TabControlEventArgs(this.tabControl1.SelectedTab, this.tabControl1.SelectedIndex, TabControlAction.Selected));
        }

        /// <summary>
        /// Runs once, when the control is first loaded after construction, so the component's
        /// version and support flags are already known.
        /// </summary>
        private void WordControl_Load(object sender, EventArgs e)
        {
            // Major version 8 has no changeable security settings, so the whole security tab is
            // removed before any of its controls are filled.
            if (this.OfficeComponent.Version.Major == 8)
            {
                // Einstellungen sind erst ab Version 9 (Office 2000) ändbar
                this.tabControl1.TabPages.Remove(this.tabSecurity);
            }
            // Fills the repair tab explicitly because tabControl1.Selected is raised only when the
            // selection changes, not for the page that is selected at start, which is index 0
            // (repair).
            SetStartControls();
            // Running the running-state handler once at load puts the controls into the state of
            // the current application process, before any change event has been raised.
            Officecomponent_RunningChanged(sender, e);

            // Applies the current scheme colours here because the constructor coloured only the
            // control itself and not borderPanel1.
            ThemeManager_SchemeChanged(sender, e);
        }

        /// <summary>
        /// Copies the control's new back colour onto borderPanel1, so the bordered area holding the
        /// tabs matches the client background of the current scheme.
        /// </summary>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            this.BackColor = ThemeManager.ColorSettings.ClientBackColor;
            this.borderPanel1.BackColor = this.BackColor;
        }

        /// <summary>
        /// Each specific box follows "all" only when its category has entries, so an empty category
        /// stays unchecked and disabled rather than being ticked with nothing to correct.
        /// </summary>
        private void CorrectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CountOfStartupItemsItems > 0)
            {
                // Setting Checked raises the box's own CheckedChanged, so
                // CorrectCheckboxes_CheckedChanged recomputes btnCorrect for each box that
                // changes. ckbCorrectAll itself is wired only to this handler, so the button
                // follows only through those cascaded events.
                this.ckbCorrectAutorun.Checked = this.ckbCorrectAll.Checked;
                // While "all" is checked the specific boxes are locked, so the selection cannot
                // differ from "all" until it is cleared.
                this.ckbCorrectAutorun.Enabled = !this.ckbCorrectAll.Checked;
            }
            if (this.CountOfDisabledItems > 0)
            {
                this.ckbCorrectDisabledElements.Checked = this.ckbCorrectAll.Checked;
                this.ckbCorrectDisabledElements.Enabled = !this.ckbCorrectAll.Checked;
            }
            if (this.CountOfDocumentRecoveryItems > 0)
            {
                this.ckbCorrectDocumentRecovery.Checked = this.ckbCorrectAll.Checked;
                this.ckbCorrectDocumentRecovery.Enabled = !this.ckbCorrectAll.Checked;
            }
        }

        /// <summary>
        /// Only the repair kinds the component supports follow the factory box; unsupported boxes
        /// keep the disabled state set by SetRepairControls.
        /// </summary>
        private void RepairFactory_CheckedChanged(object sender, EventArgs e)
        {
            // Each RepairSupport flag is read on every change, so a box whose repair kind is
            // unsupported is neither checked nor enabled by the factory box.
            if (this.OfficeComponent.RepairSupport.Options)
            {
                this.ckbRepairOptions.Checked = this.ckbRepairFactory.Checked;
                this.ckbRepairOptions.Enabled = !this.ckbRepairFactory.Checked;
            }
            if (this.OfficeComponent.RepairSupport.Toolbars)
            {
                this.ckbRepairToolbars.Checked = this.ckbRepairFactory.Checked;
                this.ckbRepairToolbars.Enabled = !this.ckbRepairFactory.Checked;
            }
            if (this.OfficeComponent.RepairSupport.WordNormalDOT)
            {
                this.ckbRepairNormalDOT.Checked = this.ckbRepairFactory.Checked;
                this.ckbRepairNormalDOT.Enabled = !this.ckbRepairFactory.Checked;
            }
        }

        private void Default_Click(object sender, EventArgs e)
        {
            // After the standard settings are written, the component is reloaded so the controls
            // read back the stored values and not a cached copy.
            Evrefen.Office.Data.Security.SetStandard(this.OfficeComponent);
            this.OfficeComponent.Reload();
            // Refills the radio buttons and the checkboxes from the reloaded component. Because
            // these are Checked assignments made in code, none of the Click handlers write the
            // values back.
            this.SetSecurityControls();
        }

        /// <summary>
        /// CheckBox raises Click after it has toggled Checked, so the new state is written at once.
        /// SetSecurityControls assigns Checked without raising Click, so filling the tab never
        /// writes back into the security object.
        /// </summary>
        private void TrustAddins_Click(object sender, EventArgs e)
        {
            (this.OfficeComponent as ISecuritySupport).Security.DontTrustInstalledFiles = this.ckbTrustAddins.Checked;
        }

        /// <summary>
        /// Same write-through pattern as TrustAddins_Click: the user's toggle goes straight into
        /// the security object, while code-driven Checked changes do not.
        /// </summary>
        private void TrustVBProjects_Click(object sender, EventArgs e)
        {
            (this.OfficeComponent as ISecuritySupport).Security.AccessVBOM = this.ckbTrustVBProjects.Checked;
        }

        /// <summary>
        /// Also called from SetDefaultTexts with synthesized arguments after a culture change, so
        /// the tab that is currently shown is rebuilt without a real selection event.
        /// </summary>
        private void TabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // Each tab refills its controls when selected, so values changed outside this panel
            // show up on the next visit.
            if (e.TabPage == this.tabRepair)
            {
                // The same pair, in the same order, as SetStartControls: support flags are applied
                // first, and then the correction section and its list are built.
                SetRepairControls();
                SetCorrectControls();
            }
            else if (e.TabPage == this.tabAddins)
            {
                SetAddinsControls();
            }
            else if (e.TabPage == this.tabFolder)
            {
                SetFolderControls();
            }
            else if (e.TabPage == this.tabSecurity)
            {
                SetSecurityControls();
            }
        }

        /// <summary>
        /// Unlike the Click handlers, this also runs when SetSecurityControls assigns the stored
        /// RequireAddSign value, so the prompt box's enabled state follows the loaded setting as
        /// well as user clicks.
        /// </summary>
        private void RequireAddSign_CheckedChanged(object sender, EventArgs e)
        {
            // The unsigned add-in prompt option applies only while signatures are required, so it
            // is enabled only then.
            this.ckbNoTBPromptUnsignedAddin.Enabled = this.ckbRequireAddSign.Checked;
        }

        /// <summary>
        /// F5 on the tab strip rebuilds the current tab from the component as already loaded,
        /// without the Reload that the Refresh menu items perform.
        /// </summary>
        private void TabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key other than F5 passes through untouched.
            if (e.KeyCode != Keys.F5) return;

            if (this.tabControl1.SelectedTab == this.tabRepair)
            {
                // On the repair tab F5 rebuilds the disabled list from the counts already held,
                // with no Reload, unlike the Refresh menu item.
                GetDisabledItemList();
            }
            else if (this.tabControl1.SelectedTab == this.tabAddins)
            {
                SetAddinsControls();
            }
            else if (this.tabControl1.SelectedTab == this.tabFolder)
            {
                SetFolderControls();
            }
            else if (this.tabControl1.SelectedTab == this.tabSecurity)
            {
                SetSecurityControls();
            }
        }

        private void RefreshDisabledItems_Click(object sender, EventArgs e)
        {
            // Reload comes first so the counts and item arrays read by GetDisabledItemList reflect
            // the current stored state.
            this.OfficeComponent.Reload();
            GetDisabledItemList();
        }

        /// <summary>
        /// Reloads first so the rebuilt add-in list reflects the currently stored state rather than
        /// the objects held from the previous load.
        /// </summary>
        private void RefreshAddins_Click(object sender, EventArgs e)
        {
            this.OfficeComponent.Reload();
            this.SetAddinsControls();
        }

        /// <summary>
        /// Same Reload-then-rebuild order as the add-in refresh; the rebuild also clears the folder
        /// selection and disables the edit controls.
        /// </summary>
        private void RefreshFolders_Click(object sender, EventArgs e)
        {
            this.OfficeComponent.Reload();
            this.SetFolderControls();
        }

        /// <summary>
        /// Bound to Click and not CheckedChanged, so the button state is recomputed only on user
        /// clicks; changes made in code, such as the factory cascade, do not update it.
        /// </summary>
        private void RepairCheckboxes_Click(object sender, EventArgs e)
        {
            // Example: with only the toolbar box ticked the button is enabled; after that box is
            // unticked and no other box is ticked, it is disabled again.
            this.btnQuickRepair.Enabled = this.ckbRepairFactory.Checked ||
                this.ckbRepairOptions.Checked ||
                this.ckbRepairToolbars.Checked ||
                this.ckbRepairNormalDOT.Checked;
        }

        /// <summary>
        /// Wired to CheckedChanged, so code-driven changes also update the button, such as the
        /// pre-checking in GetDisabledItemList and the clearing in Correct_Click. Example: if
        /// autorun is the only box checked and is then cleared, the button becomes disabled.
        /// </summary>
        private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
        {
            this.btnCorrect.Enabled = this.ckbCorrectAll.Checked ||
                this.ckbCorrectAutorun.Checked ||
                this.ckbCorrectDisabledElements.Checked ||
                this.ckbCorrectDocumentRecovery.Checked;
        }

        #region Repair

        /// <summary>
        /// Used at load to fill the repair tab, because no Selected event is raised for the initial
        /// page.
        /// </summary>
        private void SetStartControls()
        {
            SetRepairControls();
            SetCorrectControls();
        }

        /// <summary>
        /// Only Enabled and Visible are set here; Checked states are left as they are. Each repair
        /// box is tied to its own RepairSupport flag, and the installer button, its option box and
        /// divider1 appear or disappear together with Supports.RepairWithInstaller.
        /// </summary>
        private void SetRepairControls()
        {
            this.ckbRepairFactory.Enabled = this.OfficeComponent.RepairSupport.FactorySettings;
            this.ckbRepairOptions.Enabled = this.OfficeComponent.RepairSupport.Options;
            this.ckbRepairToolbars.Enabled = this.OfficeComponent.RepairSupport.Toolbars;
            this.ckbRepairNormalDOT.Enabled = this.OfficeComponent.RepairSupport.WordNormalDOT;
            this.btnRepairWithInstaller.Visible = this.OfficeComponent.Supports.RepairWithInstaller;
            this.ckbRepairWithInstallerInclUser.Visible = this.OfficeComponent.Supports.RepairWithInstaller;
            this.divider1.Visible = this.OfficeComponent.Supports.RepairWithInstaller;
        }

        /// <summary>
        /// Every control in the correction section is shown or hidden together according to
        /// Supports.CorrectingDisabledItems.
        /// </summary>
        private void SetCorrectControls()
        {
            this.btnCorrect.Visible = this.OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectAll.Visible = this.OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectAutorun.Visible = this.OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectDisabledElements.Visible = this.OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectDocumentRecovery.Visible = this.OfficeComponent.Supports.CorrectingDisabledItems;
            this.lvwDisabledItems.Visible = this.OfficeComponent.Supports.CorrectingDisabledItems;
            this.lblCorrectDescription.Visible = this.OfficeComponent.Supports.CorrectingDisabledItems;

            // Nicht benötigt, wenn Korrekturen nicht unterstützt werden
            if (!this.OfficeComponent.Supports.CorrectingDisabledItems) return;
            // From this path the disabled-item list and counts are only built when correcting is
            // supported.
            GetDisabledItemList();
        }

        private void GetDisabledItemList()
        {
            // Each category box is enabled and pre-checked exactly when its category has entries,
            // so by default everything found is selected for correction.
            this.ckbCorrectDisabledElements.Enabled = this.ckbCorrectDisabledElements.Checked = this.CountOfDisabledItems > 0;
            this.ckbCorrectDocumentRecovery.Enabled = this.ckbCorrectDocumentRecovery.Checked = this.CountOfDocumentRecoveryItems > 0;
            this.ckbCorrectAutorun.Enabled = this.ckbCorrectAutorun.Checked = this.CountOfStartupItemsItems > 0;

            String nameFound = Evrefen.SystemControl.Resources.strings.DisabledItemFound;
            // The singular text is used only for exactly one item; zero and more than one take the
            // plural, for example "0 ... found" and "3 ... found".
            if (this.SumOfDisabledItems == 0 || this.SumOfDisabledItems > 1)
            {
                nameFound = Evrefen.SystemControl.Resources.strings.DisabledItemsFound;
            }
            // The count comes first, followed by the text, for example "1 <singular text>" or "3
            // <plural text>".
            this.lblDisabledItemsCount.Text = String.Format("{0} {1}", this.SumOfDisabledItems, nameFound);

            // The list is cleared before refilling so repeated refreshes do not duplicate rows.
            this.lvwDisabledItems.Items.Clear();
            if (this.SumOfDisabledItems > 0)
            {
                // Red marks the label only when something was found.
                this.lblDisabledItemsCount.ForeColor = System.Drawing.Color.Red;
                // The three categories are added in a fixed order, and each is grouped under the
                // same caption as its correction checkbox, so each group header in the list
                // matches a box above it.
                AddDisabledListView((this.OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas, Evrefen.SystemControl.Resources.strings.ckbCorrectDisabledElements);
                AddDisabledListView((this.OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas, Evrefen.SystemControl.Resources.strings.ckbCorrectRestoreDocuments);
                AddDisabledListView((this.OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas, Evrefen.SystemControl.Resources.strings.ckbCorrectAutorun);
            }
            else
            {
                // With nothing found, "all" is disabled; it is re-enabled nowhere in this class.
                this.ckbCorrectAll.Enabled = false;
            }
        }

        /// <summary>
        /// Builds one row per non-null item, grouped under the given caption; null entries in the
        /// array are skipped, and an empty array adds nothing.
        /// </summary>
        private void AddDisabledListView(ItemData[] itms, String groupName)
        {
            foreach (ItemData itm in itms)
            {
                if (itm != null)
                {
                    ListViewItem lvwItm = new ListViewItem();
                    // The Tag keeps the ItemData for the row. Text fills the ID column and the
                    // single subitem fills the file column, in the order the designer defined the
                    // columns.
                    lvwItm.Tag = itm;
                    lvwItm.Text = itm.ID;
                    lvwItm.SubItems.Add(itm.FileName);
                    lvwItm.Group = GetListViewGroup(this.lvwDisabledItems, groupName);
                    this.lvwDisabledItems.Items.Add(lvwItm);
                }
            }
        }

        #endregion Repair

        #region Security

        private void SetSecurityControls()
        {
            // Each level's radio button is enabled by its own SecuritySupport flag from the base
            // class, so levels the component cannot set stay visible but cannot be clicked.
            this.rdoVeryHigh.Enabled = this.SecuritySupportVeryHigh;
            // Each radio button's tag holds its level so the base SetSecurity can read the chosen
            // level from the sender.
            this.rdoVeryHigh.Tag = SecurityLevel.VeryHigh;
            this.rdoHigh.Enabled = this.SecuritySupportHigh;
            this.rdoHigh.Tag = SecurityLevel.High;
            this.rdoMiddle.Enabled = this.SecuritySupportMiddle;
            this.rdoMiddle.Tag = SecurityLevel.Middle;
            this.rdoLow.Enabled = this.SecuritySupportLow;
            this.rdoLow.Tag = SecurityLevel.Low;
            this.ckbTrustAddins.Visible = this.SecuritySupportDontTrustInstalledFiles;
            this.ckbTrustVBProjects.Visible = this.SecuritySupportAccessVBOMSupport;
            // The default-settings button depends on the component's general Security support flag
            // and not on the per-level flags.
            this.btnDefault.Enabled = this.OfficeComponent.Supports.Security;

            Evrefen.Office.Data.Security security = (this.OfficeComponent as ISecuritySupport).Security;
            // Without a security object only the enabled and visible states are set; checked
            // states keep their previous values.
            if (security == null) return;

            // All four radio buttons sit on tabSecurity, so checking one unchecks the others. A
            // level outside these four cases leaves the previous radio button checked. Checked is
            // assigned without raising Click, so SetSecurity is not called while the tab is being
            // filled.
            switch (security.Level)
            {
                case SecurityLevel.VeryHigh:
                    this.rdoVeryHigh.Checked = true;
                    break;
                case SecurityLevel.High:
                    this.rdoHigh.Checked = true;
                    break;
                case SecurityLevel.Middle:
                    this.rdoMiddle.Checked = true;
                    break;
                case SecurityLevel.Low:
                    this.rdoLow.Checked = true;
                    break;
            }

            // These two boxes are filled whatever the version, and whether they are visible was
            // already decided by the support flags above.
            this.ckbTrustAddins.Checked = security.DontTrustInstalledFiles;
            this.ckbTrustVBProjects.Checked = security.AccessVBOM;

            // Signature and add-in blocking options exist only from major version 12, so below
            // that they are hidden and never read.
            if (this.OfficeComponent.Version.Major < 12)
            {
                this.ckbRequireAddSign.Visible = false;
                this.ckbNoTBPromptUnsignedAddin.Visible = false;
                this.ckbDisableAllAddins.Visible = false;
            }
            else
            {
                this.ckbRequireAddSign.Checked = security.RequireAddSign;
                this.ckbNoTBPromptUnsignedAddin.Checked = security.NoTBPromptUnsignedAddin;
                this.ckbDisableAllAddins.Checked = security.DisableAllAddins;
            }
        }

        #endregion Security

        #region Folder

        private void SetFolderControls()
        {
            // The list is cleared first, so a rebuild never adds duplicate rows and any selection
            // is dropped.
            this.lvwDefaultFolders.Items.Clear();
            this.lvwDefaultFolders.Enabled = this.OfficeComponent.Supports.DefaultPathConfig;
            this.btnFolderChange.Enabled = this.OfficeComponent.Supports.DefaultPathConfig;
            this.txtFolderPath.Enabled = this.OfficeComponent.Supports.DefaultPathConfig;

            // Called before the support check so the edit controls are cleared and disabled even
            // when default paths cannot be configured.
            EnableFolderControls(false);

            if (!this.OfficeComponent.Supports.DefaultPathConfig) return;

            // Each non-null Folder becomes a row showing its title and path. The Folder object is
            // stored in the Tag, where the selection, apply and remove handlers read it back.
            foreach (Folder folder in (this.OfficeComponent as IFolderSupport).Folders)
            {
                if (folder == null) continue;

                ListViewItem lvwItm = new ListViewItem();
                lvwItm.Text = folder.Title;
                lvwItm.Tag = folder;
                lvwItm.SubItems.Add(folder.FolderPath);
                this.lvwDefaultFolders.Items.Add(lvwItm);
            }
        }
        #endregion Folder

        #region Addins

        private void SetAddinsControls()
        {
            // Both plain add-ins and COM add-ins count as support, so the list is usable if either
            // is supported.
            this.lvwAddins.Items.Clear();
            this.lvwAddins.Enabled = this.OfficeComponent.Supports.Addins || this.OfficeComponent.Supports.COMAddins;
            this.btnAddinChange.Enabled = this.OfficeComponent.Supports.Addins || this.OfficeComponent.Supports.COMAddins;
            this.cboLoadBehavior.Enabled = this.OfficeComponent.Supports.Addins || this.OfficeComponent.Supports.COMAddins;
                                   
            // The edit controls are only reset when add-ins are supported; otherwise they keep the
            // enabled state set just above.
            if (!this.OfficeComponent.Supports.Addins && !this.OfficeComponent.Supports.COMAddins) return;            

            // This disables the combo box, the apply button and the remove item again right after
            // they were enabled, so they stay disabled until an add-in that is not of type Word is
            // selected.
            EnableAddinEditControls(false);            

            foreach (Addin addin in (this.OfficeComponent as IAddinSupport).Addins)
            {
                if (addin == null) continue;

                ListViewItem lvwItm = new ListViewItem();
                lvwItm.Text = addin.FriendlyName;
                // The Addin object in the Tag is what the selection, change and remove handlers
                // act on.
                lvwItm.Tag = addin;
                lvwItm.SubItems.Add(addin.Description);
                                
                // A load behaviour value with no matching entry shows an empty cell, so the column
                // count stays the same for every row.
                LoadBehavior loadBehavior = LoadBehavior.Find(addin.LoadBehavior);
                if (loadBehavior != null)
                {
                    lvwItm.SubItems.Add(loadBehavior.Name);
                }
                else
                {
                    lvwItm.SubItems.Add(String.Empty);
                }
                lvwItm.SubItems.Add(addin.FileName);
                // The type column shows the name of the AddinTypes member, and Enum.GetName
                // returns null for a value that the enum does not define.
                lvwItm.SubItems.Add(Enum.GetName(typeof(AddinTypes), addin.Addintype));
                this.lvwAddins.Items.Add(lvwItm);
            }
        }

        #endregion Addins

        #region Event Handling

        private void QuickRepair_Click(object sender, EventArgs e)
        {
            // Each option mirrors exactly one repair checkbox; an unsupported box is disabled by
            // SetRepairControls and is not checked by the factory cascade.
            Evrefen.Office.RepairOptions options = new Evrefen.Office.RepairOptions();
            options.FactorySettings = this.ckbRepairFactory.Checked;
            options.Options = this.ckbRepairOptions.Checked;
            options.Toolbars = this.ckbRepairToolbars.Checked;
            options.WordNormalDOT = this.ckbRepairNormalDOT.Checked;
            base.QuickRepair(options);

            // Checking then unchecking the factory box forces a CheckedChanged on the way down, so
            // every supported repair box is cleared and re-enabled even when the factory box was
            // already unchecked. Setting false alone would raise no event in that case and leave
            // the other boxes ticked.
            this.ckbRepairFactory.Checked = true;
            this.ckbRepairFactory.Checked = false;
        }

        private void RepairWithInstaller_Click(object sender, EventArgs e)
        {
            // The checkbox decides whether the installer repair also removes user settings.
            base.RepairWithInstaller(this.ckbRepairWithInstallerInclUser.Checked);
        }

        /// <summary>
        /// The three category flags are copied onto the component's DisabledItems object, which is
        /// then handed to the base operation. SetCorrectControls rebuilds the list and pre-checks
        /// the categories that still have entries.
        /// </summary>
        private void Correct_Click(object sender, EventArgs e)
        {
            (this.OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItems = this.ckbCorrectDisabledElements.Checked;
            (this.OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecovery = this.ckbCorrectDocumentRecovery.Checked;
            (this.OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItems = this.ckbCorrectAutorun.Checked;
            base.CorrectionDisabledItems((this.OfficeComponent as IDisabledElementsSupport).DisabledItems);
            SetCorrectControls();

            // The checkboxes are cleared after the rebuild. If "all" was checked, unchecking it
            // first runs CorrectAll_CheckedChanged, which unchecks and unlocks each category that
            // still has entries. Clearing the three specific boxes then drives btnCorrect to
            // disabled through their CheckedChanged events.
            this.ckbCorrectAll.Checked = false;
            this.ckbCorrectAutorun.Checked = false;
            this.ckbCorrectDisabledElements.Checked = false;
            this.ckbCorrectDocumentRecovery.Checked = false;
        }
        /// <summary>
        /// All four radio buttons share this handler. RadioButton raises Click even when the button
        /// was already checked, so re-clicking the current level still calls the base method.
        /// </summary>
        private void SetSecurity(object sender, EventArgs e)
        {
            RadioButton rdoBtn = sender as RadioButton;

            base.SetSecurity(rdoBtn);
        }

        /// <summary>
        /// Disabling all add-ins disables the signature and prompt boxes, and unticking it enables
        /// both again. The new state is written only when a security object exists.
        /// </summary>
        private void DisableAllAddins_Click(object sender, EventArgs e)
        {
            // Below major version 12 SetSecurityControls hides this box, and this check keeps the
            // handler from touching the security object there.
            if (this.OfficeComponent.Version.Major < 12) return;

            this.ckbNoTBPromptUnsignedAddin.Enabled = !this.ckbDisableAllAddins.Checked;
            this.ckbRequireAddSign.Enabled = !this.ckbDisableAllAddins.Checked;
            Evrefen.Office.Data.Security security = (this.OfficeComponent as ISecuritySupport).Security;
            if (security != null)
            {
                security.DisableAllAddins = this.ckbDisableAllAddins.Checked;
            }
        }

        /// <summary>
        /// Writes the user's toggle straight into the security object. The enabling of the prompt
        /// box is handled separately by RequireAddSign_CheckedChanged.
        /// </summary>
        private void RequireAddSign_Click(object sender, EventArgs e)
        {
            if (this.OfficeComponent.Version.Major < 12) return;
            Evrefen.Office.Data.Security security = (this.OfficeComponent as ISecuritySupport).Security;
            if (security != null)
            {
                security.RequireAddSign = this.ckbRequireAddSign.Checked;
            }
        }

        /// <summary>
        /// Same version check and write-through pattern as the other signature options.
        /// </summary>
        private void NoTBPromptUnsignedAddin_Click(object sender, EventArgs e)
        {
            if (this.OfficeComponent.Version.Major < 12) return;
            Evrefen.Office.Data.Security security = (this.OfficeComponent as ISecuritySupport).Security;
            if (security != null)
            {
                security.NoTBPromptUnsignedAddin = this.ckbNoTBPromptUnsignedAddin.Checked;
            }
        }

        /// <summary>
        /// ListView raises SelectedIndexChanged once with nothing selected when the selection moves
        /// to another row. The edit controls are therefore cleared and then refilled from the newly
        /// selected Folder.
        /// </summary>
        private void DefaultFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
                return;
            }

            EnableFolderControls(true);

            Folder folder = this.lvwDefaultFolders.SelectedItems[0].Tag as Folder;
            if (folder != null)
            {
                this.lblFolderTitle.Text = folder.Title;
                this.txtFolderPath.Text = folder.FolderPath;
            }
        }

        /// <summary>
        /// Also bound to the folder list's DoubleClick. The browser starts from the path currently
        /// in the text box, and only an OK result overwrites it, so Cancel keeps the typed path.
        /// </summary>
        private void FolderChange_Click(object sender, EventArgs e)
        {
            String folderPath;
            if (base.FolderBrowse(this.txtFolderPath.Text, out folderPath) == DialogResult.OK)
            {
                this.txtFolderPath.Text = folderPath;
            }
        }

        /// <summary>
        /// The selection is checked again here because the Delete and Apply routes can be reached
        /// after the list has changed.
        /// </summary>
        private void FolderApply_Click(object sender, EventArgs e)
        {
            if (this.lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
                return;
            }

            EnableFolderControls(true);
            // After the folder is changed the list is rebuilt, which clears the selection and
            // disables the edit controls again.
            base.ChangeStandardFolder(this.lvwDefaultFolders.SelectedItems[0].Tag as Folder, this.txtFolderPath);

            SetFolderControls();
        }
        /// <summary>
        /// Enabling leaves the text as it is, because the caller fills it immediately afterwards.
        /// Disabling nulls both texts, which shows them as empty. mnuFolderRemove is toggled here
        /// as well, so its Delete shortcut is inert without a selection.
        /// </summary>
        private void EnableFolderControls(Boolean enable)
        {
            if (!enable)
            {
                this.txtFolderPath.Text = null;
                this.lblFolderTitle.Text = null;
            }
            this.txtFolderPath.Enabled = enable;
            this.btnFolderChange.Enabled = enable;
            this.btnFolderApply.Enabled = enable;
            this.mnuFolderRemove.Enabled = enable;
        }

        private void FolderRemove_Click(object sender, EventArgs e)
        {
            if (this.lvwDefaultFolders.SelectedItems.Count < 1) return;

            // The list is rebuilt only when the base operation reports that the folder was
            // removed; otherwise the rows and the selection stay as they are.
            if (base.RemoveStandardFolder(this.lvwDefaultFolders.SelectedItems[0].Tag as Folder))
            {
                SetFolderControls();
            }
        }

        private void Addins_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lvwAddins.SelectedItems.Count < 1)
            {
                EnableAddinEditControls(false);
                return;
            }

            Addin addin = this.lvwAddins.SelectedItems[0].Tag as Addin;
            // Add-ins of type Word cannot have their load behaviour edited or be removed from
            // here, so their selection behaves as no selection.
            if (addin == null || addin.Addintype == AddinTypes.Word)
            {
                EnableAddinEditControls(false);
                return;
            }
            EnableAddinEditControls(true);
            this.lblAddinTitleName.Text = addin.FriendlyName;
            // LoadBehavior.Find maps the add-in's stored value to an entry of the load behaviour
            // list, so the combo box shows that entry.
            this.cboLoadBehavior.SelectedItem = LoadBehavior.Find(addin.LoadBehavior);
        }

        private void AddinChange_Click(object sender, EventArgs e)
        {
            if (this.lvwAddins.SelectedItems.Count < 1) return;

            Addin addin = this.lvwAddins.SelectedItems[0].Tag as Addin;
            // The selected value goes through LoadBehavior.Find so the add-in gets the entry from
            // the shared list and not the combo box object itself.
            addin.LoadBehavior = LoadBehavior.Find(this.cboLoadBehavior.SelectedValue as LoadBehavior);
            // Save persists the new load behaviour for the add-in, and the following rebuild
            // redraws the row from the add-in objects.
            addin.Save();
            // The list is rebuilt after saving so the load behaviour column shows the stored
            // value.
            SetAddinsControls();
        }
        /// <summary>
        /// Disabling also clears the title and the combo box text so no stale add-in details are
        /// left showing.
        /// </summary>
        private void EnableAddinEditControls(Boolean enable)
        {
            if (!enable)
            {
                this.lblAddinTitleName.Text = null;
                cboLoadBehavior.Text = null;
            }
            this.cboLoadBehavior.Enabled = enable;
            this.btnAddinChange.Enabled = enable;
            // Toggling the menu item together with the button means the Delete shortcut is inert
            // for add-ins of type Word and when nothing is selected.
            this.mnuAddinsRemove.Enabled = enable;

        }

        private void AddinsRemove_Click(object sender, EventArgs e)
        {
            if (this.lvwAddins.SelectedItems.Count < 1) return;

            Addin addin = this.lvwAddins.SelectedItems[0].Tag as Addin;
            if (addin != null)
            {
                // The list is rebuilt even when the Tag held no Addin, which clears the selection
                // and the edit controls.
                addin.Remove();
            }
            SetAddinsControls();
        }

        #endregion Event Handling

        #region Overriden

        /// <summary>
        /// Only forwards to the base sorter handler. The designer wires it to lvwAddins and
        /// lvwDefaultFolders but not to lvwDisabledItems, so clicking a column header in the
        /// disabled list does not re-sort it.
        /// </summary>
        public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            base.GeneralListView_ColumnClick(sender, e);
        }

        #endregion Overriden
    }
}
