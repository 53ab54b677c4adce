/*
 * Shows a four-tab settings panel (repair, add-ins, default folders, security) for the Office
 * product handed to the base class, working through the base's OfficeComponent. A tab's lists and
 * enabled states are rebuilt from scratch when the tab is selected, when F5 is pressed or when a
 * Refresh menu item is used. The values come from the OfficeComponent.Supports capability flags
 * and from the component cast to ISecuritySupport, IFolderSupport, IAddinSupport or
 * IDisabledElementsSupport. User edits are written back through the component or through the
 * Folder and Addin objects kept in each row's Tag. The affected tab is then rebuilt so the display
 * matches the stored state. Texts come from the resource strings and are applied again whenever
 * the frame's culture changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Evrefen.Controls.Ribbon;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Office;
using Evrefen.Office.Data;
using static Evrefen.Office.Data.DisabledElements;
using Evrefen.SystemControl.Resources;
using Evrefen.Controls;
using Evrefen.ObserverLib;

namespace Evrefen.SystemControl.Controls
{
    /// <summary>
    /// Holds no data of its own beyond the designer controls: counts such as CountOfDisabledItems
    /// and SumOfDisabledItems, and the SecuritySupport flags, are inherited members that are read
    /// again each time a tab is rebuilt.
    /// </summary>
    public class PublisherControl : OfficeBaseControl
    {
        /// <summary>
        /// Owns the timer and the three context menus created in InitializeComponent, and is
        /// disposed with them in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The constructor subscribes to events, builds the controls, attaches sorters and applies
        /// texts, in that order.
        /// </summary>
        public PublisherControl(IFrame frame)
            : base(frame, OfficeProducts.Publisher)
        {
            // Culture changes call SetDefaultTexts with real event args, so they also switch the
            // component's language and refresh the visible tab.
            this.Frame.CultureChanged += new EventHandler(SetDefaultTexts);
            ThemeManager.SchemeChanged += new EventHandler(ThemeManager_SchemeChanged);
            InitializeComponent();
            // The sorters can only be set after InitializeComponent has created the lists; all
            // three lists share one ListViewSorter, and their column clicks go to
            // GeneralListView_ColumnClick.
            this.lvwAddins.ListViewItemSorter = this.ListViewSorter;
            this.lvwDefaultFolders.ListViewItemSorter = this.ListViewSorter;
            this.lvwDisabledItems.ListViewItemSorter = this.ListViewSorter;
            // Null arguments apply only the texts; the language switch and tab refresh in
            // SetDefaultTexts are skipped, because they apply only to a real culture change.
            SetDefaultTexts(null, null);
        }

        /// <summary>
        /// Pushes the current culture's resource strings into every caption, column header and menu
        /// item, then rebinds the load-behaviour combo box.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            this.folderBrowserDialog1.Description = Resources.strings.FolderBrowseDescription;

            this.btnQuickRepair.Text = Resources.strings.QuickRepair;
            this.btnRepairWithInstaller.Text = Resources.strings.RepairWithInstaller;
            this.btnCorrect.Text = Resources.strings.Correct;
            this.ckbRepairFactory.Text = Resources.strings.ckbRepairFactory;
            this.ckbRepairOptions.Text = Resources.strings.ckbRepairOptions;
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
            this.mnuAddinsRemove.Text = Resources.strings.Remove;
            this.mnuRefreshDisabledItems.Text = Resources.strings.Refresh;
            this.mnuRefreshFolders.Text = Resources.strings.Refresh;
            this.mnuFolderRemove.Text = Resources.strings.Remove;

            // Only empty title labels are reset, so a folder or add-in title already shown for a
            // selection survives a culture change.
            if (String.IsNullOrEmpty(this.lblFolderTitle.Text))
            {
                this.lblFolderTitle.Text = null;
            }
            if (String.IsNullOrEmpty(this.lblAddinTitleName.Text))
            {
                this.lblAddinTitleName.Text = null;
            }

            // Rebinding on every culture change picks up the frame's current LoadBehaviorList;
            // each entry is shown by its Name property.
            this.cboLoadBehavior.DataSource = this.Frame.LoadBehaviorList;
            this.cboLoadBehavior.DisplayMember = "Name";

            // e is null only for the call from the constructor.
            if (e != null)
            {
                //Set Language
                OfficeComponent.ChangeApplicationLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture);

                // Replays selection of the current tab so its lists are rebuilt in the new
                // language, for example the disabled-item group names and the count label.
                this.TabControl1_Selected(sender, new TabControlEventArgs(this.tabControl1.SelectedTab,
                   this.tabControl1.SelectedIndex, TabControlAction.Selected));
            }
        }


        /// <summary>
        /// Fills the Repair tab first, because it is the tab shown at start, then applies the
        /// component's running state and the theme colours.
        /// </summary>
        private void PublisherControl_Load(object sender, EventArgs e)
        {
            SetStartControls();
            this.Officecomponent_RunningChanged(sender, e);
            this.ThemeManager_SchemeChanged(sender, e);
        }

        /// <summary>
        /// The border panel copies the control's new back colour so both follow the active colour
        /// scheme.
        /// </summary>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            this.BackColor = ThemeManager.ColorSettings.ClientBackColor;
            this.borderPanel1.BackColor = this.BackColor;
        }


        /// <summary>
        /// "Correct all" checks or unchecks each category and locks it while checked, but only for
        /// categories that have entries; empty categories stay unchecked and disabled. Each Checked
        /// change also runs CorrectCheckboxes_CheckedChanged, which updates btnCorrect.
        /// </summary>
        private void CorrectAll_CheckedChanged(Object sender, EventArgs e)
        {
            if (this.CountOfStartupItemsItems > 0)
            {
                this.ckbCorrectAutorun.Checked = this.ckbCorrectAll.Checked;
                this.ckbCorrectAutorun.Enabled = !this.ckbCorrectAll.Checked;
            }

            if (this.CountOfDisabledItems > 0)
            {
                this.ckbCorrectDisabledElements.Checked = this.ckbCorrectAll.Checked;
                this.ckbCorrectDisabledElements.Enabled = !this.ckbCorrectAll.Checked;
            }

            if (this.CountOfDocumentRecoveryItems > 0)
            {
                this.ckbCorrectDocumentRecovery.Checked = this.ckbCorrectAll.Checked;
                this.ckbCorrectDocumentRecovery.Enabled = !this.ckbCorrectAll.Checked;
            }
        }

        /// <summary>
        /// Factory reset implies an options reset: while factory is checked, the options box
        /// mirrors it and is locked, but only when the component supports an options repair.
        /// </summary>
        private void RepairFactory_CheckedChanged(Object sender, EventArgs e)
        {
            if (OfficeComponent.RepairSupport.Options)
            {
                this.ckbRepairOptions.Checked = this.ckbRepairFactory.Checked;
                this.ckbRepairOptions.Enabled = !this.ckbRepairFactory.Checked;
            }
        }


        /// <summary>
        /// Writes the standard security settings, reloads the component so the stored values are
        /// read back, then redraws the tab from them.
        /// </summary>
        private void Default_Click(object sender, EventArgs e)
        {
            Evrefen.Office.Data.Security.SetStandard(this.OfficeComponent);
            this.OfficeComponent.Reload();
            this.SetSecurityControls();
        }

        /// <summary>
        /// Writes the flag straight to the component's Security object on each click, with no
        /// reload or redraw afterwards.
        /// </summary>
        private void TrustAddins_Click(object sender, EventArgs e)
        {
            (this.OfficeComponent as ISecuritySupport).Security.DontTrustInstalledFiles = this.ckbTrustAddins.Checked;
        }

        private void TrustVBProjects_Click(object sender, EventArgs e)
        {
            (this.OfficeComponent as ISecuritySupport).Security.AccessVBOM = this.ckbTrustVBProjects.Checked;
        }

        /// <summary>
        /// Tabs are filled only when selected, so each tab reflects the component's state at the
        /// moment it is opened.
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
            else if (e.TabPage == this.tabSecurity)
            {
                this.SetSecurityControls();
            }
        }

        /// <summary>
        /// F5 refreshes whichever tab is visible; any other key is ignored.
        /// </summary>
        private void TabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F5)
            {
                return;
            }

            // On the Repair tab, F5 rebuilds the disabled list from data already loaded; unlike
            // RefreshDisabledItems_Click, it does not call Reload first.
            if (this.tabControl1.SelectedTab == this.tabRepair)
            {
                this.GetDisabledItemList();
            }
            else if (this.tabControl1.SelectedTab == this.tabAddins)
            {
                this.SetAddinsControls();
            }
            else if (this.tabControl1.SelectedTab == this.tabFolder)
            {
                this.SetFolderControls();
            }
            else if (this.tabControl1.SelectedTab == this.tabSecurity)
            {
                this.SetSecurityControls();
            }
        }

        /// <summary>
        /// Each Refresh menu handler reloads the component before rebuilding, so its list shows
        /// freshly read state rather than cached values.
        /// </summary>
        private void RefreshDisabledItems_Click(object sender, EventArgs e)
        {
            this.OfficeComponent.Reload();
            this.GetDisabledItemList();
        }

        private void RefreshAddins_Click(object sender, EventArgs e)
        {
            this.OfficeComponent.Reload();
            this.SetAddinsControls();
        }

        private void RefreshFolders_Click(object sender, EventArgs e)
        {
            this.OfficeComponent.Reload();
            this.SetFolderControls();
        }

        /// <summary>
        /// Wired to Click, so only user clicks update the button; programmatic Checked changes,
        /// such as the reset in QuickRepair_Click, do not reach it.
        /// </summary>
        private void RepairCheckboxes_Click(object sender, EventArgs e)
        {
            this.btnQuickRepair.Enabled = this.ckbRepairFactory.Checked || this.ckbRepairOptions.Checked;
        }

        /// <summary>
        /// The Correct button is enabled while at least one correction box, including "all", is
        /// checked.
        /// </summary>
        private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
        {
            this.btnCorrect.Enabled = this.ckbCorrectAll.Checked || this.ckbCorrectAutorun.Checked || this.ckbCorrectDisabledElements.Checked || this.ckbCorrectDocumentRecovery.Checked;
        }

        private void SetStartControls()
        {
            this.SetRepairControls();
            this.SetCorrectControls();
        }

        /// <summary>
        /// Controls for unsupported repairs are disabled or hidden; the installer button, its
        /// "include user" box and divider1 appear together or not at all.
        /// </summary>
        private void SetRepairControls()
        {
            this.ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
            this.ckbRepairOptions.Enabled = OfficeComponent.RepairSupport.Options;
            this.btnRepairWithInstaller.Visible = OfficeComponent.Supports.RepairWithInstaller;
            this.ckbRepairWithInstallerInclUser.Visible = OfficeComponent.Supports.RepairWithInstaller;
            this.divider1.Visible = OfficeComponent.Supports.RepairWithInstaller;
        }

        /// <summary>
        /// Every correction control is shown or hidden with the same capability flag.
        /// </summary>
        private void SetCorrectControls()
        {
            this.btnCorrect.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectAll.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectAutorun.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectDisabledElements.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.ckbCorrectDocumentRecovery.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.lvwDisabledItems.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            this.lblCorrectDescription.Visible = OfficeComponent.Supports.CorrectingDisabledItems;

            // Without support the lists and counts are left untouched, because the controls
            // showing them are hidden.
            if (!OfficeComponent.Supports.CorrectingDisabledItems)
            {
                return;
            }

            this.GetDisabledItemList();
        }

        /// <summary>
        /// Rebuilds the Repair tab's disabled-item area from the component's three categories:
        /// disabled elements, recoverable documents and startup items.
        /// </summary>
        private void GetDisabledItemList()
        {
            // Each category box is enabled and pre-checked only when it has entries. Checking it
            // fires CheckedChanged, which enables btnCorrect when any box ends up checked.
            this.ckbCorrectDisabledElements.Enabled = this.ckbCorrectDisabledElements.Checked = this.CountOfDisabledItems > 0;
            this.ckbCorrectDocumentRecovery.Enabled = this.ckbCorrectDocumentRecovery.Checked = this.CountOfDocumentRecoveryItems > 0;
            this.ckbCorrectAutorun.Enabled = this.ckbCorrectAutorun.Checked = this.CountOfStartupItemsItems > 0;

            string sItemFound = Resources.strings.DisabledItemFound;
            // Chooses singular or plural wording: a sum of 1 gives "1" plus the singular string; a
            // sum of 0 or 3 gives "0" or "3" plus the plural string.
            if (this.SumOfDisabledItems == 0 || this.SumOfDisabledItems > 1)
            {
                sItemFound = Resources.strings.DisabledItemsFound;
            }
            this.lblDisabledItemsCount.Text = String.Format("{0} {1}", this.SumOfDisabledItems, sItemFound);

            // Cleared first so a refresh does not duplicate rows.
            this.lvwDisabledItems.Items.Clear();

            if (this.SumOfDisabledItems > 0)
            {
                this.lblDisabledItemsCount.ForeColor = Color.Red;
                // Rows from the three arrays are grouped under the same resource captions as their
                // checkboxes, so each group matches the box that corrects it.
                this.AddDisabledListView((this.OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas, Resources.strings.ckbCorrectDisabledElements);
                this.AddDisabledListView((this.OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas, Resources.strings.ckbCorrectRestoreDocuments);
                this.AddDisabledListView((this.OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas, Resources.strings.ckbCorrectAutorun);
            }
            else
            {
                // This method only ever disables the "all" box; it does not enable it again when
                // entries exist.
                this.ckbCorrectAll.Enabled = false;
            }
        }

        /// <summary>
        /// Adds one row per non-null item, with ID as text and FileName as sub-item, matching the
        /// list's two columns; the ItemData is kept in Tag.
        /// </summary>
        private void AddDisabledListView(ItemData[] itms, String groupName)
        {
            ListViewItem lvi;
            foreach (ItemData id in itms)
            {
                if (id == null)
                {
                    continue;
                }

                lvi = new ListViewItem();
                lvi.Tag = id;
                lvi.Text = id.ID;
                lvi.SubItems.Add(id.FileName);
                // The group comes from the base class by name, so all items of one category land
                // in one section.
                lvi.Group = GetListViewGroup(this.lvwDisabledItems,groupName);
                this.lvwDisabledItems.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Rebuilds the Security tab: availability of each level and option comes from the base's
        /// support flags, and the current values come from the component's Security object.
        /// </summary>
        private void SetSecurityControls()
        {
            this.rdoVeryHigh.Enabled = SecuritySupportVeryHigh;
            // Each radio button's Tag carries its SecurityLevel, so the shared SetSecurity click
            // handler can tell which level was chosen.
            this.rdoVeryHigh.Tag = SecurityLevel.VeryHigh;
            this.rdoHigh.Enabled = SecuritySupportHigh;
            this.rdoHigh.Tag = SecurityLevel.High;
            this.rdoMiddle.Enabled = SecuritySupportMiddle;
            this.rdoMiddle.Tag = SecurityLevel.Middle;
            this.rdoLow.Enabled = SecuritySupportLow;
            this.rdoLow.Tag = SecurityLevel.Low;
            this.ckbTrustAddins.Visible = SecuritySupportDontTrustInstalledFiles;
            this.ckbTrustVBProjects.Visible = SecuritySupportAccessVBOMSupport;
            this.btnDefault.Enabled = this.OfficeComponent.Supports.Security;

            // With no Security object, the enabled and visible states are still set, but the radio
            // and checkbox values stay as they were (VeryHigh is checked by the designer).
            Evrefen.Office.Data.Security se = (this.OfficeComponent as ISecuritySupport).Security;
            if (se == null)
            {
                return;
            }

            // A level outside these four cases leaves the previously checked radio button
            // unchanged.
            switch (se.Level)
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
            }

            this.ckbTrustAddins.Checked = se.DontTrustInstalledFiles;
            this.ckbTrustVBProjects.Checked = se.AccessVBOM;
        }

        /// <summary>
        /// Rebuilds the default-folder list from IFolderSupport.Folders, skipping null entries;
        /// each row shows Title and FolderPath and keeps the Folder in Tag.
        /// </summary>
        private void SetFolderControls()
        {
            this.lvwDefaultFolders.Items.Clear();
            this.lvwDefaultFolders.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            this.btnFolderChange.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            this.txtFolderPath.Enabled = OfficeComponent.Supports.DefaultPathConfig;

            // Runs after the enable lines above, so the path box and browse button end up disabled
            // and cleared until a row is selected, even when folders are supported.
            this.EnableFolderControls(false);

            if (!OfficeComponent.Supports.DefaultPathConfig)
            {
                return;
            }

            ListViewItem lvi;
            foreach (Folder fo in (this.OfficeComponent as IFolderSupport).Folders)
            {
                if (fo == null)
                {
                    continue;
                }

                lvi = new ListViewItem();
                lvi.Text = fo.Title;
                lvi.Tag = fo;
                lvi.SubItems.Add(fo.FolderPath);
                this.lvwDefaultFolders.Items.Add(lvi);
            }

        }

        /// <summary>
        /// Rebuilds the add-in list when either plain or COM add-ins are supported; otherwise the
        /// list and edit controls are disabled and left empty.
        /// </summary>
        private void SetAddinsControls()
        {
            this.lvwAddins.Items.Clear();
            this.lvwAddins.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            this.btnAddinChange.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            this.cboLoadBehavior.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            if (!OfficeComponent.Supports.Addins && !OfficeComponent.Supports.COMAddins)
            {
                return;
            }

            // The edit controls were just enabled by the support check; this disables and clears
            // them again until a row is selected, because clearing the list drops the selection.
            this.EnableAddinEditControls(false);

            ListViewItem lvi;
            LoadBehavior lb;
            foreach (Addin fo in (this.OfficeComponent as IAddinSupport).Addins)
            {
                if (fo == null)
                {
                    continue;
                }

                lvi = new ListViewItem();
                lvi.Text = fo.FriendlyName;
                lvi.Tag = fo;
                lvi.SubItems.Add(fo.Description);
                // A load behaviour that Find cannot resolve still gets an empty sub-item, so the
                // file name and type stay under their own columns.
                lb = LoadBehavior.Find(fo.LoadBehavior);
                if (lb != null)
                {
                    lvi.SubItems.Add(lb.Name);
                }
                else
                {
                    lvi.SubItems.Add(String.Empty);
                }

                lvi.SubItems.Add(fo.FileName);
                // Sub-items follow the column order: title, description, load behaviour, file
                // name, then the AddinTypes name, which Enum.GetName returns as null for an
                // undefined value.
                lvi.SubItems.Add(Enum.GetName(typeof(AddinTypes), fo.Addintype));
                this.lvwAddins.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Passes the two checkbox states to the base QuickRepair as a RepairOptions, then resets
        /// the boxes.
        /// </summary>
        private void QuickRepair_Click(Object sender, EventArgs e)
        {
            RepairOptions o = new RepairOptions();
            o.FactorySettings = this.ckbRepairFactory.Checked;
            o.Options = this.ckbRepairOptions.Checked;

            this.QuickRepair(o);
            // Setting true and then false leaves factory unchecked and fires CheckedChanged at
            // least once, so RepairFactory_CheckedChanged also clears and unlocks the options box
            // when options are supported.
            this.ckbRepairFactory.Checked = true;
            this.ckbRepairFactory.Checked = false;
        }

        private void RepairWithInstaller_Click(Object sender, EventArgs e)
        {
            this.RepairWithInstaller(this.ckbRepairWithInstallerInclUser.Checked);
        }

        /// <summary>
        /// Copies the three category choices onto the component's DisabledItems object, which
        /// CorrectionDisabledItems then receives.
        /// </summary>
        private void Correct_Click(Object sender, EventArgs e)
        {
            (this.OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItems = this.ckbCorrectDisabledElements.Checked;
            (this.OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecovery = this.ckbCorrectDocumentRecovery.Checked;
            (this.OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItems = this.ckbCorrectAutorun.Checked;

            this.CorrectionDisabledItems((this.OfficeComponent as IDisabledElementsSupport).DisabledItems);

            // Re-reads the counts after correcting, so categories that are now empty become
            // disabled and the count label updates.
            this.SetCorrectControls();

            // Runs after SetCorrectControls, which pre-checks the boxes of categories that still
            // have entries, so no box stays checked and btnCorrect ends up disabled. Unchecking
            // "all" first also unlocks the category boxes it had locked.
            this.ckbCorrectAll.Checked = false;
            this.ckbCorrectAutorun.Checked = false;
            this.ckbCorrectDisabledElements.Checked = false;
            this.ckbCorrectDocumentRecovery.Checked = false;
        }

        /// <summary>
        /// Shared by all four radio buttons; a sender that is not a RadioButton reaches SetSecurity
        /// as null.
        /// </summary>
        private void SetSecurity(object sender, EventArgs e)
        {
            this.SetSecurity(sender as RadioButton);
        }

        /// <summary>
        /// Reads only the first selected row. Clearing the selection disables and clears the path
        /// editor; a new selection loads that row's Folder title and path into it.
        /// </summary>
        private void DefaultFolders_SelectedIndexChanged(Object sender, EventArgs e)
        {
            if (this.lvwDefaultFolders.SelectedItems.Count < 1)
            {
                this.EnableFolderControls(false);
                return;
            }

            this.EnableFolderControls(true);
            Folder fo = this.lvwDefaultFolders.SelectedItems[0].Tag as Folder;
            this.lblFolderTitle.Text = fo.Title;
            this.txtFolderPath.Text = fo.FolderPath;
        }

        /// <summary>
        /// Also wired to the list's DoubleClick. The dialog opens at the current path text, and
        /// only an OK result writes the chosen folder back; nothing is stored until Apply.
        /// </summary>
        private void FolderChange_Click(Object sender, EventArgs e)
        {
            String s;
            if (this.FolderBrowse(this.txtFolderPath.Text, out s) == DialogResult.OK)
            {
                this.txtFolderPath.Text = s;
            }
        }

        /// <summary>
        /// Hands the selected row's Folder and the path box to the base ChangeStandardFolder, then
        /// rebuilds the list so it shows the stored path.
        /// </summary>
        private void FolderApply_Click(Object sender, EventArgs e)
        {
            if (this.lvwDefaultFolders.SelectedItems.Count < 1)
            {
                this.EnableFolderControls(false);
                return;
            }
            this.EnableFolderControls(true);
            this.ChangeStandardFolder(this.lvwDefaultFolders.SelectedItems[0].Tag as Folder, this.txtFolderPath);

            this.SetFolderControls();
        }

        /// <summary>
        /// Disabling also clears the path and title, so no stale values remain once the selection
        /// is gone.
        /// </summary>
        private void EnableFolderControls(Boolean enable)
        {
            if (!enable)
            {
                this.txtFolderPath.Text = null;
                this.lblFolderTitle.Text = null;
            }
            this.txtFolderPath.Enabled = enable;
            this.btnFolderChange.Enabled = enable;
            this.btnFolderApply.Enabled = enable;
            this.mnuFolderRemove.Enabled = enable;
        }

        /// <summary>
        /// Rebuilds the list only when the base RemoveStandardFolder reports success.
        /// </summary>
        private void FolderRemove_Click(Object sender, EventArgs e)
        {
            if (this.lvwDefaultFolders.SelectedItems.Count < 1)
            {
                return;
            }

            if (this.RemoveStandardFolder(this.lvwDefaultFolders.SelectedItems[0].Tag as Folder))
            {
                this.SetFolderControls();
            }
        }

        /// <summary>
        /// Add-ins of type Unknown, or rows without an Addin in Tag, cannot be edited; any other
        /// add-in shows its name and the LoadBehavior matching its stored value.
        /// </summary>
        private void Addins_SelectedIndexChanged(Object sender, EventArgs e)
        {
            if (this.lvwAddins.SelectedItems.Count < 1)
            {
                this.EnableAddinEditControls(false);
                return;
            }

            Addin a = this.lvwAddins.SelectedItems[0].Tag as Addin;
            if (a == null || a.Addintype == AddinTypes.Unknown)
            {
                this.EnableAddinEditControls(false);
                return;
            }

            this.EnableAddinEditControls(true);
            this.lblAddinTitleName.Text = a.FriendlyName;
            this.cboLoadBehavior.SelectedItem = LoadBehavior.Find(a.LoadBehavior);
        }

        /// <summary>
        /// Stores the combo box's load behaviour on the selected add-in, saves it, then rebuilds
        /// the list so the load-behaviour column shows the saved value.
        /// </summary>
        private void AddinChange_Click(Object sender, EventArgs e)
        {
            if (this.lvwAddins.SelectedItems.Count < 1)
            {
                return;
            }
            Addin a = this.lvwAddins.SelectedItems[0].Tag as Addin;
            if (a == null)
            {
                return;
            }
            a.LoadBehavior = LoadBehavior.Find(this.cboLoadBehavior.SelectedValue as LoadBehavior);
            a.Save();
            this.SetAddinsControls();
        }

        /// <summary>
        /// Keeps the combo box, Apply button and Remove menu item in step with whether an editable
        /// add-in is selected.
        /// </summary>
        private void EnableAddinEditControls(Boolean enable)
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
        /// Removes the selected add-in through the Addin object and rebuilds the list; nothing
        /// happens when no row is selected.
        /// </summary>
        private void AddinsRemove_Click(Object sender, EventArgs e)
        {
            if (this.lvwAddins.SelectedItems.Count < 1)
            {
                return;
            }

            Addin a = this.lvwAddins.SelectedItems[0].Tag as Addin;
            if (a == null)
            {
                return;
            }
            a.Remove();
            this.SetAddinsControls();
        }


        /// <summary>
        /// All three lists send column clicks here, and the base class does the sorting.
        /// </summary>
        public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            base.GeneralListView_ColumnClick(sender, e);
        }

        /// <summary>
        /// Disposing components also disposes the timer and context menus it owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrStart = new System.Windows.Forms.Timer(this.components);
            this.borderPanel1 = new Evrefen.Controls.BorderPanel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabRepair = new RibbonTab();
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
            this.ckbRepairOptions = new System.Windows.Forms.CheckBox();
            this.btnQuickRepair = new Evrefen.Controls.GlassButton();
            this.tabAddins = new RibbonTab();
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
            this.tabFolder = new RibbonTab();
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
            this.tabSecurity = new RibbonTab();
            this.btnDefault = new Evrefen.Controls.GlassButton();
            this.ckbTrustVBProjects = new System.Windows.Forms.CheckBox();
            this.ckbTrustAddins = new System.Windows.Forms.CheckBox();
            this.rdoLow = new System.Windows.Forms.RadioButton();
            this.rdoMiddle = new System.Windows.Forms.RadioButton();
            this.rdoHigh = new System.Windows.Forms.RadioButton();
            this.rdoVeryHigh = new System.Windows.Forms.RadioButton();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.borderPanel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabRepair.SuspendLayout();
            this.cmnDisabledItems.SuspendLayout();
            this.tabAddins.SuspendLayout();
            this.cmnAddins.SuspendLayout();
            this.tabFolder.SuspendLayout();
            this.cmnFolders.SuspendLayout();
            this.tabSecurity.SuspendLayout();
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
            this.tabControl1.Controls.Add(this.tabSecurity);
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(0, 10);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(710, 394);
            this.tabControl1.TabIndex = 54;
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.TabControl1_Selected);
            this.tabControl1.KeyDown += new KeyEventHandler(TabControl1_KeyDown);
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
            this.tabRepair.Controls.Add(this.ckbRepairOptions);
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
            this.btnCorrect.Click += new EventHandler(this.Correct_Click);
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
            this.btnRepairWithInstaller.Click += new EventHandler(this.RepairWithInstaller_Click);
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
            this.lvwDisabledItems.ColumnClick += new ColumnClickEventHandler(GeneralListView_ColumnClick);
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
            this.cmnDisabledItems.Size = new System.Drawing.Size(136, 26);
            // 
            // mnuRefreshDisabledItems
            // 
            this.mnuRefreshDisabledItems.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
            this.mnuRefreshDisabledItems.Name = "mnuRefreshDisabledItems";
            this.mnuRefreshDisabledItems.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuRefreshDisabledItems.Size = new System.Drawing.Size(135, 22);
            this.mnuRefreshDisabledItems.Text = "Refresh";
            this.mnuRefreshDisabledItems.Click += new EventHandler(this.RefreshDisabledItems_Click);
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
            this.ckbCorrectAll.Click += new EventHandler(this.CorrectCheckboxes_CheckedChanged);
            this.ckbCorrectAll.CheckedChanged += new EventHandler(this.CorrectAll_CheckedChanged);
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
            this.ckbCorrectDocumentRecovery.CheckedChanged += new EventHandler(this.CorrectCheckboxes_CheckedChanged);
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
            this.ckbCorrectAutorun.CheckedChanged += new EventHandler(this.CorrectCheckboxes_CheckedChanged);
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
            this.ckbCorrectDisabledElements.CheckedChanged += new EventHandler(this.CorrectCheckboxes_CheckedChanged);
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
            this.ckbRepairFactory.Click += new EventHandler(this.RepairCheckboxes_Click);
            this.ckbRepairFactory.CheckedChanged += new EventHandler(this.RepairFactory_CheckedChanged);
            // 
            // ckbRepairOptions
            // 
            this.ckbRepairOptions.AutoSize = true;
            this.ckbRepairOptions.Location = new System.Drawing.Point(14, 39);
            this.ckbRepairOptions.Name = "ckbRepairOptions";
            this.ckbRepairOptions.Size = new System.Drawing.Size(155, 17);
            this.ckbRepairOptions.TabIndex = 24;
            this.ckbRepairOptions.Text = "Einstellungen zurücksetzen";
            this.ckbRepairOptions.UseVisualStyleBackColor = true;
            this.ckbRepairOptions.Click += new EventHandler(this.RepairCheckboxes_Click);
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
            this.btnQuickRepair.Click += new EventHandler(this.QuickRepair_Click);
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
            this.btnAddinChange.Click += new EventHandler(this.AddinChange_Click);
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
            this.lvwAddins.SelectedIndexChanged += new EventHandler(this.Addins_SelectedIndexChanged);
            this.lvwAddins.ColumnClick += new ColumnClickEventHandler(GeneralListView_ColumnClick);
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
            this.cmnAddins.Size = new System.Drawing.Size(178, 48);
            // 
            // mnuAddinsRemove
            // 
            this.mnuAddinsRemove.Enabled = false;
            this.mnuAddinsRemove.Image = global::Evrefen.SystemControl.Properties.Resources.delete_16;
            this.mnuAddinsRemove.Name = "mnuAddinsRemove";
            this.mnuAddinsRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuAddinsRemove.Size = new System.Drawing.Size(177, 22);
            this.mnuAddinsRemove.Text = "Remove entry";
            this.mnuAddinsRemove.Click += new EventHandler(this.AddinsRemove_Click);
            // 
            // mnuRefreshAddins
            // 
            this.mnuRefreshAddins.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
            this.mnuRefreshAddins.Name = "mnuRefreshAddins";
            this.mnuRefreshAddins.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuRefreshAddins.Size = new System.Drawing.Size(177, 22);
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
            this.btnFolderApply.Click += new EventHandler(this.FolderApply_Click);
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
            this.btnFolderChange.Click += new EventHandler(this.FolderChange_Click);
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
            this.lvwDefaultFolders.SelectedIndexChanged += new EventHandler(this.DefaultFolders_SelectedIndexChanged);
            this.lvwDefaultFolders.DoubleClick += new EventHandler(this.FolderChange_Click);
            this.lvwDefaultFolders.ColumnClick += new ColumnClickEventHandler(GeneralListView_ColumnClick);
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
            this.mnuFolderRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuFolderRemove.Size = new System.Drawing.Size(177, 22);
            this.mnuFolderRemove.Text = "Remove entry";
            this.mnuFolderRemove.Click += new EventHandler(this.FolderRemove_Click);
            // 
            // mnuRefreshFolders
            // 
            this.mnuRefreshFolders.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
            this.mnuRefreshFolders.Name = "mnuRefreshFolders";
            this.mnuRefreshFolders.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuRefreshFolders.Size = new System.Drawing.Size(177, 22);
            this.mnuRefreshFolders.Text = "Refresh";
            this.mnuRefreshFolders.Click += new EventHandler(this.RefreshFolders_Click);
            // 
            // tabSecurity
            // 
            this.tabSecurity.Controls.Add(this.btnDefault);
            this.tabSecurity.Controls.Add(this.ckbTrustVBProjects);
            this.tabSecurity.Controls.Add(this.ckbTrustAddins);
            this.tabSecurity.Controls.Add(this.rdoLow);
            this.tabSecurity.Controls.Add(this.rdoMiddle);
            this.tabSecurity.Controls.Add(this.rdoHigh);
            this.tabSecurity.Controls.Add(this.rdoVeryHigh);
            this.tabSecurity.Location = new System.Drawing.Point(4, 22);
            this.tabSecurity.Name = "tabSecurity";
            this.tabSecurity.Padding = new System.Windows.Forms.Padding(3);
            this.tabSecurity.Size = new System.Drawing.Size(702, 368);
            this.tabSecurity.TabIndex = 4;
            this.tabSecurity.Text = "Security";
            this.tabSecurity.UseVisualStyleBackColor = true;
            // 
            // btnDefault
            // 
            this.btnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDefault.AnimateGlow = true;
            this.btnDefault.Location = new System.Drawing.Point(534, 14);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(154, 36);
            this.btnDefault.TabIndex = 14;
            this.btnDefault.Text = "Default settings";
            this.btnDefault.Click += new EventHandler(this.Default_Click);
            // 
            // ckbTrustVBProjects
            // 
            this.ckbTrustVBProjects.AutoSize = true;
            this.ckbTrustVBProjects.Location = new System.Drawing.Point(15, 98);
            this.ckbTrustVBProjects.Name = "ckbTrustVBProjects";
            this.ckbTrustVBProjects.Size = new System.Drawing.Size(224, 17);
            this.ckbTrustVBProjects.TabIndex = 12;
            this.ckbTrustVBProjects.Text = "Zugriff auf Visual-Basic-Projekte vertrauen";
            this.ckbTrustVBProjects.UseVisualStyleBackColor = true;
            this.ckbTrustVBProjects.Click += new EventHandler(this.TrustVBProjects_Click);
            // 
            // ckbTrustAddins
            // 
            this.ckbTrustAddins.AutoSize = true;
            this.ckbTrustAddins.Location = new System.Drawing.Point(15, 74);
            this.ckbTrustAddins.Name = "ckbTrustAddins";
            this.ckbTrustAddins.Size = new System.Drawing.Size(228, 17);
            this.ckbTrustAddins.TabIndex = 11;
            this.ckbTrustAddins.Text = "Installierten Addins und Verlagen vertrauen";
            this.ckbTrustAddins.UseVisualStyleBackColor = true;
            this.ckbTrustAddins.Click += new EventHandler(this.TrustAddins_Click);
            // 
            // rdoLow
            // 
            this.rdoLow.AutoSize = true;
            this.rdoLow.Location = new System.Drawing.Point(135, 37);
            this.rdoLow.Name = "rdoLow";
            this.rdoLow.Size = new System.Drawing.Size(58, 17);
            this.rdoLow.TabIndex = 10;
            this.rdoLow.Text = "Niedrig";
            this.rdoLow.UseVisualStyleBackColor = true;
            this.rdoLow.Click += new EventHandler(this.SetSecurity);
            // 
            // rdoMiddle
            // 
            this.rdoMiddle.AutoSize = true;
            this.rdoMiddle.Location = new System.Drawing.Point(15, 37);
            this.rdoMiddle.Name = "rdoMiddle";
            this.rdoMiddle.Size = new System.Drawing.Size(50, 17);
            this.rdoMiddle.TabIndex = 9;
            this.rdoMiddle.Text = "Mittel";
            this.rdoMiddle.UseVisualStyleBackColor = true;
            this.rdoMiddle.Click += new EventHandler(this.SetSecurity);
            // 
            // rdoHigh
            // 
            this.rdoHigh.AutoSize = true;
            this.rdoHigh.Location = new System.Drawing.Point(135, 13);
            this.rdoHigh.Name = "rdoHigh";
            this.rdoHigh.Size = new System.Drawing.Size(51, 17);
            this.rdoHigh.TabIndex = 8;
            this.rdoHigh.Text = "Hoch";
            this.rdoHigh.UseVisualStyleBackColor = true;
            this.rdoHigh.Click += new EventHandler(this.SetSecurity);
            // 
            // rdoVeryHigh
            // 
            this.rdoVeryHigh.AutoSize = true;
            this.rdoVeryHigh.Checked = true;
            this.rdoVeryHigh.Location = new System.Drawing.Point(15, 13);
            this.rdoVeryHigh.Name = "rdoVeryHigh";
            this.rdoVeryHigh.Size = new System.Drawing.Size(74, 17);
            this.rdoVeryHigh.TabIndex = 7;
            this.rdoVeryHigh.TabStop = true;
            this.rdoVeryHigh.Text = "Sehr hoch";
            this.rdoVeryHigh.UseVisualStyleBackColor = true;
            this.rdoVeryHigh.Click += new EventHandler(this.SetSecurity);
            // 
            // PublisherControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.borderPanel1);
            this.Name = "PublisherControl";
            this.Load += new EventHandler(this.PublisherControl_Load);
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
            this.tabSecurity.ResumeLayout(false);
            this.tabSecurity.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Created in InitializeComponent and owned by components.
        /// </summary>
        private System.Windows.Forms.Timer tmrStart;
        private BorderPanel borderPanel1;
        private FolderBrowserDialog folderBrowserDialog1;
        private TabControl tabControl1;
        /// <summary>
        /// The four tabs are compared by reference in the Selected and KeyDown handlers to decide
        /// which tab to rebuild.
        /// </summary>
        private RibbonTab tabRepair;
        private RibbonTab tabFolder;
        private Label lblTitle;
        private GlassButton btnFolderApply;
        private GlassButton btnFolderChange;
        private TextBox txtFolderPath;
        private Label lblFolderTitle;
        /// <summary>
        /// Each row's Tag holds the Folder it shows; the selection, apply and remove handlers read
        /// it back from there.
        /// </summary>
        private ListView lvwDefaultFolders;
        private ColumnHeader colFolderDescription;
        private ColumnHeader colFolderPath;
        private RibbonTab tabSecurity;
        private GlassButton btnQuickRepair;
        private RibbonTab tabAddins;
        private Label lblTitleAddins;
        private Label lblAddinTitleName;
        /// <summary>
        /// Bound to the frame's LoadBehaviorList in SetDefaultTexts; its selection is what
        /// AddinChange_Click saves.
        /// </summary>
        private ComboBox cboLoadBehavior;
        /// <summary>
        /// Each row's Tag holds its Addin, which the edit and remove handlers use directly.
        /// </summary>
        private ListView lvwAddins;
        private ColumnHeader colAddinsTitle;
        private ColumnHeader colAddinsDescription;
        private ColumnHeader colAddinsLoadBehavior;
        private ColumnHeader colAddinsFileName;
        private ColumnHeader colAddinsType;
        private GlassButton btnAddinChange;
        private CheckBox ckbTrustVBProjects;
        private CheckBox ckbTrustAddins;
        /// <summary>
        /// The four level buttons share the SetSecurity click handler and carry their level in Tag.
        /// </summary>
        private RadioButton rdoLow;
        private RadioButton rdoMiddle;
        private RadioButton rdoHigh;
        private RadioButton rdoVeryHigh;
        /// <summary>
        /// Rows are grouped by category; it is hidden when the component cannot correct disabled
        /// items.
        /// </summary>
        private ListView lvwDisabledItems;
        private ColumnHeader colDisabledItemID;
        private ColumnHeader colDisabledFileName;
        /// <summary>
        /// Turns red when any disabled items exist; GetDisabledItemList sets its text.
        /// </summary>
        private Label lblDisabledItemsCount;
        private CheckBox ckbRepairWithInstallerInclUser;
        /// <summary>
        /// Its Click updates btnCorrect, and its CheckedChanged pushes its state into the category
        /// boxes.
        /// </summary>
        private CheckBox ckbCorrectAll;
        private CheckBox ckbCorrectDocumentRecovery;
        private CheckBox ckbCorrectAutorun;
        private CheckBox ckbCorrectDisabledElements;
        /// <summary>
        /// Both its Click (button state) and CheckedChanged (options mirroring) handlers are
        /// attached.
        /// </summary>
        private CheckBox ckbRepairFactory;
        private CheckBox ckbRepairOptions;
        private GlassButton btnCorrect;
        private GlassButton btnRepairWithInstaller;
        private Divider divider2;
        private Divider divider1;
        private GlassButton btnDefault;
        private ContextMenuStrip cmnDisabledItems;
        private ToolStripMenuItem mnuRefreshDisabledItems;
        private ContextMenuStrip cmnAddins;
        private ToolStripMenuItem mnuRefreshAddins;
        private ContextMenuStrip cmnFolders;
        private ToolStripMenuItem mnuRefreshFolders;
        private Label lblCorrectDescription;
        /// <summary>
        /// Shares the Delete shortcut with mnuFolderRemove; each is enabled only while its list has
        /// an editable selection.
        /// </summary>
        private ToolStripMenuItem mnuAddinsRemove;
        private ToolStripMenuItem mnuFolderRemove;

    }
}
