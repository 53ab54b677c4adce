/*
 * Provides the Frontpage page of the cleanup tool, with three tabs: repair and correction of
 * disabled items, add-in load behaviour, and default folders. Every tab reads from the inherited
 * OfficeComponent and casts it to a capability interface only after the matching Supports flag
 * allows it. The content of each tab is rebuilt from scratch by its Set…Controls method when the
 * tab is selected, when F5 or a Refresh menu item is used, or after an action changes data; the
 * Refresh items call Reload first. Checkbox handlers keep dependent boxes and action buttons in
 * step. A culture change re-applies the resource texts and rebuilds the current tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.OfficeCleanUP.Resources;
using Evrefen.Office;
using System.Threading;

namespace Evrefen.OfficeCleanUP.Controls
{
    public class FrontpageControl : BaseControl
    {
        /// <summary>
        /// Owns the timer and the three context menus, and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.Timer tmrStart;

        private Evrefen.Controls.BorderPanel borderPanel1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private TabControl tabControl1;
        private Evrefen.Controls.Ribbon.RibbonTab tabRepair;
        private Evrefen.Controls.Ribbon.RibbonTab tabFolder;
        private Label lblTitle;
        private Evrefen.Controls.GlassButton btnFolderApply; 
        private Evrefen.Controls.GlassButton btnFolderChange;
        private TextBox txtFolderPath;
        private Label lblFolderTitle;
        private ListView lvwDefaultFolders;
        private ColumnHeader colFolderDescription;
        private ColumnHeader colFolderPath;
        private Evrefen.Controls.GlassButton btnQuickRepair;
        private Evrefen.Controls.Ribbon.RibbonTab tabAddins;
        private Label lblTitleAddins;
        private Label lblAddinTitleName;
        private ComboBox cboLoadBehavior;
        private ListView lvwAddins;
        private ColumnHeader colAddinsTitle;
        private ColumnHeader colAddinsDescription;
        private ColumnHeader colAddinsLoadBehavior;
        private ColumnHeader colAddinsFileName;
        private ColumnHeader colAddinsType;
        private Evrefen.Controls.GlassButton btnAddinChange;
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
        /// The base is bound to OfficeProducts.Frontpage, which fixes the product whose
        /// OfficeComponent every handler below reads.
        /// </summary>
        public FrontpageControl(IFrame frame)
            : base(frame, OfficeProducts.Frontpage)
        {
            // Subscribed before the controls exist, but the handler only fires on a later culture
            // change, and by then InitializeComponent has run.
            Frame.CultureChanged += SetDefaultTexts;
            // Must precede the sorter assignments and SetDefaultTexts, because both touch controls
            // that are created here.
            InitializeComponent(); 
            // All three lists share the one base sorter, which GeneralListView_ColumnClick drives
            // through the ColumnClick wiring.
            lvwAddins.ListViewItemSorter = ListViewSorter;
            lvwDefaultFolders.ListViewItemSorter = ListViewSorter;
            lvwDisabledItems.ListViewItemSorter = ListViewSorter;
            
            // Null event args mark the initial call, so the handler sets texts but skips the
            // language switch and the tab rebuild.
            SetDefaultTexts(null, null);
        }

        /// <summary>
        /// Re-reads every caption from the strings resources, so it serves both first-time setup
        /// and later CultureChanged events.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = strings.FolderBrowseDescription;
            btnQuickRepair.Text = strings.QuickRepair;
            btnRepairWithInstaller.Text = strings.RepairWithInstaller;
            btnCorrect.Text = strings.Correct; 
            ckbRepairFactory.Text = strings.ckbRepairFactory;
            ckbEditorOptions.Text = strings.ckbEditorOptions;
            ckbExplorerOptions.Text = strings.ckbExplorerOptions;
            ckbRepairWithInstallerInclUser.Text = strings.ckbRepairWithInstallerInclUser; 
            ckbCorrectDisabledElements.Text = strings.ckbCorrectDisabledElements;
            ckbCorrectAutorun.Text = strings.ckbCorrectAutorun;			
            ckbCorrectDocumentRecovery.Text = strings.ckbCorrectRestoreDocuments;
            ckbCorrectAll.Text = strings.ckbCorrectAll; 
            lblCorrectDescription.Text = strings.CorrectDescription; 
            tabRepair.Text = strings.TabRepair;
            tabAddins.Text = strings.Addins;
            tabFolder.Text = strings.TabFolder;
            colFolderDescription.Text = strings.Description;
            colFolderPath.Text = strings.Folder;
            colDisabledItemID.Text = strings.ID;
            colDisabledFileName.Text = strings.FileName; 
            colAddinsDescription.Text = strings.Description;
            colAddinsFileName.Text = strings.FileName;
            colAddinsLoadBehavior.Text = strings.colAddinsLoadBehavior;
            colAddinsTitle.Text = strings.Title;
            colAddinsType.Text = strings.colAddinsType;
            lblTitle.Text = strings.TitleEndWithDot;
            lblTitleAddins.Text = strings.TitleEndWithDot;
            btnFolderApply.Text = strings.Apply;
            btnAddinChange.Text = strings.Apply;
            mnuRefreshAddins.Text = strings.Refresh;
            mnuAddinsRemove.Text = strings.Remove;
            mnuRefreshDisabledItems.Text = strings.Refresh;
            mnuRefreshFolders.Text = strings.Refresh;
            mnuFolderRemove.Text = strings.Remove;

            if (string.IsNullOrEmpty(lblFolderTitle.Text)) { lblFolderTitle.Text = null; }
            if (string.IsNullOrEmpty(lblAddinTitleName.Text)) { lblAddinTitleName.Text = null; }
            
            // Rebinding the data source on each call refreshes the combo entries, which are shown
            // through their Name property; with no ValueMember set, SelectedValue later returns
            // the bound item itself.
            cboLoadBehavior.DataSource = Frame.LoadBehaviorList;
            cboLoadBehavior.DisplayMember = "Name";

            // Only a real CultureChanged event gets here, since the constructor passes null args.
            if (e != null)
            {
                OfficeComponent.ChangeApplicationLanguage(Thread.CurrentThread.CurrentUICulture);
                // Re-runs the tab handler for the selected tab, so that the list contents built
                // with the old language strings (group names, counts) are rebuilt.
                this.TabControl1_Selected(sender, new TabControlEventArgs(this.tabControl1.SelectedTab, this.tabControl1.SelectedIndex, TabControlAction.Selected));
            }
        }

        /// <summary>
        /// Fills only the repair tab at load; the other tabs fill on first selection through
        /// TabControl1_Selected.
        /// </summary>
        private void FrontpageControl_Load(object sender, EventArgs e)
        {
            SetStartControls();
            // Calls the base running-state handler directly, passing the load event's sender and
            // args.
            Officecomponent_RunningChanged(sender, e);
        }

        /// <summary>
        /// When the factory reset is checked, the editor and explorer boxes are forced to checked
        /// and locked. When it is unchecked, they are unchecked and unlocked, but only where the
        /// component supports that repair; unsupported boxes keep the disabled state set by
        /// SetRepairControls.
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
        /// Only categories that currently have entries follow the All box. Example: with 0 startup
        /// items, the autorun box stays unchecked and disabled as GetDisabledItemList left it.
        /// Setting the child Checked values also fires CorrectCheckboxes_CheckedChanged, which
        /// updates btnCorrect.
        /// </summary>
        private void CorrectAll_CheckedChanged(object sender, EventArgs e)
        {
            if(CountOfStartupItemsItems > 0)
            { 
                ckbCorrectAutorun.Checked = ckbCorrectAll.Checked;
                ckbCorrectAutorun.Enabled = !ckbCorrectAll.Checked;
            }
            
            if (CountOfDisabledItems > 0)
            { 
                ckbCorrectDisabledElements.Checked = ckbCorrectAll.Checked;
                ckbCorrectDisabledElements.Enabled = !ckbCorrectAll.Checked;
            }
            
            if (CountOfDocumentRecoveryItems > 0)
            { 
                ckbCorrectDocumentRecovery.Checked = ckbCorrectAll.Checked;
                ckbCorrectDocumentRecovery.Enabled = !ckbCorrectAll.Checked;
            }
        }
        #region Tab events

        /// <summary>
        /// The repair tab rebuilds both the repair and the correction sections. The add-in and
        /// folder tabs rebuild their lists, which also clears any selection and the edit fields.
        /// </summary>
        private void TabControl1_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == tabRepair)
            {
                SetRepairControls();
                SetCorrectControls();
            }
            else if (e.TabPage == tabAddins)
            {
                SetAddinsControls();
            }
            else if (e.TabPage == tabFolder)
            {
                SetFolderControls();
            }
        }

        private void TabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key other than F5 is ignored.
            if (e.KeyCode != Keys.F5) return;

            if (tabControl1.SelectedTab == tabRepair)
            {
                // On the repair tab, F5 rebuilds the disabled-item list without calling Reload,
                // unlike the Refresh menu item.
                GetDisabledItemList();
            }
            else if (tabControl1.SelectedTab == tabAddins)
            {
                SetAddinsControls();
            }
            else if (tabControl1.SelectedTab == tabFolder)
            {
                SetFolderControls();
            }
        }
        #endregion

        #region Toolstrip Events

        /// <summary>
        /// Reload comes first so that the rebuilt list reflects current data instead of what the
        /// component last cached.
        /// </summary>
        private void RefreshDisabledItems_Click(object sender, EventArgs e)
        {
            OfficeComponent.Reload();
            GetDisabledItemList();
        }

        private void RefreshAddins_Click(object sender, EventArgs e)
        {
            OfficeComponent.Reload();
            SetAddinsControls();
        }

        private void RefreshFolders_Click(object sender, EventArgs e)
        {
            OfficeComponent.Reload();
            SetFolderControls();
        }
        #endregion

        #region Repair events

        /// <summary>
        /// Wired to Click and not to CheckedChanged, so it runs only on user clicks; programmatic
        /// changes to these boxes do not re-evaluate the Quick Repair button.
        /// </summary>
        private void RepairCheckboxes_Click(object sender, EventArgs e)
        {
            btnQuickRepair.Enabled = (ckbRepairFactory.Checked || ckbEditorOptions.Checked || ckbExplorerOptions.Checked);
        }
        /// <summary>
        /// Wired to the CheckedChanged of the three category boxes and to the Click of the All box,
        /// so the Correct button is enabled whenever at least one box is checked.
        /// </summary>
        private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
        {
            btnCorrect.Enabled = (ckbCorrectAll.Checked
                                || ckbCorrectAutorun.Checked
                                || ckbCorrectDisabledElements.Checked
                                || ckbCorrectDocumentRecovery.Checked);
        }

        private void SetStartControls()
        {
            SetRepairControls();
            SetCorrectControls();
        }

        /// <summary>
        /// The checkbox Enabled states follow RepairSupport per option, while the installer button,
        /// the include-user box and divider1 are shown or hidden together by
        /// Supports.RepairWithInstaller.
        /// </summary>
        private void SetRepairControls()
        {
            ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
            ckbEditorOptions.Enabled = OfficeComponent.RepairSupport.FrontpageEditor;
            ckbExplorerOptions.Enabled = OfficeComponent.RepairSupport.FrontpageExplorer; 
            btnRepairWithInstaller.Visible = OfficeComponent.Supports.RepairWithInstaller;
            ckbRepairWithInstallerInclUser.Visible = OfficeComponent.Supports.RepairWithInstaller;
            divider1.Visible = OfficeComponent.Supports.RepairWithInstaller;
        }

        /// <summary>
        /// All correction controls share one visibility flag. When it is false, the method returns
        /// before GetDisabledItemList, so the component is never cast to IDisabledElementsSupport
        /// from this path.
        /// </summary>
        private void SetCorrectControls()
        {
            btnCorrect.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectAll.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectAutorun.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectDisabledElements.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectDocumentRecovery.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            lvwDisabledItems.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            lblCorrectDescription.Visible = OfficeComponent.Supports.CorrectingDisabledItems;

            if (!OfficeComponent.Supports.CorrectingDisabledItems) return;
            GetDisabledItemList();
        }

        /// <summary>
        /// Each category box is checked and enabled exactly when its count is above zero. Setting
        /// Checked fires CorrectCheckboxes_CheckedChanged, so btnCorrect follows.
        /// </summary>
        private void GetDisabledItemList()
        {
            ckbCorrectDisabledElements.Enabled = ckbCorrectDisabledElements.Checked = CountOfDisabledItems > 0;
            ckbCorrectDocumentRecovery.Enabled = ckbCorrectDocumentRecovery.Checked = CountOfDocumentRecoveryItems > 0;
            ckbCorrectAutorun.Enabled = ckbCorrectAutorun.Checked = CountOfStartupItemsItems > 0;

            var typeTitle = strings.DisabledItemFound;
            // Picks the singular text only for exactly one item. Example: 1 gives "1 " plus
            // DisabledItemFound; 0 or 3 use DisabledItemsFound.
            if (SumOfDisabledItems == 0 || SumOfDisabledItems > 1) typeTitle = strings.DisabledItemsFound;
            lblDisabledItemsCount.Text = string.Format("{0} {1}", SumOfDisabledItems, typeTitle);
            
            // The list is cleared before any early branch, so an empty result leaves no stale
            // rows.
            lvwDisabledItems.Items.Clear();
            if (SumOfDisabledItems > 0)
            {
                lblDisabledItemsCount.ForeColor = Color.Red;
                // The three sources are added in a fixed order, each under a group named by the
                // localized caption of its checkbox.
                AddDisabledListView(((IDisabledElementsSupport)OfficeComponent).DisabledItems.DisabledItemsDatas, strings.ckbCorrectDisabledElements);
                AddDisabledListView(((IDisabledElementsSupport)OfficeComponent).DisabledItems.DocumentRecoveryDatas, strings.ckbCorrectRestoreDocuments);
                AddDisabledListView(((IDisabledElementsSupport)OfficeComponent).DisabledItems.StartupItemsDatas, strings.ckbCorrectAutorun);
            }
            else
            {
                // With no items at all, the All box is disabled; it is not re-enabled here when
                // items later appear.
                ckbCorrectAll.Enabled = false;
            }
        }

        /// <summary>
        /// Null entries in the array are skipped. Each row keeps its ItemData in Tag and shows ID
        /// and FileName to match the two columns.
        /// </summary>
        private void AddDisabledListView(Office.Data.DisabledElements.ItemData[] itms, string groupName)
        {
            foreach (var item in itms)
            {
                if (item == null) continue;

                var listItem = new ListViewItem();
                listItem.Tag = item;
                listItem.Text = item.ID;
                listItem.SubItems.Add(item.FileName);
                // The base helper returns the group for the given name, so rows from the same
                // source share one group header.
                listItem.Group = GetListviewGroup(lvwDisabledItems, groupName);
                lvwDisabledItems.Items.Add(listItem);
            }
        }


        #endregion

        #region Folder events

        /// <summary>
        /// The list is cleared first, so it stays empty when default-path configuration is
        /// unsupported.
        /// </summary>
        private void SetFolderControls()
        {
            lvwDefaultFolders.Items.Clear();

            lvwDefaultFolders.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            btnFolderChange.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            txtFolderPath.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            
            // Disables the path box and browse button again right after they were enabled above,
            // and clears the edit fields, so these become usable only once a row is selected.
            EnableFolderControls(false);

            if (!OfficeComponent.Supports.DefaultPathConfig) return;

            foreach (var fld in ((IFolderSupport)OfficeComponent).Folders)
            {
                if (fld == null) continue;

                var lvwItem = new ListViewItem();
                lvwItem.Text = fld.Title;
                lvwItem.Tag = fld;
                lvwItem.SubItems.Add(fld.FolderPath);
                lvwDefaultFolders.Items.Add(lvwItem);
            }
        }

        /// <summary>
        /// Selecting a row copies its Folder title and path into the edit fields. Losing the
        /// selection clears them and disables editing.
        /// </summary>
        private void DefaultFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
            }
            else
            {
                EnableFolderControls(true);
                var fld = lvwDefaultFolders.SelectedItems[0].Tag as Office.Data.Folder;
                lblFolderTitle.Text = fld.Title;
                txtFolderPath.Text = fld.FolderPath;
            }
        }

        /// <summary>
        /// Also wired to the folder list's DoubleClick. The browse helper starts from the current
        /// text, and its result replaces the text box content.
        /// </summary>
        private void FolderChange_Click(object sender, EventArgs e)
        {
            txtFolderPath.Text = this.FolderBrowse(txtFolderPath.Text);
        }

        /// <summary>
        /// Applies the typed path to the selected Folder through the base ChangeStandardFolder,
        /// then rebuilds the list, which clears the selection and the edit fields.
        /// </summary>
        private void FolderApply_Click(object sender, EventArgs e)
        {
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
            }
            else
            {
                EnableFolderControls(true);
                var fld = lvwDefaultFolders.SelectedItems[0].Tag as Office.Data.Folder;
                ChangeStandardFolder(fld, txtFolderPath);
                SetFolderControls();
            }
        }

        /// <summary>
        /// Disabling also blanks the title and path. Enabling leaves their text for the caller to
        /// fill.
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
            mnuFolderRemove.Enabled = enable;
        }

        private void FolderRemove_Click(object sender, EventArgs e)
        {
            if (lvwDefaultFolders.SelectedItems.Count < 1) { return; }
            var fld = lvwDefaultFolders.SelectedItems[0].Tag as Office.Data.Folder;
            // The list is rebuilt only when the base removal reports success.
            if (RemoveStandardFolder(fld)) { SetFolderControls(); }
        }
        #endregion

        #region Addin events

        /// <summary>
        /// Add-ins whose type is Manage, and rows without an Addin tag, stay read-only. Otherwise
        /// the combo is preset to the entry that LoadBehavior.Find maps from the add-in's stored
        /// value.
        /// </summary>
        private void Addins_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1)
            {
                EnableAddinEditControls(false);
            }
            else
            {
                var addIn = lvwAddins.SelectedItems[0].Tag as Evrefen.Office.Data.Addin;
                if (addIn == null || addIn.Addintype.ToString() == "Manage")
                {
                    EnableAddinEditControls(false);
                }
                else
                {
                    EnableAddinEditControls(true);
                    lblAddinTitleName.Text = addIn.FriendlyName;
                    cboLoadBehavior.SelectedItem = LoadBehavior.Find(addIn.LoadBehavior);
                }
            }
        }

        private void AddinChange_Click(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1) { return; }
            var addIn = lvwAddins.SelectedItems[0].Tag as Office.Data.Addin;
            if (addIn != null)
            {
                // SelectedValue is the bound combo item. It is cast to LoadBehavior, mapped
                // through Find, saved, and then the list is rebuilt so the Load Behaviour column
                // shows the new value.
                addIn.LoadBehavior = LoadBehavior.Find(cboLoadBehavior.SelectedValue as LoadBehavior);
                addIn.Save();
                SetAddinsControls();
            }
        }

        /// <summary>
        /// Shown when either plain or COM add-ins are supported. When neither is, the method
        /// returns with the list empty and the edit controls left disabled by the assignments
        /// above.
        /// </summary>
        private void SetAddinsControls()
        {
            lvwAddins.Items.Clear();

            lvwAddins.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            btnAddinChange.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            cboLoadBehavior.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            if (!OfficeComponent.Supports.Addins && !OfficeComponent.Supports.COMAddins) return;

            // Resets the edit area before refilling, so no row stays selected after a rebuild.
            EnableAddinEditControls(false);
            foreach (var intAddIn in ((IAddinSupport)OfficeComponent).Addins)
            {
                if (intAddIn == null) continue; 
                
                var lvwItem = new ListViewItem();
                lvwItem.Text = intAddIn.FriendlyName;
                lvwItem.Tag = intAddIn;
                lvwItem.SubItems.Add(intAddIn.Description);
                // An unmapped load-behaviour value shows as an empty cell instead of a name.
                var lb = LoadBehavior.Find(intAddIn.LoadBehavior);
                if (lb != null)
                { 
                    lvwItem.SubItems.Add(lb.Name);
                }
                else
                {
                    lvwItem.SubItems.Add(string.Empty);
                }
                lvwItem.SubItems.Add(intAddIn.FileName);
                // The type column shows the AddinTypes enum member name of the add-in's type.
                lvwItem.SubItems.Add(Enum.GetName(typeof(Office.Data.AddinTypes), intAddIn.Addintype));
                lvwAddins.Items.Add(lvwItem);
            }
        }

        /// <summary>
        /// Mirrors EnableFolderControls: disabling clears the title and combo text, and the Remove
        /// menu item follows the same state.
        /// </summary>
        private void EnableAddinEditControls(bool enable)
        {
            if (!enable)
            {
                lblAddinTitleName.Text = null;
                cboLoadBehavior.Text = null;
            }
            cboLoadBehavior.Enabled = enable;
            btnAddinChange.Enabled = enable;
            mnuAddinsRemove.Enabled = enable;
        }

        /// <summary>
        /// Removal acts on the first selected row only, then rebuilds the list.
        /// </summary>
        private void AddinsRemove_Click(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1) { return; }
            var addIn = lvwAddins.SelectedItems[0].Tag as Evrefen.Office.Data.Addin;
            if (addIn != null)
            { 
                addIn.Remove();
                SetAddinsControls(); 
            }
        }
        #endregion

        #region Action events

        /// <summary>
        /// Copies the three checkbox states into a RepairOptions and hands it to the base
        /// QuickRepair.
        /// </summary>
        private void QuickRepair_Click(object sender, EventArgs e)
        {
            var opt = new RepairOptions();
            opt.FactorySettings = this.ckbRepairFactory.Checked;
            opt.FrontpageEditor = this.ckbEditorOptions.Checked;
            opt.FrontpageExplorer = this.ckbExplorerOptions.Checked;
            QuickRepair(opt);

            // Setting true and then false guarantees two CheckedChanged events even if the box was
            // already unchecked. That leaves the editor and explorer boxes unchecked and, where
            // supported, enabled again.
            ckbRepairFactory.Checked = true;
            ckbRepairFactory.Checked = false;
        }

        private void RepairWithInstaller_Click(object sender, EventArgs e)
        {
            RepairWithInstaller(ckbRepairWithInstallerInclUser.Checked);
        }

        /// <summary>
        /// Transfers the three category choices onto the component's DisabledItems object before
        /// asking the base to correct it.
        /// </summary>
        private void Correct_Click(object sender, EventArgs e)
        {
            ((IDisabledElementsSupport)OfficeComponent).DisabledItems.DisabledItems = ckbCorrectDisabledElements.Checked;
            ((IDisabledElementsSupport)OfficeComponent).DisabledItems.DocumentRecovery = ckbCorrectDocumentRecovery.Checked;
            ((IDisabledElementsSupport)OfficeComponent).DisabledItems.StartupItems = ckbCorrectAutorun.Checked;
            CorrectionDisabledItems(((IDisabledElementsSupport)OfficeComponent).DisabledItems);

            // Recounts from the component, which re-checks every category that still has entries.
            // The lines after it then uncheck every box.
            SetCorrectControls();
            // Unchecking All fires CorrectAll_CheckedChanged only if it was checked, and that
            // re-enables the category boxes whose counts are above zero.
            ckbCorrectAll.Checked = false;
            ckbCorrectAutorun.Checked = false;
            ckbCorrectDisabledElements.Checked = false;
            ckbCorrectDocumentRecovery.Checked = false;
        }
        
        #endregion

        /// <summary>
        /// Forwards to the base column-click handling, which drives the shared sorter set in the
        /// constructor.
        /// </summary>
        public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            base.GeneralListView_ColumnClick(sender, e);
        }

        /// <summary>
        /// Disposes the designer container, and with it the components added to it, before the base
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
           
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrStart = new System.Windows.Forms.Timer(this.components);
            this.borderPanel1 = new Evrefen.Controls.BorderPanel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabRepair = new Evrefen.Controls.Ribbon.RibbonTab();
            this.ckbEditorOptions = new System.Windows.Forms.CheckBox();
            this.ckbExplorerOptions = new System.Windows.Forms.CheckBox();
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
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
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
            this.tabRepair.Location = new System.Drawing.Point(4, 22);
            this.tabRepair.Name = "tabRepair";
            this.tabRepair.Padding = new System.Windows.Forms.Padding(3);
            this.tabRepair.Size = new System.Drawing.Size(702, 368);
            this.tabRepair.TabIndex = 0;
            this.tabRepair.Text = "Repair";
            this.tabRepair.UseVisualStyleBackColor = true;
            // 
            // ckbEditorOptions
            // 
            this.ckbEditorOptions.AutoSize = true;
            this.ckbEditorOptions.Location = new System.Drawing.Point(14, 39);
            this.ckbEditorOptions.Name = "ckbEditorOptions";
            this.ckbEditorOptions.Size = new System.Drawing.Size(185, 17);
            this.ckbEditorOptions.TabIndex = 39;
            this.ckbEditorOptions.Text = "Editor-Einstellungen zurücksetzen";
            this.ckbEditorOptions.UseVisualStyleBackColor = true;
            this.ckbEditorOptions.Click += new System.EventHandler(this.RepairCheckboxes_Click);
            // 
            // ckbExplorerOptions
            // 
            this.ckbExplorerOptions.AutoSize = true;
            this.ckbExplorerOptions.Location = new System.Drawing.Point(14, 62);
            this.ckbExplorerOptions.Name = "ckbExplorerOptions";
            this.ckbExplorerOptions.Size = new System.Drawing.Size(196, 17);
            this.ckbExplorerOptions.TabIndex = 40;
            this.ckbExplorerOptions.Text = "Explorer-Einstellungen zurücksetzen";
            this.ckbExplorerOptions.UseVisualStyleBackColor = true;
            this.ckbExplorerOptions.Click += new System.EventHandler(this.RepairCheckboxes_Click);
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
            this.divider2.DirectionX = Evrefen.Controls.Direction.Left;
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
            this.divider1.DirectionX = Evrefen.Controls.Direction.Left;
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
            this.ckbRepairFactory.CheckedChanged += new System.EventHandler(this.ckbRepairFactory_CheckedChanged);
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
            this.cmnAddins.Size = new System.Drawing.Size(176, 48);
            // 
            // mnuAddinsRemove
            // 
            this.mnuAddinsRemove.Enabled = false;
            this.mnuAddinsRemove.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.delete_16;
            this.mnuAddinsRemove.Name = "mnuAddinsRemove";
            this.mnuAddinsRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuAddinsRemove.Size = new System.Drawing.Size(175, 22);
            this.mnuAddinsRemove.Text = "Remove entry";
            this.mnuAddinsRemove.Click += new System.EventHandler(this.AddinsRemove_Click);
            // 
            // mnuRefreshAddins
            // 
            this.mnuRefreshAddins.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.refresh_16;
            this.mnuRefreshAddins.Name = "mnuRefreshAddins";
            this.mnuRefreshAddins.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuRefreshAddins.Size = new System.Drawing.Size(175, 22);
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
            this.lvwDefaultFolders.DoubleClick += new System.EventHandler(this.FolderChange_Click);
            this.lvwDefaultFolders.SelectedIndexChanged += new System.EventHandler(this.DefaultFolders_SelectedIndexChanged);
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
            this.cmnFolders.Size = new System.Drawing.Size(176, 48);
            // 
            // mnuFolderRemove
            // 
            this.mnuFolderRemove.Enabled = false;
            this.mnuFolderRemove.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.delete_16;
            this.mnuFolderRemove.Name = "mnuFolderRemove";
            this.mnuFolderRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuFolderRemove.Size = new System.Drawing.Size(175, 22);
            this.mnuFolderRemove.Text = "Remove entry";
            this.mnuFolderRemove.Click += new System.EventHandler(this.FolderRemove_Click);
            // 
            // mnuRefreshFolders
            // 
            this.mnuRefreshFolders.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.refresh_16;
            this.mnuRefreshFolders.Name = "mnuRefreshFolders";
            this.mnuRefreshFolders.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuRefreshFolders.Size = new System.Drawing.Size(175, 22);
            this.mnuRefreshFolders.Text = "Refresh";
            this.mnuRefreshFolders.Click += new System.EventHandler(this.RefreshFolders_Click);
            // 
            // FrontpageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.borderPanel1);
            this.Name = "FrontpageControl";
            this.Size = new System.Drawing.Size(718, 437);
            this.Load += new System.EventHandler(this.FrontpageControl_Load);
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
