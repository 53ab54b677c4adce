/*
 * Builds the Publisher page of the cleanup tool: four tabs for quick repair and correcting
 * disabled items, add-in load behaviour, default folders, and security level. Each tab's controls
 * are rebuilt from OfficeComponent whenever that tab is selected, refreshed with F5 or the context
 * menus, or the culture changes. Checkbox handlers keep dependent checkboxes and the action
 * buttons consistent, and button handlers write the chosen values back to OfficeComponent and then
 * rebuild the tab. List rows carry their data object in Tag, which the selection, apply and remove
 * handlers read back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.Controls.Ribbon;
using Evrefen.Office;
using Evrefen.Office.Data;
using static Evrefen.Office.Data.DisabledElements;
using Evrefen.OfficeCleanUP.Resources;

namespace Evrefen.OfficeCleanUP.Controls
{
    public partial class PublisherControl : BaseControl
    {
        /// <summary>
        /// The Publisher product is passed to the base, which provides OfficeComponent, the counts
        /// and the shared helpers used below.
        /// </summary>
        public PublisherControl(IFrame frame)
            : base(frame, OfficeProducts.Publisher)
        {
            // The handler is subscribed here, but it is only invoked directly at the end of the
            // constructor, after InitializeComponent has created the controls it touches.
            Frame.CultureChanged += SetDefaultTexts;
            InitializeComponent();
            // All three lists share one sorter, which the column-click handler relies on.
            lvwAddins.ListViewItemSorter = ListViewSorter;
            lvwDefaultFolders.ListViewItemSorter = ListViewSorter;
            lvwDisabledItems.ListViewItemSorter = ListViewSorter;
            // A null EventArgs makes SetDefaultTexts only set texts and skip the language switch
            // and tab refresh, which are meant for later culture changes.
            SetDefaultTexts(null, null);
        }

        /// <summary>
        /// Applies localized texts to every control. As a CultureChanged handler (non-null e) it
        /// also switches the Office component's language and rebuilds the current tab.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = strings.FolderBrowseDescription;
            btnQuickRepair.Text = strings.QuickRepair;
            btnRepairWithInstaller.Text = strings.RepairWithInstaller;
            btnCorrect.Text = strings.Correct;
            ckbRepairFactory.Text = strings.ckbRepairFactory;
            ckbRepairOptions.Text = strings.ckbRepairOptions;
            ckbRepairWithInstallerInclUser.Text = strings.ckbRepairWithInstallerInclUser;
            ckbCorrectDisabledElements.Text = strings.ckbCorrectDisabledElements;
            ckbCorrectAutorun.Text = strings.ckbCorrectAutorun;
            ckbCorrectDocumentRecovery.Text = strings.ckbCorrectRestoreDocuments;
            ckbCorrectAll.Text = strings.ckbCorrectAll;
            lblCorrectDescription.Text = strings.CorrectDescription;
            tabRepair.Text = strings.TabRepair;
            tabAddins.Text = strings.Addins;
            tabFolder.Text = strings.TabFolder;
            tabSecurity.Text = strings.TabSecurity;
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
            rdoVeryHigh.Text = strings.VeryHigh;
            rdoHigh.Text = strings.High;
            rdoMiddle.Text = strings.Middle;
            rdoLow.Text = strings.Low;
            btnDefault.Text = strings.DefaultSettings;
            btnFolderApply.Text = strings.Apply;
            btnAddinChange.Text = strings.Apply;
            ckbTrustAddins.Text = strings.ckbTrustAddins;
            ckbTrustVBProjects.Text = strings.ckbTrustVBProjects;
            mnuRefreshAddins.Text = strings.Refresh;
            mnuAddinsRemove.Text = strings.Remove;
            mnuRefreshDisabledItems.Text = strings.Refresh;
            mnuRefreshFolders.Text = strings.Refresh;
            mnuFolderRemove.Text = strings.Remove;
            // Only empty titles are reset, so a title showing the current selection survives a
            // language change.
            if (string.IsNullOrEmpty(lblFolderTitle.Text)) lblFolderTitle.Text = null;
            if (string.IsNullOrEmpty(lblAddinTitleName.Text)) lblAddinTitleName.Text = null;
            // Rebinding here lets the load behaviour names follow the current culture. No
            // ValueMember is set, so SelectedValue is the LoadBehavior object itself, which
            // AddinChange_Click depends on.
            cboLoadBehavior.DataSource = Frame.LoadBehaviorList;
            cboLoadBehavior.DisplayMember = "Name";
            if (e != null)
            {
                OfficeComponent.ChangeApplicationLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture);
                // The Selected handler is re-run by hand because the selected tab has not changed,
                // so lists and columns are rebuilt with the new texts.
                TabControl1_Selected(sender, new TabControlEventArgs(tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
            }
        }
        #region [   Form   ]

        private void PublisherControl_Load(object sender, EventArgs e)
        {
            // Only the Repair tab is filled at load. It is the initially selected tab, and the
            // other tabs are filled when they are selected.
            SetStartControls();
            Officecomponent_RunningChanged(sender, e);
        }

        #endregion
        #region [   Repair Page   ]

        /// <summary>
        /// Mirrors the "all" checkbox onto each category that has items and locks those categories
        /// while "all" is checked. Categories with no items stay disabled and unchecked. Each child
        /// change raises CorrectCheckboxes_CheckedChanged, which updates the Correct button.
        /// </summary>
        private void CorrectAll_CheckedChanged(object sender, EventArgs e)
        {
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

        /// <summary>
        /// When options repair is supported, a factory reset includes it, so the options box
        /// follows and is locked. For a user click, CheckedChanged runs before Click, so
        /// RepairCheckboxes_Click then sees the mirrored state.
        /// </summary>
        private void RepairFactory_CheckedChanged(object sender, EventArgs e)
        {
            if (OfficeComponent.RepairSupport.Options)
            {
                ckbRepairOptions.Checked = ckbRepairFactory.Checked;
                ckbRepairOptions.Enabled = !ckbRepairFactory.Checked;
            }
        }

        /// <summary>
        /// After writing the standard settings the component is reloaded, so the controls show the
        /// stored values.
        /// </summary>
        private void Default_Click(object sender, EventArgs e)
        {
            Evrefen.Office.Data.Security.SetStandard(OfficeComponent);
            OfficeComponent.Reload();
            SetSecurityControls();
        }

        /// <summary>
        /// The checkbox is written straight to DontTrustInstalledFiles, and SetSecurityControls
        /// reads the same property back into it, so the two always correspond one to one.
        /// </summary>
        private void TrustAddins_Click(object sender, EventArgs e)
        {
            (OfficeComponent as ISecuritySupport).Security.DontTrustInstalledFiles = ckbTrustAddins.Checked;
        }

        private void TrustVBProjects_Click(object sender, EventArgs e)
        {
            (OfficeComponent as ISecuritySupport).Security.AccessVBOM = ckbTrustVBProjects.Checked;
        }

        /// <summary>
        /// Rebuilds a tab's contents each time it is selected, so every tab shows the component's
        /// data as of that moment.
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
            else if (e.TabPage == tabSecurity)
            {
                SetSecurityControls();
            }
        }

        /// <summary>
        /// F5 rebuilds the current tab from data already loaded. Unlike the context-menu Refresh
        /// items, it does not call Reload first.
        /// </summary>
        private void TabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F5) return;
            if (tabControl1.SelectedTab == tabRepair)
            {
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

        /// <summary>
        /// Reload comes before the rebuild so the list reads fresh data rather than the cached
        /// state.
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

        private void RepairCheckboxes_Click(object sender, EventArgs e)
        {
            // Quick repair is available only when at least one repair option is checked.
            btnQuickRepair.Enabled = ckbRepairFactory.Checked || ckbRepairOptions.Checked;
        }

        private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
        {
            // Correct is enabled when any category or "all" is checked. This handler is attached
            // to CheckedChanged of the three categories and to Click of "all".
            btnCorrect.Enabled = ckbCorrectAll.Checked || ckbCorrectAutorun.Checked ||
                ckbCorrectDisabledElements.Checked || ckbCorrectDocumentRecovery.Checked;
        }

        private void SetStartControls()
        {
            SetRepairControls();
            SetCorrectControls();
        }

        private void SetRepairControls()
        {
            // Each repair option can be chosen only if the component reports support for it.
            ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
            ckbRepairOptions.Enabled = OfficeComponent.RepairSupport.Options;

            // The installer repair button, its user-settings option and the divider above them
            // appear together or not at all.
            btnRepairWithInstaller.Visible = OfficeComponent.Supports.RepairWithInstaller;
            ckbRepairWithInstallerInclUser.Visible = OfficeComponent.Supports.RepairWithInstaller;
            divider1.Visible = OfficeComponent.Supports.RepairWithInstaller;
        }

        private void SetCorrectControls()
        {
            // Without correction support, the whole correction block is hidden and the list is not
            // built.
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
        /// Recomputes the category checkboxes, count label and disabled-items list from the base
        /// counts. For example, with 2 disabled elements, 0 recovery items and 1 startup item, the
        /// elements and autorun boxes become enabled and checked, and recovery becomes disabled and
        /// unchecked.
        /// </summary>
        private void GetDisabledItemList()
        {
            // The chained assignment both enables and pre-checks a category exactly when it has
            // items. Checking raises CorrectCheckboxes_CheckedChanged, which enables Correct.
            ckbCorrectDisabledElements.Enabled = ckbCorrectDisabledElements.Checked = CountOfDisabledItems > 0;
            ckbCorrectDocumentRecovery.Enabled = ckbCorrectDocumentRecovery.Checked = CountOfDocumentRecoveryItems > 0;
            ckbCorrectAutorun.Enabled = ckbCorrectAutorun.Checked = CountOfStartupItemsItems > 0;
            var sText = strings.DisabledItemFound;
            // A sum of exactly 1 uses the singular text. A sum of 0 or more than 1 uses the
            // plural, giving for example "3" followed by the plural text.
            if (SumOfDisabledItems == 0 || SumOfDisabledItems > 1)
                sText = strings.DisabledItemsFound;
            lblDisabledItemsCount.Text = string.Format("{0} {1}", SumOfDisabledItems, sText);
            // Clearing first keeps repeated refreshes from duplicating rows.
            lvwDisabledItems.Items.Clear();
            if (SumOfDisabledItems > 0)
            {
                lblDisabledItemsCount.ForeColor = Color.Red;
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas,
                    strings.ckbCorrectDisabledElements);
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas,
                    strings.ckbCorrectRestoreDocuments);
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas,
                    strings.ckbCorrectAutorun);
            }
            else
            {
                // With nothing found, "all" is disabled so no empty correction can be selected
                // through it.
                ckbCorrectAll.Enabled = false;
            }
        }

        /// <summary>
        /// Appends one row per non-null item, with the ID in the first column and the file name in
        /// the second. The category label text serves as the row's group name, and the item is kept
        /// in Tag.
        /// </summary>
        private void AddDisabledListView(ItemData[] itms, string groupName)
        {
            foreach (var def in itms)
            {
                if (def == null) continue;
                var item = new ListViewItem();
                item.Tag = def;
                item.Text = def.ID;
                item.SubItems.Add(def.FileName);
                item.Group = GetListviewGroup(lvwDisabledItems, groupName);
                lvwDisabledItems.Items.Add(item);
            }
        }

        #endregion
        #region [   Security Page   ]

        /// <summary>
        /// Syncs the Security tab with the component. Radio buttons are enabled per supported
        /// level, and the extended options appear only when a security object exists and reports
        /// extended support. If there is no security object, it returns before any checked state is
        /// changed.
        /// </summary>
        private void SetSecurityControls()
        {
            rdoVeryHigh.Enabled = SecuritySupportVeryHigh;
            // Each radio button carries its SecurityLevel in Tag. All four share the SetSecurity
            // click handler, which passes the clicked button on.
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
            var secOpt = (OfficeComponent as ISecuritySupport).Security;
            ckbDisableAllAddins.Visible = secOpt != null && secOpt.ExtendedSecuritySupport;
            ckbNoTBPromptUnsignedAddin.Visible = secOpt != null && secOpt.ExtendedSecuritySupport;
            ckbRequireAddSign.Visible = secOpt != null && secOpt.ExtendedSecuritySupport;
            if (secOpt == null) return;

            // A level outside these four cases leaves the radio buttons as they were. At design
            // time, very high is checked.
            switch (secOpt.Level)
            {
                case SecurityLevel.VeryHigh:
                    rdoVeryHigh.Checked = true;
                    break;
                case SecurityLevel.High:
                    rdoHigh.Checked = true;
                    break;
                case SecurityLevel.Middle:
                    rdoMiddle.Checked = true;
                    break;
                case SecurityLevel.Low:
                    rdoLow.Checked = true;
                    break;
            }
            ckbTrustAddins.Checked = secOpt.DontTrustInstalledFiles;
            ckbTrustVBProjects.Checked = secOpt.AccessVBOM;            
        }

        #endregion
        #region [   Default Folders Page   ]

        /// <summary>
        /// Rebuilds the default-folder list from the component's folders, skipping nulls and
        /// storing each Folder in Tag. EnableFolderControls(false) runs after the support-based
        /// settings and disables the path box and browse button again. Until a row is selected,
        /// only the list's enabled state follows the support flag.
        /// </summary>
        private void SetFolderControls()
        {
            lvwDefaultFolders.Items.Clear();
            lvwDefaultFolders.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            btnFolderChange.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            txtFolderPath.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            EnableFolderControls(false);
            if (!OfficeComponent.Supports.DefaultPathConfig) return;
            foreach (var def in (OfficeComponent as IFolderSupport).Folders)
            {
                if (def == null) continue;
                var item = new ListViewItem();
                item.Text = def.Title;
                item.Tag = def;
                item.SubItems.Add(def.FolderPath);
                lvwDefaultFolders.Items.Add(item);
            }
        }

        #endregion
        #region [   Addins Page   ]

        /// <summary>
        /// Rebuilds the add-in list when plain or COM add-ins are supported. Subitems are added in
        /// column order: description, load behaviour, file name, type. An unknown load behaviour
        /// gets an empty string so the later columns stay aligned.
        /// </summary>
        private void SetAddinsControls()
        {
            lvwAddins.Items.Clear();
            lvwAddins.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            btnAddinChange.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            cboLoadBehavior.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            if (!OfficeComponent.Supports.Addins && !OfficeComponent.Supports.COMAddins) return;
            // The edit controls stay disabled until a row is selected, overriding the
            // support-based enabling just above.
            EnableAddinEditControls(false);
            foreach (var def in (OfficeComponent as IAddinSupport).Addins)
            {
                if (def == null) continue;
                var item = new ListViewItem();
                item.Text = def.FriendlyName;
                item.Tag = def;
                item.SubItems.Add(def.Description);
                var lb = LoadBehavior.Find(def.LoadBehavior);
                if (lb != null) item.SubItems.Add(lb.Name);
                else item.SubItems.Add(string.Empty);
                item.SubItems.Add(def.FileName);
                item.SubItems.Add(Enum.GetName(typeof(AddinTypes), def.Addintype));
                lvwAddins.Items.Add(item);
            }
        }

        #endregion
        #region [   Correct Buttons   ]

        /// <summary>
        /// Passes the checked repair choices to the base QuickRepair and then resets the
        /// checkboxes.
        /// </summary>
        private void QuickRepair_Click(object sender, EventArgs e)
        {
            var ro = new RepairOptions();
            ro.FactorySettings = ckbRepairFactory.Checked;
            ro.Options = ckbRepairOptions.Checked;
            QuickRepair(ro);
            // Setting true and then false makes sure RepairFactory_CheckedChanged runs with false.
            // That unchecks and unlocks the options box when options repair is supported. If the
            // box was already checked, only the second assignment raises the event.
            ckbRepairFactory.Checked = true;
            ckbRepairFactory.Checked = false;
        }

        private void RepairWithInstaller_Click(object sender, EventArgs e)
        {
            RepairWithInstaller(ckbRepairWithInstallerInclUser.Checked);
        }

        /// <summary>
        /// Flags which categories the correction should cover on the component's disabled-items
        /// object, then runs the correction.
        /// </summary>
        private void Correct_Click(object sender, EventArgs e)
        {
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItems = ckbCorrectDisabledElements.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecovery = ckbCorrectDocumentRecovery.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItems = ckbCorrectAutorun.Checked;
            CorrectionDisabledItems((OfficeComponent as IDisabledElementsSupport).DisabledItems);
            // The rebuild re-checks categories that still have items. The next lines then uncheck
            // everything. Unchecking "all" unlocks the categories that have items, and the last
            // child change disables Correct.
            SetCorrectControls();
            ckbCorrectAll.Checked = false;
            ckbCorrectAutorun.Checked = false;
            ckbCorrectDisabledElements.Checked = false;
            ckbCorrectDocumentRecovery.Checked = false;
        }

        #endregion
        #region [   Security Buttons   ]

        /// <summary>
        /// Shared click handler of the four radio buttons. It forwards the clicked button, whose
        /// Tag holds its level.
        /// </summary>
        private void SetSecurity(object sender, EventArgs e)
        {
            SetSecurity(sender as RadioButton);
        }

        /// <summary>
        /// Disabling all add-ins makes the signing options irrelevant, so they are locked while it
        /// is checked. The value is written only when a security object exists.
        /// </summary>
        private void DisableAllAddins_Click(object sender, EventArgs e)
        {
            ckbNoTBPromptUnsignedAddin.Enabled = !ckbDisableAllAddins.Checked;
            ckbRequireAddSign.Enabled = !ckbDisableAllAddins.Checked;
            var secOpt = (OfficeComponent as ISecuritySupport).Security;
            if (secOpt != null) secOpt.DisableAllAddins = ckbDisableAllAddins.Checked;
        }

        private void RequireAddSign_Click(object sender, EventArgs e)
        {
            var secOpt = (OfficeComponent as ISecuritySupport).Security;
            if (secOpt != null) secOpt.RequireAddSign = ckbRequireAddSign.Checked;
        }

        private void NoTBPromptUnsignedAddin_Click(object sender, EventArgs e)
        {
            var secOpt = (OfficeComponent as ISecuritySupport).Security;
            if (secOpt != null) secOpt.NoTBPromptUnsignedAddin = ckbNoTBPromptUnsignedAddin.Checked;
        }

        private void RequireAddSign_CheckedChanged(object sender, EventArgs e)
        {
            // Suppressing the unsigned prompt only applies when signing is required, so that
            // option is editable only then. It starts disabled at design time.
            ckbNoTBPromptUnsignedAddin.Enabled = ckbRequireAddSign.Checked;
        }

        #endregion
        #region [   Default Folders Buttons   ]

        /// <summary>
        /// SelectedIndexChanged also fires when the selection is cleared. An empty selection clears
        /// and disables the edit fields, and otherwise the selected folder's title and path are
        /// loaded.
        /// </summary>
        private void DefaultFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
                return;
            }
            EnableFolderControls(true);
            var def = lvwDefaultFolders.SelectedItems[0].Tag as Folder;
            lblFolderTitle.Text = def.Title;
            txtFolderPath.Text = def.FolderPath;
        }

        /// <summary>
        /// Also attached to double-click on the folder list. The browse dialog starts from the
        /// current path text.
        /// </summary>
        private void FolderChange_Click(object sender, EventArgs e)
        {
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
            // The base applies the path from the text box to the selected folder. The list is then
            // rebuilt, which also clears the selection and the edit fields.
            ChangeStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Folder, txtFolderPath);
            SetFolderControls();
        }

        /// <summary>
        /// Disabling also clears the path and title, so a stale path cannot be applied to a
        /// different row.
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
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                return;
            }
            // The list is rebuilt only when the base reports that the removal succeeded.
            if (RemoveStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Folder)) SetFolderControls();
        }

        #endregion
        #region [   Addins Buttons   ]

        /// <summary>
        /// Only non-COM add-ins can be edited here. COM add-ins and rows without an Addin tag keep
        /// the load behaviour box, Apply and Remove disabled.
        /// </summary>
        private void Addins_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1)
            {
                EnableAddinEditControls(false);
                return;
            }
            var def = lvwAddins.SelectedItems[0].Tag as Addin;
            if (def == null || def.Addintype == AddinTypes.COMAddin)
            {
                EnableAddinEditControls(false);
                return;
            }
            EnableAddinEditControls(true);
            lblAddinTitleName.Text = def.FriendlyName;
            cboLoadBehavior.SelectedItem = LoadBehavior.Find(def.LoadBehavior);
        }

        private void AddinChange_Click(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1)
            {
                return;
            }
            var def = lvwAddins.SelectedItems[0].Tag as Addin;
            if (def != null)
            {
                // SelectedValue is the bound LoadBehavior item because no ValueMember is set. It
                // is resolved through Find before being stored and saved.
                def.LoadBehavior = LoadBehavior.Find(cboLoadBehavior.SelectedValue as LoadBehavior);
                def.Save();
                SetAddinsControls();
            }
        }

        private void EnableAddinEditControls(bool enable)
        {
            if (!enable)
            {
                lblAddinTitleName.Text = null;
                // Clearing the combo text keeps the previous add-in's load behaviour from showing
                // while nothing editable is selected.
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
            var def = lvwAddins.SelectedItems[0].Tag as Addin;
            if (def != null)
            {
                // Removes the selected add-in and rebuilds the list so the row disappears.
                def.Remove();
                SetAddinsControls();
            }
        }

        #endregion
        #region [   Others   ]

        /// <summary>
        /// Attached to ColumnClick of all three lists, and passes the click straight to the base
        /// handler.
        /// </summary>
        public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            base.GeneralListView_ColumnClick(sender, e);
        }        
        #endregion
    }
}
