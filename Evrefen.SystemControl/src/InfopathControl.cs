/*
 * Runs the Repair tab of a control bound to the Infopath product. It shows or hides the repair and
 * correction controls according to what the component reports it supports, and it lists the
 * component's disabled items grouped by kind. Checkbox events keep Quick repair and Correct
 * enabled only while a matching option is ticked. A culture change re-reads every caption from the
 * string resources and then re-runs the tab-selection handler. F5 and the Refresh menu call
 * GetDisabledItemList directly, while Load and tab selection reach it only when correction is
 * supported.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;
using static Evrefen.Office.Data.DisabledElements;
using Evrefen.Office;
using System.Threading;
using Evrefen.SystemControl.Controls;
using Evrefen.Controls.Ribbon;
using Evrefen.SysBackup;
using Evrefen.Controls.Forms;

namespace Evrefen.SystemControl
{
    public partial class InfopathControl : OfficeBaseControl
    {

        public InfopathControl(IFrame frame)
            : base(frame, OfficeProducts.Infopath)
        {

            Frame.CultureChanged += new EventHandler(SetDefaultTexts);
            ThemeManager.SchemeChanged += new EventHandler(ThemeManager_SchemeChanged);

            InitializeComponent();

            // The sorter from the base class can be assigned only here, because the list view
            // exists only after InitializeComponent.
            lvwDisabledItems.ListViewItemSorter = ListViewSorter;

            // Passing null EventArgs applies the captions only. The language switch and the tab
            // rebuild run just for real CultureChanged events.
            SetDefaultTexts(null, null);

        }

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = Resources.strings.FolderBrowseDescription;

            btnQuickRepair.Text = Resources.strings.QuickRepair;
            btnRepairWithInstaller.Text = Resources.strings.RepairWithInstaller;
            btnCorrect.Text = Resources.strings.Correct;

            ckbRepairFactory.Text = Resources.strings.ckbRepairFactory;
            ckbRepairWithInstallerInclUser.Text = Resources.strings.ckbRepairWithInstallerInclUser;

            ckbCorrectDisabledElements.Text = Resources.strings.ckbCorrectDisabledElements;
            ckbCorrectAutorun.Text = Resources.strings.ckbCorrectAutorun;
            ckbCorrectDocumentRecovery.Text = Resources.strings.ckbCorrectRestoreDocuments;
            ckbCorrectAll.Text = Resources.strings.ckbCorrectAll;
            this.lblCorrectDescription.Text = Resources.strings.CorrectDescription;

            this.tabRepair.Text = Resources.strings.TabRepair;

            colDisabledItemID.Text = Resources.strings.ID;
            colDisabledFileName.Text = Resources.strings.FileName;


            if (e != null)
            {
                OfficeComponent.ChangeApplicationLanguage(Thread.CurrentThread.CurrentUICulture);

                // Re-runs the handler for the current tab, so the Repair tab's visibility and its
                // disabled-item list are rebuilt in the new language.
                TabControl1_Selected(sender, new TabControlEventArgs(tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
            }
        }
        

        #region Control events
        private void InfopathControl_Load(object sender, EventArgs e)
        {
            SetStartControls();

            // Calls the base class's running-state handler and the theme handler directly, so the
            // control starts in step with both before any event fires.
            Officecomponent_RunningChanged(sender, e);
            ThemeManager_SchemeChanged(sender, e);

        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            this.BackColor = ThemeManager.ColorSettings.ClientBackColor;
            // The border panel copies the control's new back colour, so the two always match.
            borderPanel1.BackColor = this.BackColor;
        }

        /// <summary>
        /// Ticking "all" ticks and locks each category checkbox that has entries, and unticking
        /// releases them. Categories with a zero count stay as GetDisabledItemList left them.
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
        

        private void Default_Click(object sender, EventArgs e)
        {
            Evrefen.Office.Data.Security.SetStandard(OfficeComponent);
            OfficeComponent.Reload();
        }

       
        #endregion


        /// <summary>
        /// Only the Repair tab triggers a rebuild, and it runs in the same order as at Load: repair
        /// controls first, then correction controls.
        /// </summary>
        private void TabControl1_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == tabRepair)
            {
                SetRepairControls();
                SetCorrectControls();
            }
        }


        private void TabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F5)
                return;

            // F5 rebuilds the list from the current component data. Unlike the Refresh menu item,
            // it does not call Reload first.
            if (tabControl1.SelectedTab == tabRepair)
            {
                GetDisabledItemList();
            }

        }

        private void RefreshDisabledItems_Click(object sender, EventArgs e)
        {
            OfficeComponent.Reload();
            GetDisabledItemList();
       }



        #region Repair

        private void RepairCheckboxes_Click(object sender, EventArgs e)
        {
            btnQuickRepair.Enabled = ckbRepairFactory.Checked;
        }

        /// <summary>
        /// Correct is enabled while any of the four checkboxes is ticked. For example, Autorun
        /// ticked alone enables it.
        /// </summary>
        private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
        {
            btnCorrect.Enabled = ckbCorrectAll.Checked || ckbCorrectAutorun.Checked || ckbCorrectDisabledElements.Checked || ckbCorrectDocumentRecovery.Checked;
        }

 


        private void SetStartControls()
        {
            SetRepairControls();
            SetCorrectControls();
        }

        private void SetRepairControls()
        {
            // The factory-reset checkbox follows the component's repair flag. The installer
            // button, its user-settings checkbox and divider1 are shown together only when
            // installer repair is supported.
            ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;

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
            lblCorrectDescription.Visible = OfficeComponent.Supports.CorrectingDisabledItems;

            // When correction is unsupported, the controls are hidden and the list is left
            // untouched.
            if (!OfficeComponent.Supports.CorrectingDisabledItems)
                return;

            GetDisabledItemList();
        }

        private void GetDisabledItemList()
        {
           


            // Each category checkbox is both enabled and ticked exactly when its counter is
            // positive, so a refresh pre-selects every non-empty category. Where the value
            // changes, this raises CorrectCheckboxes_CheckedChanged, which updates Correct.
            ckbCorrectDisabledElements.Enabled = ckbCorrectDisabledElements.Checked = CountOfDisabledItems > 0;

            ckbCorrectDocumentRecovery.Enabled = ckbCorrectDocumentRecovery.Checked = CountOfDocumentRecoveryItems > 0;

            ckbCorrectAutorun.Enabled = ckbCorrectAutorun.Checked = CountOfStartupItemsItems > 0;

            string displayText = Resources.strings.DisabledItemFound;

            // The singular text is used only for exactly one item. For example, 0 gives "0" plus
            // the plural text, 1 gives the singular and 3 gives the plural.
            if (SumOfDisabledItems == 0 || SumOfDisabledItems > 1)
            {
                displayText = Resources.strings.DisabledItemsFound;
            }
            lblDisabledItemsCount.Text = string.Format("{0} {1}", SumOfDisabledItems, displayText);


            // The list is cleared before refilling so that repeated refreshes do not duplicate
            // rows.
            lvwDisabledItems.Items.Clear();

            if (SumOfDisabledItems > 0)
            {
                lblDisabledItemsCount.ForeColor = Color.Red;
                // The groups are filled in a fixed order: disabled elements, recoverable
                // documents, then startup items. Each group is labelled with its checkbox caption.
                AddDisabledListView(((OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas), Resources.strings.ckbCorrectDisabledElements);
                AddDisabledListView(((OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas), Resources.strings.ckbCorrectRestoreDocuments);
                AddDisabledListView(((OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas), Resources.strings.ckbCorrectAutorun);
            }
            else
            {
                // With nothing to correct, the "all" checkbox is disabled.
                ckbCorrectAll.Enabled = false;
            }
        }

        /// <summary>
        /// Adds one row per non-null entry, with the ID in the first column and the file name in
        /// the second. The ItemData is kept in Tag, and the row is placed in the group named
        /// groupName.
        /// </summary>
        private void AddDisabledListView(ItemData[] itms, string groupName)
        {
            ListViewItem lvwItem;
            foreach (ItemData itm in itms)
            {
                if (itm != null)
                {
                    lvwItem = new ListViewItem();
                    lvwItem.Tag = itm;
                    lvwItem.Text = itm.ID;
                    lvwItem.SubItems.Add(itm.FileName);
                    lvwItem.Group = GetListViewGroup(lvwDisabledItems, groupName);
                    lvwDisabledItems.Items.Add(lvwItem);
                }
            }
        }

        /// <summary>
        /// Builds the repair options from the factory checkbox, runs the base QuickRepair, and then
        /// unticks the checkbox.
        /// </summary>
        private void QuickRepair_Click(object sender, EventArgs e)
        {
            RepairOptions options = new RepairOptions();
            options.FactorySettings = ckbRepairFactory.Checked;
            QuickRepair(options);
            ckbRepairFactory.Checked = false;
        }

        private void RepairWithInstaller_Click(object sender, EventArgs e)
        {
            // The user-settings checkbox decides whether installer repair also covers user
            // settings.
            RepairWithInstaller(ckbRepairWithInstallerInclUser.Checked);
        }

        /// <summary>
        /// Copies the three category choices onto the component's DisabledItems object, then hands
        /// that same object to CorrectionDisabledItems.
        /// </summary>
        private void Correct_Click(object sender, EventArgs e)
        {
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItems = ckbCorrectDisabledElements.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecovery = ckbCorrectDocumentRecovery.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItems = ckbCorrectAutorun.Checked;

            CorrectionDisabledItems((OfficeComponent as IDisabledElementsSupport).DisabledItems);

            // Rebuilds the visibility, the counts and the list from the component after the
            // correction.
            SetCorrectControls();

            // The checkboxes are cleared after the rebuild, so this overrides the ticks
            // GetDisabledItemList gave to categories that are still non-empty.
            ckbCorrectAll.Checked = false;
            ckbCorrectAutorun.Checked = false;
            ckbCorrectDisabledElements.Checked = false;
            ckbCorrectDocumentRecovery.Checked = false;
        }


        #endregion

        /// <summary>
        /// Forwards unchanged to the base handler. The designer wires this handler to the list
        /// view's column clicks.
        /// </summary>
        public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            base.GeneralListView_ColumnClick(sender, e);
        }

    }
}
