/*
 * Shows Windows tweak settings on tabs, each a checkbox list of WinConfig entries read with
 * WinConfig.GetTweakOptions, plus a Registration tab with owner and organization text boxes. Load,
 * tab switches and refresh call Reload, which starts timer1, and the tick fills only the selected
 * tab through FillListViewContent. A user's check goes from ItemCheck to ChangeChangesList, which
 * writes the new state into the WinConfig, toggles it in the shared Changes list and re-enables
 * the buttons through ResetControls. Apply writes Changes with WinConfig.SetTweakOptions,
 * optionally after a restore point, then clears and reloads. Reset flips the changed items back,
 * and refresh discards the changes. While a fill runs, _fillListViewContent or a detached handler
 * keeps the checks it sets from being recorded as changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Common.WMI;
using Evrefen.Controls;
using Evrefen.Controls.Ribbon;
using Evrefen.Tweak;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.SystemControl.Controls
{
    /// <summary>
    /// Frame is passed to the base constructor and later supplies the admin check, the
    /// restore-point flag and the app name. The lists sort with ListViewSorter.
    /// </summary>
    public class ControlPanelControl : BaseControl
    {
        #region dispose

        /// <summary>
        /// Disposes the components container, which owns the context menu, both image lists and
        /// timer1, and then lets the base class dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is assigned in InitializeComponent, so the check only matters if Dispose
            // runs before that.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion dispose

        #region components

        /// <summary>
        /// Holds every component created with this.components: ContextMenuControl, largeImages,
        /// smallImages and timer1.
        /// </summary>
        private IContainer components;
        private Caption cptSystemSettings;
        private BorderPanel pnlAnalyseInformations;
        private System.Windows.Forms.TabControl tabControl1;
        private RibbonTab DesktopAndStartmenuTab;
        private Label lblDesktopDescription;
        private CheckBox ckbDesktopSelectAll;
        private ListView lvwDesktop;
        private ColumnHeader colDesktopName;
        private RibbonTab ControlPanelTab;
        private Label lblControlPanelDescription;
        private ListView lvwControlPanel;
        private ColumnHeader HeaderAppletName;
        private RibbonTab ViewTab;
        private Label lblViewDescription;
        private CheckBox ckbViewSelectAll;
        private ListView lvwView;
        private ColumnHeader colViewName;
        private RibbonTab WindowsExplorerTab;
        private Label lblWinExplorerDescription;
        private CheckBox ckbWinExplorerSelectAll;
        private ListView lvwWinExplorer;
        private ColumnHeader colExplorerName;
        private RibbonTab NetworkTab;
        private Label lblNetworkDescription;
        private CheckBox ckbNetworkSelectAll;
        private ListView lvwNetwork;
        private ColumnHeader colNetworkName;
        private RibbonTab PrinterTab;
        private Label lblPrintersDescription;
        private CheckBox ckbPrintersSelectAll;
        private ListView lvwPrinters;
        private ColumnHeader colPrinterName;
        private RibbonTab SoftwareTab;
        private Label lblSoftwareDescription;
        private CheckBox ckbSoftwareSelectAll;
        private ListView lvwSoftware;
        private ColumnHeader colSoftwareName;
        private RibbonTab DrivesTab;
        private Label lblDrivesDescription;
        private CheckBox ckbDrivesSelectAll;
        private ListView lvwDrives;
        private ColumnHeader colDrivesName;
        private RibbonTab RegistrationTab;
        private Label lblOwnerDescription;
        private PictureBox picOwner;
        private TextBox txtRegisteredOwner;
        private Label lblRegisteredOwner;
        private TextBox txtRegisteredOrganization;
        private Label lblRegisteredOrganization;
        private CheckBox ckbControlPanelSelectAll;
        /// <summary>
        /// Drives the deferred fill. The designer sets 200 ms, and Load replaces it with 1 ms.
        /// </summary>
        private Timer timer1;
        private ContextMenuStrip ContextMenuControl;
        private ToolStripMenuItem SelectAll;
        private ToolStripMenuItem UnselectAll;
        /// <summary>
        /// 16x16 icons for lvwControlPanel. FillControlPanel keeps this list the same length as
        /// largeImages.
        /// </summary>
        private ImageList smallImages;
        /// <summary>
        /// 48x48 icons, used only when lvwControlPanel is in LargeIcon view.
        /// </summary>
        private ImageList largeImages;
        private ToolStripSeparator mnuSplitter;
        private ToolStripMenuItem mnuViewLargeSymbols;
        private ToolStripMenuItem mnuViewSmallSymbols;
        private ToolStripMenuItem mnuViewList;
        private ToolStripMenuItem mnuViewDetails;
        private ColumnHeader HeaderDescription;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnuUpdate;
        /// <summary>
        /// Never shown. FillOwnerOrganisation uses only its Text, as state.
        /// </summary>
        private Label RegistrationHiddenInfoField;
        private GlassButton ResetChanges;
        private GlassButton ApplySettings;
        private GlassButton DefaultSettings;
        /// <summary>
        /// Starts checked, and ResetControls enables it only while Changes has entries.
        /// </summary>
        private CheckBox ckbCreateWindowsRestorePoint;

        #endregion //components

        #region Component Designer generated code

        /// <summary>
        /// Builds the layout. The order in which the pages are added to tabControl1 fixes the
        /// SelectedIndex values 0 to 8 that the switch statements in this class rely on. All eight
        /// lists share the ItemCheck, ColumnClick and MouseHover handlers, and all select-all boxes
        /// share SelectAllCheckBox_Click. lvwDrives is the only list without ContextMenuControl and
        /// the only one with Sorting set to Ascending. Placeholder texts such as "label1" are
        /// replaced in SetDefaultTexts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlPanelControl));
            this.cptSystemSettings = new Caption();
            this.pnlAnalyseInformations = new BorderPanel();
            this.ResetChanges = new GlassButton();
            this.ApplySettings = new GlassButton();
            this.DefaultSettings = new GlassButton();
            this.ckbCreateWindowsRestorePoint = new CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.ContextMenuControl = new ContextMenuStrip(this.components);
            this.SelectAll = new ToolStripMenuItem();
            this.UnselectAll = new ToolStripMenuItem();
            this.mnuSplitter = new ToolStripSeparator();
            this.mnuViewLargeSymbols = new ToolStripMenuItem();
            this.mnuViewSmallSymbols = new ToolStripMenuItem();
            this.mnuViewList = new ToolStripMenuItem();
            this.mnuViewDetails = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.mnuUpdate = new ToolStripMenuItem();
            this.DesktopAndStartmenuTab = new RibbonTab();
            this.lblDesktopDescription = new Label();
            this.ckbDesktopSelectAll = new CheckBox();
            this.lvwDesktop = new ListView();
            this.colDesktopName = new ColumnHeader();
            this.ControlPanelTab = new RibbonTab();
            this.ckbControlPanelSelectAll = new CheckBox();
            this.lblControlPanelDescription = new Label();
            this.lvwControlPanel = new ListView();
            this.HeaderAppletName = new ColumnHeader();
            this.HeaderDescription = new ColumnHeader();
            this.largeImages = new ImageList(this.components);
            this.smallImages = new ImageList(this.components);
            this.ViewTab = new RibbonTab();
            this.lblViewDescription = new Label();
            this.ckbViewSelectAll = new CheckBox();
            this.lvwView = new ListView();
            this.colViewName = new ColumnHeader();
            this.WindowsExplorerTab = new RibbonTab();
            this.lblWinExplorerDescription = new Label();
            this.ckbWinExplorerSelectAll = new CheckBox();
            this.lvwWinExplorer = new ListView();
            this.colExplorerName = new ColumnHeader();
            this.NetworkTab = new RibbonTab();
            this.lblNetworkDescription = new Label();
            this.ckbNetworkSelectAll = new CheckBox();
            this.lvwNetwork = new ListView();
            this.colNetworkName = new ColumnHeader();
            this.PrinterTab = new RibbonTab();
            this.lblPrintersDescription = new Label();
            this.ckbPrintersSelectAll = new CheckBox();
            this.lvwPrinters = new ListView();
            this.colPrinterName = new ColumnHeader();
            this.SoftwareTab = new RibbonTab();
            this.lblSoftwareDescription = new Label();
            this.ckbSoftwareSelectAll = new CheckBox();
            this.lvwSoftware = new ListView();
            this.colSoftwareName = new ColumnHeader();
            this.DrivesTab = new RibbonTab();
            this.lblDrivesDescription = new Label();
            this.ckbDrivesSelectAll = new CheckBox();
            this.lvwDrives = new ListView();
            this.colDrivesName = new ColumnHeader();
            this.RegistrationTab = new RibbonTab();
            this.RegistrationHiddenInfoField = new Label();
            this.lblOwnerDescription = new Label();
            this.txtRegisteredOwner = new TextBox();
            this.lblRegisteredOwner = new Label();
            this.txtRegisteredOrganization = new TextBox();
            this.lblRegisteredOrganization = new Label();
            this.picOwner = new PictureBox();
            this.timer1 = new Timer(this.components);
            this.pnlAnalyseInformations.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.ContextMenuControl.SuspendLayout();
            this.DesktopAndStartmenuTab.SuspendLayout();
            this.ControlPanelTab.SuspendLayout();
            this.ViewTab.SuspendLayout();
            this.WindowsExplorerTab.SuspendLayout();
            this.NetworkTab.SuspendLayout();
            this.PrinterTab.SuspendLayout();
            this.SoftwareTab.SuspendLayout();
            this.DrivesTab.SuspendLayout();
            this.RegistrationTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picOwner)).BeginInit();
            this.SuspendLayout();
            // 
            // cptSystemSettings
            // 
            this.cptSystemSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cptSystemSettings.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.cptSystemSettings.HeaderStyle = default(CaptionHeaderStyle);
            this.cptSystemSettings.Location = new Point(4, 5);
            this.cptSystemSettings.Name = "cptSystemSettings";
            this.cptSystemSettings.Size = new Size(716, 22);
            this.cptSystemSettings.TabIndex = 7;
            this.cptSystemSettings.Text = "System settings";
            // 
            // pnlAnalyseInformations
            // 
            this.pnlAnalyseInformations.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlAnalyseInformations.BackColor = Color.WhiteSmoke;
            this.pnlAnalyseInformations.BottomBorderSize = 1;
            this.pnlAnalyseInformations.Controls.Add(this.ResetChanges);
            this.pnlAnalyseInformations.Controls.Add(this.ApplySettings);
            this.pnlAnalyseInformations.Controls.Add(this.DefaultSettings);
            this.pnlAnalyseInformations.Controls.Add(this.ckbCreateWindowsRestorePoint);
            this.pnlAnalyseInformations.Controls.Add(this.tabControl1);
            this.pnlAnalyseInformations.LeftBorderSize = 1;
            this.pnlAnalyseInformations.Location = new Point(4, 28);
            this.pnlAnalyseInformations.Name = "pnlAnalyseInformations";
            this.pnlAnalyseInformations.RightBorderSize = 1;
            this.pnlAnalyseInformations.Size = new Size(716, 458);
            this.pnlAnalyseInformations.TabIndex = 8;
            this.pnlAnalyseInformations.TopBorderSize = 1;
            // 
            // ResetChanges
            // 
            this.ResetChanges.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ResetChanges.Cursor = Cursors.Hand;
            this.ResetChanges.Enabled = false;
            this.ResetChanges.Location = new Point(630, 396);
            this.ResetChanges.Name = "ResetChanges";
            this.ResetChanges.Size = new Size(74, 55);
            this.ResetChanges.TabIndex = 65;
            this.ResetChanges.Text = "Reset Changes";
            this.ResetChanges.Click += new EventHandler(this.ResetChanges_Click);
            // 
            // ApplySettings
            // 
            this.ApplySettings.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ApplySettings.Cursor = Cursors.Hand;
            this.ApplySettings.Enabled = false;
            this.ApplySettings.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ApplySettings.Location = new Point(246, 396);
            this.ApplySettings.Name = "ApplySettings";
            this.ApplySettings.Size = new Size(379, 55);
            this.ApplySettings.TabIndex = 63;
            this.ApplySettings.Tag = "";
            this.ApplySettings.Text = "» Apply Settings »";
            this.ApplySettings.UseCompatibleTextRendering = true;
            this.ApplySettings.Click += new EventHandler(this.ApplySettings_Click);
            // 
            // DefaultSettings
            // 
            this.DefaultSettings.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.DefaultSettings.Cursor = Cursors.Hand;
            this.DefaultSettings.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.DefaultSettings.Location = new Point(11, 396);
            this.DefaultSettings.Name = "DefaultSettings";
            this.DefaultSettings.Size = new Size(229, 55);
            this.DefaultSettings.TabIndex = 64;
            this.DefaultSettings.Text = "» Default Settings »";
            this.DefaultSettings.Click += new EventHandler(this.DefaultSettings_Click);
            // 
            // ckbCreateWindowsRestorePoint
            // 
            this.ckbCreateWindowsRestorePoint.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ckbCreateWindowsRestorePoint.AutoSize = true;
            this.ckbCreateWindowsRestorePoint.Checked = true;
            this.ckbCreateWindowsRestorePoint.CheckState = CheckState.Checked;
            this.ckbCreateWindowsRestorePoint.Location = new Point(246, 378);
            this.ckbCreateWindowsRestorePoint.Name = "ckbCreateWindowsRestorePoint";
            this.ckbCreateWindowsRestorePoint.Size = new Size(80, 17);
            this.ckbCreateWindowsRestorePoint.TabIndex = 66;
            this.ckbCreateWindowsRestorePoint.Text = "checkBox1";
            this.ckbCreateWindowsRestorePoint.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.ContextMenuStrip = this.ContextMenuControl;
            this.tabControl1.Controls.Add(this.DesktopAndStartmenuTab);
            this.tabControl1.Controls.Add(this.ControlPanelTab);
            this.tabControl1.Controls.Add(this.ViewTab);
            this.tabControl1.Controls.Add(this.WindowsExplorerTab);
            this.tabControl1.Controls.Add(this.NetworkTab);
            this.tabControl1.Controls.Add(this.PrinterTab);
            this.tabControl1.Controls.Add(this.SoftwareTab);
            this.tabControl1.Controls.Add(this.DrivesTab);
            this.tabControl1.Controls.Add(this.RegistrationTab);
            this.tabControl1.ItemSize = new Size(140, 18);
            this.tabControl1.Location = new Point(0, 10);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(716, 366);
            this.tabControl1.TabIndex = 62;
            this.tabControl1.Selected += new TabControlEventHandler(this.tabControl1_Selected);
            // 
            // ContextMenuControl
            // 
            this.ContextMenuControl.Items.AddRange(new ToolStripItem[] {
            this.SelectAll,
            this.UnselectAll,
            this.mnuSplitter,
            this.mnuViewLargeSymbols,
            this.mnuViewSmallSymbols,
            this.mnuViewList,
            this.mnuViewDetails,
            this.toolStripMenuItem1,
            this.mnuUpdate});
            this.ContextMenuControl.Name = "contextMenuStrip1";
            this.ContextMenuControl.Size = new Size(177, 170);
            // 
            // SelectAll
            // 
            this.SelectAll.Name = "SelectAll";
            this.SelectAll.ShortcutKeys = Keys.A | Keys.Control;
            this.SelectAll.Size = new Size(176, 22);
            this.SelectAll.Text = "Select all";
            this.SelectAll.Click += new EventHandler(this.SelectAll_Click);
            // 
            // UnselectAll
            // 
            this.UnselectAll.Name = "UnselectAll";
            this.UnselectAll.ShortcutKeys = Keys.U | Keys.Control;
            this.UnselectAll.Size = new Size(176, 22);
            this.UnselectAll.Text = "Unselect all";
            this.UnselectAll.Click += new EventHandler(this.UnselectAll_Click);
            // 
            // mnuSplitter
            // 
            this.mnuSplitter.Name = "mnuSplitter";
            this.mnuSplitter.Size = new Size(173, 6);
            // 
            // mnuViewLargeSymbols
            // 
            this.mnuViewLargeSymbols.Name = "mnuViewLargeSymbols";
            this.mnuViewLargeSymbols.Size = new Size(176, 22);
            this.mnuViewLargeSymbols.Text = "Large symbols";
            this.mnuViewLargeSymbols.Click += new EventHandler(this.mnuLargeSymbols_Click);
            // 
            // mnuViewSmallSymbols
            // 
            this.mnuViewSmallSymbols.Name = "mnuViewSmallSymbols";
            this.mnuViewSmallSymbols.Size = new Size(176, 22);
            this.mnuViewSmallSymbols.Text = "Small symbols";
            this.mnuViewSmallSymbols.Click += new EventHandler(this.mnuViewSmallSymbols_Click);
            // 
            // mnuViewList
            // 
            this.mnuViewList.Name = "mnuViewList";
            this.mnuViewList.Size = new Size(176, 22);
            this.mnuViewList.Text = "List";
            this.mnuViewList.Click += new EventHandler(this.mnuViewList_Click);
            // 
            // mnuViewDetails
            // 
            this.mnuViewDetails.Name = "mnuViewDetails";
            this.mnuViewDetails.Size = new Size(176, 22);
            this.mnuViewDetails.Text = "Details";
            this.mnuViewDetails.Click += new EventHandler(this.mnuViewDetails_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(173, 6);
            // 
            // mnuUpdate
            // 
            this.mnuUpdate.Image = Properties.Resources.refresh_16;
            this.mnuUpdate.Name = "mnuUpdate";
            this.mnuUpdate.ShortcutKeys = Keys.F5;
            this.mnuUpdate.Size = new Size(176, 22);
            this.mnuUpdate.Text = "Update";
            this.mnuUpdate.Click += new EventHandler(this.mnuUpdate_Click);
            // 
            // DesktopAndStartmenuTab
            // 
            this.DesktopAndStartmenuTab.Controls.Add(this.lblDesktopDescription);
            this.DesktopAndStartmenuTab.Controls.Add(this.ckbDesktopSelectAll);
            this.DesktopAndStartmenuTab.Controls.Add(this.lvwDesktop);
            this.DesktopAndStartmenuTab.Location = new Point(4, 22);
            this.DesktopAndStartmenuTab.Name = "DesktopAndStartmenuTab";
            this.DesktopAndStartmenuTab.Padding = new Padding(3);
            this.DesktopAndStartmenuTab.Size = new Size(708, 340);
            this.DesktopAndStartmenuTab.TabIndex = 0;
            this.DesktopAndStartmenuTab.Text = "Desktop & Start menu";
            this.DesktopAndStartmenuTab.UseVisualStyleBackColor = true;
            // 
            // lblDesktopDescription
            // 
            this.lblDesktopDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDesktopDescription.AutoEllipsis = true;
            this.lblDesktopDescription.Location = new Point(10, 8);
            this.lblDesktopDescription.Name = "lblDesktopDescription";
            this.lblDesktopDescription.Size = new Size(695, 29);
            this.lblDesktopDescription.TabIndex = 6;
            this.lblDesktopDescription.Text = "label1";
            // 
            // ckbDesktopSelectAll
            // 
            this.ckbDesktopSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ckbDesktopSelectAll.AutoSize = true;
            this.ckbDesktopSelectAll.FlatStyle = FlatStyle.System;
            this.ckbDesktopSelectAll.Location = new Point(15, 313);
            this.ckbDesktopSelectAll.Name = "ckbDesktopSelectAll";
            this.ckbDesktopSelectAll.Size = new Size(76, 18);
            this.ckbDesktopSelectAll.TabIndex = 5;
            this.ckbDesktopSelectAll.Text = "Select All";
            this.ckbDesktopSelectAll.Click += new EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lvwDesktop
            // 
            this.lvwDesktop.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvwDesktop.BorderStyle = BorderStyle.FixedSingle;
            this.lvwDesktop.CheckBoxes = true;
            this.lvwDesktop.Columns.AddRange(new ColumnHeader[] {
            this.colDesktopName});
            this.lvwDesktop.ContextMenuStrip = this.ContextMenuControl;
            this.lvwDesktop.FullRowSelect = true;
            this.lvwDesktop.Location = new Point(10, 40);
            this.lvwDesktop.Name = "lvwDesktop";
            this.lvwDesktop.Size = new Size(696, 269);
            this.lvwDesktop.TabIndex = 4;
            this.lvwDesktop.UseCompatibleStateImageBehavior = false;
            this.lvwDesktop.View = View.Details;
            this.lvwDesktop.ItemCheck += new ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwDesktop.ColumnClick += new ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwDesktop.MouseHover += new EventHandler(this.ListView_MouseHover);
            // 
            // colDesktopName
            // 
            this.colDesktopName.Text = "Name";
            this.colDesktopName.Width = 700;
            // 
            // ControlPanelTab
            // 
            this.ControlPanelTab.Controls.Add(this.ckbControlPanelSelectAll);
            this.ControlPanelTab.Controls.Add(this.lblControlPanelDescription);
            this.ControlPanelTab.Controls.Add(this.lvwControlPanel);
            this.ControlPanelTab.Location = new Point(4, 22);
            this.ControlPanelTab.Name = "ControlPanelTab";
            this.ControlPanelTab.Padding = new Padding(3);
            this.ControlPanelTab.Size = new Size(708, 340);
            this.ControlPanelTab.TabIndex = 1;
            this.ControlPanelTab.Text = "Control Panel";
            this.ControlPanelTab.UseVisualStyleBackColor = true;
            // 
            // ckbControlPanelSelectAll
            // 
            this.ckbControlPanelSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ckbControlPanelSelectAll.AutoSize = true;
            this.ckbControlPanelSelectAll.FlatStyle = FlatStyle.System;
            this.ckbControlPanelSelectAll.Location = new Point(15, 313);
            this.ckbControlPanelSelectAll.Name = "ckbControlPanelSelectAll";
            this.ckbControlPanelSelectAll.Size = new Size(86, 18);
            this.ckbControlPanelSelectAll.TabIndex = 12;
            this.ckbControlPanelSelectAll.Text = "checkBox1";
            this.ckbControlPanelSelectAll.Click += new EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lblControlPanelDescription
            // 
            this.lblControlPanelDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblControlPanelDescription.AutoEllipsis = true;
            this.lblControlPanelDescription.Location = new Point(10, 8);
            this.lblControlPanelDescription.Name = "lblControlPanelDescription";
            this.lblControlPanelDescription.Size = new Size(695, 29);
            this.lblControlPanelDescription.TabIndex = 10;
            this.lblControlPanelDescription.Text = "label1";
            // 
            // lvwControlPanel
            // 
            this.lvwControlPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvwControlPanel.BorderStyle = BorderStyle.FixedSingle;
            this.lvwControlPanel.CheckBoxes = true;
            this.lvwControlPanel.Columns.AddRange(new ColumnHeader[] {
            this.HeaderAppletName,
            this.HeaderDescription});
            this.lvwControlPanel.ContextMenuStrip = this.ContextMenuControl;
            this.lvwControlPanel.FullRowSelect = true;
            this.lvwControlPanel.LargeImageList = this.largeImages;
            this.lvwControlPanel.Location = new Point(10, 40);
            this.lvwControlPanel.Name = "lvwControlPanel";
            this.lvwControlPanel.Size = new Size(696, 269);
            this.lvwControlPanel.SmallImageList = this.smallImages;
            this.lvwControlPanel.TabIndex = 8;
            this.lvwControlPanel.UseCompatibleStateImageBehavior = false;
            this.lvwControlPanel.View = View.Details;
            this.lvwControlPanel.ItemCheck += new ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwControlPanel.ColumnClick += new ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwControlPanel.MouseHover += new EventHandler(this.ListView_MouseHover);
            // 
            // HeaderAppletName
            // 
            this.HeaderAppletName.Text = "Name";
            this.HeaderAppletName.Width = 280;
            // 
            // HeaderDescription
            // 
            this.HeaderDescription.Text = "Description";
            this.HeaderDescription.Width = 450;
            // 
            // largeImages
            // 
            this.largeImages.ColorDepth = ColorDepth.Depth32Bit;
            this.largeImages.ImageSize = new Size(48, 48);
            this.largeImages.TransparentColor = Color.Transparent;
            // 
            // smallImages
            // 
            this.smallImages.ColorDepth = ColorDepth.Depth32Bit;
            this.smallImages.ImageSize = new Size(16, 16);
            this.smallImages.TransparentColor = Color.Transparent;
            // 
            // ViewTab
            // 
            this.ViewTab.Controls.Add(this.lblViewDescription);
            this.ViewTab.Controls.Add(this.ckbViewSelectAll);
            this.ViewTab.Controls.Add(this.lvwView);
            this.ViewTab.Location = new Point(4, 22);
            this.ViewTab.Name = "ViewTab";
            this.ViewTab.Padding = new Padding(3);
            this.ViewTab.Size = new Size(708, 340);
            this.ViewTab.TabIndex = 2;
            this.ViewTab.Text = "View";
            this.ViewTab.UseVisualStyleBackColor = true;
            // 
            // lblViewDescription
            // 
            this.lblViewDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblViewDescription.AutoEllipsis = true;
            this.lblViewDescription.Location = new Point(10, 8);
            this.lblViewDescription.Name = "lblViewDescription";
            this.lblViewDescription.Size = new Size(695, 29);
            this.lblViewDescription.TabIndex = 10;
            this.lblViewDescription.Text = "label1";
            // 
            // ckbViewSelectAll
            // 
            this.ckbViewSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ckbViewSelectAll.AutoSize = true;
            this.ckbViewSelectAll.FlatStyle = FlatStyle.System;
            this.ckbViewSelectAll.Location = new Point(15, 313);
            this.ckbViewSelectAll.Name = "ckbViewSelectAll";
            this.ckbViewSelectAll.Size = new Size(128, 18);
            this.ckbViewSelectAll.TabIndex = 9;
            this.ckbViewSelectAll.Text = "ckbContentSelectAll";
            this.ckbViewSelectAll.Click += new EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lvwView
            // 
            this.lvwView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvwView.BorderStyle = BorderStyle.FixedSingle;
            this.lvwView.CheckBoxes = true;
            this.lvwView.Columns.AddRange(new ColumnHeader[] {
            this.colViewName});
            this.lvwView.ContextMenuStrip = this.ContextMenuControl;
            this.lvwView.FullRowSelect = true;
            this.lvwView.Location = new Point(10, 40);
            this.lvwView.Name = "lvwView";
            this.lvwView.Size = new Size(696, 269);
            this.lvwView.TabIndex = 8;
            this.lvwView.UseCompatibleStateImageBehavior = false;
            this.lvwView.View = View.Details;
            this.lvwView.ItemCheck += new ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwView.ColumnClick += new ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwView.MouseHover += new EventHandler(this.ListView_MouseHover);
            // 
            // colViewName
            // 
            this.colViewName.Text = "Name";
            this.colViewName.Width = 700;
            // 
            // WindowsExplorerTab
            // 
            this.WindowsExplorerTab.Controls.Add(this.lblWinExplorerDescription);
            this.WindowsExplorerTab.Controls.Add(this.ckbWinExplorerSelectAll);
            this.WindowsExplorerTab.Controls.Add(this.lvwWinExplorer);
            this.WindowsExplorerTab.Location = new Point(4, 22);
            this.WindowsExplorerTab.Name = "WindowsExplorerTab";
            this.WindowsExplorerTab.Padding = new Padding(3);
            this.WindowsExplorerTab.Size = new Size(708, 340);
            this.WindowsExplorerTab.TabIndex = 3;
            this.WindowsExplorerTab.Text = "Windows Explorer";
            this.WindowsExplorerTab.UseVisualStyleBackColor = true;
            // 
            // lblWinExplorerDescription
            // 
            this.lblWinExplorerDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblWinExplorerDescription.AutoEllipsis = true;
            this.lblWinExplorerDescription.Location = new Point(10, 8);
            this.lblWinExplorerDescription.Name = "lblWinExplorerDescription";
            this.lblWinExplorerDescription.Size = new Size(695, 29);
            this.lblWinExplorerDescription.TabIndex = 10;
            this.lblWinExplorerDescription.Text = "label1";
            // 
            // ckbWinExplorerSelectAll
            // 
            this.ckbWinExplorerSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ckbWinExplorerSelectAll.AutoSize = true;
            this.ckbWinExplorerSelectAll.FlatStyle = FlatStyle.System;
            this.ckbWinExplorerSelectAll.Location = new Point(15, 313);
            this.ckbWinExplorerSelectAll.Name = "ckbWinExplorerSelectAll";
            this.ckbWinExplorerSelectAll.Size = new Size(86, 18);
            this.ckbWinExplorerSelectAll.TabIndex = 9;
            this.ckbWinExplorerSelectAll.Text = "checkBox1";
            this.ckbWinExplorerSelectAll.Click += new EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lvwWinExplorer
            // 
            this.lvwWinExplorer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvwWinExplorer.BorderStyle = BorderStyle.FixedSingle;
            this.lvwWinExplorer.CheckBoxes = true;
            this.lvwWinExplorer.Columns.AddRange(new ColumnHeader[] {
            this.colExplorerName});
            this.lvwWinExplorer.ContextMenuStrip = this.ContextMenuControl;
            this.lvwWinExplorer.FullRowSelect = true;
            this.lvwWinExplorer.Location = new Point(10, 40);
            this.lvwWinExplorer.Name = "lvwWinExplorer";
            this.lvwWinExplorer.Size = new Size(696, 269);
            this.lvwWinExplorer.TabIndex = 8;
            this.lvwWinExplorer.UseCompatibleStateImageBehavior = false;
            this.lvwWinExplorer.View = View.Details;
            this.lvwWinExplorer.ItemCheck += new ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwWinExplorer.ColumnClick += new ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwWinExplorer.MouseHover += new EventHandler(this.ListView_MouseHover);
            // 
            // colExplorerName
            // 
            this.colExplorerName.Text = "Name";
            this.colExplorerName.Width = 700;
            // 
            // NetworkTab
            // 
            this.NetworkTab.Controls.Add(this.lblNetworkDescription);
            this.NetworkTab.Controls.Add(this.ckbNetworkSelectAll);
            this.NetworkTab.Controls.Add(this.lvwNetwork);
            this.NetworkTab.Location = new Point(4, 22);
            this.NetworkTab.Name = "NetworkTab";
            this.NetworkTab.Padding = new Padding(3);
            this.NetworkTab.Size = new Size(708, 340);
            this.NetworkTab.TabIndex = 4;
            this.NetworkTab.Text = "Network";
            this.NetworkTab.UseVisualStyleBackColor = true;
            // 
            // lblNetworkDescription
            // 
            this.lblNetworkDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblNetworkDescription.AutoEllipsis = true;
            this.lblNetworkDescription.Location = new Point(10, 8);
            this.lblNetworkDescription.Name = "lblNetworkDescription";
            this.lblNetworkDescription.Size = new Size(695, 29);
            this.lblNetworkDescription.TabIndex = 10;
            this.lblNetworkDescription.Text = "label1";
            // 
            // ckbNetworkSelectAll
            // 
            this.ckbNetworkSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ckbNetworkSelectAll.AutoSize = true;
            this.ckbNetworkSelectAll.FlatStyle = FlatStyle.System;
            this.ckbNetworkSelectAll.Location = new Point(15, 313);
            this.ckbNetworkSelectAll.Name = "ckbNetworkSelectAll";
            this.ckbNetworkSelectAll.Size = new Size(86, 18);
            this.ckbNetworkSelectAll.TabIndex = 9;
            this.ckbNetworkSelectAll.Text = "checkBox1";
            this.ckbNetworkSelectAll.Click += new EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lvwNetwork
            // 
            this.lvwNetwork.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvwNetwork.BorderStyle = BorderStyle.FixedSingle;
            this.lvwNetwork.CheckBoxes = true;
            this.lvwNetwork.Columns.AddRange(new ColumnHeader[] {
            this.colNetworkName});
            this.lvwNetwork.ContextMenuStrip = this.ContextMenuControl;
            this.lvwNetwork.FullRowSelect = true;
            this.lvwNetwork.Location = new Point(10, 40);
            this.lvwNetwork.Name = "lvwNetwork";
            this.lvwNetwork.Size = new Size(696, 269);
            this.lvwNetwork.TabIndex = 8;
            this.lvwNetwork.UseCompatibleStateImageBehavior = false;
            this.lvwNetwork.View = View.Details;
            this.lvwNetwork.ItemCheck += new ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwNetwork.ColumnClick += new ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwNetwork.MouseHover += new EventHandler(this.ListView_MouseHover);
            // 
            // colNetworkName
            // 
            this.colNetworkName.Text = "Name";
            this.colNetworkName.Width = 700;
            // 
            // PrinterTab
            // 
            this.PrinterTab.Controls.Add(this.lblPrintersDescription);
            this.PrinterTab.Controls.Add(this.ckbPrintersSelectAll);
            this.PrinterTab.Controls.Add(this.lvwPrinters);
            this.PrinterTab.Location = new Point(4, 22);
            this.PrinterTab.Name = "PrinterTab";
            this.PrinterTab.Padding = new Padding(3);
            this.PrinterTab.Size = new Size(708, 340);
            this.PrinterTab.TabIndex = 5;
            this.PrinterTab.Text = "Printer";
            this.PrinterTab.UseVisualStyleBackColor = true;
            // 
            // lblPrintersDescription
            // 
            this.lblPrintersDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblPrintersDescription.AutoEllipsis = true;
            this.lblPrintersDescription.Location = new Point(10, 8);
            this.lblPrintersDescription.Name = "lblPrintersDescription";
            this.lblPrintersDescription.Size = new Size(695, 29);
            this.lblPrintersDescription.TabIndex = 10;
            this.lblPrintersDescription.Text = "label1";
            // 
            // ckbPrintersSelectAll
            // 
            this.ckbPrintersSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ckbPrintersSelectAll.AutoSize = true;
            this.ckbPrintersSelectAll.FlatStyle = FlatStyle.System;
            this.ckbPrintersSelectAll.Location = new Point(15, 313);
            this.ckbPrintersSelectAll.Name = "ckbPrintersSelectAll";
            this.ckbPrintersSelectAll.Size = new Size(86, 18);
            this.ckbPrintersSelectAll.TabIndex = 9;
            this.ckbPrintersSelectAll.Text = "checkBox1";
            this.ckbPrintersSelectAll.Click += new EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lvwPrinters
            // 
            this.lvwPrinters.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvwPrinters.BorderStyle = BorderStyle.FixedSingle;
            this.lvwPrinters.CheckBoxes = true;
            this.lvwPrinters.Columns.AddRange(new ColumnHeader[] {
            this.colPrinterName});
            this.lvwPrinters.ContextMenuStrip = this.ContextMenuControl;
            this.lvwPrinters.FullRowSelect = true;
            this.lvwPrinters.Location = new Point(10, 40);
            this.lvwPrinters.Name = "lvwPrinters";
            this.lvwPrinters.Size = new Size(696, 269);
            this.lvwPrinters.TabIndex = 8;
            this.lvwPrinters.UseCompatibleStateImageBehavior = false;
            this.lvwPrinters.View = View.Details;
            this.lvwPrinters.ItemCheck += new ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwPrinters.ColumnClick += new ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwPrinters.MouseHover += new EventHandler(this.ListView_MouseHover);
            // 
            // colPrinterName
            // 
            this.colPrinterName.Text = "Name";
            this.colPrinterName.Width = 700;
            // 
            // SoftwareTab
            // 
            this.SoftwareTab.Controls.Add(this.lblSoftwareDescription);
            this.SoftwareTab.Controls.Add(this.ckbSoftwareSelectAll);
            this.SoftwareTab.Controls.Add(this.lvwSoftware);
            this.SoftwareTab.Location = new Point(4, 22);
            this.SoftwareTab.Name = "SoftwareTab";
            this.SoftwareTab.Padding = new Padding(3);
            this.SoftwareTab.Size = new Size(708, 340);
            this.SoftwareTab.TabIndex = 6;
            this.SoftwareTab.Text = "Software";
            this.SoftwareTab.UseVisualStyleBackColor = true;
            // 
            // lblSoftwareDescription
            // 
            this.lblSoftwareDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSoftwareDescription.AutoEllipsis = true;
            this.lblSoftwareDescription.Location = new Point(10, 8);
            this.lblSoftwareDescription.Name = "lblSoftwareDescription";
            this.lblSoftwareDescription.Size = new Size(695, 29);
            this.lblSoftwareDescription.TabIndex = 14;
            this.lblSoftwareDescription.Text = "label1";
            // 
            // ckbSoftwareSelectAll
            // 
            this.ckbSoftwareSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ckbSoftwareSelectAll.AutoSize = true;
            this.ckbSoftwareSelectAll.FlatStyle = FlatStyle.System;
            this.ckbSoftwareSelectAll.Location = new Point(15, 313);
            this.ckbSoftwareSelectAll.Name = "ckbSoftwareSelectAll";
            this.ckbSoftwareSelectAll.Size = new Size(86, 18);
            this.ckbSoftwareSelectAll.TabIndex = 13;
            this.ckbSoftwareSelectAll.Text = "checkBox1";
            this.ckbSoftwareSelectAll.Click += new EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lvwSoftware
            // 
            this.lvwSoftware.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvwSoftware.BorderStyle = BorderStyle.FixedSingle;
            this.lvwSoftware.CheckBoxes = true;
            this.lvwSoftware.Columns.AddRange(new ColumnHeader[] {
            this.colSoftwareName});
            this.lvwSoftware.ContextMenuStrip = this.ContextMenuControl;
            this.lvwSoftware.FullRowSelect = true;
            this.lvwSoftware.Location = new Point(10, 40);
            this.lvwSoftware.Name = "lvwSoftware";
            this.lvwSoftware.Size = new Size(696, 269);
            this.lvwSoftware.TabIndex = 12;
            this.lvwSoftware.UseCompatibleStateImageBehavior = false;
            this.lvwSoftware.View = View.Details;
            this.lvwSoftware.ItemCheck += new ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwSoftware.ColumnClick += new ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwSoftware.MouseHover += new EventHandler(this.ListView_MouseHover);
            // 
            // colSoftwareName
            // 
            this.colSoftwareName.Text = "Name";
            this.colSoftwareName.Width = 700;
            // 
            // DrivesTab
            // 
            this.DrivesTab.Controls.Add(this.lblDrivesDescription);
            this.DrivesTab.Controls.Add(this.ckbDrivesSelectAll);
            this.DrivesTab.Controls.Add(this.lvwDrives);
            this.DrivesTab.Location = new Point(4, 22);
            this.DrivesTab.Name = "DrivesTab";
            this.DrivesTab.Size = new Size(708, 340);
            this.DrivesTab.TabIndex = 7;
            this.DrivesTab.Text = "Drives";
            this.DrivesTab.UseVisualStyleBackColor = true;
            // 
            // lblDrivesDescription
            // 
            this.lblDrivesDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDrivesDescription.AutoEllipsis = true;
            this.lblDrivesDescription.Location = new Point(10, 8);
            this.lblDrivesDescription.Name = "lblDrivesDescription";
            this.lblDrivesDescription.Size = new Size(695, 29);
            this.lblDrivesDescription.TabIndex = 10;
            this.lblDrivesDescription.Text = "label1";
            // 
            // ckbDrivesSelectAll
            // 
            this.ckbDrivesSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ckbDrivesSelectAll.AutoSize = true;
            this.ckbDrivesSelectAll.FlatStyle = FlatStyle.System;
            this.ckbDrivesSelectAll.Location = new Point(15, 313);
            this.ckbDrivesSelectAll.Name = "ckbDrivesSelectAll";
            this.ckbDrivesSelectAll.Size = new Size(76, 18);
            this.ckbDrivesSelectAll.TabIndex = 9;
            this.ckbDrivesSelectAll.Text = "Select All";
            this.ckbDrivesSelectAll.Click += new EventHandler(this.SelectAllCheckBox_Click);
            // 
            // lvwDrives
            // 
            this.lvwDrives.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvwDrives.BorderStyle = BorderStyle.FixedSingle;
            this.lvwDrives.CheckBoxes = true;
            this.lvwDrives.Columns.AddRange(new ColumnHeader[] {
            this.colDrivesName});
            this.lvwDrives.FullRowSelect = true;
            this.lvwDrives.Location = new Point(10, 40);
            this.lvwDrives.Name = "lvwDrives";
            this.lvwDrives.Size = new Size(696, 269);
            this.lvwDrives.Sorting = SortOrder.Ascending;
            this.lvwDrives.TabIndex = 8;
            this.lvwDrives.UseCompatibleStateImageBehavior = false;
            this.lvwDrives.View = View.Details;
            this.lvwDrives.ItemCheck += new ItemCheckEventHandler(this.ListView_ItemCheck);
            this.lvwDrives.ColumnClick += new ColumnClickEventHandler(this.ListView_ColumnClick);
            this.lvwDrives.MouseHover += new EventHandler(this.ListView_MouseHover);
            // 
            // colDrivesName
            // 
            this.colDrivesName.Text = "Name";
            this.colDrivesName.Width = 700;
            // 
            // RegistrationTab
            // 
            this.RegistrationTab.Controls.Add(this.RegistrationHiddenInfoField);
            this.RegistrationTab.Controls.Add(this.lblOwnerDescription);
            this.RegistrationTab.Controls.Add(this.txtRegisteredOwner);
            this.RegistrationTab.Controls.Add(this.lblRegisteredOwner);
            this.RegistrationTab.Controls.Add(this.txtRegisteredOrganization);
            this.RegistrationTab.Controls.Add(this.lblRegisteredOrganization);
            this.RegistrationTab.Controls.Add(this.picOwner);
            this.RegistrationTab.Location = new Point(4, 22);
            this.RegistrationTab.Name = "RegistrationTab";
            this.RegistrationTab.Size = new Size(708, 340);
            this.RegistrationTab.TabIndex = 8;
            this.RegistrationTab.Text = "Registration";
            this.RegistrationTab.UseVisualStyleBackColor = true;
            // 
            // RegistrationHiddenInfoField
            // 
            this.RegistrationHiddenInfoField.AutoSize = true;
            this.RegistrationHiddenInfoField.Location = new Point(53, 146);
            this.RegistrationHiddenInfoField.Name = "RegistrationHiddenInfoField";
            this.RegistrationHiddenInfoField.Size = new Size(81, 13);
            this.RegistrationHiddenInfoField.TabIndex = 16;
            this.RegistrationHiddenInfoField.Text = "HiddenInfoField";
            this.RegistrationHiddenInfoField.Visible = false;
            // 
            // lblOwnerDescription
            // 
            this.lblOwnerDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblOwnerDescription.Location = new Point(53, 8);
            this.lblOwnerDescription.Name = "lblOwnerDescription";
            this.lblOwnerDescription.Size = new Size(536, 32);
            this.lblOwnerDescription.TabIndex = 15;
            this.lblOwnerDescription.Text = "label1";
            // 
            // txtRegisteredOwner
            // 
            this.txtRegisteredOwner.Location = new Point(53, 70);
            this.txtRegisteredOwner.Name = "txtRegisteredOwner";
            this.txtRegisteredOwner.Size = new Size(184, 20);
            this.txtRegisteredOwner.TabIndex = 1;
            this.txtRegisteredOwner.Leave += new EventHandler(this.TextBox_Leave);
            // 
            // lblRegisteredOwner
            // 
            this.lblRegisteredOwner.AutoSize = true;
            this.lblRegisteredOwner.Location = new Point(53, 54);
            this.lblRegisteredOwner.Name = "lblRegisteredOwner";
            this.lblRegisteredOwner.Size = new Size(92, 13);
            this.lblRegisteredOwner.TabIndex = 13;
            this.lblRegisteredOwner.Text = "Registered Owner";
            // 
            // txtRegisteredOrganization
            // 
            this.txtRegisteredOrganization.Location = new Point(53, 110);
            this.txtRegisteredOrganization.Name = "txtRegisteredOrganization";
            this.txtRegisteredOrganization.Size = new Size(184, 20);
            this.txtRegisteredOrganization.TabIndex = 2;
            this.txtRegisteredOrganization.Leave += new EventHandler(this.TextBox_Leave);
            // 
            // lblRegisteredOrganization
            // 
            this.lblRegisteredOrganization.AutoSize = true;
            this.lblRegisteredOrganization.Location = new Point(53, 94);
            this.lblRegisteredOrganization.Name = "lblRegisteredOrganization";
            this.lblRegisteredOrganization.Size = new Size(120, 13);
            this.lblRegisteredOrganization.TabIndex = 12;
            this.lblRegisteredOrganization.Text = "Registered Organization";
            // 
            // picOwner
            // 
            this.picOwner.Image = ((Image)(resources.GetObject("picOwner.Image")));
            this.picOwner.Location = new Point(5, 6);
            this.picOwner.Name = "picOwner";
            this.picOwner.Size = new Size(32, 32);
            this.picOwner.TabIndex = 14;
            this.picOwner.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // ControlPanelControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cptSystemSettings);
            this.Controls.Add(this.pnlAnalyseInformations);
            this.Name = "ControlPanelControl";
            this.Size = new Size(725, 491);
            this.Load += new EventHandler(this.ControlPanelControl_Load);
            this.pnlAnalyseInformations.ResumeLayout(false);
            this.pnlAnalyseInformations.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ContextMenuControl.ResumeLayout(false);
            this.DesktopAndStartmenuTab.ResumeLayout(false);
            this.DesktopAndStartmenuTab.PerformLayout();
            this.ControlPanelTab.ResumeLayout(false);
            this.ControlPanelTab.PerformLayout();
            this.ViewTab.ResumeLayout(false);
            this.ViewTab.PerformLayout();
            this.WindowsExplorerTab.ResumeLayout(false);
            this.WindowsExplorerTab.PerformLayout();
            this.NetworkTab.ResumeLayout(false);
            this.NetworkTab.PerformLayout();
            this.PrinterTab.ResumeLayout(false);
            this.PrinterTab.PerformLayout();
            this.SoftwareTab.ResumeLayout(false);
            this.SoftwareTab.PerformLayout();
            this.DrivesTab.ResumeLayout(false);
            this.DrivesTab.PerformLayout();
            this.RegistrationTab.ResumeLayout(false);
            this.RegistrationTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picOwner)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region priv. variables

        /// <summary>
        /// Backing field for Changes. It stays null until the property is first read.
        /// </summary>
        private List<WinConfig> _changes;

        #endregion

        #region properties

        /// <summary>
        /// The list is created on first access, so it is never null. It holds each WinConfig whose
        /// state the user changed, each one at most once.
        /// </summary>
        private List<WinConfig> Changes
        {
            get
            {
                if (_changes == null)
                {
                    _changes = new List<WinConfig>();
                }
                return _changes;
            }
        }

        #endregion //properties

        #region constructors

        /// <summary>
        /// Parameterless constructor used by the designer. It has no frame and does not subscribe
        /// to events.
        /// </summary>
        private ControlPanelControl(): base(null)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance for the given frame.
        /// </summary>
        public ControlPanelControl(IFrame frame)
            : base(frame)
        {
            // This must run before the subscriptions and SetDefaultTexts below, because both touch
            // the controls it creates.
            InitializeComponent();
            // Texts are localized now and again on every culture change.
            Frame.CultureChanged += SetDefaultTexts;
            // A colour scheme change re-runs ThemeManager_SchemeChanged, which restyles the
            // background.
            Evrefen.Controls.Forms.Themes.ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;
            // The null sender skips the list rebuild at the end of SetDefaultTexts.
            SetDefaultTexts(null, null);
        }

        #endregion //constructors

        #region Default texts

        /// <summary>
        /// Replaces the designer placeholders with strings from Resources.strings. Every
        /// single-column list uses the same Name string, and every select-all box uses the same
        /// SelectAll string.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            cptSystemSettings.Text = Resources.strings.SystemSettings;
            DesktopAndStartmenuTab.Text = Resources.strings.DesktopAndStartmenuTab;
            ControlPanelTab.Text = Resources.strings.ControlPanelTab;
            ViewTab.Text = Resources.strings.ViewTab;
            WindowsExplorerTab.Text = Resources.strings.WindowsExplorerTab;
            NetworkTab.Text = Resources.strings.NetworkTab;
            PrinterTab.Text = Resources.strings.PrinterTab;
            SoftwareTab.Text = Resources.strings.SoftwareTab;
            DrivesTab.Text = Resources.strings.DrivesTab;
            RegistrationTab.Text = Resources.strings.RegistrationTab;

            // Only lvwControlPanel has these two column headers.
            HeaderAppletName.Text = Resources.strings.Name;
            HeaderDescription.Text = Resources.strings.Description;

            // These are the context-menu view modes and the refresh item.
            mnuViewDetails.Text = Resources.strings.Details;
            mnuViewList.Text = Resources.strings.List;
            mnuViewSmallSymbols.Text = Resources.strings.SmallSymbols;
            mnuViewLargeSymbols.Text = Resources.strings.LargeSymbols;
            mnuUpdate.Text = Resources.strings.Refresh;
            colDesktopName.Text = Resources.strings.Name;
            colDrivesName.Text = Resources.strings.Name;
            colExplorerName.Text = Resources.strings.Name;
            colNetworkName.Text = Resources.strings.Name;
            colPrinterName.Text = Resources.strings.Name;
            colSoftwareName.Text = Resources.strings.Name;
            colViewName.Text = Resources.strings.Name;
            SelectAll.Text = Resources.strings.SelectAll;
            UnselectAll.Text = Resources.strings.UnselectAll;
            // Button texts. Their enabled state is set separately by ResetControls.
            ApplySettings.Text = Resources.strings.ApplySettings;
            DefaultSettings.Text = Resources.strings.DefaultSettings;
            ResetChanges.Text = Resources.strings.ResetChanges;

            // Each tab's description label, and the select-all box under its list.
            lblDesktopDescription.Text = Resources.strings.DesktopDescription;
            ckbDesktopSelectAll.Text = Resources.strings.SelectAll;
            lblControlPanelDescription.Text = Resources.strings.ControlPanelDescription;
            ckbControlPanelSelectAll.Text = Resources.strings.SelectAll;
            lblWinExplorerDescription.Text = Resources.strings.WinExplorerDescription;
            ckbWinExplorerSelectAll.Text = Resources.strings.SelectAll;
            lblViewDescription.Text = Resources.strings.ViewDescription;
            ckbViewSelectAll.Text = Resources.strings.SelectAll;
            lblNetworkDescription.Text = Resources.strings.NetworkDescription;
            ckbNetworkSelectAll.Text = Resources.strings.SelectAll;
            lblPrintersDescription.Text = Resources.strings.PrintersDescription;
            ckbPrintersSelectAll.Text = Resources.strings.SelectAll;
            lblSoftwareDescription.Text = Resources.strings.SoftwareDescription;
            ckbSoftwareSelectAll.Text = Resources.strings.SelectAll;
            lblDrivesDescription.Text = Resources.strings.DrivesDescription;
            ckbDrivesSelectAll.Text = Resources.strings.SelectAll;
            // Texts of the Registration tab. The text boxes themselves are filled from the
            // registry, not here.
            lblOwnerDescription.Text = Resources.strings.OwnerDescription;
            lblRegisteredOrganization.Text = Resources.strings.RegisteredOrganization;
            lblRegisteredOwner.Text = Resources.strings.RegisteredOwner;
            // A null sender marks the call from the constructor, where the lists are not filled
            // yet. On a culture change the lists are rebuilt so item texts follow the new culture.
            if (sender != null)
            {
                // This runs synchronously rather than through the timer, and only the selected tab
                // is rebuilt.
                FillListViewContent(true);
            }
        }

        #endregion //Default texts

        #region event methods

        /// <summary>
        /// Sets up the sorters, the menu and the theme, and schedules the first fill of the
        /// selected tab.
        /// </summary>
        private void ControlPanelControl_Load(object sender, EventArgs e)
        {
            // A 1 ms interval makes the deferred fill start almost as soon as the message loop is
            // idle.
            timer1.Interval = 1;
            // Reload only starts the timer, so the fill runs after the rest of this handler has
            // attached the sorters and cleared the Registration flag.
            Reload(true);
            // Tab 0 is selected at start, so the Control Panel view-mode items begin hidden until
            // tabControl1_Selected shows them.
            ActivateContextMenuVisibility(false);

            // One shared sorter serves all lists, so a column's sort state carries over between
            // tabs.
            lvwDesktop.ListViewItemSorter = ListViewSorter;
            lvwControlPanel.ListViewItemSorter = ListViewSorter;
            lvwView.ListViewItemSorter = ListViewSorter;
            lvwWinExplorer.ListViewItemSorter = ListViewSorter;
            lvwNetwork.ListViewItemSorter = ListViewSorter;
            lvwPrinters.ListViewItemSorter = ListViewSorter;
            lvwSoftware.ListViewItemSorter = ListViewSorter;
            lvwDrives.ListViewItemSorter = ListViewSorter;

            // The restore-point box text is set only here, so SetDefaultTexts does not update it.
            ckbCreateWindowsRestorePoint.Text = Resources.strings.CreateWindowsRestorePoint;
            // Clearing the flag forces the Registration tab to read the registry on its first
            // fill.
            RegistrationHiddenInfoField.Text = null;
            // The theme colors are applied once at load and again on every scheme change.
            ThemeManager_SchemeChanged(sender, e);
        }

        /// <summary>
        /// Ignores its arguments and reads the current scheme colours from ThemeManager.
        /// </summary>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            BackColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.ClientBackColor;
            // The panel copies the control's back colour so the whole area matches.
            pnlAnalyseInformations.BackColor = BackColor;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer fires once per Reload. Stopping it first prevents a repeat fill on the
            // next interval.
            timer1.Stop();
            // _reload holds the flag from the most recent Reload call: true forces a rebuild,
            // false fills only an empty list.
            FillListViewContent(_reload);
        }

        /// <summary>
        /// Reached from the menu item, its Ctrl+A shortcut or a ticked select-all box, and it acts
        /// on the list of the selected tab.
        /// </summary>
        private void SelectAll_Click(object sender, EventArgs e)
        {
            SelectFromContextMenu(true);
        }

        /// <summary>
        /// Reached from the menu item, its Ctrl+U shortcut or a cleared select-all box.
        /// </summary>
        private void UnselectAll_Click(object sender, EventArgs e)
        {
            SelectFromContextMenu(false);
        }

        /// <summary>
        /// Each item whose state changes raises ItemCheck. That records it in Changes and sets the
        /// box's CheckState again from the new count.
        /// </summary>
        private void SelectAllCheckBox_Click(object sender, EventArgs e)
        {
            // On Click, Checked already holds the new state of the box.
            if ((sender as CheckBox).Checked)
            {
                // sender and e are not used further down.
                SelectAll_Click(sender, e);
            }
            else
            {
                UnselectAll_Click(sender, e);
            }
        }

        /// <summary>
        /// Routes the event to the private overload, together with the list's select-all box.
        /// </summary>
        private void ListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The select-all box is taken from the tab that holds the list that raised the event.
            // Each list tab holds exactly one CheckBox.
            foreach (Control ctrl in ((Control)sender).Parent.Controls)
            {
                // If the tab holds no CheckBox, or the sender is not a ListView, the loop ends
                // without a call, and the change is not recorded.
                if ((ctrl is CheckBox) && (sender is ListView))
                {
                    ListView_ItemCheck(sender as ListView, ctrl as CheckBox, e);
                    // Only the first CheckBox found is used.
                    break;
                }
            }
        }

        /// <summary>
        /// Large icons come from largeImages. The small icon, list and details views use
        /// smallImages, and FillControlPanel fills both lists.
        /// </summary>
        private void mnuLargeSymbols_Click(object sender, EventArgs e)
        {
            lvwControlPanel.View = View.LargeIcon;
        }

        private void mnuViewSmallSymbols_Click(object sender, EventArgs e)
        {
            lvwControlPanel.View = View.SmallIcon;
        }

        private void mnuViewList_Click(object sender, EventArgs e)
        {
            lvwControlPanel.View = View.List;
        }

        private void mnuViewDetails_Click(object sender, EventArgs e)
        {
            lvwControlPanel.View = View.Details;
        }

        /// <summary>
        /// Selected fires after the new page becomes current, so the SelectedIndex read on the next
        /// timer tick already points to it.
        /// </summary>
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // The view-mode items only act on lvwControlPanel, so they are shown only on that tab.
            ActivateContextMenuVisibility(e.TabPage == ControlPanelTab);
            // Switching tabs fills the new tab only if it is empty, which keeps pending checks.
            Reload(false);
        }

        private void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The shared sorter keeps only one column and one order, and these apply to whichever
            // list was clicked.
            SortListView(sender as ListView, e);
        }

        private void mnuUpdate_Click(object sender, EventArgs e)
        {
            // Refreshing drops all pending changes without undoing the values already pushed into
            // the WinConfig objects. The reload replaces those objects.
            Changes.Clear();
            // Changes is empty now, so this disables Apply, Reset and the restore-point option.
            this.ResetControls();
            // Only the visible tab is rebuilt. Other tabs keep their items until they are
            // refilled.
            Reload(true);
        }

        private void ApplySettings_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is restored in finally, on success and on failure alike.
                this.Cursor = Cursors.WaitCursor;

                // At most one restore point is created per frame, based on Frame's flag, and only
                // if the box is ticked.
                if (Frame.IsRestorePointCreated == false && ckbCreateWindowsRestorePoint.Checked)
                {
                    // The description comes from the TweakControlPanel format string with the app
                    // display name. If Create throws, control jumps to the catch, and
                    // SetTweakOptions is not called.
                    RestorePoint.Create(string.Format(Evrefen.SystemControl.Resources.strings.TweakControlPanel, Frame.AppSettings.AppDisplayName),
                                      RestorePointType.MODIFY_SETTINGS);
                }

                // After writing, the list is cleared and the tab is reloaded from the registry so
                // the checks show the applied state. If the write throws, the exception is traced
                // and Changes keeps its entries, so Apply stays enabled.
                WinConfig.SetTweakOptions(Frame, Changes);
                Changes.Clear();
                this.ResetControls();
                Reload(true);
            }
            catch (Exception exp)
            {
                // The error goes only to the trace log. The user sees nothing.
                Trace.WriteLine(null, TraceLevel.Error, exp);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Hovering gives the list focus, so the context-menu shortcuts reach it without a click
        /// first.
        /// </summary>
        private void ListView_MouseHover(object sender, EventArgs e)
        {
            (sender as ListView).Focus();
        }

        /// <summary>
        /// Undoes every pending change that is still visible in a list, then clears whatever is
        /// left.
        /// </summary>
        private void ResetChanges_Click(object sender, EventArgs e)
        {
            // Changes.Count is read on every pass because RedoChanges removes entries during the
            // loop. Each entry is found in at most one list, and the break in RedoChanges stops
            // after the first match.
            for (int idx = 0; idx < Changes.Count; idx++)
            {
                // The reference is taken before the calls, because idx can move during them. For
                // example, with Changes [A, B] and A found in lvwDesktop, A is removed, idx
                // becomes -1, the loop steps it to 0, and Changes[0] is now B.
                WinConfig winConfigToFind = Changes[idx];
                // Every list is searched, because a change may come from any tab that has been
                // filled.
                RedoChanges(this.lvwControlPanel.Items, winConfigToFind, ref idx);
                RedoChanges(this.lvwDesktop.Items, winConfigToFind, ref idx);
                RedoChanges(this.lvwDrives.Items, winConfigToFind, ref idx);
                RedoChanges(this.lvwNetwork.Items, winConfigToFind, ref idx);
                RedoChanges(this.lvwPrinters.Items, winConfigToFind, ref idx);
                RedoChanges(this.lvwSoftware.Items, winConfigToFind, ref idx);
                RedoChanges(this.lvwView.Items, winConfigToFind, ref idx);
                RedoChanges(this.lvwWinExplorer.Items, winConfigToFind, ref idx);
            }

            // Entries from the Registration text boxes match no list item, so only this Clear
            // removes them.
            Changes.Clear();
            this.ResetControls();
        }

        /// <summary>
        /// Looks in one item collection for the item whose Tag is the same WinConfig reference. The
        /// ref parameter lets it move the caller's loop index back.
        /// </summary>
        private void RedoChanges(ListView.ListViewItemCollection itemCollection, WinConfig winConfigToFind, ref int index)
        {
            foreach (ListViewItem item in itemCollection)
            {
                if (item.Tag == winConfigToFind)
                {
                    // Flipping the check state also calls WinConfig.Change with the reverse value
                    // through ChangeChangesList, which undoes the pending value.
                    item.Checked = !item.Checked;
                    // Toggling the item raises ItemCheck, which reaches ChangeChangesList. That
                    // call finds this entry in Changes and removes it, so the list shrinks by one.
                    // Stepping the index back keeps the caller's loop on the entry that moved into
                    // this slot.
                    index--;
                    // Stops after the first match, so idx drops at most once per collection.
                    break;
                }
            }
        }

        private void DefaultSettings_Click(object sender, EventArgs e)
        {
            // The case numbers follow the tab order set in InitializeComponent. The Registration
            // tab (8) has no default action.
            switch (tabControl1.SelectedIndex)
            {
                case 0:   //Desktop
                    // Unchecking each item raises ItemCheck, so the reset is recorded in Changes
                    // like a user action.
                    foreach (ListViewItem item in lvwDesktop.CheckedItems)
                    {
                        item.Checked = false;
                    }
                    return;
                case 1:   //ControlPanel
                    // This loop walks all Items, not CheckedItems, because the two applets may
                    // have to be checked.
                    foreach (ListViewItem item in lvwControlPanel.Items)
                    {
                        WinConfig winConfig = item.Tag as WinConfig;
                        if (winConfig != null && !string.IsNullOrEmpty(winConfig.Name))
                        {
                            // Resetting the Control Panel tab leaves these two applets checked and
                            // every other item unchecked. Items without a WinConfig or a name are
                            // always unchecked.
                            if (winConfig.KeyName.Equals("ncpa.cpl", StringComparison.InvariantCultureIgnoreCase)
                                || winConfig.KeyName.Equals("odbccp32.cpl", StringComparison.InvariantCultureIgnoreCase))
                            {
                                item.Checked = true;
                                continue;
                            }
                        }
                        item.Checked = false;
                    }
                    return;
                // Cases 2 to 7 uncheck every checked item in the tab's list, and each of these
                // raises ItemCheck and is recorded in Changes.
                case 2:   //View
                    foreach (ListViewItem item in lvwView.CheckedItems)
                    {
                        item.Checked = false;
                    }
                    break;
                case 3://Windows Explorer
                    foreach (ListViewItem item in lvwWinExplorer.CheckedItems)
                    {
                        item.Checked = false;
                    }
                    break;
                case 4://Network
                    foreach (ListViewItem item in lvwNetwork.CheckedItems)
                    {
                        item.Checked = false;
                    }
                    break;
                case 5://Printer
                    foreach (ListViewItem item in lvwPrinters.CheckedItems)
                    {
                        item.Checked = false;
                    }
                    break;
                case 6://Software
                    foreach (ListViewItem item in lvwSoftware.CheckedItems)
                    {
                        item.Checked = false;
                    }
                    break;
                case 7://Drives
                    foreach (ListViewItem item in lvwDrives.CheckedItems)
                    {
                        item.Checked = false;
                    }
                    break;
                // Also covers index 8, Registration, which has no default action.
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs when focus leaves an owner or organization box, and records an entry only when the
        /// text differs from what the registry holds at that moment.
        /// </summary>
        private void TextBox_Leave(object sender, EventArgs e)
        {
            Control ctrl = sender as Control;
            if (ctrl == null)
            {
                return;
            }

            // The Tag is set by FillOwnerOrganisation, so it stays null until the Registration tab
            // has been filled once.
            WinConfig newWinConfig = ctrl.Tag as WinConfig;
            WinTweakType configSection = WinTweakType.Owner;

            // The control name selects the section. Any other text box using this handler is
            // treated as the registered owner.
            if (ctrl.Name.Equals("txtRegisteredOrganization"))
            {
                configSection = WinTweakType.Organisation;
            }

            // The registry is read again here instead of using the Tag's KeyValue, because the
            // branch below overwrites that KeyValue with the typed text.
            WinConfig[] defaultWinConfigs = WinConfig.GetTweakOptions(Frame, configSection);
            // The method returns without recording anything when the text box was never filled (no
            // Tag) or the registry gives no entry.
            if (newWinConfig == null || defaultWinConfigs == null || defaultWinConfigs.Length < 1)
            {
                return;
            }

            // When the value does not exist in the registry, any non-empty text counts as a
            // change. Empty text means nothing to write, so any pending entry is dropped.
            if (defaultWinConfigs[0].KeyValue == null) //not exists
            {
                if (!ctrl.Text.Equals(String.Empty))
                {
                    // The value is set to null here, not to the typed text, in the branch where
                    // the key does not exist.
                    newWinConfig.KeyValue = null;
                    // The entry is removed and then added again, so Changes holds each WinConfig
                    // at most once.
                    if (Changes.Contains(newWinConfig))
                    {
                        Changes.Remove(newWinConfig);
                    }
                    Changes.Add(newWinConfig);
                }
                else if (Changes.Contains(newWinConfig))
                {
                    Changes.Remove(newWinConfig);
                }
            }
            else if (ctrl.Text.Equals(defaultWinConfigs[0].KeyValue.ToString()) == false)
            {
                // For example, with "A" in the registry and "B" typed, KeyValue becomes "B" and
                // the entry is queued. If the user then types "A" again, the last branch removes
                // it.
                newWinConfig.KeyValue = ctrl.Text;
                if (Changes.Contains(newWinConfig))
                {
                    Changes.Remove(newWinConfig);
                }
                Changes.Add(newWinConfig);
            }
            else if (Changes.Contains(newWinConfig))
            {
                Changes.Remove(newWinConfig);
            }
            // This runs only when no early return was taken.
            this.ResetControls();
        }

        #endregion //event methods

        #region tab content

        /// <summary>
        /// Only the view-mode items and their separator are toggled. Select all, Unselect all, the
        /// second separator and Update always stay visible.
        /// </summary>
        private void ActivateContextMenuVisibility(bool visibility)
        {
            mnuSplitter.Visible = visibility;
            mnuViewLargeSymbols.Visible = visibility;
            mnuViewSmallSymbols.Visible = visibility;
            mnuViewList.Visible = visibility;
            mnuViewDetails.Visible = visibility;
        }

        /// <summary>
        /// Each item whose state actually changes raises ItemCheck, so it is recorded in Changes
        /// just like a click.
        /// </summary>
        private void SelectListItems(ListView listview, bool checkedState)
        {
            if (listview == null || listview.Items == null)
            {
                return;
            }
            foreach (ListViewItem item in listview.Items)
            {
                if (item != null)
                {
                    item.Checked = checkedState;
                }
            }
        }

        /// <summary>
        /// Chooses the list from the selected tab. On the Registration tab nothing happens.
        /// </summary>
        private void SelectFromContextMenu(bool checkedState)
        {
            // The indexes must match the tab order in tabControl1. Index 8, the Registration tab,
            // has no list and is ignored.
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    SelectListItems(lvwDesktop, checkedState);
                    break;
                case 1:
                    SelectListItems(lvwControlPanel, checkedState);
                    break;
                case 2:
                    SelectListItems(lvwView, checkedState);
                    break;
                case 3:
                    SelectListItems(lvwWinExplorer, checkedState);
                    break;
                case 4:
                    SelectListItems(lvwNetwork, checkedState);
                    break;
                case 5:
                    SelectListItems(lvwPrinters, checkedState);
                    break;
                case 6:
                    SelectListItems(lvwSoftware, checkedState);
                    break;
                case 7:
                    SelectListItems(lvwDrives, checkedState);
                    break;
            }
        }

        #region fill list content

        /// <summary>
        /// Fills a standard list tab. FillListViewContent calls it for every list except Control
        /// Panel, and for Drives it also groups the items. For Owner and Organisation types it only
        /// fills the text boxes and adds no items.
        /// </summary>
        private void FillListView(ListView listView, CheckBox checkAllCheckBox, WinTweakType tweakType, bool updateList)
        {
            try
            {
                // Returning inside try still runs the finally block below.
                if (listView == null || checkAllCheckBox == null)
                {
                    Trace.WriteLine(null, TraceLevel.Error, "ListView or CheckBox is null");
                    return;
                }
                // Without a forced update, a list that already has items is kept as it is, and its
                // pending checks stay intact.
                if (updateList == false && listView.Items.Count > 0)
                {
                    return;
                }
                Trace.WriteLine(null, TraceLevel.Info, string.Format("FillListView {0} ->", listView));
                this.Cursor = Cursors.WaitCursor;
                // The select-all box is cleared before the rebuild. The box is not recomputed
                // here, since ItemCheck is suppressed during the fill.
                checkAllCheckBox.Checked = false;
                Trace.WriteLine(null, TraceLevel.Verbose, "BeginUpdate - clear list");
                // ResumeLayout in finally is the matching call.
                listView.SuspendLayout();
                // Only the items are cleared. Drive groups stay, and GetListViewGroup reuses them
                // by header.
                listView.Items.Clear();
                Trace.WriteLine(null, TraceLevel.Verbose, "Read WinConfig");
                // A null array would throw in the foreach below, and the catch would log it.
                WinConfig[] winConfigCollection = WinConfig.GetTweakOptions(Frame, tweakType);
                bool checkedState;
                foreach (WinConfig winConfig in winConfigCollection)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("current {0}", winConfig.Name));
                    //Nicht genügend Rechte zum Lesen.
                    if (!Frame.Windows.UserIsAdmin && winConfig.MainKey == Microsoft.Win32.Registry.LocalMachine)
                    {
                        // Entries under LocalMachine are left out for non-admin users, so those
                        // users cannot change them here.
                        Trace.WriteLine(null, TraceLevel.Verbose, "none system rights");
                        continue;
                    }
                    else if (winConfig.KeyValue == null)
                    {
                        // Entries with no stored value are left out as well.
                        Trace.WriteLine(null, TraceLevel.Verbose, "winConfig.KeyValue is null");
                        continue;
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("create {0} ListViewItem", winConfig.Text));
                    // Each entry starts unchecked before its type's rule decides.
                    checkedState = false;
                    switch (tweakType)
                    {
                        // These two types only fill the Registration text boxes and add no list
                        // item.
                        case WinTweakType.Organisation:
                            txtRegisteredOrganization.Text = winConfig.KeyValue.ToString();
                            txtRegisteredOrganization.Tag = winConfig;
                            break;

                        case WinTweakType.Owner:
                            txtRegisteredOwner.Text = winConfig.KeyValue.ToString();
                            txtRegisteredOwner.Tag = winConfig;
                            break;

                        #region Drives

                        case WinTweakType.Drives:
                            // A drive entry is checked when its value is "0" and its default is
                            // "1", except for the entry named "LWA". Otherwise it is checked when
                            // KeyValue and Default are the same reference, since == on object
                            // compares references.
                            if (winConfig.KeyValue.ToString().Equals("0") && winConfig.Default.ToString().Equals("1")
                                && !winConfig.Name.Equals("LWA", StringComparison.InvariantCultureIgnoreCase))
                            {
                                checkedState = true;
                            }
                            else
                            {
                                checkedState = (winConfig.KeyValue == winConfig.Default);
                            }
                            AddListViewItem(listView, winConfig, checkedState);
                            break;

                        #endregion Drives

                        default:
                            // Values equal to their default of "0" or "1", or equal to "yes", show
                            // unchecked. The int 9999 shows checked, and a byte array whose
                            // default renders as "28 00 00 00" shows unchecked. Every other value
                            // shows checked.
                            if (winConfig.KeyValue.ToString().Equals("0") && winConfig.Default.ToString().Equals("0"))
                            {
                                checkedState = false;
                            }
                            else if (winConfig.KeyValue.ToString().Equals("1") && winConfig.Default.ToString().Equals("1"))
                            {
                                checkedState = false;
                            }
                            else if (winConfig.KeyValue.ToString().Equals("yes", StringComparison.InvariantCultureIgnoreCase))
                            {
                                checkedState = false;
                            }
                            else if (winConfig.KeyValue is int && ((int)winConfig.KeyValue) == 9999)
                            {
                                checkedState = true;
                            }
                            else if (winConfig.KeyValue is byte[] && winConfig.Default.ToString().Equals("28 00 00 00"))
                            {
                                checkedState = false;
                            }
                            else
                            {
                                // For example, KeyValue "1" with Default "0" fails every earlier
                                // test, so it ends up checked.
                                checkedState = true;
                            }
                            AddListViewItem(listView, winConfig, checkedState);
                            break;
                    }
                    // The value is logged after the item has been added.
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("{0}={1}", winConfig.KeyName, winConfig.KeyValue));
                }
            }
            catch (Exception e)
            {
                // Items added before the exception remain in the list.
                Trace.WriteLine(null, TraceLevel.Error, e);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "EndUpdate");
                // listView is null only when the guard at the top returned.
                if (listView != null)
                {
                    listView.ResumeLayout();
                }
                this.Cursor = Cursors.Default;
                Trace.WriteLine(null, TraceLevel.Info, string.Format("FillListView {0} <-", listView));
            }
        }

        /// <summary>
        /// Creates one item for a WinConfig. Its Tag is the WinConfig itself, and ItemCheck,
        /// ResetChanges and DefaultSettings read it back from there.
        /// </summary>
        private void AddListViewItem(ListView listView, WinConfig winConfig, bool checkedState)
        {
            ListViewItem item = new ListViewItem();
            item.Text = winConfig.Text;
            item.Tag = winConfig;
            // The item is not in a list yet, so setting Checked here goes through no list's
            // ItemCheck handler.
            item.Checked = checkedState;

            if (winConfig.TweakType == WinTweakType.Drives) // Drives
            {
                // Drive items are grouped by their Description, and SortDriveListViewGroups later
                // orders the groups by the group Tag.
                ListViewGroup group = GetListViewGroup(listView, winConfig);
                // The Tag is set on the group that GetListViewGroup returns, whether that group
                // was found or newly created.
                group.Tag = winConfig.Tag;
                if (group != null)
                {
                    item.Group = group;
                }
            }
            else
            {
                // Only lvwControlPanel has a second column, so only there is this subitem shown as
                // a column in Details view.
                item.SubItems.Add(winConfig.Description);
            }

            listView.Items.Add(item);
        }

        /// <summary>
        /// Returns the list's group whose header matches the Description, ignoring case, or adds a
        /// new one. For example, "Local Disk" and "local disk" share one group.
        /// </summary>
        private ListViewGroup GetListViewGroup(ListView listView, WinConfig winConfig)
        {
            bool isGroupFound = false;
            ListViewGroup group = new ListViewGroup(winConfig.Description);
            group.Tag = winConfig.Tag;

            // Without a list, the new group is returned without being added anywhere.
            if (listView == null)
            {
                return group;
            }

            foreach (ListViewGroup iGroup in listView.Groups)
            {
                if (iGroup != null
                    && string.Compare(iGroup.Header, winConfig.Description, true) == 0)
                {
                    group = iGroup;
                    isGroupFound = true;
                    break;
                }
            }

            if (!isGroupFound)
            {
                // A new group's Tag is the Tag of the first WinConfig that created it.
                listView.Groups.Add(group);
            }

            return group;
        }
        #endregion //fill list content

        #region sorted listview

        /// <summary>
        /// Called for column clicks on every list. The shared sorter holds the column and the
        /// order.
        /// </summary>
        private void SortListView(ListView listView, ColumnClickEventArgs e)
        {
            if (listView == null || e == null)
            {
                return;
            }
            // Clicking the same column again flips the order. A new column starts opposite to the
            // list's Sorting property, so Drives, which is set to Ascending, starts descending.
            if (ListViewSorter.SortColumn == e.Column)
            {
                ListViewSorter.Order = (ListViewSorter.Order == SortOrder.Ascending)
                                          ? SortOrder.Descending
                                          : SortOrder.Ascending;
            }
            else
            {
                ListViewSorter.SortColumn = e.Column;
                ListViewSorter.Order = (listView.Sorting == SortOrder.Ascending)
                                          ? SortOrder.Descending
                                          : SortOrder.Ascending;
            }
            // For example, the first click on column 0 of lvwDesktop, whose Sorting is None, sorts
            // ascending, and a second click sorts descending.
            listView.Sort();
        }

        /// <summary>
        /// Set for the whole of FillListViewContent, including the synchronous rebuild after a
        /// culture change.
        /// </summary>
        private bool _fillListViewContent;
        /// <summary>
        /// Records user checks and keeps the tab's select-all box in step with the list.
        /// </summary>
        private void ListView_ItemCheck(ListView listView, CheckBox checkBoxSelectAll, ItemCheckEventArgs e)
        {
            if (listView == null || checkBoxSelectAll == null)
            {
                return;
            }

            // Changes are recorded only for user actions. While FillListViewContent runs, the flag
            // is set so that items checked during the fill are not taken as pending changes.
            if (_fillListViewContent == false && e != null)
            {
                // e.Index points to the item, and e.NewValue is the state it is about to take.
                ChangeChangesList(listView.Items[e.Index], e.NewValue);
            }

            // ItemCheck fires before the item's state changes, so CheckedItems.Count still holds
            // the old count. The pending change is added by hand. For example, with 3 of 5 items
            // checked, checking another gives 3 + 1 = 4, which sets the select-all box to
            // Indeterminate.
            int checkedItems = listView.CheckedItems.Count + ((e.NewValue == CheckState.Checked) ? 1 : -1);
            if (checkedItems == 0)
            {
                // For example, unchecking the only checked item gives 1 - 1 = 0.
                checkBoxSelectAll.CheckState = CheckState.Unchecked;
            }
            else if (checkedItems < listView.Items.Count)
            {
                checkBoxSelectAll.CheckState = CheckState.Indeterminate;
            }
            else
            {
                // For example, checking the last unchecked item of 5 gives 4 + 1 = 5, which equals
                // Items.Count.
                checkBoxSelectAll.CheckState = CheckState.Checked;
            }
        }

        /// <summary>
        /// Rebuilds the Drives group collection in a fixed order of drive types.
        /// </summary>
        private void SortDriveListViewGroups()
        {
            ListViewGroup[] groups = new ListViewGroup[lvwDrives.Groups.Count];
            // The groups are copied out first, because the Clear below empties the collection that
            // the searches need.
            lvwDrives.Groups.CopyTo(groups, 0);
            lvwDrives.Groups.Clear();
            // The fixed group order is removable, fixed, CD-ROM, RAM disk, remote or network
            // connection, no root directory, then unknown. Any group whose Tag matches none of
            // these is dropped from the list view. For each type only the first matching group is
            // kept.
            ListViewGroup group = Array.Find(groups, group1 => ((group1.Tag is LogicalDisk) && ((group1.Tag as LogicalDisk).DriveType == DriveTypeValues.Removable_Disk)));
            if (group != null)
            {
                lvwDrives.Groups.Add(group);
            }
            group = Array.Find(groups, group1 => ((group1.Tag is LogicalDisk) && ((group1.Tag as LogicalDisk).DriveType == DriveTypeValues.Local_Disk)));
            if (group != null)
            {
                lvwDrives.Groups.Add(group);
            }
            group = Array.Find(groups, group1 => ((group1.Tag is LogicalDisk) && ((group1.Tag as LogicalDisk).DriveType == DriveTypeValues.CD)));
            if (group != null)
            {
                lvwDrives.Groups.Add(group);
            }
            group = Array.Find(groups, group1 => ((group1.Tag is LogicalDisk) && ((group1.Tag as LogicalDisk).DriveType == DriveTypeValues.RAM_Disk)));
            if (group != null)
            {
                lvwDrives.Groups.Add(group);
            }
            // The network slot takes either a network-type LogicalDisk or a NetworkConnection,
            // whichever comes first in the array.
            group = Array.Find(groups, group1 =>
                                     (group1.Tag is LogicalDisk && ((group1.Tag as LogicalDisk).DriveType == DriveTypeValues.Network_Disk)
                                      || group1.Tag is NetworkConnection));
            if (group != null)
            {
                lvwDrives.Groups.Add(group);
            }
            group = Array.Find(groups, group1 => ((group1.Tag is LogicalDisk) && ((group1.Tag as LogicalDisk).DriveType == DriveTypeValues.No_Root_Directory)));
            if (group != null)
            {
                lvwDrives.Groups.Add(group);
            }
            group = Array.Find(groups, group1 => ((group1.Tag is LogicalDisk) && ((group1.Tag as LogicalDisk).DriveType == DriveTypeValues.Unknown)));
            if (group != null)
            {
                lvwDrives.Groups.Add(group);
            }
        }

        #endregion //sorted listview

        #region tweak changed

        /// <summary>
        /// Fills the Control Panel list, which, unlike the other tabs, carries icons and a
        /// description column and uses its own check rule.
        /// </summary>
        private void FillControlPanel(bool updateList)
        {
            try
            {
                // The ItemCheck handler is detached while items are rebuilt and attached again in
                // finally. This keeps the fill from touching Changes or the select-all box even if
                // an exception cuts the loop short.
                lvwControlPanel.ItemCheck -= ListView_ItemCheck;
                // The finally block still runs after this return, so the handler removed above is
                // attached again.
                if (updateList == false && lvwControlPanel.Items.Count > 0)
                {
                    return;
                }
                Trace.WriteLine(null, TraceLevel.Info, "FillControlPanel ->");
                this.Cursor = Cursors.WaitCursor;
                Trace.WriteLine(null, TraceLevel.Verbose, "Tweaks gelesen");
                ckbControlPanelSelectAll.Checked = false;

                Trace.WriteLine(null, TraceLevel.Verbose, "BeginUpdate - clear list");
                lvwControlPanel.SuspendLayout();
                // The image lists are not cleared, so a forced refill appends new images, and each
                // index is taken from the current Count.
                lvwControlPanel.Items.Clear();
                Trace.WriteLine(null, TraceLevel.Verbose, "WinConfig analysis");
                WinConfig[] winConfigCollection = WinConfig.GetTweakOptions(Frame, WinTweakType.ControlPanel);
                foreach (WinConfig winConfig in winConfigCollection)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("current {0}", winConfig.Name));
                    //Nicht genügend Rechte zum Lesen.
                    if (!Frame.Windows.UserIsAdmin && winConfig.MainKey == Microsoft.Win32.Registry.LocalMachine)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "none system rights");
                        continue;
                    }
                    else if (winConfig.KeyValue == null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "winConfig.KeyValue is null");
                        continue;
                    }
                    // object.Equals compares boxed values, so KeyValue 0 and Default 0 stored as
                    // ints count as equal, and the item stays unchecked.
                    ListViewItem item = new ListViewItem();
                    item.Text = winConfig.Text;
                    // In this list an item is checked when the stored value differs from the
                    // default.
                    item.Checked = !object.Equals(winConfig.KeyValue, winConfig.Default);
                    item.Tag = winConfig;
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("create {0} ListViewItem", winConfig.Text));
                    // Items without a small image keep the default ImageIndex and show no icon.
                    if (winConfig.SmallImage != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Icon is exists -> add to imagelist");
                        smallImages.Images.Add(winConfig.SmallImage);
                        if (winConfig.LargeImage != null)
                        {
                            largeImages.Images.Add(winConfig.LargeImage);
                        }
                        else
                        {
                            largeImages.Images.Add(winConfig.SmallImage);
                        }
                        // Every item with an image adds exactly one entry to each image list,
                        // using the small image as the large one when no large image exists. This
                        // keeps both lists the same length, so one index serves both views.
                        item.ImageIndex = (smallImages.Images.Count - 1);
                    }
                    // This subitem fills the Description column.
                    item.SubItems.Add(winConfig.Description);
                    lvwControlPanel.Items.Add(item);
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("{0}={1}", winConfig.KeyName, winConfig.KeyValue));
                }
            }
            catch (Exception e)
            {
                // Items added before the exception stay in the list.
                Trace.WriteLine(null, TraceLevel.Error, e);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "EndUpdate");
                if (lvwControlPanel != null)
                {
                    lvwControlPanel.ResumeLayout();
                    // The handler is attached again here so that it is restored on both the
                    // success and the error path. It must stay paired with the removal above, or
                    // it would be attached twice.
                    lvwControlPanel.ItemCheck += ListView_ItemCheck;
                }
                this.Cursor = Cursors.Default;
                Trace.WriteLine(null, TraceLevel.Info, "FillControlPanel <-");
            }
        }

        /// <summary>
        /// Called for every user check. It keeps the WinConfig values and the Changes list in step
        /// with the checkboxes.
        /// </summary>
        private void ChangeChangesList(ListViewItem item, CheckState checkState)
        {
            // Items without a WinConfig Tag are ignored.
            if (item == null || item.Tag == null || !(item.Tag is WinConfig))
            {
                return;
            }
            WinConfig itemChanged = item.Tag as WinConfig;
            // The new value is pushed into the WinConfig object itself. Changes keeps references
            // to those same objects, and SetTweakOptions writes them.
            itemChanged.Change(checkState == CheckState.Checked);

            // Membership toggles. The first change of an item adds it, and changing it back
            // removes it, so Changes only holds items whose state differs from what was loaded.
            // RedoChanges and the restore logic depend on this.
            if (Changes.Contains(itemChanged))
            {
                Changes.Remove(itemChanged);
            }
            else
            {
                Changes.Add(itemChanged);
            }
            // The buttons follow the new Changes count.
            this.ResetControls();
        }

        private void Reload(bool reload)
        {
            // The fill runs on the next timer tick instead of inline. If Reload is called several
            // times before the tick, only the last reload flag is used.
            _reload = reload;
            // Calling Start on a running timer leaves it running, so several quick calls still
            // lead to one tick.
            timer1.Start();
        }

        /// <summary>
        /// Written by Reload and read by timer1_Tick.
        /// </summary>
        private bool _reload;

        private void FillListViewContent(bool updateList)
        {
            // Set before the switch, so the ItemCheck overload does not record checks made during
            // the fill.
            _fillListViewContent = true;
            // The indexes must match the tab order in tabControl1. Only the visible tab is filled,
            // and other tabs are filled when they are selected.
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    FillListView(lvwDesktop, ckbDesktopSelectAll, WinTweakType.DesktopAndStartmenu, updateList);
                    break;
                case 1:
                    FillControlPanel(updateList);
                    break;
                case 2:
                    FillListView(lvwView, ckbViewSelectAll, WinTweakType.View, updateList);
                    break;
                case 3:
                    FillListView(lvwWinExplorer, ckbWinExplorerSelectAll, WinTweakType.WindowsExplorer, updateList);
                    break;
                case 4:
                    FillListView(lvwNetwork, ckbNetworkSelectAll, WinTweakType.Network, updateList);
                    break;
                case 5:
                    FillListView(lvwPrinters, ckbPrintersSelectAll, WinTweakType.Printer, updateList);
                    break;
                case 6:
                    FillListView(lvwSoftware, ckbSoftwareSelectAll, WinTweakType.Software, updateList);
                    break;
                case 7:
                    FillListView(lvwDrives, ckbDrivesSelectAll, WinTweakType.Drives, updateList);
                    // The groups are reordered after the fill because GetListViewGroup adds them
                    // in the order the entries arrive.
                    this.SortDriveListViewGroups();
                    break;
                case 8:
                    // The Registration tab fills text boxes and has no list.
                    this.FillOwnerOrganisation(updateList);
                    break;
            }
            // This flag is cleared without a try/finally. FillListView and FillControlPanel catch
            // their own exceptions, so control always reaches this line.
            _fillListViewContent = false;
        }

        private void FillOwnerOrganisation(bool updateContent)
        {
            // The hidden label's text serves as a "loaded" flag. Load clears it, the first fill
            // sets it to "1", and after that only a forced update reads the registry again. This
            // way typed, unapplied values survive tab switches.
            if (updateContent || string.IsNullOrEmpty(RegistrationHiddenInfoField.Text))
            {
                // If several entries carry a value, the last one sets the text and the Tag.
                WinConfig[] winConfigCollection = WinConfig.GetTweakOptions(Frame, WinTweakType.Organisation);
                foreach (WinConfig winConfig in winConfigCollection)
                {
                    if (winConfig.KeyValue != null)
                    {
                        txtRegisteredOrganization.Text = winConfig.KeyValue.ToString();
                        txtRegisteredOrganization.Tag = winConfig;
                    }
                }

                winConfigCollection = WinConfig.GetTweakOptions(Frame, WinTweakType.Owner);
                foreach (WinConfig winConfig in winConfigCollection)
                {
                    if (winConfig.KeyValue != null)
                    {
                        txtRegisteredOwner.Text = winConfig.KeyValue.ToString();
                        txtRegisteredOwner.Tag = winConfig;
                    }
                }
                // Any non-empty text works as the flag, and Load resets it with null.
                RegistrationHiddenInfoField.Text = "1";
            }
        }

        #endregion //tweak changed

        #endregion

        #region helper methods

        /// <summary>
        /// Called after every change to Changes. It enables or disables the three controls together
        /// from Changes.Count.
        /// </summary>
        private void ResetControls()
        {
            // Apply, reset and the restore-point option are enabled only while changes are
            // pending.
            ApplySettings.Enabled = (Changes.Count > 0);
            ResetChanges.Enabled = (Changes.Count > 0);
            ckbCreateWindowsRestorePoint.Enabled = (Changes.Count > 0);
        }

        #endregion
    }
}
