/*
 * A Windows Forms panel that shows and edits one office component's settings on four tabs: repair
 * and correction of disabled items, add-ins, default folders and security level. The constructor
 * wires the culture-change event, builds the designer controls and applies localized texts. Load
 * then fills the repair tab. Each other tab is filled from OfficeComponent when it is selected.
 * Edits are written back through the component's objects (Addin.Save, Addin.Remove, Security
 * properties) or through helper calls such as QuickRepair and ChangeStandardFolder, and the
 * affected list is rebuilt afterwards. Edit controls become usable only while a suitable row is
 * selected, and disabling them also clears their fields.
 */
#region Using directives

using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using Evrefen.Controls;
using Evrefen.Controls.Ribbon;
using Evrefen.Office;
using Evrefen.Office.Data;
using Strings = Evrefen.OfficeCleanUP.Resources.strings;
using static Evrefen.Office.Data.DisabledElements;
using System.Collections.Generic;
#endregion

namespace Evrefen.OfficeCleanUP.Controls
{
  /// <summary>
  /// Settings panel for one office application, built on the shared base control with the product
  /// fixed to OfficeProducts.Project. Each tab rebuilds its contents from OfficeComponent when it
  /// is selected, so the lists always reflect the current component state rather than a cached
  /// copy.
  /// </summary>
  public class ProjectControl : BaseControl
  {
    #region Private fields

    /// <summary>
    /// Owns the timer and the three context menus created in InitializeComponent. Dispose releases
    /// them through this container.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Timer tmrStart;

    #endregion
    #region Constructors


    /// <summary>
    /// The product is fixed to Project by the base constructor call, so OfficeComponent refers to
    /// that application's data.
    /// </summary>
    public ProjectControl(IFrame frame) : base (frame, OfficeProducts.Project)
		{
      // The handler stays subscribed for the control's lifetime. On each culture change it runs
      // with a non-null EventArgs, which also triggers the language switch and the tab refresh.
      Frame.CultureChanged += new EventHandler(SetDefaultTexts);

			// Must run before the sorter assignments and SetDefaultTexts, because both dereference
			// designer-created controls that are null until this call.
			InitializeComponent();

      // All three lists share one sorter instance, which the column-click handler of the base
      // class works with.
      lvwAddins.ListViewItemSorter = ListViewSorter;
      lvwDefaultFolders.ListViewItemSorter = ListViewSorter;
      lvwDisabledItems.ListViewItemSorter = ListViewSorter;

      // The null EventArgs marks the constructor call, so only texts and the combo binding are
      // applied here.
      SetDefaultTexts(null, null);
		}
    
    /// <summary>
    /// Reads every visible text from the strings resource under the current UI culture, overwriting
    /// the German designer defaults.
    /// </summary>
    void SetDefaultTexts(object sender, EventArgs e)
		{
			folderBrowserDialog1.Description = Strings.FolderBrowseDescription;
			btnQuickRepair.Text = Strings.QuickRepair;
			ckbRepairToolbars.Text = Strings.ckbRepairToolbars;
			btnRepairWithInstaller.Text = Strings.RepairWithInstaller;
			btnCorrect.Text = Strings.Correct;
			ckbRepairFactory.Text = Strings.ckbRepairFactory;
			ckbRepairOptions.Text = Strings.ckbRepairOptions;
			ckbRepairWithInstallerInclUser.Text = Strings.ckbRepairWithInstallerInclUser;
			ckbCorrectDisabledElements.Text = Strings.ckbCorrectDisabledElements;
			ckbCorrectAutorun.Text = Strings.ckbCorrectAutorun;
			ckbCorrectDocumentRecovery.Text = Strings.ckbCorrectRestoreDocuments;
			ckbCorrectAll.Text = Strings.ckbCorrectAll;
			lblCorrectDescription.Text = Strings.CorrectDescription;
			tabRepair.Text = Strings.TabRepair;
			tabAddins.Text = Strings.Addins;
			tabFolder.Text = Strings.TabFolder;
			tabSecurity.Text = Strings.TabSecurity;

			// Several column headers share one resource entry. For example, Description labels
			// both the folder and the add-in lists.
			colFolderDescription.Text = Strings.Description;
			colFolderPath.Text = Strings.Folder;

			colDisabledItemID.Text = Strings.ID;
			colDisabledFileName.Text = Strings.FileName;

			colAddinsDescription.Text = Strings.Description;
			colAddinsFileName.Text = Strings.FileName;
			colAddinsLoadBehavior.Text = Strings.colAddinsLoadBehavior;
			colAddinsTitle.Text = Strings.Title;
			colAddinsType.Text = Strings.colAddinsType;

			lblTitle.Text = Strings.TitleEndWithDot;
			lblTitleAddins.Text = Strings.TitleEndWithDot;
			rdoVeryHigh.Text = Strings.VeryHigh;
			rdoHigh.Text = Strings.High;
			rdoMiddle.Text = Strings.Middle;
			rdoLow.Text = Strings.Low;
			btnDefault.Text = Strings.DefaultSettings;

			btnFolderApply.Text = Strings.Apply;
			btnAddinChange.Text = Strings.Apply;
			ckbTrustAddins.Text = Strings.ckbTrustAddins;
			ckbTrustVBProjects.Text = Strings.ckbTrustVBProjects;
			mnuRefreshAddins.Text = Strings.Refresh;
			mnuAddinsRemove.Text = Strings.Remove;
			mnuRefreshDisabledItems.Text = Strings.Refresh;
			mnuRefreshFolders.Text = Strings.Refresh;
			mnuFolderRemove.Text = Strings.Remove;

      if (String.IsNullOrEmpty(lblFolderTitle.Text)) lblFolderTitle.Text = null;
      if (String.IsNullOrEmpty(lblAddinTitleName.Text)) lblAddinTitleName.Text = null;

      // The combo is rebound on every call, including culture changes. Each entry shows its Name
      // property, which is the same text SetAddinsControls writes into the load-behaviour column.
      cboLoadBehavior.DataSource = Frame.LoadBehaviorList;
      cboLoadBehavior.DisplayMember = "Name";

      // A null e means the call comes from the constructor. The component has not loaded yet at
      // that point, so the language switch and the tab refresh run only on a real culture change.
      if (e != null)
      {
        OfficeComponent.ChangeApplicationLanguage(Thread.CurrentThread.CurrentUICulture);
        // Re-running the tab handler refills the selected tab, so list entries and group names
        // appear in the new language.
        TabControl1_Selected(sender, new TabControlEventArgs(tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
      }
		}

    #endregion
    #region Event handling

    /// <summary>
    /// The repair tab is index 0 and is already selected, so TabControl.Selected never fires for it
    /// at start. Load therefore fills it directly.
    /// </summary>
    private void ProjectControl_Load(object sender, EventArgs e)
    {
      SetStartControls();
      // The running-state handler is called once at load so that the controls match the
      // application's state from the start.
      Officecomponent_RunningChanged(sender, e);
    }

 
    /// <summary>
    /// Checking All checks and locks every category that has entries, and unchecking it unchecks
    /// and unlocks them. Example: with 2 disabled elements and 0 autorun entries, checking All
    /// checks and disables only the disabled-elements box. Each mirrored box then raises its own
    /// CheckedChanged, which updates btnCorrect.
    /// </summary>
    private void CorrectAll_CheckedChanged(object sender, EventArgs e)
    {
      // Mirroring happens only for categories that have entries. Empty categories stay unchecked
      // and disabled, as GetDisabledItemList left them.
      if (CountOfStartupItemsItems > 0)
      {
        ckbCorrectAutorun.Checked = ckbCorrectAll.Checked;
        ckbCorrectAutorun.Enabled = !ckbCorrectAll.Checked;
      }

      if (CountOfDisabledItems > 0)
      {
        ckbCorrectDisabledElements.Checked = ckbCorrectAll.Checked;
        ckbCorrectDisabledElements.Enabled = !ckbCorrectAll.Checked; }

      if (CountOfDocumentRecoveryItems > 0)
      {
        ckbCorrectDocumentRecovery.Checked = ckbCorrectAll.Checked;
        ckbCorrectDocumentRecovery.Enabled = !ckbCorrectAll.Checked;
      }
    }

    /// <summary>
    /// Uses the same mirror-and-lock pattern as CorrectAll_CheckedChanged. The RepairSupport guards
    /// keep unsupported boxes disabled, as SetRepairControls left them.
    /// </summary>
    private void RepairFactory_CheckedChanged(object sender, EventArgs e)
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
    }

		private void Default_Click(object sender, EventArgs e)
		{
			// After the standard values are written, the component is reloaded so the radio
			// buttons show what was actually stored.
			Evrefen.Office.Data.Security.SetStandard(OfficeComponent);
			OfficeComponent.Reload();
			SetSecurityControls();
		}

		/// <summary>
		/// Wired to Click, so only a user click writes the flag. SetSecurityControls sets Checked
		/// in code, which does not raise Click and so writes nothing back.
		/// </summary>
		private void TrustAddins_Click(object sender, EventArgs e)
		{
			(OfficeComponent as ISecuritySupport).Security.DontTrustInstalledFiles = ckbTrustAddins.Checked;
		}

		/// <summary>
		/// Like TrustAddins_Click, only a user click stores the value, here to AccessVBOM.
		/// </summary>
		private void TrustVBProjects_Click(object sender, EventArgs e)
		{
			(OfficeComponent as ISecuritySupport).Security.AccessVBOM = ckbTrustVBProjects.Checked;
		}

    #endregion
    #region Common methods

		/// <summary>
		/// Each branch refills its tab from data already in memory without calling Reload. The
		/// repair tab needs both the repair and the correction setup.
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
			}
		}

		private void TabControl1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.F5)
			{
				return;
			}

			// On the repair tab, F5 refills the list from the data already loaded. The
			// context-menu refresh calls Reload first.
			if (tabControl1.SelectedTab == tabRepair)
			{
				GetDisabledItemList();
				return;
			}

			// For the other tabs, F5 does the same as selecting the tab again: it rebuilds from
			// the loaded data.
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
		/// Reload runs before the list is rebuilt, so these context-menu refreshes show the stored
		/// state rather than the objects already in memory.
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
			// This is wired to Click, not CheckedChanged, so only user clicks update the button.
			// Changes made in code leave it as it was.
			btnQuickRepair.Enabled = ckbRepairFactory.Checked ||
				ckbRepairOptions.Checked || ckbRepairToolbars.Checked;
		}

		/// <summary>
		/// Example: if only Autorun is checked, the button is enabled. Unchecking Autorun makes all
		/// four false and disables it.
		/// </summary>
		private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
		{
			// "All" is wired through Click, while the single boxes use CheckedChanged. Either way,
			// the button is enabled while any box is checked.
			btnCorrect.Enabled = ckbCorrectAll.Checked ||
				ckbCorrectAutorun.Checked || ckbCorrectDisabledElements.Checked || ckbCorrectDocumentRecovery.Checked;
		}

    /// <summary>
    /// Only the repair tab is set up at load. The other tabs are filled the first time they are
    /// selected.
    /// </summary>
    private void SetStartControls()
    {
      SetRepairControls();
      SetCorrectControls();
    }

    /// <summary>
    /// Each repair box is enabled from its own RepairSupport flag. The installer button, its
    /// user-settings box and divider1, which separates that section, are shown or hidden together.
    /// </summary>
    private void SetRepairControls()
    {
      ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
      ckbRepairOptions.Enabled = OfficeComponent.RepairSupport.Options;
      ckbRepairToolbars.Enabled = OfficeComponent.RepairSupport.Toolbars;
			btnRepairWithInstaller.Visible = OfficeComponent.Supports.RepairWithInstaller;
			ckbRepairWithInstallerInclUser.Visible = OfficeComponent.Supports.RepairWithInstaller;
			divider1.Visible = OfficeComponent.Supports.RepairWithInstaller;
    }

    /// <summary>
    /// Setzt die Controls im Reiter REPAIR
    /// </summary>
    private void SetCorrectControls()
    {
      // All seven correction controls share one visibility flag, so the section is shown or hidden
      // as a whole.
      btnCorrect.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
      ckbCorrectAll.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
      ckbCorrectAutorun.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
      ckbCorrectDisabledElements.Visible  = OfficeComponent.Supports.CorrectingDisabledItems;
			ckbCorrectDocumentRecovery.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
      lvwDisabledItems.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
			lblCorrectDescription.Visible = OfficeComponent.Supports.CorrectingDisabledItems;

      // When correcting is not supported, the hidden controls are left unfilled.
      if (!OfficeComponent.Supports.CorrectingDisabledItems) return;

      GetDisabledItemList();
    }

    /// <summary>
    /// Ermittelt von der verwendeten Klasse die Liste der DisabledItems und behandelt das Aussehen des Reiters
    /// </summary>
    private void GetDisabledItemList()
    {
      // Checkboxen aktivieren wenn Datensätze vorhanden sind;
			ckbCorrectDisabledElements.Enabled = ckbCorrectDisabledElements.Checked = (CountOfDisabledItems > 0);
			// In each chained assignment Checked is set first and Enabled second, both to whether
			// the category has entries. After every refill, each non-empty category is therefore
			// pre-checked, and its CheckedChanged enables btnCorrect.
			ckbCorrectDocumentRecovery.Enabled = ckbCorrectDocumentRecovery.Checked = (CountOfDocumentRecoveryItems > 0);
			ckbCorrectAutorun.Enabled = ckbCorrectAutorun.Checked = (CountOfStartupItemsItems > 0);

      String finding = Strings.DisabledItemFound;
      // The singular text is used only for exactly one entry. For example, 0 and 3 take the plural
      // text and 1 takes the singular.
      if (SumOfDisabledItems == 0 || SumOfDisabledItems > 1) finding = Strings.DisabledItemsFound;

      // Produces text such as "3 " followed by the plural phrase.
      lblDisabledItemsCount.Text = String.Format("{0} {1}", SumOfDisabledItems, finding);
      // The rows are cleared before refilling, so repeated refreshes do not duplicate entries.
      lvwDisabledItems.Items.Clear();
      
      if (SumOfDisabledItems > 0)
      {
        lblDisabledItemsCount.ForeColor = Color.Red;

        // Each category goes into its own ListView group, named by the matching checkbox text.
        // Categories with no entries add no rows.
        AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas, Strings.ckbCorrectDisabledElements);
        AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas, Strings.ckbCorrectRestoreDocuments);
        AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas, Strings.ckbCorrectAutorun);
      }
      else
      {
        // With no entries at all, All is disabled and the list stays empty after the Clear above.
        ckbCorrectAll.Enabled = false;
      }
    }

    /// <summary>
    /// Each row shows the item's ID, with FileName as the one subitem, matching the list's two
    /// columns. The ItemData object is kept in Tag.
    /// </summary>
    private void AddDisabledListView(ItemData[] itms, String groupName)
    {
			foreach (ItemData itm in itms)
			{
				// Null entries in the data arrays are skipped instead of producing empty rows.
				if (itm == null) continue;

				ListViewItem lst = new ListViewItem();
				lst.Tag = itm;
				lst.Text = itm.ID;
				lst.SubItems.Add(itm.FileName);
				lst.Group = GetListviewGroup(lvwDisabledItems, groupName);
			
				lvwDisabledItems.Items.Add(lst);
			}
    }

    /// <summary>
    /// The radio buttons are enabled from the support flags, and their checked state comes from the
    /// stored level. The two trust boxes are only shown when their feature is supported.
    /// </summary>
    private void SetSecurityControls()
    {
			rdoVeryHigh.Enabled = SecuritySupportVeryHigh;
			// The Tag holds the level that SetSecurity(RadioButton) reads when a radio button is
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

      // Security.SetStandard is only reachable when the component reports security support.
      btnDefault.Enabled = OfficeComponent.Supports.Security;

			Evrefen.Office.Data.Security security = (OfficeComponent as ISecuritySupport).Security;
			
			// Without security data, the radio buttons keep their enabled states but no checked
			// value is loaded from the component.
			if (security == null) return;
			
			// A level outside these four cases checks nothing new. The previously checked radio
			// button then stays checked, initially rdoVeryHigh from the designer.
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
			}
			
			// Setting Checked here raises no Click, so the Trust handlers do not write these
			// values back.
			ckbTrustAddins.Checked = security.DontTrustInstalledFiles;
			ckbTrustVBProjects.Checked = security.AccessVBOM;
		}

		/// <summary>
		/// Rows show Title with FolderPath as a subitem. The Folder object goes into Tag, where the
		/// selection, apply and remove handlers read it.
		/// </summary>
		private void SetFolderControls()
		{
			lvwDefaultFolders.Items.Clear();

			lvwDefaultFolders.Enabled = OfficeComponent.Supports.DefaultPathConfig;
			btnFolderChange.Enabled = OfficeComponent.Supports.DefaultPathConfig;
			txtFolderPath.Enabled = OfficeComponent.Supports.DefaultPathConfig;

			// This runs after the three Enabled assignments above and disables the path box and
			// buttons again. They become usable only once a folder row is selected.
			EnableFolderControls(false);

			// The list is already cleared and disabled at this point, so an unsupported component
			// shows an empty tab.
			if (!OfficeComponent.Supports.DefaultPathConfig)
				return;

			foreach (Folder f in (OfficeComponent as IFolderSupport).Folders)
			{
				if (f == null) continue;

				ListViewItem lst = new ListViewItem();
				lst.Text = f.Title;
				lst.Tag = f;

				lst.SubItems.Add(f.FolderPath);

				lvwDefaultFolders.Items.Add(lst);
			}
		}

    /// <summary>
    /// Subitems are added in column order: title, description, load behaviour, file name, type.
    /// Changing one order without the other shifts the cells under the wrong headers.
    /// </summary>
    private void SetAddinsControls()
		{
			lvwAddins.Items.Clear();

      lvwAddins.Enabled = (OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins);
      btnAddinChange.Enabled = (OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins);
      cboLoadBehavior.Enabled = (OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins);

      // When neither add-in type is supported, the list stays empty and disabled.
      if (!OfficeComponent.Supports.Addins && !OfficeComponent.Supports.COMAddins)
        return;
      
      // This runs after the Enabled assignments above and disables the combo and Apply button
      // again, clearing the title and combo text. Editing therefore needs a row selection.
      EnableAddinEditControls(false);

      foreach (Addin ad in (OfficeComponent as IAddinSupport).Addins)
			{
				if (ad == null) continue;

				ListViewItem lst = new ListViewItem();
				// FriendlyName fills the Title column. The Addin itself goes into Tag for the edit
				// and remove handlers.
				lst.Text = ad.FriendlyName;
				lst.Tag = ad;

				lst.SubItems.Add(ad.Description);

        // An unknown load behaviour gets an empty cell so that the later subitems still line up
        // with their columns.
        LoadBehavior lb = LoadBehavior.Find(ad.LoadBehavior);
        if (lb != null)
        {
          lst.SubItems.Add(lb.Name);
        }
        else
        {
          lst.SubItems.Add(String.Empty);
        }

				lst.SubItems.Add(ad.FileName);

				// For a value that is not defined in AddinTypes, Enum.GetName returns null, which
				// gives an empty cell.
				lst.SubItems.Add(Enum.GetName(typeof(AddinTypes), ad.Addintype));

				lvwAddins.Items.Add(lst);
			}
		}

		private void QuickRepair_Click(object sender, EventArgs e)
		{
			// The three box states are copied into one RepairOptions object and passed to
			// QuickRepair in a single call.
			RepairOptions options = new RepairOptions();

			options.FactorySettings = ckbRepairFactory.Checked;
			options.Options = ckbRepairOptions.Checked;
			options.Toolbars = ckbRepairToolbars.Checked;
			QuickRepair(options);

			// Setting the box to true and then false makes CheckedChanged fire twice, even if it
			// was already unchecked. RepairFactory_CheckedChanged then unchecks and re-enables the
			// options and toolbar boxes where supported, returning the group to its start state.
			// Click is not raised by this, so btnQuickRepair keeps its current Enabled value.
			ckbRepairFactory.Checked = true;
			ckbRepairFactory.Checked = false;
		}

		/// <summary>
		/// Passes whether user settings are removed as well, according to the box.
		/// </summary>
		private void RepairWithInstaller_Click(object sender, EventArgs e)
		{
			RepairWithInstaller(ckbRepairWithInstallerInclUser.Checked);
		}

		/// <summary>
		/// The three category flags are set on the same DisabledItems object that is then passed to
		/// CorrectionDisabledItems, so that call sees the user's selection.
		/// </summary>
		private void Correct_Click(object sender, EventArgs e)
		{
			(OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItems = ckbCorrectDisabledElements.Checked;
			(OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecovery = ckbCorrectDocumentRecovery.Checked;
			(OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItems = ckbCorrectAutorun.Checked;
			CorrectionDisabledItems((OfficeComponent as IDisabledElementsSupport).DisabledItems);
			
			// Rebuilding the list re-enables and re-checks every category that still has entries,
			// so the unchecking below has to come after this call, not before.
			SetCorrectControls();

			// Checkboxen auf false = Standardmodus;
			ckbCorrectAll.Checked = false;
			// Unchecking All first makes its handler re-enable the category boxes that have
			// entries. These lines then uncheck each box, and each CheckedChanged recomputes
			// btnCorrect, leaving it disabled once all four are false.
			ckbCorrectAutorun.Checked = false; 
			ckbCorrectDisabledElements.Checked = false;
			ckbCorrectDocumentRecovery.Checked = false;
		}

		/// <summary>
		/// Passes the clicked radio button to the overload. The as cast yields null for any other
		/// sender type.
		/// </summary>
		private void SetSecurity(object sender, EventArgs e)
		{
			SetSecurity(sender as RadioButton);
		}

		/// <summary>
		/// This also fires when the selection is removed, for example when the list is rebuilt. The
		/// zero-count branch then clears and disables the edit fields.
		/// </summary>
		private void DefaultFolders_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvwDefaultFolders.SelectedItems.Count < 1)
			{
				EnableFolderControls(false);
				return;
			}

			EnableFolderControls(true);

			Folder f = lvwDefaultFolders.SelectedItems[0].Tag as Folder;

			lblFolderTitle.Text = f.Title;
			txtFolderPath.Text = f.FolderPath;
		}

		/// <summary>
		/// Also wired to the folder list's DoubleClick, so double-clicking a row opens the folder
		/// dialog as well.
		/// </summary>
		private void FolderChange_Click(object sender, EventArgs e)
		{
			// The dialog starts at the path currently typed. Whatever FolderBrowse returns
			// replaces the text.
			txtFolderPath.Text = FolderBrowse(txtFolderPath.Text);
		}

		private void FolderApply_Click(object sender, EventArgs e)
		{
			// Nothing is selected, so the edit fields are reset and nothing is saved.
			if (lvwDefaultFolders.SelectedItems.Count < 1)
			{
				EnableFolderControls(false);
				return;
			}

			EnableFolderControls(true);
			// The text box itself is passed, not only its text. The list is rebuilt afterwards,
			// which clears the selection and the edit fields.
			ChangeStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Folder, txtFolderPath);
			
      SetFolderControls();
		}

    private void EnableFolderControls(Boolean enable)
    {
      if (!enable)
      {
        // Clearing the title and path ensures that no stale values from a previous selection
        // remain visible while nothing is selected.
        txtFolderPath.Text = null;
        lblFolderTitle.Text = null;
      }

      // The context-menu Remove item is toggled with the fields. Its Delete shortcut is therefore
      // inactive while no folder is selected.
      txtFolderPath.Enabled = enable;
      btnFolderChange.Enabled = enable;
      btnFolderApply.Enabled = enable;
      mnuFolderRemove.Enabled = enable;
    }

    /// <summary>
    /// Returns without action when nothing is selected.
    /// </summary>
    private void FolderRemove_Click(object sender, EventArgs e)
		{
			if (lvwDefaultFolders.SelectedItems.Count < 1)
			{
				return;
			}

			// The list is rebuilt only when the removal reports success. Otherwise the current
			// rows and selection are kept.
			if (RemoveStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Folder))
			{
				SetFolderControls();
			}
		}

		/// <summary>
		/// Only a selected row whose Tag is a non-COM Addin enables editing. Every other case
		/// clears the title and the combo.
		/// </summary>
		private void Addins_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvwAddins.SelectedItems.Count < 1)
			{
        EnableAddinEditControls(false);
				return;
			}

			Addin ai = lvwAddins.SelectedItems[0].Tag as Addin;

			// COM add-ins are shown but cannot be edited here, and neither can rows without an
			// Addin tag.
			if (ai == null || ai.Addintype == AddinTypes.COMAddin)
			{
        EnableAddinEditControls(false);
				return;
			}

      EnableAddinEditControls(true);

      lblAddinTitleName.Text = ai.FriendlyName;
      // Find maps the stored value to the LoadBehavior instance held in the combo box list. A
      // value with no match selects nothing.
      cboLoadBehavior.SelectedItem = LoadBehavior.Find(ai.LoadBehavior);
		}

		private void AddinChange_Click(object sender, EventArgs e)
		{
			// Nothing selected means there is nothing to store.
			if (lvwAddins.SelectedItems.Count < 1)
			{
				return;
			}

			Addin ai = lvwAddins.SelectedItems[0].Tag as Addin;

			if (ai != null)
			{
				// The selected entry is mapped through Find before it is stored on the add-in. The
				// list is then rebuilt to show the saved value.
				ai.LoadBehavior = LoadBehavior.Find(cboLoadBehavior.SelectedValue as LoadBehavior);
				ai.Save();
				SetAddinsControls();
			}
		}

    /// <summary>
    /// mnuAddinsRemove is toggled together with the edit controls, so COM add-ins cannot be removed
    /// from this list either.
    /// </summary>
    private void EnableAddinEditControls(Boolean enable)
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
		/// After Remove, the list is rebuilt from the component so the row disappears.
		/// </summary>
		private void AddinsRemove_Click(object sender, EventArgs e)
		{
			if (lvwAddins.SelectedItems.Count < 1)
			{
				return;
			}

			Addin ai = lvwAddins.SelectedItems[0].Tag as Addin;

			if (ai != null)
			{
				ai.Remove();
				SetAddinsControls();
			}
		}

    /// <summary>
    /// This override only forwards to the base sorting logic.
    /// </summary>
    public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      base.GeneralListView_ColumnClick(sender, e);
    }

    #endregion
    #region VS-Generated Code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
		{
			// When disposing is true, the container releases the timer and context menus.
			// Base.Dispose is called in every case.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
   this.tmrStart = new System.Windows.Forms.Timer(this.components);
   this.borderPanel1 = new Evrefen.Controls.BorderPanel();
   this.tabControl1 = new System.Windows.Forms.TabControl();
   this.tabRepair = new Evrefen.Controls.Ribbon.RibbonTab();
   this.ckbRepairToolbars = new System.Windows.Forms.CheckBox();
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
   this.tabAddins = new Evrefen.Controls.Ribbon.RibbonTab();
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
   this.tabFolder = new Evrefen.Controls.Ribbon.RibbonTab();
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
   this.tabSecurity = new Evrefen.Controls.Ribbon.RibbonTab();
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
   this.tabControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TabControl1_KeyDown);
   // 
   // tabRepair
   // 
   this.tabRepair.Controls.Add(this.ckbRepairToolbars);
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
   // ckbRepairToolbars
   // 
   this.ckbRepairToolbars.AutoSize = true;
   this.ckbRepairToolbars.Location = new System.Drawing.Point(14, 62);
   this.ckbRepairToolbars.Name = "ckbRepairToolbars";
   this.ckbRepairToolbars.Size = new System.Drawing.Size(156, 17);
   this.ckbRepairToolbars.TabIndex = 40;
   this.ckbRepairToolbars.Text = "Symbolleisten zurücksetzen";
   this.ckbRepairToolbars.UseVisualStyleBackColor = true;
   this.ckbRepairToolbars.Click += new System.EventHandler(this.RepairCheckboxes_Click);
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
   this.btnCorrect.Click += new System.EventHandler(this.Correct_Click);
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
   this.btnQuickRepair.Click += new System.EventHandler(this.QuickRepair_Click);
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
   this.btnAddinChange.Click += new System.EventHandler(this.AddinChange_Click);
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
   this.lvwAddins.SelectedIndexChanged += new System.EventHandler(this.Addins_SelectedIndexChanged);
   this.lvwAddins.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GeneralListView_ColumnClick);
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
   this.cmnAddins.Size = new System.Drawing.Size(176, 48);
   // 
   // mnuAddinsRemove
   // 
   this.mnuAddinsRemove.Enabled = false;
   this.mnuAddinsRemove.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.delete_16;
   this.mnuAddinsRemove.Name = "mnuAddinsRemove";
   this.mnuAddinsRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
   this.mnuAddinsRemove.Size = new System.Drawing.Size(175, 22);
   this.mnuAddinsRemove.Text = "Remove entry";
   this.mnuAddinsRemove.Click += new System.EventHandler(this.AddinsRemove_Click);
   // 
   // mnuRefreshAddins
   // 
   this.mnuRefreshAddins.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.refresh_16;
   this.mnuRefreshAddins.Name = "mnuRefreshAddins";
   this.mnuRefreshAddins.ShortcutKeys = System.Windows.Forms.Keys.F5;
   this.mnuRefreshAddins.Size = new System.Drawing.Size(175, 22);
   this.mnuRefreshAddins.Text = "Refresh";
   this.mnuRefreshAddins.Click += new System.EventHandler(this.RefreshAddins_Click);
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
   this.btnFolderApply.Click += new System.EventHandler(this.FolderApply_Click);
   // 
   // btnFolderChange
   // 
   this.btnFolderChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
   this.btnFolderChange.AnimateGlow = true;
   this.btnFolderChange.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.folder_16;
   this.btnFolderChange.Location = new System.Drawing.Point(548, 330);
   this.btnFolderChange.Name = "btnFolderChange";
   this.btnFolderChange.Size = new System.Drawing.Size(29, 29);
   this.btnFolderChange.TabIndex = 9;
   this.btnFolderChange.Click += new System.EventHandler(this.FolderChange_Click);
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
   this.lvwDefaultFolders.DoubleClick += new System.EventHandler(this.FolderChange_Click);
   this.lvwDefaultFolders.SelectedIndexChanged += new System.EventHandler(this.DefaultFolders_SelectedIndexChanged);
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
   this.cmnFolders.Size = new System.Drawing.Size(176, 48);
   // 
   // mnuFolderRemove
   // 
   this.mnuFolderRemove.Enabled = false;
   this.mnuFolderRemove.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.delete_16;
   this.mnuFolderRemove.Name = "mnuFolderRemove";
   this.mnuFolderRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
   this.mnuFolderRemove.Size = new System.Drawing.Size(175, 22);
   this.mnuFolderRemove.Text = "Remove entry";
   this.mnuFolderRemove.Click += new System.EventHandler(this.FolderRemove_Click);
   // 
   // mnuRefreshFolders
   // 
   this.mnuRefreshFolders.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.refresh_16;
   this.mnuRefreshFolders.Name = "mnuRefreshFolders";
   this.mnuRefreshFolders.ShortcutKeys = System.Windows.Forms.Keys.F5;
   this.mnuRefreshFolders.Size = new System.Drawing.Size(175, 22);
   this.mnuRefreshFolders.Text = "Refresh";
   this.mnuRefreshFolders.Click += new System.EventHandler(this.RefreshFolders_Click);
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
   // ProjectControl
   // 
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.BackColor = System.Drawing.Color.Transparent;
   this.Controls.Add(this.borderPanel1);
   this.Name = "ProjectControl";
   this.Size = new System.Drawing.Size(718, 437);
   this.Load += new System.EventHandler(this.ProjectControl_Load);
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

    private BorderPanel borderPanel1;
    private TabControl tabControl1;
    private RibbonTab tabRepair;
    private RibbonTab tabFolder;
    private Label lblTitle;
    private GlassButton btnFolderApply;
    private GlassButton btnFolderChange;
    private TextBox txtFolderPath;
    private Label lblFolderTitle;
    /// <summary>
    /// Each row's Tag holds the Folder it shows.
    /// </summary>
    private ListView lvwDefaultFolders;
    private ColumnHeader colFolderDescription;
    private ColumnHeader colFolderPath;
    private RibbonTab tabSecurity;
    /// <summary>
    /// Its Description is set from the resources in SetDefaultTexts.
    /// </summary>
    private FolderBrowserDialog folderBrowserDialog1;
    private GlassButton btnQuickRepair;
    private RibbonTab tabAddins;
    private Label lblTitleAddins;
    private Label lblAddinTitleName;
    /// <summary>
    /// Bound to Frame.LoadBehaviorList in SetDefaultTexts, showing each entry's Name.
    /// </summary>
    private ComboBox cboLoadBehavior;
    /// <summary>
    /// Each row's Tag holds its Addin. The five columns follow the subitem order written in
    /// SetAddinsControls.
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
    /// Each radio button's Tag is set to its SecurityLevel in SetSecurityControls, and all four
    /// share the SetSecurity click handler.
    /// </summary>
    private RadioButton rdoLow;
    private RadioButton rdoMiddle;
    private RadioButton rdoHigh;
    private RadioButton rdoVeryHigh;
    /// <summary>
    /// Rows are grouped by category, and each row's Tag holds its ItemData.
    /// </summary>
    private ListView lvwDisabledItems;
    private ColumnHeader colDisabledItemID;
    private ColumnHeader colDisabledFileName;
	private Label lblDisabledItemsCount;
    private CheckBox ckbRepairWithInstallerInclUser;
    /// <summary>
    /// Has two handlers: Click updates btnCorrect and CheckedChanged mirrors the category boxes.
    /// </summary>
    private CheckBox ckbCorrectAll;
    private CheckBox ckbCorrectDocumentRecovery;
    private CheckBox ckbCorrectAutorun;
    private CheckBox ckbCorrectDisabledElements;
    /// <summary>
    /// Has two handlers: Click updates btnQuickRepair and CheckedChanged mirrors the options and
    /// toolbar boxes.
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
    private ToolStripMenuItem mnuAddinsRemove;
    private ToolStripMenuItem mnuFolderRemove;
    private CheckBox ckbRepairToolbars;
	}
}
