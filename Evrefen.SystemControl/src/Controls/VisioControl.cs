/*
 * Drives a tabbed settings panel for the Visio entry of the Office base control: repair options,
 * correcting disabled items, add-in load behaviour, default folders and security levels. The
 * constructor wires culture changes and the shared list sorter, and on Load the repair tab is
 * filled and the theme colour applied. After that, each tab's controls are rebuilt from
 * OfficeComponent whenever that tab is selected, when F5 is pressed, or after a refresh, apply or
 * remove action. Checkbox handlers keep the action buttons enabled only while something is ticked.
 * Apply handlers write to the component and then rebuild the same tab so the lists show the stored
 * state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Office;
using Evrefen.Office.Data;
using static Evrefen.Office.Data.DisabledElements;

namespace Evrefen.SystemControl.Controls
{
    public partial class VisioControl : OfficeBaseControl
    {
        #region ctor

        /// <summary>
        /// Subscribes to CultureChanged before InitializeComponent, so the handler must only touch
        /// controls after construction has finished; the designer later sets BackColor to
        /// Transparent, and the Load handler puts the theme colour back.
        /// </summary>
        public VisioControl(IFrame frame) : base(frame, Office.OfficeProducts.Visio)
        {
            Frame.CultureChanged += SetDefaultTexts;
            BackColor = ThemeManager.ColorSettings.ClientBackColor;

            InitializeComponent();

            // All three lists share the one ListViewSorter from the base class, so a column click
            // re-sorts whichever list raised it using that shared sorter state.
            lvwAddins.ListViewItemSorter = ListViewSorter;
            lvwDefaultFolders.ListViewItemSorter = ListViewSorter;
            lvwDisabledItems.ListViewItemSorter = ListViewSorter;

            //set standard texts like tool tips and titles
            SetDefaultTexts(null, null);
        }

        /// <summary>
        /// sets standard texts like tool tips and titles
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SetDefaultTexts(object sender, EventArgs e)
        {
            // Called once from the constructor with null arguments and again on every culture
            // change; the texts set here replace the designer's German and English literals.
            folderBrowserDialog1.Description = Resources.strings.FolderBrowseDescription;

            btnQuickRepair.Text = Resources.strings.QuickRepair;
            btnRepairWithInstaller.Text = Resources.strings.RepairWithInstaller;
            btnCorrect.Text = Resources.strings.Correct;
            ckbRepairFactory.Text = Resources.strings.ckbRepairFactory;
            ckbRepairOptions.Text = Resources.strings.ckbRepairOptions;
            ckbRepairWithInstallerInclUser.Text = Resources.strings.ckbRepairWithInstallerInclUser;
            ckbCorrectDisabledElements.Text = Resources.strings.ckbCorrectDisabledElements;
            ckbCorrectAutorun.Text = Resources.strings.ckbCorrectAutorun;
            ckbCorrectDocumentRecovery.Text = Resources.strings.ckbCorrectRestoreDocuments;
            ckbCorrectAll.Text = Resources.strings.ckbCorrectAll;
            lblCorrectDescription.Text = Resources.strings.CorrectDescription;
            tabRepair.Text = Resources.strings.TabRepair;

            tabAddins.Text = Resources.strings.Addins;
            tabFolder.Text = Resources.strings.TabFolder;
            tabSecurity.Text = Resources.strings.TabSecurity;

            colFolderDescription.Text = Resources.strings.Description;
            colFolderPath.Text = Resources.strings.Folder;

            colDisabledItemID.Text = Resources.strings.ID;
            colDisabledFileName.Text = Resources.strings.FileName;

            colAddinsDescription.Text = Resources.strings.Description;
            colAddinsFileName.Text = Resources.strings.FileName;
            colAddinsLoadBehavior.Text = Resources.strings.colAddinsLoadBehavior;
            colAddinsTitle.Text = Resources.strings.Title;
            colAddinsType.Text = Resources.strings.colAddinsType;

            lblTitle.Text = Resources.strings.TitleEndWithDot;
            lblTitleAddins.Text = Resources.strings.TitleEndWithDot;

            rdoVeryHigh.Text = Resources.strings.VeryHigh;
            rdoHigh.Text = Resources.strings.High;
            rdoMiddle.Text = Resources.strings.Middle;
            rdoLow.Text = Resources.strings.Low;

            ckbNoVBA.Text = Resources.strings.ckbNoVBA;
            ckbCreateVBAProjects.Text = Resources.strings.ckbCreateVBAProjects;
            ckbLoadVBAProjectsFromText.Text = Resources.strings.ckbLoadVBAProjectsFromText;
            ckbEnableCOMAddIns.Text = Resources.strings.ckbEnableCOMAddIns;
            ckbEventsEnabled.Text = Resources.strings.ckbEventsEnabled;
            ckbDeveloper.Text = Resources.strings.ckbDeveloper;

            btnDefault.Text = Resources.strings.DefaultSettings;
            btnFolderApply.Text = Resources.strings.Apply;
            btnAddinChange.Text = Resources.strings.Apply;
            btnSetExtendedSecureByDefault.Text = Resources.strings.DefaultSettings;
            ckbTrustAddins.Text = Resources.strings.ckbTrustAddins;
            ckbTrustVBProjects.Text = Resources.strings.ckbTrustVBProjects;

            mnuRefreshAddins.Text = Resources.strings.Refresh;
            mnuAddinsRemove.Text = Resources.strings.Remove;
            mnuRefreshDisabledItems.Text = Resources.strings.Refresh;
            mnuRefreshFolders.Text = Resources.strings.Refresh;
            mnuFolderRemove.Text = Resources.strings.Remove;

            // An empty detail label is reset to null here, so a culture change does not leave
            // placeholder text in the folder title label.
            if (string.IsNullOrEmpty(lblFolderTitle.Text))
                lblFolderTitle.Text = null;

            if (string.IsNullOrEmpty(lblAddinTitleName.Text))
                lblAddinTitleName.Text = null;

            // The combo is rebound on each call, so a culture change reloads the load-behaviour
            // names from Frame.LoadBehaviorList, shown through their Name property.
            cboLoadBehavior.DataSource = Frame.LoadBehaviorList;
            cboLoadBehavior.DisplayMember = "Name";

            // Only a real CultureChanged event passes non-null args; the constructor call skips
            // this block, so the application language is only switched, and the visible tab
            // refilled, after a culture change.
            if (e != null)
            {
                OfficeComponent.ChangeApplicationLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture);

                //set display texts for languages change
                TabControl1_Selected(sender, new TabControlEventArgs(tabControl1.SelectedTab,
                                                                     tabControl1.SelectedIndex,
                                                                     TabControlAction.Selected));
            }
        }

        /// <summary>
        /// The order is repair tab first (the tab selected by default), then the running-state
        /// handler from the base class, then the theme colour, which also fixes the Transparent
        /// BackColor the designer set.
        /// </summary>
        private void VisioControl_Load(object sender, EventArgs e)
        {
            SetStartControls();
            Officecomponent_RunningChanged(sender, e);
            ThemeManager_SchemeChanged(sender, e);
        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
            borderPanel1.BackColor = BackColor;
        }

        /// <summary>
        /// Ticking "all" forces each category that has entries to ticked and locks it; unticking
        /// unlocks it and clears it. Categories with a zero count are left as they are. Each forced
        /// change raises that box's CheckedChanged, which recomputes btnCorrect.Enabled.
        /// </summary>
        private void CorrectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (CountOfStartupItemsItems > 0)
            {
                ckbCorrectAutorun.Checked = (sender as CheckBox).Checked;
                ckbCorrectAutorun.Enabled = !(sender as CheckBox).Checked;
            }
            if (CountOfDisabledItems > 0)
            {
                ckbCorrectDisabledElements.Checked = (sender as CheckBox).Checked;
                ckbCorrectDisabledElements.Enabled = !(sender as CheckBox).Checked;
            }
            if (CountOfDocumentRecoveryItems > 0)
            {
                ckbCorrectDocumentRecovery.Checked = (sender as CheckBox).Checked;
                ckbCorrectDocumentRecovery.Enabled = !(sender as CheckBox).Checked;
            }
        }

        /// <summary>
        /// Mirrors the "all" box onto the options and toolbar boxes, but only for repair kinds the
        /// component supports; unsupported boxes keep the disabled state given by
        /// SetRepairControls.
        /// </summary>
        private void RepairFactory_CheckedChanged(object sender, EventArgs e)
        {
            if (OfficeComponent.RepairSupport.Options)
            {
                ckbRepairOptions.Checked = (sender as CheckBox).Checked;
                ckbRepairOptions.Enabled = !(sender as CheckBox).Checked;
            }
            if (OfficeComponent.RepairSupport.Toolbars)
            {
                ckbRepairToolbars.Checked = (sender as CheckBox).Checked;
                ckbRepairToolbars.Enabled = !(sender as CheckBox).Checked;
            }
        }

        /// <summary>
        /// Resets the security settings to standard, reloads the component so the stored values are
        /// re-read, and then refills the tab from them.
        /// </summary>
        private void Default_Click(object sender, EventArgs e)
        {
            Office.Data.Security.SetStandard(OfficeComponent);
            OfficeComponent.Reload();
            SetSecurityControls();
        }

        /// <summary>
        /// Wired to Click rather than CheckedChanged, so setting Checked from code in
        /// SetSecurityControls does not write back to the component.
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
        /// Each tab is rebuilt from the component when it is selected; the repair tab needs both
        /// its repair and its correction parts. SetDefaultTexts also calls this with synthetic args
        /// to refresh the visible tab.
        /// </summary>
        private void TabControl1_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == tabRepair)
            {
                SetRepairControls();
                SetCorrectControls();
                return;
            }
            if (e.TabPage == tabAddins)
            {
                SetAddinsControls();
                return;
            }
            if (e.TabPage == tabFolder)
            {
                SetFolderControls();
                return;
            }
            if (e.TabPage == tabSecurity)
            {
                SetSecurityControls();
                return;
            }
        }

        /// <summary>
        /// On the repair tab F5 only rebuilds the disabled-item list from the component's current
        /// data, unlike the context-menu refresh, which calls Reload first.
        /// </summary>
        private void TabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F5)
                return;
            if (tabControl1.SelectedTab == tabRepair)
            {
                GetDisabledItemList();
                return;
            }
            if (tabControl1.SelectedTab == tabAddins)
            {
                SetAddinsControls();
                return;
            }
            if (tabControl1.SelectedTab == tabFolder)
            {
                SetFolderControls();
                return;
            }
            if (tabControl1.SelectedTab == tabSecurity)
            {
                SetSecurityControls();
                return;
            }
        }

        /// <summary>
        /// Reload comes before the rebuild so the list reflects the current stored state rather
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
            SetAddinsControls();
        }

        private void RefreshFolders_Click(object sender, EventArgs e)
        {
            OfficeComponent.Reload();
            SetFolderControls();
        }

        /// <summary>
        /// Wired to Click of the three repair boxes; changes made from code through Checked do not
        /// pass through here, so btnQuickRepair keeps its last state after such changes.
        /// </summary>
        private void RepairCheckboxes_Click(object sender, EventArgs e)
        {
            btnQuickRepair.Enabled = (ckbRepairFactory.Checked
                || ckbRepairOptions.Checked
                || ckbRepairToolbars.Checked);
        }

        /// <summary>
        /// The quick-repair button is enabled while at least one category box is ticked; for
        /// example, with only the autorun box ticked it is enabled, and with none ticked it is
        /// disabled.
        /// </summary>
        private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
        {
            btnCorrect.Enabled = (ckbCorrectAll.Checked
                || ckbCorrectAutorun.Checked
                || ckbCorrectDisabledElements.Checked
                || ckbCorrectDocumentRecovery.Checked);
        }

        #region repair tab

        private void SetStartControls()
        {
            SetRepairControls();
            SetCorrectControls();
        }

        /// <summary>
        /// Each repair box is enabled only when the component reports support for that repair kind;
        /// the installer repair button, its user-settings box and divider1 all follow the single
        /// RepairWithInstaller flag.
        /// </summary>
        private void SetRepairControls()
        {
            ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
            ckbRepairOptions.Enabled = OfficeComponent.RepairSupport.Options;
            ckbRepairToolbars.Enabled = OfficeComponent.RepairSupport.Toolbars;
            btnRepairWithInstaller.Enabled = OfficeComponent.Supports.RepairWithInstaller;
            ckbRepairWithInstallerInclUser.Enabled = OfficeComponent.Supports.RepairWithInstaller;
            divider1.Visible = OfficeComponent.Supports.RepairWithInstaller;
        }

        /// <summary>
        /// All correction controls are shown or hidden together on CorrectingDisabledItems, and the
        /// list is only filled when that is supported.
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

            if (!OfficeComponent.Supports.CorrectingDisabledItems)
                return;
            GetDisabledItemList();
        }

        private void GetDisabledItemList()
        {
            // The chained assignment first sets Checked and then Enabled to the same result, so
            // each category with entries starts ticked and unlocked, while an empty one starts
            // unticked and locked. The Checked change fires CorrectCheckboxes_CheckedChanged,
            // which updates btnCorrect.
            ckbCorrectDisabledElements.Enabled = ckbCorrectDisabledElements.Checked = CountOfDisabledItems > 0;
            ckbCorrectDocumentRecovery.Enabled = ckbCorrectDocumentRecovery.Checked = CountOfDocumentRecoveryItems > 0;
            ckbCorrectAutorun.Enabled = ckbCorrectAutorun.Checked = CountOfStartupItemsItems > 0;

            string itemWord = Resources.strings.DisabledItemFound;
            // Chooses singular wording only for exactly one item: 0 gives "0" with the plural
            // text, 1 the singular text, and 3 the plural text again.
            if (SumOfDisabledItems == 0 || SumOfDisabledItems > 1)
                itemWord = Resources.strings.DisabledItemsFound;
            lblDisabledItemsCount.Text = string.Format("{0} {1}", SumOfDisabledItems, itemWord);

            // The list is cleared every time, and the entries are then added in three groups in a
            // fixed order: disabled elements, recoverable documents, autorun items.
            lvwDisabledItems.Items.Clear();
            if (SumOfDisabledItems > 0)
            {
                lblDisabledItemsCount.ForeColor = Color.Red;

                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas, Resources.strings.ckbCorrectDisabledElements);
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas, Resources.strings.ckbCorrectRestoreDocuments);
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas, Resources.strings.ckbCorrectAutorun);
            }
            else
                ckbCorrectAll.Enabled = false;
        }

        /// <summary>
        /// Null entries are skipped. Each row keeps its ItemData in Tag and shows the ID with the
        /// file name as a sub-item, and it is placed in the group that GetListViewGroup returns for
        /// the given group name.
        /// </summary>
        void AddDisabledListView(IEnumerable<ItemData> itms, string groupName)
        {
            foreach (var itm in itms)
            {
                if (itm == null)
                    continue;

                var newItm = new ListViewItem();
                newItm.Tag = itm;
                newItm.Text = itm.ID;
                newItm.SubItems.Add(itm.FileName);
                newItm.Group = GetListViewGroup(lvwDisabledItems, groupName);
                lvwDisabledItems.Items.Add(newItm);
            }
        }

        #endregion

        #region security tab

        private void SetSecurityControls()
        {
            // Each radio button's Tag holds the SecurityLevel it stands for, and its Enabled state
            // follows the base class's support flag for that level.
            rdoVeryHigh.Enabled = SecuritySupportVeryHigh;
            rdoVeryHigh.Tag = Office.Data.SecurityLevel.VeryHigh;

            rdoHigh.Enabled = SecuritySupportHigh;
            rdoHigh.Tag = Office.Data.SecurityLevel.High;

            rdoMiddle.Enabled = SecuritySupportMiddle;
            rdoMiddle.Tag = Office.Data.SecurityLevel.Middle;

            rdoLow.Enabled = SecuritySupportLow;
            rdoLow.Tag = Office.Data.SecurityLevel.Low;

            ckbTrustAddins.Visible = SecuritySupportDontTrustInstalledFiles;
            ckbTrustVBProjects.Visible = SecuritySupportAccessVBOMSupport;

            btnDefault.Enabled = OfficeComponent.Supports.Security;

            // The Visio-only options are used only when the component implements the extended
            // interface and also has a non-null ExtendedSecurity object; otherwise all six boxes,
            // the defaults button and divider3 are hidden.
            bool visioSecurity = OfficeComponent is IExtendedSecurity4VisioSupport
                && (OfficeComponent as IExtendedSecurity4VisioSupport).ExtendedSecurity != null;
            btnSetExtendedSecureByDefault.Visible = visioSecurity;

            ckbCreateVBAProjects.Visible = visioSecurity;
            ckbNoVBA.Visible = visioSecurity;
            ckbLoadVBAProjectsFromText.Visible = visioSecurity;
            ckbEventsEnabled.Visible = visioSecurity;
            ckbEnableCOMAddIns.Visible = visioSecurity;
            ckbDeveloper.Visible = visioSecurity;
            btnSetExtendedSecureByDefault.Visible = visioSecurity;

            divider3.Visible = visioSecurity;
            if (visioSecurity)
            {
                ckbCreateVBAProjects.Checked = (OfficeComponent as IExtendedSecurity4VisioSupport).ExtendedSecurity.CreateVBAProjects;
                // Setting ckbNoVBA.Checked here raises NoVBA_CheckedChanged, so the two dependent
                // VBA boxes become enabled or disabled to match the loaded value.
                ckbNoVBA.Checked = (OfficeComponent as IExtendedSecurity4VisioSupport).ExtendedSecurity.NoVBA;
                ckbLoadVBAProjectsFromText.Checked = (OfficeComponent as IExtendedSecurity4VisioSupport).ExtendedSecurity.LoadVBAProjectsFromText;
                ckbEventsEnabled.Checked = (OfficeComponent as IExtendedSecurity4VisioSupport).ExtendedSecurity.EventsEnabled;
                ckbEnableCOMAddIns.Checked = (OfficeComponent as IExtendedSecurity4VisioSupport).ExtendedSecurity.EnableCOMAddIns;
                ckbDeveloper.Checked = (OfficeComponent as IExtendedSecurity4VisioSupport).ExtendedSecurity.Developer;
            }

            var sec = (OfficeComponent as ISecuritySupport).Security;
            // With no security object, the method stops here and leaves the trust boxes and the
            // radio selection as they were.
            if (sec == null)
                return;

            ckbTrustAddins.Enabled = OfficeComponent.Supports.Security && sec.DontTrustInstalledFilesSupport;
            ckbTrustVBProjects.Enabled = OfficeComponent.Supports.Security && sec.AccessVBOMSupport;

            // Any level outside the four cases leaves the current radio selection unchanged; on
            // the designer's first fill that is the very-high button.
            switch (sec.Level)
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
                default:
                    break;
            }
            ckbTrustAddins.Checked = sec.DontTrustInstalledFiles;
            ckbTrustVBProjects.Checked = sec.AccessVBOM;
        }

        /// <summary>
        /// Resets the extended options to their standard values through the component and then
        /// re-reads them into the boxes.
        /// </summary>
        void SetExtendedSecureByDefault_Click(object sender, EventArgs e)
        {
            (OfficeComponent as IExtendedSecurity4VisioSupport).ExtendedSecurity.SetStandard(OfficeComponent);
            SetSecurityControls();
        }

        /// <summary>
        /// Shared Click handler for all six extended boxes. Each click writes all six current
        /// values and saves them together, so a single change stores the whole set.
        /// </summary>
        void SetExtendedSecurity(object sender, EventArgs e)
        {
            IExtendedSecurity4VisioSupport s = OfficeComponent as IExtendedSecurity4VisioSupport;
            if (s != null)
            {
                s.ExtendedSecurity.CreateVBAProjects = ckbCreateVBAProjects.Checked;
                s.ExtendedSecurity.EnableCOMAddIns = ckbEnableCOMAddIns.Checked;
                s.ExtendedSecurity.EventsEnabled = ckbEventsEnabled.Checked;
                s.ExtendedSecurity.LoadVBAProjectsFromText = ckbLoadVBAProjectsFromText.Checked;
                s.ExtendedSecurity.NoVBA = ckbNoVBA.Checked;
                s.ExtendedSecurity.Developer = ckbDeveloper.Checked;
                s.ExtendedSecurity.SaveAll(OfficeComponent);
            }
        }

        #endregion

        #region folders

        /// <summary>
        /// The list is cleared first, and then the support flag sets the enabled state.
        /// EnableFolderControls(false) then disables the path box and buttons again and clears
        /// them, so editing only becomes possible once a row is selected.
        /// </summary>
        private void SetFolderControls()
        {
            lvwDefaultFolders.Items.Clear();

            lvwDefaultFolders.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            btnFolderChange.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            txtFolderPath.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            EnableFolderControls(false);

            if (!OfficeComponent.Supports.DefaultPathConfig)
                return;

            // Null folders are skipped; each row keeps its Folder object in Tag, which the
            // selection, apply and remove handlers read back.
            foreach (var fld in (OfficeComponent as IFolderSupport).Folders)
            {
                if (fld == null)
                    continue;

                var itm = new ListViewItem();
                itm.Text = fld.Title;
                itm.Tag = fld;
                itm.SubItems.Add(fld.FolderPath);
                lvwDefaultFolders.Items.Add(itm);
            }
        }

        /// <summary>
        /// Fires when the selection is cleared as well; without a selected row the edit controls
        /// are cleared and locked, otherwise they are filled from the first selected folder.
        /// </summary>
        private void DefaultFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
                return;
            }
            EnableFolderControls(true);

            var fld = lvwDefaultFolders.SelectedItems[0].Tag as Folder;
            lblFolderTitle.Text = fld.Title;
            txtFolderPath.Text = fld.FolderPath;
        }

        /// <summary>
        /// Also wired to the folder list's DoubleClick. The browse dialog starts from the current
        /// text, and the text box only changes when the user confirms with OK.
        /// </summary>
        private void FolderChange_Click(object sender, EventArgs e)
        {
            string newFolder;
            if (FolderBrowse(txtFolderPath.Text, out newFolder) == DialogResult.OK)
                txtFolderPath.Text = newFolder;
        }

        /// <summary>
        /// Passes the selected folder and the text box to the base ChangeStandardFolder, then
        /// rebuilds the list, which also clears the selection and the edit fields.
        /// </summary>
        private void FolderApply_Click(object sender, EventArgs e)
        {
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
                return;
            }
            EnableFolderControls(true);
            ChangeStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Folder, txtFolderPath);
            SetFolderControls();
        }

        /// <summary>
        /// Disabling also clears the path and title, so no stale value is shown once the selection
        /// is gone; enabling leaves the texts for the caller to fill.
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

        /// <summary>
        /// The list is rebuilt only when the removal reports success, so a failed removal keeps the
        /// current rows and selection.
        /// </summary>
        private void FolderRemove_Click(object sender, EventArgs e)
        {
            if (lvwDefaultFolders.SelectedItems.Count < 1)
                return;
            if (RemoveStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Folder))
                SetFolderControls();
        }

        #endregion

        #region addins

        /// <summary>
        /// The list and edit controls are enabled when either classic or COM add-ins are supported.
        /// If neither is supported, the method returns with the list empty and the edit controls
        /// left enabled as false.
        /// </summary>
        private void SetAddinsControls()
        {
            lvwAddins.Items.Clear();

            lvwAddins.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            btnAddinChange.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            cboLoadBehavior.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;

            if (!OfficeComponent.Supports.Addins && !OfficeComponent.Supports.COMAddins)
                return;
            EnableAddinEditControls(false);

            // Null entries are skipped. The five sub-items follow the column order: name,
            // description, load-behaviour name, file name and add-in type name.
            foreach (var addin in (OfficeComponent as IAddinSupport).Addins)
            {
                if (addin == null)
                    continue;

                var itm = new ListViewItem();
                itm.Text = addin.FriendlyName;
                itm.Tag = addin;
                itm.SubItems.Add(addin.Description);
                LoadBehavior loadBehavior = LoadBehavior.Find(addin.LoadBehavior);
                // A load-behaviour value that LoadBehavior.Find cannot map gets an empty cell, so
                // the columns still line up.
                if (loadBehavior != null)
                    itm.SubItems.Add(loadBehavior.Name);
                else
                    itm.SubItems.Add(string.Empty);
                itm.SubItems.Add(addin.FileName);
                itm.SubItems.Add(Enum.GetName(typeof(AddinTypes), addin.Addintype));
                lvwAddins.Items.Add(itm);
            }
        }

        private void Addins_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1)
            {
                EnableAddinEditControls(false);
                return;
            }
            var addin = lvwAddins.SelectedItems[0].Tag as Addin;
            // Rows whose Tag is not an Addin, and add-ins of type Doc, cannot be edited, so the
            // combo, apply button and remove item stay locked for them.
            if (addin == null || addin.Addintype == AddinTypes.Doc)
            {
                EnableAddinEditControls(false);
                return;
            }
            EnableAddinEditControls(true);

            lblAddinTitleName.Text = addin.FriendlyName;
            // Selecting the found LoadBehavior object in the combo works because the combo is
            // bound to Frame.LoadBehaviorList.
            cboLoadBehavior.SelectedItem = LoadBehavior.Find(addin.LoadBehavior);
        }

        private void AddinChange_Click(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1)
                return;
            var addin = lvwAddins.SelectedItems[0].Tag as Addin;
            if (addin != null)
            {
                // With no ValueMember set, SelectedValue is the selected list object itself, and
                // the Find overload taking a LoadBehavior turns it into the value stored on the
                // add-in before it is saved.
                addin.LoadBehavior = LoadBehavior.Find(cboLoadBehavior.SelectedValue as LoadBehavior);
                addin.Save();
                SetAddinsControls();
            }
        }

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
        /// Removes the first selected add-in and rebuilds the list so the removed entry disappears.
        /// </summary>
        private void AddinsRemove_Click(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1)
                return;
            var addin = lvwAddins.SelectedItems[0].Tag as Addin;
            if (addin != null)
            {
                addin.Remove();
                SetAddinsControls();
            }
        }

        #endregion

        private void QuickRepair_Click(object sender, EventArgs e)
        {
            // Copies the three repair boxes into a RepairOptions object and hands it to the base
            // QuickRepair.
            Office.RepairOptions repairOptionst = new Office.RepairOptions();
            repairOptionst.FactorySettings = ckbRepairFactory.Checked;
            repairOptionst.Options = ckbRepairOptions.Checked;
            repairOptionst.Toolbars = ckbRepairToolbars.Checked;
            QuickRepair(repairOptionst);
            // Going through true and then false always raises RepairFactory_CheckedChanged with an
            // unticked box, even if it was already unticked. That clears and re-enables the
            // supported options and toolbar boxes, so the tab returns to an empty selection.
            ckbRepairFactory.Checked = true;
            ckbRepairFactory.Checked = false;
        }

        private void RepairWithInstaller_Click(object sender, EventArgs e)
        {
            RepairWithInstaller(ckbRepairWithInstallerInclUser.Checked);
        }

        /// <summary>
        /// Copies the three category choices onto the component's DisabledItems object before
        /// correcting, because CorrectionDisabledItems receives only that object.
        /// </summary>
        private void Correct_Click(object sender, EventArgs e)
        {
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItems = ckbCorrectDisabledElements.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecovery = ckbCorrectDocumentRecovery.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItems = ckbCorrectAutorun.Checked;
            CorrectionDisabledItems((OfficeComponent as IDisabledElementsSupport).DisabledItems);
            // Rebuilding re-ticks every category that still has entries. The untick steps that
            // follow fire the CheckedChanged handlers: "all" unlocks categories with entries, and
            // the last untick leaves btnCorrect disabled.
            SetCorrectControls();
            ckbCorrectAll.Checked = false;
            ckbCorrectAutorun.Checked = false;
            ckbCorrectDisabledElements.Checked = false;
            ckbCorrectDocumentRecovery.Checked = false;
        }

        /// <summary>
        /// Shared Click handler for the four level buttons; it passes the clicked RadioButton to
        /// the base overload, whose Tag was set in SetSecurityControls.
        /// </summary>
        private void SetSecurity(object sender, EventArgs e)
        {
            SetSecurity(sender as RadioButton);
        }

        /// <summary>
        /// The two VBA project options can only be changed while the VBA box is ticked.
        /// </summary>
        private void NoVBA_CheckedChanged(object sender, EventArgs e)
        {
            ckbCreateVBAProjects.Enabled = ckbNoVBA.Checked;
            ckbLoadVBAProjectsFromText.Enabled = ckbNoVBA.Checked;
        }

        /// <summary>
        /// The designer wires all three lists to this handler; it forwards the click to the base
        /// implementation, which uses the shared sorter.
        /// </summary>
        public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            base.GeneralListView_ColumnClick(sender, e);
        }
        #endregion

    }
}
