/*
 * Builds the settings panel for one mail client installation on top of BaseControl, and works
 * through the OfficeComponent that the base holds. TabControl1_Selected calls a Set...Controls
 * method for each of the eight tabs, and OutlookControl_Load fills the repair tab at once through
 * SetStartControls after it prunes the tabs the major version does not support. Handlers cast
 * OfficeComponent to capability interfaces such as IOutlookBaseSupport, IOutlookExtendedSupport or
 * IDisabledElementsSupport, write the change, and then rebuild the affected list from the
 * component. The host frame is kept in step through OnEnabledMenus and the two Boolean events. Its
 * toolbar reaches this control through the public Import, Export, Remove and tool methods, which
 * route by the selected tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Text.RegularExpressions;
using Evrefen.Office;
using Evrefen.Office.Data;
using Evrefen.Common;
using Evrefen.Common.ShellLib;
using Evrefen.Controls;
using Evrefen.Controls.Ribbon;
using System.Linq;

namespace Evrefen.OfficeCleanUP.Controls
{
    /// <summary>
    /// Settings panel for one mail client installation. Each tab is refilled from OfficeComponent
    /// when it is selected, so the lists show the current stored state rather than a cached copy.
    /// </summary>
    public class OutlookControl : BaseControl
    {
        /// <summary>
        /// True while FillChooseProfileList rebinds the profile combo box. It stops
        /// cboOutlookProfiles_SelectedIndexChanged from writing a default profile back while the
        /// list is being rebuilt.
        /// </summary>
        private Boolean _isLoading = false;

        #region Events

        /// <summary>
        /// Subscribers get the minimise-to-tray flag only from OutlookControl_Load and only when
        /// the major version is above 9. MinToTray writes the flag without raising this event, so a
        /// host that changes it keeps its own copy of the new state.
        /// </summary>
        public event EventHandler<EventArgs<Boolean>> MinToTray_Changed;
        /// <summary>
        /// Raised from OutlookControl_Load with the stored minimise-to-tray flag, so the host menu
        /// can show the same state.
        /// </summary>
        protected virtual void OnMinToTray_Changed(EventArgs<Boolean> e)
        {
            // Raising is skipped when no handler is attached, because invoking a null delegate
            // would throw.
            if (MinToTray_Changed != null)
                MinToTray_Changed(this, e);
        }
        /// <summary>
        /// Unlike MinToTray_Changed, this one is raised by DisableSearchDownloadPrompt after each
        /// write as well as on load for major version 12 and above, so the host menu follows every
        /// change made through this control.
        /// </summary>
        public event EventHandler<EventArgs<Boolean>> DisableSearchDownloadPrompt_Changed;
        /// <summary>
        /// Raised on load and after every change, carrying the value read back from the component
        /// rather than the value requested.
        /// </summary>
        protected virtual void OnDisableSearchDownloadPrompt_Changed(EventArgs<Boolean> e)
        {
            if (DisableSearchDownloadPrompt_Changed != null)
                DisableSearchDownloadPrompt_Changed(this, e);
        }

        #endregion

        #region Member


        #endregion
        #region Constructors

        /// <summary>
        /// The base constructor receives the frame and the product kind. OfficeComponent, Frame,
        /// ListViewSorter and the inherited helpers used throughout this class are not declared
        /// here and come from BaseControl.
        /// </summary>
        public OutlookControl(IFrame frame)
            : base(frame, OfficeProducts.Outlook)
        {
            // SetDefaultTexts runs again on every culture change, and then with a non-null
            // EventArgs, which also reloads the active tab.
            this.Frame.CultureChanged += SetDefaultTexts;

            // initialize controls
            InitializeComponent();

            // Set list item sorter
            lvwAddins.ListViewItemSorter = ListViewSorter;
            // All list views share one sorter instance. Column clicks go through
            // GeneralListView_ColumnClick to the base class.
            lvwAttachBlocked.ListViewItemSorter = ListViewSorter;
            lvwAttachUnblocked.ListViewItemSorter = ListViewSorter;
            lvwDisabledItems.ListViewItemSorter = ListViewSorter;
            lvwEMails.ListViewItemSorter = ListViewSorter;
            lvwJournals.ListViewItemSorter = ListViewSorter;
            lvwPSTFiles.ListViewItemSorter = ListViewSorter;
            lvwSignatures.ListViewItemSorter = ListViewSorter;

            // Set default texts
            SetDefaultTexts(null, null);
        }

        #endregion


        #region Events

        /// <summary>
        /// Sets default texts
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            // Every call rewrites the captions, so the literal texts set in InitializeComponent
            // are replaced before the control is first shown, and a culture change later replaces
            // them with whatever the resource class now returns.
            tabRepair.Text = Evrefen.OfficeCleanUP.Resources.strings.TabRepair;
            tabAddins.Text = Evrefen.OfficeCleanUP.Resources.strings.Addins;
            tabSecurity.Text = Evrefen.OfficeCleanUP.Resources.strings.TabSecurity;
            tabEMails.Text = Evrefen.OfficeCleanUP.Resources.strings.EMails;
            tabPSTFiles.Text = Evrefen.OfficeCleanUP.Resources.strings.Datafiles;
            tabSignatures.Text = Evrefen.OfficeCleanUP.Resources.strings.Signatures;
            tabJournal.Text = Evrefen.OfficeCleanUP.Resources.strings.Journaling;
            tabAttachments.Text = Evrefen.OfficeCleanUP.Resources.strings.Attachments;

            // Button captions. The arrow buttons on the attachment tab have no caption and get
            // tooltips further down instead.
            btnQuickRepair.Text = Evrefen.OfficeCleanUP.Resources.strings.QuickRepair;
            btnRepairWithInstaller.Text = Evrefen.OfficeCleanUP.Resources.strings.RepairWithInstaller;
            btnCorrect.Text = Evrefen.OfficeCleanUP.Resources.strings.Correct;

            // All six quick-repair boxes get a caption here, including the three bar-related ones
            // that SetRepairControls may hide, so a hidden box is already labelled if a later
            // version check shows it.
            ckbRepairFactory.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbRepairFactory;
            ckbRepairOptions.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbRepairOptions;
            ckbRepairToolbars.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbRepairToolbars;
            ckbRepairOutlookBar.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbRepairOutlookBar;
            ckbRepairSendReceiveSettings.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbRepairSendReceiveSettings;
            ckbRepairEmailAddressesBar.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbRepairEmailAddressesBar;
            ckbRepairWithInstallerInclUser.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbRepairWithInstallerInclUser;

            // These are the same resource strings that GetDisabledItemList passes as group names,
            // so each category box and its list-view group always read alike in the current
            // language.
            ckbCorrectDisabledElements.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectDisabledElements;
            ckbCorrectAutorun.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectAutorun;
            ckbCorrectDocumentRecovery.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectRestoreDocuments;
            ckbCorrectAll.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectAll;
            lblCorrectDescription.Text = Evrefen.OfficeCleanUP.Resources.strings.CorrectDescription;
            // OutlookControl_Load replaces this text for major versions up to 9. This method does
            // not repeat that check, so a culture change sets the label back to the SelectProfile
            // text.
            lblDefaultProfile.Text = Evrefen.OfficeCleanUP.Resources.strings.SelectProfile;

            colDisabledItemID.Text = Evrefen.OfficeCleanUP.Resources.strings.ID;
            colDisabledFileName.Text = Evrefen.OfficeCleanUP.Resources.strings.FileName;

            // The five add-in headers are in the order SetAddinsControls adds the cells: title,
            // description, load behaviour, file name, type. A new column needs a matching sub-item
            // in the same position there.
            colAddinsDescription.Text = Evrefen.OfficeCleanUP.Resources.strings.Description;
            colAddinsFileName.Text = Evrefen.OfficeCleanUP.Resources.strings.FileName;
            colAddinsLoadBehavior.Text = Evrefen.OfficeCleanUP.Resources.strings.colAddinsLoadBehavior;
            colAddinsTitle.Text = Evrefen.OfficeCleanUP.Resources.strings.Title;
            colAddinsType.Text = Evrefen.OfficeCleanUP.Resources.strings.colAddinsType;

            // Both attachment lists use the same two columns, extension then description, which is
            // the order SetAttachmentControls fills them in.
            colAttachBlockedDescription.Text = Evrefen.OfficeCleanUP.Resources.strings.Description;
            colAttachBlockedExtension.Text = Evrefen.OfficeCleanUP.Resources.strings.Extension;
            colAttachUnBlockedDescription.Text = Evrefen.OfficeCleanUP.Resources.strings.Description;
            colAttachUnBlockedExtension.Text = Evrefen.OfficeCleanUP.Resources.strings.Extension;
            ckbSecurityManagedByExchange.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbSecurityManagedByExchange;

            // Only five of the eight mail columns are captioned here. colOutgoingPort, colUseSSL
            // and colSMTPPort keep the literal texts from InitializeComponent in every language.
            colEmailAccount.Text = Evrefen.OfficeCleanUP.Resources.strings.Account;
            colEmailAddress.Text = Evrefen.OfficeCleanUP.Resources.strings.EMailAddress;
            colEmailName.Text = Evrefen.OfficeCleanUP.Resources.strings.Name;
            colEmailPOP3.Text = Evrefen.OfficeCleanUP.Resources.strings.OutgoingServer;
            colEmailSMTP.Text = Evrefen.OfficeCleanUP.Resources.strings.SMTPServer;

            colOLKConfigurable.Text = Evrefen.OfficeCleanUP.Resources.strings.Configurable;
            colOLKDescription.Text = Evrefen.OfficeCleanUP.Resources.strings.Description;

            // The six data-file headers follow the cell order of SetPSTControls: name, comment,
            // file, size, last change, folder.
            colPSTComment.Text = Evrefen.OfficeCleanUP.Resources.strings.Comment;
            colPSTFile.Text = Evrefen.OfficeCleanUP.Resources.strings.FileName;
            colPSTFileSize.Text = Evrefen.OfficeCleanUP.Resources.strings.Size;
            colPSTName.Text = Evrefen.OfficeCleanUP.Resources.strings.Name;
            colPSTFileLastChanged.Text = Evrefen.OfficeCleanUP.Resources.strings.LastChanged;
            colPSTFilePath.Text = Evrefen.OfficeCleanUP.Resources.strings.Folder;

            colSignatureTitle.Text = Evrefen.OfficeCleanUP.Resources.strings.Title;

            lblTitleAddins.Text = Evrefen.OfficeCleanUP.Resources.strings.TitleEndWithDot;

            lblListOfBlockedAttaches.Text = Evrefen.OfficeCleanUP.Resources.strings.ListOfBlockedAttaches;
            lblListOfUnblockedAttaches.Text = Evrefen.OfficeCleanUP.Resources.strings.ListOfUnblockedAttaches;
            lblListOfSignatures.Text = Evrefen.OfficeCleanUP.Resources.strings.ListOfSignatures;
            lblSignsPreview.Text = Evrefen.OfficeCleanUP.Resources.strings.Preview;

            // The radio captions name the levels. Each button's SecurityLevel is attached
            // separately in SetSecurityControls through Tag, so changing a caption here does not
            // change what a click stores.
            rdoVeryHigh.Text = Evrefen.OfficeCleanUP.Resources.strings.VeryHigh;
            rdoHigh.Text = Evrefen.OfficeCleanUP.Resources.strings.High;
            rdoMiddle.Text = Evrefen.OfficeCleanUP.Resources.strings.Middle;
            rdoLow.Text = Evrefen.OfficeCleanUP.Resources.strings.Low;
            btnDefault.Text = Evrefen.OfficeCleanUP.Resources.strings.DefaultSettings;

            // The add-in Apply button shares the generic Apply text. The label beside the combo
            // box shows the selected add-in's name once a row is chosen.
            btnAddinChange.Text = Evrefen.OfficeCleanUP.Resources.strings.Apply;
            ckbTrustAddins.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbTrustAddins;
            ckbTrustVBProjects.Text = Evrefen.OfficeCleanUP.Resources.strings.ckbTrustVBProjects;

            // Context-menu captions, grouped by the list each menu belongs to. The F5 and Delete
            // shortcut keys are set on the menu items in InitializeComponent, not here.
            mnuRefreshAddins.Text = Evrefen.OfficeCleanUP.Resources.strings.Refresh;
            mnuAddinsRemove.Text = Evrefen.OfficeCleanUP.Resources.strings.Remove;

            mnuRefreshDisabledItems.Text = Evrefen.OfficeCleanUP.Resources.strings.Refresh;

            mnuSignsDelete.Text = Evrefen.OfficeCleanUP.Resources.strings.DeleteEntry;
            mnuSignsExport.Text = Evrefen.OfficeCleanUP.Resources.strings.Export;
            mnuSignsImport.Text = Evrefen.OfficeCleanUP.Resources.strings.Import;
            mnuSignsRefresh.Text = Evrefen.OfficeCleanUP.Resources.strings.Refresh;

            mnuEMailExport.Text = Evrefen.OfficeCleanUP.Resources.strings.Export;
            mnuEMailImport.Text = Evrefen.OfficeCleanUP.Resources.strings.Import;
            mnuEMailRefresh.Text = Evrefen.OfficeCleanUP.Resources.strings.Refresh;

            mnuPSTFilesExport.Text = Evrefen.OfficeCleanUP.Resources.strings.Export;
            mnuPSTFilesImport.Text = Evrefen.OfficeCleanUP.Resources.strings.Import;
            mnuPSTFileOpenPath.Text = Evrefen.OfficeCleanUP.Resources.strings.OpenFolderInExplorer;
            mnuPSTFileDelete.Text = Evrefen.OfficeCleanUP.Resources.strings.Delete;
            mnuPSTFilesRefresh.Text = Evrefen.OfficeCleanUP.Resources.strings.Refresh;
            mnuStartOSTRepairTool.Text = Evrefen.OfficeCleanUP.Resources.strings.StartOSTRepairTool;
            mnuStartPSTRepairTool.Text = Evrefen.OfficeCleanUP.Resources.strings.StartPSTRepairTool;

            mnuAttachBlockAll.Text = Evrefen.OfficeCleanUP.Resources.strings.BlockAllItem;
            mnuAttachBlockCurrent.Text = Evrefen.OfficeCleanUP.Resources.strings.BlockSelectedItem;
            mnuAttachUnblockAll.Text = Evrefen.OfficeCleanUP.Resources.strings.UnblockAllItem;
            mnuAttachUnblockCurrent.Text = Evrefen.OfficeCleanUP.Resources.strings.UnblockSelectedItem;

            // The glass arrow buttons show only a symbol, so these tooltips are their only text.
            // They reuse the context-menu captions, so a button and the matching menu entry read
            // the same.
            btnAttachBlockAll.ToolTipText = Evrefen.OfficeCleanUP.Resources.strings.BlockAllItem;
            btnAttachBlockCurrent.ToolTipText = Evrefen.OfficeCleanUP.Resources.strings.BlockSelectedItem;
            btnAttachUnblockAll.ToolTipText = Evrefen.OfficeCleanUP.Resources.strings.UnblockAllItem;
            btnAttachUnblockCurrent.ToolTipText = Evrefen.OfficeCleanUP.Resources.strings.UnblockSelectedItem;

            // The label of the journal check-all box. Its CheckedChanged handler sets every
            // journal row and saves each one.
            ckbCheckUncheckAllJournals.Text = Evrefen.OfficeCleanUP.Resources.strings.CheckUncheckJournals;

            // set controls
            if (string.IsNullOrEmpty(lblAddinTitleName.Text))
                lblAddinTitleName.Text = null;

            // The list and its display member are bound again on each culture change, so
            // load-behaviour names follow the current language.
            cboLoadBehavior.DataSource = Frame.LoadBehaviorList;
            // The combo box shows each LoadBehavior's Name property. With no ValueMember set,
            // SelectedValue returns the bound LoadBehavior itself, which is what AddinChange_Click
            // reads back.
            cboLoadBehavior.DisplayMember = "Name";

            // Tooltips are attached to the lists themselves. Setting them again for the same
            // control replaces the old text instead of adding a second one.
            toolTip1.SetToolTip(lvwDisabledItems, Evrefen.OfficeCleanUP.Resources.strings.TooltipDisabledItems);
            toolTip1.SetToolTip(lvwEMails, Evrefen.OfficeCleanUP.Resources.strings.TooltipEMail);
            toolTip1.SetToolTip(lvwPSTFiles, Evrefen.OfficeCleanUP.Resources.strings.TooltipPSTFile);
            toolTip1.SetToolTip(lvwJournals, Evrefen.OfficeCleanUP.Resources.strings.TooltipJournal);
            toolTip1.SetToolTip(lvwAttachBlocked, Evrefen.OfficeCleanUP.Resources.strings.TooltipAttachBlock);
            toolTip1.SetToolTip(lvwAttachUnblocked, Evrefen.OfficeCleanUP.Resources.strings.TooltipAttachUnblock);
            toolTip1.SetToolTip(lvwSignatures, Evrefen.OfficeCleanUP.Resources.strings.TooltipSignatures);

            // only for active application -> reload setting when control was loaded
            if (e != null)
            {
                // The component is given the new UI culture before the tab is rebuilt, so any text
                // it supplies during the reload already uses that language.
                OfficeComponent.ChangeApplicationLanguage(Thread.CurrentThread.CurrentUICulture);
                // A synthetic Selected event reuses the per-tab refresh logic for whichever tab is
                // currently shown.
                TabControl1_Selected(sender, new TabControlEventArgs(tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
                // The profile combo is rebuilt last so that its placeholder at index 0 is in the
                // new language. FillChooseProfileList returns at once for major versions up to 9.
                FillChooseProfileList();
            }
        }

        /// <summary>
        /// Handles the Load event of the BaseControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OutlookControl_Load(object sender, EventArgs e)
        {
            // Major version below 9 is treated as older than 2000. Only the repair and journal
            // tabs stay, and the sub-menu entries are disabled.
            if (OfficeComponent.Version.Major < 9) // older than version 2000
            {
                // In this class the one-argument EnabledMenusEventArgs form switches the named
                // host entries off, and the form with a true second argument switches them on.
                OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.DisableSubMenuControl));
                // The pages are removed rather than hidden, so no Selected event can fire for them
                // and their Set...Controls methods never run on these versions.
                tabControl1.TabPages.Remove(tabAddins);
                tabControl1.TabPages.Remove(tabSecurity);
                tabControl1.TabPages.Remove(tabEMails);
                tabControl1.TabPages.Remove(tabAttachments);
                tabControl1.TabPages.Remove(tabSignatures);
                tabControl1.TabPages.Remove(tabPSTFiles);
            }
            else if (OfficeComponent.Version.Major < 12) // older than version 2007
            {
                // Versions before 2007 have no search download prompt setting, so that menu entry
                // is disabled. For 2007 and later, the current flag is reported instead.
                OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.DisableSearchDownloadPrompt));
            }
            else
                OnDisableSearchDownloadPrompt_Changed(new EventArgs<Boolean>(((IOutlookExtended2007Support)OfficeComponent).IsSearchDownloadPromptDisabled));


            // Versions up to 2000 cannot pick a profile, so the combo box is disabled and its
            // label explains why. Minimise-to-tray is likewise only offered from the next version
            // on.
            if (OfficeComponent.Version.Major <= 9) // version 2000 and older
            {
                // Disabled before anything is bound. FillChooseProfileList also returns early for
                // these versions, so the box stays empty and its SelectedIndexChanged handler
                // never writes a profile.
                cboOutlookProfiles.Enabled = false;
                lblDefaultProfile.Text = Evrefen.OfficeCleanUP.Resources.strings.ProfilesSupportedFromV10;
                // This also drops the attachments page for major version 9 itself. For lower
                // versions the first branch above has already removed it.
                tabControl1.TabPages.Remove(tabAttachments);
                OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.MinToTray));
            }
            else
                OnMinToTray_Changed(new EventArgs<Boolean>(((IOutlookExtendedSupport)OfficeComponent).IsMinToTray));


            // Enables or disables the host's OST repair entry according to ExistsExchangeAccount
            // on IOutlookBaseSupport.
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.StartRepairOSTTool, (OfficeComponent as IOutlookBaseSupport).ExistsExchangeAccount));
            // Menü umschalten
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.StartRepairOSTTool, ((IOutlookBaseSupport)OfficeComponent).ExistsExchangeAccount));
            // The context-menu entry for the OST tool appears only when an Exchange account
            // exists, matching the enabled state sent to the host menu.
            mnuStartOSTRepairTool.Visible = (OfficeComponent as IOutlookBaseSupport).ExistsExchangeAccount;
            
            // disabling running program parts while Outlook is running
            Officecomponent_RunningChanged(sender, e);

            // Runs last, so the repair tab is filled only after the unsupported pages are gone and
            // the host menus have their version-dependent state.
            SetStartControls();
        }

        /// <summary>
        /// Handles the CheckedChanged from the event corrector all entries
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CorrectAll_CheckedChanged(object sender, EventArgs e)
        {
            // A sub-option is linked to "correct all" only when its category has items. Empty
            // categories keep the unchecked, disabled state that GetDisabledItemList gave them.
            if (CountOfStartupItemsItems > 0)
            {
                // While "all" is checked, each linked sub-box is forced on and locked. Unchecking
                // "all" clears and unlocks them again.
                ckbCorrectAutorun.Checked = ckbCorrectAll.Checked;
                ckbCorrectAutorun.Enabled = !ckbCorrectAll.Checked;
            }
            // Each category is checked separately. With 2 disabled items, 0 recovery items and 0
            // startup items, checking "all" checks and locks only the disabled-elements box, and
            // the other two stay unchecked and disabled.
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
        /// Handles the CheckedChanged from the event repair factory settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RepairFactory_CheckedChanged(object sender, EventArgs e)
        {
            // Only repair parts that the component supports follow the factory box. Unsupported
            // ones stay as SetRepairControls left them.
            if (OfficeComponent.RepairSupport.Options)
            {
                // The factory reset implies every supported part, so those boxes are checked and
                // locked while it is on.
                ckbRepairOptions.Checked = ckbRepairFactory.Checked;
                ckbRepairOptions.Enabled = !ckbRepairFactory.Checked;
            }
            // Toolbars, the two bar boxes and send/receive follow the same pattern as Options.
            // With Options supported and Toolbars not, checking factory locks the options box but
            // leaves the toolbars box exactly as it was.
            if (OfficeComponent.RepairSupport.Toolbars)
            {
                ckbRepairToolbars.Checked = ckbRepairFactory.Checked;
                ckbRepairToolbars.Enabled = !ckbRepairFactory.Checked;
            }
            if (OfficeComponent.RepairSupport.OutlookAddressBar)
            {
                ckbRepairEmailAddressesBar.Checked = ckbRepairFactory.Checked;
                ckbRepairEmailAddressesBar.Enabled = !ckbRepairFactory.Checked;
            }
            if (OfficeComponent.RepairSupport.OutlookBar)
            {
                ckbRepairOutlookBar.Checked = ckbRepairFactory.Checked;
                ckbRepairOutlookBar.Enabled = !ckbRepairFactory.Checked;
            }
            if (OfficeComponent.RepairSupport.OutlookSendReceiveSettings)
            {
                ckbRepairSendReceiveSettings.Checked = ckbRepairFactory.Checked;
                ckbRepairSendReceiveSettings.Enabled = !ckbRepairFactory.Checked;
            }
        }

        /// <summary>
        /// Applies the default security level through Security.SetStandard. This handler shows the
        /// outcome only through the reload and re-read that follow.
        /// </summary>
        private void Default_Click(object sender, EventArgs e)
        {
            // set default security level
            Security.SetStandard(OfficeComponent);

            // reload settings and refresh the controls
            OfficeComponent.Reload();
            // Reload comes first so the radio buttons and check boxes show the levels actually
            // stored, not the ones clicked before.
            SetSecurityControls();
        }

        /// <summary>
        /// Checked maps straight onto DontTrustInstalledFiles on each click, with no separate apply
        /// step. SetSecurityControls reads the same property back into the box, so a checked box
        /// stands for true.
        /// </summary>
        private void TrustAddins_Click(object sender, EventArgs e)
        {
            (OfficeComponent as ISecuritySupport).Security.DontTrustInstalledFiles = ckbTrustAddins.Checked;
        }

        /// <summary>
        /// Writes the box state straight to AccessVBOM on each click. Like the add-in trust box, it
        /// has no apply button and no undo.
        /// </summary>
        private void TrustVBProjects_Click(object sender, EventArgs e)
        {
            (OfficeComponent as ISecuritySupport).Security.AccessVBOM = ckbTrustVBProjects.Checked;
        }

        /// <summary>
        /// Each tab loads its data only when it is selected. Switching tabs therefore always
        /// re-reads the component.
        /// </summary>
        private void TabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // Each branch runs only its own tab's setup. Most of them also send the host's Import,
            // Export and Remove state, so the host menu matches the page just shown.
            if (e.TabPage == tabRepair)
            {
                SetRepairControls();
                SetCorrectControls();
            }
            else if (e.TabPage == tabAddins)
            {
                SetAddinsControls();
            }
            else if (e.TabPage == tabSecurity)
            {
                SetSecurityControls();
            }
            else if (e.TabPage == tabEMails)
            {
                SetEMailControls();
            }
            else if (e.TabPage == tabAttachments)
            {
                SetAttachmentControls();
            }
            else if (e.TabPage == tabSignatures)
            {
                SetSignatureControls();
            }
            else if (e.TabPage == tabPSTFiles)
            {
                SetPSTControls();
            }
            else if (e.TabPage == tabJournal)
            {
                SetJournalControls();
            }
        }

        private void TabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 refreshes only the repair and add-in tabs here. The other tabs use the F5
            // shortcut on their own context-menu refresh entries.
            if (e.KeyCode == Keys.F5)
            {
                // Unlike RefreshDisabledItems_Click, F5 does not call Reload. The list is rebuilt
                // from the data the component already holds.
                if (tabControl1.SelectedTab == tabRepair)
                {
                    GetDisabledItemList();
                }
                else if (tabControl1.SelectedTab == tabAddins)
                {
                    // F5 on the add-in tab also skips Reload. The context-menu Refresh entry,
                    // RefreshAddins_Click, reloads first.
                    SetAddinsControls();
                }
            }
        }

        private void RefreshDisabledItems_Click(object sender, EventArgs e)
        {
            // Reload before re-listing, so disabled items changed outside this tool appear.
            OfficeComponent.Reload();
            GetDisabledItemList();
        }

        /// <summary>
        /// Reload before the rebuild, so add-ins that were added or removed outside this tool show
        /// up in the list.
        /// </summary>
        private void RefreshAddins_Click(object sender, EventArgs e)
        {
            OfficeComponent.Reload();
            SetAddinsControls();
        }

        /// <summary>
        /// Handles the Click from the event of all repair options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RepairCheckboxes_Click(object sender, EventArgs e)
        {
            // Quick repair is enabled only while at least one repair box is checked.
            btnQuickRepair.Enabled = ckbRepairFactory.Checked || ckbRepairOptions.Checked || ckbRepairToolbars.Checked || ckbRepairOutlookBar.Checked || ckbRepairEmailAddressesBar.Checked || ckbRepairSendReceiveSettings.Checked;
        }

        /// <summary>
        /// Handles the CheckedChanged from the event of all correct options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
        {
            // Correct is enabled only while at least one correct box is checked.
            btnCorrect.Enabled = ckbCorrectAll.Checked || ckbCorrectAutorun.Checked || ckbCorrectDisabledElements.Checked || ckbCorrectDocumentRecovery.Checked;
        }


        /// <summary>
        /// Sets up the repair and correct controls shown at start
        /// </summary>
        private void SetStartControls()
        {
            // The repair tab is the first one, so its two sections are filled on load without
            // waiting for a Selected event.
            SetRepairControls();
            SetCorrectControls();
        }

        #endregion
        #region Repair Tab

        /// <summary>
        /// Set up repair tab
        /// </summary>
        private void SetRepairControls()
        {
            // Set controls
            ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
            // Factory, options and toolbars are always shown but may be disabled. The three
            // bar-related boxes below are hidden entirely when not supported.
            ckbRepairOptions.Enabled = OfficeComponent.RepairSupport.Options;
            ckbRepairToolbars.Enabled = OfficeComponent.RepairSupport.Toolbars;

            ckbRepairOutlookBar.Visible = OfficeComponent.RepairSupport.OutlookBar;
            ckbRepairEmailAddressesBar.Visible = OfficeComponent.RepairSupport.OutlookAddressBar;
            ckbRepairSendReceiveSettings.Visible = OfficeComponent.RepairSupport.OutlookSendReceiveSettings;

            // The installer button and its include-user box share one support flag, so they appear
            // and disappear together.
            btnRepairWithInstaller.Visible = OfficeComponent.Supports.RepairWithInstaller;
            ckbRepairWithInstallerInclUser.Visible = OfficeComponent.Supports.RepairWithInstaller;
            // This divider is always hidden here, whatever the installer support is.
            divider1.Visible = false;

            // Set menu
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Export | SubMenu.Remove));
        }

        /// <summary>
        /// Handles the Click event of the quick repair button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuickRepair_Click(object sender, EventArgs e)
        {
            // The options object is built from the current check states, including boxes that are
            // disabled or hidden, whose state is then false.
            RepairOptions options = new RepairOptions();
            options.FactorySettings = ckbRepairFactory.Checked;
            options.Options = ckbRepairOptions.Checked;
            options.Toolbars = ckbRepairToolbars.Checked;
            options.OutlookAddressBar = ckbRepairEmailAddressesBar.Checked;
            options.OutlookBar = ckbRepairOutlookBar.Checked;
            options.OutlookSendReceiveSettings = ckbRepairSendReceiveSettings.Checked;
            // QuickRepair is inherited. With only the toolbars box checked, the options passed
            // carry FactorySettings false, Options false and Toolbars true, and every other flag
            // false.
            QuickRepair(options);

            // reset the repair options
            ckbRepairFactory.Checked = true;
            // Setting true and then false forces two CheckedChanged events.
            // RepairFactory_CheckedChanged therefore unchecks and re-enables every supported
            // sub-box, even if the factory box was already unchecked before the repair.
            ckbRepairFactory.Checked = false;
        }

        /// <summary>
        /// Handles the Click event of the repair with installer button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RepairWithInstaller_Click(object sender, EventArgs e)
        {
            // RepairWithInstaller is inherited. Its only argument is the include-user box state,
            // and that box is not reset afterwards, unlike the quick-repair boxes.
            RepairWithInstaller(ckbRepairWithInstallerInclUser.Checked);
        }

        #region Correct

        /// <summary>
        /// Set up corrcet controls
        /// </summary>
        private void SetCorrectControls()
        {
            // All correcting controls hang on one support flag and are shown or hidden as a block.
            // lblDisabledItemsCount is not in this block and keeps its last text and visibility.
            btnCorrect.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectAll.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectAutorun.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectDisabledElements.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            ckbCorrectDocumentRecovery.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            lblCorrectDescription.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
            lvwDisabledItems.Visible = OfficeComponent.Supports.CorrectingDisabledItems;

            // The list is filled only when correcting is supported. Otherwise the hidden controls
            // keep their old content.
            if (OfficeComponent.Supports.CorrectingDisabledItems)
                GetDisabledItemList();

        }

        /// <summary>
        /// Handles the Click event of the correct button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Correct_Click(object sender, EventArgs e)
        {
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItems = ckbCorrectDisabledElements.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecovery = ckbCorrectDocumentRecovery.Checked;
            (OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItems = ckbCorrectAutorun.Checked;
            // The three flags set above tell the shared DisabledItems object which categories to
            // correct. That same object is then handed to the inherited CorrectionDisabledItems.
            CorrectionDisabledItems((OfficeComponent as IDisabledElementsSupport).DisabledItems);
            // The controls are refreshed right after the correction, so the counts and list show
            // what remains.
            SetCorrectControls();

            // reset the correct options
            ckbCorrectAll.Checked = false;
            // GetDisabledItemList has just re-checked each category that still has items, and
            // these lines clear them again. Each box that actually changes raises
            // CorrectCheckboxes_CheckedChanged, which recomputes btnCorrect.Enabled from all four
            // boxes.
            ckbCorrectAutorun.Checked = false;
            ckbCorrectDisabledElements.Checked = false;
            ckbCorrectDocumentRecovery.Checked = false;
        }

        /// <summary>
        /// Gets item lists with disabled elements
        /// </summary>
        private void GetDisabledItemList()
        {
            // Each assignment both checks and enables a box only when its category has items. For
            // example, 0 recovery items leaves that box unchecked and disabled.
            ckbCorrectDisabledElements.Enabled = (ckbCorrectDisabledElements.Checked = CountOfDisabledItems > 0);
            ckbCorrectDocumentRecovery.Enabled = (ckbCorrectDocumentRecovery.Checked = CountOfDocumentRecoveryItems > 0);
            ckbCorrectAutorun.Enabled = (ckbCorrectAutorun.Checked = CountOfStartupItemsItems > 0);

            String itemText = Evrefen.OfficeCleanUP.Resources.strings.DisabledItemFound;
            // The singular text is used only for exactly one item. Zero and two or more use the
            // plural, e.g. "0 …", "1 …", "3 …".
            if (SumOfDisabledItems == 0 || SumOfDisabledItems > 1)
                itemText = Evrefen.OfficeCleanUP.Resources.strings.DisabledItemsFound;
            lblDisabledItemsCount.Text = String.Format("{0} {1}", SumOfDisabledItems, itemText);
            // The list is cleared even when nothing is found, so entries that were just corrected
            // disappear.
            lvwDisabledItems.Items.Clear();
            // The label turns red only here and nothing in this class sets the colour back. A
            // count that falls to 0 after a correction is therefore still drawn in red.
            if (SumOfDisabledItems > 0)
            {
                lblDisabledItemsCount.ForeColor = Color.Red;

                // Each category goes into its own list-view group, named with the same resource
                // text as its check box.
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas, Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectDisabledElements);
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas, Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectRestoreDocuments);
                AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas, Evrefen.OfficeCleanUP.Resources.strings.ckbCorrectAutorun);
            }
            else
            {
                // With no items at all, "correct all" cannot be used. It is not re-enabled here
                // when items appear again.
                ckbCorrectAll.Enabled = false;
            }
        }

        /// <summary>
        /// Add disabled entries to listview
        /// </summary>
        /// <param name="itms">itms the Items</param>
        /// <param name="groupName">the group name</param>
        private void AddDisabledListView(Evrefen.Office.Data.DisabledElements.ItemData[] itms, String groupName)
        {
            // Insert Disabled Items
            foreach (Evrefen.Office.Data.DisabledElements.ItemData itmDat in itms)
            {
                // Null entries in the data arrays are skipped, so the array length can exceed the
                // number of rows.
                if (itmDat != null)
                {
                    // One row is added for each non-null entry. The ItemData object is kept in Tag
                    // next to the displayed values.
                    ListViewItem itm = new ListViewItem();
                    itm.Tag = itmDat;
                    // ID fills the first column and FileName the second, which matches
                    // colDisabledItemID and colDisabledFileName.
                    itm.Text = itmDat.ID;
                    itm.SubItems.Add(itmDat.FileName);
                    // GetListviewGroup is inherited and is called with the same name for every row
                    // of one category. All of that category's rows therefore land in the group it
                    // returns for that name.
                    itm.Group = GetListviewGroup(lvwDisabledItems, groupName);
                    lvwDisabledItems.Items.Add(itm);
                }
            }
        }

        #endregion

        #endregion
        #region Security Tab

        /// <summary>
        /// Setup security controls
        /// </summary>
        private void SetSecurityControls()
        {
            // The security tab has no import, export or remove.
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Export | SubMenu.Remove));

            // Each level button is enabled by its own inherited support flag. A level the
            // component cannot use stays visible but greyed, while the two trust boxes below are
            // hidden instead.
            rdoVeryHigh.Enabled = SecuritySupportVeryHigh;
            // Each radio button carries its SecurityLevel in Tag. SetSecurity reads it from the
            // clicked button, so a Tag and the switch below must change together.
            rdoVeryHigh.Tag = SecurityLevel.VeryHigh;
            rdoHigh.Enabled = SecuritySupportHigh;
            rdoHigh.Tag = SecurityLevel.High;
            rdoMiddle.Enabled = SecuritySupportMiddle;
            rdoMiddle.Tag = SecurityLevel.Middle;
            rdoLow.Enabled = SecuritySupportLow;
            rdoLow.Tag = SecurityLevel.Low;
            ckbTrustAddins.Visible = SecuritySupportDontTrustInstalledFiles;
            ckbTrustVBProjects.Visible = SecuritySupportAccessVBOMSupport;

            // The default button depends on general security support, not on any single level, so
            // it can be enabled while some level buttons are greyed.
            btnDefault.Enabled = OfficeComponent.Supports.Security;

            // Without a Security object, the enabled state is set but the radio and check states
            // keep their previous values.
            Security sec = (OfficeComponent as ISecuritySupport).Security;
            if (sec == null)
                return;

            switch (sec.Level)
            {
                case SecurityLevel.VeryHigh:
                    // Setting Checked in code raises CheckedChanged but not Click. SetSecurity is
                    // wired to Click only, so showing the stored level never writes it back.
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
                // An unknown level leaves whichever radio button was checked before, at first
                // "very high" from the designer.
                default:
                    break;
            }

            // As with the radio buttons, setting Checked here raises no Click. TrustAddins_Click
            // and TrustVBProjects_Click therefore do not rewrite these values while the tab loads.
            ckbTrustAddins.Checked = sec.DontTrustInstalledFiles;
            ckbTrustVBProjects.Checked = sec.AccessVBOM;
        }

        #endregion
        #region add-ins Tab

        /// <summary>
        /// Sets up addin controls
        /// </summary>
        private void SetAddinsControls()
        {
            // Clearing first keeps repeated calls from doubling rows. It also drops the selection,
            // which is why editing is switched off further down.
            lvwAddins.Items.Clear();
            // Editing and listing are offered when either classic or COM add-ins are supported.
            lvwAddins.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            btnAddinChange.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
            cboLoadBehavior.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;

            // if not support for addins, return
            if (!OfficeComponent.Supports.Addins && !OfficeComponent.Supports.COMAddins)
            {
                // With neither add-in kind supported, all three host entries are switched off, and
                // the list stays empty and disabled.
                OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Export | SubMenu.Remove));
                return;
            }
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Export));
            // Remove is sent as enabled here, but EnableAddinEditControls(false) then sends it as
            // disabled again until an add-in is selected.
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Remove, true));

            EnableAddinEditControls(false);
            // Addins is read through IAddinSupport. Null entries are skipped, so the row count can
            // be lower than the collection length.
            foreach (Addin ai in (OfficeComponent as IAddinSupport).Addins)
            {
                if (ai != null)
                {
                    ListViewItem itm = new ListViewItem();
                    // FriendlyName fills the title column. The Addin itself goes in Tag, where the
                    // selection, apply and remove handlers read it back.
                    itm.Text = ai.FriendlyName;
                    itm.Tag = ai;

                    itm.SubItems.Add(ai.Description);
                    // An unknown load-behaviour value still gets an empty cell, so the later
                    // columns keep their positions.
                    LoadBehavior lb = LoadBehavior.Find(ai.LoadBehavior);
                    if (lb != null)
                    {
                        itm.SubItems.Add(lb.Name);
                    }
                    else
                    {
                        itm.SubItems.Add(string.Empty);
                    }
                    // File name is the fourth cell, after load behaviour. This order must match
                    // colAddinsFileName's position among the headers.
                    itm.SubItems.Add(ai.FileName);
                    // The type column shows the enum member name. A value with no name gives a
                    // null cell.
                    itm.SubItems.Add(Enum.GetName(typeof(AddinTypes), ai.Addintype));
                    lvwAddins.Items.Add(itm);
                }
            }
        }

        #endregion

        #region Mail Tab

        /// <summary>
        /// Sets up email controls
        /// </summary>
        private void SetEMailControls()
        {
            // Import stays available even with no accounts listed. Export and remove wait for a
            // selection.
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export | SubMenu.Remove));
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import, true));

            // check if support for e-mail ist given, because for versions > office 97 settings are in profile settings
            if (OfficeComponent.Version.Major < 9)
            {
                // For major versions below 9 the list is disabled but not cleared, and the profile
                // combo is left untouched because the method returns before FillChooseProfileList.
                lvwEMails.Enabled = false;
                EnableEMailControls(false);
                return;
            }

            // The list is cleared only on the supported path, right before the rows are added
            // again.
            lvwEMails.Items.Clear();
            // Each account gives one row with eight cells in header order: account, name, address,
            // incoming server, port, SSL, SMTP server and SMTP port.
            foreach (EMail em in (OfficeComponent as IOutlookBaseSupport).EMails)
            {
                if (em != null)
                {
                    ListViewItem lvw = new ListViewItem();
                    lvw.Text = em.Account;
                    lvw.SubItems.Add(em.Name);
                    lvw.SubItems.Add(em.EMailAddress);
                    // POP3 and IMAP share one column. The IMAP server is shown only when no POP3
                    // server is set.
                    if (string.IsNullOrEmpty(em.POP3Server))
                        lvw.SubItems.Add(em.IMAPServer);
                    else
                        lvw.SubItems.Add(em.POP3Server);
                    // The port and SSL columns are filled from the IMAP values even for POP3
                    // accounts.
                    lvw.SubItems.Add(em.IMAPPort.ToString());
                    // The SSL flag is shown as the localised yes or no text rather than as a
                    // Boolean.
                    lvw.SubItems.Add(em.IMAPUseSSL ? Evrefen.OfficeCleanUP.Resources.strings.Yes : Evrefen.OfficeCleanUP.Resources.strings.No);

                    lvw.SubItems.Add(em.SMTPServer);
                    lvw.SubItems.Add(em.SMTPPort.ToString());

                    // Rows are grouped by profile name, one group per profile.
                    lvw.Group = GetListviewGroup(lvwEMails, em.Profile);

                    // The EMail object is kept in Tag, where export and the default-account
                    // handler read it back.
                    lvw.Tag = em;
                    lvwEMails.Items.Add(lvw);
                }
            }
            // The profile list is rebuilt after the accounts, because the default choice is taken
            // from EMails.
            FillChooseProfileList();
        }

        /// <summary>
        /// Rebinds the profile combo from EMail.GetProfileList and selects the stored default. The
        /// _isLoading guard keeps that selection from being written back as a user choice.
        /// </summary>
        private void FillChooseProfileList()
        {
            // Profiles are not selectable up to version 2000. The combo box stays disabled and
            // empty.
            if (OfficeComponent.Version.Major <= 9) // version 2000 and older
                return;
            // Set before DataSource is assigned, because binding a new list and setting
            // SelectedIndex or SelectedItem can both raise SelectedIndexChanged.
            _isLoading = true;

            List<String> list = EMail.GetProfileList(OfficeComponent);
            // A leading entry starting with "<" is dropped, and the localised "choose profile"
            // text takes index 0. Index 0 therefore always means "no fixed profile".
            if (list.Count > 0 && list[0].StartsWith("<"))
                list.RemoveAt(0);
            // Worked example: a returned list of "<x>", "Work" and "Home" loses its first entry
            // and becomes the placeholder, "Work" and "Home", so "Work" sits at index 1.
            list.Insert(0, Evrefen.OfficeCleanUP.Resources.strings.ChooseProfile);
            // Binding a fresh List each time replaces the old items in one step instead of editing
            // them one by one.
            cboOutlookProfiles.DataSource = list;

            // Array.Find returns the first account whose IsDefaultProfile is true, or null when
            // there is none. Only that account's Profile name is used below.
            EMail defaultProfile = Array.Find((OfficeComponent as IOutlookBaseSupport).EMails, delegate(EMail emailInternal) { return emailInternal.IsDefaultProfile; });
            // Index 0 is shown when no account is flagged as default, or when the client prompts
            // for a profile at logon.
            if (defaultProfile == null || (OfficeComponent as IOutlookExtendedSupport).PickLogonProfile)
                cboOutlookProfiles.SelectedIndex = 0;
            else
                cboOutlookProfiles.SelectedItem = defaultProfile.Profile;
            // Cleared only after the selection is final, so the guarded handler reacts to user
            // changes alone from here on.
            _isLoading = false;
        }

        #endregion

        #region Attachment Tab

        /// <summary>
        /// Sets up attachment controls
        /// </summary>
        private void SetAttachmentControls()
        {
            // The attachments tab never uses the host's import, export or remove entries, whatever
            // the version.
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Export | SubMenu.Remove));

            // Attachment blocking is handled only from version 10 on. Older versions get every
            // control disabled and no list.
            if (OfficeComponent.Version.Major < 10)
            {
                lvwAttachBlocked.Enabled = false;
                lvwAttachUnblocked.Enabled = false;
                btnAttachBlockAll.Enabled = false;
                btnAttachBlockCurrent.Enabled = false;
                btnAttachUnblockAll.Enabled = false;
                btnAttachUnblockCurrent.Enabled = false;
                ckbSecurityManagedByExchange.Enabled = false;

                return;
            }

            // Both lists are emptied before the loop, so an item moved between them never shows up
            // twice.
            lvwAttachBlocked.Items.Clear();
            lvwAttachUnblocked.Items.Clear();

            // The counter advances for every entry, blocked or not, so Tags are positions in
            // AttachmentSecurity. For example, entries that are blocked, unblocked and blocked get
            // Tags 0, 1 and 2 across the two lists.
            int i = 0;
            // Without extended support, both lists stay empty but the Exchange flag is still read.
            if (OfficeComponent as IOutlookExtendedSupport != null)
            {
                foreach (Attachment ai in (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity)
                {
                    ListViewItem lvw = new ListViewItem();
                    lvw.Text = ai.Extension;
                    lvw.SubItems.Add(ai.Description);
                    // Tag holds the position in AttachmentSecurity in enumeration order. The block
                    // and unblock handlers index back with it, so the list must be rebuilt
                    // whenever that collection changes order.
                    lvw.Tag = i;

                    // IsBlocked decides which list a row lands in. The block and unblock handlers
                    // flip this flag, save, and rebuild, and that rebuild is what moves the row to
                    // the other list.
                    if (ai.IsBlocked)
                    {
                        lvwAttachBlocked.Items.Add(lvw);
                    }
                    else
                    {
                        lvwAttachUnblocked.Items.Add(lvw);
                    }
                    i++;
                }
            }

            if (OfficeComponent as IOutlookBaseSupport != null)
            {
                // Setting Checked here raises CheckedChanged, which writes the same value back to
                // the component.
                ckbSecurityManagedByExchange.Checked = (OfficeComponent as IOutlookBaseSupport).UseExchangeServerSecurity;
            }
        }

        #endregion

        #region Signatures Tab

        /// <summary>
        /// Sets up signature controls
        /// </summary>
        private void SetSignatureControls()
        {
            // Import works without a selection. Export and remove need one, see
            // EnableSignatureControls.
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export | SubMenu.Remove));
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import, true));

            // check if support for e-mail and signatures are given, because for versions > office 97 settings are in profile settings
            if (OfficeComponent.Version.Major < 9)
            {
                // On versions below 9 the list and preview are disabled.
                // EnableSignatureControls(false) also empties the preview and switches export and
                // remove off in both menus.
                lvwSignatures.Enabled = false;
                rtfSignature.Enabled = false;
                EnableSignatureControls(false);
                return;
            }

            lvwSignatures.Items.Clear();
            // Only the name is shown. The Signature in Tag supplies the RTF file for the preview
            // and the objects passed to export and delete.
            foreach (Signature sig in (OfficeComponent as IOutlookBaseSupport).Signatures)
            {
                // Signature File name
                ListViewItem itm = new ListViewItem();
                itm.Text = sig.Name;
                itm.Tag = sig;
                lvwSignatures.Items.Add(itm);
            }
            // The preview is cleared because no signature is selected after a refresh.
            rtfSignature.Text = null;
        }

        #endregion
        #region PST Files Tab

        /// <summary>
        /// Sets up PST file controls
        /// </summary>
        private void SetPSTControls()
        {
            // Import and remove are sent as enabled for the tab. Export waits for a selection.
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export));
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Remove, true));

            // check if support for e-mail ist given, because for versions > office 97 settings are in profile settings
            if (OfficeComponent.Version.Major < 9)
            {
                // Both repair-tool entries are disabled for versions below 9. For newer versions,
                // OutlookControl_Load decides whether the OST entry is visible.
                lvwPSTFiles.Enabled = false;
                EnablePSTFileControls(false);
                mnuStartPSTRepairTool.Enabled = false;
                mnuStartOSTRepairTool.Enabled = false;
                return;
            }

            lvwPSTFiles.Items.Clear();
            // Null entries are skipped, as in the other lists.
            foreach (PSTFile pst in (OfficeComponent as IOutlookBaseSupport).PSTFiles)
            {
                if (pst != null)
                {
                    ListViewItem itm = new ListViewItem();
                    // Name and comment fill the first two columns. The third cell, the file name,
                    // depends on whether the file still exists.
                    itm.Text = pst.Name;
                    itm.SubItems.Add(pst.Comment);
                    // A data file whose path no longer exists stays listed, in red, with a "not
                    // found" note after its name. Size and date come from the missing FileInfo.
                    if(!pst.FileInfo.Exists)
                    {
                        itm.ForeColor = Color.Red;
                        // For a missing file named a.pst, this cell reads "a.pst (" followed by
                        // the not-found text and ")".
                        itm.SubItems.Add(string.Format("{0} ({1})", pst.FileInfo.Name, Evrefen.OfficeCleanUP.Resources.strings.FileNotFound));
                    }
                    else
                        itm.SubItems.Add(pst.FileInfo.Name);
                    
                    // FormatedFileSize comes already formatted from PSTFile. The size column is
                    // right-aligned in InitializeComponent.
                    itm.SubItems.Add(pst.FormatedFileSize);
                    // "G" is the general date and time pattern of the current culture, a short
                    // date followed by a long time.
                    itm.SubItems.Add(pst.FileInfo.LastWriteTime.ToString("G"));
                    // mnuPSTFileOpenPath_Click opens this same DirectoryName for the first
                    // selected row.
                    itm.SubItems.Add(pst.FileInfo.DirectoryName);
                    // Rows are grouped by profile, as on the mail tab.
                    itm.Group = GetListviewGroup(lvwPSTFiles, pst.Profile);

                    // The PSTFile in Tag is what export, delete and open-folder read back.
                    itm.Tag = pst;
                    lvwPSTFiles.Items.Add(itm);
                }
            }
        }

        #endregion
        #region Journal Tab

        /// <summary>
        /// Sets up journal controls
        /// </summary>
        private void SetJournalControls()
        {
            // The journal tab switches off all three host entries, because journals are changed
            // only through their check boxes.
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Export | SubMenu.Remove));

            // Cleared before the reload, so a refresh never duplicates journal rows.
            lvwJournals.Items.Clear();
            // No version check is made here. The journal tab is never removed in
            // OutlookControl_Load, so it is filled on every version through
            // IOutlookJournalSupport.
            foreach (Journal jo in (OfficeComponent as IOutlookJournalSupport).Journals)
            {
                if (jo != null)
                {
                    ListViewItem itm = new ListViewItem();
                    itm.Text = jo.Description;
                    // UserEntry fills the configurable column as the localised yes or no text.
                    itm.SubItems.Add(jo.UserEntry ? Evrefen.OfficeCleanUP.Resources.strings.Yes : Evrefen.OfficeCleanUP.Resources.strings.No);
                    // Checked is set before the item is added. ItemCheck fires only for items
                    // already in the list, so loading does not save every journal again.
                    itm.Checked = jo.Enabled;
                    // Journals_ItemCheck finds this Journal again by the row's index in the list.
                    itm.Tag = jo;
                    lvwJournals.Items.Add(itm);
                }
            }
        }

        #endregion



        #region E-Mail Tab Events & Methode

        /// <summary>
        /// The one-argument SetSecurity is not declared in this class and comes from the base. A
        /// sender that is not a RadioButton arrives there as null because of the as cast.
        /// </summary>
        private void SetSecurity(object sender, EventArgs e)
        {
            // Clicks from all four radio buttons arrive here. The level comes from the sender's
            // Tag.
            SetSecurity(sender as RadioButton);
        }

        /// <summary>
        /// Selection of a listview item
        /// </summary>
        private void Addins_SelectedIndexChanged(object sender, EventArgs e)
        {
            Addin ai = null;
            if (lvwAddins.SelectedItems.Count < 1)
            {
                EnableAddinEditControls(false);
                return;
            }

            // Only the first selected row counts, even when several rows are selected.
            ai = lvwAddins.SelectedItems[0].Tag as Addin;
            // VSTO add-ins are listed but their load behaviour cannot be edited here.
            if (ai == null || ai.Addintype.ToString() == "VSTO")
            {
                EnableAddinEditControls(false);
                return;
            }
            else
            {
                // Editing is switched on before the fields are filled, because
                // EnableAddinEditControls(true) leaves the title and combo text alone while the
                // false path clears them.
                EnableAddinEditControls(true);
                lblAddinTitleName.Text = ai.FriendlyName;
                // The combo box shows no entry when the add-in's value has no matching
                // LoadBehavior.
                cboLoadBehavior.SelectedItem = LoadBehavior.Find(ai.LoadBehavior);
            }
        }

        private void AddinChange_Click(object sender, EventArgs e)
        {
            // Without a selection nothing is saved, and the edit controls keep their present
            // state.
            if (lvwAddins.SelectedItems.Count < 1)
                return;
            Addin ai = lvwAddins.SelectedItems[0].Tag as Addin;
            if (ai != null)
            {
                // The chosen entry is looked up again before it is stored, so the saved value
                // comes from LoadBehavior.Find.
                ai.LoadBehavior = LoadBehavior.Find(cboLoadBehavior.SelectedValue as LoadBehavior);
                ai.Save();
                // The list is rebuilt after saving, which also clears the selection and disables
                // editing.
                SetAddinsControls();
            }
        }

        /// <summary>
        /// The combo box, Apply button and Remove menu entry follow enable together. Only the false
        /// path clears the title and combo text.
        /// </summary>
        private void EnableAddinEditControls(Boolean enable)
        {
            if (!enable)
            {
                // Clearing these means a stale title or load behaviour is never shown next to an
                // empty selection.
                lblAddinTitleName.Text = null;
                cboLoadBehavior.Text = null;
                // With nothing editable, Remove is turned off in the host menu as well as in the
                // context menu.
                OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Remove));
            }
            else
            {
                OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Remove, true));
            }
            // Import and export are always off while the add-in tab is shown.
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Export));
            // The combo box is re-enabled here after SetAddinsControls enabled it for the tab, so
            // its final state follows the selection.
            cboLoadBehavior.Enabled = enable;
            btnAddinChange.Enabled = enable;
            mnuAddinsRemove.Enabled = enable;
        }

        /// <summary>
        /// Removal runs at once on the first selected add-in. Unlike data-file deletion, no
        /// question is asked first.
        /// </summary>
        private void AddinsRemove_Click(object sender, EventArgs e)
        {
            Addin ai = null;
            if (lvwAddins.SelectedItems.Count < 1)
                return;
            ai = lvwAddins.SelectedItems[0].Tag as Addin;
            if (ai != null)
            {
                // After removal the list is rebuilt from the component, so the row disappears only
                // if the removal took effect.
                ai.Remove();
                SetAddinsControls();
            }
        }

        /// <summary>
        /// This is the context-menu entry. The host toolbar reaches the tool through the public
        /// StartPSTRepairTool near the end of this class.
        /// </summary>
        private void PSTFileRepairTool_Click(object sender, EventArgs e)
        {
            (OfficeComponent as IOutlookBaseSupport).StartPSTRepairTool();
        }

        /// <summary>
        /// This is the context-menu entry for the OST tool. Its visibility is set in
        /// OutlookControl_Load from ExistsExchangeAccount.
        /// </summary>
        private void OSTFileRepairTool_Click(object sender, EventArgs e)
        {
            (OfficeComponent as IOutlookBaseSupport).StartOSTRepairTool();
        }

        private void PSTFileImport_Click(object sender, EventArgs e)
        {
            String message = null;
            // FileName is cleared so that the dialog offers neither the previous choice nor the
            // name "openFileDialog1" set in InitializeComponent.
            openFileDialog1.FileName = null;
            // openFileDialog1 is shared with signature and mail import, and signature import turns
            // Multiselect on. Each user therefore sets it explicitly before showing the dialog.
            openFileDialog1.Multiselect = false;
            openFileDialog1.Filter = Evrefen.OfficeCleanUP.Resources.strings.PSTFileOpenDialogFilter;
            // Cancel leaves the list unchanged. Otherwise the list is not refreshed here, so a new
            // file appears only after Refresh.
            if (openFileDialog1.ShowDialog() == DialogResult.Cancel)
                return;
            // import file
            PSTFile.Import(OfficeComponent, openFileDialog1.FileName, out message, Handle);
        }

        private void PSTFileExport_Click(object sender, EventArgs e)
        {
            if (lvwPSTFiles.SelectedItems.Count < 1)
                return;

            // Stays null if the framework dialog throws, see the catch below.
            String destination = null;
            // The user setting chooses between the shell API folder dialog and the framework
            // dialog. Both start in the Documents folder.
            if (Frame.UserSettings.UseAPIFolderDialog)
            {
                // This is the shell-API path. Selection, expansion and status text are set before
                // the dialog opens.
                ShellBrowseForFolderDialog folderDlg = new ShellBrowseForFolderDialog();
                folderDlg.SetSelection(IntPtr.Zero, Evrefen.OfficeCleanUP.Resources.strings.SelectFolder);
                folderDlg.SetExpanded(IntPtr.Zero, Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                folderDlg.SetStatusText(IntPtr.Zero, Evrefen.OfficeCleanUP.Resources.strings.SelectFolder);
                // The dialog is rooted at the CSIDL_MYDOCUMENTS special folder.
                folderDlg.RootSpecialFolder = ShellApi.CSIDL.CSIDL_MYDOCUMENTS;
                if (folderDlg.ShowDialog() == DialogResult.Cancel)
                    return;
                destination = folderDlg.FullName;
            }
            else
            {
                // Any exception from the framework dialog leaves destination null, and the export
                // is still attempted with it.
                try
                {
                    folderBrowserDialog1.Description = Evrefen.OfficeCleanUP.Resources.strings.SelectFolder;
                    // The framework dialog starts in the Documents folder. The Description is
                    // overwritten here, so whatever SetDefaultTexts or an earlier caller put there
                    // is replaced.
                    folderBrowserDialog1.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    // Passing this as owner keeps the dialog modal over the control's window.
                    if (folderBrowserDialog1.ShowDialog(this) == DialogResult.Cancel)
                        return;
                    destination = folderBrowserDialog1.SelectedPath;
                }
                catch { }
            }

            // Every selected row with a Tag is collected, not just the first, so several data
            // files can be exported in one call.
            List<PSTFile> PSTFiles = new List<PSTFile>();
            foreach (ListViewItem item in lvwPSTFiles.SelectedItems)
            {
                if (item != null && item.Tag != null)
                {
                    PSTFiles.Add(item.Tag as PSTFile);
                }
            }
            // On failure, every selected file is named in one message. A hint is added when the
            // mail client is running, since open data files cannot be copied.
            bool success = PSTFile.Export(PSTFiles, destination, Handle);
            if (!success)
            {
                // With two files named A and B, the resource text's placeholder receives "A, B".
                string message = string.Format(Evrefen.OfficeCleanUP.Resources.strings.OutlookPSTFileExportFailed, string.Join(", ", PSTFiles.Select((p) => p.Name)));
                // IsRunning is checked only after a failure, to decide whether to add the
                // open-file hint.
                if (OfficeComponent.IsRunning)
                {
                    message += string.Format(" {0}", Evrefen.OfficeCleanUP.Resources.strings.OutlookPSTFileExportOutlookIsOpen);
                }
                
                // The message is shown modally over this control, with the Info title and an
                // information icon.
                MessageBox.Show(this, message, Evrefen.OfficeCleanUP.Resources.strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Refresh here rebuilds from the component without calling Reload first.
        /// </summary>
        private void PSTFilesRefresh_Click(object sender, EventArgs e)
        {
            SetPSTControls();
        }

        /// <summary>
        /// Only the export state depends on the selection. With no row selected, export is switched
        /// off in both menus.
        /// </summary>
        private void PSTFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwPSTFiles.SelectedItems.Count < 1)
            {
                EnablePSTFileControls(false);
                return;
            }
            EnablePSTFileControls(true);
        }

        /// <summary>
        /// Delete and open-folder are not switched here. Their handlers check the selection
        /// themselves before they act.
        /// </summary>
        private void EnablePSTFileControls(Boolean enable)
        {
            OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export, enable));
            mnuPSTFilesExport.Enabled = enable;
        }

        private void lvwPSTFiles_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right click re-evaluates the selection before the context menu opens, so
                // Export matches what is under the cursor.
                PSTFiles_SelectedIndexChanged(sender, e);
            }
        }


        /// <summary>
        /// Deletes every selected data file after a yes/no question, then rebuilds the list once.
        /// </summary>
        private void mnuPSTFileDelete_Click(object sender, EventArgs e)
        {
            // No is the default button, so pressing Enter does not delete anything.
            if (MessageBox.Show(Frame.Form, Evrefen.OfficeCleanUP.Resources.strings.SureToDeletePST, Evrefen.OfficeCleanUP.Resources.strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;
            if (lvwPSTFiles.SelectedItems.Count > 0)
            {
                // Every selected file is deleted, and the list is rebuilt only once at the end.
                foreach (ListViewItem item in lvwPSTFiles.SelectedItems)
                {
                    // The list is rebuilt after the loop rather than inside it, so SelectedItems
                    // is not cleared while it is being enumerated.
                    if (item != null && item.Tag != null)
                    {
                        (item.Tag as PSTFile).Delete(Frame);
                    }
                }
                SetPSTControls();
            }
        }

        /// <summary>
        /// Opens a shell window on the folder of the first selected data file.
        /// </summary>
        private void mnuPSTFileOpenPath_Click(object sender, EventArgs e)
        {
            // Only the first selected file's folder is opened.
            if (lvwPSTFiles.SelectedItems.Count == 0) return;
            PSTFile pst = lvwPSTFiles.SelectedItems[0].Tag as PSTFile;
            if (pst != null)
            {
                // Explorer is started from the Windows folder, with the data file's directory as
                // argument.
                Processing.ProgramStart("explorer.exe", Frame.Windows.GetWindowsPath(), pst.FileInfo.DirectoryName);
            }
        }



        #endregion
        #region Signatures Tab

        /// <summary>
        /// Loads the selected signature's RTF file into the read-only preview and switches export
        /// and delete on.
        /// </summary>
        private void Signatures_SelectedIndexChanged(object sender, EventArgs e)
        {
            Signature sig = null;

            if (lvwSignatures.SelectedItems.Count < 1)
            {
                EnableSignatureControls(false);
                return;
            }

            // Only the first selected signature is previewed.
            sig = lvwSignatures.SelectedItems[0].Tag as Signature;
            // A signature without an RTF file keeps the previous preview and button state, so
            // nothing can be loaded into the preview.
            if (sig == null)
                return;
            if (sig.RTFFile == null)
                return;
            EnableSignatureControls(true);
            // EnableSignatureControls clears the preview first, so it shows only the newly loaded
            // file.
            rtfSignature.LoadFile(sig.RTFFile.FullName, RichTextBoxStreamType.RichText);
        }

        /// <summary>
        /// Exports every selected signature, not just the first, to one folder chosen through
        /// FolderBrowse.
        /// </summary>
        private void SignatureExport_Click(object sender, EventArgs e)
        {
            if (lvwSignatures.SelectedItems.Count < 1)
                return;
            // Export runs with whatever FolderBrowse returns, including when the dialog was left
            // without a choice.
            String destination = FolderBrowse(null);
            // Rows whose Tag is null are left out, so the list can be shorter than the selection.
            List<Signature> sigList = new List<Signature>();
            foreach (ListViewItem item in lvwSignatures.SelectedItems)
            {
                if (item != null && item.Tag != null)
                {
                    sigList.Add(item.Tag as Signature);
                }
            }
            // The signatures, the destination and this control are handed to Signature.Export in
            // one call.
            Signature.Export(sigList, destination, this);
        }

        /// <summary>
        /// Imports one or more signature files chosen in the shared open dialog.
        /// </summary>
        private void SignatureImport_Click(object sender, EventArgs e)
        {
            openFileDialog1.FileName = null;
            openFileDialog1.Filter = Evrefen.OfficeCleanUP.Resources.strings.SignatureFileFilter;
            // Several signature files can be imported at once, then the list is reloaded.
            openFileDialog1.Multiselect = true;
            if (openFileDialog1.ShowDialog() == DialogResult.Cancel)
                return;
            // FileNames holds every chosen path when Multiselect is on.
            Signature.Import(openFileDialog1.FileNames, this);
            // The refresh handler is called directly so that imported signatures appear at once.
            SignatureRefresh_Click(sender, e);
        }

        /// <summary>
        /// Deletes all selected signatures without a question, unlike the data-file delete.
        /// </summary>
        private void SignatureDelete_Click(object sender, EventArgs e)
        {
            if (lvwSignatures.SelectedItems.Count < 1)
                return;

            List<Signature> sigList = new List<Signature>();
            foreach (ListViewItem item in lvwSignatures.SelectedItems)
            {
                if (item != null && item.Tag != null)
                {
                    sigList.Add(item.Tag as Signature);
                }
            }
            // All selected signatures are deleted in one call, then the list is reloaded.
            Signature.Delete(sigList);
            SignatureRefresh_Click(sender, e);
        }

        /// <summary>
        /// Rebuilds the list without calling Reload, like the data-file refresh.
        /// </summary>
        private void SignatureRefresh_Click(object sender, EventArgs e)
        {
            SetSignatureControls();
        }

        /// <summary>
        /// Both menus follow the same flag here, and the preview is always emptied.
        /// </summary>
        private void EnableSignatureControls(Boolean enable)
        {
            if (enable)
            {
                // Export and remove in the host menu follow the selection, as the context-menu
                // entries below do.
                OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export | SubMenu.Remove, true));
            }
            else
            {
                OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export | SubMenu.Remove));
            }
            // The context-menu delete and export entries follow the same flag as the host menu
            // entries.
            mnuSignsDelete.Enabled = enable;
            mnuSignsExport.Enabled = enable;
            rtfSignature.Text = null;
        }

        /// <summary>
        /// Right-click runs the selection handler first, so the context menu reflects the row under
        /// the cursor.
        /// </summary>
        private void lvwSignatures_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Signatures_SelectedIndexChanged(sender, e);
            }
        }

        #endregion
        #region Journal Tab

        /// <summary>
        /// Handles the Journals ItemCheck event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemCheckEventArgs"/> instance containing the event data.</param>
        private void Journals_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check mark changes, so NewValue holds the state that is
            // being saved. Each change is written right away.
            Journal jo = lvwJournals.Items[e.Index].Tag as Journal;
            if (jo != null)
            {
                // Checked gives true. Unchecked and Indeterminate both give false.
                jo.Enabled = (e.NewValue == CheckState.Checked ? true : false);
                // Each journal is saved on its own, through the component passed in.
                jo.Save(OfficeComponent);
            }
        }

        #endregion
        #region Attachment Tab

        /// <summary>
        /// Handles the Click event of the AttachBlockAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void AttachBlockAll_Click(object sender, EventArgs e)
        {
            // Only rows in the unblocked list are changed. Rows with a null Tag are skipped.
            foreach (ListViewItem item in lvwAttachUnblocked.Items)
            {
                // Only rows whose Tag holds a position are flagged. The int Tag indexes
                // AttachmentSecurity directly.
                if (item != null && item.Tag != null)
                {
                    (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity[(int)item.Tag].IsBlocked = true;
                }
            }
            // The list is cleared before the save. SetAttachmentControls then rebuilds both lists
            // from the saved state.
            lvwAttachUnblocked.Items.Clear();
            // The whole AttachmentSecurity collection is saved in one call, not only the changed
            // entries.
            Attachment.Save(OfficeComponent, (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity);
            SetAttachmentControls();
        }

        private void AttachBlockCurrent_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selection. Otherwise all selected rows are blocked in one
            // save.
            if (lvwAttachUnblocked.SelectedItems.Count < 1)
                return;
            // Every selected row is flagged before the single save.
            foreach (ListViewItem item in lvwAttachUnblocked.SelectedItems)
            {
                if (item != null && item.Tag != null)
                {
                    (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity[(int)item.Tag].IsBlocked = true;
                }
            }
            Attachment.Save(OfficeComponent, (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity);
            SetAttachmentControls();
        }

        private void AttachUnblockCurrent_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selection. Otherwise all selected rows are unblocked in
            // one save.
            if (lvwAttachBlocked.SelectedItems.Count < 1)
                return;
            // Every selected blocked row is flagged unblocked before the single save.
            foreach (ListViewItem item in lvwAttachBlocked.SelectedItems)
            {
                if (item != null && item.Tag != null)
                {
                    (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity[(int)item.Tag].IsBlocked = false;
                }
            }
            Attachment.Save(OfficeComponent, (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity);
            SetAttachmentControls();
        }

        private void AttachUnblockAll_Click(object sender, EventArgs e)
        {
            // Unblock-all walks every row of the blocked list, selected or not.
            foreach (ListViewItem item in lvwAttachBlocked.Items)
            {
                if (item != null && item.Tag != null)
                {
                    (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity[(int)item.Tag].IsBlocked = false;
                }
            }
            // The list is cleared before the save. The rebuild below refills both lists.
            lvwAttachBlocked.Items.Clear();
            Attachment.Save(OfficeComponent, (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity);
            SetAttachmentControls();
        }

        /// <summary>
        /// The menu state follows whether this list has a selection.
        /// </summary>
        private void lvwAttachBlocked_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwAttachBlocked.SelectedItems.Count < 1)
            {
                EnableAttachControls(false);
                return;
            }
            EnableAttachControls(true);
        }

        /// <summary>
        /// The unblocked list drives the same two menu entries as the blocked list.
        /// </summary>
        private void lvwAttachUnblocked_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwAttachUnblocked.SelectedItems.Count < 1)
            {
                EnableAttachControls(false);
                return;
            }
            EnableAttachControls(true);
        }

        private void EnableAttachControls(Boolean enable)
        {
            // One flag drives both "current" entries, whichever list raised the change.
            mnuAttachBlockCurrent.Enabled = enable;
            mnuAttachUnblockCurrent.Enabled = enable;
        }

        /// <summary>
        /// Right-click re-runs the selection handler before the context menu opens.
        /// </summary>
        private void lvwAttachBlocked_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                lvwAttachBlocked_SelectedIndexChanged(sender, e);
            }
        }

        private void lvwAttachUnblocked_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                lvwAttachUnblocked_SelectedIndexChanged(sender, e);
            }
        }



        #endregion

        #region E-Mail Tab Events & Methode

        /// <summary>
        /// Handles the CheckedChanged event of the SecurityManagedByExchange control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ckbSecurityManagedByExchange_CheckedChanged(object sender, EventArgs e)
        {
            (OfficeComponent as IOutlookBaseSupport).UseExchangeServerSecurity = ckbSecurityManagedByExchange.Checked;
        }

        /// <summary>
        /// Handles the Click event of the EMailExport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void EMailExport_Click(object sender, EventArgs e)
        {
            // The suggested file name comes from the backup naming used for registry exports, in
            // the Documents folder.
            if (lvwEMails.SelectedItems.Count < 1)
                return;
            saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The returned name becomes the suggested file name. The export below uses the same
            // RegeditFormat, so the suggestion and the written format agree.
            saveFileDialog1.FileName = Frame.CreateRegistryBackupFile(saveFileDialog1.InitialDirectory, BackupTypes.RegeditFormat);
            saveFileDialog1.Filter = Evrefen.OfficeCleanUP.Resources.strings.EMailFileDialogFilter;
            saveFileDialog1.Title = Evrefen.OfficeCleanUP.Resources.strings.SaveAs;
            if (saveFileDialog1.ShowDialog() == DialogResult.Cancel)
                return;
            // Every selected account with a Tag is exported together into the one chosen file.
            List<EMail> emailList = new List<EMail>();
            foreach (ListViewItem item in lvwEMails.SelectedItems)
            {
                if (item != null && item.Tag != null)
                {
                    emailList.Add(item.Tag as EMail);
                }
            }
            // Writes the collected accounts to the chosen path in registry-export format.
            EMail.Export(OfficeComponent, emailList, saveFileDialog1.FileName, BackupTypes.RegeditFormat);
        }

        /// <summary>
        /// Handles the Click event of the EMailImport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void EMailImport_Click(object sender, EventArgs e)
        {
            // The shared open dialog is reset to single selection, and its file name is cleared
            // before it opens.
            openFileDialog1.Multiselect = false;
            openFileDialog1.FileName = null;
            openFileDialog1.Filter = Evrefen.OfficeCleanUP.Resources.strings.EMailFileDialogOpenFilter;
            // The import dialog starts in the Documents folder, where export suggests saving.
            openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (openFileDialog1.ShowDialog() == DialogResult.Cancel)
                return;
            // Registry format is the default. Only the extension check below switches to the
            // settings-backup format.
            BackupTypes backupType = BackupTypes.RegeditFormat;
            // The extension decides the format. ".ocb" in any case is read as a settings backup,
            // anything else as a registry export.
            if (openFileDialog1.FileName.EndsWith(".ocb", StringComparison.InvariantCultureIgnoreCase))
                backupType = BackupTypes.XmlFormat;
            // Import needs only the path and the format, and does not use OfficeComponent.
            EMail.Import(openFileDialog1.FileName, backupType);

            // The list is reloaded so imported accounts appear.
            SetEMailControls();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboOutlookProfiles control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cboOutlookProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while FillChooseProfileList rebinds, or rebinding would overwrite the stored
            // default.
            if(_isLoading) return;
            // Index 0 is the "choose profile" placeholder. It turns off forced loading and clears
            // the default profile name.
            if (cboOutlookProfiles.SelectedIndex == 0)
            {
                (OfficeComponent as IOutlookExtendedSupport).LoadAlwaysDefaultProfile(false);
                (OfficeComponent as IOutlookExtendedSupport).SetDefaultProfile(string.Empty);
            }
            else
            {
                (OfficeComponent as IOutlookExtendedSupport).LoadAlwaysDefaultProfile(true);
                (OfficeComponent as IOutlookExtendedSupport).SetDefaultProfile(cboOutlookProfiles.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// handles the clicking the button for setting default profile
        /// </summary>
        private void SetDefaultAccount_Click(object sender, EventArgs e)
        {
            // Passes the EMail object itself to SetDefaultProfile, whereas the combo handler
            // passes a profile name. The profile combo is not rebuilt afterwards.
            if (lvwEMails.SelectedItems.Count < 1)
                return;

            // Only the first selected account is used.
            EMail eml = lvwEMails.SelectedItems[0].Tag as EMail;
            if (eml != null)
            {
                (OfficeComponent as IOutlookExtendedSupport).SetDefaultProfile(eml);
            }
        }

        /// <summary>
        /// Rebuilds the mail list and profile combo without calling Reload first.
        /// </summary>
        private void EMailRefresh_Click(object sender, EventArgs e)
        {
            SetEMailControls();
        }

        /// <summary>
        /// Export in both menus follows whether any account row is selected.
        /// </summary>
        private void lvwEMails_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwEMails.SelectedItems.Count < 1)
            {
                EnableEMailControls(false);
                return;
            }
            EnableEMailControls(true);
        }

        private void EnableEMailControls(Boolean enable)
        {
            // Remove is never enabled on the mail tab. Export follows the selection.
            if (enable)
                OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export, true));
            else
                OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export | SubMenu.Remove));
            mnuEMailExport.Enabled = enable;
        }

        private void lvwEMails_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                lvwEMails_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Forwards the column click to the base list view sorting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Sorting lives in the base class. This handler only exists so the designer can wire
            // it.
            base.GeneralListView_ColumnClick(sender, e);
        }

        #endregion

        #region Include in tool bar

        /// <summary>
        /// Imports the current tab
        /// </summary>
        public void Import(object sender, EventArgs e)
        {
            // Toolbar import is routed to the tab that is shown. Other tabs ignore it.
            if (tabControl1.SelectedTab == tabEMails)
            {
                // Each branch returns after its handler runs, so exactly one import runs. Tabs not
                // listed fall through and nothing happens.
                EMailImport_Click(sender, e);
                return;
            }
            if (tabControl1.SelectedTab == tabPSTFiles)
            {
                PSTFileImport_Click(sender, e);
                return;
            }
            if (tabControl1.SelectedTab == tabSignatures)
            {
                SignatureImport_Click(sender, e);
                return;
            }
        }

        /// <summary>
        /// Exports the current tab
        /// </summary>
        public void Export(object sender, EventArgs e)
{
            // Toolbar export follows the same tab routing as Import.
            if (tabControl1.SelectedTab == tabEMails)
            {
                // Export follows the same tab order as Import: mails, data files, signatures.
                EMailExport_Click(sender, e);
                return;
            }
            if (tabControl1.SelectedTab == tabPSTFiles)
            {
                PSTFileExport_Click(sender, e);
                return;
            }
            if (tabControl1.SelectedTab == tabSignatures)
            {
                SignatureExport_Click(sender, e);
                return;
            }
        }

        /// <summary>
        /// Removes in the current tab
        /// </summary>
        public void Remove(object sender, EventArgs e)
        {
            // Toolbar remove acts only on the signature and data-file tabs.
            if (tabControl1.SelectedTab == tabSignatures)
            {
                // On the signatures tab deletion runs with no question, while on the data-file tab
                // mnuPSTFileDelete_Click asks first.
                SignatureDelete_Click(sender, e);
                return;
            }
            if (tabControl1.SelectedTab == tabPSTFiles)
            {
                mnuPSTFileDelete_Click(sender, e);
                return;
            }
        }

        /// <summary>
        /// Minimize office in tray
        /// </summary>
        /// <param name="enable"></param>
        public void MinToTray(Boolean enable)
        {
            (OfficeComponent as IOutlookExtendedSupport).IsMinToTray = enable;
        }

        /// <summary>
        /// Starts the PST file repair tool
        /// </summary>
        public void StartPSTRepairTool(object sender, EventArgs e)
        {
            (OfficeComponent as IOutlookExtendedSupport).StartPSTRepairTool();
        }

        /// <summary>
        /// Starts the OST file repair tool
        /// </summary>
        public void StartOSTRepairTool(object sender, EventArgs e)
        {
            (OfficeComponent as IOutlookExtendedSupport).StartOSTRepairTool();
        }

        /// <summary>
        /// Sets the disable search download prompt flag
        /// </summary>
        /// <param name="disable"></param>
        public void DisableSearchDownloadPrompt(Boolean disable)
        {
            (OfficeComponent as IOutlookExtended2007Support).IsSearchDownloadPromptDisabled = disable;
            // The flag is read back after it is set, so listeners get the stored state even if the
            // write did not take.
            OnDisableSearchDownloadPrompt_Changed(new EventArgs<Boolean>((OfficeComponent as IOutlookExtended2007Support).IsSearchDownloadPromptDisabled));
        }

        #endregion

        #region Journal Tab

        /// <summary>
        /// Handles the CheckedChanged event of the CheckUncheckAllJournals control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CheckUncheckAllJournals_CheckedChanged(object sender, EventArgs e)
        {
            // Each item change raises ItemCheck, so every journal is saved separately.
            foreach (ListViewItem item in lvwJournals.Items)
            {
                // With 5 journal rows, toggling this box can lead to up to 5 separate Save calls,
                // one for each row whose state changes.
                item.Checked = ckbCheckUncheckAllJournals.Checked;
            }
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created with components in InitializeComponent, so Dispose releases it with the rest.
        /// </summary>
        private System.Windows.Forms.Timer tmrStart;
        /// <summary>
        /// Main Border panel
        /// </summary>
        private BorderPanel borderPanel1;
        /// <summary>
        /// Context menu for the disabled items listview control
        /// </summary>
        private ContextMenuStrip cmnDisabledItems;
        /// <summary>
        /// Context menu item for refreshing the disabled items listview control
        /// </summary>
        private ToolStripMenuItem mnuRefreshDisabledItems;
        /// <summary>
        /// Context menu for the Addins listview control
        /// </summary>
        private ContextMenuStrip cmnAddins;
        /// <summary>
        /// Context menu item for refreshing the Addins listview control
        /// </summary>
        private ToolStripMenuItem mnuRefreshAddins;
        /// <summary>
        /// Context menu item for removing in the Addins listview control
        /// </summary>
        private ToolStripMenuItem mnuAddinsRemove;
        private RibbonTab tabEMails;
        /// <summary>
        /// Rows are grouped by profile name, and each row carries its EMail in Tag.
        /// </summary>
        private ListView lvwEMails;
        private ColumnHeader colEmailAccount;
        private ColumnHeader colEmailName;
        private ColumnHeader colEmailAddress;
        private ColumnHeader colEmailPOP3;
        private ColumnHeader colEmailSMTP;
        private RibbonTab tabAttachments;
        /// <summary>
        /// Rows here carry an int position in AttachmentSecurity as Tag, not an object.
        /// </summary>
        private ListView lvwAttachUnblocked;
        private ColumnHeader colAttachUnBlockedExtension;
        /// <summary>
        /// Like the unblocked list, its Tags are positions in AttachmentSecurity, and its context
        /// menu holds the unblock entries.
        /// </summary>
        private ListView lvwAttachBlocked;
        private ColumnHeader colAttachBlockedExtension;
        private RibbonTab tabSignatures;
        /// <summary>
        /// Each row carries a Signature in Tag, which the preview and the export and delete
        /// handlers read back.
        /// </summary>
        private ListView lvwSignatures;
        private ColumnHeader colAttachUnBlockedDescription;
        private ColumnHeader colAttachBlockedDescription;
        /// <summary>
        /// A read-only preview. It is cleared on every list rebuild and whenever the signature
        /// controls are switched.
        /// </summary>
        private RichTextBox rtfSignature;
        private RibbonTab tabPSTFiles;
        /// <summary>
        /// Each row carries a PSTFile in Tag. Rows for missing files are drawn in red.
        /// </summary>
        private ListView lvwPSTFiles;
        private ColumnHeader colPSTName;
        private ColumnHeader colPSTComment;
        private ColumnHeader colPSTFile;
        private ColumnHeader colPSTFileSize;
        private RibbonTab tabJournal;
        /// <summary>
        /// The CheckBoxes setting is on, and its ItemCheck event saves each journal as soon as its
        /// box changes.
        /// </summary>
        private ListView lvwJournals;
        private ColumnHeader colOLKDescription;
        private ColumnHeader colOLKConfigurable;
        /// <summary>
        /// Its Selected event drives each per-tab refresh, and its KeyDown event handles F5.
        /// </summary>
        private TabControl tabControl1;
        private RibbonTab tabRepair;
        private Label lblCorrectDescription;
        private Evrefen.Controls.GlassButton btnCorrect;
        private Evrefen.Controls.GlassButton btnRepairWithInstaller;
        private Evrefen.Controls.Divider divider2;
        private Evrefen.Controls.Divider divider1;
        /// <summary>
        /// Rows are grouped by category, and its context menu offers Refresh with F5.
        /// </summary>
        private ListView lvwDisabledItems;
        private ColumnHeader colDisabledItemID;
        private ColumnHeader colDisabledFileName;
        private Label lblDisabledItemsCount;
        private CheckBox ckbRepairWithInstallerInclUser;
        /// <summary>
        /// Click runs CorrectCheckboxes_CheckedChanged, and CheckedChanged runs
        /// CorrectAll_CheckedChanged, so the two events do different jobs.
        /// </summary>
        private CheckBox ckbCorrectAll;
        private CheckBox ckbCorrectDocumentRecovery;
        private CheckBox ckbCorrectAutorun;
        private CheckBox ckbCorrectDisabledElements;
        /// <summary>
        /// Click updates the quick-repair button. CheckedChanged mirrors the state onto the
        /// supported sub-boxes.
        /// </summary>
        private CheckBox ckbRepairFactory;
        private CheckBox ckbRepairOptions;
        private CheckBox ckbRepairToolbars;
        private Evrefen.Controls.GlassButton btnQuickRepair;
        private RibbonTab tabAddins;
        private Label lblTitleAddins;
        private Label lblAddinTitleName;
        /// <summary>
        /// Bound to Frame.LoadBehaviorList in SetDefaultTexts and shows each entry's Name.
        /// </summary>
        private ComboBox cboLoadBehavior;
        private Evrefen.Controls.GlassButton btnAddinChange;
        private ListView lvwAddins;
        private ColumnHeader colAddinsTitle;
        private ColumnHeader colAddinsDescription;
        private ColumnHeader colAddinsLoadBehavior;
        private ColumnHeader colAddinsFileName;
        private ColumnHeader colAddinsType;
        private RibbonTab tabSecurity;
        private Evrefen.Controls.GlassButton btnDefault;
        private CheckBox ckbTrustVBProjects;
        private CheckBox ckbTrustAddins;
        /// <summary>
        /// The four level buttons carry their SecurityLevel in Tag, and their Click events all run
        /// SetSecurity.
        /// </summary>
        private RadioButton rdoLow;
        private RadioButton rdoMiddle;
        private RadioButton rdoHigh;
        private RadioButton rdoVeryHigh;
        /// <summary>
        /// E-Mail context menu for the E-Mail panel
        /// </summary>
        private ContextMenuStrip cmnEMails;
        /// <summary>
        /// Email Context menu Export item
        /// </summary>
        private ToolStripMenuItem mnuEMailExport;
        /// <summary>
        /// Email Context menu Import item
        /// </summary>
        private ToolStripMenuItem mnuEMailImport;
        /// <summary>
        /// Email Context menu Refresh item
        /// </summary>
        private ToolStripMenuItem mnuEMailRefresh;
        private Evrefen.Controls.GlassButton btnAttachUnblockAll;
        private Evrefen.Controls.GlassButton btnAttachUnblockCurrent;
        private Evrefen.Controls.GlassButton btnAttachBlockCurrent;
        private Evrefen.Controls.GlassButton btnAttachBlockAll;
        private ContextMenuStrip cmnSigns;
        private ToolStripMenuItem mnuSignsExport;
        private ToolStripMenuItem mnuSignsImport;
        private ToolStripMenuItem mnuSignsDelete;
        private ToolStripMenuItem mnuSignsRefresh;
        private ContextMenuStrip cmnPSTFiles;
        private ToolStripMenuItem mnuPSTFilesExport;
        private ToolStripMenuItem mnuPSTFilesImport;
        private ToolStripMenuItem mnuPSTFilesRefresh;
        private ToolStripMenuItem mnuStartPSTRepairTool;
        private ToolStripMenuItem mnuStartOSTRepairTool;
        private ContextMenuStrip cmnAttachUnblock;
        private ToolStripMenuItem mnuAttachUnblockCurrent;
        private ToolStripMenuItem mnuAttachUnblockAll;
        private ContextMenuStrip cmnAttachBlock;
        private ToolStripMenuItem mnuAttachBlockCurrent;
        private ToolStripMenuItem mnuAttachBlockAll;
        private Label lblListOfUnblockedAttaches;
        private Label lblListOfBlockedAttaches;
        private Label lblListOfSignatures;
        private Label lblSignsPreview;
        /// <summary>
        /// Used only by PSTFileExport_Click when the shell-API dialog is not chosen.
        /// </summary>
        private FolderBrowserDialog folderBrowserDialog1;
        /// <summary>
        /// Shared by data-file, signature and mail import, so each one resets the filter and the
        /// file name.
        /// </summary>
        private OpenFileDialog openFileDialog1;
        /// <summary>
        /// Used only by mail export, which sets its directory, name, filter and title before each
        /// use.
        /// </summary>
        private SaveFileDialog saveFileDialog1;
        private ToolTip toolTip1;
        /// <summary>
        /// Its SelectedIndexChanged handler stores the default profile unless _isLoading is set.
        /// </summary>
        private ComboBox cboOutlookProfiles;
        private Label lblDefaultProfile;
        private ColumnHeader colSignatureTitle;
        private ColumnHeader colPSTFileLastChanged;
        private ColumnHeader colPSTFilePath;
        private ToolStripMenuItem mnuPSTFileDelete;
        private ToolStripMenuItem mnuPSTFileOpenPath;
        private CheckBox ckbRepairOutlookBar;
        private CheckBox ckbRepairEmailAddressesBar;
        /// <summary>
        /// Its CheckedChanged handler writes UseExchangeServerSecurity, whether the change came
        /// from the user or from code.
        /// </summary>
        private CheckBox ckbSecurityManagedByExchange;
        private CheckBox ckbRepairSendReceiveSettings;
        private CheckBox ckbCheckUncheckAllJournals;
        private ColumnHeader colOutgoingPort;
        private ColumnHeader colUseSSL;
        private ColumnHeader colSMTPPort;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The timer, menus and tooltip are owned by components and released here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // base.Dispose runs whether or not disposing is true, so the base class can release
            // its own resources on both paths.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// 
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrStart = new System.Windows.Forms.Timer(this.components);
            this.cmnDisabledItems = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuRefreshDisabledItems = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnAddins = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddinsRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshAddins = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnEMails = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuEMailExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEMailImport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEMailRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.borderPanel1 = new Evrefen.Controls.BorderPanel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabRepair = new Evrefen.Controls.Ribbon.RibbonTab();
            this.ckbRepairSendReceiveSettings = new System.Windows.Forms.CheckBox();
            this.ckbRepairOutlookBar = new System.Windows.Forms.CheckBox();
            this.ckbRepairEmailAddressesBar = new System.Windows.Forms.CheckBox();
            this.lblCorrectDescription = new System.Windows.Forms.Label();
            this.btnCorrect = new Evrefen.Controls.GlassButton();
            this.btnRepairWithInstaller = new Evrefen.Controls.GlassButton();
            this.divider2 = new Evrefen.Controls.Divider();
            this.divider1 = new Evrefen.Controls.Divider();
            this.lvwDisabledItems = new System.Windows.Forms.ListView();
            this.colDisabledItemID = new System.Windows.Forms.ColumnHeader();
            this.colDisabledFileName = new System.Windows.Forms.ColumnHeader();
            this.lblDisabledItemsCount = new System.Windows.Forms.Label();
            this.ckbRepairWithInstallerInclUser = new System.Windows.Forms.CheckBox();
            this.ckbCorrectAll = new System.Windows.Forms.CheckBox();
            this.ckbCorrectDocumentRecovery = new System.Windows.Forms.CheckBox();
            this.ckbCorrectAutorun = new System.Windows.Forms.CheckBox();
            this.ckbCorrectDisabledElements = new System.Windows.Forms.CheckBox();
            this.ckbRepairFactory = new System.Windows.Forms.CheckBox();
            this.ckbRepairOptions = new System.Windows.Forms.CheckBox();
            this.ckbRepairToolbars = new System.Windows.Forms.CheckBox();
            this.btnQuickRepair = new Evrefen.Controls.GlassButton();
            this.tabAddins = new Evrefen.Controls.Ribbon.RibbonTab();
            this.lblTitleAddins = new System.Windows.Forms.Label();
            this.lblAddinTitleName = new System.Windows.Forms.Label();
            this.cboLoadBehavior = new System.Windows.Forms.ComboBox();
            this.btnAddinChange = new Evrefen.Controls.GlassButton();
            this.lvwAddins = new System.Windows.Forms.ListView();
            this.colAddinsTitle = new System.Windows.Forms.ColumnHeader();
            this.colAddinsDescription = new System.Windows.Forms.ColumnHeader();
            this.colAddinsLoadBehavior = new System.Windows.Forms.ColumnHeader();
            this.colAddinsFileName = new System.Windows.Forms.ColumnHeader();
            this.colAddinsType = new System.Windows.Forms.ColumnHeader();
            this.tabSecurity = new Evrefen.Controls.Ribbon.RibbonTab();
            this.btnDefault = new Evrefen.Controls.GlassButton();
            this.ckbTrustVBProjects = new System.Windows.Forms.CheckBox();
            this.ckbTrustAddins = new System.Windows.Forms.CheckBox();
            this.rdoLow = new System.Windows.Forms.RadioButton();
            this.rdoMiddle = new System.Windows.Forms.RadioButton();
            this.rdoHigh = new System.Windows.Forms.RadioButton();
            this.rdoVeryHigh = new System.Windows.Forms.RadioButton();
            this.tabEMails = new Evrefen.Controls.Ribbon.RibbonTab();
            this.lblDefaultProfile = new System.Windows.Forms.Label();
            this.cboOutlookProfiles = new System.Windows.Forms.ComboBox();
            this.lvwEMails = new System.Windows.Forms.ListView();
            this.colEmailAccount = new System.Windows.Forms.ColumnHeader();
            this.colEmailName = new System.Windows.Forms.ColumnHeader();
            this.colEmailAddress = new System.Windows.Forms.ColumnHeader();
            this.colEmailPOP3 = new System.Windows.Forms.ColumnHeader();
            this.colOutgoingPort = new System.Windows.Forms.ColumnHeader();
            this.colUseSSL = new System.Windows.Forms.ColumnHeader();
            this.colEmailSMTP = new System.Windows.Forms.ColumnHeader();
            this.colSMTPPort = new System.Windows.Forms.ColumnHeader();
            this.tabAttachments = new Evrefen.Controls.Ribbon.RibbonTab();
            this.ckbSecurityManagedByExchange = new System.Windows.Forms.CheckBox();
            this.lblListOfUnblockedAttaches = new System.Windows.Forms.Label();
            this.lblListOfBlockedAttaches = new System.Windows.Forms.Label();
            this.btnAttachUnblockAll = new Evrefen.Controls.GlassButton();
            this.btnAttachUnblockCurrent = new Evrefen.Controls.GlassButton();
            this.btnAttachBlockCurrent = new Evrefen.Controls.GlassButton();
            this.btnAttachBlockAll = new Evrefen.Controls.GlassButton();
            this.lvwAttachUnblocked = new System.Windows.Forms.ListView();
            this.colAttachUnBlockedExtension = new System.Windows.Forms.ColumnHeader();
            this.colAttachUnBlockedDescription = new System.Windows.Forms.ColumnHeader();
            this.cmnAttachBlock = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAttachBlockCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAttachBlockAll = new System.Windows.Forms.ToolStripMenuItem();
            this.lvwAttachBlocked = new System.Windows.Forms.ListView();
            this.colAttachBlockedExtension = new System.Windows.Forms.ColumnHeader();
            this.colAttachBlockedDescription = new System.Windows.Forms.ColumnHeader();
            this.cmnAttachUnblock = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAttachUnblockCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAttachUnblockAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tabSignatures = new Evrefen.Controls.Ribbon.RibbonTab();
            this.lblListOfSignatures = new System.Windows.Forms.Label();
            this.lblSignsPreview = new System.Windows.Forms.Label();
            this.lvwSignatures = new System.Windows.Forms.ListView();
            this.colSignatureTitle = new System.Windows.Forms.ColumnHeader();
            this.cmnSigns = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSignsExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSignsImport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSignsDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSignsRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.rtfSignature = new System.Windows.Forms.RichTextBox();
            this.tabPSTFiles = new Evrefen.Controls.Ribbon.RibbonTab();
            this.lvwPSTFiles = new System.Windows.Forms.ListView();
            this.colPSTName = new System.Windows.Forms.ColumnHeader();
            this.colPSTComment = new System.Windows.Forms.ColumnHeader();
            this.colPSTFile = new System.Windows.Forms.ColumnHeader();
            this.colPSTFileSize = new System.Windows.Forms.ColumnHeader();
            this.colPSTFileLastChanged = new System.Windows.Forms.ColumnHeader();
            this.colPSTFilePath = new System.Windows.Forms.ColumnHeader();
            this.cmnPSTFiles = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuPSTFilesExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPSTFilesImport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPSTFileOpenPath = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPSTFileDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPSTFilesRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStartPSTRepairTool = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStartOSTRepairTool = new System.Windows.Forms.ToolStripMenuItem();
            this.tabJournal = new Evrefen.Controls.Ribbon.RibbonTab();
            this.ckbCheckUncheckAllJournals = new System.Windows.Forms.CheckBox();
            this.lvwJournals = new System.Windows.Forms.ListView();
            this.colOLKDescription = new System.Windows.Forms.ColumnHeader();
            this.colOLKConfigurable = new System.Windows.Forms.ColumnHeader();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmnDisabledItems.SuspendLayout();
            this.cmnAddins.SuspendLayout();
            this.cmnEMails.SuspendLayout();
            this.borderPanel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabRepair.SuspendLayout();
            this.tabAddins.SuspendLayout();
            this.tabSecurity.SuspendLayout();
            this.tabEMails.SuspendLayout();
            this.tabAttachments.SuspendLayout();
            this.cmnAttachBlock.SuspendLayout();
            this.cmnAttachUnblock.SuspendLayout();
            this.tabSignatures.SuspendLayout();
            this.cmnSigns.SuspendLayout();
            this.tabPSTFiles.SuspendLayout();
            this.cmnPSTFiles.SuspendLayout();
            this.tabJournal.SuspendLayout();
            this.SuspendLayout();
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
            // cmnAddins
            // 
            this.cmnAddins.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddinsRemove,
            this.mnuRefreshAddins});
            this.cmnAddins.Name = "cmnAddins";
            this.cmnAddins.Size = new System.Drawing.Size(172, 48);
            // 
            // mnuAddinsRemove
            // 
            this.mnuAddinsRemove.Enabled = false;
            this.mnuAddinsRemove.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.delete_16;
            this.mnuAddinsRemove.Name = "mnuAddinsRemove";
            this.mnuAddinsRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuAddinsRemove.Size = new System.Drawing.Size(171, 22);
            this.mnuAddinsRemove.Text = "Remove entry";
            this.mnuAddinsRemove.Click += new System.EventHandler(this.AddinsRemove_Click);
            // 
            // mnuRefreshAddins
            // 
            this.mnuRefreshAddins.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.refresh_16;
            this.mnuRefreshAddins.Name = "mnuRefreshAddins";
            this.mnuRefreshAddins.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuRefreshAddins.Size = new System.Drawing.Size(171, 22);
            this.mnuRefreshAddins.Text = "Refresh";
            this.mnuRefreshAddins.Click += new System.EventHandler(this.RefreshAddins_Click);
            // 
            // cmnEMails
            // 
            this.cmnEMails.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEMailExport,
            this.mnuEMailImport,
            this.mnuEMailRefresh});
            this.cmnEMails.Name = "cmnEMails";
            this.cmnEMails.Size = new System.Drawing.Size(137, 70);
            // 
            // mnuEMailExport
            // 
            this.mnuEMailExport.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.undo16;
            this.mnuEMailExport.Name = "mnuEMailExport";
            this.mnuEMailExport.Size = new System.Drawing.Size(136, 22);
            this.mnuEMailExport.Text = "Exportieren";
            this.mnuEMailExport.Click += new System.EventHandler(this.EMailExport_Click);
            // 
            // mnuEMailImport
            // 
            this.mnuEMailImport.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.redo16;
            this.mnuEMailImport.Name = "mnuEMailImport";
            this.mnuEMailImport.Size = new System.Drawing.Size(136, 22);
            this.mnuEMailImport.Text = "Importieren";
            this.mnuEMailImport.Click += new System.EventHandler(this.EMailImport_Click);
            // 
            // mnuEMailRefresh
            // 
            this.mnuEMailRefresh.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.refresh_16;
            this.mnuEMailRefresh.Name = "mnuEMailRefresh";
            this.mnuEMailRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuEMailRefresh.Size = new System.Drawing.Size(136, 22);
            this.mnuEMailRefresh.Text = "Refresh";
            this.mnuEMailRefresh.Click += new System.EventHandler(this.EMailRefresh_Click);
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
            this.borderPanel1.Size = new System.Drawing.Size(772, 404);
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
            this.tabControl1.Controls.Add(this.tabSecurity);
            this.tabControl1.Controls.Add(this.tabEMails);
            this.tabControl1.Controls.Add(this.tabAttachments);
            this.tabControl1.Controls.Add(this.tabSignatures);
            this.tabControl1.Controls.Add(this.tabPSTFiles);
            this.tabControl1.Controls.Add(this.tabJournal);
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(0, 10);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(772, 394);
            this.tabControl1.TabIndex = 54;
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.TabControl1_Selected);
            this.tabControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TabControl1_KeyDown);
            // 
            // tabRepair
            // 
            this.tabRepair.Controls.Add(this.ckbRepairSendReceiveSettings);
            this.tabRepair.Controls.Add(this.ckbRepairOutlookBar);
            this.tabRepair.Controls.Add(this.ckbRepairEmailAddressesBar);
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
            this.tabRepair.Controls.Add(this.ckbRepairToolbars);
            this.tabRepair.Controls.Add(this.btnQuickRepair);
            this.tabRepair.Location = new System.Drawing.Point(4, 22);
            this.tabRepair.Name = "tabRepair";
            this.tabRepair.Padding = new System.Windows.Forms.Padding(3);
            this.tabRepair.Size = new System.Drawing.Size(702, 368);
            this.tabRepair.TabIndex = 0;
            this.tabRepair.Text = "Repair";
            this.tabRepair.UseVisualStyleBackColor = true;
            // 
            // ckbRepairSendReceiveSettings
            // 
            this.ckbRepairSendReceiveSettings.AutoSize = true;
            this.ckbRepairSendReceiveSettings.Location = new System.Drawing.Point(244, 62);
            this.ckbRepairSendReceiveSettings.Name = "ckbRepairSendReceiveSettings";
            this.ckbRepairSendReceiveSettings.Size = new System.Drawing.Size(164, 17);
            this.ckbRepairSendReceiveSettings.TabIndex = 41;
            this.ckbRepairSendReceiveSettings.Text = "Reset Send Receive settings";
            this.ckbRepairSendReceiveSettings.UseVisualStyleBackColor = true;
            this.ckbRepairSendReceiveSettings.Click += new System.EventHandler(this.RepairCheckboxes_Click);
            // 
            // ckbRepairOutlookBar
            // 
            this.ckbRepairOutlookBar.AutoSize = true;
            this.ckbRepairOutlookBar.Location = new System.Drawing.Point(244, 16);
            this.ckbRepairOutlookBar.Name = "ckbRepairOutlookBar";
            this.ckbRepairOutlookBar.Size = new System.Drawing.Size(155, 17);
            this.ckbRepairOutlookBar.TabIndex = 40;
            this.ckbRepairOutlookBar.Text = "Reset Outlook favorites bar";
            this.ckbRepairOutlookBar.UseVisualStyleBackColor = true;
            this.ckbRepairOutlookBar.Click += new System.EventHandler(this.RepairCheckboxes_Click);
            // 
            // ckbRepairEmailAddressesBar
            // 
            this.ckbRepairEmailAddressesBar.AutoSize = true;
            this.ckbRepairEmailAddressesBar.Location = new System.Drawing.Point(244, 39);
            this.ckbRepairEmailAddressesBar.Name = "ckbRepairEmailAddressesBar";
            this.ckbRepairEmailAddressesBar.Size = new System.Drawing.Size(252, 17);
            this.ckbRepairEmailAddressesBar.TabIndex = 39;
            this.ckbRepairEmailAddressesBar.Text = "Reset temporary memorized email addresses bar";
            this.ckbRepairEmailAddressesBar.UseVisualStyleBackColor = true;
            this.ckbRepairEmailAddressesBar.Click += new System.EventHandler(this.RepairCheckboxes_Click);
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
            this.lvwDisabledItems.Sorting = System.Windows.Forms.SortOrder.Ascending;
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
            this.ckbRepairFactory.CheckedChanged += new System.EventHandler(this.RepairFactory_CheckedChanged);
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
            this.ckbRepairOptions.Click += new System.EventHandler(this.RepairCheckboxes_Click);
            // 
            // ckbRepairToolbars
            // 
            this.ckbRepairToolbars.AutoSize = true;
            this.ckbRepairToolbars.Location = new System.Drawing.Point(14, 62);
            this.ckbRepairToolbars.Name = "ckbRepairToolbars";
            this.ckbRepairToolbars.Size = new System.Drawing.Size(156, 17);
            this.ckbRepairToolbars.TabIndex = 25;
            this.ckbRepairToolbars.Text = "Symbolleisten zurücksetzen";
            this.ckbRepairToolbars.UseVisualStyleBackColor = true;
            this.ckbRepairToolbars.Click += new System.EventHandler(this.RepairCheckboxes_Click);
            // 
            // btnQuickRepair
            // 
            this.btnQuickRepair.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
            this.tabAddins.Controls.Add(this.lblTitleAddins);
            this.tabAddins.Controls.Add(this.lblAddinTitleName);
            this.tabAddins.Controls.Add(this.cboLoadBehavior);
            this.tabAddins.Controls.Add(this.btnAddinChange);
            this.tabAddins.Controls.Add(this.lvwAddins);
            this.tabAddins.Location = new System.Drawing.Point(4, 22);
            this.tabAddins.Name = "tabAddins";
            this.tabAddins.Padding = new System.Windows.Forms.Padding(3);
            this.tabAddins.Size = new System.Drawing.Size(702, 368);
            this.tabAddins.TabIndex = 5;
            this.tabAddins.Text = "Addins";
            this.tabAddins.UseVisualStyleBackColor = true;
            // 
            // lblTitleAddins
            // 
            this.lblTitleAddins.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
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
            // btnAddinChange
            // 
            this.btnAddinChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddinChange.Location = new System.Drawing.Point(584, 330);
            this.btnAddinChange.Name = "btnAddinChange";
            this.btnAddinChange.Size = new System.Drawing.Size(108, 29);
            this.btnAddinChange.TabIndex = 13;
            this.btnAddinChange.Text = "Apply";
            this.btnAddinChange.Click += new System.EventHandler(this.AddinChange_Click);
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
            this.lvwAddins.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwAddins.TabIndex = 8;
            this.lvwAddins.UseCompatibleStateImageBehavior = false;
            this.lvwAddins.View = System.Windows.Forms.View.Details;
            this.lvwAddins.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
            this.lvwAddins.SelectedIndexChanged += new System.EventHandler(this.Addins_SelectedIndexChanged);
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
            this.btnDefault.Location = new System.Drawing.Point(534, 14);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(154, 36);
            this.btnDefault.TabIndex = 14;
            this.btnDefault.Text = "Default settings";
            this.btnDefault.Click += new System.EventHandler(this.Default_Click);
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
            this.ckbTrustVBProjects.Click += new System.EventHandler(this.TrustVBProjects_Click);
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
            this.ckbTrustAddins.Click += new System.EventHandler(this.TrustAddins_Click);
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
            this.rdoLow.Click += new System.EventHandler(this.SetSecurity);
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
            this.rdoMiddle.Click += new System.EventHandler(this.SetSecurity);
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
            this.rdoHigh.Click += new System.EventHandler(this.SetSecurity);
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
            this.rdoVeryHigh.Click += new System.EventHandler(this.SetSecurity);
            // 
            // tabEMails
            // 
            this.tabEMails.Controls.Add(this.lblDefaultProfile);
            this.tabEMails.Controls.Add(this.cboOutlookProfiles);
            this.tabEMails.Controls.Add(this.lvwEMails);
            this.tabEMails.Location = new System.Drawing.Point(4, 22);
            this.tabEMails.Name = "tabEMails";
            this.tabEMails.Padding = new System.Windows.Forms.Padding(3);
            this.tabEMails.Size = new System.Drawing.Size(764, 368);
            this.tabEMails.TabIndex = 4;
            this.tabEMails.Text = "E-Mails";
            this.tabEMails.UseVisualStyleBackColor = true;
            // 
            // lblDefaultProfile
            // 
            this.lblDefaultProfile.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.lblDefaultProfile.AutoSize = true;
            this.lblDefaultProfile.Location = new System.Drawing.Point(9, 315);
            this.lblDefaultProfile.Name = "lblDefaultProfile";
            this.lblDefaultProfile.Size = new System.Drawing.Size(35, 13);
            this.lblDefaultProfile.TabIndex = 7;
            this.lblDefaultProfile.Text = "label1";
            // 
            // cboOutlookProfiles
            // 
            this.cboOutlookProfiles.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.cboOutlookProfiles.FormattingEnabled = true;
            this.cboOutlookProfiles.Location = new System.Drawing.Point(12, 331);
            this.cboOutlookProfiles.Name = "cboOutlookProfiles";
            this.cboOutlookProfiles.Size = new System.Drawing.Size(207, 21);
            this.cboOutlookProfiles.TabIndex = 6;
            this.cboOutlookProfiles.SelectedIndexChanged += new System.EventHandler(this.cboOutlookProfiles_SelectedIndexChanged);
            // 
            // lvwEMails
            // 
            this.lvwEMails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwEMails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colEmailAccount,
            this.colEmailName,
            this.colEmailAddress,
            this.colEmailPOP3,
            this.colOutgoingPort,
            this.colUseSSL,
            this.colEmailSMTP,
            this.colSMTPPort});
            this.lvwEMails.ContextMenuStrip = this.cmnEMails;
            this.lvwEMails.FullRowSelect = true;
            this.lvwEMails.Location = new System.Drawing.Point(10, 12);
            this.lvwEMails.Name = "lvwEMails";
            this.lvwEMails.Size = new System.Drawing.Size(744, 300);
            this.lvwEMails.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwEMails.TabIndex = 0;
            this.lvwEMails.UseCompatibleStateImageBehavior = false;
            this.lvwEMails.View = System.Windows.Forms.View.Details;
            this.lvwEMails.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
            this.lvwEMails.SelectedIndexChanged += new System.EventHandler(this.lvwEMails_SelectedIndexChanged);
            this.lvwEMails.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwEMails_MouseDown);
            // 
            // colEmailAccount
            // 
            this.colEmailAccount.Text = "Account";
            this.colEmailAccount.Width = 100;
            // 
            // colEmailName
            // 
            this.colEmailName.Text = "Name";
            this.colEmailName.Width = 100;
            // 
            // colEmailAddress
            // 
            this.colEmailAddress.Text = "E-Mail-Adresse";
            this.colEmailAddress.Width = 200;
            // 
            // colEmailPOP3
            // 
            this.colEmailPOP3.Text = "POP3-Server";
            this.colEmailPOP3.Width = 100;
            // 
            // colOutgoingPort
            // 
            this.colOutgoingPort.Text = "Port";
            this.colOutgoingPort.Width = 40;
            // 
            // colUseSSL
            // 
            this.colUseSSL.Text = "SSL";
            this.colUseSSL.Width = 40;
            // 
            // colEmailSMTP
            // 
            this.colEmailSMTP.Text = "SMTP-Server";
            this.colEmailSMTP.Width = 100;
            // 
            // colSMTPPort
            // 
            this.colSMTPPort.Text = "Port";
            this.colSMTPPort.Width = 40;
            // 
            // tabAttachments
            // 
            this.tabAttachments.Controls.Add(this.ckbSecurityManagedByExchange);
            this.tabAttachments.Controls.Add(this.lblListOfUnblockedAttaches);
            this.tabAttachments.Controls.Add(this.lblListOfBlockedAttaches);
            this.tabAttachments.Controls.Add(this.btnAttachUnblockAll);
            this.tabAttachments.Controls.Add(this.btnAttachUnblockCurrent);
            this.tabAttachments.Controls.Add(this.btnAttachBlockCurrent);
            this.tabAttachments.Controls.Add(this.btnAttachBlockAll);
            this.tabAttachments.Controls.Add(this.lvwAttachUnblocked);
            this.tabAttachments.Controls.Add(this.lvwAttachBlocked);
            this.tabAttachments.Location = new System.Drawing.Point(4, 22);
            this.tabAttachments.Name = "tabAttachments";
            this.tabAttachments.Size = new System.Drawing.Size(702, 368);
            this.tabAttachments.TabIndex = 5;
            this.tabAttachments.Text = "Attachments";
            this.tabAttachments.UseVisualStyleBackColor = true;
            // 
            // ckbSecurityManagedByExchange
            // 
            this.ckbSecurityManagedByExchange.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.ckbSecurityManagedByExchange.AutoSize = true;
            this.ckbSecurityManagedByExchange.Location = new System.Drawing.Point(12, 348);
            this.ckbSecurityManagedByExchange.Name = "ckbSecurityManagedByExchange";
            this.ckbSecurityManagedByExchange.Size = new System.Drawing.Size(311, 17);
            this.ckbSecurityManagedByExchange.TabIndex = 12;
            this.ckbSecurityManagedByExchange.Text = "Attachment security managed by Microsoft Exchange Server";
            this.ckbSecurityManagedByExchange.UseVisualStyleBackColor = true;
            this.ckbSecurityManagedByExchange.CheckedChanged += new System.EventHandler(this.ckbSecurityManagedByExchange_CheckedChanged);
            // 
            // lblListOfUnblockedAttaches
            // 
            this.lblListOfUnblockedAttaches.AutoSize = true;
            this.lblListOfUnblockedAttaches.Location = new System.Drawing.Point(373, 9);
            this.lblListOfUnblockedAttaches.Name = "lblListOfUnblockedAttaches";
            this.lblListOfUnblockedAttaches.Size = new System.Drawing.Size(132, 13);
            this.lblListOfUnblockedAttaches.TabIndex = 11;
            this.lblListOfUnblockedAttaches.Text = "List of unblocked file types";
            // 
            // lblListOfBlockedAttaches
            // 
            this.lblListOfBlockedAttaches.AutoSize = true;
            this.lblListOfBlockedAttaches.Location = new System.Drawing.Point(9, 9);
            this.lblListOfBlockedAttaches.Name = "lblListOfBlockedAttaches";
            this.lblListOfBlockedAttaches.Size = new System.Drawing.Size(120, 13);
            this.lblListOfBlockedAttaches.TabIndex = 10;
            this.lblListOfBlockedAttaches.Text = "List of blocked file types";
            // 
            // btnAttachUnblockAll
            // 
            this.btnAttachUnblockAll.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.btnAttachUnblockAll.Location = new System.Drawing.Point(328, 235);
            this.btnAttachUnblockAll.Name = "btnAttachUnblockAll";
            this.btnAttachUnblockAll.ShowSpecialSymbol = true;
            this.btnAttachUnblockAll.Size = new System.Drawing.Size(40, 40);
            this.btnAttachUnblockAll.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.TriangleRight;
            this.btnAttachUnblockAll.SpecialSymbolColor = System.Drawing.Color.WhiteSmoke;
            this.btnAttachUnblockAll.TabIndex = 9;
            this.btnAttachUnblockAll.Click += new System.EventHandler(this.AttachUnblockAll_Click);
            // 
            // btnAttachUnblockCurrent
            // 
            this.btnAttachUnblockCurrent.Location = new System.Drawing.Point(328, 189);
            this.btnAttachUnblockCurrent.Name = "btnAttachUnblockCurrent";
            this.btnAttachUnblockCurrent.ShowSpecialSymbol = true;
            this.btnAttachUnblockCurrent.Size = new System.Drawing.Size(40, 40);
            this.btnAttachUnblockCurrent.SpecialSymbolColor = System.Drawing.Color.WhiteSmoke;
            this.btnAttachUnblockCurrent.TabIndex = 8;
            this.btnAttachUnblockCurrent.Click += new System.EventHandler(this.AttachUnblockCurrent_Click);
            // 
            // btnAttachBlockCurrent
            // 
            this.btnAttachBlockCurrent.Location = new System.Drawing.Point(328, 143);
            this.btnAttachBlockCurrent.Name = "btnAttachBlockCurrent";
            this.btnAttachBlockCurrent.ShowSpecialSymbol = true;
            this.btnAttachBlockCurrent.Size = new System.Drawing.Size(40, 40);
            this.btnAttachBlockCurrent.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.TriangleLeft;
            this.btnAttachBlockCurrent.SpecialSymbolColor = System.Drawing.Color.WhiteSmoke;
            this.btnAttachBlockCurrent.TabIndex = 7;
            this.btnAttachBlockCurrent.Click += new System.EventHandler(this.AttachBlockCurrent_Click);
            // 
            // btnAttachBlockAll
            // 
            this.btnAttachBlockAll.Location = new System.Drawing.Point(328, 97);
            this.btnAttachBlockAll.Name = "btnAttachBlockAll";
            this.btnAttachBlockAll.ShowSpecialSymbol = true;
            this.btnAttachBlockAll.Size = new System.Drawing.Size(40, 40);
            this.btnAttachBlockAll.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.ArrowLeft;
            this.btnAttachBlockAll.SpecialSymbolColor = System.Drawing.Color.WhiteSmoke;
            this.btnAttachBlockAll.TabIndex = 6;
            this.btnAttachBlockAll.Click += new System.EventHandler(this.AttachBlockAll_Click);
            // 
            // lvwAttachUnblocked
            // 
            this.lvwAttachUnblocked.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwAttachUnblocked.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colAttachUnBlockedExtension,
            this.colAttachUnBlockedDescription});
            this.lvwAttachUnblocked.ContextMenuStrip = this.cmnAttachBlock;
            this.lvwAttachUnblocked.FullRowSelect = true;
            this.lvwAttachUnblocked.Location = new System.Drawing.Point(374, 24);
            this.lvwAttachUnblocked.Name = "lvwAttachUnblocked";
            this.lvwAttachUnblocked.Size = new System.Drawing.Size(318, 319);
            this.lvwAttachUnblocked.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwAttachUnblocked.TabIndex = 1;
            this.lvwAttachUnblocked.UseCompatibleStateImageBehavior = false;
            this.lvwAttachUnblocked.View = System.Windows.Forms.View.Details;
            this.lvwAttachUnblocked.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
            this.lvwAttachUnblocked.SelectedIndexChanged += new System.EventHandler(this.lvwAttachUnblocked_SelectedIndexChanged);
            this.lvwAttachUnblocked.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwAttachUnblocked_MouseDown);
            // 
            // colAttachUnBlockedExtension
            // 
            this.colAttachUnBlockedExtension.Text = "Extension";
            // 
            // colAttachUnBlockedDescription
            // 
            this.colAttachUnBlockedDescription.Text = "Beschreibung";
            this.colAttachUnBlockedDescription.Width = 200;
            // 
            // cmnAttachBlock
            // 
            this.cmnAttachBlock.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAttachBlockCurrent,
            this.mnuAttachBlockAll});
            this.cmnAttachBlock.Name = "cmnAttachBlock";
            this.cmnAttachBlock.Size = new System.Drawing.Size(177, 48);
            // 
            // mnuAttachBlockCurrent
            // 
            this.mnuAttachBlockCurrent.Name = "mnuAttachBlockCurrent";
            this.mnuAttachBlockCurrent.Size = new System.Drawing.Size(176, 22);
            this.mnuAttachBlockCurrent.Text = "Block selected item";
            this.mnuAttachBlockCurrent.Click += new System.EventHandler(this.AttachBlockCurrent_Click);
            // 
            // mnuAttachBlockAll
            // 
            this.mnuAttachBlockAll.Name = "mnuAttachBlockAll";
            this.mnuAttachBlockAll.Size = new System.Drawing.Size(176, 22);
            this.mnuAttachBlockAll.Text = "Block all items";
            this.mnuAttachBlockAll.Click += new System.EventHandler(this.AttachBlockAll_Click);
            // 
            // lvwAttachBlocked
            // 
            this.lvwAttachBlocked.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lvwAttachBlocked.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colAttachBlockedExtension,
            this.colAttachBlockedDescription});
            this.lvwAttachBlocked.ContextMenuStrip = this.cmnAttachUnblock;
            this.lvwAttachBlocked.FullRowSelect = true;
            this.lvwAttachBlocked.Location = new System.Drawing.Point(10, 24);
            this.lvwAttachBlocked.Name = "lvwAttachBlocked";
            this.lvwAttachBlocked.Size = new System.Drawing.Size(311, 319);
            this.lvwAttachBlocked.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwAttachBlocked.TabIndex = 0;
            this.lvwAttachBlocked.UseCompatibleStateImageBehavior = false;
            this.lvwAttachBlocked.View = System.Windows.Forms.View.Details;
            this.lvwAttachBlocked.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
            this.lvwAttachBlocked.SelectedIndexChanged += new System.EventHandler(this.lvwAttachBlocked_SelectedIndexChanged);
            this.lvwAttachBlocked.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwAttachBlocked_MouseDown);
            // 
            // colAttachBlockedExtension
            // 
            this.colAttachBlockedExtension.Text = "Extension";
            // 
            // colAttachBlockedDescription
            // 
            this.colAttachBlockedDescription.Text = "Beschreibung";
            this.colAttachBlockedDescription.Width = 200;
            // 
            // cmnAttachUnblock
            // 
            this.cmnAttachUnblock.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAttachUnblockCurrent,
            this.mnuAttachUnblockAll});
            this.cmnAttachUnblock.Name = "cmnAttachUnblock";
            this.cmnAttachUnblock.Size = new System.Drawing.Size(192, 48);
            // 
            // mnuAttachUnblockCurrent
            // 
            this.mnuAttachUnblockCurrent.Name = "mnuAttachUnblockCurrent";
            this.mnuAttachUnblockCurrent.Size = new System.Drawing.Size(191, 22);
            this.mnuAttachUnblockCurrent.Text = "Unblock selected item";
            this.mnuAttachUnblockCurrent.Click += new System.EventHandler(this.AttachUnblockCurrent_Click);
            // 
            // mnuAttachUnblockAll
            // 
            this.mnuAttachUnblockAll.Name = "mnuAttachUnblockAll";
            this.mnuAttachUnblockAll.Size = new System.Drawing.Size(191, 22);
            this.mnuAttachUnblockAll.Text = "Unblock all items";
            this.mnuAttachUnblockAll.Click += new System.EventHandler(this.AttachUnblockAll_Click);
            // 
            // tabSignatures
            // 
            this.tabSignatures.Controls.Add(this.lblListOfSignatures);
            this.tabSignatures.Controls.Add(this.lblSignsPreview);
            this.tabSignatures.Controls.Add(this.lvwSignatures);
            this.tabSignatures.Controls.Add(this.rtfSignature);
            this.tabSignatures.Location = new System.Drawing.Point(4, 22);
            this.tabSignatures.Name = "tabSignatures";
            this.tabSignatures.Size = new System.Drawing.Size(702, 368);
            this.tabSignatures.TabIndex = 6;
            this.tabSignatures.Text = "Signaturen";
            this.tabSignatures.UseVisualStyleBackColor = true;
            // 
            // lblListOfSignatures
            // 
            this.lblListOfSignatures.AutoSize = true;
            this.lblListOfSignatures.Location = new System.Drawing.Point(9, 8);
            this.lblListOfSignatures.Name = "lblListOfSignatures";
            this.lblListOfSignatures.Size = new System.Drawing.Size(113, 13);
            this.lblListOfSignatures.TabIndex = 7;
            this.lblListOfSignatures.Text = "List of email signatures";
            // 
            // lblSignsPreview
            // 
            this.lblSignsPreview.AutoSize = true;
            this.lblSignsPreview.Location = new System.Drawing.Point(229, 9);
            this.lblSignsPreview.Name = "lblSignsPreview";
            this.lblSignsPreview.Size = new System.Drawing.Size(45, 13);
            this.lblSignsPreview.TabIndex = 6;
            this.lblSignsPreview.Text = "Preview";
            // 
            // lvwSignatures
            // 
            this.lvwSignatures.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lvwSignatures.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSignatureTitle});
            this.lvwSignatures.ContextMenuStrip = this.cmnSigns;
            this.lvwSignatures.FullRowSelect = true;
            this.lvwSignatures.Location = new System.Drawing.Point(10, 24);
            this.lvwSignatures.Name = "lvwSignatures";
            this.lvwSignatures.Size = new System.Drawing.Size(213, 334);
            this.lvwSignatures.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwSignatures.TabIndex = 5;
            this.lvwSignatures.UseCompatibleStateImageBehavior = false;
            this.lvwSignatures.View = System.Windows.Forms.View.Details;
            this.lvwSignatures.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
            this.lvwSignatures.SelectedIndexChanged += new System.EventHandler(this.Signatures_SelectedIndexChanged);
            this.lvwSignatures.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwSignatures_MouseDown);
            // 
            // colSignatureTitle
            // 
            this.colSignatureTitle.Text = "Title";
            this.colSignatureTitle.Width = 190;
            // 
            // cmnSigns
            // 
            this.cmnSigns.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSignsExport,
            this.mnuSignsImport,
            this.mnuSignsDelete,
            this.mnuSignsRefresh});
            this.cmnSigns.Name = "cmnSigns";
            this.cmnSigns.Size = new System.Drawing.Size(133, 92);
            // 
            // mnuSignsExport
            // 
            this.mnuSignsExport.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.undo16;
            this.mnuSignsExport.Name = "mnuSignsExport";
            this.mnuSignsExport.Size = new System.Drawing.Size(132, 22);
            this.mnuSignsExport.Text = "Export";
            this.mnuSignsExport.Click += new System.EventHandler(this.SignatureExport_Click);
            // 
            // mnuSignsImport
            // 
            this.mnuSignsImport.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.redo16;
            this.mnuSignsImport.Name = "mnuSignsImport";
            this.mnuSignsImport.Size = new System.Drawing.Size(132, 22);
            this.mnuSignsImport.Text = "Import";
            this.mnuSignsImport.Click += new System.EventHandler(this.SignatureImport_Click);
            // 
            // mnuSignsDelete
            // 
            this.mnuSignsDelete.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.delete_16;
            this.mnuSignsDelete.Name = "mnuSignsDelete";
            this.mnuSignsDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuSignsDelete.Size = new System.Drawing.Size(132, 22);
            this.mnuSignsDelete.Text = "Delete";
            this.mnuSignsDelete.Click += new System.EventHandler(this.SignatureDelete_Click);
            // 
            // mnuSignsRefresh
            // 
            this.mnuSignsRefresh.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.refresh_16;
            this.mnuSignsRefresh.Name = "mnuSignsRefresh";
            this.mnuSignsRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuSignsRefresh.Size = new System.Drawing.Size(132, 22);
            this.mnuSignsRefresh.Text = "Refresh";
            this.mnuSignsRefresh.Click += new System.EventHandler(this.SignatureRefresh_Click);
            // 
            // rtfSignature
            // 
            this.rtfSignature.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtfSignature.Location = new System.Drawing.Point(229, 24);
            this.rtfSignature.Name = "rtfSignature";
            this.rtfSignature.ReadOnly = true;
            this.rtfSignature.Size = new System.Drawing.Size(462, 332);
            this.rtfSignature.TabIndex = 0;
            this.rtfSignature.Text = "Home";
            // 
            // tabPSTFiles
            // 
            this.tabPSTFiles.Controls.Add(this.lvwPSTFiles);
            this.tabPSTFiles.Location = new System.Drawing.Point(4, 22);
            this.tabPSTFiles.Name = "tabPSTFiles";
            this.tabPSTFiles.Size = new System.Drawing.Size(702, 368);
            this.tabPSTFiles.TabIndex = 7;
            this.tabPSTFiles.Text = "Datendateien";
            this.tabPSTFiles.UseVisualStyleBackColor = true;
            // 
            // lvwPSTFiles
            // 
            this.lvwPSTFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwPSTFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPSTName,
            this.colPSTComment,
            this.colPSTFile,
            this.colPSTFileSize,
            this.colPSTFileLastChanged,
            this.colPSTFilePath});
            this.lvwPSTFiles.ContextMenuStrip = this.cmnPSTFiles;
            this.lvwPSTFiles.FullRowSelect = true;
            this.lvwPSTFiles.Location = new System.Drawing.Point(10, 12);
            this.lvwPSTFiles.Name = "lvwPSTFiles";
            this.lvwPSTFiles.Size = new System.Drawing.Size(682, 346);
            this.lvwPSTFiles.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwPSTFiles.TabIndex = 4;
            this.lvwPSTFiles.UseCompatibleStateImageBehavior = false;
            this.lvwPSTFiles.View = System.Windows.Forms.View.Details;
            this.lvwPSTFiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
            this.lvwPSTFiles.SelectedIndexChanged += new System.EventHandler(this.PSTFiles_SelectedIndexChanged);
            this.lvwPSTFiles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwPSTFiles_MouseDown);
            // 
            // colPSTName
            // 
            this.colPSTName.Text = "Name";
            this.colPSTName.Width = 140;
            // 
            // colPSTComment
            // 
            this.colPSTComment.Text = "Kommentar";
            this.colPSTComment.Width = 100;
            // 
            // colPSTFile
            // 
            this.colPSTFile.Text = "Datei";
            this.colPSTFile.Width = 150;
            // 
            // colPSTFileSize
            // 
            this.colPSTFileSize.Text = "Größe";
            this.colPSTFileSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colPSTFileSize.Width = 100;
            // 
            // colPSTFileLastChanged
            // 
            this.colPSTFileLastChanged.Text = "Last changed";
            this.colPSTFileLastChanged.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colPSTFileLastChanged.Width = 120;
            // 
            // colPSTFilePath
            // 
            this.colPSTFilePath.Text = "Path";
            this.colPSTFilePath.Width = 120;
            // 
            // cmnPSTFiles
            // 
            this.cmnPSTFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPSTFilesExport,
            this.mnuPSTFilesImport,
            this.mnuPSTFileOpenPath,
            this.mnuPSTFileDelete,
            this.mnuPSTFilesRefresh,
            this.mnuStartPSTRepairTool,
            this.mnuStartOSTRepairTool});
            this.cmnPSTFiles.Name = "cmnPSTFiles";
            this.cmnPSTFiles.Size = new System.Drawing.Size(200, 158);
            // 
            // mnuPSTFilesExport
            // 
            this.mnuPSTFilesExport.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.undo16;
            this.mnuPSTFilesExport.Name = "mnuPSTFilesExport";
            this.mnuPSTFilesExport.Size = new System.Drawing.Size(199, 22);
            this.mnuPSTFilesExport.Text = "Export";
            this.mnuPSTFilesExport.Click += new System.EventHandler(this.PSTFileExport_Click);
            // 
            // mnuPSTFilesImport
            // 
            this.mnuPSTFilesImport.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.redo16;
            this.mnuPSTFilesImport.Name = "mnuPSTFilesImport";
            this.mnuPSTFilesImport.Size = new System.Drawing.Size(199, 22);
            this.mnuPSTFilesImport.Text = "Import";
            this.mnuPSTFilesImport.Click += new System.EventHandler(this.PSTFileImport_Click);
            // 
            // mnuPSTFileOpenPath
            // 
            this.mnuPSTFileOpenPath.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.folder_16;
            this.mnuPSTFileOpenPath.Name = "mnuPSTFileOpenPath";
            this.mnuPSTFileOpenPath.Size = new System.Drawing.Size(199, 22);
            this.mnuPSTFileOpenPath.Text = "Open folder in Explorer";
            this.mnuPSTFileOpenPath.Click += new System.EventHandler(this.mnuPSTFileOpenPath_Click);
            // 
            // mnuPSTFileDelete
            // 
            this.mnuPSTFileDelete.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.delete_16;
            this.mnuPSTFileDelete.Name = "mnuPSTFileDelete";
            this.mnuPSTFileDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuPSTFileDelete.Size = new System.Drawing.Size(199, 22);
            this.mnuPSTFileDelete.Text = "Delete";
            this.mnuPSTFileDelete.Click += new System.EventHandler(this.mnuPSTFileDelete_Click);
            // 
            // mnuPSTFilesRefresh
            // 
            this.mnuPSTFilesRefresh.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.refresh_16;
            this.mnuPSTFilesRefresh.Name = "mnuPSTFilesRefresh";
            this.mnuPSTFilesRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuPSTFilesRefresh.Size = new System.Drawing.Size(199, 22);
            this.mnuPSTFilesRefresh.Text = "Refresh";
            this.mnuPSTFilesRefresh.Click += new System.EventHandler(this.PSTFilesRefresh_Click);
            // 
            // mnuStartPSTRepairTool
            // 
            this.mnuStartPSTRepairTool.Name = "mnuStartPSTRepairTool";
            this.mnuStartPSTRepairTool.Size = new System.Drawing.Size(199, 22);
            this.mnuStartPSTRepairTool.Text = "Start PST file repair tool";
            this.mnuStartPSTRepairTool.Click += new System.EventHandler(this.PSTFileRepairTool_Click);
            // 
            // mnuStartOSTRepairTool
            // 
            this.mnuStartOSTRepairTool.Name = "mnuStartOSTRepairTool";
            this.mnuStartOSTRepairTool.Size = new System.Drawing.Size(199, 22);
            this.mnuStartOSTRepairTool.Text = "Start OST file repair tool";
            this.mnuStartOSTRepairTool.Click += new System.EventHandler(this.OSTFileRepairTool_Click);
            // 
            // tabJournal
            // 
            this.tabJournal.Controls.Add(this.ckbCheckUncheckAllJournals);
            this.tabJournal.Controls.Add(this.lvwJournals);
            this.tabJournal.Location = new System.Drawing.Point(4, 22);
            this.tabJournal.Name = "tabJournal";
            this.tabJournal.Padding = new System.Windows.Forms.Padding(3);
            this.tabJournal.Size = new System.Drawing.Size(702, 368);
            this.tabJournal.TabIndex = 8;
            this.tabJournal.Text = "Journal";
            this.tabJournal.UseVisualStyleBackColor = true;
            // 
            // ckbCheckUncheckAllJournals
            // 
            this.ckbCheckUncheckAllJournals.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.ckbCheckUncheckAllJournals.AutoSize = true;
            this.ckbCheckUncheckAllJournals.Location = new System.Drawing.Point(16, 343);
            this.ckbCheckUncheckAllJournals.Name = "ckbCheckUncheckAllJournals";
            this.ckbCheckUncheckAllJournals.Size = new System.Drawing.Size(161, 17);
            this.ckbCheckUncheckAllJournals.TabIndex = 1;
            this.ckbCheckUncheckAllJournals.Text = "Alle aktivieren / deaktivieren";
            this.ckbCheckUncheckAllJournals.UseVisualStyleBackColor = true;
            this.ckbCheckUncheckAllJournals.CheckedChanged += new System.EventHandler(this.CheckUncheckAllJournals_CheckedChanged);
            // 
            // lvwJournals
            // 
            this.lvwJournals.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwJournals.CheckBoxes = true;
            this.lvwJournals.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colOLKDescription,
            this.colOLKConfigurable});
            this.lvwJournals.FullRowSelect = true;
            this.lvwJournals.Location = new System.Drawing.Point(10, 12);
            this.lvwJournals.Name = "lvwJournals";
            this.lvwJournals.Size = new System.Drawing.Size(682, 325);
            this.lvwJournals.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwJournals.TabIndex = 0;
            this.lvwJournals.UseCompatibleStateImageBehavior = false;
            this.lvwJournals.View = System.Windows.Forms.View.Details;
            this.lvwJournals.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
            this.lvwJournals.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.Journals_ItemCheck);
            // 
            // colOLKDescription
            // 
            this.colOLKDescription.Text = "Beschreibung";
            this.colOLKDescription.Width = 200;
            // 
            // colOLKConfigurable
            // 
            this.colOLKConfigurable.Text = "Konfigurierbar";
            this.colOLKConfigurable.Width = 100;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.AliceBlue;
            this.toolTip1.IsBalloon = true;
            // 
            // OutlookControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.borderPanel1);
            this.Name = "OutlookControl";
            this.Size = new System.Drawing.Size(780, 437);
            this.Load += new System.EventHandler(this.OutlookControl_Load);
            this.cmnDisabledItems.ResumeLayout(false);
            this.cmnAddins.ResumeLayout(false);
            this.cmnEMails.ResumeLayout(false);
            this.borderPanel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabRepair.ResumeLayout(false);
            this.tabRepair.PerformLayout();
            this.tabAddins.ResumeLayout(false);
            this.tabAddins.PerformLayout();
            this.tabSecurity.ResumeLayout(false);
            this.tabSecurity.PerformLayout();
            this.tabEMails.ResumeLayout(false);
            this.tabEMails.PerformLayout();
            this.tabAttachments.ResumeLayout(false);
            this.tabAttachments.PerformLayout();
            this.cmnAttachBlock.ResumeLayout(false);
            this.cmnAttachUnblock.ResumeLayout(false);
            this.tabSignatures.ResumeLayout(false);
            this.tabSignatures.PerformLayout();
            this.cmnSigns.ResumeLayout(false);
            this.tabPSTFiles.ResumeLayout(false);
            this.cmnPSTFiles.ResumeLayout(false);
            this.tabJournal.ResumeLayout(false);
            this.tabJournal.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
