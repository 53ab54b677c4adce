/*
 * Hosts a tabbed Outlook maintenance panel on top of OfficeBaseControl and pushes every user
 * action through the OfficeComponent interfaces (repair, disabled items, add-ins, macro security,
 * accounts, attachments, signatures, data files, journals). When a tab is selected,
 * TabControl1_Selected calls that tab's Set…Controls method, which clears and rebuilds its
 * ListView from the component's data and tells the host frame which Import/Export/Remove menus to
 * enable. Each ListViewItem keeps its data object, or an array index for attachments, in Tag;
 * later handlers read Tag back, change or save the data, then call the same Set… method to redraw.
 * The host frame calls the public Import/Export/Remove methods, which route to the handlers of the
 * active tab. Several features are turned off or removed depending on
 * OfficeComponent.Version.Major, first in OutlookControl_Load and again inside the tab fillers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Microsoft.Win32;

using Evrefen.Common;
using ShellLib = Evrefen.Common.ShellLib;
using Evrefen.Controls;
using Evrefen.FileSystem;
using Evrefen.Office;
using Evrefen.Office.Data;
using static Evrefen.Office.Data.DisabledElements;
using Evrefen.SystemControl.Resources;

namespace Evrefen.SystemControl.Controls
{
  public partial class OutlookControl : OfficeBaseControl
  {
    /// <summary>
    /// Raised with the current minimize-to-tray state read from the component, so the host can set
    /// its menu check mark.
    /// </summary>
    public event EventHandler<EventArgs<bool>> MinToTray_Changed;
    /// <summary>
    /// Raised on load for version 12 and later, and after DisableSearchDownloadPrompt writes a new
    /// value, carrying the value read back from the component.
    /// </summary>
    public event EventHandler<EventArgs<bool>> DisableSearchDownloadPrompt_Changed;
   
    /// <summary>
    /// True only while FillChooseProfileList rebinds cboOutlookProfiles, so the combo's
    /// SelectedIndexChanged does not write a default profile during the rebuild.
    /// </summary>
    bool _isLoading = false;

    protected virtual void OnMinToTray_Changed(EventArgs<bool> e)
    {
      if (MinToTray_Changed != null)
        MinToTray_Changed(this, e);
    }
    protected virtual void OnDisableSearchDownloadPrompt_Changed(EventArgs<bool> e)
    {
      if (DisableSearchDownloadPrompt_Changed != null)
        DisableSearchDownloadPrompt_Changed(this, e);
    }

    /// <summary>
    /// Subscribes to culture and theme changes, builds the designer controls, gives every list view
    /// the base sorter and sets the initial texts.
    /// </summary>
    public OutlookControl(IFrame frame) 
      : base(frame, OfficeProducts.Outlook)
    {
      this.Frame.CultureChanged += new EventHandler(SetDefaultTexts);
      Evrefen.Controls.Forms.Themes.ThemeManager.SchemeChanged += new EventHandler(ThemeManager_SchemeChanged);
      InitializeComponent();

      // All eight lists share the one ListViewSorter instance, which GeneralListView_ColumnClick
      // passes on to the base class.
      lvwAddins.ListViewItemSorter = ListViewSorter;
      lvwAttachBlocked.ListViewItemSorter = ListViewSorter;
      lvwAttachUnblocked.ListViewItemSorter = ListViewSorter;
      lvwDisabledItems.ListViewItemSorter = ListViewSorter;
      lvwEMails.ListViewItemSorter = ListViewSorter;
      lvwJournals.ListViewItemSorter = ListViewSorter;
      lvwPSTFiles.ListViewItemSorter = ListViewSorter;
      lvwSignatures.ListViewItemSorter = ListViewSorter;

      btnAttachBlockAll.SpecialSymbolColor = Color.WhiteSmoke;
      btnAttachBlockCurrent.SpecialSymbolColor = Color.WhiteSmoke;
      btnAttachUnblockAll.SpecialSymbolColor = Color.WhiteSmoke;
      btnAttachUnblockCurrent.SpecialSymbolColor = Color.WhiteSmoke;
     
      // Called with a null EventArgs, so only the texts are set; tab contents and the profile list
      // are not loaded until Load or a tab selection.
      SetDefaultTexts(null, null);
    }
    /// <summary>
    /// Applies localized strings to tabs, columns, check boxes, menus and tooltips. When it runs
    /// from Frame.CultureChanged (e is not null), it also switches the component's language and
    /// rebuilds the visible tab and the profile list.
    /// </summary>
    void SetDefaultTexts(object sender, EventArgs e)
    {
      tabRepair.Text = strings.TabRepair;
      tabAddins.Text = strings.Addins;
      tabSecurity.Text = strings.TabSecurity;
      tabEMails.Text = strings.EMails;
      tabPSTFiles.Text = strings.Datafiles;
      tabSignatures.Text = strings.Signatures;
      tabJournal.Text = strings.Journaling;
      tabAttachments.Text = strings.Attachments;

      // Tab Repair
      btnQuickRepair.Text = strings.QuickRepair;
      btnRepairWithInstaller.Text = strings.RepairWithInstaller;
      btnCorrect.Text = strings.Correct;
      ckbRepairFactory.Text = strings.ckbRepairFactory;
      ckbRepairOptions.Text = strings.ckbRepairOptions;
      ckbRepairToolbars.Text = strings.ckbRepairToolbars;
      ckbRepairOutlookBar.Text = strings.ckbRepairOutlookBar;
      ckbRepairSendReceiveSettings.Text = strings.ckbRepairSendReceiveSettings;
      ckbRepairEmailAddressesBar.Text = strings.ckbRepairEmailAddressesBar;
      ckbRepairWithInstallerInclUser.Text = strings.ckbRepairWithInstallerInclUser;

      ckbCorrectDisabledElements.Text = strings.ckbCorrectDisabledElements;
      ckbCorrectAutorun.Text = strings.ckbCorrectAutorun;
      ckbCorrectDocumentRecovery.Text = strings.ckbCorrectRestoreDocuments;
      ckbCorrectAll.Text = strings.ckbCorrectAll;
      lblCorrectDescription.Text = strings.CorrectDescription;
      lblDefaultProfile.Text = strings.SelectProfile;//	Profilauswahl in Outlook
      colDisabledItemID.Text = strings.ID;
      colDisabledFileName.Text = strings.FileName;

      // Tab Addins
      colAddinsDescription.Text = strings.Description;
      colAddinsFileName.Text = strings.FileName;
      colAddinsLoadBehavior.Text = strings.colAddinsLoadBehavior;
      colAddinsTitle.Text = strings.Title;
      colAddinsType.Text = strings.colAddinsType;

      // Tab Attachments
      colAttachBlockedDescription.Text = strings.Description;
      colAttachBlockedExtension.Text = strings.Extension;
      colAttachUnBlockedDescription.Text = strings.Description;
      colAttachUnBlockedExtension.Text = strings.Extension;
      ckbSecurityManagedByExchange.Text = strings.ckbSecurityManagedByExchange;

      // Tab EMail
      colEmailAccount.Text = strings.Account;
      colEmailAddress.Text = strings.EMailAddress;
      colEmailName.Text = strings.Name;
      colEmailPOP3.Text = strings.POP3Server;
      colEmailSMTP.Text = strings.SMTPServer;

      // Tab Journal
      colOLKConfigurable.Text = strings.Configurable;
      colOLKDescription.Text = strings.Description;

      // Tab PSTFiles
      colPSTComment.Text = strings.Comment;
      colPSTFile.Text = strings.FileName;
      colPSTFileSize.Text = strings.Size;
      colPSTName.Text = strings.Name;
      colPSTFileLastChanged.Text = strings.LastChanged;
      colPSTFilePath.Text = strings.Folder;

      // Tab Signatures
      colSignatureTitle.Text = strings.Title;

      // Tab Security
      lblTitleAddins.Text = strings.TitleEndWithDot;
      lblListOfBlockedAttaches.Text = strings.ListOfBlockedAttaches;
      lblListOfUnblockedAttaches.Text = strings.ListOfUnblockedAttaches;
      lblListOfSignatures.Text = strings.ListOfSignatures;
      lblSignsPreview.Text = strings.Preview;
      rdoVeryHigh.Text = strings.VeryHigh;
      rdoHigh.Text = strings.High;
      rdoMiddle.Text = strings.Middle;
      rdoLow.Text = strings.Low;
      btnDefault.Text = strings.DefaultSettings;
      btnAddinChange.Text = strings.Apply;
      ckbTrustAddins.Text = strings.ckbTrustAddins;
      ckbTrustVBProjects.Text = strings.ckbTrustVBProjects;

      // Tab Context Menu
      mnuRefreshAddins.Text = strings.Refresh;
      mnuAddinsRemove.Text = strings.Remove;
      mnuRefreshDisabledItems.Text = strings.Refresh;
      mnuSignsDelete.Text = strings.DeleteEntry;
      mnuSignsExport.Text = strings.Export;
      mnuSignsImport.Text = strings.Import;
      mnuSignsRefresh.Text = strings.Refresh;
      mnuEMailExport.Text = strings.Export;
      mnuEMailImport.Text = strings.Import;
      mnuEMailRefresh.Text = strings.Refresh;
      mnuPSTFilesExport.Text = strings.Export;
      mnuPSTFilesImport.Text = strings.Import;
      mnuPSTFileOpenPath.Text = strings.OpenFolderInExplorer;
      mnuPSTFileDelete.Text = strings.Delete;
      mnuPSTFilesRefresh.Text = strings.Refresh;
      mnuStartOSTRepairTool.Text = strings.StartOSTRepairTool;
      mnuStartPSTRepairTool.Text = strings.StartPSTRepairTool;
      mnuAttachBlockAll.Text = strings.BlockAllItem;
      mnuAttachBlockCurrent.Text = strings.BlockSelectedItem;
      mnuAttachUnblockAll.Text = strings.UnblockAllItem;
      mnuAttachUnblockCurrent.Text = strings.UnblockSelectedItem;
      
      btnAttachBlockAll.ToolTipText = strings.BlockAllItem;
      btnAttachBlockCurrent.ToolTipText = strings.BlockSelectedItem;
      btnAttachUnblockAll.ToolTipText = strings.UnblockAllItem;
      btnAttachUnblockCurrent.ToolTipText = strings.UnblockSelectedItem;

      ckbCheckUncheckAllJournals.Text = strings.CheckUncheckJournals;

      // Keeps the add-in title label empty instead of showing a designer placeholder when nothing
      // is selected.
      if (string.IsNullOrEmpty(lblAddinTitleName.Text))
        lblAddinTitleName.Text = null;
      // The load-behavior choices come from the frame; DisplayMember "Name" shows each entry's
      // Name property, and AddinChange_Click reads the bound object back through SelectedValue.
      cboLoadBehavior.DataSource = Frame.LoadBehaviorList;
      cboLoadBehavior.DisplayMember = "Name";

      // Tooltips
      toolTip1.SetToolTip(lvwDisabledItems, strings.TooltipDisabledItems);
      toolTip1.SetToolTip(lvwEMails, strings.TooltipEMail);
      toolTip1.SetToolTip(lvwPSTFiles, strings.TooltipPSTFile);
      toolTip1.SetToolTip(lvwJournals, strings.TooltipJournal);
      toolTip1.SetToolTip(lvwAttachBlocked, strings.TooltipAttachBlock);
      toolTip1.SetToolTip(lvwAttachUnblocked, strings.TooltipAttachUnblock);
      toolTip1.SetToolTip(lvwSignatures, strings.TooltipSignatures);

      // Only a real culture change passes a non-null EventArgs; the constructor's call skips this
      // block.
      if (e != null)
      {
        OfficeComponent.ChangeApplicationLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture);
        // Re-runs the selection handler for the current tab so list texts such as Yes/No and group
        // names are rebuilt in the new language.
        TabControl1_Selected(sender, new TabControlEventArgs(tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
        // Die Profilliste enthält Elemente die in der Methode TabControl1_Selected neu erstellt wurden, daher nach dem Aufruf von TabCOntrol1_Selected
        FillChooseProfileList(); 
      }
    }

    /// <summary>
    /// Gates features by Outlook version. Below 9, the submenu control is disabled and six tabs are
    /// removed. From 9 to 11 the search-download-prompt menu is disabled, and from 12 its current
    /// state is reported. Versions 9 and below also lose profile selection, the attachments tab and
    /// the tray menu.
    /// </summary>
    private void OutlookControl_Load(object sender, EventArgs e)
    {
      if (OfficeComponent.Version.Major < 9)
      {
        OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.DisableSubMenuControl, false));
        tabControl1.TabPages.Remove(tabAddins);
        tabControl1.TabPages.Remove(tabSecurity);
        tabControl1.TabPages.Remove(tabEMails);
        tabControl1.TabPages.Remove(tabAttachments);
        tabControl1.TabPages.Remove(tabSignatures);
        tabControl1.TabPages.Remove(tabPSTFiles);
      }      
      else if(OfficeComponent.Version.Major < 12)
        OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.DisableSearchDownloadPrompt, false));
      else
      {
        // The cast assumes components of major version 12 or later implement
        // IOutlookExtended2007Support.
        OnDisableSearchDownloadPrompt_Changed(
          new EventArgs<bool>(((IOutlookExtended2007Support)OfficeComponent).IsSearchDownloadPromptDisabled));
      }

      // Reached for every version; for versions below 9 the attachments tab was already removed
      // above.
      if (OfficeComponent.Version.Major <= 9)
      {
        cboOutlookProfiles.Enabled = false;
        lblDefaultProfile.Text = strings.ProfilesSupportedFromV10;
        tabControl1.TabPages.Remove(tabAttachments);
        OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.MinToTray, false));
      }
      else
        OnMinToTray_Changed(new EventArgs<bool>(((IOutlookExtendedSupport)OfficeComponent).IsMinToTray));

      // The OST repair tool is offered in the frame menu and in the data-file context menu only
      // when an Exchange account exists.
      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.StartRepairOSTTool, 
        ((IOutlookBaseSupport)OfficeComponent).ExistsExchangeAccount));
      mnuStartOSTRepairTool.Visible = (OfficeComponent as IOutlookBaseSupport).ExistsExchangeAccount;

      // Runs the running-state handler once by hand so the initial state is applied before the
      // repair tab is filled.
      Officecomponent_RunningChanged(sender, e);
      SetStartControls();

      // Applies the current theme color once on load; later changes arrive through
      // ThemeManager.SchemeChanged.
      ThemeManager_SchemeChanged(sender, e); // OnLoad
    }

    /// <summary>
    /// Copies the theme's client background to the control and to the border panel, so the panel
    /// does not keep the WhiteSmoke set by the designer.
    /// </summary>
    void ThemeManager_SchemeChanged(object sender, EventArgs e)
    {
      this.BackColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.ClientBackColor;
      borderPanel1.BackColor = BackColor;
    }

    #region repair-Event-Methoden
    /// <summary>
    /// While "all" is checked, each category that has at least one item is checked and locked.
    /// Unchecking "all" unchecks and unlocks them again. Categories with a count of zero stay as
    /// GetDisabledItemList left them, unchecked and disabled.
    /// </summary>
    void CorrectAll_CheckedChanged(object sender, EventArgs e)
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
    /// Mirrors the factory-reset box onto each repair option the component supports and locks it
    /// while factory reset is checked. Unsupported options are left untouched.
    /// </summary>
    void RepairFactory_CheckedChanged(object sender, EventArgs e)
    {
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
    /// Writes the standard security values, reloads the component so its Security object reflects
    /// them, then redraws the radio buttons and check boxes.
    /// </summary>
    void Default_Click(object sender, EventArgs e)
    {
      Evrefen.Office.Data.Security.SetStandard(OfficeComponent);
      OfficeComponent.Reload();
      SetSecurityControls();
    }
    void TrustAddins_Click(object sender, EventArgs e)
    {
      (OfficeComponent as ISecuritySupport).Security.DontTrustInstalledFiles = ckbTrustAddins.Checked;
    }
    void TrustVBProjects_Click(object sender, EventArgs e)
    {
      (OfficeComponent as ISecuritySupport).Security.AccessVBOM = ckbTrustVBProjects.Checked;
    }

    #endregion

    #region Events
    /// <summary>
    /// Single entry point for filling a tab. SetDefaultTexts also calls it directly to rebuild the
    /// current tab after a language change.
    /// </summary>
    void TabControl1_Selected(object sender, TabControlEventArgs e)
    {
      if (e.TabPage == tabRepair)
      {
        SetRepairControls();
        SetCorrectControls();
      }
      else if (e.TabPage == tabAddins)
        SetAddinsControls();
      else if (e.TabPage == tabSecurity)
        SetSecurityControls();
      else if (e.TabPage == tabEMails)
        SetEMailControls();
      else if (e.TabPage == tabAttachments)
        SetAttachmentControls();
      else if (e.TabPage == tabSignatures)
        SetSignatureControls();
      else if (e.TabPage == tabPSTFiles)
        SetPSTControls();
      else if (e.TabPage == tabJournal)
        SetJournalControls();
    }

    /// <summary>
    /// F5 refreshes only the repair and add-in tabs here; the other tabs refresh through the F5
    /// shortcut on their context menus.
    /// </summary>
    void TabControl1_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode != Keys.F5)
        return;

      if (tabControl1.SelectedTab == tabRepair)
        GetDisabledItemList();
      else if (tabControl1.SelectedTab == tabAddins)
        SetAddinsControls();
    }

    /// <summary>
    /// Reloads the component before rebuilding so disabled items changed outside this control are
    /// picked up.
    /// </summary>
    void RefreshDisabledItems_Click(object sender, EventArgs e)
    {
      OfficeComponent.Reload();
      GetDisabledItemList();
    }

    void RefreshAddins_Click(object sender, EventArgs e)
    {
      OfficeComponent.Reload();
      SetAddinsControls();
    }

    /// <summary>
    /// Wired to Click, not CheckedChanged, so the button state follows only user clicks; boxes
    /// changed in code do not recompute it.
    /// </summary>
    void RepairCheckboxes_Click(object sender, EventArgs e)
    {
      btnQuickRepair.Enabled = ckbRepairFactory.Checked
        || ckbRepairOptions.Checked
        || ckbRepairToolbars.Checked
        || ckbRepairOutlookBar.Checked
        || ckbRepairEmailAddressesBar.Checked
        || ckbRepairSendReceiveSettings.Checked;
    }
    /// <summary>
    /// Also wired to ckbCorrectAll.Click, so clicking the "all" box recomputes the button after
    /// CorrectAll_CheckedChanged has updated the category boxes.
    /// </summary>
    void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
    {
      btnCorrect.Enabled = ckbCorrectAll.Checked
        || ckbCorrectAutorun.Checked
        || ckbCorrectDisabledElements.Checked
        || ckbCorrectDocumentRecovery.Checked;
    }
    #endregion

    #region set controls for every Tab
    void SetStartControls()
    {
      SetRepairControls();
      SetCorrectControls();
    }

    /// <summary>
    /// Generic reset options are enabled or disabled, while the three Outlook-specific options and
    /// the installer controls are hidden when unsupported.
    /// </summary>
    void SetRepairControls()
    {
      ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
      ckbRepairOptions.Enabled = OfficeComponent.RepairSupport.Options;
      ckbRepairToolbars.Enabled = OfficeComponent.RepairSupport.Toolbars;
      ckbRepairOutlookBar.Visible = OfficeComponent.RepairSupport.OutlookBar;
      ckbRepairEmailAddressesBar.Visible = OfficeComponent.RepairSupport.OutlookAddressBar;
      ckbRepairSendReceiveSettings.Visible = OfficeComponent.RepairSupport.OutlookSendReceiveSettings;
      btnRepairWithInstaller.Visible = OfficeComponent.Supports.RepairWithInstaller;
      ckbRepairWithInstallerInclUser.Visible = OfficeComponent.Supports.RepairWithInstaller;
      divider1.Visible = false;

      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Export | SubMenu.Remove, false));
    }
    /// <summary>
    /// Shows or hides the whole correction area, and loads the disabled-item list only when the
    /// component supports correcting.
    /// </summary>
    void SetCorrectControls()
    {
      btnCorrect.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
      ckbCorrectAll.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
      ckbCorrectAutorun.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
      ckbCorrectDisabledElements.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
      ckbCorrectDocumentRecovery.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
      lblCorrectDescription.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
      lvwDisabledItems.Visible = OfficeComponent.Supports.CorrectingDisabledItems;

      if (!OfficeComponent.Supports.CorrectingDisabledItems)
        return;

      GetDisabledItemList();

    }
    /// <summary>
    /// Each category box is enabled and checked exactly when its count is above zero, so a fresh
    /// load preselects every category that has entries.
    /// </summary>
    void GetDisabledItemList()
    {
      ckbCorrectDisabledElements.Enabled = ckbCorrectDisabledElements.Checked = CountOfDisabledItems > 0;
      ckbCorrectDocumentRecovery.Enabled = ckbCorrectDocumentRecovery.Checked = CountOfDocumentRecoveryItems > 0;
      ckbCorrectAutorun.Enabled = ckbCorrectAutorun.Checked = CountOfStartupItemsItems > 0;

      string element = strings.DisabledItemFound;
      // A plural label is used for zero and for more than one. For example, 1 gives "1" plus
      // DisabledItemFound, while 0 or 3 use DisabledItemsFound.
      if (SumOfDisabledItems == 0 || SumOfDisabledItems > 1)
        element = strings.DisabledItemsFound;
      lblDisabledItemsCount.Text = string.Format("{0} {1}", SumOfDisabledItems, element);

      lvwDisabledItems.Items.Clear();

      // All three sources are added to one list, each under a group named with the same string as
      // its category check box.
      if (SumOfDisabledItems > 0)
      {
        lblDisabledItemsCount.ForeColor = Color.Red;

        // Additional Macro Security Items
        AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas, strings.ckbCorrectDisabledElements);
        // Dokumentenwiederherstellung
        AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas, strings.ckbCorrectRestoreDocuments);
        
        // Anwendungsstart
        AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas, strings.ckbCorrectAutorun);
      }
      else
      {
        // Only disabled here. It is not enabled again in this method once items reappear.
        ckbCorrectAll.Enabled = false;
      }
    }
    /// <summary>
    /// Adds one row per non-null entry, with the ID as text and the file name as the second column,
    /// and keeps the ItemData in Tag.
    /// </summary>
    void AddDisabledListView(ItemData[] itms, string groupName)
    {
      foreach (ItemData itm in itms)
      {
        if (itm != null)
        {
          ListViewItem lvItm = new ListViewItem();
          lvItm.Tag = itm;
          lvItm.Text = itm.ID;
          lvItm.SubItems.Add(itm.FileName);
          lvItm.Group = GetListViewGroup(lvwDisabledItems, groupName);
          lvwDisabledItems.Items.Add(lvItm);
        }
      }
    }

    /// <summary>
    /// Enables each level radio button according to what the base class reports as supported. The
    /// level is stored in Tag for SetSecurity, which receives the clicked RadioButton.
    /// </summary>
    void SetSecurityControls()
    {
      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Export | SubMenu.Remove, false));
      rdoVeryHigh.Enabled = SecuritySupportVeryHigh;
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

      // If the component exposes no Security object, the buttons keep their previous checked state
      // and the trust boxes are not updated.
      Security Security = (OfficeComponent as ISecuritySupport).Security;
      if (Security == null)
        return;
      
      // A level outside the four cases changes no radio button.
      switch(Security.Level)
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
      ckbTrustAddins.Checked = Security.DontTrustInstalledFiles;
      ckbTrustVBProjects.Checked = Security.AccessVBOM;
    }

    /// <summary>
    /// Rebuilds the add-in list when either kind of add-in is supported; otherwise it clears and
    /// disables the list and turns all frame menus off.
    /// </summary>
    void SetAddinsControls()
    {
      lvwAddins.Items.Clear();
      lvwAddins.Enabled = (OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins);
      btnAddinChange.Enabled = (OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins);
      cboLoadBehavior.Enabled = (OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins);
      if (!(OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins))
      {
        OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Export | SubMenu.Remove, false));
        return;
      }

      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Export, false));
      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Remove, true));
      // Nothing is selected right after the rebuild, so the edit controls start disabled.
      EnableAddinEditControls(false);

      ListViewItem lvItem;
      LoadBehavior itmLoadBehavior;
      foreach (Addin add in (OfficeComponent as IAddinSupport).Addins)
      {
        if (add != null)
        {
          lvItem = new ListViewItem();
          lvItem.Text = add.FriendlyName;
          lvItem.Tag = add;
          lvItem.SubItems.Add(add.Description);

          // When the stored value matches no known load behavior, an empty column keeps the file
          // name and type in their own columns.
          itmLoadBehavior = LoadBehavior.Find(add.LoadBehavior);
          if (itmLoadBehavior != null)
            lvItem.SubItems.Add(itmLoadBehavior.Name);
          else
            lvItem.SubItems.Add(string.Empty);

          lvItem.SubItems.Add(add.FileName);
          lvItem.SubItems.Add(Enum.GetName(typeof(AddinTypes), add.Addintype));
          lvwAddins.Items.Add(lvItem);

        }
      }
    }

    /// <summary>
    /// Rebuilds the account list grouped by profile name, then rebuilds the profile combo, because
    /// it takes its default from the same EMails array.
    /// </summary>
    void SetEMailControls()
    {
      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export | SubMenu.Remove, false));
      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import, true));

      // Below version 9 the list is disabled without being cleared or filled.
      if (OfficeComponent.Version.Major < 9)
      {
        lvwEMails.Enabled = false;
        EnableEMailControls(false);
        return;
      }

      lvwEMails.Items.Clear();
    
      ListViewItem lvItm;

      foreach (EMail mail in ((IOutlookBaseSupport)OfficeComponent).EMails)
      {
        if (mail != null)
        {
          lvItm = new ListViewItem();
          lvItm.Text = mail.Account;
          lvItm.SubItems.Add(mail.Name);
          lvItm.SubItems.Add(mail.EMailAddress);
          lvItm.SubItems.Add(mail.POP3Server);
          lvItm.SubItems.Add(mail.SMTPServer);
          lvItm.Group = GetListViewGroup(lvwEMails, mail.Profile);
          lvItm.Tag = mail;
          lvwEMails.Items.Add(lvItm);
        }
      }

      FillChooseProfileList();
    }

    /// <summary>
    /// Rebinds the profile combo. A first entry starting with "&lt;" is dropped and a "choose
    /// profile" prompt is put at index 0. For example ["&lt;x&gt;", "A", "B"] becomes [prompt, "A",
    /// "B"]. Index 0 then means that no default profile is forced.
    /// </summary>
    void FillChooseProfileList()
    {
      if (OfficeComponent.Version.Major <= 9)
        return;

      _isLoading = true;
      List<string> lst = EMail.GetProfileList(OfficeComponent);
      if (lst.Count > 0 && lst[0].StartsWith("<"))
        lst.RemoveAt(0);
      
      lst.Insert(0, strings.ChooseProfile);
      // Setting the DataSource to null first makes the combo rebind even when a list was already
      // assigned.
      cboOutlookProfiles.DataSource = null;
      cboOutlookProfiles.DataSource = lst;

      // Selects the profile of the first account marked as the default profile, or the prompt
      // entry when there is none.
      EMail defaultEMail = Array.Find(((IOutlookBaseSupport)OfficeComponent).EMails, delegate(EMail emailInternal)
        {
          return emailInternal.IsDefaultProfile;
        });

      if (defaultEMail == null)
        cboOutlookProfiles.SelectedIndex = 0;
      else
        cboOutlookProfiles.SelectedItem = defaultEMail.Profile;
      _isLoading = false;
    }

    /// <summary>
    /// Splits the component's attachment types into a blocked list and an unblocked list. Version
    /// 10 is the minimum for this tab's data.
    /// </summary>
    void SetAttachmentControls()
    {
      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Export | SubMenu.Remove, false));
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

      lvwAttachBlocked.Items.Clear();
      lvwAttachUnblocked.Items.Clear();

      // The Tag of each row is its position in the AttachmentSecurity array, so the block and
      // unblock handlers can write IsBlocked back to the right element. For example, with three
      // types where only the second is blocked, the blocked list holds one row tagged 1.
      int indexToEmailAttach = 0; // 0...count-of emailAttach; ref. to Attachment-structure (saving in registry)
      if (OfficeComponent is IOutlookExtendedSupport)
      {
        ListViewItem lvwItm;
        foreach (Attachment attach in ((IOutlookExtendedSupport)OfficeComponent).AttachmentSecurity)
        {
          lvwItm = new ListViewItem();
          lvwItm.Text = attach.Extension;
          lvwItm.SubItems.Add(attach.Description);
          lvwItm.Tag = indexToEmailAttach;

          if (attach.IsBlocked)
            lvwAttachBlocked.Items.Add(lvwItm);
          else
            lvwAttachUnblocked.Items.Add(lvwItm);

          indexToEmailAttach++;
        }
      }
      if (OfficeComponent is IOutlookBaseSupport)
      {
        // Setting Checked here raises CheckedChanged when the value differs, and that handler
        // writes the same value back to the component.
        ckbSecurityManagedByExchange.Checked = (OfficeComponent as IOutlookBaseSupport).UseExchangeServerSecurity;
      }

    }

    /// <summary>
    /// Lists signature names with the Signature object in Tag and clears the preview, since nothing
    /// is selected after the rebuild.
    /// </summary>
    void SetSignatureControls()
    {
      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export | SubMenu.Remove, false));
      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import, true));
      if (OfficeComponent.Version.Major < 9)
      {
        lvwSignatures.Enabled = false;
        rtfSignature.Enabled = false;
        
        EnableSignatureControls(false);
        return;
      }
      lvwSignatures.Items.Clear();

      ListViewItem lvItm;

      foreach (Signature sign in ((IOutlookBaseSupport)OfficeComponent).Signatures)
      {
        lvItm = new ListViewItem();
        lvItm.Text = sign.Name;
        lvItm.Tag = sign;

        lvwSignatures.Items.Add(lvItm);
      }

      rtfSignature.Text = null;

    }

    /// <summary>
    /// Lists data files grouped by profile. A file missing on disk is shown in red with a "not
    /// found" suffix after its name.
    /// </summary>
    void SetPSTControls()
    {
      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export, false));
      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Remove, true));
      if (OfficeComponent.Version.Major < 9)
      {
        lvwPSTFiles.Enabled = false;
        EnablePSTFileControls(false);
        mnuStartPSTRepairTool.Enabled = false;
        mnuStartOSTRepairTool.Enabled = false;
        return;
      }

      lvwPSTFiles.Items.Clear();

      ListViewItem lvItm;
      foreach (PSTFile PST in ((IOutlookBaseSupport)OfficeComponent).PSTFiles)
      {
        if (PST != null)
        {
          lvItm = new ListViewItem();
          lvItm.Text = PST.Name;
          lvItm.SubItems.Add(PST.Comment);

          if (!PST.FileInfo.Exists)
          {
            lvItm.ForeColor = Color.Red;
            lvItm.SubItems.Add(
              string.Format("{0} ({1})", PST.FileInfo.Name, strings.FileNotFound));
          }
          else
            lvItm.SubItems.Add(PST.FileInfo.Name);

          // The size column uses the text already formatted by PSTFile; the date uses the general
          // "G" pattern of the current culture.
          lvItm.SubItems.Add(PST.FormatedFileSize);
          lvItm.SubItems.Add(PST.FileInfo.LastWriteTime.ToString("G"));
          lvItm.SubItems.Add(PST.FileInfo.DirectoryName);

          lvItm.Group = GetListViewGroup(lvwPSTFiles, PST.Profile);
          lvItm.Tag = PST;
          lvwPSTFiles.Items.Add(lvItm);
        }
      }
    }
    /// <summary>
    /// Lists journal entries with their enabled state as the check mark. The second column shows
    /// whether the entry is a user entry.
    /// </summary>
    void SetJournalControls()
    {
      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Export | SubMenu.Remove, false));
      lvwJournals.Items.Clear();

      ListViewItem lvItm;

      foreach (Journal journal in (OfficeComponent as IOutlookJournalSupport).Journals)
      {
        if (journal != null)
        {
          lvItm = new ListViewItem();
          lvItm.Text = journal.Description;
          lvItm.SubItems.Add(journal.UserEntry ? strings.Yes : strings.No);
          // Set before Items.Add, while the item has no owning list yet.
          lvItm.Checked = journal.Enabled;
          lvItm.Tag = journal;
          lvwJournals.Items.Add(lvItm);
        }
      }
    }
    #endregion

    #region Tab Repair - Event-Methoden
    /// <summary>
    /// Copies each repair check box into a RepairOptions object and runs the base class's quick
    /// repair with it.
    /// </summary>
    void QuickRepair_Click(object sender, EventArgs e)
    {
      RepairOptions Options = new RepairOptions();
      Options.FactorySettings = ckbRepairFactory.Checked;
      Options.Options = ckbRepairOptions.Checked;
      Options.Toolbars = ckbRepairToolbars.Checked;
      Options.OutlookAddressBar = ckbRepairEmailAddressesBar.Checked;
      Options.OutlookBar = ckbRepairOutlookBar.Checked;
      Options.OutlookSendReceiveSettings = ckbRepairSendReceiveSettings.Checked;

      QuickRepair(Options);

      // Checking and then unchecking makes sure RepairFactory_CheckedChanged runs even when the
      // box was already off, so every supported option is unchecked and unlocked again.
      ckbRepairFactory.Checked = true;
      ckbRepairFactory.Checked = false;
    }

    void RepairWithInstaller_Click(object sender, EventArgs e)
    {
      RepairWithInstaller(ckbRepairWithInstallerInclUser.Checked);
    }

    /// <summary>
    /// Passes the selected categories to the DisabledItems object, runs the correction, reloads the
    /// list, then clears the boxes.
    /// </summary>
    void Correct_Click(object sender, EventArgs e)
    {
      (OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItems = ckbCorrectDisabledElements.Checked;
      (OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecovery = ckbCorrectDocumentRecovery.Checked;
      (OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItems = ckbCorrectAutorun.Checked;

      CorrectionDisabledItems((OfficeComponent as IDisabledElementsSupport).DisabledItems);
      SetCorrectControls();
      // Unchecking "all" first runs CorrectAll_CheckedChanged, which unlocks the categories that
      // still have items before they are unchecked.
      ckbCorrectAll.Checked = false;
      ckbCorrectAutorun.Checked = false;
      ckbCorrectDisabledElements.Checked = false;
      ckbCorrectDocumentRecovery.Checked = false;
    }
    #endregion

    #region Tab Sec - Event-Methoden
    void SetSecurity(object sender, EventArgs e)
    {
      SetSecurity(sender as RadioButton);
    }
    #endregion

    #region Tab Addins - Event -Methoden

    /// <summary>
    /// COM add-ins and rows without an Addin are not editable. For other add-ins the title and the
    /// current load behavior are shown for editing.
    /// </summary>
    void Addins_SelectedIndexChanged(object sender, EventArgs e)
    {
      Addin add = null;

      if (lvwAddins.SelectedItems.Count < 1)
      {
        EnableAddinEditControls(false);
        return;
      }

      add = lvwAddins.SelectedItems[0].Tag as Addin;
      if (add == null || add.Addintype == AddinTypes.COMAddin)
      {
        EnableAddinEditControls(false);
        return;
      }

      EnableAddinEditControls(true);

      lblAddinTitleName.Text = add.FriendlyName;
      cboLoadBehavior.SelectedItem = LoadBehavior.Find(add.LoadBehavior);
    }

    /// <summary>
    /// Saves the load behavior chosen in the combo for the selected add-in, then rebuilds the list,
    /// which also clears the selection.
    /// </summary>
    void AddinChange_Click(object sender, EventArgs e)
    {
      if (lvwAddins.SelectedItems.Count < 1)
        return;

      Addin addin = lvwAddins.SelectedItems[0].Tag as Addin;
      if (addin != null)
      {
        addin.LoadBehavior = LoadBehavior.Find(cboLoadBehavior.SelectedValue as LoadBehavior);
        addin.Save();
        SetAddinsControls();
      }
    }

    /// <summary>
    /// Disabling clears the title and combo text and turns off Remove. Import and Export stay off
    /// in both cases, and the local Remove menu item follows the same flag.
    /// </summary>
    private void EnableAddinEditControls(bool enable)
    {
      if (!enable)
      {
        lblAddinTitleName.Text = null;
        cboLoadBehavior.Text = null;
        OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Remove, false));
      }
      else
        OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Remove, true));

      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Import | SubMenu.Export, false));
      cboLoadBehavior.Enabled = enable;
      btnAddinChange.Enabled = enable;
      mnuAddinsRemove.Enabled = enable;
    }

    /// <summary>
    /// Removes the first selected add-in and rebuilds the list.
    /// </summary>
    void AddinsRemove_Click(object sender, EventArgs e)
    {
      if (lvwAddins.SelectedItems.Count < 1)
        return;

      Addin addin = lvwAddins.SelectedItems[0].Tag as Addin;
      if (addin != null)
      {
        addin.Remove();
        SetAddinsControls();
      }
    }

    #endregion

    #region Tab PST-Datafiles
    void PSTFileRepairTool_Click(object sender, EventArgs e)
    {
      ((IOutlookBaseSupport)OfficeComponent).StartPSTRepairTool();
    }

    void OSTFileRepairTool_Click(object sender, EventArgs e)
    {
      ((IOutlookBaseSupport)OfficeComponent).StartOSTRepairTool();
    }

    /// <summary>
    /// Lets the user pick one data file and imports it into the component, using the window handle
    /// to own the import's dialogs. The name the file receives is returned in newFileName and not
    /// used here.
    /// </summary>
    void PSTFileImport_Click(object sender, EventArgs e)
    {
      string newFileName = null;
      openFileDialog1.FileName = null;
      openFileDialog1.Multiselect = false;
      openFileDialog1.Filter = strings.PSTFileOpenDialogFilter;

      if (openFileDialog1.ShowDialog() == DialogResult.Cancel)
        return;

      PSTFile.Import(OfficeComponent, openFileDialog1.FileName, out newFileName, Handle);
    }
    /// <summary>
    /// Exports every selected data file to a folder that the user chooses.
    /// </summary>
    void PSTFileExport_Click(object sender, EventArgs e)
    {
      if (lvwPSTFiles.SelectedItems.Count < 1)
        return;

      string selectedPath = null;

      // The user setting chooses between the shell browse-for-folder dialog rooted at My Documents
      // and the WinForms FolderBrowserDialog. Cancel in either returns without exporting.
      if (Frame.UserSettings.UseAPIFolderDialog)
      {
        ShellLib.ShellBrowseForFolderDialog sbfd = new ShellLib.ShellBrowseForFolderDialog();
        sbfd.SetSelection(IntPtr.Zero, strings.SelectFolder);
        sbfd.SetExpanded(IntPtr.Zero, Environment.GetFolderPath(Environment.SpecialFolder.Personal));
        sbfd.SetStatusText(IntPtr.Zero, strings.SelectFolder);
        sbfd.RootSpecialFolder = ShellLib.ShellApi.CSIDL.CSIDL_MYDOCUMENTS;
        if (sbfd.ShowDialog() == DialogResult.Cancel)
          return;
        selectedPath = sbfd.FullName;
      }
      else
      {
        // If the WinForms dialog throws, the exception is swallowed, selectedPath stays null and
        // the export below still runs.
        try
        {
          folderBrowserDialog1.Description = strings.SelectFolder;
          folderBrowserDialog1.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
          if (folderBrowserDialog1.ShowDialog(this) == DialogResult.Cancel)
            return;
          selectedPath = folderBrowserDialog1.SelectedPath;
        }
        catch
        {
        }
      }

      List<PSTFile> lstFieldTypes = new List<PSTFile>();
      foreach (ListViewItem lvItm in lvwPSTFiles.SelectedItems)
      {
        if (lvItm != null && lvItm.Tag != null)
          lstFieldTypes.Add(lvItm.Tag as PSTFile);
      }

      PSTFile.Export(lstFieldTypes, selectedPath, Handle);
    }
    void PSTFilesRefresh_Click(object sender, EventArgs e)
    {
      SetPSTControls();
    }
    /// <summary>
    /// Export is offered only while at least one data file is selected.
    /// </summary>
    void PSTFiles_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (lvwPSTFiles.SelectedItems.Count < 1)
      {
        EnablePSTFileControls(false);
        return;
      }
      EnablePSTFileControls(true);
    }
    void EnablePSTFileControls(bool enable)
    {
      OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export, enable));
      mnuPSTFilesExport.Enabled = enable;
    }
    #endregion

    /// <summary>
    /// A right click runs the selection logic again, so the context menu's Export entry matches the
    /// row under the mouse before the menu opens.
    /// </summary>
    void lvwPSTFiles_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
        PSTFiles_SelectedIndexChanged(sender, e);
    }
    /// <summary>
    /// Opens Explorer on the folder of the first selected data file, starting it from the Windows
    /// directory.
    /// </summary>
    void mnuPSTFileOpenPath_Click(object sender, EventArgs e)
    {
      if (lvwPSTFiles.SelectedItems.Count == 0)
        return;

      PSTFile pstInfo = lvwPSTFiles.SelectedItems[0].Tag as PSTFile;
      if (pstInfo != null)
        Evrefen.Common.Processing.ProgramStart("explorer.exe",
          Frame.Windows.GetWindowsPath(), new object[] { pstInfo.FileInfo.DirectoryName });
    }
    /// <summary>
    /// After a Yes/No confirmation that defaults to No, every selected data file is deleted and the
    /// list is rebuilt.
    /// </summary>
    void mnuPSTFileDelete_Click(object sender, EventArgs e)
    {
      if (lvwPSTFiles.SelectedItems.Count == 0)
        return;

      if (MessageBox.Show(Frame.Form, strings.SureToDeletePST, strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
        return;

      foreach (ListViewItem lvItm in lvwPSTFiles.SelectedItems)
      {
        if (lvItm != null && lvItm.Tag != null)
          (lvItm.Tag as PSTFile).Delete(Frame);
      }

      SetPSTControls();
    }

    #region Tab Signatures
    /// <summary>
    /// Shows the RTF file of the first selected signature. A signature without an RTF file returns
    /// before the controls are touched, so the menus keep their last state.
    /// </summary>
    void Signatures_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (lvwSignatures.SelectedItems.Count < 1)
      {
        EnableSignatureControls(false);
        return;
      }

      Signature sign = lvwSignatures.SelectedItems[0].Tag as Signature;
      if (sign == null || sign.RTFFile == null)
        return;

      // EnableSignatureControls clears the preview, so the file must be loaded after it and not
      // before.
      EnableSignatureControls(true);
      rtfSignature.LoadFile(sign.RTFFile.FullName, RichTextBoxStreamType.RichText);
    }

    /// <summary>
    /// Asks for a target folder through the base class's FolderBrowse, then exports every selected
    /// signature to it.
    /// </summary>
    void SignatureExport_Click(object sender, EventArgs e)
    {
      if (lvwSignatures.SelectedItems.Count < 1)
      {
        return;
      }

      string selectedPath;
      FolderBrowse(out selectedPath);

      List<Signature> lstFieldTypes = new List<Signature>();
      foreach(ListViewItem lvItm in lvwSignatures.SelectedItems)
      {
        if (lvItm != null && lvItm.Tag != null)
          lstFieldTypes.Add(lvItm.Tag as Signature);
      }

      Signature.Export(lstFieldTypes, selectedPath, this);
    }
    /// <summary>
    /// Multiple files may be imported at once; the list is then rebuilt.
    /// </summary>
    void SignatureImport_Click(object sender, EventArgs e)
    {
      openFileDialog1.FileName = null;
      openFileDialog1.Filter = strings.SignatureFileFilter;
      openFileDialog1.Multiselect = true;
      if (openFileDialog1.ShowDialog() == DialogResult.Cancel)
        return;

      Signature.Import(openFileDialog1.FileNames, this);
      SignatureRefresh_Click(sender, e);
    }
    /// <summary>
    /// Deletes every selected signature, then refreshes the list.
    /// </summary>
    void SignatureDelete_Click(object sender, EventArgs e)
    {
      if (lvwSignatures.SelectedItems.Count < 1)
      {
        return;
      }


      List<Signature> lstBlock = new List<Signature>();
      foreach (ListViewItem lvItm in lvwSignatures.SelectedItems)
      {
        if (lvItm != null && lvItm.Tag != null)
          lstBlock.Add(lvItm.Tag as Signature);
      }

      Signature.Delete(lstBlock);

      SignatureRefresh_Click(sender, e);
    }
    void SignatureRefresh_Click(object sender, EventArgs e)
    {
      SetSignatureControls();
    }
    /// <summary>
    /// Export and Remove in the frame menu follow the flag, as do the local Delete and Export
    /// items. The preview is cleared in both cases.
    /// </summary>
    void EnableSignatureControls(bool enable)
    {
      if (enable)
        OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export | SubMenu.Remove, true));
      else
        OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export | SubMenu.Remove, false));

      mnuSignsDelete.Enabled = enable;
      mnuSignsExport.Enabled = enable;
      rtfSignature.Text = null;
    }
    #endregion

    void lvwSignatures_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
        Signatures_SelectedIndexChanged(sender, e);
    }

    #region Tab Journal
    /// <summary>
    /// ItemCheck fires before the item's Checked property changes, so the new state is read from
    /// e.NewValue. Each change is saved to the component at once.
    /// </summary>
    void Journals_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      Journal jour = lvwJournals.Items[e.Index].Tag as Journal;
      if (jour != null)
      {
        jour.Enabled = e.NewValue == CheckState.Checked;
        jour.Save(OfficeComponent);
      }
    }
    #endregion

    #region Tab Attachments
    /// <summary>
    /// Marks every row of the unblocked list as blocked through its array index, saves the whole
    /// array and rebuilds both lists.
    /// </summary>
    void AttachBlockAll_Click(object sender, EventArgs e)
    {
      foreach (ListViewItem lvItm in lvwAttachUnblocked.Items)
      {
        if (lvItm != null && lvItm.Tag != null)
        {
          (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity[(int)lvItm.Tag].IsBlocked = true;
        }
      }

      lvwAttachUnblocked.Items.Clear();
      Evrefen.Office.Data.Attachment.Save(OfficeComponent, (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity);
      SetAttachmentControls();
    }
    /// <summary>
    /// Blocks only the selected unblocked types, then saves and rebuilds.
    /// </summary>
    void AttachBlockCurrent_Click(object sender, EventArgs e)
    {
      if (lvwAttachUnblocked.SelectedItems.Count < 1)
        return;

      foreach(ListViewItem lvItm in lvwAttachUnblocked.SelectedItems)
      {
        if (lvItm != null && lvItm.Tag != null)
        {
          (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity[(int)lvItm.Tag].IsBlocked = true;
        }
      }

      Evrefen.Office.Data.Attachment.Save(OfficeComponent, (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity);
      SetAttachmentControls();
    }
    /// <summary>
    /// Unblocks only the selected blocked types, then saves and rebuilds.
    /// </summary>
    void AttachUnblockCurrent_Click(object sender, EventArgs e)
    {
      if (lvwAttachBlocked.SelectedItems.Count < 1)
        return;

      foreach (ListViewItem lvItm in lvwAttachBlocked.SelectedItems)
      {
        if (lvItm != null && lvItm.Tag != null)
        {
          (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity[(int)lvItm.Tag].IsBlocked = false;
        }
      }

      Evrefen.Office.Data.Attachment.Save(OfficeComponent, (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity);
      SetAttachmentControls();
    }
    /// <summary>
    /// Mirror of AttachBlockAll_Click: every blocked row is set unblocked, the array is saved and
    /// the lists are rebuilt.
    /// </summary>
    void AttachUnblockAll_Click(object sender, EventArgs e)
    {
      foreach (ListViewItem lvItm in lvwAttachBlocked.Items)
      {
        if (lvItm != null && lvItm.Tag != null)
        {
          (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity[(int)lvItm.Tag].IsBlocked = false;
        }
      }

      lvwAttachBlocked.Items.Clear();
      Evrefen.Office.Data.Attachment.Save(OfficeComponent, (OfficeComponent as IOutlookExtendedSupport).AttachmentSecurity);
      SetAttachmentControls();
    }

    void lvwAttachBlocked_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (lvwAttachBlocked.SelectedItems.Count < 1)
      {
        EnableAttachControls(false);
        return;
      }
      EnableAttachControls(true);
    }

    private void lvwAttachUnblocked_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (lvwAttachUnblocked.SelectedItems.Count < 1)
      {
        EnableAttachControls(false);
        return;
      }
      EnableAttachControls(true);
    }

    /// <summary>
    /// Both lists share this method, so a selection in either list enables the "current" entries of
    /// both context menus.
    /// </summary>
    void EnableAttachControls(bool enable)
    {
      mnuAttachBlockCurrent.Enabled = enable;
      mnuAttachUnblockCurrent.Enabled = enable;
    }

    void lvwAttachBlocked_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
        lvwAttachBlocked_SelectedIndexChanged(sender, e);
    }
    void lvwAttachUnblocked_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
        lvwAttachUnblocked_SelectedIndexChanged(sender, e);
    }

    #endregion

    void ckbSecurityManagedByExchange_CheckedChanged(object sender, EventArgs e)
    {
      (OfficeComponent as IOutlookBaseSupport).UseExchangeServerSecurity = ckbSecurityManagedByExchange.Checked;
    }

    #region E-Mail-Accounts
    /// <summary>
    /// Exports the selected accounts in registry format to a file the user names; the suggested
    /// name comes from the frame.
    /// </summary>
    void EMailExport_Click(object sender, EventArgs e)
    {
      if (lvwEMails.SelectedItems.Count < 1)
        return;

      saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      saveFileDialog1.FileName = Frame.CreateOutlookBackupFile(saveFileDialog1.InitialDirectory, BackupTypes.RegeditFormat);
      saveFileDialog1.Filter = strings.EMailFileDialogFilter;
      saveFileDialog1.Title = strings.SaveAs;
      if (saveFileDialog1.ShowDialog() == DialogResult.Cancel)
        return;

      List<EMail> lstEMails = new List<EMail>();
      foreach (ListViewItem lvItm in lvwEMails.SelectedItems)
      {
        if (lvItm != null && lvItm.Tag != null)
          lstEMails.Add(lvItm.Tag as EMail);
      }

      EMail.Export(OfficeComponent, lstEMails, saveFileDialog1.FileName, BackupTypes.RegeditFormat);
    }
    /// <summary>
    /// A file ending in the frame's old export extension is read as XML; any other file is read in
    /// registry format.
    /// </summary>
    void EMailImport_Click(object sender, EventArgs e)
    {
      openFileDialog1.Multiselect = false;
      openFileDialog1.FileName = null;
      openFileDialog1.Filter = strings.EMailFileDialogOpenFilter;
      openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      if (openFileDialog1.ShowDialog() == DialogResult.Cancel)
        return;

      BackupTypes backupType = BackupTypes.RegeditFormat;
      if (openFileDialog1.FileName.EndsWith(SystemControl.Frame.OUTLOOK_EXPORT_EXTENSION_OLD, StringComparison.InvariantCultureIgnoreCase))
        backupType = BackupTypes.XmlFormat;

      EMail.Import(openFileDialog1.FileName, backupType);
      SetEMailControls();
    }

    /// <summary>
    /// Ignored while FillChooseProfileList rebinds. The prompt at index 0 switches off "always load
    /// the default profile" and clears the name; any other entry turns it on and sets that profile
    /// name.
    /// </summary>
    void cboOutlookProfiles_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (_isLoading)
        return;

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
    /// Makes the account of the first selected row the default through the component.
    /// </summary>
    void SetDefaultAccount_Click(object sender, EventArgs e)
    {
      if (lvwEMails.SelectedItems.Count < 1)
        return;

      EMail eMail = lvwEMails.SelectedItems[0].Tag as EMail;
      if (eMail != null)
      {
        (OfficeComponent as IOutlookExtendedSupport).SetDefaultProfile(eMail);
      }
    }
    void EMailRefresh_Click(object sender, EventArgs e)
    {
      SetEMailControls();
    }
    #endregion

    #region EMails
    void lvwEMails_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (lvwEMails.SelectedItems.Count < 1)
      {
        EnableEMailControls(false);
        return;
      }
      EnableEMailControls(true);
    }
    /// <summary>
    /// Enabling turns on only Export, while disabling turns off Export and Remove; the local Export
    /// menu item follows the flag.
    /// </summary>
    private void EnableEMailControls(bool enable)
    {
      if (enable)
        OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export, true));
      else
        OnEnabledMenus(new EnabledMenusEventArgs(SubMenu.Export | SubMenu.Remove, false));
      mnuEMailExport.Enabled = enable;
    }
    void lvwEMails_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
        lvwEMails_SelectedIndexChanged(sender, e);
    }
    /// <summary>
    /// Hands column clicks from every list to the base class's handler.
    /// </summary>
    void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      base.GeneralListView_ColumnClick(sender, e);
    }
    #endregion

    #region Context Menu
    /// <summary>
    /// Called by the host frame's Import menu; only the account, data-file and signature tabs
    /// react.
    /// </summary>
    public void Import(object sender, EventArgs e)
    {
      if (tabControl1.SelectedTab == tabEMails)
        EMailImport_Click(sender, e);
      else if (tabControl1.SelectedTab == tabPSTFiles)
        PSTFileImport_Click(sender, e);
      else if (tabControl1.SelectedTab == tabSignatures)
        SignatureImport_Click(sender, e);
    }
    public void Export(object sender, EventArgs e)
    {
      if (tabControl1.SelectedTab == tabEMails)
        EMailExport_Click(sender, e);
      else if (tabControl1.SelectedTab == tabPSTFiles)
        PSTFileExport_Click(sender, e);
      else if (tabControl1.SelectedTab == tabSignatures)
        SignatureExport_Click(sender, e);
    }
    /// <summary>
    /// Only the signature and data-file tabs support removal from the frame menu; other tabs ignore
    /// it.
    /// </summary>
    public void Remove(object sender, EventArgs e)
    {
      if (tabControl1.SelectedTab == tabSignatures)
        SignatureDelete_Click(sender, e);
      else if (tabControl1.SelectedTab == tabPSTFiles)
        mnuPSTFileDelete_Click(sender, e);
    }
    public void MinToTray(bool enable)
    {
      (OfficeComponent as IOutlookExtendedSupport).IsMinToTray = enable;
    }
    public void StartPSTRepairTool(object sender, EventArgs e)
    {
      (OfficeComponent as IOutlookBaseSupport).StartPSTRepairTool();
    }
    public void StartOSTRepairTool(object sender, EventArgs e)
    {
      (OfficeComponent as IOutlookBaseSupport).StartOSTRepairTool();
    }
    /// <summary>
    /// Writes the new setting, then raises the event with the value read back, so listeners see
    /// what the component stored and not only what was requested.
    /// </summary>
    public void DisableSearchDownloadPrompt(bool disable)
    {
      ((IOutlookExtended2007Support)OfficeComponent).IsSearchDownloadPromptDisabled = disable;

      OnDisableSearchDownloadPrompt_Changed(
        new EventArgs<bool>(((IOutlookExtended2007Support)OfficeComponent).IsSearchDownloadPromptDisabled));
    }

    #endregion

    #region Journal-Events
    /// <summary>
    /// Setting each item's Checked raises Journals_ItemCheck, so every journal entry is saved one
    /// by one.
    /// </summary>
    void CheckUncheckAllJournals_CheckedChanged(object sender, EventArgs e)
    {
      foreach (ListViewItem item in lvwJournals.Items)
        item.Checked = ckbCheckUncheckAllJournals.Checked;
    }
    #endregion
  }
}
