/*
 * Hosts the PowerPoint page of the Office settings tool, with four tabs: repair and correction of
 * disabled items, add-ins, default folders, and security. All of them read and write through the
 * OfficeComponent that OfficeBaseControl creates for the Powerpoint product. Each tab's controls
 * are rebuilt from that component when the tab is selected, on F5, from a context-menu Refresh, or
 * after an edit. The component's Supports and RepairSupport flags decide which controls are shown
 * or enabled before any data is read. Edits go either straight to the component's data objects or
 * through base-class helpers such as QuickRepair, ChangeStandardFolder and
 * CorrectionDisabledItems.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Evrefen.Controls;
using Evrefen.Office;
using Evrefen.Office.Data;
using Evrefen.SystemControl.Classes;
using Evrefen.SystemControl.Resources;

namespace Evrefen.SystemControl.Controls
{
    /// <summary>Control to edit special settings of the Powerpoint component in Microsoft Office.</summary>
    public partial class PowerpointControl : OfficeBaseControl
    {
        #region Constructor
        /// <summary>
        /// Predeclared Constructor
        /// </summary>
        /// <param name="frame">Reference to control of parent form</param>
        public PowerpointControl(IFrame frame)
            : base(frame, Evrefen.Office.OfficeProducts.Powerpoint)
        {
            // Subscribes to culture and theme changes before InitializeComponent runs. This is
            // harmless because neither handler can fire until the constructor has returned.
            Frame.CultureChanged += new EventHandler(SetDefaultTexts);
            Evrefen.Controls.Forms.Themes.ThemeManager.SchemeChanged += new EventHandler(ThemeManager_SchemeChanged);
            // Must run before any line below that touches a designer field, because the fields are
            // null until InitializeComponent creates them.
            InitializeComponent();
            // All three list views share the base class's sorter, which
            // GeneralListView_ColumnClick drives when a header is clicked.
            lvwAddins.ListViewItemSorter = ListViewSorter;
            lvwDefaultFolders.ListViewItemSorter = ListViewSorter;
            lvwDisabledItems.ListViewItemSorter = ListViewSorter;
            // Null event args mark this as the initial call. SetDefaultTexts then only sets the
            // texts and skips the language switch and tab refresh that a real culture change
            // triggers.
            SetDefaultTexts(null, null);
        }
        #endregion

        #region Texts
        /// <summary>Initialize the labels, groups and buttons</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            // Replaces every designer-time caption with the localized resource string, so the
            // designer texts only show in the designer. The same method runs again on each
            // Frame.CultureChanged.
            folderBrowserDialog1.Description = Evrefen.SystemControl.Resources.strings.FolderBrowseDescription;
            btnQuickRepair.Text = Evrefen.SystemControl.Resources.strings.QuickRepair;
            btnRepairWithInstaller.Text = Evrefen.SystemControl.Resources.strings.RepairWithInstaller;
            btnCorrect.Text = Evrefen.SystemControl.Resources.strings.Correct;
            ckbRepairFactory.Text = Evrefen.SystemControl.Resources.strings.ckbRepairFactory;
            ckbRepairOptions.Text = Evrefen.SystemControl.Resources.strings.ckbRepairOptions;
            ckbRepairWithInstallerInclUser.Text = Evrefen.SystemControl.Resources.strings.ckbRepairWithInstallerInclUser;
            ckbCorrectDisabledElements.Text = Evrefen.SystemControl.Resources.strings.ckbCorrectDisabledElements;
            ckbCorrectAutorun.Text = Evrefen.SystemControl.Resources.strings.ckbCorrectAutorun;
            ckbCorrectDocumentRecovery.Text = Evrefen.SystemControl.Resources.strings.ckbCorrectRestoreDocuments;
            ckbCorrectAll.Text = Evrefen.SystemControl.Resources.strings.ckbCorrectAll;
            lblCorrectDescription.Text = Evrefen.SystemControl.Resources.strings.CorrectDescription;

            tabRepair.Text = Evrefen.SystemControl.Resources.strings.TabRepair;
            tabAddins.Text = Evrefen.SystemControl.Resources.strings.Addins;
            tabFolder.Text = Evrefen.SystemControl.Resources.strings.TabFolder;
            tabSecurity.Text = Evrefen.SystemControl.Resources.strings.TabSecurity;
            colFolderDescription.Text = Evrefen.SystemControl.Resources.strings.Description;
            colFolderPath.Text = Evrefen.SystemControl.Resources.strings.Folder;
            colDisabledItemID.Text = Evrefen.SystemControl.Resources.strings.ID;
            colDisabledFileName.Text = Evrefen.SystemControl.Resources.strings.FileName;
            colAddinsDescription.Text = Evrefen.SystemControl.Resources.strings.Description;
            colAddinsFileName.Text = Evrefen.SystemControl.Resources.strings.FileName;
            colAddinsLoadBehavior.Text = Evrefen.SystemControl.Resources.strings.colAddinsLoadBehavior;
            colAddinsTitle.Text = Evrefen.SystemControl.Resources.strings.Title;
            colAddinsType.Text = Evrefen.SystemControl.Resources.strings.colAddinsType;

            lblTitle.Text = Evrefen.SystemControl.Resources.strings.TitleEndWithDot;
            lblTitleAddins.Text = Evrefen.SystemControl.Resources.strings.TitleEndWithDot;

            rdoVeryHigh.Text = Evrefen.SystemControl.Resources.strings.VeryHigh;
            rdoHigh.Text = Evrefen.SystemControl.Resources.strings.High;
            rdoMiddle.Text = Evrefen.SystemControl.Resources.strings.Middle;
            rdoLow.Text = Evrefen.SystemControl.Resources.strings.Low;
            btnDefault.Text = Evrefen.SystemControl.Resources.strings.DefaultSettings;

            btnFolderApply.Text = Evrefen.SystemControl.Resources.strings.Apply;
            btnAddinChange.Text = Evrefen.SystemControl.Resources.strings.Apply;

            ckbNoTBPromptUnsignedAddin.Text = Evrefen.SystemControl.Resources.strings.ckbNoTBPromptUnsignedAddin;
            ckbRequireAddSign.Text = Evrefen.SystemControl.Resources.strings.ckbRequireAddSign;
            ckbTrustAddins.Text = Evrefen.SystemControl.Resources.strings.ckbTrustAddins;
            ckbTrustVBProjects.Text = Evrefen.SystemControl.Resources.strings.ckbTrustVBProjects;
            ckbDisableAllAddins.Text = Evrefen.SystemControl.Resources.strings.ckbDisableAllAddins;

            mnuRefreshAddins.Text = Evrefen.SystemControl.Resources.strings.Refresh;
            mnuAddinsRemove.Text = Evrefen.SystemControl.Resources.strings.Remove;
            mnuRefreshDisabledItems.Text = Evrefen.SystemControl.Resources.strings.Refresh;
            mnuRefreshFolders.Text = Evrefen.SystemControl.Resources.strings.Refresh;
            mnuFolderRemove.Text = Evrefen.SystemControl.Resources.strings.Remove;
            // The labels are only touched when they are empty. A folder or add-in title that is
            // currently shown for a selected row survives a culture change.
            if (string.IsNullOrEmpty(lblFolderTitle.Text)) lblFolderTitle.Text = null;
            if (string.IsNullOrEmpty(lblAddinTitleName.Text)) lblAddinTitleName.Text = null;
            // The combo box items are LoadBehavior objects from the frame and show their Name
            // property. No ValueMember is set, so SelectedValue returns the LoadBehavior object
            // itself, which AddinChange_Click depends on.
            cboLoadBehavior.DataSource = Frame.LoadBehaviorList;
            cboLoadBehavior.DisplayMember = "Name";

            //Refresh status
            if (e != null)
            {
                //Set culture for resources
                OfficeComponent.ChangeApplicationLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture);
                //Refresh texts
                TabControl1_Selected(sender, new TabControlEventArgs(tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
            }
        }
        #endregion

        #region Private events
        /// <summary>
        /// Initialize the information after loading control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PowerpointControl_Load(object sender, EventArgs e)
        {
            // Major version 8 has no security tab on this page. The tab is removed before the
            // first layout, so TabControl1_Selected and the F5 handler can never reach
            // SetSecurityControls for it.
            if (OfficeComponent.Version.Major == 8)
            {
                tabControl1.TabPages.Remove(tabSecurity);
            }
            // Only the repair tab is filled at load time, because it is the first tab shown. The
            // other tabs are filled lazily by TabControl1_Selected.
            SetStartControls();
            // Runs the base handler once by hand so the initial running state of the application
            // is reflected without waiting for a change event.
            Officecomponent_RunningChanged(sender, e);
            // Applies the current colour scheme once, because SchemeChanged only fires on later
            // changes.
            ThemeManager_SchemeChanged(sender, e);
        }

        /// <summary>
        /// The theme setting changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            // The border panel copies the client background so the tab area blends with the host
            // instead of keeping the designer's WhiteSmoke.
            BackColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.ClientBackColor;
            borderPanel1.BackColor = BackColor;
        }

        /// <summary>
        /// Select all entities or one per time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CorrectAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only categories that actually have entries are forced to follow the "all" box; empty
            // categories keep the disabled, unchecked state set by GetDisabledItemList. Each
            // Checked assignment fires CorrectCheckboxes_CheckedChanged, so btnCorrect follows
            // along. For example, with 2 startup items and 0 others, checking "all" checks and
            // locks only ckbCorrectAutorun.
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
        /// Calculate enable state for checkboxes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RepairFactory_CheckedChanged(object sender, EventArgs e)
        {
            // A factory reset includes the options reset, so while factory is checked the options
            // box is checked and locked. Example: checking factory sets options to checked and
            // disabled, and unchecking it leaves options unchecked and enabled again. Nothing
            // changes when the component cannot reset options.
            if (OfficeComponent.RepairSupport.Options)
            {
                ckbRepairOptions.Checked = ckbRepairFactory.Checked;
                ckbRepairOptions.Enabled = !ckbRepairFactory.Checked;
            }
        }

        /// <summary>
        /// Resets security to the component's standard values, reloads the component so the stored
        /// values are read back, then refreshes the security controls from them.
        /// </summary>
        private void Default_Click(object sender, EventArgs e)
        {
            Evrefen.Office.Data.Security.SetStandard(OfficeComponent);
            OfficeComponent.Reload();
            SetSecurityControls();
        }
        /// <summary>
        /// Writes the checkbox state directly into DontTrustInstalledFiles on the component's
        /// security object; SetSecurityControls reads the same property back into this checkbox.
        /// The cast assumes the component implements ISecuritySupport.
        /// </summary>
        private void TrustAddins_Click(object sender, EventArgs e)
        {
            (OfficeComponent as ISecuritySupport).Security.DontTrustInstalledFiles = ckbTrustAddins.Checked;
        }

        /// <summary>
        /// Writes the checkbox directly to AccessVBOM. SetSecurityControls reads AccessVBOM back
        /// into the same checkbox, so the two stay in step.
        /// </summary>
        private void TrustVBProjects_Click(object sender, EventArgs e)
        {
            (OfficeComponent as ISecuritySupport).Security.AccessVBOM = ckbTrustVBProjects.Checked;
        }

        /// <summary>
        /// Initialze the control depending on active tabpage
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // Each tab rebuilds its controls from the component every time it is selected. The
            // repair tab needs both the repair and the correction sections refreshed.
            // SetDefaultTexts also calls this method after a culture change to refresh the visible
            // tab.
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
        /// The "no prompt for unsigned add-ins" option only makes sense while signing is required.
        /// The designer starts this box disabled, and this handler enables it whenever signing gets
        /// checked, including when SetSecurityControls loads the value.
        /// </summary>
        private void RequireAddSign_CheckedChanged(object sender, EventArgs e)
        {
            ckbNoTBPromptUnsignedAddin.Enabled = ckbRequireAddSign.Checked;
        }
        /// <summary>Hotkey F5 to refresh items</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F5 is handled here, and any other key returns at once.
            if (e.KeyCode != Keys.F5)
            {
                return;
            }
            // On the repair tab F5 only re-reads the disabled items, not the repair checkboxes.
            // Unlike the context-menu Refresh items, F5 does not call OfficeComponent.Reload
            // first.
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
        /// Refresh the disabled items
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshDisabledItems_Click(object sender, EventArgs e)
        {
            // Reloads the component before re-reading, so the list reflects current data and not
            // what was loaded earlier.
            OfficeComponent.Reload();
            GetDisabledItemList();
        }

        /// <summary>
        /// Refresh the addin list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshAddins_Click(object sender, EventArgs e)
        {
            // Same pattern as the disabled-items refresh: reload first, then rebuild the add-in
            // list.
            OfficeComponent.Reload();
            SetAddinsControls();
        }

        /// <summary>
        /// Refresh the folder list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshFolders_Click(object sender, EventArgs e)
        {
            // Reload and rebuild. SetFolderControls also clears the selection and the edit fields.
            OfficeComponent.Reload();
            SetFolderControls();
        }

        /// <summary>
        /// Enable repair button, if any checkbox selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RepairCheckboxes_Click(object sender, EventArgs e)
        {
            // Bound to Click, not CheckedChanged, so only user clicks recompute the button.
            // Programmatic changes, such as the reset in QuickRepair_Click, do not run this
            // handler.
            btnQuickRepair.Enabled = ckbRepairFactory.Checked || ckbRepairOptions.Checked;
        }

        /// <summary>
        /// Enable correct button, if any checkbox selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by the three category boxes, so the Correct button is enabled while at least
            // one correction option is checked.
            btnCorrect.Enabled = ckbCorrectAll.Checked || ckbCorrectAutorun.Checked || ckbCorrectDisabledElements.Checked || ckbCorrectDocumentRecovery.Checked;
        }
        #endregion

        #region Private user interface
        /// <summary>Set the controls for start ( used in PowerpointControl_Load )</summary>
        private void SetStartControls()
        {
            // Same sequence that TabControl1_Selected runs for tabRepair. The repair tab is the
            // one shown after load.
            SetRepairControls();
            SetCorrectControls();
        }

        /// <summary>
        /// Set the controls for repair tab
        /// </summary>
        private void SetRepairControls()
        {
            // Each repair option is only offered if the component reports support for it. The
            // installer repair button, its checkbox and the divider above the correction section
            // appear or disappear together.
            ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
            ckbRepairOptions.Enabled = OfficeComponent.RepairSupport.Options;
            btnRepairWithInstaller.Visible = OfficeComponent.Supports.RepairWithInstaller;
            ckbRepairWithInstallerInclUser.Visible = OfficeComponent.Supports.RepairWithInstaller;
            divider1.Visible = OfficeComponent.Supports.RepairWithInstaller;
        }

        /// <summary>
        /// Set the controls for correct tab
        /// </summary>
        private void SetCorrectControls()
        {
            // All correction controls share one visibility flag. The list is only read when
            // correction is supported, which avoids the IDisabledElementsSupport cast on
            // components that lack it.
            btnCorrect.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectAll.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectAutorun.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectDisabledElements.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectDocumentRecovery.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            lvwDisabledItems.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            lblCorrectDescription.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            // Only components that support correction load the disabled-item list.
            if (OfficeComponent.Supports.CorrectingDisabledItems)
            {
                GetDisabledItemList();
            }
        }

        /// <summary>
        /// Get the disabled items and fill the disabled list view
        /// </summary>
        private void GetDisabledItemList()
        {
            // Each category box is both enabled and pre-checked exactly when its category has
            // entries. Example: 3 disabled elements, 0 recovery and 1 startup item leaves the
            // first and third boxes checked and enabled and the recovery box unchecked and
            // disabled. The Checked change fires CorrectCheckboxes_CheckedChanged, which updates
            // btnCorrect.
            ckbCorrectDisabledElements.Enabled = ckbCorrectDisabledElements.Checked = (CountOfDisabledItems > 0);
            ckbCorrectDocumentRecovery.Enabled = ckbCorrectDocumentRecovery.Checked = (CountOfDocumentRecoveryItems > 0);
            ckbCorrectAutorun.Enabled = ckbCorrectAutorun.Checked = (CountOfStartupItemsItems > 0);

            //Get the text for output
            string strDisabledItemFound = strings.DisabledItemFound;
            // Picks the singular text only for exactly one item. A count of 0 or 2 or more uses
            // the plural, so the label reads like "0 …items", "1 …item", "5 …items".
            if (SumOfDisabledItems == 0 || SumOfDisabledItems > 1) strDisabledItemFound = strings.DisabledItemsFound;
            // The label shows the total count followed by the chosen text.
            lblDisabledItemsCount.Text = string.Format("{0} {1}", SumOfDisabledItems, strDisabledItemFound);
            // The list is always cleared first, so repeated refreshes never duplicate rows.
            lvwDisabledItems.Items.Clear();
            // A non-empty result colours the count red and fills the list.
            if (SumOfDisabledItems > 0)
            {
                lblDisabledItemsCount.ForeColor = System.Drawing.Color.Red;
                // Adds one group of rows per category. Each group is named with the same resource
                // text as the matching checkbox so the user can connect rows to options.
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas, strings.ckbCorrectDisabledElements);
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas, strings.ckbCorrectRestoreDocuments);
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas, strings.ckbCorrectAutorun);
            }
            else
            {
                // With nothing to correct, the "all" box is disabled too, so no correction can be
                // started from an empty list.
                ckbCorrectAll.Enabled = false;
            }
        }

        /// <summary>
        /// Add the disabled item datas to the list view
        /// </summary>
        /// <param name="itms">The collection of items</param>
        /// <param name="groupName">The name of the group</param>
        private void AddDisabledListView(Office.Data.DisabledElements.ItemData[] itms, string groupName)
        {
            // Null entries in the array are skipped. Each row keeps its ItemData in Tag and shows
            // ID and file name in the two columns that the designer defines.
            foreach (Office.Data.DisabledElements.ItemData itm in itms)
            {
                if (itm != null)
                {
                    ListViewItem item = new ListViewItem();
                    item.Tag = itm;
                    item.Text = itm.ID;
                    item.SubItems.Add(itm.FileName);
                    // GetListViewGroup is given the list and the group name and supplies the group
                    // this row is placed in.
                    item.Group = GetListViewGroup(lvwDisabledItems, groupName);
                    lvwDisabledItems.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Set the controls for security tab
        /// </summary>
        private new void SetSecurityControls()
        {
            // Declared with new, so calls from this class use this version and not the base member
            // of the same name. Each radio button stores its SecurityLevel in Tag. SetSecurity
            // reads that Tag when the button is clicked, so the Tag must be set before any click.
            rdoVeryHigh.Enabled = SecuritySupportVeryHigh;
            rdoVeryHigh.Tag = Evrefen.Office.Data.SecurityLevel.VeryHigh;
            rdoHigh.Enabled = SecuritySupportHigh;
            rdoHigh.Tag = Evrefen.Office.Data.SecurityLevel.High;
            rdoMiddle.Enabled = SecuritySupportMiddle;
            rdoMiddle.Tag = Evrefen.Office.Data.SecurityLevel.Middle;
            rdoLow.Enabled = SecuritySupportLow;
            rdoLow.Tag = Evrefen.Office.Data.SecurityLevel.Low;
            ckbTrustAddins.Visible = SecuritySupportDontTrustInstalledFiles;
            ckbTrustVBProjects.Visible = SecuritySupportAccessVBOMSupport;
            // The reset button depends only on the general security support flag, not on the
            // individual capability flags above.
            btnDefault.Enabled = OfficeComponent.Supports.Security;

            // If the security object is null, only the enabled and visible states above are
            // applied and all checkboxes keep their previous values.
            Security dat = (OfficeComponent as ISecuritySupport).Security;
            if (dat != null)
            {
                // A level outside these four cases leaves the radio buttons as they were, which at
                // first load means the designer default, VeryHigh.
                switch (dat.Level)
                {
                    case Evrefen.Office.Data.SecurityLevel.VeryHigh:
                        rdoVeryHigh.Checked = true;
                        break;
                    case Evrefen.Office.Data.SecurityLevel.High:
                        rdoHigh.Checked = true;
                        break;
                    case Evrefen.Office.Data.SecurityLevel.Middle:
                        rdoMiddle.Checked = true;
                        break;
                    case Evrefen.Office.Data.SecurityLevel.Low:
                        rdoLow.Checked = true;
                        break;
                }
                ckbTrustAddins.Checked = dat.DontTrustInstalledFiles;
                ckbTrustVBProjects.Checked = dat.AccessVBOM;
                // Signing and add-in blocking options exist from major version 12 up. Below that
                // they are hidden, and their click handlers return early for the same version
                // check. Setting ckbRequireAddSign.Checked here also fires
                // RequireAddSign_CheckedChanged, which enables or disables the no-prompt box.
                if (OfficeComponent.Version.Major >= 12)
                {
                    ckbRequireAddSign.Checked = dat.RequireAddSign;
                    ckbNoTBPromptUnsignedAddin.Checked = dat.NoTBPromptUnsignedAddin;
                    ckbDisableAllAddins.Checked = dat.DisableAllAddins;
                }
                else
                {
                    ckbRequireAddSign.Visible = false;
                    ckbNoTBPromptUnsignedAddin.Visible = false;
                    ckbDisableAllAddins.Visible = false;
                }
            }
        }

        /// <summary>
        /// Set the controls for folder tab
        /// </summary>
        private void SetFolderControls()
        {
            // Rebuilds the folder list from scratch. The list's enabled state follows the
            // component's default-path support.
            lvwDefaultFolders.Items.Clear();
            lvwDefaultFolders.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            btnFolderChange.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            txtFolderPath.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            // Runs after the two lines above and sets the path box and browse button back to
            // disabled while clearing the edit fields. They only become usable again once a row is
            // selected.
            EnableFolderControls(false);
            if (OfficeComponent.Supports.DefaultPathConfig)
            {
                // Each row keeps its Folder object in Tag, which the select, apply and remove
                // handlers read back. Null entries are skipped.
                foreach (Evrefen.Office.Data.Folder fol in (OfficeComponent as IFolderSupport ).Folders)
                {
                    if (fol != null)
                    {
                        ListViewItem itm = new ListViewItem();
                        itm.Text = fol.Title;
                        itm.Tag = fol;
                        itm.SubItems.Add(fol.FolderPath);
                        lvwDefaultFolders.Items.Add(itm);
                    }
                }
            }
        }

        /// <summary>
        /// Set the controls for Addins tab
        /// </summary>
        private void SetAddinsControls()
        {
            // Add-ins are listed if the component supports either classic or COM add-ins. The edit
            // controls are enabled here but then disabled again by EnableAddinEditControls until a
            // row is selected.
            lvwAddins.Items.Clear();
            lvwAddins.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            btnAddinChange.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            cboLoadBehavior.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;

            if (OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins)
            {
                EnableAddinEditControls(false);
                foreach (Addin itm in (OfficeComponent as IAddinSupport).Addins)
                {
                    if (itm != null)
                    {
                        ListViewItem listItem = new ListViewItem();
                        listItem.Text = itm.FriendlyName;
                        listItem.Tag = itm;
                        listItem.SubItems.Add(itm.Description);
                        // An unknown load-behavior value still adds an empty subitem, so the file
                        // name and type columns stay in their positions.
                        LoadBehavior loadbehavior = LoadBehavior.Find(itm.LoadBehavior);
                        if (loadbehavior != null)
                        {
                            listItem.SubItems.Add(loadbehavior.Name);
                        }
                        else
                        {
                            listItem.SubItems.Add(string.Empty);
                        }
                        listItem.SubItems.Add(itm.FileName);
                        // The type column shows the enum member name. Enum.GetName returns null
                        // for a value that is not defined in AddinTypes.
                        listItem.SubItems.Add(Enum.GetName(typeof(AddinTypes), itm.Addintype));
                        lvwAddins.Items.Add(listItem);
                    }
                }
            }
        }
        #endregion

        #region buttons
        /// <summary>
        /// Calls the quick repair
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuickRepair_Click(object sender, EventArgs e)
        {
            // Copies the two checkbox states into a RepairOptions object and hands it to the base
            // class, which performs the repair.
            Evrefen.Office.RepairOptions options = new RepairOptions();
            options.FactorySettings = ckbRepairFactory.Checked;
            options.Options = ckbRepairOptions.Checked;
            base.QuickRepair(options);
            // Setting true and then false guarantees a CheckedChanged event even if the box was
            // already unchecked. RepairFactory_CheckedChanged then clears ckbRepairOptions and
            // re-enables it when options are supported.
            ckbRepairFactory.Checked = true;
            ckbRepairFactory.Checked = false;
        }

        /// <summary>
        /// Initialize the repair with installer command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RepairWithInstaller_Click(object sender, EventArgs e)
        {
            // Whether user settings are removed as well comes only from the checkbox next to the
            // button.
            RepairWithInstaller(ckbRepairWithInstallerInclUser.Checked);
        }

        /// <summary>
        /// Correct disabled items
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Correct_Click(object sender, EventArgs e)
        {
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItems = ckbCorrectDisabledElements.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecovery = ckbCorrectDocumentRecovery.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItems = ckbCorrectAutorun.Checked;
            // The three flags are set on the component's DisabledItems object first, because that
            // same object is what the base correction routine receives.
            CorrectionDisabledItems((OfficeComponent as IDisabledElementsSupport).DisabledItems);
            // Reset
            SetCorrectControls();
            // SetCorrectControls has just reloaded the list and re-checked the categories that
            // still have entries. These lines then clear every box, and each change updates
            // btnCorrect through the CheckedChanged handlers. Unchecking the "all" box also
            // re-enables the categories that still have entries.
            ckbCorrectAll.Checked = false;
            ckbCorrectAutorun.Checked = false;
            ckbCorrectDisabledElements.Checked = false;
            ckbCorrectDocumentRecovery.Checked = false;
        }

        /// <summary>
        /// Change security settings on clicked radio button
        /// </summary>
        /// <param name="sender">The clicked radio button</param>
        /// <param name="e">Nothing</param>
        private void SetSecurity(object sender, EventArgs e)
        {
            // Forwards the clicked radio button to the SetSecurity overload, which works from the
            // SecurityLevel stored in the button's Tag.
            SetSecurity(sender as RadioButton);
        }

        /// <summary>
        /// Click to disable all addins
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisableAllAddins_Click(object sender, EventArgs e)
        {
            // Below major version 12 the checkbox is hidden and nothing is written.
            if (OfficeComponent.Version.Major < 12) return;
            // While all add-ins are disabled, the two signing options are locked, and they unlock
            // again when it is unchecked.
            ckbNoTBPromptUnsignedAddin.Enabled = !ckbDisableAllAddins.Checked;
            ckbRequireAddSign.Enabled = !ckbDisableAllAddins.Checked;
            Security dat = (OfficeComponent as ISecuritySupport).Security;
            // The change is written to the security object at once, with no separate apply step,
            // and is skipped if that object is null.
            if (dat != null) dat.DisableAllAddins = ckbDisableAllAddins.Checked;
        }
        /// <summary>
        /// Click to require signed addins
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RequireAddSign_Click(object sender, EventArgs e)
        {
            // Same version guard and null check as the other add-in security handlers; the value
            // is written straight to the security object.
            if (OfficeComponent.Version.Major < 12) return;
            Security dat = (OfficeComponent as ISecuritySupport).Security;
            if (dat != null) dat.RequireAddSign = ckbRequireAddSign.Checked;
        }
        /// <summary>
        /// Click to switch off the notification for unsigned addins
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NoTBPromptUnsignedAddin_Click(object sender, EventArgs e)
        {
            // Writes the no-prompt flag directly. The box can only be clicked while signing is
            // required, because RequireAddSign_CheckedChanged controls its enabled state.
            if (OfficeComponent.Version.Major < 12) return;
            Security dat = (OfficeComponent as ISecuritySupport).Security;
            if (dat != null) dat.NoTBPromptUnsignedAddin = ckbNoTBPromptUnsignedAddin.Checked;
        }

        #endregion

        #region Folder buttons
        /// <summary>
        /// Change the default folder settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DefaultFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when the selection is cleared. With no row selected, the edit
            // fields are emptied and disabled.
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
                return;
            }
            EnableFolderControls(true);
            // The Tag holds the Folder object that SetFolderControls placed there, so the title
            // label and path box show the selected entry.
            Evrefen.Office.Data.Folder itm = lvwDefaultFolders.SelectedItems[0].Tag as Evrefen.Office.Data.Folder;
            lblFolderTitle.Text = itm.Title;
            txtFolderPath.Text = itm.FolderPath;
        }

        /// <summary>
        /// Open a directory selection dialog box on click to button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FolderChange_Click(object sender, EventArgs e)
        {
            // Also wired to the folder list's DoubleClick. The dialog starts at the current path
            // text, and the text is only replaced when the user confirms with OK.
            string newFolder;
            if (FolderBrowse(txtFolderPath.Text, out newFolder) == DialogResult.OK)
            {
                txtFolderPath.Text = newFolder;
            }
        }

        /// <summary>
        /// Change the standard folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FolderApply_Click(object sender, EventArgs e)
        {
            // Guards against an apply without a selection, for example after the list was rebuilt.
            if (lvwDefaultFolders.SelectedItems.Count < 1)
            {
                EnableFolderControls(false);
                return;
            }
            EnableFolderControls(true);
            // The base helper receives the selected Folder and the text box that holds the new
            // path.
            ChangeStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Evrefen.Office.Data.Folder, txtFolderPath);
            // Refresh controls
            SetFolderControls();
        }

        /// <summary>
        /// Enable the folder controls
        /// </summary>
        /// <param name="enable">True to enable, false to disable</param>
        private void EnableFolderControls(bool enable)
        {
            // Fields are only cleared when disabling. Enabling leaves them for the caller to fill.
            if (!enable)
            {
                txtFolderPath.Text = null;
                lblFolderTitle.Text = null;
            }
            txtFolderPath.Enabled = enable;
            btnFolderChange.Enabled = enable;
            btnFolderApply.Enabled = enable;
            // The Remove context entry follows the same enabled state, so Delete only acts on a
            // selected folder.
            mnuFolderRemove.Enabled = enable;
        }
        /// <summary>
        /// Remove the selected folder entry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FolderRemove_Click(object sender, EventArgs e)
        {
            // The list is only rebuilt when the base helper reports that the entry was removed.
            if (lvwDefaultFolders.SelectedItems.Count < 1) return;
            if (RemoveStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Evrefen.Office.Data.Folder))
            {
                SetFolderControls();

            }
        }
        #endregion

        #region Addins
        /// <summary>
        /// Prepare edit controls, when selected one item in list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Addins_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Template add-ins and rows without an Addin tag are shown but cannot be edited; the
            // edit controls stay disabled for them.
            if (lvwAddins.SelectedItems.Count < 1)
            {
                EnableAddinEditControls(false);
                return;
            }
            Addin itm = lvwAddins.SelectedItems[0].Tag as Addin;
            if (itm == null || itm.Addintype == AddinTypes.Template)
            {
                EnableAddinEditControls(false);
                return;
            }
            EnableAddinEditControls(true);
            lblAddinTitleName.Text = itm.FriendlyName;
            // Selects the combo item that matches the add-in's stored load behavior. If Find
            // returns null, no item is selected.
            cboLoadBehavior.SelectedItem = LoadBehavior.Find(itm.LoadBehavior);
        }

        /// <summary>
        /// Change addin entry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddinChange_Click(object sender, EventArgs e)
        {
            // Without a selection there is nothing to change.
            if (lvwAddins.SelectedItems.Count < 1) return;
            Addin itm = lvwAddins.SelectedItems[0].Tag as Addin;
            if (itm != null)
            {
                // SelectedValue is the LoadBehavior object itself because no ValueMember is set.
                // The Find overload turns it into the value stored on the add-in, which Save then
                // persists before the list is rebuilt.
                itm.LoadBehavior = LoadBehavior.Find(cboLoadBehavior.SelectedValue as LoadBehavior);
                itm.Save();
                SetAddinsControls(); // Refresh again
            }
        }

        /// <summary>
        /// Enable edit controls for addins
        /// </summary>
        /// <param name="enable">True to enable, false to disable</param>
        private void EnableAddinEditControls(bool enable)
        {
            // Clearing only happens when disabling, so the previous selection's title and behavior
            // do not linger on a non-editable row.
            if (!enable)
            {
                lblAddinTitleName.Text = null;
                cboLoadBehavior.Text = null;
            }
            cboLoadBehavior.Enabled = enable;
            btnAddinChange.Enabled = enable;
            // The Remove context entry is tied to the same state, so removal is limited to
            // editable, non-template add-ins.
            mnuAddinsRemove.Enabled = enable;
        }

        /// <summary>
        /// Remove the selected addin entry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddinsRemove_Click(object sender, EventArgs e)
        {
            // Removes the selected add-in through its own Remove method and then rebuilds the
            // list, which also disables the edit controls again.
            if (lvwAddins.SelectedItems.Count < 1) return;
            Addin itm = lvwAddins.SelectedItems[0].Tag as Addin;
            if (itm != null)
            {
                itm.Remove();
                SetAddinsControls(); // Refresh again
            }
        }
        #endregion

        #region misc
        /// <summary>
        /// Sort the listviews
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Wired to all three list views. The base implementation sorts with the shared
            // ListViewSorter assigned in the constructor.
            base.GeneralListView_ColumnClick(sender, e);
        }
        #endregion
    }
}
