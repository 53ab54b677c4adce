using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Evrefen.Office;
using Evrefen.Office.Data;

namespace Evrefen.OfficeCleanUP.Controls
{
    public delegate void ProcessCompletedDelegate(IAsyncResult ar);

    public partial class AccessControl : BaseControl
    {
        #region Contructor
        /// <summary>
        /// Called from the Frame-Object to Show the Userinterface Control
        /// </summary>
        public AccessControl(IFrame frame)
            : base(frame, OfficeProducts.Access)
        {
            // Texts are set again on every culture change of the frame, not only at construction.
            this.Frame.CultureChanged += new EventHandler(SetDefaultTexts);
            Evrefen.Controls.Forms.Themes.ThemeManager.SchemeChanged += new EventHandler(ThemeManager_SchemeChanged);
            InitializeComponent();

            // All three lists share one sorter instance, which the base column click handler uses.
            lvwAddins.ListViewItemSorter = ListViewSorter;
            lvwDefaultFolders.ListViewItemSorter = ListViewSorter;
            lvwDisabledItems.ListViewItemSorter = ListViewSorter;
            SetDefaultTexts(null, null);
        }
        #endregion

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            this.folderBrowserDialog1.Description = Resources.strings.FolderBrowseDescription;
            this.btnQuickRepair.Text = Resources.strings.QuickRepair;
            this.btnRepairWithInstaller.Text = Resources.strings.RepairWithInstaller;
            this.btnCorrect.Text = Resources.strings.Correct;
            this.ckbRepairFactory.Text = Resources.strings.ckbRepairFactory;
            this.ckbRepairOptions.Text = Resources.strings.ckbRepairOptions;
            this.ckbRepairToolbars.Text = Resources.strings.ckbRepairToolbars;
            this.ckbRepairWithInstallerInclUser.Text = Resources.strings.ckbRepairWithInstallerInclUser;
            this.ckbCorrectDisabledElements.Text = Resources.strings.ckbCorrectDisabledElements;
            this.ckbCorrectAutorun.Text = Resources.strings.ckbCorrectAutorun;
            this.ckbCorrectDocumentRecovery.Text = Resources.strings.ckbCorrectRestoreDocuments;
            this.ckbCorrectAll.Text = Resources.strings.ckbCorrectAll;
            this.lblCorrectDescription.Text = Resources.strings.CorrectDescription;
            this.tabRepair.Text = Resources.strings.TabRepair;
            this.tabAddins.Text = Resources.strings.Addins;
            this.tabFolder.Text = Resources.strings.TabFolder;
            this.tabSecurity.Text = Resources.strings.TabSecurity;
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

            this.rdoVeryHigh.Text = Resources.strings.VeryHigh;
            this.rdoHigh.Text = Resources.strings.High;
            this.rdoMiddle.Text = Resources.strings.Middle;
            this.rdoLow.Text = Resources.strings.Low;

            this.btnDefault.Text = Resources.strings.DefaultSettings;
            this.btnFolderApply.Text = Resources.strings.Apply;
            this.btnAddinChange.Text = Resources.strings.Apply;
            this.ckbTrustAddins.Text = Resources.strings.ckbTrustAddins;
            this.ckbTrustVBProjects.Text = Resources.strings.ckbTrustVBProjects;

            this.mnuRefreshAddins.Text = Resources.strings.Refresh;
            mnuAddinsRemove.Text = Resources.strings.Remove;
            this.mnuRefreshDisabledItems.Text = Resources.strings.Refresh;
            this.mnuRefreshFolders.Text = Resources.strings.Refresh;
            mnuFolderRemove.Text = Resources.strings.Remove;

            // An empty label is set to null so that it has no text until a row is selected.
            if (string.IsNullOrEmpty(this.lblFolderTitle.Text))
            {
                lblFolderTitle.Text = null;
            }
            if (string.IsNullOrEmpty(this.lblAddinTitleName.Text))
            {
                lblAddinTitleName.Text = null;
            }

            // Rebinding on every culture change lets the load behaviour names follow the new
            // language.
            this.cboLoadBehavior.DataSource = this.Frame.LoadBehaviorList;
            this.cboLoadBehavior.DisplayMember = "Name";

            Officecomponent_RunningChanged(sender, e);
            // Only the constructor passes null EventArgs. A real CultureChanged event also
            // switches the component's language and redraws the current tab.
            if (e != null)
            {
                // Repair ohne SetDefaults daher Repair setzen
                OfficeComponent.ChangeApplicationLanguage(Thread.CurrentThread.CurrentUICulture);
                // Refills the selected tab so that list contents and culture-dependent texts
                // follow the new UI culture. The Selected event does not fire on its own for a tab
                // that is already selected.
                TabControl1_Selected(sender, new TabControlEventArgs(tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
            }
        }

        #region Handler
        private void AccessControl_Load(object sender, EventArgs e)
        {
            // For major version 8 the security tab is removed before anything else reads it.
            // SetSecurityControls then runs only if some code selects that tab.
            if (OfficeComponent.Version.Major == 8)
            {
                this.tabControl1.TabPages.Remove(this.tabSecurity);
            }
            // The background is taken from the current theme at load time.
            // ThemeManager_SchemeChanged keeps it in step later.
            BackColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.ClientBackColor;
            SetStartControls();
            Officecomponent_RunningChanged(sender, e);
        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            this.BackColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.ClientBackColor;
            // The border panel is given the same color as the control so that its area matches the
            // new scheme.
            this.borderPanel1.BackColor = this.BackColor;
        }

        #region SetCorrectedControls
        private void CorrectAll_CheckedChanged(object sender, EventArgs e)
        {
            // Categories with no items are left alone. They stay disabled and unchecked even when
            // "all" is ticked, so only non-empty categories follow the master box.
            if (CountOfStartupItemsItems > 0)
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
        #endregion

        private void RepairFactory_CheckedChanged(object sender, EventArgs e)
        {
            // Each dependent box is coupled only if the component supports that repair kind.
            // Unsupported boxes keep the disabled state set by SetRepairControls.
            if (OfficeComponent.RepairSupport.Options)
            {
                ckbRepairOptions.Checked = ckbRepairFactory.Checked;
                ckbRepairOptions.Enabled = !ckbRepairFactory.Checked;
            }

            if (OfficeComponent.RepairSupport.Toolbars)
            {
                ckbRepairToolbars.Checked = ckbRepairFactory.Checked;
                ckbRepairToolbars.Enabled = !ckbRepairFactory.Checked;
            }
        }

        private void Default_Click(object sender, EventArgs e)
        {
            // After the defaults are written, the component reloads so that the controls show the
            // stored values rather than cached ones.
            Evrefen.Office.Data.Security.SetStandard(OfficeComponent);
            OfficeComponent.Reload();
            SetSecurityControls();
        }

        private void TrustAddins_Click(object sender, EventArgs e)
        {
            (OfficeComponent as ISecuritySupport).Security.DontTrustInstalledFiles = ckbTrustAddins.Checked;
        }


        private void TrustVBProjects_Click(object sender, EventArgs e)
        {
            (OfficeComponent as ISecuritySupport).Security.AccessVBOM = ckbTrustVBProjects.Checked;
        }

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
            else if (e.TabPage == tabSecurity)
            {
                SetSecurityControls();
            }
        }

        private void TabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                if (tabControl1.SelectedTab == tabRepair)
                {
                    // On the repair tab, F5 refreshes only the disabled-items list. It calls no
                    // Reload first, unlike the context-menu Refresh.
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
                else if (tabControl1.SelectedTab == tabSecurity)
                {
                    SetSecurityControls();
                }
            }
        }

        private void RefreshDisabledItems_Click(object sender, EventArgs e)
        {
            // Reload comes first so the counts and lists come from current data, not cached data.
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

        private void RepairCheckboxes_Click(object sender, EventArgs e)
        {
            // The quick repair button is usable only while at least one repair kind is ticked.
            btnQuickRepair.Enabled = ckbRepairFactory.Checked || ckbRepairOptions.Checked || ckbRepairToolbars.Checked;
        }

        private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
        {
            // Correct is enabled while any correction box, including "all", is ticked.
            btnCorrect.Enabled = ckbCorrectAll.Checked || ckbCorrectAutorun.Checked || ckbCorrectDisabledElements.Checked || ckbCorrectDocumentRecovery.Checked;
        }
        #endregion

        #region Initializing
        private void SetStartControls()
        {
            SetRepairControls();
            SetCorrectControls();
        }
        #region SetRepairControls
        private void SetRepairControls()
        {
            ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
            ckbRepairOptions.Enabled = OfficeComponent.RepairSupport.Options;
            ckbRepairToolbars.Enabled = OfficeComponent.RepairSupport.Toolbars;

            btnRepairWithInstaller.Enabled = OfficeComponent.Supports.RepairWithInstaller;
            ckbRepairWithInstallerInclUser.Enabled = OfficeComponent.Supports.RepairWithInstaller;
            divider1.Visible = OfficeComponent.Supports.RepairWithInstaller;
        }
        #endregion
        #region SetCorrectControls
        private void SetCorrectControls()
        {
            btnCorrect.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectAll.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectAutorun.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectDisabledElements.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectDocumentRecovery.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            lvwDisabledItems.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            lblCorrectDescription.Visible = OfficeComponent.Supports.CorrectingDisabledItems;

            if (OfficeComponent.Supports.CorrectingDisabledItems)
            {
                GetDisabledItemList();
            }
        }

        private void GetDisabledItemList()
        {
            // The chained assignment gives Enabled and Checked the same value. A category with
            // items starts pre-selected, and an empty one is both cleared and locked.
            ckbCorrectDisabledElements.Enabled = ckbCorrectDisabledElements.Checked = (CountOfDisabledItems > 0);
            ckbCorrectDocumentRecovery.Enabled = ckbCorrectDocumentRecovery.Checked = (CountOfDocumentRecoveryItems > 0);
            ckbCorrectAutorun.Enabled = ckbCorrectAutorun.Checked = (CountOfStartupItemsItems > 0);

            string futureTaskItem = Resources.strings.DisabledItemFound;
            // Zero and more than one use the plural text, and exactly one uses the singular. For
            // example, 0 gives "0 <plural>", 1 gives "1 <singular>" and 3 gives "3 <plural>".
            if (SumOfDisabledItems == 0 || SumOfDisabledItems > 1)
            {
                futureTaskItem = Resources.strings.DisabledItemsFound;
            }
            this.lblDisabledItemsCount.Text = string.Format("{0} {1}", SumOfDisabledItems, futureTaskItem);
            // The list is cleared before every refill, so calling this again through F5 or Refresh
            // does not duplicate rows.
            lvwDisabledItems.Items.Clear();
            if (SumOfDisabledItems > 0)
            {
                lblDisabledItemsCount.ForeColor = Color.Red;
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas, Resources.strings.ckbCorrectDisabledElements);
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas, Resources.strings.ckbCorrectRestoreDocuments);
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas, Resources.strings.ckbCorrectAutorun);
            }
            else
            {
                // With no disabled items at all, the master box is locked too. The list was
                // already cleared above, so it stays empty.
                ckbCorrectAll.Enabled = false;
            }
        }

        private void AddDisabledListView(Evrefen.Office.Data.DisabledElements.ItemData[] itms, string groupName)
        {
            ListViewItem itm;
            foreach (Evrefen.Office.Data.DisabledElements.ItemData itmDat in itms)
            {
                // Null entries in the data arrays are skipped rather than shown as blank rows.
                if (itmDat != null)
                {
                    itm = new ListViewItem();
                    itm.Tag = itmDat;
                    itm.Text = itmDat.ID;
                    itm.SubItems.Add(itmDat.FileName);
                    // Rows are grouped by category caption, so items from the three sources appear
                    // under separate headings.
                    itm.Group = GetListviewGroup(lvwDisabledItems, groupName);
                    lvwDisabledItems.Items.Add(itm);
                }
            }
        }
        #endregion
        #region SetSecurityControls
        private void SetSecurityControls()
        {
            rdoVeryHigh.Enabled = SecuritySupportVeryHigh;
            // Each radio button's Tag carries its SecurityLevel. SetSecurity(RadioButton) receives
            // the clicked button, so the Tag has to be set before any click.
            rdoVeryHigh.Tag = SecurityLevel.VeryHigh;
            rdoHigh.Enabled = SecuritySupportHigh;
            rdoHigh.Tag = SecurityLevel.High;
            rdoMiddle.Enabled = SecuritySupportMiddle;
            rdoMiddle.Tag = SecurityLevel.Middle;
            rdoLow.Enabled = SecuritySupportLow;
            rdoLow.Tag = SecurityLevel.Low;
            ckbTrustAddins.Visible = SecuritySupportDontTrustInstalledFiles;
            ckbTrustVBProjects.Visible = SecuritySupportAccessVBOMSupport;

            btnDefault.Enabled = OfficeComponent.Supports.Security;
            Security security = (OfficeComponent as ISecuritySupport).Security;
            // Without a security object, the radio buttons and trust boxes keep whatever state
            // they had before. Only their Enabled and Visible flags are refreshed.
            if (security == null)
            {
                return;
            }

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
                // An unrecognised level leaves the previous radio selection unchanged. At design
                // time that selection is VeryHigh.
                default:
                    break;
            }

            ckbTrustAddins.Checked = security.DontTrustInstalledFiles;
            ckbTrustVBProjects.Checked = security.AccessVBOM;
        }
        #endregion
        #region SetFolderControls
        private void SetFolderControls()
        {
            this.lvwDefaultFolders.Items.Clear();
            this.lvwDefaultFolders.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            btnFolderChange.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            btnFolderApply.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            txtFolderPath.Enabled = OfficeComponent.Supports.DefaultPathConfig;

            // Clears and disables the edit area again right after the support flags enabled it. It
            // stays locked until a row is selected, because no row is selected after the Clear
            // above.
            EnableFolderControls(false);

            if (OfficeComponent.Supports.DefaultPathConfig)
            {
                foreach (Folder fld in (OfficeComponent as IFolderSupport).Folders)
                {
                    if (fld != null)
                    {
                        ListViewItem itm = new ListViewItem();
                        itm.Text = fld.Title;
                        itm.Tag = fld;
                        itm.SubItems.Add(fld.FolderPath);
                        lvwDefaultFolders.Items.Add(itm);
                    }
                }
            }
        }
        #endregion
        #region SetAddinsControls
        private void SetAddinsControls()
        {
            this.lvwAddins.Items.Clear();
            this.lvwAddins.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            btnAddinChange.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            cboLoadBehavior.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;

            // As with folders, the edit controls are locked until an add-in row is selected,
            // whatever the support flags said.
            EnableAddinEditControls(false);

            if (OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins)
            {
                foreach (Addin addin in (OfficeComponent as IAddinSupport).Addins)
                {
                    if (addin != null)
                    {
                        ListViewItem itm = new ListViewItem();
                        itm.Text = addin.FriendlyName;
                        itm.Tag = addin;
                        itm.SubItems.Add(addin.Description);
                        // An unknown load behaviour still adds an empty cell. This keeps the file
                        // name and type under their own columns.
                        LoadBehavior lb = LoadBehavior.Find(addin.LoadBehavior);
                        if (lb != null)
                        {
                            itm.SubItems.Add(lb.Name);
                        }
                        else
                        {
                            itm.SubItems.Add(string.Empty);
                        }
                        itm.SubItems.Add(addin.FileName);
                        // The type column shows the enum member name. A value with no named member
                        // gives a null name.
                        itm.SubItems.Add(Enum.GetName(typeof(AddinTypes), addin.Addintype));
                        lvwAddins.Items.Add(itm);
                    }
                }
            }
        }
        #endregion
        #endregion
        #region Actions
        private void QuickRepair_Click(object sender, EventArgs e)
        {
            RepairOptions repairOptions = new RepairOptions();
            repairOptions.FactorySettings = ckbRepairFactory.Checked;
            repairOptions.Options = ckbRepairOptions.Checked;
            repairOptions.Toolbars = ckbRepairToolbars.Checked;

            QuickRepair(repairOptions);
            // reset viewing repair options
            ckbRepairFactory.Checked = true;
            ckbRepairFactory.Checked = false;
        }

        private void RepairWithInstaller_Click(object sender, EventArgs e)
        {
            RepairWithInstaller(this.ckbRepairWithInstallerInclUser.Checked);
        }

        private void Correct_Click(object sender, EventArgs e)
        {
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItems = ckbCorrectDisabledElements.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecovery = ckbCorrectDocumentRecovery.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItems = ckbCorrectAutorun.Checked;
            CorrectionDisabledItems((OfficeComponent as IDisabledElementsSupport).DisabledItems);
            // Reloads counts and the list after correcting. Categories that are now empty come
            // back disabled and unchecked.
            SetCorrectControls();
            // Alle Haken entfernen, nachdem einmal korrigiert wurde
            ckbCorrectAll.Checked = false;
            ckbCorrectAutorun.Checked = false;
            ckbCorrectDisabledElements.Checked = false;
            ckbCorrectDocumentRecovery.Checked = false;
        }

        private void SetSecurity(object sender, EventArgs e)
        {
            SetSecurity(sender as RadioButton);
        }

        private void DefaultFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableFolderControls(false);
            // The edit area is cleared first, so deselecting a row leaves empty, disabled controls
            // behind.
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                return;
            }

            EnableFolderControls(true);
            // Rows are built in SetFolderControls with a Folder as Tag. The type check guards
            // against any other Tag.
            Folder fld = lvwDefaultFolders.SelectedItems[0].Tag as Folder;
            if (fld != null)
            {
                lblFolderTitle.Text = fld.Title;
                txtFolderPath.Text = fld.FolderPath;
            }
        }

        private void FolderChange_Click(object sender, EventArgs e)
        {
            // The dialog starts from the path currently in the text box. Cancelling leaves the
            // text unchanged.
            txtFolderPath.Text = FolderBrowse(txtFolderPath.Text);
        }

        private void FolderApply_Click(object sender, EventArgs e)
        {
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
                return;
            }
            EnableFolderControls(true);

            Folder fl = lvwDefaultFolders.SelectedItems[0].Tag as Folder;
            ChangeStandardFolder(fl, txtFolderPath);
            // Rebuilds the list from the component, which drops the selection and clears the edit
            // controls.
            SetFolderControls();
        }

        private void EnableFolderControls(bool enable)
        {
            if (!enable)
            {
                this.txtFolderPath.Text = null;
                this.lblFolderTitle.Text = null;
            }
            this.txtFolderPath.Enabled = enable;
            this.btnFolderChange.Enabled = enable;
            this.btnFolderApply.Enabled = enable;
            mnuFolderRemove.Enabled = enable;
        }

        private void FolderRemove_Click(object sender, EventArgs e)
        {
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                return;
            }
            Folder fld = lvwDefaultFolders.SelectedItems[0].Tag as Folder;
            if (this.RemoveStandardFolder(fld))
            {
                SetFolderControls();
            }
        }

        private void Addins_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1)
            {
                EnableAddinEditControls(false);
                return;
            }

            Addin addin = lvwAddins.SelectedItems[0].Tag as Addin;
            // SmartTag add-ins cannot be changed, so a SmartTag row behaves like no selection.
            if (addin == null || addin.Addintype.ToString() == "SmartTag")
            {
                // Die SmartTag können nicht verändert werden
                EnableAddinEditControls(false);
                return;
            }
            EnableAddinEditControls(true);

            this.lblAddinTitleName.Text = addin.FriendlyName;
            // Find maps the stored value to the matching list entry. When no entry matches, no
            // combo item is selected.
            cboLoadBehavior.SelectedItem = LoadBehavior.Find(addin.LoadBehavior);
        }

        private void AddinChange_Click(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1)
            {
                return;
            }
            Addin addin = lvwAddins.SelectedItems[0].Tag as Addin;
            if (addin != null)
            {
                // The chosen entry is mapped back through Find before it is stored and saved. The
                // list is then rebuilt so that the load behaviour column shows the new state.
                addin.LoadBehavior = LoadBehavior.Find(cboLoadBehavior.SelectedValue as LoadBehavior);
                addin.Save();
                SetAddinsControls();
            }
        }

        private void EnableAddinEditControls(bool enable)
        {
            if (!enable)
            {
                // Clearing the combo text alone leaves its data source in place. Only the shown
                // selection is blanked.
                lblAddinTitleName.Text = null;
                cboLoadBehavior.Text = null;
            }
            cboLoadBehavior.Enabled = enable;
            btnAddinChange.Enabled = enable;
            mnuAddinsRemove.Enabled = enable;
        }

        private void AddinsRemove_Click(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1)
            {
                return;
            }
            Addin addin = lvwAddins.SelectedItems[0].Tag as Addin;
            if (addin != null)
            {
                // After removal the list is rebuilt from the component, and the edit controls
                // return to their locked, empty state.
                addin.Remove();
                SetAddinsControls();
            }
        }

        public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            base.GeneralListView_ColumnClick(sender, e);
        }
        #endregion
    }
}
