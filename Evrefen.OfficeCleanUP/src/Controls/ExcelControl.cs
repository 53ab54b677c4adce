using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Common;
using Evrefen.Office;
using Evrefen.Office.Data;
using Evrefen.OfficeCleanUP.Resources;
using Evrefen.OfficeCleanUP.Controls;
using Data = Evrefen.Office.Data;

namespace Evrefen.OfficeCleanUP.Controls
{
    public partial class ExcelControl : BaseControl
    {
        #region Constructor
        /// <summary>
        /// The culture and theme handlers are subscribed before InitializeComponent. The handlers
        /// must not fire until the controls exist.
        /// </summary>
        public ExcelControl(IFrame frame)
            : base(frame, OfficeProducts.Excel)
        {
            Frame.CultureChanged += SetDefaultTexts;
            ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;
            InitializeComponent();
            // All three list views share one sorter instance, so column-click sorting goes through
            // the base class for every tab.
            this.lvwAddins.ListViewItemSorter = ListViewSorter;
            this.lvwDefaultFolders.ListViewItemSorter = ListViewSorter;
            this.lvwDisabledItems.ListViewItemSorter = ListViewSorter;
            // The initial call passes null arguments. That skips the language change and tab
            // refresh, which only run on a real CultureChanged event.
            SetDefaultTexts(null, null);
        }

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = global::Evrefen.OfficeCleanUP.Resources.strings.FolderBrowseDescription;
            btnQuickRepair.Text = global::Evrefen.OfficeCleanUP.Resources.strings.QuickRepair;
            btnRepairWithInstaller.Text = global::Evrefen.OfficeCleanUP.Resources.strings.RepairWithInstaller;
            btnCorrect.Text = global::Evrefen.OfficeCleanUP.Resources.strings.Correct;

            ckbRepairFactory.Text = global::Evrefen.OfficeCleanUP.Resources.strings.ckbRepairFactory;
            ckbRepairOptions.Text = global::Evrefen.OfficeCleanUP.Resources.strings.ckbRepairOptions;
            ckbRepairToolbars.Text = global::Evrefen.OfficeCleanUP.Resources.strings.ckbRepairToolbars;
            ckbRepairWithInstallerInclUser.Text = global::Evrefen.OfficeCleanUP.Resources.strings.ckbRepairWithInstallerInclUser;
            ckbCorrectDisabledElements.Text = global::Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectDisabledElements;
            ckbCorrectAutorun.Text = global::Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectAutorun;
            ckbCorrectDocumentRecovery.Text = global::Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectRestoreDocuments;
            ckbCorrectAll.Text = global::Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectAll;
            lblCorrectDescription.Text = global::Evrefen.OfficeCleanUP.Resources.strings.CorrectDescription;

            tabRepair.Text = global::Evrefen.OfficeCleanUP.Resources.strings.TabRepair;
            tabAddins.Text = global::Evrefen.OfficeCleanUP.Resources.strings.Addins;
            tabFolder.Text = global::Evrefen.OfficeCleanUP.Resources.strings.TabFolder;
            tabSecurity.Text = global::Evrefen.OfficeCleanUP.Resources.strings.TabSecurity;

            colFolderDescription.Text = global::Evrefen.OfficeCleanUP.Resources.strings.Description;
            colFolderPath.Text = global::Evrefen.OfficeCleanUP.Resources.strings.Folder;
            colDisabledItemID.Text = global::Evrefen.OfficeCleanUP.Resources.strings.ID;
            colDisabledFileName.Text = global::Evrefen.OfficeCleanUP.Resources.strings.FileName;
            colAddinsDescription.Text = global::Evrefen.OfficeCleanUP.Resources.strings.Description;
            colAddinsFileName.Text = global::Evrefen.OfficeCleanUP.Resources.strings.FileName;
            colAddinsLoadBehavior.Text = global::Evrefen.OfficeCleanUP.Resources.strings.colAddinsLoadBehavior;
            colAddinsTitle.Text = global::Evrefen.OfficeCleanUP.Resources.strings.Title;
            colAddinsType.Text = global::Evrefen.OfficeCleanUP.Resources.strings.colAddinsType;

            lblTitle.Text = global::Evrefen.OfficeCleanUP.Resources.strings.TitleEndWithDot;
            lblTitleAddins.Text = global::Evrefen.OfficeCleanUP.Resources.strings.TitleEndWithDot;

            rdoVeryHigh.Text = global::Evrefen.OfficeCleanUP.Resources.strings.VeryHigh;
            rdoHigh.Text = global::Evrefen.OfficeCleanUP.Resources.strings.High;
            rdoMiddle.Text = global::Evrefen.OfficeCleanUP.Resources.strings.Middle;
            rdoLow.Text = global::Evrefen.OfficeCleanUP.Resources.strings.Low;

            btnDefault.Text = global::Evrefen.OfficeCleanUP.Resources.strings.DefaultSettings;
            btnFolderApply.Text = global::Evrefen.OfficeCleanUP.Resources.strings.Apply;
            btnAddinChange.Text = global::Evrefen.OfficeCleanUP.Resources.strings.Apply;

            ckbNoTBPromptUnsignedAddin.Text = global::Evrefen.OfficeCleanUP.Resources.strings.ckbNoTBPromptUnsignedAddin;
            ckbRequireAddSign.Text = global::Evrefen.OfficeCleanUP.Resources.strings.ckbRequireAddSign;
            ckbTrustAddins.Text = global::Evrefen.OfficeCleanUP.Resources.strings.ckbTrustAddins;
            // Checking this box sets DontTrustInstalledFiles to the checked state, so the box and
            // the stored flag share one polarity. SetSecurityControls reads the flag back the same
            // way.
            ckbTrustVBProjects.Text = global::Evrefen.OfficeCleanUP.Resources.strings.ckbTrustVBProjects;
            ckbDisableAllAddins.Text = global::Evrefen.OfficeCleanUP.Resources.strings.ckbDisableAllAddins;

            mnuRefreshAddins.Text = global::Evrefen.OfficeCleanUP.Resources.strings.Refresh;
            mnuAddinsRemove.Text = global::Evrefen.OfficeCleanUP.Resources.strings.Remove;
            mnuRefreshDisabledItems.Text = global::Evrefen.OfficeCleanUP.Resources.strings.Refresh;
            mnuRefreshFolders.Text = global::Evrefen.OfficeCleanUP.Resources.strings.Refresh;

            // A null Text on a Label reads back as empty, so this only normalizes labels that are
            // already empty. Any selected title is kept across a culture change.
            if (string.IsNullOrEmpty(lblFolderTitle.Text))
                lblFolderTitle.Text = null;
            if (string.IsNullOrEmpty(lblAddinTitleName.Text))
                lblAddinTitleName.Text = null;

            cboLoadBehavior.DataSource = this.Frame.LoadBehaviorList;
            cboLoadBehavior.DisplayMember = "Name";
            // This re-applies the running state after the texts are reset, because button captions
            // may depend on whether the application is running.
            Officecomponent_RunningChanged(sender, e);

            // A non-null EventArgs means a real culture change. The application is then switched
            // to the new UI language and the visible tab is refilled with newly localized data.
            if (e != null)
            {
                OfficeComponent.ChangeApplicationLanguage(Thread.CurrentThread.CurrentUICulture);

                TabControl1_Selected(sender, new TabControlEventArgs(tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
            }
        }

        #endregion

        #region General Events

        private void ExcelControl_Load(object sender, EventArgs e)
        {
            // Major version 8 gets no security tab. Removing the page also stops
            // TabControl1_Selected and F5 from ever reaching SetSecurityControls.
            if (OfficeComponent.Version.Major == 8)
                tabControl1.TabPages.Remove(tabSecurity);

            SetStartControls();
            Officecomponent_RunningChanged(sender, e);
            ThemeManager_SchemeChanged(sender, e);
        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            this.BackColor = ThemeManager.ColorSettings.ClientBackColor;
            borderPanel1.BackColor = this.BackColor;
        }

        private void CorrectAll_CheckedChanged(object sender, EventArgs e)
        {
            // Each category is linked to "all" only when it has items. Empty categories stay
            // unchecked and disabled whatever "all" is set to.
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

        private void RepairFactory_CheckedChanged(object sender, EventArgs e)
        {
            // Options and Toolbars follow the factory checkbox only where the component supports
            // them. Unsupported boxes keep the disabled state set by SetRepairControls.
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
            Evrefen.Office.Data.Security.SetStandard(OfficeComponent);
            // The component is reloaded before the controls are refreshed, so the radio buttons
            // show the values just written by SetStandard.
            OfficeComponent.Reload();
            SetSecurityControls();
        }

        private void TrustAddins_Click(object sender, EventArgs e)
        {
						((ISecuritySupport)OfficeComponent).Security.DontTrustInstalledFiles = ckbTrustAddins.Checked;
        }

        private void TrustVBProjects_Click(object sender, EventArgs e)
        {
						((ISecuritySupport)OfficeComponent).Security.AccessVBOM = ckbTrustVBProjects.Checked;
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

        private void RequireAddSign_CheckedChanged(object sender, EventArgs e)
        {
            // Suppressing the unsigned-add-in prompt only applies when signatures are required, so
            // this box is usable only while the other is checked.
            ckbNoTBPromptUnsignedAddin.Enabled = ckbRequireAddSign.Checked;
        }

        private void TabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                if (tabControl1.SelectedTab == tabRepair)
                {
                    // F5 on the repair tab only refreshes the list; it does not reload the
                    // component first. The refresh menu item does reload.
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
            // Quick repair stays disabled until at least one repair kind is chosen.
            this.btnQuickRepair.Enabled = ckbRepairFactory.Checked || ckbRepairOptions.Checked || ckbRepairToolbars.Checked;
        }

        private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
        {
            // This is wired to Click for "all" and to CheckedChanged for the others. Programmatic
            // changes to "all" alone do not re-evaluate the button until a category box changes.
            this.btnCorrect.Enabled = ckbCorrectAll.Checked || ckbCorrectAutorun.Checked || ckbCorrectDisabledElements.Checked || ckbCorrectDocumentRecovery.Checked;
        }

        #endregion

        #region View
        #region Start
        private void SetStartControls()
        {
            this.SetRepairControls();
            this.SetCorrectControls();
        }

        #endregion

        #region Repair
        private void SetRepairControls()
        {
            ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
            ckbRepairOptions.Enabled = OfficeComponent.RepairSupport.Options;
            ckbRepairToolbars.Enabled = OfficeComponent.RepairSupport.Toolbars;
            btnRepairWithInstaller.Visible = OfficeComponent.Supports.RepairWithInstaller;
            ckbRepairWithInstallerInclUser.Visible = OfficeComponent.Supports.RepairWithInstaller;
            divider1.Visible = OfficeComponent.Supports.RepairWithInstaller;
        }

        private void SetCorrectControls()
        {
            btnCorrect.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectAll.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectAutorun.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectDisabledElements.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectDocumentRecovery.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            lvwDisabledItems.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.lblCorrectDescription.Visible = OfficeComponent.Supports.CorrectingDisabledItems;

            // The visibility lines run before this early return, so an unsupported component still
            // has its correction controls hidden.
            if (!OfficeComponent.Supports.CorrectingDisabledItems)
                return;

            GetDisabledItemList();
        }

        private void GetDisabledItemList()
        {
            // The chained assignment makes each checkbox both enabled and pre-checked exactly when
            // its category has at least one item. An empty category is left unchecked and locked.
            ckbCorrectDisabledElements.Enabled = ckbCorrectDisabledElements.Checked = CountOfDisabledItems > 0;
            ckbCorrectDocumentRecovery.Enabled = ckbCorrectDocumentRecovery.Checked = CountOfDocumentRecoveryItems > 0;
            ckbCorrectAutorun.Enabled = ckbCorrectAutorun.Checked = CountOfStartupItemsItems > 0;

            string disabledItemsFoundText = strings.DisabledItemFound;

            // The singular text is used only when the total is exactly 1. Zero and any larger
            // count take the plural, for example "0 ... found" or "3 ... found".
            if (SumOfDisabledItems == 0 || SumOfDisabledItems > 1)
            {
                disabledItemsFoundText = strings.DisabledItemsFound;
            }

            lblDisabledItemsCount.Text = string.Format("{0} {1}", SumOfDisabledItems, disabledItemsFoundText);

            lvwDisabledItems.Items.Clear();

            if (SumOfDisabledItems > 0)
            {
                lblDisabledItemsCount.ForeColor = Color.Red;
                // The three arrays go into the same list view, grouped by the localized checkbox
                // captions. The group names therefore change with the UI culture.
                AddDisabledListView(((IDisabledElementsSupport)OfficeComponent).DisabledItems.DisabledItemsDatas, strings.ckbCorrectDisabledElements);
                AddDisabledListView(((IDisabledElementsSupport)OfficeComponent).DisabledItems.DocumentRecoveryDatas, strings.ckbCorrectRestoreDocuments);
                AddDisabledListView(((IDisabledElementsSupport)OfficeComponent).DisabledItems.StartupItemsDatas, strings.ckbCorrectAutorun);
            }
            else
            {
                // When nothing is disabled, "all" is locked. ckbCorrectAll is never re-enabled in
                // the code shown, including when items turn up after a refresh.
                ckbCorrectAll.Enabled = false;
            }
        }

        private void AddDisabledListView(Data.DisabledElements.ItemData[] itms, string groupName)
        {
            ListViewItem li;

            foreach (Data.DisabledElements.ItemData itm in itms)
            {
                if (itm != null)
                {
                    li = new ListViewItem();
                    li.Tag = itm;
                    li.Text = itm.ID;
                    li.SubItems.Add(itm.FileName);
                    li.Group = GetListviewGroup(lvwDisabledItems, groupName);
                    lvwDisabledItems.Items.Add(li);
                }
            }
        }
        #endregion

        #region Security

        private void SetSecurityControls()
        {
            rdoVeryHigh.Enabled = SecuritySupportVeryHigh;
            // The Tag carries the level that SetSecurity(RadioButton) applies when the button is
            // clicked.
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
						var security = ((ISecuritySupport)OfficeComponent).Security;

            // Without a security object, the radio buttons and trust boxes keep whatever state
            // they had before.
            if (security == null)
                return;

            switch (security.Level)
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

            ckbTrustAddins.Checked = security.DontTrustInstalledFiles;
            ckbTrustVBProjects.Checked = security.AccessVBOM;

            // Versions before 12 have no add-in signature options. The three boxes are hidden, and
            // their click handlers return early for the same versions.
            if (OfficeComponent.Version.Major < 12)
            {
                ckbRequireAddSign.Visible = false;
                ckbNoTBPromptUnsignedAddin.Visible = false;
                ckbDisableAllAddins.Visible = false;
                return;
            }

            ckbRequireAddSign.Checked = security.RequireAddSign;
            ckbNoTBPromptUnsignedAddin.Checked = security.NoTBPromptUnsignedAddin;
            ckbDisableAllAddins.Checked = security.DisableAllAddins;
        }
        #endregion

        #region Folders

        private void SetFolderControls()
        {
            lvwDefaultFolders.Items.Clear();
            lvwDefaultFolders.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            btnFolderChange.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            txtFolderPath.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            // EnableFolderControls(false) runs after the support-based Enabled lines and disables
            // the path box and button again. Nothing is editable until a row is selected.
            EnableFolderControls(false);

            if (!OfficeComponent.Supports.DefaultPathConfig)
                return;

            ListViewItem li;

						foreach (Data.Folder folder in ((IFolderSupport)OfficeComponent).Folders)
            {
                if (folder != null)
                {
                    li = new ListViewItem();
                    li.Text = folder.Title;
                    li.Tag = folder;
                    li.SubItems.Add(folder.FolderPath);
                    lvwDefaultFolders.Items.Add(li);
                }
            }
        }
        #endregion

        #region Addins

        private void SetAddinsControls()
        {
            lvwAddins.Items.Clear();
            lvwAddins.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            btnAddinChange.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            cboLoadBehavior.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;

            if ((!OfficeComponent.Supports.Addins && !OfficeComponent.Supports.COMAddins))
                return;

            EnableAddinEditControls(false);

            ListViewItem li;
						LoadBehavior loadbehav;

						foreach (Data.Addin addin in ((IAddinSupport)OfficeComponent).Addins)
            {
                if (addin != null)
                {
                    li = new ListViewItem();
                    li.Text = addin.FriendlyName;
                    li.Tag = addin;
                    li.SubItems.Add(addin.Description);

                    // An unrecognized load-behaviour value shows as an empty cell instead of
                    // throwing.
                    loadbehav = LoadBehavior.Find(addin.LoadBehavior);
                    if (loadbehav != null)
                    {
                        li.SubItems.Add(loadbehav.Name);
                    }
                    else
                    {
                        li.SubItems.Add(string.Empty);
                    }
                    li.SubItems.Add(addin.FileName);
                    // Enum.GetName returns null for an undefined AddinTypes value, and the cell
                    // then shows empty.
                    li.SubItems.Add(Enum.GetName(typeof(AddinTypes), addin.Addintype));
                    lvwAddins.Items.Add(li);
                }
            }
        }
        #endregion

        #endregion

        #region Controller

        private void QuickRepair_Click(object sender, EventArgs e)
        {
            RepairOptions rep = new RepairOptions();
            rep.FactorySettings = ckbRepairFactory.Checked;
            rep.Options = ckbRepairOptions.Checked;
            rep.Toolbars = ckbRepairToolbars.Checked;
            this.QuickRepair(rep);

            // The box is set to true and then to false so that RepairFactory_CheckedChanged fires
            // at least once. The second change clears Options and Toolbars (where supported) and
            // re-enables them. Setting it only to false would not raise the event if the box was
            // already unchecked.
            ckbRepairFactory.Checked = true;
            ckbRepairFactory.Checked = false;
        }

        private void RepairWithInstaller_Click(object sender, EventArgs e)
        {
            this.RepairWithInstaller(ckbRepairWithInstallerInclUser.Checked);
        }

        private void Correct_Click(object sender, EventArgs e)
        {
						((IDisabledElementsSupport)OfficeComponent).DisabledItems.DisabledItems = this.ckbCorrectDisabledElements.Checked;
						((IDisabledElementsSupport)OfficeComponent).DisabledItems.DocumentRecovery = this.ckbCorrectDocumentRecovery.Checked;
						((IDisabledElementsSupport)OfficeComponent).DisabledItems.StartupItems = this.ckbCorrectAutorun.Checked;
						this.CorrectionDisabledItems(((IDisabledElementsSupport)OfficeComponent).DisabledItems);
            // SetCorrectControls runs before the checkboxes are cleared, so the list and counts
            // reflect the state after correction. Clearing ckbCorrectAll afterwards fires
            // CorrectAll_CheckedChanged, which unchecks and re-enables every non-empty category.
            this.SetCorrectControls();
            ckbCorrectAll.Checked = false;
            ckbCorrectAutorun.Checked = false;
            ckbCorrectDisabledElements.Checked = false;
            ckbCorrectDocumentRecovery.Checked = false;
        }

        private void SetSecurity(object sender, EventArgs e)
        {
            this.SetSecurity(sender as RadioButton);
        }

        private void DisableAllAddins_Click(object sender, EventArgs e)
        {
            if (OfficeComponent.Version.Major < 12)
                return;

            // Disabling all add-ins locks the signature options. The UI is updated before the
            // write so that the state also changes when security is null.
            this.ckbNoTBPromptUnsignedAddin.Enabled = !ckbDisableAllAddins.Checked;
            this.ckbRequireAddSign.Enabled = !ckbDisableAllAddins.Checked;

						var sec = ((ISecuritySupport)OfficeComponent).Security;

            if (sec != null)
                sec.DisableAllAddins = ckbDisableAllAddins.Checked;
        }

        private void RequireAddSign_Click(object sender, EventArgs e)
        {
            if (OfficeComponent.Version.Major < 12)
                return;

						var sec = ((ISecuritySupport)OfficeComponent).Security;

            if (sec != null)
                sec.RequireAddSign = ckbRequireAddSign.Checked;
        }

        private void NoTBPromptUnsignedAddin_Click(object sender, EventArgs e)
        {
            if (OfficeComponent.Version.Major < 12)
                return;

						var sec = ((ISecuritySupport)OfficeComponent).Security;

            if (sec != null)
                sec.NoTBPromptUnsignedAddin = ckbNoTBPromptUnsignedAddin.Checked;
        }

        #region Folders

        private void DefaultFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
                return;
            }

            EnableFolderControls(true);

            // Only the first selected row is used. A Tag that is not a Folder leaves the fields
            // empty but still enabled.
            Data.Folder folder = lvwDefaultFolders.SelectedItems[0].Tag as Data.Folder;

            if (folder != null)
            {
                lblFolderTitle.Text = folder.Title;
                txtFolderPath.Text = folder.FolderPath;
            }
        }

        private void FolderChange_Click(object sender, EventArgs e)
        {
            // The current text is the starting folder for the dialog. The text box changes only on
            // OK.
            txtFolderPath.Text = FolderBrowse(txtFolderPath.Text);
        }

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

        private void FolderApply_Click(object sender, EventArgs e)
        {
            // This guards against Apply when the selection was lost after the button was enabled.
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
                return;
            }

            EnableFolderControls(true);

            ChangeStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Data.Folder, txtFolderPath);

            // The list is rebuilt afterwards. The selection is lost, which clears and disables the
            // edit fields again.
            SetFolderControls();
        }

        private void FolderRemove_Click(object sender, EventArgs e)
        {
            if (lvwDefaultFolders.SelectedItems.Count < 1) return;

            if (RemoveStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Data.Folder))
            {
                SetFolderControls();
            }
        }
        #endregion

        #region Addins
        private void Addins_SelectedIndexChanged(object sender, EventArgs e)
        {
						Data.Addin addin = null;

            if (lvwAddins.SelectedItems.Count < 1)
            {
                EnableAddinEditControls(false);
                return;
            }

            addin = lvwAddins.SelectedItems[0].Tag as Data.Addin;
            // A selected COMx86 add-in gets no editing controls, so its load behaviour cannot be
            // changed from this panel. A Tag that is not a Data.Addin is treated the same way.
            if (addin == null || addin.Addintype.ToString() == "COMx86")
            {
                EnableAddinEditControls(false);
                return;
            }

            EnableAddinEditControls(true);
            lblAddinTitleName.Text = addin.FriendlyName;
            cboLoadBehavior.SelectedItem = LoadBehavior.Find(addin.LoadBehavior);

        }

        private void AddinChange_Click(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1)
            {
                return;
            }
            Data.Addin addin = lvwAddins.SelectedItems[0].Tag as Data.Addin;
						// This reads SelectedValue, not SelectedItem. The combo box has a
						// DataSource but no ValueMember, so SelectedValue is the bound
						// LoadBehavior object itself. The cast is null when nothing is selected.
						var lb = cboLoadBehavior.SelectedValue as LoadBehavior;

            if (addin != null)
            {
                // The chosen behaviour is mapped back through LoadBehavior.Find before it is
                // saved. The list is then rebuilt, so the selection is cleared.
                addin.LoadBehavior = LoadBehavior.Find(lb);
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

        private void AddinsRemove_Click(object sender, EventArgs e)
        {
            if (lvwAddins.SelectedItems.Count < 1) return;

            Data.Addin addin = lvwAddins.SelectedItems[0].Tag as Data.Addin;

            if (addin != null)
            {
                addin.Remove();
                SetAddinsControls();
            }
        }

        #endregion

        #endregion

        #region General Methods

        public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            base.GeneralListView_ColumnClick(sender, e);
        }
        #endregion
    }
}
