/*
 * A settings page for an Office product, shown inside the host frame and backed by the
 * OfficeComponent that its base class supplies. It has three tabs: repair and common interface
 * options, the default-folder list, and the ActiveX control settings, which are offered only from
 * major version 12. Each tab fills its controls from the product's data when it is selected. User
 * clicks write single values straight back to the CommonSettings object or to the Folder objects.
 * Loading runs with _isLoading set, so binding and preselecting the animation combo do not write
 * anything back. A culture change re-applies every text and reloads the visible tab.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Controls.Ribbon;
using Evrefen.FileSystem;
using Evrefen.Office;
using Evrefen.Office.Data;
using Folder = Evrefen.Office.Data.Folder;
using Evrefen.Registry;
using Evrefen.SystemControl.Resources;

#endregion Using Directives

namespace Evrefen.SystemControl.Controls
{
    /// <summary>
    /// Modul für die Office-Einstellungen.
    /// </summary>
    public class OfficeControl : OfficeBaseControl
    {
        #region private members

        /// <summary>
        /// Container for the designer components created with it, here the start timer and the
        /// folder context menu; Dispose releases them through it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer tmrStart;
        private TabControl tabControl1;
        private Label lblCTFMonDesc;
        private Label lblMenuAnimation;
        private CheckBox ckbLargeSymbols;
        private ComboBox cboMenuAnimation;
        private CheckBox ckbMenuAfterTime;
        private CheckBox ckbMenuAlwaysExpanded;
        private BorderPanel borderPanel1;
        private Divider divider1;
        private Label lblTitle;
        /// <summary>
        /// Each item holds its Folder in Tag, with the title as item text and the path as its
        /// single sub-item; the remove, select and apply handlers read the Folder back from the
        /// first selected item.
        /// </summary>
        private ListView lvwDefaultFolders;
        private ColumnHeader colFolderDescription;
        private ColumnHeader colFolderPath;
        private Divider divider2;
        private RadioButton rdoDisableAllControlsWithoutNotice;
        private RadioButton rdoActivateAllControlsWithoutConstrains;
        private RadioButton rdoPromptBeforeActivateControls;
        private RadioButton rdoPromptBeforeActivateUFIControls;
        private CheckBox ckbSecuredMode;
        private GlassButton btnQuickRepair;
        private GlassButton btnCTFMonEnable;
        private GlassButton btnCTFMonDisable;
        private GlassButton btnFolderChange;
        private GlassButton btnApply;
        private RibbonTab tabRepair;
        private RibbonTab tabFolder;
        private CheckBox ckbRepairAll;
        private CheckBox ckbRepairOfficeSettings;
        /// <summary>
        /// Shows the title of the selected folder next to the path box, and is emptied whenever no
        /// folder is selected.
        /// </summary>
        private Label lblFolderTitle;
        /// <summary>
        /// Holds the path that FolderApply_Click hands on; it is filled from the selected folder or
        /// from the browse dialog, or typed by hand with file-system completion.
        /// </summary>
        private TextBox txtFolderPath;
        private RibbonTab tabActiveX;
        private ContextMenuStrip cmnFolders;
        private ToolStripMenuItem mnuFolderRemove;
        private ToolStripMenuItem mnuRefreshFolders;
        /// <summary>
        /// True while texts and settings are pushed into the controls.
        /// MenuAnimation_SelectedIndexChanged returns early while it is set, and SetDefaultTexts
        /// saves and restores it so a nested call does not clear it too soon.
        /// </summary>
        private bool _isLoading = false;

        #endregion private members

        #region constructor

        /// <summary>
        /// Office-Module
        /// </summary>
        /// <param name="frame">Formularschnittstelle von SystemControl.</param>
        public OfficeControl(IFrame frame) : base(frame, OfficeProducts.Office)
        {
            // SetDefaultTexts runs again on each culture change, which relabels every control and
            // binds the animation list again.
            this.Frame.CultureChanged += new EventHandler(SetDefaultTexts);
            // Subscribed here so the background follows any later scheme change, not only the
            // colours applied at load.
            ThemeManager.SchemeChanged += new EventHandler(ThemeManager_SchemeChanged);
            //
            // Erforderlich für die Unterstützung des Windows Form-Designers
            //
            InitializeComponent();
            //
            lvwDefaultFolders.ListViewItemSorter = ListViewSorter;
        }

        #endregion constructor

        #region protected methods

        /// <summary>
        /// Disposing the container also disposes the timer and the context menu created with it,
        /// before the base class disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion protected methods

        #region Component Designer generated code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrStart = new System.Windows.Forms.Timer(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabRepair = new Evrefen.Controls.Ribbon.RibbonTab();
            this.btnCTFMonDisable = new Evrefen.Controls.GlassButton();
            this.btnCTFMonEnable = new Evrefen.Controls.GlassButton();
            this.btnQuickRepair = new Evrefen.Controls.GlassButton();
            this.divider2 = new Evrefen.Controls.Divider();
            this.divider1 = new Evrefen.Controls.Divider();
            this.lblCTFMonDesc = new System.Windows.Forms.Label();
            this.lblMenuAnimation = new System.Windows.Forms.Label();
            this.ckbLargeSymbols = new System.Windows.Forms.CheckBox();
            this.cboMenuAnimation = new System.Windows.Forms.ComboBox();
            this.ckbMenuAfterTime = new System.Windows.Forms.CheckBox();
            this.ckbMenuAlwaysExpanded = new System.Windows.Forms.CheckBox();
            this.ckbRepairAll = new System.Windows.Forms.CheckBox();
            this.ckbRepairOfficeSettings = new System.Windows.Forms.CheckBox();
            this.tabFolder = new Evrefen.Controls.Ribbon.RibbonTab();
            this.btnApply = new Evrefen.Controls.GlassButton();
            this.btnFolderChange = new Evrefen.Controls.GlassButton();
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtFolderPath = new System.Windows.Forms.TextBox();
            this.lblFolderTitle = new System.Windows.Forms.Label();
            this.lvwDefaultFolders = new System.Windows.Forms.ListView();
            this.colFolderDescription = new System.Windows.Forms.ColumnHeader();
            this.colFolderPath = new System.Windows.Forms.ColumnHeader();
            this.cmnFolders = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuFolderRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshFolders = new System.Windows.Forms.ToolStripMenuItem();
            this.tabActiveX = new Evrefen.Controls.Ribbon.RibbonTab();
            this.rdoDisableAllControlsWithoutNotice = new System.Windows.Forms.RadioButton();
            this.rdoActivateAllControlsWithoutConstrains = new System.Windows.Forms.RadioButton();
            this.rdoPromptBeforeActivateControls = new System.Windows.Forms.RadioButton();
            this.rdoPromptBeforeActivateUFIControls = new System.Windows.Forms.RadioButton();
            this.ckbSecuredMode = new System.Windows.Forms.CheckBox();
            this.borderPanel1 = new Evrefen.Controls.BorderPanel();
            this.tabControl1.SuspendLayout();
            this.tabRepair.SuspendLayout();
            this.tabFolder.SuspendLayout();
            this.cmnFolders.SuspendLayout();
            this.tabActiveX.SuspendLayout();
            this.borderPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabRepair);
            this.tabControl1.Controls.Add(this.tabFolder);
            this.tabControl1.Controls.Add(this.tabActiveX);
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(0, 10);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(710, 394);
            this.tabControl1.TabIndex = 54;
            this.tabControl1.Selected += new TabControlEventHandler(this.TabControl1_Selected);
            // 
            // tabRepair
            // 
            this.tabRepair.Controls.Add(this.btnCTFMonDisable);
            this.tabRepair.Controls.Add(this.btnCTFMonEnable);
            this.tabRepair.Controls.Add(this.btnQuickRepair);
            this.tabRepair.Controls.Add(this.divider2);
            this.tabRepair.Controls.Add(this.divider1);
            this.tabRepair.Controls.Add(this.lblCTFMonDesc);
            this.tabRepair.Controls.Add(this.lblMenuAnimation);
            this.tabRepair.Controls.Add(this.ckbLargeSymbols);
            this.tabRepair.Controls.Add(this.cboMenuAnimation);
            this.tabRepair.Controls.Add(this.ckbMenuAfterTime);
            this.tabRepair.Controls.Add(this.ckbMenuAlwaysExpanded);
            this.tabRepair.Controls.Add(this.ckbRepairAll);
            this.tabRepair.Controls.Add(this.ckbRepairOfficeSettings);
            this.tabRepair.Location = new System.Drawing.Point(4, 22);
            this.tabRepair.Name = "tabRepair";
            this.tabRepair.Padding = new System.Windows.Forms.Padding(3);
            this.tabRepair.Size = new System.Drawing.Size(702, 368);
            this.tabRepair.TabIndex = 0;
            this.tabRepair.Text = "Reparatur";
            this.tabRepair.UseVisualStyleBackColor = true;
            // 
            // btnCTFMonDisable
            // 
            this.btnCTFMonDisable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCTFMonDisable.AnimateGlow = true;
            this.btnCTFMonDisable.Location = new System.Drawing.Point(584, 330);
            this.btnCTFMonDisable.Name = "btnCTFMonDisable";
            this.btnCTFMonDisable.Size = new System.Drawing.Size(108, 29);
            this.btnCTFMonDisable.TabIndex = 24;
            this.btnCTFMonDisable.Text = "Deactivate";
            this.btnCTFMonDisable.Click += new System.EventHandler(this.CTFMonDisable_Click);
            // 
            // btnCTFMonEnable
            // 
            this.btnCTFMonEnable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCTFMonEnable.AnimateGlow = true;
            this.btnCTFMonEnable.Location = new System.Drawing.Point(470, 330);
            this.btnCTFMonEnable.Name = "btnCTFMonEnable";
            this.btnCTFMonEnable.Size = new System.Drawing.Size(108, 29);
            this.btnCTFMonEnable.TabIndex = 23;
            this.btnCTFMonEnable.Text = "Activate";
            this.btnCTFMonEnable.Click += new System.EventHandler(this.CTFMonEnable_Click);
            // 
            // btnQuickRepair
            // 
            this.btnQuickRepair.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQuickRepair.AnimateGlow = true;
            this.btnQuickRepair.Enabled = false;
            this.btnQuickRepair.Location = new System.Drawing.Point(534, 14);
            this.btnQuickRepair.Name = "btnQuickRepair";
            this.btnQuickRepair.Size = new System.Drawing.Size(154, 65);
            this.btnQuickRepair.TabIndex = 22;
            this.btnQuickRepair.Text = "Quick repair";
            this.btnQuickRepair.Click += new System.EventHandler(this.QuickRepair_Click);
            // 
            // divider2
            // 
            this.divider2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
             | System.Windows.Forms.AnchorStyles.Right)));
            this.divider2.DirectionX = Evrefen.Controls.Direction.Down;
            this.divider2.Location = new System.Drawing.Point(12, 308);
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
            this.divider1.DirectionX = Evrefen.Controls.Direction.Down;
            this.divider1.Location = new System.Drawing.Point(8, 134);
            this.divider1.Name = "divider1";
            this.divider1.PointColor = System.Drawing.Color.DarkGray;
            this.divider1.PointSize = new System.Drawing.Size(3, 3);
            this.divider1.ShadowColor = System.Drawing.Color.Transparent;
            this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider1.Size = new System.Drawing.Size(680, 10);
            this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider1.TabIndex = 20;
            // 
            // lblCTFMonDesc
            // 
            this.lblCTFMonDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCTFMonDesc.AutoSize = true;
            this.lblCTFMonDesc.Location = new System.Drawing.Point(11, 330);
            this.lblCTFMonDesc.Name = "lblCTFMonDesc";
            this.lblCTFMonDesc.Size = new System.Drawing.Size(254, 13);
            this.lblCTFMonDesc.TabIndex = 19;
            this.lblCTFMonDesc.Text = "Alternative Benutzereingabe (CTFMon) konfigurieren";
            // 
            // lblMenuAnimation
            // 
            this.lblMenuAnimation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMenuAnimation.AutoSize = true;
            this.lblMenuAnimation.Location = new System.Drawing.Point(531, 156);
            this.lblMenuAnimation.Name = "lblMenuAnimation";
            this.lblMenuAnimation.Size = new System.Drawing.Size(79, 13);
            this.lblMenuAnimation.TabIndex = 15;
            this.lblMenuAnimation.Text = "Menüanimation";
            // 
            // ckbLargeSymbols
            // 
            this.ckbLargeSymbols.AutoSize = true;
            this.ckbLargeSymbols.Location = new System.Drawing.Point(11, 200);
            this.ckbLargeSymbols.Name = "ckbLargeSymbols";
            this.ckbLargeSymbols.Size = new System.Drawing.Size(98, 17);
            this.ckbLargeSymbols.TabIndex = 14;
            this.ckbLargeSymbols.Text = "Große Symbole";
            this.ckbLargeSymbols.UseVisualStyleBackColor = true;
            this.ckbLargeSymbols.Click += new System.EventHandler(this.LargeSymbols_Click);
            // 
            // cboMenuAnimation
            // 
            this.cboMenuAnimation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cboMenuAnimation.FormattingEnabled = true;
            this.cboMenuAnimation.Location = new System.Drawing.Point(534, 175);
            this.cboMenuAnimation.Name = "cboMenuAnimation";
            this.cboMenuAnimation.Size = new System.Drawing.Size(154, 21);
            this.cboMenuAnimation.TabIndex = 13;
            this.cboMenuAnimation.SelectedIndexChanged += new System.EventHandler(this.MenuAnimation_SelectedIndexChanged);
            // 
            // ckbMenuAfterTime
            // 
            this.ckbMenuAfterTime.AutoSize = true;
            this.ckbMenuAfterTime.Location = new System.Drawing.Point(27, 177);
            this.ckbMenuAfterTime.Name = "ckbMenuAfterTime";
            this.ckbMenuAfterTime.Size = new System.Drawing.Size(287, 17);
            this.ckbMenuAfterTime.TabIndex = 12;
            this.ckbMenuAfterTime.Text = "Nach kurzer Verzögerung vollständige Menüs anzeigen";
            this.ckbMenuAfterTime.UseVisualStyleBackColor = true;
            this.ckbMenuAfterTime.Click += new System.EventHandler(this.MenuAfterTime_Click);
            // 
            // ckbMenuAlwaysExpanded
            // 
            this.ckbMenuAlwaysExpanded.AutoSize = true;
            this.ckbMenuAlwaysExpanded.Location = new System.Drawing.Point(11, 154);
            this.ckbMenuAlwaysExpanded.Name = "ckbMenuAlwaysExpanded";
            this.ckbMenuAlwaysExpanded.Size = new System.Drawing.Size(187, 17);
            this.ckbMenuAlwaysExpanded.TabIndex = 11;
            this.ckbMenuAlwaysExpanded.Text = "Menüs immer vollständig anzeigen";
            this.ckbMenuAlwaysExpanded.UseVisualStyleBackColor = true;
            this.ckbMenuAlwaysExpanded.Click += new System.EventHandler(this.MenuAlwaysExpanded_Click);
            this.ckbMenuAlwaysExpanded.CheckedChanged += new System.EventHandler(this.MenuAlwaysExpanded_CheckedChanged);
            // 
            // ckbRepairAll
            // 
            this.ckbRepairAll.AutoSize = true;
            this.ckbRepairAll.Location = new System.Drawing.Point(11, 14);
            this.ckbRepairAll.Name = "ckbRepairAll";
            this.ckbRepairAll.Size = new System.Drawing.Size(408, 17);
            this.ckbRepairAll.TabIndex = 3;
            this.ckbRepairAll.Text = "Alle Einstellungen, inkl. der Einstellungen der Office Anwendungen, zurücksetzen";
            this.ckbRepairAll.UseVisualStyleBackColor = true;
            this.ckbRepairAll.CheckedChanged += new System.EventHandler(this.RepairAll_CheckedChanged);
            // 
            // ckbRepairOfficeSettings
            // 
            this.ckbRepairOfficeSettings.AutoSize = true;
            this.ckbRepairOfficeSettings.Location = new System.Drawing.Point(11, 37);
            this.ckbRepairOfficeSettings.Name = "ckbRepairOfficeSettings";
            this.ckbRepairOfficeSettings.Size = new System.Drawing.Size(254, 17);
            this.ckbRepairOfficeSettings.TabIndex = 4;
            this.ckbRepairOfficeSettings.Text = "Office übergreifende Einstellungen zurücksetzen";
            this.ckbRepairOfficeSettings.UseVisualStyleBackColor = true;
            this.ckbRepairOfficeSettings.CheckedChanged += new System.EventHandler(this.RepairOfficeSettings_CheckedChanged);
            // 
            // tabFolder
            // 
            this.tabFolder.Controls.Add(this.btnApply);
            this.tabFolder.Controls.Add(this.btnFolderChange);
            this.tabFolder.Controls.Add(this.lblTitle);
            this.tabFolder.Controls.Add(this.txtFolderPath);
            this.tabFolder.Controls.Add(this.lblFolderTitle);
            this.tabFolder.Controls.Add(this.lvwDefaultFolders);
            this.tabFolder.Location = new System.Drawing.Point(4, 22);
            this.tabFolder.Name = "tabFolder";
            this.tabFolder.Size = new System.Drawing.Size(702, 368);
            this.tabFolder.TabIndex = 3;
            this.tabFolder.Text = "Standardordner";
            this.tabFolder.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.AnimateGlow = true;
            this.btnApply.Location = new System.Drawing.Point(584, 330);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(108, 29);
            this.btnApply.TabIndex = 10;
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.FolderApply_Click);
            // 
            // btnFolderChange
            // 
            this.btnFolderChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderChange.AnimateGlow = true;
            this.btnFolderChange.Image = global::Evrefen.SystemControl.Properties.Resources.folder_16;
            this.btnFolderChange.Location = new System.Drawing.Point(548, 330);
            this.btnFolderChange.Name = "btnFolderChange";
            this.btnFolderChange.Size = new System.Drawing.Size(29, 29);
            this.btnFolderChange.TabIndex = 9;
            this.btnFolderChange.Click += new System.EventHandler(this.FolderChange_Click);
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
            this.mnuFolderRemove.Image = global::Evrefen.SystemControl.Properties.Resources.delete_16;
            this.mnuFolderRemove.Name = "mnuFolderRemove";
            this.mnuFolderRemove.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Delete));
            this.mnuFolderRemove.Size = new System.Drawing.Size(177, 22);
            this.mnuFolderRemove.Text = "Remove entry";
            this.mnuFolderRemove.Click += new System.EventHandler(this.FolderRemove_Click);
            // 
            // mnuRefreshFolders
            // 
            this.mnuRefreshFolders.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
            this.mnuRefreshFolders.Name = "mnuRefreshFolders";
            this.mnuRefreshFolders.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuRefreshFolders.Size = new System.Drawing.Size(177, 22);
            this.mnuRefreshFolders.Text = "Refresh";
            this.mnuRefreshFolders.Click += new System.EventHandler(this.RefreshFolders_Click);
            // 
            // tabActiveX
            // 
            this.tabActiveX.Controls.Add(this.rdoDisableAllControlsWithoutNotice);
            this.tabActiveX.Controls.Add(this.rdoActivateAllControlsWithoutConstrains);
            this.tabActiveX.Controls.Add(this.rdoPromptBeforeActivateControls);
            this.tabActiveX.Controls.Add(this.rdoPromptBeforeActivateUFIControls);
            this.tabActiveX.Controls.Add(this.ckbSecuredMode);
            this.tabActiveX.Location = new System.Drawing.Point(4, 22);
            this.tabActiveX.Name = "tabActiveX";
            this.tabActiveX.Padding = new System.Windows.Forms.Padding(3);
            this.tabActiveX.Size = new System.Drawing.Size(702, 368);
            this.tabActiveX.TabIndex = 4;
            this.tabActiveX.Text = "ActiveX Steuerung";
            this.tabActiveX.UseVisualStyleBackColor = true;
            // 
            // rdoDisableAllControlsWithoutNotice
            // 
            this.rdoDisableAllControlsWithoutNotice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rdoDisableAllControlsWithoutNotice.Location = new System.Drawing.Point(12, 13);
            this.rdoDisableAllControlsWithoutNotice.Name = "rdoDisableAllControlsWithoutNotice";
            this.rdoDisableAllControlsWithoutNotice.Size = new System.Drawing.Size(665, 17);
            this.rdoDisableAllControlsWithoutNotice.TabIndex = 8;
            this.rdoDisableAllControlsWithoutNotice.TabStop = true;
            this.rdoDisableAllControlsWithoutNotice.Text = "Alle Steuerelemente ohne Benachrichtigung deaktivieren";
            this.rdoDisableAllControlsWithoutNotice.UseVisualStyleBackColor = true;
            this.rdoDisableAllControlsWithoutNotice.Click += new System.EventHandler(this.DisableAllControlsWithoutNotice_Click);
            // 
            // rdoActivateAllControlsWithoutConstrains
            // 
            this.rdoActivateAllControlsWithoutConstrains.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rdoActivateAllControlsWithoutConstrains.Location = new System.Drawing.Point(12, 109);
            this.rdoActivateAllControlsWithoutConstrains.Name = "rdoActivateAllControlsWithoutConstrains";
            this.rdoActivateAllControlsWithoutConstrains.Size = new System.Drawing.Size(665, 17);
            this.rdoActivateAllControlsWithoutConstrains.TabIndex = 7;
            this.rdoActivateAllControlsWithoutConstrains.TabStop = true;
            this.rdoActivateAllControlsWithoutConstrains.Text = "Alle Steuerelemente ohne Einschränkungen und ohne Eingabeaufforderung aktivieren.";
            this.rdoActivateAllControlsWithoutConstrains.UseVisualStyleBackColor = true;
            this.rdoActivateAllControlsWithoutConstrains.Click += new System.EventHandler(this.ActivateAllControlsWithoutConstrains_Click);
            // 
            // rdoPromptBeforeActivateControls
            // 
            this.rdoPromptBeforeActivateControls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rdoPromptBeforeActivateControls.Location = new System.Drawing.Point(12, 77);
            this.rdoPromptBeforeActivateControls.Name = "rdoPromptBeforeActivateControls";
            this.rdoPromptBeforeActivateControls.Size = new System.Drawing.Size(665, 17);
            this.rdoPromptBeforeActivateControls.TabIndex = 6;
            this.rdoPromptBeforeActivateControls.TabStop = true;
            this.rdoPromptBeforeActivateControls.Text = "Eingabeaufforderung anzeigen, bevor Steuerelemente mit minimalen Einschränkungen " +
                "aktiviert werden.";
            this.rdoPromptBeforeActivateControls.UseVisualStyleBackColor = true;
            this.rdoPromptBeforeActivateControls.Click += new System.EventHandler(this.PromptBeforeActivateControls_Click);
            // 
            // rdoPromptBeforeActivateUFIControls
            // 
            this.rdoPromptBeforeActivateUFIControls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rdoPromptBeforeActivateUFIControls.Location = new System.Drawing.Point(12, 36);
            this.rdoPromptBeforeActivateUFIControls.Name = "rdoPromptBeforeActivateUFIControls";
            this.rdoPromptBeforeActivateUFIControls.Size = new System.Drawing.Size(665, 35);
            this.rdoPromptBeforeActivateUFIControls.TabIndex = 5;
            this.rdoPromptBeforeActivateUFIControls.TabStop = true;
            this.rdoPromptBeforeActivateUFIControls.Text = "Eingabeaufforderung anzeigen, bevor UFI-Steuerelemente mit zusätzlichen Einschrän" +
                "kungen und SFI-Steuerelemente mit minimalen Einschränkungen aktiviert werden.";
            this.rdoPromptBeforeActivateUFIControls.UseVisualStyleBackColor = true;
            this.rdoPromptBeforeActivateUFIControls.Click += new System.EventHandler(this.PromptBeforeActivateUFIControls_Click);
            // 
            // ckbSecuredMode
            // 
            this.ckbSecuredMode.AutoSize = true;
            this.ckbSecuredMode.Location = new System.Drawing.Point(12, 139);
            this.ckbSecuredMode.Name = "ckbSecuredMode";
            this.ckbSecuredMode.Size = new System.Drawing.Size(173, 17);
            this.ckbSecuredMode.TabIndex = 4;
            this.ckbSecuredMode.Text = "Abgesicherten Modus zulassen";
            this.ckbSecuredMode.UseVisualStyleBackColor = true;
            this.ckbSecuredMode.Click += new System.EventHandler(this.SecuredMode_Click);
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
            // OfficeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.borderPanel1);
            this.Name = "OfficeControl";
            this.Load += new System.EventHandler(this.OfficeControl_Load);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.tabControl1.ResumeLayout(false);
            this.tabRepair.ResumeLayout(false);
            this.tabRepair.PerformLayout();
            this.tabFolder.ResumeLayout(false);
            this.tabFolder.PerformLayout();
            this.cmnFolders.ResumeLayout(false);
            this.tabActiveX.ResumeLayout(false);
            this.tabActiveX.PerformLayout();
            this.borderPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

        #region private methods

        private void OfficeControl_Load(object sender, EventArgs e)
        {
            // The ActiveX tab is only offered from major version 12 on; below that the page is
            // taken out of the tab control before any texts or settings are loaded.
            if (OfficeComponent.Version.Major < 12)
            {
                tabControl1.TabPages.Remove(tabActiveX);
            }
            //
            _isLoading = true;
            // Called with null arguments, so the steps meant only for culture changes at its end
            // are skipped at load: switching the application language and refreshing the selected
            // tab.
            SetDefaultTexts(null, null);
            // Fills the repair tab that is shown first; the folder and ActiveX tabs are filled by
            // TabControl1_Selected when they are chosen.
            SetConfigControls();
            _isLoading = false;
            // Called directly so the theme colours are applied once at load, not only on a later
            // SchemeChanged event.
            ThemeManager_SchemeChanged(sender, e);
        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            // Only this control and its border panel take the theme's client background colour.
            this.BackColor = ThemeManager.ColorSettings.ClientBackColor;
            borderPanel1.BackColor = this.BackColor;
        }

        /// <summary>
        /// Die voreingestellten Texte setzen.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            // Every text comes from the strings resource class, so the labels follow the UI
            // culture current at the time of the call.
            this.ckbRepairAll.Text = strings.RepairAllOffice;
            this.ckbRepairOfficeSettings.Text = strings.RepairOfficeSettings;
            this.btnQuickRepair.Text = strings.QuickRepair;
            this.tabRepair.Text = strings.TabRepair;
            this.tabFolder.Text = strings.TabFolder;
            this.tabActiveX.Text = strings.TabActiveX;
            this.ckbMenuAlwaysExpanded.Text = strings.MenuAlwaysExpanded;
            this.ckbMenuAfterTime.Text = strings.MenuAfterTime;
            this.lblCTFMonDesc.Text = strings.CTFMonDesc;
            this.btnCTFMonEnable.Text = strings.Activate;
            this.btnCTFMonDisable.Text = strings.Deactivate;
            this.btnApply.Text = strings.Apply;
            this.lblMenuAnimation.Text = strings.MenuAnimation;
            this.colFolderDescription.Text = strings.Description;
            this.colFolderPath.Text = strings.Folder;
            this.lblTitle.Text = strings.TitleEndWithDot;
            this.rdoActivateAllControlsWithoutConstrains.Text = strings.ActivateAllControlsWithoutConstrains;
            this.rdoDisableAllControlsWithoutNotice.Text = strings.DisableAllControlsWithoutNotice;
            this.rdoPromptBeforeActivateControls.Text = strings.PromptBeforeActivateControls;
            this.rdoPromptBeforeActivateUFIControls.Text = strings.PromptBeforeActivateUFICntrols;
            this.ckbSecuredMode.Text = strings.SecuredMode;
            this.ckbLargeSymbols.Text = strings.LargeSymbols;
            //
            if (String.IsNullOrEmpty(this.lblFolderTitle.Text))
            {
                this.lblFolderTitle.Text = null;
            }
            //
            // liste der animationen
            //
            NamedMenuAnimation.CultureChanged();
            // Assigning DataSource and DisplayMember can raise SelectedIndexChanged on the combo.
            // _isLoading is forced on around the assignment and then restored to its earlier
            // value, so a call from OfficeControl_Load stays in loading mode afterwards.
            bool wasLoading = _isLoading;
            _isLoading = true;
            this.cboMenuAnimation.DataSource = NamedMenuAnimation.MenuAnimationList;
            this.cboMenuAnimation.DisplayMember = "Name";
            _isLoading = wasLoading;
            //
            Officecomponent_RunningChanged(sender, e);
            //
            if (e != null)
            {
                // Reached only when a real CultureChanged event supplies EventArgs; the product's
                // own application language is then switched to the new UI culture.
                OfficeComponent.ChangeApplicationLanguage(Thread.CurrentThread.CurrentUICulture);
                // A synthetic Selected event reloads whichever tab is visible, for example
                // restoring the animation preselection on the repair tab that the rebinding above
                // may have reset.
                TabControl1_Selected(sender, new TabControlEventArgs(tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
            }
        }

        private void FolderRemove_Click(object sender, EventArgs e)
        {
            // Only the first selected entry is removed; with no selection, or with a Tag that is
            // not a Folder, nothing happens.
            if (this.lvwDefaultFolders.SelectedItems.Count < 1)
                return;
            //
            Folder folder = this.lvwDefaultFolders.SelectedItems[0].Tag as Folder;
            //
            if (folder != null)
            {
                folder.Remove();
                // The list is rebuilt from the product's folder collection after the removal.
                SetFolderControls();
            }
        }

        private void RefreshFolders_Click(object sender, EventArgs e)
        {
            // Reload re-reads the product data before the list is rebuilt from it.
            OfficeComponent.Reload();
            SetFolderControls();
        }

        private void RepairAll_CheckedChanged(object sender, EventArgs e)
        {
            // "Repair all" includes the common settings, so that box is checked and locked while
            // "repair all" is set, and unlocked when it is cleared.
            ckbRepairOfficeSettings.Enabled = !ckbRepairAll.Checked;
            // Clearing "repair all" also clears the common-settings box. For example, if only the
            // common box was checked, then "repair all" was checked and then cleared, both boxes
            // end up unchecked.
            ckbRepairOfficeSettings.Checked = ckbRepairAll.Checked;
            // Called directly so the quick-repair button follows the new state even if setting
            // Checked above raised no CheckedChanged event.
            RepairOfficeSettings_CheckedChanged(sender, e);
        }
        
        private void RepairOfficeSettings_CheckedChanged(object sender, EventArgs e)
        {
            // Quick repair is enabled only while at least one repair option is checked.
            btnQuickRepair.Enabled = (ckbRepairAll.Checked || ckbRepairOfficeSettings.Checked);
        }
        
        /// <summary>
        /// Fills the repair tab from CommonSettings. Setting Checked does not raise the Click
        /// handlers that store settings, so loading writes nothing through them; only
        /// CheckedChanged handlers such as MenuAlwaysExpanded_CheckedChanged react.
        /// </summary>
        private void SetConfigControls()
        {
            // Both repair options follow Supports.QuickRepair, while the quick-repair button
            // itself stays under RepairOfficeSettings_CheckedChanged.
            ckbRepairAll.Enabled = OfficeComponent.Supports.QuickRepair;
            ckbRepairOfficeSettings.Enabled = OfficeComponent.Supports.QuickRepair;
            //
            OfficeCommon settings = (OfficeComponent as IOfficeCommon).CommonSettings;
            //
            if (settings == null)
            {
                // Without common settings, all options below the repair boxes are disabled, and
                // the method returns before the animation preselection.
                ckbLargeSymbols.Enabled = false;
                ckbMenuAfterTime.Enabled = false;
                ckbMenuAlwaysExpanded.Enabled = false;
                btnCTFMonDisable.Enabled = false;
                btnCTFMonEnable.Enabled = false;
                cboMenuAnimation.Enabled = false;
                return;
            }
            //
            this.ckbLargeSymbols.Checked = settings.LargeSymbols;
            //
            if (OfficeComponent.Version.Major == 8)
            {
                // For major version 8, the CTFMon row and both menu-expansion boxes are hidden,
                // and the large-symbols box moves up into the place of the first menu box.
                btnCTFMonEnable.Visible = false;
                btnCTFMonDisable.Visible = false;
                lblCTFMonDesc.Visible = false;
                divider2.Visible = false;
                ckbMenuAfterTime.Visible = false;
                ckbMenuAlwaysExpanded.Visible = false;
                ckbLargeSymbols.Location = ckbMenuAlwaysExpanded.Location;
            }
            else
            {
                // The enable button is usable only while CTFMon is inactive, and the disable
                // button only while it is active.
                btnCTFMonEnable.Enabled = !settings.IsCTFMonActive;
                btnCTFMonDisable.Enabled = settings.IsCTFMonActive;
                // "Expand after a short delay" can only be changed while the menus are not always
                // expanded; MenuAlwaysExpanded_CheckedChanged keeps this in step later.
                ckbMenuAfterTime.Enabled = !settings.AdaptiveMenu;
                ckbMenuAfterTime.Checked = settings.AutoExpandMenus;
                // Setting this raises MenuAlwaysExpanded_CheckedChanged, which recomputes
                // ckbMenuAfterTime.Enabled from the box, just as the line above did from the
                // setting.
                ckbMenuAlwaysExpanded.Checked = settings.AdaptiveMenu;
            }
            // Find maps the stored value to its list entry. When this runs from
            // TabControl1_Selected, _isLoading is false, so a change of selection here also passes
            // through MenuAnimation_SelectedIndexChanged and writes the matched entry back to the
            // settings.
            cboMenuAnimation.SelectedItem = NamedMenuAnimation.Find(settings.MenuAnimation);
        }
        
        private void SetFolderControls()
        {
            // The list is always cleared first, so an unsupported product shows an empty, disabled
            // list instead of the entries of an earlier load.
            this.lvwDefaultFolders.Items.Clear();
            // All four folder controls follow Supports.DefaultPathConfig.
            this.lvwDefaultFolders.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            this.btnFolderChange.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            this.txtFolderPath.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            this.btnApply.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            //
            if (!OfficeComponent.Supports.DefaultPathConfig)
            {
                return;
            }
            //
            ListViewItem item;
            // Null folders are skipped; each item keeps its Folder in Tag, which the remove,
            // select and apply handlers read back.
            foreach (Folder folder in (OfficeComponent as IFolderSupport).Folders)
            {
                if (folder != null)
                {
                    item = new ListViewItem();
                    item.Text = folder.Title;
                    item.Tag = folder;
                    item.SubItems.Add(folder.FolderPath);
                    //
                    this.lvwDefaultFolders.Items.Add(item);
                }
            }
        }
       
        /// <summary>
        /// Fills the ActiveX tab; as on the repair tab, setting Checked raises no Click handler, so
        /// nothing is written back.
        /// </summary>
        private void SetActiveXControls()
        {
            // Below major version 12 every control on the ActiveX page is disabled instead of
            // being filled.
            if (OfficeComponent.Version.Major < 12)
            {
                // This disables whatever the page holds: the four option buttons and the safe-mode
                // box.
                foreach (Control control in this.tabActiveX.Controls)
                {
                    if (control != null)
                    {
                        control.Enabled = false;
                    }
                }
            }
            else
            {
                OfficeCommon settings = (OfficeComponent as IOfficeCommon).CommonSettings;
                if (settings != null)
                {
                    ckbSecuredMode.Checked = settings.SecuredMode;
                    // The switch picks one of the three prompt or activate options from
                    // ActiveXControl.
                    switch (settings.ActiveXControl)
                    {
                        case UFIControlSettings.ActivateAllControlsWithoutConstrains:
                            rdoActivateAllControlsWithoutConstrains.Checked = true;
                            break;
                        case UFIControlSettings.PromptBeforeActivateControls:
                            rdoPromptBeforeActivateControls.Checked = true;
                            break;
                        case UFIControlSettings.PromptBeforeActivateUFIControls:
                            rdoPromptBeforeActivateUFIControls.Checked = true;
                            break;
                        // Any ActiveXControl value not matched above shows the
                        // prompt-before-activation option.
                        default:
                            rdoPromptBeforeActivateControls.Checked = true;
                            break;
                    }
                    // Runs after the switch and overrides it when the flag is set, because
                    // checking this button unchecks its siblings on the same page. For example,
                    // with ActiveXControl at ActivateAllControlsWithoutConstrains and the flag
                    // true, the disable option ends up selected. With the flag false, only this
                    // button is unchecked and the switch's choice stays.
                    rdoDisableAllControlsWithoutNotice.Checked = settings.DisableAllControlsWithoutNotice;
                }
            }
        }

        private void QuickRepair_Click(object sender, EventArgs e)
        {
            // Only the two checkbox states go into the options, which are then handed to
            // QuickRepair.
            RepairOptions options = new RepairOptions();
            options.OfficeAllSettings = ckbRepairAll.Checked;
            options.OfficeCommonSettings = ckbRepairOfficeSettings.Checked;
            QuickRepair(options);
            // Both options are cleared after the repair, which through the CheckedChanged handlers
            // also disables the quick-repair button again.
            ckbRepairAll.Checked = false;
            ckbRepairOfficeSettings.Checked = false;
        }

        private void DefaultFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection the path box and title are emptied and the folder controls and
            // remove entry are disabled.
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
                return;
            }
            EnableFolderControls(true);
            // The Tag holds the Folder stored by SetFolderControls. The title and path of the
            // first selected entry are copied into the label and the path box, where the path can
            // be edited before Apply.
            Folder folder = lvwDefaultFolders.SelectedItems[0].Tag as Folder;
            lblFolderTitle.Text = folder.Title;
            txtFolderPath.Text = folder.FolderPath;
        }

        /// <summary>
        /// Shared by the browse button and a double-click on the list. The dialog is given the
        /// current path; only OK replaces the text, and nothing is stored until Apply.
        /// </summary>
        private void FolderChange_Click(object sender, EventArgs e)
        {
            string folderName;
            if (FolderBrowse(txtFolderPath.Text, out folderName) == DialogResult.OK)
            {
                txtFolderPath.Text = folderName;
            }
        }

        private void FolderApply_Click(object sender, EventArgs e)
        {
            // Apply only works on the selected entry; with none selected the folder controls are
            // disabled and nothing is changed.
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
                return;
            }
            EnableFolderControls(true);
            // The Folder of the first selected entry and the path box itself are handed to
            // ChangeStandardFolder.
            ChangeStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Folder, txtFolderPath);
            // The list is rebuilt after the change so the path column shows the folder as now
            // stored.
            SetFolderControls();
        }

        /// <summary>
        /// Shared by the select and apply handlers. Disabling also empties the path box and the
        /// title, so no path from an earlier selection stays shown; enabling leaves the text for
        /// the caller to fill.
        /// </summary>
        private void EnableFolderControls(bool enable)
        {
            if (!enable)
            {
                txtFolderPath.Text = null;
                lblFolderTitle.Text = null;
            }
            txtFolderPath.Enabled = enable;
            btnFolderChange.Enabled = enable;
            btnApply.Enabled = enable;
            mnuFolderRemove.Enabled = enable;
        }

        private void CTFMonEnable_Click(object sender, EventArgs e)
        {
            OfficeCommon settings = (OfficeComponent as IOfficeCommon).CommonSettings;
            if (settings == null)
            {
                return;
            }
            // The buttons follow the state that CTFMon returns rather than the one asked for, so a
            // failed switch leaves the matching button usable.
            var active = settings.CTFMon(true);
            btnCTFMonEnable.Enabled = !active;
            btnCTFMonDisable.Enabled = active;
        }

        private void CTFMonDisable_Click(object sender, EventArgs e)
        {
            OfficeCommon settings = (OfficeComponent as IOfficeCommon).CommonSettings;
            if (settings == null)
            {
                return;
            }
            // Mirrors CTFMonEnable_Click: CTFMon(false) returns the resulting state, and both
            // buttons are set from it.
            var active = settings.CTFMon(false);
            btnCTFMonEnable.Enabled = active;
            btnCTFMonDisable.Enabled = !active;
        }

        /// <summary>
        /// The write handlers from here on use Click, which WinForms raises for user clicks but not
        /// when code sets Checked, so loading a tab never writes these values. Each of them does
        /// nothing when CommonSettings is null.
        /// </summary>
        private void MenuAlwaysExpanded_Click(object sender, EventArgs e)
        {
            OfficeCommon settings = (OfficeComponent as IOfficeCommon).CommonSettings;
            if (settings != null)
            {
                settings.AdaptiveMenu = ckbMenuAlwaysExpanded.Checked;
            }
        }

        private void MenuAfterTime_Click(object sender, EventArgs e)
        {
            OfficeCommon settings = (OfficeComponent as IOfficeCommon).CommonSettings;
            if (settings != null)
            {
                settings.AutoExpandMenus = ckbMenuAfterTime.Checked;
            }
        }

        private void LargeSymbols_Click(object sender, EventArgs e)
        {
            OfficeCommon settings = (OfficeComponent as IOfficeCommon).CommonSettings;
            if (settings != null)
            {
                settings.LargeSymbols = ckbLargeSymbols.Checked;
            }
        }

        private void MenuAnimation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while loading, so the binding and preselection in SetDefaultTexts and
            // SetConfigControls do not overwrite the stored animation.
            if (_isLoading)
            {
                return;
            }
            OfficeCommon settings = (OfficeComponent as IOfficeCommon).CommonSettings;
            if (settings != null)
            {
                // With no ValueMember set, SelectedValue is the selected NamedMenuAnimation
                // itself; the Find overload taking an entry returns the value assigned to
                // MenuAnimation.
                settings.MenuAnimation = NamedMenuAnimation.Find(cboMenuAnimation.SelectedValue as NamedMenuAnimation);
            }
        }

        /// <summary>
        /// Raised for user and code changes alike, so the delay option stays locked while menus are
        /// always expanded, including after SetConfigControls.
        /// </summary>
        private void MenuAlwaysExpanded_CheckedChanged(object sender, EventArgs e)
        {
            ckbMenuAfterTime.Enabled = !ckbMenuAlwaysExpanded.Checked;
        }

        private void PromptBeforeActivateUFIControls_Click(object sender, EventArgs e)
        {
            // Safe mode can be changed only while the "disable all without notice" option is not
            // selected; all four ActiveX handlers set this before writing the setting.
            ckbSecuredMode.Enabled = !rdoDisableAllControlsWithoutNotice.Checked;
            OfficeCommon settings = (OfficeComponent as IOfficeCommon).CommonSettings;
            if (settings != null)
            {
                settings.ActiveXControl = UFIControlSettings.PromptBeforeActivateUFIControls;
            }
        }

        private void PromptBeforeActivateControls_Click(object sender, EventArgs e)
        {
            ckbSecuredMode.Enabled = !rdoDisableAllControlsWithoutNotice.Checked;
            OfficeCommon settings = (OfficeComponent as IOfficeCommon).CommonSettings;
            if (settings != null)
            {
                settings.ActiveXControl = UFIControlSettings.PromptBeforeActivateControls;
            }
        }

        private void ActivateAllControlsWithoutConstrains_Click(object sender, EventArgs e)
        {
            ckbSecuredMode.Enabled = !rdoDisableAllControlsWithoutNotice.Checked;
            OfficeCommon settings = (OfficeComponent as IOfficeCommon).CommonSettings;
            if (settings != null)
            {
                settings.ActiveXControl = UFIControlSettings.ActivateAllControlsWithoutConstrains;
            }
        }

        private void SecuredMode_Click(object sender, EventArgs e)
        {
            OfficeCommon settings = (OfficeComponent as IOfficeCommon).CommonSettings;
            if (settings != null)
            {
                settings.SecuredMode = ckbSecuredMode.Checked;
            }
        }

        /// <summary>
        /// This option writes a separate boolean rather than an ActiveXControl value. Selecting it
        /// disables the safe-mode box, and selecting any other option enables it again, because
        /// that button's click has already unchecked this one when its handler runs.
        /// </summary>
        private void DisableAllControlsWithoutNotice_Click(object sender, EventArgs e)
        {
            ckbSecuredMode.Enabled = !rdoDisableAllControlsWithoutNotice.Checked;
            OfficeCommon settings = (OfficeComponent as IOfficeCommon).CommonSettings;
            if (settings != null)
            {
                settings.DisableAllControlsWithoutNotice = rdoDisableAllControlsWithoutNotice.Checked;
            }
        }

        /// <summary>
        /// Each tab is filled on selection, whether the user chose it or SetDefaultTexts raised the
        /// event.
        /// </summary>
        private void TabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // Each tab reloads its controls from the settings whenever it is selected, so values
            // changed elsewhere are shown again.
            if (e.TabPage == this.tabRepair)
            {
                SetConfigControls();
            }
            else if (e.TabPage == tabFolder)
            {
                SetFolderControls();
            }
            else if (e.TabPage == tabActiveX)
            {
                SetActiveXControls();
            }
        }

        /// <summary>
        /// Only forwards to the base class; the list sorts through the ListViewSorter assigned in
        /// the constructor.
        /// </summary>
        public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            base.GeneralListView_ColumnClick(sender, e);
        }

        #endregion private methods
    }
}
