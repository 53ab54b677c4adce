/*
 * Reads and edits shared settings of the office component held by the base control, on three
 * pages: a quick repair page with general options, a default folder list, and ActiveX options. On
 * Load the texts are set and the general settings are read while _isLoading blocks write-back.
 * After that, each tab selection refills its page from the component. Click handlers write user
 * changes straight to CommonSettings and skip the write when it is null, while CheckedChanged
 * handlers only change enabled states. The frame's CultureChanged event runs SetDefaultTexts
 * again, which rebinds the animation list and reloads the visible page.
 */
using System;
using System.Drawing;
using Evrefen.Controls.Extenders;
using Evrefen.OfficeCleanUP.Resources;
using Evrefen.Common;
using Evrefen.Office;
using Evrefen.Office.Data;
using System.ComponentModel;
using System.Collections.Generic;
using Evrefen.Web.Service.Contracts;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using TextBox = System.Windows.Forms.TextBox;
using Form = System.Windows.Forms.Form;
using Label = System.Windows.Forms.Label;
using CheckBox = System.Windows.Forms.CheckBox;
using Button = System.Windows.Forms.Button;

namespace Evrefen.OfficeCleanUP.Controls
{
    /// <summary>
    /// Office Control
    /// </summary>
    public class OfficeControl : BaseControl
    {
        #region Constructor

        /// <summary>
        /// The base receives the frame and the product kind. OfficeComponent, ListViewSorter,
        /// QuickRepair, FolderBrowse and ChangeStandardFolder are not declared in this class, so
        /// the calls below reach them through the base control.
        /// </summary>
        public OfficeControl(IFrame frame)
            : base(frame, OfficeProducts.Office)
        {
            Frame.CultureChanged += SetDefaultTexts;
            // Creates the child controls and wires their events, so nothing that reads or writes
            // those controls can run before this call.
            InitializeComponent();
            // Column clicks on the folder list are sorted by the shared sorter from the base
            // control, so it must be assigned before any items are added.
            lvwDefaultFolders.ListViewItemSorter = ListViewSorter;
        }

        #endregion

        #region FormEvents

        /// <summary>
        /// Order matters here: the combo box must be bound by SetDefaultTexts before
        /// SetConfigControls selects the stored animation in it.
        /// </summary>
        private void OfficeControl_Load(object sender, EventArgs e)
        {
            // Below major version 12 the ActiveX tab is removed entirely; SetActiveXControls keeps
            // its own version check for the case where it is still reached.
            if (OfficeComponent.Version.Major < 12)
            {
                // Once the page is removed it is no longer in the tab strip, so neither a user
                // click nor the call in SetDefaultTexts can select it.
                tabControl1.TabPages.Remove(tabActiveX);
            }
            // The flag stops MenuAnimation_SelectedIndexChanged from writing back to the settings
            // while the combo box is filled and its selection is restored from the stored value.
            _isLoading = true;
            SetDefaultTexts(null, null);
            // Fills only the repair page, which is the first tab; the folder and ActiveX pages are
            // filled when they are selected.
            SetConfigControls();
            _isLoading = false;

        }

        #endregion

        #region Localisation

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            // Every caption comes from the strings resource for the current UI culture, replacing
            // the fixed texts set in InitializeComponent.
            ckbRepairAll.Text = strings.RepairAllOffice;
            ckbRepairOfficeSettings.Text = strings.RepairOfficeSettings;
            btnQuickRepair.Text = strings.QuickRepair;
            tabRepair.Text = strings.TabRepair;
            tabFolder.Text = strings.TabFolder;
            tabActiveX.Text = strings.TabActiveX;
            ckbMenuAlwaysExpanded.Text = strings.MenuAlwaysExpanded;
            ckbMenuAfterTime.Text = strings.MenuAfterTime;
            lblCTFMonDesc.Text = strings.CTFMonDesc;
            btnCTFMonEnable.Text = strings.Activate;
            btnCTFMonDisable.Text = strings.Deactivate;
            btnApply.Text = strings.Apply;
            lblMenuAnimation.Text = strings.MenuAnimation;
            colFolderDescription.Text = strings.Description;
            colFolderPath.Text = strings.Folder;
            lblTitle.Text = strings.TitleEndWithDot;
            rdoActivateAllControlsWithoutConstrains.Text = strings.ActivateAllControlsWithoutConstrains;
            rdoDisableAllControlsWithoutNotice.Text = strings.DisableAllControlsWithoutNotice;
            rdoPromptBeforeActivateControls.Text = strings.PromptBeforeActivateControls;
            rdoPromptBeforeActivateUFIControls.Text = strings.PromptBeforeActivateUFICntrols;
            ckbSecuredMode.Text = strings.SecuredMode;
            ckbLargeSymbols.Text = strings.LargeSymbols;
            // A label whose text is empty or null is set to null again, so it stays blank after a
            // language change.
            if( string.IsNullOrEmpty( lblFolderTitle.Text))
            {
                lblFolderTitle.Text = null;
            }
            NamedMenuAnimation.CultureChanged();
            // The list is rebound after CultureChanged so the display names come from the new
            // culture.
            bool wasLoading = _isLoading;
            // The old value is saved and restored rather than cleared, so during Load the flag
            // stays set until the caller clears it after SetConfigControls.
            _isLoading = true;
            // A new DataSource can move the selection and raise SelectedIndexChanged, which the
            // flag turns into a no-op. The stored animation is selected again only through
            // SetConfigControls.
            cboMenuAnimation.DataSource = NamedMenuAnimation.MenuAnimationList;
            cboMenuAnimation.DisplayMember = "Name";
            _isLoading = wasLoading;
            // Refreshes the state that depends on whether the office application is running, using
            // the same sender and arguments.
            Officecomponent_RunningChanged(sender, e);
            // A null EventArgs marks the first call from Load; only a real culture change pushes
            // the new UI culture to the office component and reloads the page that is currently
            // shown.
            if (null != e)
            {
                OfficeComponent.ChangeApplicationLanguage( System.Threading.Thread.CurrentThread.CurrentUICulture);
                // Re-running the tab handler refills the visible page, so values shown in the old
                // language are read again after the language switch.
                this.TabControl1_Selected(sender, new TabControlEventArgs(tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
            }
        }

        #endregion


        #region main level

        /// <summary>
        /// Bound to the context menu entry with the Delete shortcut. That entry starts disabled,
        /// and EnableFolderControls enables it only while a row is selected.
        /// </summary>
        private void FolderRemove_Click(object sender, EventArgs e)
        {
            // With nothing selected there is nothing to remove; only the first selected item is
            // ever used.
            if( 1 > lvwDefaultFolders.SelectedItems.Count)
            {
                return;
            }
            // A tag that is not a Folder becomes null through the as cast, and the click then does
            // nothing.
            Folder folder = lvwDefaultFolders.SelectedItems[0].Tag as Folder;
            if( null!= folder)
            {
                // The folder entry is removed from the settings first, and the list is then
                // rebuilt from the component, so the view never keeps a stale row.
                folder.Remove();
                SetFolderControls();
            }

        }

        /// <summary>
        /// Bound to the context menu's Refresh entry and its F5 shortcut.
        /// </summary>
        private void RefreshFolders_Click(object sender, EventArgs e)
        {
            // Reloading the component discards cached folder values, so the list shows what is
            // currently stored.
            OfficeComponent.Reload();
            SetFolderControls();
        }

        private void RepairAll_CheckedChanged(object sender, EventArgs e)
        {
            // "Repair all" includes the suite-wide settings, so that box is forced on and locked
            // while "Repair all" is checked.
            ckbRepairOfficeSettings.Enabled = !ckbRepairAll.Checked;
            // Example: checking "Repair all" checks and disables the settings box and enables the
            // button. Unchecking it clears the settings box, enables it again, and disables the
            // button once no box is checked.
            ckbRepairOfficeSettings.Checked = ckbRepairAll.Checked;
            // Setting Checked may not raise CheckedChanged when the value is unchanged, so the
            // button state is updated directly.
            RepairOfficeSettings_CheckedChanged(sender, e);
        }

        private void RepairOfficeSettings_CheckedChanged(object sender, EventArgs e)
        {
            // Quick repair stays disabled until at least one option is chosen.
            btnQuickRepair.Enabled = ckbRepairAll.Checked || ckbRepairOfficeSettings.Checked;
        }

        #endregion

        #region configuration

        /// <summary>
        /// Reads the general settings into the controls. With no common settings every editable
        /// control is disabled, and the visibility rules for versions 14 and 8 are not applied.
        /// </summary>
        private void SetConfigControls()
        {
            // Both repair boxes follow the component's QuickRepair support. The button itself is
            // driven only by the boxes' checked state.
            ckbRepairAll.Enabled = OfficeComponent.Supports.QuickRepair;
            ckbRepairOfficeSettings.Enabled = OfficeComponent.Supports.QuickRepair;

            // This is a direct cast, so a component that does not implement IOfficeCommon throws
            // InvalidCastException here instead of giving null.
            var generalConfig = ((IOfficeCommon)OfficeComponent).CommonSettings;

            if (null == generalConfig)
            {
                // The repair boxes keep the state set above, because that state depends on
                // QuickRepair support and not on the settings object.
                ckbLargeSymbols.Enabled = false;
                ckbMenuAfterTime.Enabled = false;
                ckbMenuAlwaysExpanded.Enabled = false;
                btnCTFMonDisable.Enabled = false;
                btnCTFMonEnable.Enabled = false;
                cboMenuAnimation.Enabled = false;
                return;
            }
            // Major version 14 shows none of the menu or large icon options, and the divider
            // between the two groups is hidden with them.
            if (14 == OfficeComponent.Version.Major)
            {
                ckbLargeSymbols.Visible = false;
                ckbMenuAfterTime.Visible = false;
                ckbMenuAlwaysExpanded.Visible = false;
                cboMenuAnimation.Visible = false;
                lblMenuAnimation.Visible = false;
                divider1.Visible = false;
            }
            // Setting Checked in code raises CheckedChanged but not Click, so none of these
            // assignments writes a value back to the settings. Large symbols is read for every
            // version, including 14, where its box is hidden.
            ckbLargeSymbols.Checked = generalConfig.LargeSymbols;
            // Major version 8 hides the text input service group and the menu options, and moves
            // the large icon box up into the freed place of the first menu checkbox.
            if (8 == OfficeComponent.Version.Major)
            {
                btnCTFMonEnable.Visible = false;
                btnCTFMonDisable.Visible = false;
                lblCTFMonDesc.Visible = false;
                divider2.Visible = false;

                ckbMenuAfterTime.Visible = false;
                ckbMenuAlwaysExpanded.Visible = false;
                // The animation combo box is not hidden on this branch and still gets its
                // selection below.
                ckbLargeSymbols.Location = ckbMenuAlwaysExpanded.Location;
            }
            else
            {
                // Only the button for the opposite of the current state is enabled.
                btnCTFMonEnable.Enabled = !generalConfig.IsCTFMonActive;
                btnCTFMonDisable.Enabled = generalConfig.IsCTFMonActive;

                // "Delay before full menus" only matters while menus are not always expanded.
                ckbMenuAfterTime.Enabled = !generalConfig.AdaptiveMenu;
                // Checking ckbMenuAlwaysExpanded next raises MenuAlwaysExpanded_CheckedChanged,
                // which sets the same Enabled value as the line above.
                ckbMenuAfterTime.Checked = generalConfig.AutoExpandMenus;
                ckbMenuAlwaysExpanded.Checked = generalConfig.AdaptiveMenu;
            }
            // Find turns the stored animation value into its entry in the bound list. When
            // _isLoading is false, this selection raises MenuAnimation_SelectedIndexChanged, which
            // writes the same value back.
            cboMenuAnimation.SelectedItem = NamedMenuAnimation.Find(generalConfig.MenuAnimation);
        }

        /// <summary>
        /// Rebuilds the folder list from the component each time. When default paths cannot be
        /// configured the list stays empty and all editing controls are disabled. Null entries are
        /// skipped.
        /// </summary>
        private void SetFolderControls()
        {
            // Clearing first means repeated calls never duplicate rows; the selection is lost
            // together with the items.
            lvwDefaultFolders.Items.Clear();
            lvwDefaultFolders.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            btnFolderChange.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            txtFolderPath.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            // The apply button is enabled here even with no row selected; FolderApply_Click checks
            // the selection itself.
            btnApply.Enabled = OfficeComponent.Supports.DefaultPathConfig;
            if( !OfficeComponent.Supports.DefaultPathConfig)
            {
                return;
            }
            // The cast is reached only when DefaultPathConfig is supported.
            foreach (var officeFolder in ((IFolderSupport)OfficeComponent).Folders)
            {
                if (null == officeFolder)
                {
                    continue;
                }
                ListViewItem lvi = new ListViewItem();
                lvi.Text = officeFolder.Title;
                // The Folder object is kept in Tag; the remove, select and apply handlers read it
                // back from there.
                lvi.Tag = officeFolder;
                // The path becomes the first subitem, so it appears under the second column
                // header, colFolderPath.
                lvi.SubItems.Add(officeFolder.FolderPath);
                lvwDefaultFolders.Items.Add(lvi);
            }
        }

        #endregion

        #region ActiveX

        private void SetActiveXControls()
        {

            // Below version 12 the page stays visible but read-only.
            if(12 > OfficeComponent.Version.Major)
            {
                // Only direct children of the page are disabled. These are the four radio buttons
                // and the secured mode box added in InitializeComponent.
                foreach(Control child in this.tabActiveX.Controls)
                {
                    if( null!= child)
                    {
                        child.Enabled = false;
                    }
                }
                return;
                
            }
            // From version 12 on, the page shows the stored values. With no common settings, the
            // controls keep whatever they showed before.
            OfficeCommon config = ((IOfficeCommon)OfficeComponent).CommonSettings;
            if (null != config)
            {
                ckbSecuredMode.Checked = config.SecuredMode;
                // Any value not listed here shows as the safe-for-initialisation prompt option.
                switch (config.ActiveXControl)
                {
                    case UFIControlSettings.ActivateAllControlsWithoutConstrains:
                        rdoActivateAllControlsWithoutConstrains.Checked = true;
                        break;
                    case UFIControlSettings.PromptBeforeActivateControls:
                        rdoPromptBeforeActivateControls.Checked = true;
                        break;
                    case UFIControlSettings.PromptBeforeActivateUFIControls:
                        rdoPromptBeforeActivateUFIControls.Checked = true;
                        break;
                    default:
                        rdoPromptBeforeActivateControls.Checked = true;
                        break;
                }
                // This runs after the switch. The radio buttons share one container, so a true
                // flag checks the disable option and unchecks the one chosen above. Example: a
                // level of PromptBeforeActivateUFIControls with the flag true shows only the
                // disable option as checked.
                rdoDisableAllControlsWithoutNotice.Checked = config.DisableAllControlsWithoutNotice;
            }
        }

        #endregion

        #region Repair

        private void QuickRepair_Click(object sender, EventArgs e)
        {
            // Each option maps to one checkbox. Example: with only the settings box checked,
            // OfficeAllSettings is false and OfficeCommonSettings is true.
            RepairOptions repairOptions = new RepairOptions();
            repairOptions.OfficeAllSettings = ckbRepairAll.Checked;
            repairOptions.OfficeCommonSettings = ckbRepairOfficeSettings.Checked;

            // The boxes are cleared only after this call returns.
            QuickRepair(repairOptions);
            // Both boxes are cleared after the repair, so a second click needs a new choice.
            ckbRepairAll.Checked = false;
            // If "Repair all" was checked, clearing it has already cleared this box through
            // RepairAll_CheckedChanged. Either way both boxes end up clear and btnQuickRepair ends
            // up disabled.
            ckbRepairOfficeSettings.Checked = false;
        }

        #endregion

        #region FolderPage

        private void DefaultFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when the selection is removed, so in that case the editing
            // controls are disabled and the title and path fields are blanked.
            if( 1 > lvwDefaultFolders.SelectedItems.Count)
            {
                EnableFolderControls(false);
                return;
            }
            EnableFolderControls(true);
            // Tag is assumed to hold a Folder here; a missing tag would fail when the title is
            // read.
            Folder folder = lvwDefaultFolders.SelectedItems[0].Tag as Folder;

            // FolderApply_Click later reads the shown path back from txtFolderPath and applies it
            // to the selected row's folder.
            lblFolderTitle.Text = folder.Title;
            txtFolderPath.Text = folder.FolderPath;
        }

        private void FolderChange_Click(object sender, EventArgs e)
        {
            // Also bound to double-clicks on the folder list. FolderBrowse gets the current text
            // as its start path, and its return value replaces the text box content.
            txtFolderPath.Text = FolderBrowse(txtFolderPath.Text);
        }

        private void FolderApply_Click(object sender, EventArgs e)
        {
            // The apply button can be enabled with no row selected, so this check returns early
            // and disables the folder controls in that case.
            if( 1 > lvwDefaultFolders.SelectedItems.Count)
            {
                EnableFolderControls(false);
                return;
            }
            EnableFolderControls(true);

            // The folder is updated from the text box and the list is rebuilt; rebuilding clears
            // the selection.
            ChangeStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Folder, txtFolderPath);
            SetFolderControls();
        }

        /// <summary>
        /// Disabling also clears the path and title, so no value from an earlier selection can be
        /// applied to another folder.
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
            btnApply.Enabled = enable;
            // The remove entry follows the same selection rule, which is what makes its Delete
            // shortcut usable only while a row is selected.
            mnuFolderRemove.Enabled = enable;
        }

        #endregion

        #region GeneralPage

        private void CTFMonEnable_Click(object sender, EventArgs e)
        {
            OfficeCommon common = ((IOfficeCommon)OfficeComponent).CommonSettings;
            if (null == common)
            {
                return;
            }
            // CTFMon returns the resulting state; the buttons follow that result rather than the
            // request, so a failed switch leaves them as they were.
            bool activated = common.CTFMon(true);
            btnCTFMonEnable.Enabled = !activated;
            btnCTFMonDisable.Enabled = activated;
        }


        private void CTFMonDisable_Click(object sender, EventArgs e)
        {
            OfficeCommon common = ((IOfficeCommon)OfficeComponent).CommonSettings;
            if (null == common)
            {
                return;
            }
            // A true result enables Activate and disables Deactivate; a false result does the
            // reverse.
            bool deactivated = common.CTFMon(false);
            btnCTFMonEnable.Enabled = deactivated;
            btnCTFMonDisable.Enabled = !deactivated;
        }


        private void MenuAlwaysExpanded_Click(object sender, EventArgs e)
        {
            OfficeCommon common = ((IOfficeCommon)OfficeComponent).CommonSettings;
            if (null != common)
            {
                // Click runs only for user clicks, so values loaded by SetConfigControls are never
                // written back here. The box maps to AdaptiveMenu, the same property
                // SetConfigControls reads into it.
                common.AdaptiveMenu = ckbMenuAlwaysExpanded.Checked;
            }
        }


        private void MenuAfterTime_Click(object sender, EventArgs e)
        {
            OfficeCommon common = ((IOfficeCommon)OfficeComponent).CommonSettings;
            if (null != common)
            {
                // Maps to AutoExpandMenus. MenuAlwaysExpanded_CheckedChanged disables this box
                // while menus are always expanded, so it can only be clicked when they are not.
                common.AutoExpandMenus = ckbMenuAfterTime.Checked;
            }
        }

        private void LargeSymbols_Click(object sender, EventArgs e)
        {
            OfficeCommon common = ((IOfficeCommon)OfficeComponent).CommonSettings;
            if (null != common)
            {
                // Each click is written immediately; this page has no separate apply step.
                common.LargeSymbols = ckbLargeSymbols.Checked;
            }

        }

        /// <summary>
        /// Checked by MenuAnimation_SelectedIndexChanged to skip writes. SetDefaultTexts saves and
        /// restores it around rebinding, and Load sets and clears it around the first fill.
        /// </summary>
        private bool _isLoading = false;

        /// <summary>
        /// Changes made while _isLoading is set are skipped so that filling the control does not
        /// write settings.
        /// </summary>
        private void MenuAnimation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if( _isLoading)
            {
                return;
            }
            OfficeCommon common = ((IOfficeCommon)OfficeComponent).CommonSettings;
            if (null != common)
            {
                // No ValueMember is set, so SelectedValue is the selected list entry itself. If
                // the cast fails, null is passed to Find as is.
                common.MenuAnimation = NamedMenuAnimation.Find( cboMenuAnimation.SelectedValue as NamedMenuAnimation);
            }
        }


        private void MenuAlwaysExpanded_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged runs for changes made in code as well as for user clicks, so the
            // dependent box follows both the loaded state and later clicks.
            ckbMenuAfterTime.Enabled = !ckbMenuAlwaysExpanded.Checked;
        }


        #endregion

        #region ActiveX

        private void PromptBeforeActivateUFIControls_Click(object sender, EventArgs e)
        {
            // Safe mode can only be chosen when controls are not all disabled; every ActiveX radio
            // handler repeats this rule.
            ckbSecuredMode.Enabled = !rdoDisableAllControlsWithoutNotice.Checked;
            OfficeCommon common = ((IOfficeCommon)OfficeComponent).CommonSettings;
            if (null != common)
            {
                common.ActiveXControl = UFIControlSettings.PromptBeforeActivateUFIControls;
            }
        }

        private void PromptBeforeActivateControls_Click(object sender, EventArgs e)
        {
            // The clicked radio button is checked and its siblings are cleared, so the disable
            // option is unchecked here and the expression enables ckbSecuredMode.
            ckbSecuredMode.Enabled = !rdoDisableAllControlsWithoutNotice.Checked;

            OfficeCommon common = ((IOfficeCommon)OfficeComponent).CommonSettings;
            if (null != common)
            {
                // Writes the same enum value that SetActiveXControls maps back to this radio
                // button.
                common.ActiveXControl = UFIControlSettings.PromptBeforeActivateControls;
            }
        }

        private void ActivateAllControlsWithoutConstrains_Click(object sender, EventArgs e)
        {
            ckbSecuredMode.Enabled = !rdoDisableAllControlsWithoutNotice.Checked;
            OfficeCommon common = ((IOfficeCommon)OfficeComponent).CommonSettings;
            if (null != common)
            {
                common.ActiveXControl = UFIControlSettings.ActivateAllControlsWithoutConstrains;
            }
        }

        private void SecuredMode_Click(object sender, EventArgs e)
        {
            OfficeCommon common = ((IOfficeCommon)OfficeComponent).CommonSettings;
            if (null != common)
            {
                // The box can be clicked only while the disable option is unchecked, because each
                // radio handler disables it otherwise.
                common.SecuredMode = ckbSecuredMode.Checked;
            }

        }

        private void DisableAllControlsWithoutNotice_Click(object sender, EventArgs e)
        {
            // Clicking this option checks it, so here the expression disables ckbSecuredMode; its
            // checked state stays as it was.
            ckbSecuredMode.Enabled = !rdoDisableAllControlsWithoutNotice.Checked;
            OfficeCommon common = ((IOfficeCommon)OfficeComponent).CommonSettings;
            if (null != common)
            {
                // Only this flag is written here; the stored ActiveX level is left unchanged while
                // all controls are disabled.
                common.DisableAllControlsWithoutNotice = rdoDisableAllControlsWithoutNotice.Checked;
            }
        }

        #endregion

        #region Page change

        /// <summary>
        /// Each page is refilled from the component when it is shown, so values changed elsewhere
        /// appear without a restart.
        /// </summary>
        private void TabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // Any page other than these three is ignored. SetDefaultTexts also calls this method,
            // with an event argument built for the current tab.
            if (e.TabPage == tabRepair)
            {
                SetConfigControls();
            }
            else if (e.TabPage == tabFolder)
            {
                SetFolderControls();
            }
            else if (e.TabPage == tabActiveX)
            {
                SetActiveXControls();
            }
        }

        #endregion

        #region sort columns

        /// <summary>
        /// Only forwards to the base handler unchanged. The designer binds the folder list's
        /// ColumnClick here, and sorting is left entirely to the base together with the sorter set
        /// in the constructor.
        /// </summary>
        public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            base.GeneralListView_ColumnClick(sender, e);
        }

        #endregion

        #region Designer

        /// <summary>
        /// Holds the components created with it, the timer and the context menu, so Dispose can
        /// release them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer tmrStart;
        private System.Windows.Forms.TabControl tabControl1;
        private Evrefen.Controls.Ribbon.RibbonTab tabRepair;
        private Label lblCTFMonDesc;
        private Label lblMenuAnimation;
        private CheckBox ckbLargeSymbols;
        private System.Windows.Forms.ComboBox cboMenuAnimation;
        private CheckBox ckbMenuAfterTime;
        private CheckBox ckbMenuAlwaysExpanded;
        private CheckBox ckbRepairAll;
        private CheckBox ckbRepairOfficeSettings;
        private Evrefen.Controls.Ribbon.RibbonTab tabFolder;
        private Label lblTitle;
        private TextBox txtFolderPath;
        private Label lblFolderTitle;
        private System.Windows.Forms.ListView lvwDefaultFolders;
        private System.Windows.Forms.ColumnHeader colFolderDescription;
        private System.Windows.Forms.ColumnHeader colFolderPath;
        private Evrefen.Controls.Ribbon.RibbonTab tabActiveX;
        private System.Windows.Forms.RadioButton rdoDisableAllControlsWithoutNotice;
        private System.Windows.Forms.RadioButton rdoActivateAllControlsWithoutConstrains;
        private System.Windows.Forms.RadioButton rdoPromptBeforeActivateControls;
        private System.Windows.Forms.RadioButton rdoPromptBeforeActivateUFIControls;
        private CheckBox ckbSecuredMode;
        private Evrefen.Controls.BorderPanel borderPanel1;
        private Evrefen.Controls.Divider divider1;
        private Evrefen.Controls.Divider divider2;
        private Evrefen.Controls.GlassButton btnQuickRepair;
        private Evrefen.Controls.GlassButton btnCTFMonEnable;
        private Evrefen.Controls.GlassButton btnCTFMonDisable;
        private Evrefen.Controls.GlassButton btnFolderChange;
        private Evrefen.Controls.GlassButton btnApply;
        private System.Windows.Forms.ContextMenuStrip cmnFolders;
        private System.Windows.Forms.ToolStripMenuItem mnuFolderRemove;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshFolders;

        protected override void Dispose(bool disposing)
        {
            // Only a managed dispose releases the container. Child controls are released by
            // base.Dispose through the control tree.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three pages inside tabControl1, which sits in borderPanel1, and wires every
        /// handler above. btnQuickRepair and the remove menu entry start disabled. The path box
        /// allows 256 characters and suggests file system paths. A double-click on the list opens
        /// the folder browser. The fixed texts set here are replaced by SetDefaultTexts on Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrStart = new System.Windows.Forms.Timer(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabRepair = new Evrefen.Controls.Ribbon.RibbonTab();
            this.btnCTFMonDisable = new Evrefen.Controls.GlassButton();
            this.btnCTFMonEnable = new Evrefen.Controls.GlassButton();
            this.btnQuickRepair = new Evrefen.Controls.GlassButton();
            this.divider2 = new Evrefen.Controls.Divider();
            this.divider1 = new Evrefen.Controls.Divider();
            this.lblCTFMonDesc = new Label();
            this.lblMenuAnimation = new Label();
            this.ckbLargeSymbols = new CheckBox();
            this.cboMenuAnimation = new System.Windows.Forms.ComboBox();
            this.ckbMenuAfterTime = new CheckBox();
            this.ckbMenuAlwaysExpanded = new CheckBox();
            this.ckbRepairAll = new CheckBox();
            this.ckbRepairOfficeSettings = new CheckBox();
            this.tabFolder = new Evrefen.Controls.Ribbon.RibbonTab();
            this.btnApply = new Evrefen.Controls.GlassButton();
            this.btnFolderChange = new Evrefen.Controls.GlassButton();
            this.lblTitle = new Label();
            this.txtFolderPath = new TextBox();
            this.lblFolderTitle = new Label();
            this.lvwDefaultFolders = new System.Windows.Forms.ListView();
            this.colFolderDescription = new System.Windows.Forms.ColumnHeader();
            this.colFolderPath = new System.Windows.Forms.ColumnHeader();
            this.cmnFolders = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuFolderRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshFolders = new System.Windows.Forms.ToolStripMenuItem();
            this.tabActiveX = new Evrefen.Controls.Ribbon.RibbonTab();
            this.rdoDisableAllControlsWithoutNotice = new System.Windows.Forms.RadioButton();
            this.rdoActivateAllControlsWithoutConstrains = new System.Windows.Forms.RadioButton();
            this.rdoPromptBeforeActivateControls = new System.Windows.Forms.RadioButton();
            this.rdoPromptBeforeActivateUFIControls = new System.Windows.Forms.RadioButton();
            this.ckbSecuredMode = new CheckBox();
            this.borderPanel1 = new Evrefen.Controls.BorderPanel();
            this.tabControl1.SuspendLayout();
            this.tabRepair.SuspendLayout();
            this.tabFolder.SuspendLayout();
            this.cmnFolders.SuspendLayout();
            this.tabActiveX.SuspendLayout();
            this.borderPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabRepair);
            this.tabControl1.Controls.Add(this.tabFolder);
            this.tabControl1.Controls.Add(this.tabActiveX);
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(0, 10);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(710, 394);
            this.tabControl1.TabIndex = 54;
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.TabControl1_Selected);
            // 
            // tabRepair
            // 
            this.tabRepair.Controls.Add(this.btnCTFMonDisable);
            this.tabRepair.Controls.Add(this.btnCTFMonEnable);
            this.tabRepair.Controls.Add(this.btnQuickRepair);
            this.tabRepair.Controls.Add(this.divider2);
            this.tabRepair.Controls.Add(this.divider1);
            this.tabRepair.Controls.Add(this.lblCTFMonDesc);
            this.tabRepair.Controls.Add(this.lblMenuAnimation);
            this.tabRepair.Controls.Add(this.ckbLargeSymbols);
            this.tabRepair.Controls.Add(this.cboMenuAnimation);
            this.tabRepair.Controls.Add(this.ckbMenuAfterTime);
            this.tabRepair.Controls.Add(this.ckbMenuAlwaysExpanded);
            this.tabRepair.Controls.Add(this.ckbRepairAll);
            this.tabRepair.Controls.Add(this.ckbRepairOfficeSettings);
            this.tabRepair.Location = new System.Drawing.Point(4, 22);
            this.tabRepair.Name = "tabRepair";
            this.tabRepair.Padding = new System.Windows.Forms.Padding(3);
            this.tabRepair.Size = new System.Drawing.Size(702, 368);
            this.tabRepair.TabIndex = 0;
            this.tabRepair.Text = "Reparatur";
            this.tabRepair.UseVisualStyleBackColor = true;
            // 
            // btnCTFMonDisable
            // 
            this.btnCTFMonDisable.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCTFMonDisable.Location = new System.Drawing.Point(584, 330);
            this.btnCTFMonDisable.Name = "btnCTFMonDisable";
            this.btnCTFMonDisable.Size = new System.Drawing.Size(108, 29);
            this.btnCTFMonDisable.TabIndex = 24;
            this.btnCTFMonDisable.Text = "Deactivate";
            this.btnCTFMonDisable.Click += new System.EventHandler(this.CTFMonDisable_Click);
            // 
            // btnCTFMonEnable
            // 
            this.btnCTFMonEnable.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCTFMonEnable.Location = new System.Drawing.Point(470, 330);
            this.btnCTFMonEnable.Name = "btnCTFMonEnable";
            this.btnCTFMonEnable.Size = new System.Drawing.Size(108, 29);
            this.btnCTFMonEnable.TabIndex = 23;
            this.btnCTFMonEnable.Text = "Activate";
            this.btnCTFMonEnable.Click += new System.EventHandler(this.CTFMonEnable_Click);
            // 
            // btnQuickRepair
            // 
            this.btnQuickRepair.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnQuickRepair.Enabled = false;
            this.btnQuickRepair.Location = new System.Drawing.Point(534, 14);
            this.btnQuickRepair.Name = "btnQuickRepair";
            this.btnQuickRepair.Size = new System.Drawing.Size(154, 65);
            this.btnQuickRepair.TabIndex = 22;
            this.btnQuickRepair.Text = "Quick repair";
            this.btnQuickRepair.Click += new System.EventHandler(this.QuickRepair_Click);
            // 
            // divider2
            // 
            this.divider2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.divider2.DirectionX = Evrefen.Controls.Direction.Horizontal;
            this.divider2.Location = new System.Drawing.Point(12, 308);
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
            this.divider1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.divider1.DirectionX = Evrefen.Controls.Direction.Horizontal;
            this.divider1.Location = new System.Drawing.Point(8, 134);
            this.divider1.Name = "divider1";
            this.divider1.PointColor = System.Drawing.Color.DarkGray;
            this.divider1.PointSize = new System.Drawing.Size(3, 3);
            this.divider1.ShadowColor = System.Drawing.Color.Transparent;
            this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider1.Size = new System.Drawing.Size(680, 10);
            this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider1.TabIndex = 20;
            // 
            // lblCTFMonDesc
            // 
            this.lblCTFMonDesc.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblCTFMonDesc.AutoSize = true;
            this.lblCTFMonDesc.Location = new System.Drawing.Point(11, 330);
            this.lblCTFMonDesc.Name = "lblCTFMonDesc";
            this.lblCTFMonDesc.Size = new System.Drawing.Size(254, 13);
            this.lblCTFMonDesc.TabIndex = 19;
            this.lblCTFMonDesc.Text = "Alternative Benutzereingabe (CTFMon) konfigurieren";
            // 
            // lblMenuAnimation
            // 
            this.lblMenuAnimation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblMenuAnimation.AutoSize = true;
            this.lblMenuAnimation.Location = new System.Drawing.Point(531, 156);
            this.lblMenuAnimation.Name = "lblMenuAnimation";
            this.lblMenuAnimation.Size = new System.Drawing.Size(79, 13);
            this.lblMenuAnimation.TabIndex = 15;
            this.lblMenuAnimation.Text = "Menüanimation";
            // 
            // ckbLargeSymbols
            // 
            this.ckbLargeSymbols.AutoSize = true;
            this.ckbLargeSymbols.Location = new System.Drawing.Point(11, 200);
            this.ckbLargeSymbols.Name = "ckbLargeSymbols";
            this.ckbLargeSymbols.Size = new System.Drawing.Size(98, 17);
            this.ckbLargeSymbols.TabIndex = 14;
            this.ckbLargeSymbols.Text = "Große Symbole";
            this.ckbLargeSymbols.UseVisualStyleBackColor = true;
            this.ckbLargeSymbols.Click += new System.EventHandler(this.LargeSymbols_Click);
            // 
            // cboMenuAnimation
            // 
            this.cboMenuAnimation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cboMenuAnimation.FormattingEnabled = true;
            this.cboMenuAnimation.Location = new System.Drawing.Point(534, 175);
            this.cboMenuAnimation.Name = "cboMenuAnimation";
            this.cboMenuAnimation.Size = new System.Drawing.Size(154, 21);
            this.cboMenuAnimation.TabIndex = 13;
            this.cboMenuAnimation.SelectedIndexChanged += new System.EventHandler(this.MenuAnimation_SelectedIndexChanged);
            // 
            // ckbMenuAfterTime
            // 
            this.ckbMenuAfterTime.AutoSize = true;
            this.ckbMenuAfterTime.Location = new System.Drawing.Point(27, 177);
            this.ckbMenuAfterTime.Name = "ckbMenuAfterTime";
            this.ckbMenuAfterTime.Size = new System.Drawing.Size(287, 17);
            this.ckbMenuAfterTime.TabIndex = 12;
            this.ckbMenuAfterTime.Text = "Nach kurzer Verzögerung vollständige Menüs anzeigen";
            this.ckbMenuAfterTime.UseVisualStyleBackColor = true;
            this.ckbMenuAfterTime.Click += new System.EventHandler(this.MenuAfterTime_Click);
            // 
            // ckbMenuAlwaysExpanded
            // 
            this.ckbMenuAlwaysExpanded.AutoSize = true;
            this.ckbMenuAlwaysExpanded.Location = new System.Drawing.Point(11, 154);
            this.ckbMenuAlwaysExpanded.Name = "ckbMenuAlwaysExpanded";
            this.ckbMenuAlwaysExpanded.Size = new System.Drawing.Size(187, 17);
            this.ckbMenuAlwaysExpanded.TabIndex = 11;
            this.ckbMenuAlwaysExpanded.Text = "Menüs immer vollständig anzeigen";
            this.ckbMenuAlwaysExpanded.UseVisualStyleBackColor = true;
            this.ckbMenuAlwaysExpanded.Click += new System.EventHandler(this.MenuAlwaysExpanded_Click);
            this.ckbMenuAlwaysExpanded.CheckedChanged += new System.EventHandler(this.MenuAlwaysExpanded_CheckedChanged);
            // 
            // ckbRepairAll
            // 
            this.ckbRepairAll.AutoSize = true;
            this.ckbRepairAll.Location = new System.Drawing.Point(11, 14);
            this.ckbRepairAll.Name = "ckbRepairAll";
            this.ckbRepairAll.Size = new System.Drawing.Size(408, 17);
            this.ckbRepairAll.TabIndex = 3;
            this.ckbRepairAll.Text = "Alle Einstellungen, inkl. der Einstellungen der Office Anwendungen, zurücksetzen";
            this.ckbRepairAll.UseVisualStyleBackColor = true;
            this.ckbRepairAll.CheckedChanged += new System.EventHandler(this.RepairAll_CheckedChanged);
            // 
            // ckbRepairOfficeSettings
            // 
            this.ckbRepairOfficeSettings.AutoSize = true;
            this.ckbRepairOfficeSettings.Location = new System.Drawing.Point(11, 37);
            this.ckbRepairOfficeSettings.Name = "ckbRepairOfficeSettings";
            this.ckbRepairOfficeSettings.Size = new System.Drawing.Size(254, 17);
            this.ckbRepairOfficeSettings.TabIndex = 4;
            this.ckbRepairOfficeSettings.Text = "Office übergreifende Einstellungen zurücksetzen";
            this.ckbRepairOfficeSettings.UseVisualStyleBackColor = true;
            this.ckbRepairOfficeSettings.CheckedChanged += new System.EventHandler(this.RepairOfficeSettings_CheckedChanged);
            // 
            // tabFolder
            // 
            this.tabFolder.Controls.Add(this.btnApply);
            this.tabFolder.Controls.Add(this.btnFolderChange);
            this.tabFolder.Controls.Add(this.lblTitle);
            this.tabFolder.Controls.Add(this.txtFolderPath);
            this.tabFolder.Controls.Add(this.lblFolderTitle);
            this.tabFolder.Controls.Add(this.lvwDefaultFolders);
            this.tabFolder.Location = new System.Drawing.Point(4, 22);
            this.tabFolder.Name = "tabFolder";
            this.tabFolder.Size = new System.Drawing.Size(702, 368);
            this.tabFolder.TabIndex = 3;
            this.tabFolder.Text = "Standardordner";
            this.tabFolder.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnApply.Location = new System.Drawing.Point(584, 330);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(108, 29);
            this.btnApply.TabIndex = 10;
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.FolderApply_Click);
            // 
            // btnFolderChange
            // 
            this.btnFolderChange.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnFolderChange.Image = Properties.Resources.folder_16;
            this.btnFolderChange.Location = new System.Drawing.Point(548, 330);
            this.btnFolderChange.Name = "btnFolderChange";
            this.btnFolderChange.Size = new System.Drawing.Size(29, 29);
            this.btnFolderChange.TabIndex = 9;
            this.btnFolderChange.Click += new System.EventHandler(this.FolderChange_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(7, 320);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(30, 13);
            this.lblTitle.TabIndex = 8;
            this.lblTitle.Text = "Titel:";
            // 
            // txtFolderPath
            // 
            this.txtFolderPath.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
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
            this.lblFolderTitle.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblFolderTitle.AutoSize = true;
            this.lblFolderTitle.Location = new System.Drawing.Point(38, 320);
            this.lblFolderTitle.Name = "lblFolderTitle";
            this.lblFolderTitle.Size = new System.Drawing.Size(0, 13);
            this.lblFolderTitle.TabIndex = 5;
            // 
            // lvwDefaultFolders
            // 
            this.lvwDefaultFolders.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
            this.lvwDefaultFolders.SelectedIndexChanged += new System.EventHandler(this.DefaultFolders_SelectedIndexChanged);
            this.lvwDefaultFolders.DoubleClick += new System.EventHandler(this.FolderChange_Click);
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
            this.cmnFolders.Size = new System.Drawing.Size(172, 48);
            // 
            // mnuFolderRemove
            // 
            this.mnuFolderRemove.Enabled = false;
            this.mnuFolderRemove.Image = Properties.Resources.delete_16;
            this.mnuFolderRemove.Name = "mnuFolderRemove";
            this.mnuFolderRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuFolderRemove.Size = new System.Drawing.Size(171, 22);
            this.mnuFolderRemove.Text = "Remove entry";
            this.mnuFolderRemove.Click += new System.EventHandler(this.FolderRemove_Click);
            // 
            // mnuRefreshFolders
            // 
            this.mnuRefreshFolders.Image = Properties.Resources.refresh_16;
            this.mnuRefreshFolders.Name = "mnuRefreshFolders";
            this.mnuRefreshFolders.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuRefreshFolders.Size = new System.Drawing.Size(171, 22);
            this.mnuRefreshFolders.Text = "Refresh";
            this.mnuRefreshFolders.Click += new System.EventHandler(this.RefreshFolders_Click);
            // 
            // tabActiveX
            // 
            this.tabActiveX.Controls.Add(this.rdoDisableAllControlsWithoutNotice);
            this.tabActiveX.Controls.Add(this.rdoActivateAllControlsWithoutConstrains);
            this.tabActiveX.Controls.Add(this.rdoPromptBeforeActivateControls);
            this.tabActiveX.Controls.Add(this.rdoPromptBeforeActivateUFIControls);
            this.tabActiveX.Controls.Add(this.ckbSecuredMode);
            this.tabActiveX.Location = new System.Drawing.Point(4, 22);
            this.tabActiveX.Name = "tabActiveX";
            this.tabActiveX.Padding = new System.Windows.Forms.Padding(3);
            this.tabActiveX.Size = new System.Drawing.Size(702, 368);
            this.tabActiveX.TabIndex = 4;
            this.tabActiveX.Text = "ActiveX Steuerung";
            this.tabActiveX.UseVisualStyleBackColor = true;
            // 
            // rdoDisableAllControlsWithoutNotice
            // 
            this.rdoDisableAllControlsWithoutNotice.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.rdoDisableAllControlsWithoutNotice.Location = new System.Drawing.Point(12, 13);
            this.rdoDisableAllControlsWithoutNotice.Name = "rdoDisableAllControlsWithoutNotice";
            this.rdoDisableAllControlsWithoutNotice.Size = new System.Drawing.Size(665, 17);
            this.rdoDisableAllControlsWithoutNotice.TabIndex = 8;
            this.rdoDisableAllControlsWithoutNotice.TabStop = true;
            this.rdoDisableAllControlsWithoutNotice.Text = "Alle Steuerelemente ohne Benachrichtigung deaktivieren";
            this.rdoDisableAllControlsWithoutNotice.UseVisualStyleBackColor = true;
            this.rdoDisableAllControlsWithoutNotice.Click += new System.EventHandler(this.DisableAllControlsWithoutNotice_Click);
            // 
            // rdoActivateAllControlsWithoutConstrains
            // 
            this.rdoActivateAllControlsWithoutConstrains.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.rdoActivateAllControlsWithoutConstrains.Location = new System.Drawing.Point(12, 109);
            this.rdoActivateAllControlsWithoutConstrains.Name = "rdoActivateAllControlsWithoutConstrains";
            this.rdoActivateAllControlsWithoutConstrains.Size = new System.Drawing.Size(665, 17);
            this.rdoActivateAllControlsWithoutConstrains.TabIndex = 7;
            this.rdoActivateAllControlsWithoutConstrains.TabStop = true;
            this.rdoActivateAllControlsWithoutConstrains.Text = "Alle Steuerelemente ohne Einschränkungen und ohne Eingabeaufforderung aktivieren.";
            this.rdoActivateAllControlsWithoutConstrains.UseVisualStyleBackColor = true;
            this.rdoActivateAllControlsWithoutConstrains.Click += new System.EventHandler(this.ActivateAllControlsWithoutConstrains_Click);
            // 
            // rdoPromptBeforeActivateControls
            // 
            this.rdoPromptBeforeActivateControls.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.rdoPromptBeforeActivateControls.Location = new System.Drawing.Point(12, 77);
            this.rdoPromptBeforeActivateControls.Name = "rdoPromptBeforeActivateControls";
            this.rdoPromptBeforeActivateControls.Size = new System.Drawing.Size(665, 17);
            this.rdoPromptBeforeActivateControls.TabIndex = 6;
            this.rdoPromptBeforeActivateControls.TabStop = true;
            this.rdoPromptBeforeActivateControls.Text = "Eingabeaufforderung anzeigen, bevor Steuerelemente mit minimalen Einschränkungen aktiviert werden.";
            this.rdoPromptBeforeActivateControls.UseVisualStyleBackColor = true;
            this.rdoPromptBeforeActivateControls.Click += new System.EventHandler(this.PromptBeforeActivateControls_Click);
            // 
            // rdoPromptBeforeActivateUFIControls
            // 
            this.rdoPromptBeforeActivateUFIControls.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.rdoPromptBeforeActivateUFIControls.Location = new System.Drawing.Point(12, 36);
            this.rdoPromptBeforeActivateUFIControls.Name = "rdoPromptBeforeActivateUFIControls";
            this.rdoPromptBeforeActivateUFIControls.Size = new System.Drawing.Size(665, 35);
            this.rdoPromptBeforeActivateUFIControls.TabIndex = 5;
            this.rdoPromptBeforeActivateUFIControls.TabStop = true;
            this.rdoPromptBeforeActivateUFIControls.Text = "Eingabeaufforderung anzeigen, bevor UFI-Steuerelemente mit zusätzlichen Einschränkungen und SFI-Steuerelemente mit minimalen Einschränkungen aktiviert werden.";
            this.rdoPromptBeforeActivateUFIControls.UseVisualStyleBackColor = true;
            this.rdoPromptBeforeActivateUFIControls.Click += new System.EventHandler(this.PromptBeforeActivateUFIControls_Click);
            // 
            // ckbSecuredMode
            // 
            this.ckbSecuredMode.AutoSize = true;
            this.ckbSecuredMode.Location = new System.Drawing.Point(12, 139);
            this.ckbSecuredMode.Name = "ckbSecuredMode";
            this.ckbSecuredMode.Size = new System.Drawing.Size(173, 17);
            this.ckbSecuredMode.TabIndex = 4;
            this.ckbSecuredMode.Text = "Abgesicherten Modus zulassen";
            this.ckbSecuredMode.UseVisualStyleBackColor = true;
            this.ckbSecuredMode.Click += new System.EventHandler(this.SecuredMode_Click);
            // 
            // borderPanel1
            // 
            this.borderPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
            // OfficeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.borderPanel1);
            this.Name = "OfficeControl";
            this.Size = new System.Drawing.Size(718, 437);
            this.Load += new System.EventHandler(this.OfficeControl_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabRepair.ResumeLayout(false);
            this.tabRepair.PerformLayout();
            this.tabFolder.ResumeLayout(false);
            this.tabFolder.PerformLayout();
            this.cmnFolders.ResumeLayout(false);
            this.tabActiveX.ResumeLayout(false);
            this.tabActiveX.PerformLayout();
            this.borderPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
