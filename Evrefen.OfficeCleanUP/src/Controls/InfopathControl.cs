/*
 * A Windows Forms user control for InfoPath with a single repair tab. It offers a quick repair
 * with an optional full reset, a repair through the installer with optional removal of user
 * settings, and correction of disabled items, recoverable documents and disabled startup entries.
 * On load, on tab selection and on culture changes, controls are shown or hidden by the
 * component's support flags, and GetDisabledItemList rebuilds the category checkboxes, the count
 * label and the grouped list. The checkboxes drive each other through events: setting Checked in
 * code raises CheckedChanged, which re-evaluates the correct button and lets the "all" box lock
 * the non-empty categories.
 */
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Office;
using static Evrefen.Office.Data.DisabledElements;
using Evrefen.OfficeCleanUP.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
namespace Evrefen.OfficeCleanUP.Controls
{
    /// <summary>
    /// Steuerelement für InfoPath.
    /// </summary>
    public class InfopathControl : BaseControl
    {
        #region Constructors

        /// <summary>
        /// Passes the product to the base class, wires culture changes, builds the designer
        /// controls and then sets the captions. The captions need the controls, so they can only be
        /// set after InitializeComponent.
        /// </summary>
        public InfopathControl(IFrame frame)
            : base(frame, OfficeProducts.Infopath)
        {
            // Every later culture switch on the frame reaches SetDefaultTexts with real event
            // arguments, so it takes the full branch.
            this.Frame.CultureChanged += SetDefaultTexts;
            InitializeComponent();

            // The sorter comes from the base class, so column clicks forwarded to the base handler
            // sort through this same object.
            lvwDisabledItems.ListViewItemSorter = this.ListViewSorter;

            // A null EventArgs marks the first call from the constructor. Only the captions are
            // set, and the language switch and tab refresh below are skipped. Frame.CultureChanged
            // calls this with a real EventArgs.
            SetDefaultTexts(null, null);
        }

        /// <summary>
        /// Fills every visible caption from the resource class, so one method serves both the first
        /// setup and each culture switch.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            this.folderBrowserDialog1.Description = Evrefen.OfficeCleanUP.Resources.strings.FolderBrowseDescription;
            this.btnQuickRepair.Text = Evrefen.OfficeCleanUP.Resources.strings.QuickRepair;
            this.btnRepairWithInstaller.Text = Evrefen.OfficeCleanUP.Resources.strings.RepairWithInstaller;
            this.btnCorrect.Text = Evrefen.OfficeCleanUP.Resources.strings.Correct;
            this.ckbRepairFactory.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbRepairFactory;
            this.ckbRepairWithInstallerInclUser.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbRepairWithInstallerInclUser;
            this.ckbCorrectDisabledElements.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectDisabledElements;
            this.ckbCorrectAutorun.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectAutorun;
            this.ckbCorrectDocumentRecovery.Text = strings.ckbCorrectRestoreDocuments;
            this.ckbCorrectAll.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectAll;
            this.lblCorrectDescription.Text = Evrefen.OfficeCleanUP.Resources.strings.CorrectDescription;
            this.tabRepair.Text = Evrefen.OfficeCleanUP.Resources.strings.TabRepair;

            colDisabledItemID.Text = Evrefen.OfficeCleanUP.Resources.strings.ID;
            colDisabledFileName.Text = Evrefen.OfficeCleanUP.Resources.strings.FileName;

            // Runs only on a culture change, so the component language and the list's group
            // captions follow the new UI culture.
            if (e != null)
            {
                // Passes the thread's current UI culture, which is also the culture the resource
                // strings above resolve with by default.
                OfficeComponent.ChangeApplicationLanguage(Thread.CurrentThread.CurrentUICulture);
                // Re-running the tab handler rebuilds the list so its group headers use the new
                // language.
                TabControl1_Selected(sender, new TabControlEventArgs(this.tabControl1.SelectedTab, this.tabControl1.SelectedIndex, TabControlAction.Selected));
            }
        }
        #endregion

        #region Public and Protected Methods
        /// <summary>
        /// Runs when the control is first loaded. It passes its own sender and event arguments on
        /// to the running-state handler.
        /// </summary>
        private void InfopathControl_Load(object sender, EventArgs e)
        {
            // Sets visibility and loads the list before the running state is first evaluated.
            SetStartControls();
            Officecomponent_RunningChanged(sender, e);
        }

        /// <summary>
        /// Alle deaktivierten Optionen auswählen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CorrectAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only categories that actually have entries follow the "all" box. Empty ones keep the
            // disabled, unchecked state from GetDisabledItemList. While "all" is checked, the
            // individual boxes are locked to checked.
            if (CountOfStartupItemsItems > 0)
            {
                // Example: with 2 startup entries and "all" ticked, the autorun box becomes
                // checked and greyed out. Unticking "all" unchecks it and makes it editable again.
                this.ckbCorrectAutorun.Checked = this.ckbCorrectAll.Checked;
                this.ckbCorrectAutorun.Enabled = !this.ckbCorrectAll.Checked;
            }
            if (CountOfDisabledItems > 0)
            {
                this.ckbCorrectDisabledElements.Checked = this.ckbCorrectAll.Checked;
                this.ckbCorrectDisabledElements.Enabled = !this.ckbCorrectAll.Checked;
            }
            if (CountOfDocumentRecoveryItems > 0)
            {
                this.ckbCorrectDocumentRecovery.Checked = this.ckbCorrectAll.Checked;
                this.ckbCorrectDocumentRecovery.Enabled = !this.ckbCorrectAll.Checked;
            }
        }

        /// <summary>
        /// Einstellungen auf Standard zurücksetzen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Default_Click(object sender, EventArgs e)
        {
            // Restores the standard security settings and then reloads so the component reflects
            // the change.
            Evrefen.Office.Data.Security.SetStandard(OfficeComponent);
            OfficeComponent.Reload();
        }

        /// <summary>
        /// Only the repair tab triggers a refresh, and any other page is ignored. SetDefaultTexts
        /// also calls this with synthesized arguments for the current tab.
        /// </summary>
        private void TabControl1_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == this.tabRepair)
            {
                SetRepairControls();
                SetCorrectControls();
            }
        }


        private void TabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F5 refreshes. Unlike the context-menu refresh, this path does not call Reload
            // first.
            if (e.KeyCode != Keys.F5)
                return;

            if (this.tabControl1.SelectedTab == this.tabRepair)
            {
                GetDisabledItemList();
            }
        }

        private void RefreshDisabledItems_Click(object sender, EventArgs e)
        {
            // Reloading before rebuilding makes the list reflect the current state rather than
            // cached data.
            OfficeComponent.Reload();
            GetDisabledItemList();
        }

        /// <summary>
        /// Wired to the checkbox's Click event, so only user clicks reach it. Programmatic changes
        /// to Checked do not run it.
        /// </summary>
        private void RepairCheckboxes_Click(object sender, EventArgs e)
        {
            // Quick repair can only be started while the reset option is ticked.
            this.btnQuickRepair.Enabled = this.ckbRepairFactory.Checked;
        }


        /// <summary>
        /// Shared by the three category boxes' CheckedChanged events and the "all" box's Click
        /// event.
        /// </summary>
        private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
        {
            // The correct button is usable while at least one correction option is ticked.
            this.btnCorrect.Enabled = (this.ckbCorrectAll.Checked || this.ckbCorrectAutorun.Checked || this.ckbCorrectDisabledElements.Checked || this.ckbCorrectDocumentRecovery.Checked);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Setzt die Ausgabesteuerelemente
        /// </summary>
        private void SetStartControls()
        {
            // Repair controls are set first. SetCorrectControls then also loads the disabled-item
            // list when correction is supported.
            SetRepairControls();
            SetCorrectControls();
        }

        /// <summary>
        /// Reads the support flags on every call, so visibility follows the component's state at
        /// load or tab selection.
        /// </summary>
        private void SetRepairControls()
        {
            // The reset option is only available when the component reports factory-settings
            // support.
            this.ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
            // The installer button, its user-settings option and the divider are shown or hidden
            // together.
            this.btnRepairWithInstaller.Visible = OfficeComponent.Supports.RepairWithInstaller;
            this.ckbRepairWithInstallerInclUser.Visible = OfficeComponent.Supports.RepairWithInstaller;
            divider1.Visible = OfficeComponent.Supports.RepairWithInstaller;
        }

        private void SetCorrectControls()
        {
            // Every correction control depends on the same support flag, so they appear and
            // disappear as a group.
            this.btnCorrect.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectAll.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectAutorun.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectDisabledElements.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectDocumentRecovery.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.lvwDisabledItems.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.lblCorrectDescription.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            // Without support the controls stay hidden and the disabled-item data is not read at
            // all.
            if (!OfficeComponent.Supports.CorrectingDisabledItems)
                return;
            // Rebuilds the counts, category boxes and list from scratch on each call.
            GetDisabledItemList();
        }
        /// <summary>
        /// Callers are the start-up setup, tab selection, F5, the refresh menu item and the refresh
        /// after a correction. Each call replaces the previous list content instead of adding to
        /// it.
        /// </summary>
        private void GetDisabledItemList()
        {
            // Each category box is both enabled and checked only when that category has entries.
            // Empty categories stay greyed out and unticked. Setting Checked here raises
            // CheckedChanged, so btnCorrect is re-evaluated too.
            this.ckbCorrectDisabledElements.Enabled = this.ckbCorrectDisabledElements.Checked = (CountOfDisabledItems > 0);
            this.ckbCorrectDocumentRecovery.Enabled = this.ckbCorrectDocumentRecovery.Checked = (CountOfDocumentRecoveryItems > 0);
            this.ckbCorrectAutorun.Enabled = this.ckbCorrectAutorun.Checked = (CountOfStartupItemsItems > 0);

            string sSubTxt = Evrefen.OfficeCleanUP.Resources.strings.DisabledItemFound;
            // A count of 0 or more than 1 takes the plural text and exactly 1 takes the singular,
            // e.g. "0 … found", "1 … found", "3 … found".
            if ((SumOfDisabledItems == 0) || (SumOfDisabledItems > 1))
                sSubTxt = Evrefen.OfficeCleanUP.Resources.strings.DisabledItemsFound;

            this.lblDisabledItemsCount.Text = string.Format("{0} {1}", SumOfDisabledItems, sSubTxt);
            this.lvwDisabledItems.Items.Clear();
            // Groups are filled only when something was found. With zero entries the list stays
            // empty after the Clear above.
            if (SumOfDisabledItems > 0)
            {
                // Red highlights that at least one entry was found.
                this.lblDisabledItemsCount.ForeColor = Color.Red;
                // The three arrays are added in a fixed order: disabled items, then document
                // recovery, then startup entries. Each array goes under the caption of its
                // checkbox.
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas, Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectDisabledElements);
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas, Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectRestoreDocuments);
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas, Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectAutorun);
            }
            else
                this.ckbCorrectAll.Enabled = false;
        }

        /// <summary>
        /// Adds one row per non-null entry, with the ID in the first column and the file name in
        /// the second. An empty array adds nothing.
        /// </summary>
        private void AddDisabledListView(ItemData[] itms, string groupName)
        {
            foreach (ItemData itm in itms)
            {
                // Null entries in the data arrays are skipped.
                if (itm != null)
                {
                    // The ItemData is kept in Tag so a row can be traced back to its source entry.
                    ListViewItem item = new ListViewItem()
                    {
                        Tag = itm,
                        Text = itm.ID,
                    };
                    item.SubItems.Add(itm.FileName);
                    // Each source array goes into its own group, named after the matching checkbox
                    // text.
                    item.Group = GetListviewGroup(lvwDisabledItems, groupName);
                    // The group is assigned before the row is added, so the row appears directly
                    // under its category heading.
                    lvwDisabledItems.Items.Add(item);
                }
            }
        }




        /// <summary>
        /// Builds repair options from the reset box alone and hands them to QuickRepair.
        /// </summary>
        private void QuickRepair_Click(object sender, EventArgs e)
        {
            RepairOptions options = new RepairOptions();
            options.FactorySettings = this.ckbRepairFactory.Checked;
            QuickRepair(options);
            // The reset option is cleared after each run, so a later quick repair does not reset
            // everything unless it is ticked again.
            this.ckbRepairFactory.Checked = false;
        }

        private void RepairWithInstaller_Click(object sender, EventArgs e)
        {
            // The checkbox decides whether user settings are removed as well.
            RepairWithInstaller(this.ckbRepairWithInstallerInclUser.Checked);
        }

        /// <summary>
        /// The order matters. The flags are copied to the data object before the correction runs.
        /// The refresh runs before the boxes are cleared, because GetDisabledItemList re-checks
        /// every non-empty category, and the clearing below overrides that so all four end
        /// unchecked.
        /// </summary>
        private void Correct_Click(object sender, EventArgs e)
        {
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItems = this.ckbCorrectDisabledElements.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecovery = this.ckbCorrectDocumentRecovery.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItems = this.ckbCorrectAutorun.Checked;
            // The flags set above tell the correction which categories to process.
            CorrectionDisabledItems((OfficeComponent as IDisabledElementsSupport).DisabledItems);
            // Rebuilding after the correction updates the counts and the list from the component's
            // current data.
            SetCorrectControls();
            // Unchecking "all" first raises CorrectAll_CheckedChanged, which unlocks the non-empty
            // category boxes before they are unchecked below.
            this.ckbCorrectAll.Checked = false;
            // Each uncheck that actually changes a box raises CorrectCheckboxes_CheckedChanged,
            // which re-evaluates btnCorrect.
            this.ckbCorrectAutorun.Checked = false;
            this.ckbCorrectDisabledElements.Checked = false;
            this.ckbCorrectDocumentRecovery.Checked = false;
        }
        #endregion

        /// <summary>
        /// The designer wires lvwDisabledItems.ColumnClick here. The override only forwards to the
        /// base sorting logic.
        /// </summary>
        public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            base.GeneralListView_ColumnClick(sender, e);
        }
        #region Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructed with the components container, so disposing that container releases it too.
        /// </summary>
        private System.Windows.Forms.Timer tmrStart;
        private BorderPanel borderPanel1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TabControl tabControl1;
        private Evrefen.Controls.Ribbon.RibbonTab tabRepair;
        private GlassButton btnQuickRepair;
        /// <summary>
        /// Each row's Tag holds the ItemData it was built from, and rows are grouped by category
        /// caption.
        /// </summary>
        private ListView lvwDisabledItems;
        private ColumnHeader colDisabledItemID;
        private ColumnHeader colDisabledFileName;
        private Label lblDisabledItemsCount;
        private CheckBox ckbRepairWithInstallerInclUser;
        private CheckBox ckbCorrectAll;
        private CheckBox ckbCorrectDocumentRecovery;
        private CheckBox ckbCorrectAutorun;
        private CheckBox ckbCorrectDisabledElements;
        private CheckBox ckbRepairFactory;
        private GlassButton btnCorrect;
        private GlassButton btnRepairWithInstaller;
        private Divider divider2;
        private Divider divider1;
        /// <summary>
        /// Attached to the list as its context menu and created in the components container. Its
        /// only item is the refresh entry.
        /// </summary>
        private ContextMenuStrip cmnDisabledItems;
        private ToolStripMenuItem mnuRefreshDisabledItems;
        private Label lblCorrectDescription;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container releases the timer and the context menu created with it. The
            // base call then disposes the control and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, lays out and wires every child control, with layout suspended until the end.
        /// The "all" box has two handlers: Click re-evaluates btnCorrect and CheckedChanged locks
        /// the categories. The three category boxes use only CheckedChanged.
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
            this.btnQuickRepair = new Evrefen.Controls.GlassButton();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.borderPanel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabRepair.SuspendLayout();
            this.cmnDisabledItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // borderPanel1
            // 
            this.borderPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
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
            this.cmnDisabledItems.Size = new System.Drawing.Size(133, 26);
            // 
            // mnuRefreshDisabledItems
            // 
            this.mnuRefreshDisabledItems.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.refresh_16;
            this.mnuRefreshDisabledItems.Name = "mnuRefreshDisabledItems";
            this.mnuRefreshDisabledItems.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuRefreshDisabledItems.Size = new System.Drawing.Size(132, 22);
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
            // InfopathControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.borderPanel1);
            this.Name = "InfopathControl";
            this.Size = new System.Drawing.Size(718, 437);
            this.Load += new System.EventHandler(this.InfopathControl_Load);
            this.borderPanel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabRepair.ResumeLayout(false);
            this.tabRepair.PerformLayout();
            this.cmnDisabledItems.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
