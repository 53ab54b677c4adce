/*
 * A user control for Frontpage settings, built on OfficeComponent and helper methods from the base
 * class, with three tabs: repair and correction, add-ins, and default folders. Selecting a tab or
 * pressing F5 rebuilds that tab's controls from OfficeComponent, and the context-menu refresh
 * items call OfficeComponent.Reload first. Flags in OfficeComponent.Supports and
 * OfficeComponent.RepairSupport decide which controls are shown or enabled. After each change the
 * code applies (repair, correct, folder or add-in edit, removal), the affected list is rebuilt.
 * Culture changes re-run SetDefaultTexts, and theme scheme changes recolor the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Office;
using Evrefen.Office.Data;

namespace Evrefen.SystemControl.Controls
{
    /// <summary>
    /// Frontpageseinstellungen.
    /// </summary>
    public class FrontpageControl : OfficeBaseControl
    {
        /// <summary>
        /// Container for the timer and the three context menus created in InitializeComponent;
        /// Dispose disposes it.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.Timer tmrStart;
        /// <summary>
        /// Hosts the tab control; its BackColor follows the theme scheme in
        /// ThemeManager_SchemeChanged.
        /// </summary>
        private Evrefen.Controls.BorderPanel borderPanel1;
        private FolderBrowserDialog folderBrowserDialog1;
        private TabControl tabControl1;
        private Evrefen.Controls.Ribbon.RibbonTab tabRepair;
        private Evrefen.Controls.Ribbon.RibbonTab tabFolder;
        private Label lblTitle;
        private Evrefen.Controls.GlassButton btnFolderApply;
        private Evrefen.Controls.GlassButton btnFolderChange;
        private TextBox txtFolderPath;
        private Label lblFolderTitle;
        /// <summary>
        /// Each row's Tag holds the Folder it was built from; the selection and apply handlers read
        /// it back from there.
        /// </summary>
        private ListView lvwDefaultFolders;
        private ColumnHeader colFolderDescription;
        private ColumnHeader colFolderPath;
        private Evrefen.Controls.GlassButton btnQuickRepair;
        private Evrefen.Controls.Ribbon.RibbonTab tabAddins;
        private Label lblTitleAddins;
        private Label lblAddinTitleName;
        /// <summary>
        /// Bound to Frame.LoadBehaviorList in SetDefaultTexts; the items are LoadBehavior entries
        /// shown by their Name.
        /// </summary>
        private ComboBox cboLoadBehavior;
        /// <summary>
        /// Each row's Tag holds its Addin; the sub-items follow the column order: description, load
        /// behavior name, file name, add-in type.
        /// </summary>
        private ListView lvwAddins;
        private ColumnHeader colAddinsTitle;
        private ColumnHeader colAddinsDescription;
        private ColumnHeader colAddinsLoadBehavior;
        private ColumnHeader colAddinsFileName;
        private ColumnHeader colAddinsType;
        private Evrefen.Controls.GlassButton btnAddinChange;
        /// <summary>
        /// Rows carry DisabledElements.ItemData in Tag and are grouped by category, using the text
        /// of the matching correction checkbox as the group name.
        /// </summary>
        private ListView lvwDisabledItems;
        private ColumnHeader colDisabledItemID;
        private ColumnHeader colDisabledFileName;
        private Label lblDisabledItemsCount;
        private CheckBox ckbRepairWithInstallerInclUser;
        /// <summary>
        /// While checked, it checks and locks every category checkbox whose category has items (see
        /// CorrectAll_CheckedChanged).
        /// </summary>
        private CheckBox ckbCorrectAll;
        private CheckBox ckbCorrectDocumentRecovery;
        private CheckBox ckbCorrectAutorun;
        private CheckBox ckbCorrectDisabledElements;
        private CheckBox ckbRepairFactory;
        private Evrefen.Controls.GlassButton btnCorrect;
        private Evrefen.Controls.GlassButton btnRepairWithInstaller;
        private Evrefen.Controls.Divider divider2;
        private Evrefen.Controls.Divider divider1;
        private ContextMenuStrip cmnDisabledItems;
        private ToolStripMenuItem mnuRefreshDisabledItems;
        private ContextMenuStrip cmnAddins;
        private ToolStripMenuItem mnuRefreshAddins;
        private ContextMenuStrip cmnFolders;
        private ToolStripMenuItem mnuRefreshFolders;
        private Label lblCorrectDescription;
        private ToolStripMenuItem mnuAddinsRemove;
        private ToolStripMenuItem mnuFolderRemove;
        private CheckBox ckbEditorOptions;
        private CheckBox ckbExplorerOptions;


        /// <summary>
        /// FrontpageControl.
        /// </summary>
        public FrontpageControl(IFrame frame)
            : base(frame, OfficeProducts.Frontpage)
        {
            // The handler touches controls, but the event can only fire after the constructor has
            // finished, by which time InitializeComponent has created them.
            this.Frame.CultureChanged += new EventHandler(SetDefaultTexts);
            Evrefen.Controls.Forms.Themes.ThemeManager.SchemeChanged += new EventHandler(ThemeManager_SchemeChanged);
            InitializeComponent();

            // All three lists share the base class's ListViewSorter, which
            // GeneralListView_ColumnClick drives when a column header is clicked.
            this.lvwAddins.ListViewItemSorter = ListViewSorter;
            this.lvwDefaultFolders.ListViewItemSorter = ListViewSorter;
            this.lvwDisabledItems.ListViewItemSorter = ListViewSorter;

            // Called with null EventArgs, so the branch that changes the application language and
            // refreshes the current tab is skipped during construction.
            SetDefaultTexts(null, null);
        }


        ///<summary>Setzt alle Textelemente mit den entsprechenden Werten aus der Resourcendatei.</summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            // The same text resources are reapplied on every culture change, so the designer's
            // German and English defaults are always overwritten.
            this.folderBrowserDialog1.Description = Resources.strings.FolderBrowseDescription;

            this.btnQuickRepair.Text = Resources.strings.QuickRepair;
            this.btnRepairWithInstaller.Text = Resources.strings.RepairWithInstaller;
            this.btnCorrect.Text = Resources.strings.Correct;

            this.ckbRepairFactory.Text = Resources.strings.ckbRepairFactory;
            this.ckbEditorOptions.Text = Resources.strings.ckbEditorOptions;
            this.ckbExplorerOptions.Text = Resources.strings.ckbExplorerOptions;
            this.ckbRepairWithInstallerInclUser.Text = Resources.strings.ckbRepairWithInstallerInclUser;
            this.ckbCorrectDisabledElements.Text = Resources.strings.ckbCorrectDisabledElements;
            this.ckbCorrectAutorun.Text = Resources.strings.ckbCorrectAutorun;
            this.ckbCorrectDocumentRecovery.Text = Resources.strings.ckbCorrectRestoreDocuments;
            this.ckbCorrectAll.Text = Resources.strings.ckbCorrectAll;
            this.lblCorrectDescription.Text = Resources.strings.CorrectDescription;

            this.tabRepair.Text = Resources.strings.TabRepair;
            this.tabAddins.Text = Resources.strings.Addins;
            this.tabFolder.Text = Resources.strings.TabFolder;

            this.colFolderDescription.Text = Resources.strings.Description;
            this.colFolderPath.Text = Resources.strings.Folder;

            this.colDisabledItemID.Text = Resources.strings.ID;
            this.colDisabledFileName.Text = Resources.strings.FileName;

            this.colAddinsDescription.Text = Resources.strings.Description;
            this.colAddinsFileName.Text = Resources.strings.FileName;
            this.colAddinsLoadBehavior.Text = Resources.strings.colAddinsLoadBehavior;
            this.colAddinsTitle.Text = Resources.strings.Title;
            this.colAddinsType.Text = Resources.strings.colAddinsType;

            this.lblTitle.Text = Resources.strings.TitleEndWithDot;
            this.lblTitleAddins.Text = Resources.strings.TitleEndWithDot;

            this.btnFolderApply.Text = Resources.strings.Apply;
            this.btnAddinChange.Text = Resources.strings.Apply;

            this.mnuRefreshAddins.Text = Resources.strings.Refresh;
            this.mnuAddinsRemove.Text = Resources.strings.Remove;
            this.mnuRefreshDisabledItems.Text = Resources.strings.Refresh;
            this.mnuRefreshFolders.Text = Resources.strings.Refresh;
            this.mnuFolderRemove.Text = Resources.strings.Remove;

            if (string.IsNullOrEmpty(this.lblFolderTitle.Text))
                this.lblFolderTitle.Text = null;

            if (string.IsNullOrEmpty(this.lblAddinTitleName.Text))
                this.lblAddinTitleName.Text = null;

            // The data source is rebound on every call, including culture changes; DisplayMember
            // shows each entry's Name property.
            cboLoadBehavior.DataSource = Frame.LoadBehaviorList;
            cboLoadBehavior.DisplayMember = "Name";

            // e is only non-null when CultureChanged raised this handler, not when the constructor
            // calls it.
            if (e != null)
            {
                // Passes the new UI culture to the office component, then re-runs the tab
                // selection logic so the visible tab's lists are rebuilt.
                OfficeComponent.ChangeApplicationLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture);
                TabControl1_Selected(sender, new TabControlEventArgs(tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
            }
        }


        /// <summary>
        /// Fills the repair tab first, because it is the tab selected at start (SelectedIndex 0)
        /// and TabControl.Selected does not fire for the initial tab.
        /// </summary>
        private void FrontpageControl_Load(object sender, EventArgs e)
        {
            SetStartControls();
            Officecomponent_RunningChanged(sender, e);

            // Reuses the theme handler to apply the current scheme's colors once at load.
            ThemeManager_SchemeChanged(sender, e);
        }


        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            this.BackColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.ClientBackColor;
            this.borderPanel1.BackColor = this.BackColor;
        }


        /// <summary>
        /// Checking full reset also checks and locks the editor and explorer boxes; unchecking it
        /// clears and unlocks them. Boxes the component does not support are left alone, so they
        /// keep the disabled state from SetRepairControls.
        /// </summary>
        private void ckbRepairFactory_CheckedChanged(object sender, EventArgs e)
        {
            if (OfficeComponent.RepairSupport.FrontpageEditor)
            {
                ckbEditorOptions.Checked = ckbRepairFactory.Checked;
                ckbEditorOptions.Enabled = !ckbRepairFactory.Checked;
            }

            if (OfficeComponent.RepairSupport.FrontpageExplorer)
            {
                ckbExplorerOptions.Checked = ckbRepairFactory.Checked;
                ckbExplorerOptions.Enabled = !ckbRepairFactory.Checked;
            }
        }


        /// <summary>
        /// Mirrors the all box onto each category box only when that category has items. Empty
        /// categories stay disabled and unchecked, as set by GetDisabledItemList.
        /// </summary>
        private void CorrectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CountOfStartupItemsItems > 0)
            {
                this.ckbCorrectAutorun.Checked = ckbCorrectAll.Checked;
                this.ckbCorrectAutorun.Enabled = !ckbCorrectAll.Checked;
            }

            if (this.CountOfDisabledItems > 0)
            {
                this.ckbCorrectDisabledElements.Checked = ckbCorrectAll.Checked;
                this.ckbCorrectDisabledElements.Enabled = !ckbCorrectAll.Checked;
            }

            if (this.CountOfDocumentRecoveryItems > 0)
            {
                this.ckbCorrectDocumentRecovery.Checked = ckbCorrectAll.Checked;
                this.ckbCorrectDocumentRecovery.Enabled = !ckbCorrectAll.Checked;
            }
        }


        /// <summary>
        /// Tab changes only re-read OfficeComponent and do not call Reload. The repair tab needs
        /// both its repair and correction sections set.
        /// </summary>
        private void TabControl1_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == this.tabRepair)
            {
                this.SetRepairControls();
                this.SetCorrectControls();
            }
            else if (e.TabPage == this.tabAddins)
            {
                this.SetAddinsControls();
            }
            else if (e.TabPage == this.tabFolder)
            {
                this.SetFolderControls();
            }
        }


        /// <summary>
        /// F5 on the tab strip rebuilds the current tab without calling Reload. On the repair tab
        /// it refreshes only the disabled-item list, not the repair capability flags.
        /// </summary>
        private void TabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                if (this.tabControl1.SelectedTab == this.tabRepair)
                    GetDisabledItemList();
                else if (this.tabControl1.SelectedTab == this.tabAddins)
                    SetAddinsControls();
                else if (this.tabControl1.SelectedTab == this.tabFolder)
                    SetFolderControls();
            }
        }


        /// <summary>
        /// Reload runs before the rebuild, so the counts and lists reflect the current state rather
        /// than cached data.
        /// </summary>
        private void RefreshDisabledItems_Click(object sender, EventArgs e)
        {
            OfficeComponent.Reload();
            GetDisabledItemList();
        }

        private void RefreshAddins_Click(object sender, EventArgs e)
        {
            OfficeComponent.Reload();
            this.SetAddinsControls();
        }


        private void RefreshFolders_Click(object sender, EventArgs e)
        {
            OfficeComponent.Reload();
            this.SetFolderControls();
        }


        /// <summary>
        /// Wired to Click, not CheckedChanged. WinForms changes Checked (and runs
        /// ckbRepairFactory_CheckedChanged) before raising Click, so this sees the final states of
        /// all three boxes.
        /// </summary>
        private void RepairCheckboxes_Click(object sender, EventArgs e)
        {
            this.btnQuickRepair.Enabled = ckbRepairFactory.Checked || ckbEditorOptions.Checked || ckbExplorerOptions.Checked;
        }


        /// <summary>
        /// Wired to CheckedChanged of the three category boxes and to Click of the all box. The
        /// Correct button is enabled while any of the four is checked.
        /// </summary>
        private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
        {
            this.btnCorrect.Enabled = this.ckbCorrectAll.Checked || this.ckbCorrectAutorun.Checked || this.ckbCorrectDisabledElements.Checked || this.ckbCorrectDocumentRecovery.Checked;
        }


        private void SetStartControls()
        {
            SetRepairControls();
            SetCorrectControls();
        }


        /// <summary>
        /// Each repair checkbox is enabled only if RepairSupport allows it. The installer button,
        /// its user-settings checkbox and divider1 are shown or hidden together.
        /// </summary>
        private void SetRepairControls()
        {
            this.ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
            this.ckbEditorOptions.Enabled = OfficeComponent.RepairSupport.FrontpageEditor;
            this.ckbExplorerOptions.Enabled = OfficeComponent.RepairSupport.FrontpageExplorer;

            this.btnRepairWithInstaller.Visible = OfficeComponent.Supports.RepairWithInstaller;
            this.ckbRepairWithInstallerInclUser.Visible = OfficeComponent.Supports.RepairWithInstaller;
            this.divider1.Visible = OfficeComponent.Supports.RepairWithInstaller;
        }


        /// <summary>
        /// The whole correction section is shown or hidden by one flag. The list is filled only
        /// when it is supported, because GetDisabledItemList casts OfficeComponent to
        /// IDisabledElementsSupport.
        /// </summary>
        private void SetCorrectControls()
        {
            this.btnCorrect.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectAll.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectAutorun.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectDisabledElements.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectDocumentRecovery.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.lvwDisabledItems.Visible= OfficeComponent.Supports.CorrectingDisabledItems;
            this.lblCorrectDescription.Visible= OfficeComponent.Supports.CorrectingDisabledItems;

            if (OfficeComponent.Supports.CorrectingDisabledItems)
                GetDisabledItemList();
        }


        private void GetDisabledItemList()
        {
            // Each category box is enabled and checked exactly when its count is above zero. After
            // a refresh, every non-empty category is therefore preselected, and the CheckedChanged
            // handler enables btnCorrect.
            ckbCorrectDisabledElements.Enabled = ckbCorrectDisabledElements.Checked = (this.CountOfDisabledItems > 0);
            ckbCorrectDocumentRecovery.Enabled = ckbCorrectDocumentRecovery.Checked = (this.CountOfDocumentRecoveryItems > 0);
            ckbCorrectAutorun.Enabled = ckbCorrectAutorun.Checked = (this.CountOfStartupItemsItems > 0);

            // The singular text is used only when the sum is exactly 1. For example, 0 and 3 both
            // take the plural form, giving "0 …" and "3 …".
            string found = Resources.strings.DisabledItemFound;
            if (SumOfDisabledItems == 0 || SumOfDisabledItems > 1)
                found = Resources.strings.DisabledItemsFound;

            lblDisabledItemsCount.Text = string.Format("{0} {1}", SumOfDisabledItems, found);

            // Cleared before refilling so repeated refreshes do not duplicate rows.
            lvwDisabledItems.Items.Clear();
            if (SumOfDisabledItems > 0)
            {
                lblDisabledItemsCount.ForeColor = Color.Red;
                // The three categories are added in a fixed order: disabled items, document
                // recovery, startup items. Each becomes its own group, named by the text of the
                // matching checkbox.
                AddDisabledListView(((OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas), Evrefen.SystemControl.Resources.strings.ckbCorrectDisabledElements);
                AddDisabledListView(((OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas), Evrefen.SystemControl.Resources.strings.ckbCorrectRestoreDocuments);
                AddDisabledListView(((OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas), Evrefen.SystemControl.Resources.strings.ckbCorrectAutorun);
            }
            else
            {
                // With nothing found, the all box is disabled, since there is nothing to select.
                this.ckbCorrectAll.Enabled = false;
                return;
            }
        }


        /// <summary>
        /// Null entries in the array are skipped. Each row shows the ID with the file name as a
        /// sub-item and is placed in the group that GetListViewGroup returns for groupName.
        /// </summary>
        private void AddDisabledListView(Office.Data.DisabledElements.ItemData[] itms, string groupName)
        {
            ListViewItem item = null;
            foreach (Office.Data.DisabledElements.ItemData data in itms)
            {
                if (data != null)
                {
                    item = new ListViewItem();
                    item.Tag = data;
                    item.Text = data.ID;
                    item.SubItems.Add(data.FileName);
                    item.Group = GetListViewGroup(this.lvwDisabledItems, groupName);
                    lvwDisabledItems.Items.Add(item);
                }
            }
        }


        /// <summary>
        /// The list is cleared and enabled per DefaultPathConfig. EnableFolderControls(false) then
        /// disables the edit controls just enabled above and clears path and title until a row is
        /// selected.
        /// </summary>
        private void SetFolderControls()
        {
            this.lvwDefaultFolders.Items.Clear();
            this.lvwDefaultFolders.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            this.btnFolderChange.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            this.txtFolderPath.Enabled = OfficeComponent.Supports.DefaultPathConfig;

            EnableFolderControls(false);

            // Without folder support, the list stays empty and disabled.
            if (!OfficeComponent.Supports.DefaultPathConfig)
                return;

            ListViewItem item = null;
            foreach (Folder data in (OfficeComponent as IFolderSupport).Folders)
            {
                if (data != null)
                {
                    item = new ListViewItem();
                    item.Text = data.Title;
                    item.Tag = data;
                    item.SubItems.Add(data.FolderPath);
                    this.lvwDefaultFolders.Items.Add(item);
                }
            }
        }


        /// <summary>
        /// The add-in list and its edit controls are enabled if either normal or COM add-ins are
        /// supported.
        /// </summary>
        private void SetAddinsControls()
        {
            this.lvwAddins.Items.Clear();

            this.lvwAddins.Enabled = (OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins);
            this.btnAddinChange.Enabled = (OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins);
            this.cboLoadBehavior.Enabled = (OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins);

            if (!OfficeComponent.Supports.Addins && !OfficeComponent.Supports.COMAddins)
                return;

            // Clears the title label and load-behavior box left over from a previous selection,
            // since the list was just emptied.
            EnableAddinEditControls(false);

            ListViewItem item = null;
            LoadBehavior lbe = null;
            foreach (Addin data in (OfficeComponent as IAddinSupport).Addins)
            {
                if (data != null)
                {
                    item = new ListViewItem();
                    item.Text = data.FriendlyName;
                    item.Tag = data;
                    item.SubItems.Add(data.Description);

                    // The stored raw value is mapped to a LoadBehavior entry. If no entry matches,
                    // the column gets an empty string instead of failing.
                    lbe = LoadBehavior.Find(data.LoadBehavior);
                    if (lbe != null)
                        item.SubItems.Add(lbe.Name);
                    else
                        item.SubItems.Add(string.Empty);

                    item.SubItems.Add(data.FileName);
                    // Shows the name of the AddinTypes member that matches the add-in's type.
                    item.SubItems.Add(Enum.GetName(typeof(AddinTypes), data.Addintype));
                    this.lvwAddins.Items.Add(item);
                }
            }
        }


        /// <summary>
        /// Collects the three checkbox states into RepairOptions and hands them to the base class
        /// QuickRepair.
        /// </summary>
        void QuickRepair_Click(object sender, EventArgs e)
        {
		  RepairOptions options = new RepairOptions();
		  options.FactorySettings = this.ckbRepairFactory.Checked;
		  options.FrontpageEditor = this.ckbEditorOptions.Checked;
		  options.FrontpageExplorer = this.ckbExplorerOptions.Checked;
		  QuickRepair(options);
            // Checking and then unchecking full reset runs ckbRepairFactory_CheckedChanged twice,
            // which leaves the supported sub-boxes unchecked and enabled. Setting Checked does not
            // raise Click, so RepairCheckboxes_Click is not run here.
            this.ckbRepairFactory.Checked = true;
            this.ckbRepairFactory.Checked = false;
		}


        private void RepairWithInstaller_Click(object sender, EventArgs e)
        {
            // The checkbox decides whether user settings are included in the installer repair.
            this.RepairWithInstaller(ckbRepairWithInstallerInclUser.Checked);
        }


        /// <summary>
        /// Copies the three category choices onto the component's DisabledItems object before
        /// passing that object to CorrectionDisabledItems.
        /// </summary>
        private void Correct_Click(object sender, EventArgs e)
        {
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItems = this.ckbCorrectDisabledElements.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecovery = this.ckbCorrectDocumentRecovery.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItems = this.ckbCorrectAutorun.Checked;
            this.CorrectionDisabledItems((OfficeComponent as IDisabledElementsSupport).DisabledItems);
            // Rebuilds the list without Reload. This rechecks non-empty categories, so the
            // unchecks below run afterwards and leave btnCorrect disabled.
            this.SetCorrectControls();
            // Unchecking the all box re-enables and clears every category box that still has
            // items.
            this.ckbCorrectAll.Checked = false;
            this.ckbCorrectAutorun.Checked = false;
            this.ckbCorrectDisabledElements.Checked = false;
            this.ckbCorrectDocumentRecovery.Checked = false;
        }


        /// <summary>
        /// With no selection, the path box and title are cleared and disabled. Otherwise they are
        /// filled from the Folder held in the selected row's Tag.
        /// </summary>
        private void DefaultFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
                return;
            }

            EnableFolderControls(true);
            Folder folder = lvwDefaultFolders.SelectedItems[0].Tag as Folder;
            lblFolderTitle.Text = folder.Title;
            txtFolderPath.Text = folder.FolderPath;
        }


        /// <summary>
        /// Also wired to double-click on the folder list. The dialog starts at the current path,
        /// and the text box is replaced only when the dialog returns OK.
        /// </summary>
        private void FolderChange_Click(object sender, EventArgs e)
        {
            string folder = null;
            if (FolderBrowse(txtFolderPath.Text,out folder)== DialogResult.OK)
                txtFolderPath.Text = folder;
        }


        /// <summary>
        /// ChangeStandardFolder receives the text box itself, not its text. The list is then
        /// rebuilt, which clears the edit fields again.
        /// </summary>
        private void FolderApply_Click(object sender, EventArgs e)
        {
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
                return;
            }

            EnableFolderControls(true);
            this.ChangeStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Folder, this.txtFolderPath);
            this.SetFolderControls();
        }


        /// <summary>
        /// Disabling also clears the path and title, so no stale values remain. The remove menu
        /// item follows the same state.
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
            btnFolderApply.Enabled = enable;
            this.mnuFolderRemove.Enabled = enable;
        }


        /// <summary>
        /// The list is rebuilt only when RemoveStandardFolder reports success.
        /// </summary>
        private void FolderRemove_Click(object sender, EventArgs e)
        {
            if (lvwDefaultFolders.SelectedItems.Count < 1)
                return;

            if (RemoveStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Folder))
                this.SetFolderControls();
        }


        /// <summary>
        /// Add-ins of type Standard are listed but cannot be edited; only other types enable the
        /// load-behavior box, apply and remove.
        /// </summary>
        private void Addins_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1)
            {
                EnableAddinEditControls(false);
                return;
            }

            Addin addin = lvwAddins.SelectedItems[0].Tag as Addin;
            if (addin == null || addin.Addintype == AddinTypes.Standard)
            {
                EnableAddinEditControls(false);
                return;
            }

            EnableAddinEditControls(true);
            this.lblAddinTitleName.Text = addin.FriendlyName;
            // Selects the list entry that matches the add-in's stored value, or nothing if no
            // entry matches.
            this.cboLoadBehavior.SelectedItem = LoadBehavior.Find(addin.LoadBehavior);
        }


        /// <summary>
        /// The combo box has no ValueMember, so SelectedValue is the selected LoadBehavior entry
        /// itself. Find converts it into the value stored on the add-in, which is then saved before
        /// the list is rebuilt.
        /// </summary>
        private void AddinChange_Click(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1)
                return;
            Addin addin = lvwAddins.SelectedItems[0].Tag as Addin;
            if (addin != null)
            {
                addin.LoadBehavior = LoadBehavior.Find(cboLoadBehavior.SelectedValue as LoadBehavior);
                addin.Save();
                this.SetAddinsControls();
            }
        }


        /// <summary>
        /// Disabling clears the title and combo text. The remove menu item is toggled together with
        /// the edit controls.
        /// </summary>
        private void EnableAddinEditControls(bool enable)
        {
            if (!enable)
            {
                this.lblAddinTitleName.Text = null;
                this.cboLoadBehavior.Text = null;
            }

            this.cboLoadBehavior.Enabled = enable;
            this.btnAddinChange.Enabled = enable;
            this.mnuAddinsRemove.Enabled = enable;
        }


        /// <summary>
        /// Removes the selected add-in and rebuilds the list. Nothing happens if no row is selected
        /// or its Tag is not an Addin.
        /// </summary>
        private void AddinsRemove_Click(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1)
                return;

            Addin addin = lvwAddins.SelectedItems[0].Tag as Addin;
            if (addin != null)
            {
                addin.Remove();
                this.SetAddinsControls();
            }
        }


		/// <summary>
		/// Handler for column clicks on all three lists; sorting is left entirely to the base
		/// implementation.
		/// </summary>
		public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			base.GeneralListView_ColumnClick(sender, e);
		}


        /// <summary>
        /// Used resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes the timer and context menus registered with it in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Initialisiert die Komponente.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.tmrStart = new System.Windows.Forms.Timer(this.components);
            this.borderPanel1 = new Evrefen.Controls.BorderPanel();
            this.tabControl1 = new TabControl();
            this.tabRepair = new Evrefen.Controls.Ribbon.RibbonTab();
            this.ckbEditorOptions = new CheckBox();
            this.ckbExplorerOptions = new CheckBox();
            this.lblCorrectDescription = new Label();
            this.btnCorrect = new Evrefen.Controls.GlassButton();
            this.btnRepairWithInstaller = new Evrefen.Controls.GlassButton();
            this.divider2 = new Evrefen.Controls.Divider();
            this.divider1 = new Evrefen.Controls.Divider();
            this.lvwDisabledItems = new ListView();
            this.colDisabledItemID = new ColumnHeader();
            this.colDisabledFileName = new ColumnHeader();
            this.cmnDisabledItems = new ContextMenuStrip(this.components);
            this.mnuRefreshDisabledItems = new ToolStripMenuItem();
            this.lblDisabledItemsCount = new Label();
            this.ckbRepairWithInstallerInclUser = new CheckBox();
            this.ckbCorrectAll = new CheckBox();
            this.ckbCorrectDocumentRecovery = new CheckBox();
            this.ckbCorrectAutorun = new CheckBox();
            this.ckbCorrectDisabledElements = new CheckBox();
            this.ckbRepairFactory = new CheckBox();
            this.btnQuickRepair = new Evrefen.Controls.GlassButton();
            this.tabAddins = new Evrefen.Controls.Ribbon.RibbonTab();
            this.btnAddinChange = new Evrefen.Controls.GlassButton();
            this.lblTitleAddins = new Label();
            this.lblAddinTitleName = new Label();
            this.cboLoadBehavior = new ComboBox();
            this.lvwAddins = new ListView();
            this.colAddinsTitle = new ColumnHeader();
            this.colAddinsDescription = new ColumnHeader();
            this.colAddinsLoadBehavior = new ColumnHeader();
            this.colAddinsFileName = new ColumnHeader();
            this.colAddinsType = new ColumnHeader();
            this.cmnAddins = new ContextMenuStrip(this.components);
            this.mnuAddinsRemove = new ToolStripMenuItem();
            this.mnuRefreshAddins = new ToolStripMenuItem();
            this.tabFolder = new Evrefen.Controls.Ribbon.RibbonTab();
            this.lblTitle = new Label();
            this.btnFolderApply = new Evrefen.Controls.GlassButton();
            this.btnFolderChange = new Evrefen.Controls.GlassButton();
            this.txtFolderPath = new TextBox();
            this.lblFolderTitle = new Label();
            this.lvwDefaultFolders = new ListView();
            this.colFolderDescription = new ColumnHeader();
            this.colFolderPath = new ColumnHeader();
            this.cmnFolders = new ContextMenuStrip(this.components);
            this.mnuFolderRemove = new ToolStripMenuItem();
            this.mnuRefreshFolders = new ToolStripMenuItem();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.borderPanel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabRepair.SuspendLayout();
            this.cmnDisabledItems.SuspendLayout();
            this.tabAddins.SuspendLayout();
            this.cmnAddins.SuspendLayout();
            this.tabFolder.SuspendLayout();
            this.cmnFolders.SuspendLayout();
            this.SuspendLayout();
            // 
            // borderPanel1
            // 
            this.borderPanel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.borderPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.borderPanel1.BottomBorderSize = 1;
            this.borderPanel1.Controls.Add(this.tabControl1);
            this.borderPanel1.LeftBorderSize = 1;
            this.borderPanel1.Location = new Point(4, 28);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.RightBorderSize = 1;
            this.borderPanel1.Size = new Size(710, 404);
            this.borderPanel1.TabIndex = 60;
            this.borderPanel1.TopBorderSize = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabRepair);
            this.tabControl1.Controls.Add(this.tabAddins);
            this.tabControl1.Controls.Add(this.tabFolder);
            this.tabControl1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tabControl1.Location = new Point(0, 10);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(710, 394);
            this.tabControl1.TabIndex = 54;
            this.tabControl1.Selected += new TabControlEventHandler(this.TabControl1_Selected);
            this.tabControl1.KeyDown += new KeyEventHandler(this.TabControl1_KeyDown);
            // 
            // tabRepair
            // 
            this.tabRepair.Controls.Add(this.ckbEditorOptions);
            this.tabRepair.Controls.Add(this.ckbExplorerOptions);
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
            this.tabRepair.Location = new Point(4, 22);
            this.tabRepair.Name = "tabRepair";
            this.tabRepair.Padding = new Padding(3);
            this.tabRepair.Size = new Size(702, 368);
            this.tabRepair.TabIndex = 0;
            this.tabRepair.Text = "Repair";
            this.tabRepair.UseVisualStyleBackColor = true;
            // 
            // ckbEditorOptions
            // 
            this.ckbEditorOptions.AutoSize = true;
            this.ckbEditorOptions.Location = new Point(14, 39);
            this.ckbEditorOptions.Name = "ckbEditorOptions";
            this.ckbEditorOptions.Size = new Size(185, 17);
            this.ckbEditorOptions.TabIndex = 39;
            this.ckbEditorOptions.Text = "Editor-Einstellungen zurücksetzen";
            this.ckbEditorOptions.UseVisualStyleBackColor = true;
            this.ckbEditorOptions.Click += new EventHandler(this.RepairCheckboxes_Click);
            // 
            // ckbExplorerOptions
            // 
            this.ckbExplorerOptions.AutoSize = true;
            this.ckbExplorerOptions.Location = new Point(14, 62);
            this.ckbExplorerOptions.Name = "ckbExplorerOptions";
            this.ckbExplorerOptions.Size = new Size(196, 17);
            this.ckbExplorerOptions.TabIndex = 40;
            this.ckbExplorerOptions.Text = "Explorer-Einstellungen zurücksetzen";
            this.ckbExplorerOptions.UseVisualStyleBackColor = true;
            this.ckbExplorerOptions.Click += new EventHandler(this.RepairCheckboxes_Click);
            // 
            // lblCorrectDescription
            // 
            this.lblCorrectDescription.AutoSize = true;
            this.lblCorrectDescription.Location = new Point(11, 180);
            this.lblCorrectDescription.Name = "lblCorrectDescription";
            this.lblCorrectDescription.Size = new Size(341, 13);
            this.lblCorrectDescription.TabIndex = 38;
            this.lblCorrectDescription.Text = "Select here determines what of the disabled types should be corrected.";
            // 
            // btnCorrect
            // 
            this.btnCorrect.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnCorrect.AnimateGlow = true;
            this.btnCorrect.Enabled = false;
            this.btnCorrect.Location = new Point(534, 178);
            this.btnCorrect.Name = "btnCorrect";
            this.btnCorrect.Size = new Size(154, 36);
            this.btnCorrect.TabIndex = 37;
            this.btnCorrect.Text = "Correct";
            this.btnCorrect.Click += new EventHandler(this.Correct_Click);
            // 
            // btnRepairWithInstaller
            // 
            this.btnRepairWithInstaller.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnRepairWithInstaller.AnimateGlow = true;
            this.btnRepairWithInstaller.Location = new Point(534, 112);
            this.btnRepairWithInstaller.Name = "btnRepairWithInstaller";
            this.btnRepairWithInstaller.Size = new Size(154, 36);
            this.btnRepairWithInstaller.TabIndex = 36;
            this.btnRepairWithInstaller.Text = "Repair with Installer";
            this.btnRepairWithInstaller.Click += new EventHandler(this.RepairWithInstaller_Click);
            // 
            // divider2
            // 
            this.divider2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.divider2.DirectionX = Evrefen.Controls.Direction.Right;
            this.divider2.Location = new Point(14, 93);
            this.divider2.Name = "divider2";
            this.divider2.PointColor = System.Drawing.Color.DarkGray;
            this.divider2.PointSize = new Size(3, 3);
            this.divider2.ShadowColor = System.Drawing.Color.Transparent;
            this.divider2.ShadowSize = new Size(5, 5);
            this.divider2.Size = new Size(680, 10);
            this.divider2.SpacingSize = new Size(2, 2);
            this.divider2.TabIndex = 21;
            // 
            // divider1
            // 
            this.divider1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.divider1.DirectionX = Evrefen.Controls.Direction.Right;
            this.divider1.Location = new Point(11, 159);
            this.divider1.Name = "divider1";
            this.divider1.PointColor = System.Drawing.Color.DarkGray;
            this.divider1.PointSize = new Size(3, 3);
            this.divider1.ShadowColor = System.Drawing.Color.Transparent;
            this.divider1.ShadowSize = new Size(5, 5);
            this.divider1.Size = new Size(680, 10);
            this.divider1.SpacingSize = new Size(2, 2);
            this.divider1.TabIndex = 35;
            // 
            // lvwDisabledItems
            // 
            this.lvwDisabledItems.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lvwDisabledItems.Columns.AddRange(new ColumnHeader[] {
            this.colDisabledItemID,
            this.colDisabledFileName});
            this.lvwDisabledItems.ContextMenuStrip = this.cmnDisabledItems;
            this.lvwDisabledItems.FullRowSelect = true;
            this.lvwDisabledItems.Location = new Point(11, 256);
            this.lvwDisabledItems.Name = "lvwDisabledItems";
            this.lvwDisabledItems.Size = new Size(677, 95);
            this.lvwDisabledItems.TabIndex = 34;
            this.lvwDisabledItems.UseCompatibleStateImageBehavior = false;
            this.lvwDisabledItems.View = View.Details;
            this.lvwDisabledItems.ColumnClick += new ColumnClickEventHandler(this.GeneralListView_ColumnClick);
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
            this.cmnDisabledItems.Items.AddRange(new ToolStripItem[] {
            this.mnuRefreshDisabledItems});
            this.cmnDisabledItems.Name = "cmnDisabledItems";
            this.cmnDisabledItems.Size = new Size(136, 26);
            // 
            // mnuRefreshDisabledItems
            // 
            this.mnuRefreshDisabledItems.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
            this.mnuRefreshDisabledItems.Name = "mnuRefreshDisabledItems";
            this.mnuRefreshDisabledItems.ShortcutKeys = Keys.F5;
            this.mnuRefreshDisabledItems.Size = new Size(135, 22);
            this.mnuRefreshDisabledItems.Text = "Refresh";
            this.mnuRefreshDisabledItems.Click += new EventHandler(this.RefreshDisabledItems_Click);
            // 
            // lblDisabledItemsCount
            // 
            this.lblDisabledItemsCount.AutoSize = true;
            this.lblDisabledItemsCount.Location = new Point(11, 240);
            this.lblDisabledItemsCount.Name = "lblDisabledItemsCount";
            this.lblDisabledItemsCount.Size = new Size(0, 13);
            this.lblDisabledItemsCount.TabIndex = 33;
            // 
            // ckbRepairWithInstallerInclUser
            // 
            this.ckbRepairWithInstallerInclUser.AutoSize = true;
            this.ckbRepairWithInstallerInclUser.Location = new Point(14, 121);
            this.ckbRepairWithInstallerInclUser.Name = "ckbRepairWithInstallerInclUser";
            this.ckbRepairWithInstallerInclUser.Size = new Size(200, 17);
            this.ckbRepairWithInstallerInclUser.TabIndex = 32;
            this.ckbRepairWithInstallerInclUser.Text = "Entferne auch Benutzereinstellungen";
            this.ckbRepairWithInstallerInclUser.UseVisualStyleBackColor = true;
            // 
            // ckbCorrectAll
            // 
            this.ckbCorrectAll.AutoSize = true;
            this.ckbCorrectAll.Location = new Point(211, 223);
            this.ckbCorrectAll.Name = "ckbCorrectAll";
            this.ckbCorrectAll.Size = new Size(85, 17);
            this.ckbCorrectAll.TabIndex = 30;
            this.ckbCorrectAll.Text = "Alle Einträge";
            this.ckbCorrectAll.UseVisualStyleBackColor = true;
            this.ckbCorrectAll.Click += new EventHandler(this.CorrectCheckboxes_CheckedChanged);
            this.ckbCorrectAll.CheckedChanged += new EventHandler(this.CorrectAll_CheckedChanged);
            // 
            // ckbCorrectDocumentRecovery
            // 
            this.ckbCorrectDocumentRecovery.AutoSize = true;
            this.ckbCorrectDocumentRecovery.Location = new Point(14, 223);
            this.ckbCorrectDocumentRecovery.Name = "ckbCorrectDocumentRecovery";
            this.ckbCorrectDocumentRecovery.Size = new Size(172, 17);
            this.ckbCorrectDocumentRecovery.TabIndex = 29;
            this.ckbCorrectDocumentRecovery.Text = "Wiederherstellbare Dokumente";
            this.ckbCorrectDocumentRecovery.UseVisualStyleBackColor = true;
            this.ckbCorrectDocumentRecovery.CheckedChanged += new EventHandler(this.CorrectCheckboxes_CheckedChanged);
            // 
            // ckbCorrectAutorun
            // 
            this.ckbCorrectAutorun.AutoSize = true;
            this.ckbCorrectAutorun.Location = new Point(211, 199);
            this.ckbCorrectAutorun.Name = "ckbCorrectAutorun";
            this.ckbCorrectAutorun.Size = new Size(166, 17);
            this.ckbCorrectAutorun.TabIndex = 28;
            this.ckbCorrectAutorun.Text = "Deaktivierte Autostarteinträge";
            this.ckbCorrectAutorun.UseVisualStyleBackColor = true;
            this.ckbCorrectAutorun.CheckedChanged += new EventHandler(this.CorrectCheckboxes_CheckedChanged);
            // 
            // ckbCorrectDisabledElements
            // 
            this.ckbCorrectDisabledElements.AutoSize = true;
            this.ckbCorrectDisabledElements.Location = new Point(14, 199);
            this.ckbCorrectDisabledElements.Name = "ckbCorrectDisabledElements";
            this.ckbCorrectDisabledElements.Size = new Size(130, 17);
            this.ckbCorrectDisabledElements.TabIndex = 27;
            this.ckbCorrectDisabledElements.Text = "Deaktivierte Elemente";
            this.ckbCorrectDisabledElements.UseVisualStyleBackColor = true;
            this.ckbCorrectDisabledElements.CheckedChanged += new EventHandler(this.CorrectCheckboxes_CheckedChanged);
            // 
            // ckbRepairFactory
            // 
            this.ckbRepairFactory.AutoSize = true;
            this.ckbRepairFactory.Location = new Point(14, 16);
            this.ckbRepairFactory.Name = "ckbRepairFactory";
            this.ckbRepairFactory.Size = new Size(114, 17);
            this.ckbRepairFactory.TabIndex = 23;
            this.ckbRepairFactory.Text = "Alles zurücksetzen";
            this.ckbRepairFactory.UseVisualStyleBackColor = true;
            this.ckbRepairFactory.Click += new EventHandler(this.RepairCheckboxes_Click);
            this.ckbRepairFactory.CheckedChanged += new EventHandler(this.ckbRepairFactory_CheckedChanged);
            // 
            // btnQuickRepair
            // 
            this.btnQuickRepair.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnQuickRepair.AnimateGlow = true;
            this.btnQuickRepair.Enabled = false;
            this.btnQuickRepair.Location = new Point(534, 14);
            this.btnQuickRepair.Name = "btnQuickRepair";
            this.btnQuickRepair.Size = new Size(154, 36);
            this.btnQuickRepair.TabIndex = 22;
            this.btnQuickRepair.Text = "Quick repair";
            this.btnQuickRepair.Click += new EventHandler(this.QuickRepair_Click);
            // 
            // tabAddins
            // 
            this.tabAddins.Controls.Add(this.btnAddinChange);
            this.tabAddins.Controls.Add(this.lblTitleAddins);
            this.tabAddins.Controls.Add(this.lblAddinTitleName);
            this.tabAddins.Controls.Add(this.cboLoadBehavior);
            this.tabAddins.Controls.Add(this.lvwAddins);
            this.tabAddins.Location = new Point(4, 22);
            this.tabAddins.Name = "tabAddins";
            this.tabAddins.Padding = new Padding(3);
            this.tabAddins.Size = new Size(702, 368);
            this.tabAddins.TabIndex = 5;
            this.tabAddins.Text = "Addins";
            this.tabAddins.UseVisualStyleBackColor = true;
            // 
            // btnAddinChange
            // 
            this.btnAddinChange.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnAddinChange.AnimateGlow = true;
            this.btnAddinChange.Location = new Point(584, 330);
            this.btnAddinChange.Name = "btnAddinChange";
            this.btnAddinChange.Size = new Size(108, 29);
            this.btnAddinChange.TabIndex = 13;
            this.btnAddinChange.Text = "Apply";
            this.btnAddinChange.Click += new EventHandler(this.AddinChange_Click);
            // 
            // lblTitleAddins
            // 
            this.lblTitleAddins.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblTitleAddins.AutoSize = true;
            this.lblTitleAddins.Location = new Point(7, 319);
            this.lblTitleAddins.Name = "lblTitleAddins";
            this.lblTitleAddins.Size = new Size(30, 13);
            this.lblTitleAddins.TabIndex = 12;
            this.lblTitleAddins.Text = "Titel:";
            // 
            // lblAddinTitleName
            // 
            this.lblAddinTitleName.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblAddinTitleName.AutoSize = true;
            this.lblAddinTitleName.Location = new Point(43, 319);
            this.lblAddinTitleName.Name = "lblAddinTitleName";
            this.lblAddinTitleName.Size = new Size(0, 13);
            this.lblAddinTitleName.TabIndex = 11;
            // 
            // cboLoadBehavior
            // 
            this.cboLoadBehavior.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cboLoadBehavior.FormattingEnabled = true;
            this.cboLoadBehavior.Location = new Point(389, 334);
            this.cboLoadBehavior.Name = "cboLoadBehavior";
            this.cboLoadBehavior.Size = new Size(186, 21);
            this.cboLoadBehavior.TabIndex = 9;
            // 
            // lvwAddins
            // 
            this.lvwAddins.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lvwAddins.Columns.AddRange(new ColumnHeader[] {
            this.colAddinsTitle,
            this.colAddinsDescription,
            this.colAddinsLoadBehavior,
            this.colAddinsFileName,
            this.colAddinsType});
            this.lvwAddins.ContextMenuStrip = this.cmnAddins;
            this.lvwAddins.FullRowSelect = true;
            this.lvwAddins.Location = new Point(10, 12);
            this.lvwAddins.Name = "lvwAddins";
            this.lvwAddins.Size = new Size(682, 293);
            this.lvwAddins.TabIndex = 8;
            this.lvwAddins.UseCompatibleStateImageBehavior = false;
            this.lvwAddins.View = View.Details;
            this.lvwAddins.SelectedIndexChanged += new EventHandler(this.Addins_SelectedIndexChanged);
            this.lvwAddins.ColumnClick += new ColumnClickEventHandler(this.GeneralListView_ColumnClick);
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
            this.cmnAddins.Items.AddRange(new ToolStripItem[] {
            this.mnuAddinsRemove,
            this.mnuRefreshAddins});
            this.cmnAddins.Name = "cmnAddins";
            this.cmnAddins.Size = new Size(178, 48);
            // 
            // mnuAddinsRemove
            // 
            this.mnuAddinsRemove.Enabled = false;
            this.mnuAddinsRemove.Image = global::Evrefen.SystemControl.Properties.Resources.delete_16;
            this.mnuAddinsRemove.Name = "mnuAddinsRemove";
            this.mnuAddinsRemove.ShortcutKeys = Keys.Delete;
            this.mnuAddinsRemove.Size = new Size(177, 22);
            this.mnuAddinsRemove.Text = "Remove entry";
            this.mnuAddinsRemove.Click += new EventHandler(this.AddinsRemove_Click);
            // 
            // mnuRefreshAddins
            // 
            this.mnuRefreshAddins.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
            this.mnuRefreshAddins.Name = "mnuRefreshAddins";
            this.mnuRefreshAddins.ShortcutKeys = Keys.F5;
            this.mnuRefreshAddins.Size = new Size(177, 22);
            this.mnuRefreshAddins.Text = "Refresh";
            this.mnuRefreshAddins.Click += new EventHandler(this.RefreshAddins_Click);
            // 
            // tabFolder
            // 
            this.tabFolder.Controls.Add(this.lblTitle);
            this.tabFolder.Controls.Add(this.btnFolderApply);
            this.tabFolder.Controls.Add(this.btnFolderChange);
            this.tabFolder.Controls.Add(this.txtFolderPath);
            this.tabFolder.Controls.Add(this.lblFolderTitle);
            this.tabFolder.Controls.Add(this.lvwDefaultFolders);
            this.tabFolder.Location = new Point(4, 22);
            this.tabFolder.Name = "tabFolder";
            this.tabFolder.Size = new Size(702, 368);
            this.tabFolder.TabIndex = 3;
            this.tabFolder.Text = "Default Folders";
            this.tabFolder.UseVisualStyleBackColor = true;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new Point(7, 320);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(30, 13);
            this.lblTitle.TabIndex = 8;
            this.lblTitle.Text = "Titel:";
            // 
            // btnFolderApply
            // 
            this.btnFolderApply.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnFolderApply.AnimateGlow = true;
            this.btnFolderApply.Location = new Point(584, 330);
            this.btnFolderApply.Name = "btnFolderApply";
            this.btnFolderApply.Size = new Size(108, 29);
            this.btnFolderApply.TabIndex = 10;
            this.btnFolderApply.Text = "Apply";
            this.btnFolderApply.Click += new EventHandler(this.FolderApply_Click);
            // 
            // btnFolderChange
            // 
            this.btnFolderChange.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnFolderChange.AnimateGlow = true;
            this.btnFolderChange.Image = global::Evrefen.SystemControl.Properties.Resources.folder_16;
            this.btnFolderChange.Location = new Point(548, 330);
            this.btnFolderChange.Name = "btnFolderChange";
            this.btnFolderChange.Size = new Size(29, 29);
            this.btnFolderChange.TabIndex = 9;
            this.btnFolderChange.Click += new EventHandler(this.FolderChange_Click);
            // 
            // txtFolderPath
            // 
            this.txtFolderPath.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtFolderPath.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.txtFolderPath.AutoCompleteSource = AutoCompleteSource.FileSystem;
            this.txtFolderPath.Location = new Point(10, 336);
            this.txtFolderPath.MaxLength = 256;
            this.txtFolderPath.Name = "txtFolderPath";
            this.txtFolderPath.Size = new Size(527, 20);
            this.txtFolderPath.TabIndex = 6;
            // 
            // lblFolderTitle
            // 
            this.lblFolderTitle.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblFolderTitle.AutoSize = true;
            this.lblFolderTitle.Location = new Point(38, 320);
            this.lblFolderTitle.Name = "lblFolderTitle";
            this.lblFolderTitle.Size = new Size(0, 13);
            this.lblFolderTitle.TabIndex = 5;
            // 
            // lvwDefaultFolders
            // 
            this.lvwDefaultFolders.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lvwDefaultFolders.Columns.AddRange(new ColumnHeader[] {
            this.colFolderDescription,
            this.colFolderPath});
            this.lvwDefaultFolders.ContextMenuStrip = this.cmnFolders;
            this.lvwDefaultFolders.FullRowSelect = true;
            this.lvwDefaultFolders.Location = new Point(10, 12);
            this.lvwDefaultFolders.Name = "lvwDefaultFolders";
            this.lvwDefaultFolders.Size = new Size(682, 293);
            this.lvwDefaultFolders.TabIndex = 0;
            this.lvwDefaultFolders.UseCompatibleStateImageBehavior = false;
            this.lvwDefaultFolders.View = View.Details;
            this.lvwDefaultFolders.SelectedIndexChanged += new EventHandler(this.DefaultFolders_SelectedIndexChanged);
            this.lvwDefaultFolders.DoubleClick += new EventHandler(this.FolderChange_Click);
            this.lvwDefaultFolders.ColumnClick += new ColumnClickEventHandler(this.GeneralListView_ColumnClick);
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
            this.cmnFolders.Items.AddRange(new ToolStripItem[] {
            this.mnuFolderRemove,
            this.mnuRefreshFolders});
            this.cmnFolders.Name = "cmnFolders";
            this.cmnFolders.Size = new Size(178, 48);
            // 
            // mnuFolderRemove
            // 
            this.mnuFolderRemove.Enabled = false;
            this.mnuFolderRemove.Image = global::Evrefen.SystemControl.Properties.Resources.delete_16;
            this.mnuFolderRemove.Name = "mnuFolderRemove";
            this.mnuFolderRemove.ShortcutKeys = Keys.Delete;
            this.mnuFolderRemove.Size = new Size(177, 22);
            this.mnuFolderRemove.Text = "Remove entry";
            this.mnuFolderRemove.Click += new EventHandler(this.FolderRemove_Click);
            // 
            // mnuRefreshFolders
            // 
            this.mnuRefreshFolders.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
            this.mnuRefreshFolders.Name = "mnuRefreshFolders";
            this.mnuRefreshFolders.ShortcutKeys = Keys.F5;
            this.mnuRefreshFolders.Size = new Size(177, 22);
            this.mnuRefreshFolders.Text = "Refresh";
            this.mnuRefreshFolders.Click += new EventHandler(this.RefreshFolders_Click);
            // 
            // FrontpageControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.borderPanel1);
            this.Name = "FrontpageControl";
            this.Load += new EventHandler(this.FrontpageControl_Load);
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
            this.ResumeLayout(false);
        }

        #endregion

    }

}
