/*
 * Shows Word repair, add-in, default-folder and security settings on four tabs and writes the
 * user's changes back through the OfficeComponent inherited from BaseControl. The constructor sets
 * the captions, and Load fills the repair tab. After that, each tab re-reads its data from the
 * component whenever it is selected. Each list row keeps its data object (ItemData, Addin or
 * Folder) in Tag, so selection and apply handlers work on that object directly. The refresh menu
 * items call OfficeComponent.Reload before rebuilding, but tab switches and F5 only rebuild from
 * what the component already holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Evrefen.Controls;
using Evrefen.Office;
using Evrefen.Office.Data;
using static Evrefen.Office.Data.DisabledElements;

using Evrefen.OfficeCleanUP.Resources;

namespace Evrefen.OfficeCleanUP.Controls
{
	/// <summary>
	/// User control for microsoft word. This control contains the tab controls for repair, folder, securities and addins.<br/>
	/// This control uses the office component for interrogating the informations and for repairing word.
	/// </summary>
	public class WordControl : BaseControl
	{
		/// <summary>
		/// Owns the timer and the three context menus created in InitializeComponent; Dispose
		/// releases them through this container.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer tmrStart;
		private Evrefen.Controls.BorderPanel borderPanel1;
		private FolderBrowserDialog folderBrowserDialog1;
		private TabControl tabControl1;
		private Evrefen.Controls.Ribbon.RibbonTab tabRepair;
		private Evrefen.Controls.Ribbon.RibbonTab tabFolder;
		private Label lblTitle;
		private GlassButton btnFolderApply;
		private GlassButton btnFolderChange;
		private TextBox txtFolderPath;
		private Label lblFolderTitle;
		private ListView lvwDefaultFolders;
		private ColumnHeader colFolderDescription;
		private ColumnHeader colFolderPath;
		private Evrefen.Controls.Ribbon.RibbonTab tabSecurity;
		private GlassButton btnQuickRepair;
		private Evrefen.Controls.Ribbon.RibbonTab tabAddins;
		private Label lblTitleAddins;
		private Label lblAddinTitleName;
		private ComboBox cboLoadBehavior;
		private ListView lvwAddins;
		private ColumnHeader colAddinsTitle;
		private ColumnHeader colAddinsDescription;
		private ColumnHeader colAddinsLoadBehavior;
		private ColumnHeader colAddinsFileName;
		private ColumnHeader colAddinsType;
		private GlassButton btnAddinChange;
		private CheckBox ckbTrustVBProjects;
		private CheckBox ckbTrustAddins;
		private RadioButton rdoLow;
		private RadioButton rdoMiddle;
		private RadioButton rdoHigh;
		private RadioButton rdoVeryHigh;
		private ListView lvwDisabledItems;
		private ColumnHeader colDisabledItemID;
		private ColumnHeader colDisabledFileName;
		private Label lblDisabledItemsCount;
		private CheckBox ckbRepairWithInstallerInclUser;
		private CheckBox ckbCorrectAll;
		private CheckBox ckbCorrectDocumentRecovery;
		private CheckBox ckbCorrectAutorun;
		private CheckBox ckbCorrectDisabledElements;
		private CheckBox ckbRepairFactory;
		private CheckBox ckbRepairOptions;
		private GlassButton btnCorrect;
		private GlassButton btnRepairWithInstaller;
		private Divider divider2;
		private Divider divider1;
		private GlassButton btnDefault;
		private CheckBox ckbDisableAllAddins;
		private CheckBox ckbNoTBPromptUnsignedAddin;
		private CheckBox ckbRequireAddSign;
		private ContextMenuStrip cmnDisabledItems;
		private ToolStripMenuItem mnuRefreshDisabledItems;
		private ContextMenuStrip cmnAddins;
		private ToolStripMenuItem mnuRefreshAddins;
		private ContextMenuStrip cmnFolders;
		private ToolStripMenuItem mnuRefreshFolders;
		private Label lblCorrectDescription;
		private CheckBox ckbRepairToolbars;
		private CheckBox ckbRepairNormalDOT;
		private ToolStripMenuItem mnuAddinsRemove;
		private ToolStripMenuItem mnuFolderRemove;

		/// <summary>
		/// Creating a new instance of WordControl class and setting product to OfficeProducts.Word
		/// </summary>
		public WordControl(IFrame frame)
			: base(frame, OfficeProducts.Word)
		{
			// Subscribed before InitializeComponent, but the handler only runs on a later culture
			// change, by which time every control it touches exists.
			Frame.CultureChanged += SetDefaultTexts;

			InitializeComponent();

			// All three lists share the base class sorter, so a column click re-sorts whichever
			// list raised it.
			lvwAddins.ListViewItemSorter = ListViewSorter;
			lvwDefaultFolders.ListViewItemSorter = ListViewSorter;
			lvwDisabledItems.ListViewItemSorter = ListViewSorter;

			// Passing null event args marks this as the initial call, which skips the language
			// switch and tab refresh at the end of SetDefaultTexts.
			SetDefaultTexts(null, null);
		}

		/// <summary>
		/// Applies localized captions to every control, and runs both once from the constructor and
		/// again on each Frame.CultureChanged event.
		/// </summary>
		private void SetDefaultTexts(object sender, EventArgs e)
		{
			folderBrowserDialog1.Description = strings.FolderBrowseDescription;

			btnQuickRepair.Text = strings.QuickRepair;
			btnRepairWithInstaller.Text = strings.RepairWithInstaller;
			btnCorrect.Text = strings.Correct;

			ckbRepairFactory.Text = strings.ckbRepairFactory;
			ckbRepairOptions.Text = strings.ckbRepairOptions;
			ckbRepairToolbars.Text = strings.ckbRepairToolbars;

			// Major versions below 12 get one NormalDOT caption and versions 12 and above get the
			// other, matching the Version.Major < 12 split in SetSecurityControls.
			if (OfficeComponent.Version.Major < 12)
			{
				ckbRepairNormalDOT.Text = strings.ckbRepairNormalDOT;
			}
			else
			{
				ckbRepairNormalDOT.Text = strings.ckbRepairNormalDOTV12;
			}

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

			ckbNoTBPromptUnsignedAddin.Text = strings.ckbNoTBPromptUnsignedAddin;

			ckbRequireAddSign.Text = strings.ckbRequireAddSign;

			ckbTrustAddins.Text = strings.ckbTrustAddins;
			ckbTrustVBProjects.Text = strings.ckbTrustVBProjects;
			ckbDisableAllAddins.Text = strings.ckbDisableAllAddins;

			mnuRefreshAddins.Text = strings.Refresh;
			mnuAddinsRemove.Text = strings.Remove;
			mnuRefreshDisabledItems.Text = strings.Refresh;
			mnuRefreshFolders.Text = strings.Refresh;
			mnuFolderRemove.Text = strings.Remove;

			if (string.IsNullOrEmpty(lblFolderTitle.Text))
			{
				lblFolderTitle.Text = null;
			}
			if (string.IsNullOrEmpty(lblAddinTitleName.Text))
			{
				lblAddinTitleName.Text = null;
			}

			// The load-behavior list comes from the frame and is rebound on every culture change,
			// so the combo shows the names for the current language.
			cboLoadBehavior.DataSource = Frame.LoadBehaviorList;
			cboLoadBehavior.DisplayMember = "Name";

			// A non-null e only arrives from Frame.CultureChanged, so only then is the component's
			// language switched. The selected tab is then rebuilt by raising its Selected handler
			// with synthetic args for the current tab.
			if (e != null)
			{
				OfficeComponent.ChangeApplicationLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture);
				TabControl1_Selected(sender, new TabControlEventArgs(tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
			}
		}

		/// <summary>
		/// Loads the WordControl and sets all controls after interrogate the informations from word.
		/// </summary>
		private void WordControl_Load(object sender, EventArgs e)
		{
			// Word major version 8 gets no security tab, so SetSecurityControls is never reached
			// through tab selection for that version.
			if (OfficeComponent.Version.Major == 8)
			{
				tabControl1.TabPages.Remove(tabSecurity);
			}

			SetStartControls();

			// Runs the base running-state handler once with Load's own sender and args, so the
			// control starts in the state that handler sets.
			Officecomponent_RunningChanged(sender, e);
		}

		/// <summary>
		/// Applies the state of the CheckBox ckbCorrectAll to the other correction check boxes.<br/>
		/// Only the check boxes whose kind of items (autorun, disabled, document recovery) has a count > 0 will be changed.
		/// </summary>
		private void CorrectAll_CheckedChanged(object sender, EventArgs e)
		{
			// When "all" is checked, each kind that has items is checked and locked; unchecking
			// "all" unchecks and unlocks them. Kinds with a zero count are left untouched, so they
			// stay disabled as set by GetDisabledItemList.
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
		/// Requests from the CheckBox ckbRepairFactory which element will be checked and set the respective check field of other controls.
		/// </summary>
		private void RepairFactory_CheckedChanged(object sender, EventArgs e)
		{
			// Same lock-step pattern as CorrectAll_CheckedChanged, but gated by what the component
			// can repair rather than by item counts.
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
			if (OfficeComponent.RepairSupport.WordNormalDOT)
			{
				ckbRepairNormalDOT.Checked = ckbRepairFactory.Checked;
				ckbRepairNormalDOT.Enabled = !ckbRepairFactory.Checked;
			}
		}

		/// <summary>
		/// Setting word to the default settings.
		/// </summary>
		private void Default_Click(object sender, EventArgs e)
		{
			// Order matters: the standard values are written first, then Reload re-reads them, so
			// SetSecurityControls shows the stored state rather than stale values.
			Evrefen.Office.Data.Security.SetStandard(OfficeComponent);
			OfficeComponent.Reload();
			SetSecurityControls();
		}

		/// <summary>
		/// Setting the word settings value if the addins should be trusted.
		/// </summary>
		private void TrustAddins_Click(object sender, EventArgs e)
		{
			(OfficeComponent as Evrefen.Office.ISecuritySupport).Security.DontTrustInstalledFiles = ckbTrustAddins.Checked;
		}

		/// <summary>
		/// Setting the word settings value whether the access to VB projects should be trusted.
		/// </summary>
		private void TrustVBProjects_Click(object sender, EventArgs e)
		{
			(OfficeComponent as Evrefen.Office.ISecuritySupport).Security.AccessVBOM = ckbTrustVBProjects.Checked;
		}

		/// <summary>
		/// Changed selected word informations.
		/// Context:
		/// - Repair
		/// - Folder
		/// - security
		/// - Addins
		/// </summary>
		private void TabControl1_Selected(object sender, TabControlEventArgs e)
		{
			// Every tab selection rebuilds that tab from the component, so edits made on one tab
			// show up when its tab is opened again.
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

		}// TabControl1_Selected()

		/// <summary>
		/// Enables the notification option for unsigned addins only if signed addins are required.
		/// </summary>
		private void RequireAddSign_CheckedChanged(object sender, EventArgs e)
		{
			// Also fires when SetSecurityControls sets Checked in code, so the dependent box's
			// enabled state follows the loaded value as well as user clicks.
			ckbNoTBPromptUnsignedAddin.Enabled = ckbRequireAddSign.Checked;
		}

		


		/// <summary>
		/// Reloading the respective ListView subject over F5 key
		/// </summary>
		private void TabControl1_KeyDown(object sender, KeyEventArgs e)
		{
			// Only F5 is handled; any other key falls through to default processing.
			if (e.KeyCode != Keys.F5)
			{
				return;
			}

			if (tabControl1.SelectedTab == tabRepair)
			{
				// The repair tab only rebuilds its disabled-items list; its repair checkboxes are
				// not reset here.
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
		/// Refreshing disabled items
		/// </summary>
		private void RefreshDisabledItems_Click(object sender, EventArgs e)
		{
			// Reload comes first so the rebuilt list reflects the current stored state instead of
			// the component's cached data.
			OfficeComponent.Reload();
			GetDisabledItemList();
		}

		/// <summary>
		/// Refreshing addins
		/// </summary>
		private void RefreshAddins_Click(object sender, EventArgs e)
		{
			OfficeComponent.Reload();
			SetAddinsControls();
		}

		/// <summary>
		/// Refreshing default folders
		/// </summary>
		private void RefreshFolders_Click(object sender, EventArgs e)
		{
			OfficeComponent.Reload();
			SetFolderControls();
		}


		/// <summary>
		/// Enables the quick repair button if at least one check box had been checked
		/// </summary>
		private void RepairCheckboxes_Click(object sender, EventArgs e)
		{
			// Wired to Click rather than CheckedChanged, so only user clicks re-evaluate the
			// button. Programmatic Checked changes, like the reset in QuickRepair_Click, leave its
			// enabled state as it was.
			btnQuickRepair.Enabled = ckbRepairFactory.Checked || ckbRepairOptions.Checked || ckbRepairToolbars.Checked || ckbRepairNormalDOT.Checked;
		}


		/// <summary>
		/// Enables the correction button if at least one check box had been checked
		/// </summary>
		private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
		{
			// Wired to CheckedChanged, so code that checks or unchecks the boxes
			// (GetDisabledItemList, CorrectAll_CheckedChanged) also updates the button.
			btnCorrect.Enabled = ckbCorrectAll.Checked || ckbCorrectAutorun.Checked || ckbCorrectDisabledElements.Checked || ckbCorrectDocumentRecovery.Checked;
		}

		/// <summary>
		/// Sets start controls of the context Repair and Correct
		/// </summary>
		private void SetStartControls()
		{
			SetRepairControls();
			SetCorrectControls();
		}

		/// <summary>
		/// Sets controls of the context Repair
		/// </summary>
		private void SetRepairControls()
		{
			// Each repair option is enabled only when the component reports support for it;
			// unsupported options stay disabled.
			ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
			ckbRepairOptions.Enabled = OfficeComponent.RepairSupport.Options;
			ckbRepairToolbars.Enabled = OfficeComponent.RepairSupport.Toolbars;
			ckbRepairNormalDOT.Enabled = OfficeComponent.RepairSupport.WordNormalDOT;

			// The installer repair button, its user-settings option and the divider above them are
			// shown or hidden together.
			btnRepairWithInstaller.Visible = OfficeComponent.Supports.RepairWithInstaller;
			ckbRepairWithInstallerInclUser.Visible = OfficeComponent.Supports.RepairWithInstaller;
			divider1.Visible = OfficeComponent.Supports.RepairWithInstaller;
		}

		/// <summary>
		/// Sets controls of the context Correct
		/// </summary>
		private void SetCorrectControls()
		{
			// The whole correction area is hidden together when correcting disabled items is
			// unsupported, and the list is then never loaded.
			btnCorrect.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
			ckbCorrectAll.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
			ckbCorrectAutorun.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
			ckbCorrectDisabledElements.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
			ckbCorrectDocumentRecovery.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
			lvwDisabledItems.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
			lblCorrectDescription.Visible = OfficeComponent.Supports.CorrectingDisabledItems;

			if (!OfficeComponent.Supports.CorrectingDisabledItems)
			{
				return;
			}

			// the detail will be set
			GetDisabledItemList();
		}

		/// <summary>
		/// Loading all disabled items.
		/// </summary>
		private void GetDisabledItemList()
		{
			// Chained assignment: a kind with at least one item is both checked and enabled,
			// otherwise both are false. Example: 0 disabled elements and 3 recovery documents
			// leave the first box off and greyed, and the second box on.
			ckbCorrectDisabledElements.Enabled = ckbCorrectDisabledElements.Checked = (CountOfDisabledItems > 0);
			ckbCorrectDocumentRecovery.Enabled = ckbCorrectDocumentRecovery.Checked = (CountOfDocumentRecoveryItems > 0);
			ckbCorrectAutorun.Enabled = ckbCorrectAutorun.Checked = (CountOfStartupItemsItems > 0);

			// get the description
			string sDisabledItems = strings.DisabledItemFound;
			// Picks singular only for exactly one item. For example, 0 and 2 use the plural text
			// and 1 uses the singular, which gives a label like "1 " followed by that text.
			if (SumOfDisabledItems == 0 || SumOfDisabledItems > 1)
			{
				sDisabledItems = strings.DisabledItemsFound;
			}

			lblDisabledItemsCount.Text = string.Format("{0} {1}", SumOfDisabledItems, sDisabledItems);

			// Cleared before refilling so repeated refreshes don't stack duplicate rows.
			lvwDisabledItems.Items.Clear();
			if (SumOfDisabledItems > 0)
			{
				lblDisabledItemsCount.ForeColor = System.Drawing.Color.Red;

				// Each category is added under a group named by that category's checkbox caption,
				// so list groups line up with the correction boxes.
				AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas, strings.ckbCorrectDisabledElements);
				AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas, strings.ckbCorrectRestoreDocuments);
				AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas, strings.ckbCorrectAutorun);
			}
			else
			{
				// With nothing to correct, the "all" box is disabled; the list stays empty and the
				// label keeps its current colour.
				ckbCorrectAll.Enabled = false;
			}
		}

		/// <summary>
		/// Adds one row per non-null ItemData, with the ID as text and the file name as the single
		/// sub-item. Null entries in the array are skipped without leaving a gap.
		/// </summary>
		private void AddDisabledListView(ItemData[] itms, string groupName)
		{
			foreach (ItemData itm in itms)
			{
				if (itm == null)
				{
					continue;
				}

				ListViewItem lvwItem = new ListViewItem();
				lvwItem.Tag = itm;
				lvwItem.Text = itm.ID;
				lvwItem.SubItems.Add(itm.FileName);
				lvwItem.Group = GetListviewGroup(lvwDisabledItems, groupName);
				lvwDisabledItems.Items.Add(lvwItem);
			}
		}

		/// <summary>
		/// Sets controls of the context Security
		/// </summary>
		private void SetSecurityControls()
		{
			// Each radio button stores its SecurityLevel in Tag, and all four share the
			// SetSecurity click handler, which passes the clicked button on.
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

			// Default settings only if added support
			btnDefault.Enabled = OfficeComponent.Supports.Security;

			// With no security data, the method returns after the support-based enabling, and the
			// radio selection and checkboxes keep their previous values.
			Security security = (OfficeComponent as ISecuritySupport).Security;
			if (security == null)
			{
				return;
			}

			// Levels other than these four have no case and leave the current radio selection
			// unchanged.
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

			ckbTrustAddins.Checked = security.DontTrustInstalledFiles;
			ckbTrustVBProjects.Checked = security.AccessVBOM;

			// Versions below 12 hide the three add-in signature boxes. Versions 12 and above load
			// their current values instead.
			if (OfficeComponent.Version.Major < 12)
			{
				ckbRequireAddSign.Visible = false;
				ckbNoTBPromptUnsignedAddin.Visible = false;
				ckbDisableAllAddins.Visible = false;
			}
			else
			{
				ckbRequireAddSign.Checked = security.RequireAddSign;
				ckbNoTBPromptUnsignedAddin.Checked = security.NoTBPromptUnsignedAddin;
				ckbDisableAllAddins.Checked = security.DisableAllAddins;
			}
		}

		/// <summary>
		/// Sets controls of the context Default Folders
		/// </summary>
		private void SetFolderControls()
		{
			lvwDefaultFolders.Items.Clear();

			// The two lines that follow enable the path box and browse button from support, but
			// EnableFolderControls(false) then disables them again. So they stay disabled until a
			// row is selected.
			lvwDefaultFolders.Enabled = OfficeComponent.Supports.DefaultPathConfig;
			btnFolderChange.Enabled = OfficeComponent.Supports.DefaultPathConfig;
			txtFolderPath.Enabled = OfficeComponent.Supports.DefaultPathConfig;
			EnableFolderControls(false);

			if (!OfficeComponent.Supports.DefaultPathConfig)
			{
				return;
			}
			foreach (Folder folder in (OfficeComponent as IFolderSupport).Folders)
			{
				if (folder == null)
				{
					continue;
				}
				ListViewItem lvwItem = new ListViewItem();
				lvwItem.Text = folder.Title;
				lvwItem.Tag = folder;

				lvwItem.SubItems.Add(folder.FolderPath);
				lvwDefaultFolders.Items.Add(lvwItem);
			}
		}

		/// <summary>
		/// Sets controls of the context Addins
		/// </summary>
		private void SetAddinsControls()
		{
			// Add-in editing is available when either regular or COM add-ins are supported.
			lvwAddins.Items.Clear();
			lvwAddins.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
			btnAddinChange.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;
			cboLoadBehavior.Enabled = OfficeComponent.Supports.Addins || OfficeComponent.Supports.COMAddins;

			if (!OfficeComponent.Supports.Addins && !OfficeComponent.Supports.COMAddins)
			{
				return;
			}

			EnableAddinEditControls(false);
			foreach (Addin addin in (OfficeComponent as IAddinSupport).Addins)
			{
				if (addin == null)
				{
					continue;
				}
				ListViewItem lvwItem = new ListViewItem();
				lvwItem.Text = addin.FriendlyName;
				lvwItem.Tag = addin;

				lvwItem.SubItems.Add(addin.Description);
				
				// A placeholder cell is added when no load behavior matches, because sub-items are
				// positional. Without it, the file name and type would shift one column left.
				var lb=LoadBehavior.Find(addin.LoadBehavior);
				if (lb != null)
				{
					lvwItem.SubItems.Add(lb.Name);
				}
				else
				{
					lvwItem.SubItems.Add(string.Empty);
				}

				lvwItem.SubItems.Add(addin.FileName);
				// The add-in type column shows the enum member's name for the stored value.
				lvwItem.SubItems.Add(Enum.GetName(typeof(AddinTypes), addin.Addintype));
				lvwAddins.Items.Add(lvwItem);
			}
		}

		/// <summary>
		/// Do quick repair if at least one repair control was clicked.
		/// </summary>
		private void QuickRepair_Click(object sender, EventArgs e)
		{
			// Builds the repair options from the four checkboxes as they stand when the button is
			// pressed.
			RepairOptions ro = new RepairOptions();
			ro.FactorySettings = ckbRepairFactory.Checked;
			ro.Options = ckbRepairOptions.Checked;
			ro.Toolbars = ckbRepairToolbars.Checked;
			ro.WordNormalDOT = ckbRepairNormalDOT.Checked;

			QuickRepair(ro);

			// Toggling true then false always raises CheckedChanged at least once, whatever the
			// prior state. That leaves each supported dependent option unchecked and re-enabled
			// after the repair.
			ckbRepairFactory.Checked = true;
			ckbRepairFactory.Checked = false;
		}

		/// <summary>
		/// Repair with installer
		/// </summary>
		private void RepairWithInstaller_Click(object sender, EventArgs e)
		{
			// The checkbox decides whether user settings are included in the installer repair.
			RepairWithInstaller(ckbRepairWithInstallerInclUser.Checked);
		}

		/// <summary>
		/// Is used for correcting disabled items
		/// </summary>
		private void Correct_Click(object sender, EventArgs e)
		{
			(OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItems = ckbCorrectDisabledElements.Checked;
			(OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecovery = ckbCorrectDocumentRecovery.Checked;
			(OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItems = ckbCorrectAutorun.Checked;

			// The three flags set above tell the shared DisabledItems object which kinds to
			// correct before it is handed to the base correction routine.
			CorrectionDisabledItems((OfficeComponent as IDisabledElementsSupport).DisabledItems);

			// SetCorrectControls re-reads the lists first. Unchecking "all" afterwards re-enables
			// every kind that still has items, and the three lines after it then clear every box.
			SetCorrectControls();
			ckbCorrectAll.Checked = false;
			ckbCorrectAutorun.Checked = false;
			ckbCorrectDisabledElements.Checked = false;
			ckbCorrectDocumentRecovery.Checked = false;
		}

		/// <summary>
		/// Is used to change the security level
		/// </summary>
		private void SetSecurity(object sender, EventArgs e)
		{
			// The sender arrives as a RadioButton whose Tag holds its SecurityLevel, as set in
			// SetSecurityControls.
			SetSecurity(sender as RadioButton);
		}

		private void DisableAllAddins_Click(object sender, EventArgs e)
		{
			// Same version gate as SetSecurityControls, because these boxes are hidden below major
			// version 12.
			if (OfficeComponent.Version.Major < 12)
			{
				return;
			}

			// Disabling all add-ins greys out the two signature options, and clearing it
			// re-enables them.
			ckbNoTBPromptUnsignedAddin.Enabled = !ckbDisableAllAddins.Checked;
			ckbRequireAddSign.Enabled = !ckbDisableAllAddins.Checked;

			Evrefen.Office.Data.Security security = (OfficeComponent as ISecuritySupport).Security;
			if (security != null)
			{
				// Written straight to the component's security object on each click, with no
				// separate apply step.
				security.DisableAllAddins = ckbDisableAllAddins.Checked;
			}
		}

		private void RequireAddSign_Click(object sender, EventArgs e)
		{
			if (OfficeComponent.Version.Major < 12)
			{
				return;
			}

			Evrefen.Office.Data.Security security = (OfficeComponent as ISecuritySupport).Security;
			if (security != null)
			{
				security.RequireAddSign = ckbRequireAddSign.Checked;
			}
		}

		private void NoTBPromptUnsignedAddin_Click(object sender, EventArgs e)
		{
			if (OfficeComponent.Version.Major < 12)
			{
				return;
			}

			Evrefen.Office.Data.Security security = (OfficeComponent as ISecuritySupport).Security;
			if (security != null)
			{
				security.NoTBPromptUnsignedAddin = ckbNoTBPromptUnsignedAddin.Checked;
			}
		}

		/// <summary>
		/// Selecting a row copies its Folder title and path into the edit area; clearing the
		/// selection empties and disables that area.
		/// </summary>
		private void DefaultFolders_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvwDefaultFolders.SelectedItems.Count < 1)
			{
				EnableFolderControls(false);
				return;
			}

			EnableFolderControls(true);
			Folder folder = lvwDefaultFolders.SelectedItems[0].Tag as Folder;
			if (folder != null)
			{
				lblFolderTitle.Text = folder.Title;
				txtFolderPath.Text = folder.FolderPath;
			}
		}

		private void FolderChange_Click(object sender, EventArgs e)
		{
			// The current path is passed as the starting point, and whatever the browse helper
			// returns replaces the text. The list's DoubleClick is wired here too.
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
			// The TextBox itself is handed to the base helper along with the selected Folder. The
			// list is then rebuilt, which clears the selection and disables the edit controls.
			ChangeStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Folder, txtFolderPath);

			SetFolderControls();
		}

		/// <summary>
		/// Disabling also clears the title and path, so no stale values remain once nothing is
		/// selected.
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
			// The list is only rebuilt when the base helper reports the removal succeeded.
			if (RemoveStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Folder))
			{
				SetFolderControls();
			}
		}


		private void Addins_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvwAddins.SelectedItems.Count < 1)
			{
				EnableAddinEditControls(false);
				return;
			}
			Addin addin = lvwAddins.SelectedItems[0].Tag as Addin;
			// Add-ins whose type name is "Dotmenu" are listed but can't be edited, so selecting
			// one behaves like an empty selection.
			if (addin == null || addin.Addintype.ToString() == "Dotmenu")
			{
				EnableAddinEditControls(false);
				return;
			}

			EnableAddinEditControls(true);
			lblAddinTitleName.Text = addin.FriendlyName;
			// If no load behavior matches the add-in's value, Find's result leaves the combo with
			// nothing selected.
			cboLoadBehavior.SelectedItem = LoadBehavior.Find(addin.LoadBehavior);
		}

		private void AddinChange_Click(object sender, EventArgs e)
		{
			if (lvwAddins.SelectedItems.Count < 1)
			{
				return;
			}
			Addin addin = lvwAddins.SelectedItems[0].Tag as Addin;
			// The chosen combo entry is mapped back through LoadBehavior.Find, saved on the Addin,
			// and the list is rebuilt to show the stored value.
			addin.LoadBehavior = LoadBehavior.Find(cboLoadBehavior.SelectedValue as LoadBehavior);
			addin.Save();

			SetAddinsControls();
		}

		/// <summary>
		/// Mirrors EnableFolderControls: disabling clears the title label and combo text, and greys
		/// out the combo, apply button and remove menu item.
		/// </summary>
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
			if (lvwAddins.SelectedItems.Count < 1)
			{
				return;
			}

			Addin addin = lvwAddins.SelectedItems[0].Tag as Addin;

			if (addin != null)
			{
				// A row whose Tag is not an Addin is not removed, but the list is still rebuilt.
				addin.Remove();
			}
			SetAddinsControls();
		}

		/// <summary>
		/// Wired to the ColumnClick events of the add-ins and folders lists and handled entirely by
		/// the base implementation.
		/// </summary>
		public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			base.GeneralListView_ColumnClick(sender, e);
		}

		/// <summary>
		/// Releases the components of this control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released when disposing is true; the base class handles
			// its own cleanup.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires events. Settings checkboxes use Click, so values set in code
		/// by SetSecurityControls are not written back, while enablement rules use CheckedChanged.
		/// The designer captions are overwritten by SetDefaultTexts.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			tmrStart = new System.Windows.Forms.Timer(components);
			borderPanel1 = new BorderPanel();
			tabControl1 = new TabControl();
			tabRepair = new Evrefen.Controls.Ribbon.RibbonTab();
			ckbRepairNormalDOT = new CheckBox();
			ckbRepairToolbars = new CheckBox();
			lblCorrectDescription = new Label();
			btnCorrect = new GlassButton();
			btnRepairWithInstaller = new GlassButton();
			divider2 = new Divider();
			divider1 = new Divider();
			lvwDisabledItems = new ListView();
			colDisabledItemID = new ColumnHeader();
			colDisabledFileName = new ColumnHeader();
			cmnDisabledItems = new ContextMenuStrip(components);
			mnuRefreshDisabledItems = new ToolStripMenuItem();
			lblDisabledItemsCount = new Label();
			ckbRepairWithInstallerInclUser = new CheckBox();
			ckbCorrectAll = new CheckBox();
			ckbCorrectDocumentRecovery = new CheckBox();
			ckbCorrectAutorun = new CheckBox();
			ckbCorrectDisabledElements = new CheckBox();
			ckbRepairFactory = new CheckBox();
			ckbRepairOptions = new CheckBox();
			btnQuickRepair = new GlassButton();
			tabAddins = new Evrefen.Controls.Ribbon.RibbonTab();
			btnAddinChange = new GlassButton();
			lblTitleAddins = new Label();
			lblAddinTitleName = new Label();
			cboLoadBehavior = new ComboBox();
			lvwAddins = new ListView();
			colAddinsTitle = new ColumnHeader();
			colAddinsDescription = new ColumnHeader();
			colAddinsLoadBehavior = new ColumnHeader();
			colAddinsFileName = new ColumnHeader();
			colAddinsType = new ColumnHeader();
			cmnAddins = new ContextMenuStrip(components);
			mnuAddinsRemove = new ToolStripMenuItem();
			mnuRefreshAddins = new ToolStripMenuItem();
			tabFolder = new Evrefen.Controls.Ribbon.RibbonTab();
			lblTitle = new Label();
			btnFolderApply = new GlassButton();
			btnFolderChange = new GlassButton();
			txtFolderPath = new TextBox();
			lblFolderTitle = new Label();
			lvwDefaultFolders = new ListView();
			colFolderDescription = new ColumnHeader();
			colFolderPath = new ColumnHeader();
			cmnFolders = new ContextMenuStrip(components);
			mnuFolderRemove = new ToolStripMenuItem();
			mnuRefreshFolders = new ToolStripMenuItem();
			tabSecurity = new Evrefen.Controls.Ribbon.RibbonTab();
			ckbDisableAllAddins = new CheckBox();
			ckbNoTBPromptUnsignedAddin = new CheckBox();
			ckbRequireAddSign = new CheckBox();
			btnDefault = new GlassButton();
			ckbTrustVBProjects = new CheckBox();
			ckbTrustAddins = new CheckBox();
			rdoLow = new RadioButton();
			rdoMiddle = new RadioButton();
			rdoHigh = new RadioButton();
			rdoVeryHigh = new RadioButton();
			folderBrowserDialog1 = new FolderBrowserDialog();
			borderPanel1.SuspendLayout();
			tabControl1.SuspendLayout();
			tabRepair.SuspendLayout();
			cmnDisabledItems.SuspendLayout();
			tabAddins.SuspendLayout();
			cmnAddins.SuspendLayout();
			tabFolder.SuspendLayout();
			cmnFolders.SuspendLayout();
			tabSecurity.SuspendLayout();
			SuspendLayout();

			// borderPanel1
			borderPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			borderPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
			borderPanel1.BottomBorderSize = 1;
			borderPanel1.Controls.Add(tabControl1);
			borderPanel1.LeftBorderSize = 1;
			borderPanel1.Location = new System.Drawing.Point(4, 28);
			borderPanel1.Name = "borderPanel1";
			borderPanel1.RightBorderSize = 1;
			borderPanel1.Size = new System.Drawing.Size(710, 404);
			borderPanel1.TabIndex = 60;
			borderPanel1.TopBorderSize = 1;

			// tabControl1
			tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tabControl1.Controls.Add(tabRepair);
			tabControl1.Controls.Add(tabAddins);
			tabControl1.Controls.Add(tabFolder);
			tabControl1.Controls.Add(tabSecurity);
			tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			tabControl1.Location = new System.Drawing.Point(0, 10);
			tabControl1.Multiline = true;
			tabControl1.Name = "tabControl1";
			tabControl1.SelectedIndex = 0;
			tabControl1.Size = new System.Drawing.Size(710, 394);
			tabControl1.TabIndex = 54;
			tabControl1.Selected += TabControl1_Selected;
			tabControl1.KeyDown += TabControl1_KeyDown;

			// tabRepair
			tabRepair.Controls.Add(ckbRepairNormalDOT);
			tabRepair.Controls.Add(ckbRepairToolbars);
			tabRepair.Controls.Add(lblCorrectDescription);
			tabRepair.Controls.Add(btnCorrect);
			tabRepair.Controls.Add(btnRepairWithInstaller);
			tabRepair.Controls.Add(divider2);
			tabRepair.Controls.Add(divider1);
			tabRepair.Controls.Add(lvwDisabledItems);
			tabRepair.Controls.Add(lblDisabledItemsCount);
			tabRepair.Controls.Add(ckbRepairWithInstallerInclUser);
			tabRepair.Controls.Add(ckbCorrectAll);
			tabRepair.Controls.Add(ckbCorrectDocumentRecovery);
			tabRepair.Controls.Add(ckbCorrectAutorun);
			tabRepair.Controls.Add(ckbCorrectDisabledElements);
			tabRepair.Controls.Add(ckbRepairFactory);
			tabRepair.Controls.Add(ckbRepairOptions);
			tabRepair.Controls.Add(btnQuickRepair);
			tabRepair.Location = new System.Drawing.Point(4, 22);
			tabRepair.Name = "tabRepair";
			tabRepair.Padding = new Padding(3);
			tabRepair.Size = new System.Drawing.Size(702, 368);
			tabRepair.TabIndex = 0;
			tabRepair.Text = "Repair";
			tabRepair.UseVisualStyleBackColor = true;

			// ckbRepairNormalDOT
			ckbRepairNormalDOT.AutoSize = true;
			ckbRepairNormalDOT.Location = new System.Drawing.Point(211, 16);
			ckbRepairNormalDOT.Name = "ckbRepairNormalDOT";
			ckbRepairNormalDOT.Size = new System.Drawing.Size(172, 17);
			ckbRepairNormalDOT.TabIndex = 40;
			ckbRepairNormalDOT.Text = "Basisdatei löschen (normal.dot)";
			ckbRepairNormalDOT.UseVisualStyleBackColor = true;
			ckbRepairNormalDOT.Click += RepairCheckboxes_Click;

			// ckbRepairToolbars
			ckbRepairToolbars.AutoSize = true;
			ckbRepairToolbars.Location = new System.Drawing.Point(14, 62);
			ckbRepairToolbars.Name = "ckbRepairToolbars";
			ckbRepairToolbars.Size = new System.Drawing.Size(156, 17);
			ckbRepairToolbars.TabIndex = 39;
			ckbRepairToolbars.Text = "Symbolleisten zurücksetzen";
			ckbRepairToolbars.UseVisualStyleBackColor = true;
			ckbRepairToolbars.Click += RepairCheckboxes_Click;

			// lblCorrectDescription
			lblCorrectDescription.AutoSize = true;
			lblCorrectDescription.Location = new System.Drawing.Point(11, 180);
			lblCorrectDescription.Name = "lblCorrectDescription";
			lblCorrectDescription.Size = new System.Drawing.Size(341, 13);
			lblCorrectDescription.TabIndex = 38;
			lblCorrectDescription.Text = "Select here determines what of the disabled types should be corrected.";

			// btnCorrect
			btnCorrect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnCorrect.AnimateGlow = true;
			btnCorrect.Enabled = false;
			btnCorrect.Location = new System.Drawing.Point(534, 178);
			btnCorrect.Name = "btnCorrect";
			btnCorrect.Size = new System.Drawing.Size(154, 36);
			btnCorrect.TabIndex = 37;
			btnCorrect.Text = "Correct";
			btnCorrect.Click += Correct_Click;

			// btnRepairWithInstaller
			btnRepairWithInstaller.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnRepairWithInstaller.AnimateGlow = true;
			btnRepairWithInstaller.Location = new System.Drawing.Point(534, 112);
			btnRepairWithInstaller.Name = "btnRepairWithInstaller";
			btnRepairWithInstaller.Size = new System.Drawing.Size(154, 36);
			btnRepairWithInstaller.TabIndex = 36;
			btnRepairWithInstaller.Text = "Repair with Installer";
			btnRepairWithInstaller.Click += RepairWithInstaller_Click;

			// divider2
			divider2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			divider2.DirectionX = Direction.Horizontal;
			divider2.Location = new System.Drawing.Point(14, 93);
			divider2.Name = "divider2";
			divider2.PointColor = System.Drawing.Color.DarkGray;
			divider2.PointSize = new System.Drawing.Size(3, 3);
			divider2.ShadowColor = System.Drawing.Color.Transparent;
			divider2.ShadowSize = new System.Drawing.Size(5, 5);
			divider2.Size = new System.Drawing.Size(680, 10);
			divider2.SpacingSize = new System.Drawing.Size(2, 2);
			divider2.TabIndex = 21;

			// divider1
			divider1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			divider1.DirectionX = Direction.Horizontal;
			divider1.Location = new System.Drawing.Point(11, 159);
			divider1.Name = "divider1";
			divider1.PointColor = System.Drawing.Color.DarkGray;
			divider1.PointSize = new System.Drawing.Size(3, 3);
			divider1.ShadowColor = System.Drawing.Color.Transparent;
			divider1.ShadowSize = new System.Drawing.Size(5, 5);
			divider1.Size = new System.Drawing.Size(680, 10);
			divider1.SpacingSize = new System.Drawing.Size(2, 2);
			divider1.TabIndex = 35;

			// lvwDisabledItems
			lvwDisabledItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvwDisabledItems.Columns.AddRange(new ColumnHeader[] { colDisabledItemID, colDisabledFileName });
			lvwDisabledItems.ContextMenuStrip = cmnDisabledItems;
			lvwDisabledItems.FullRowSelect = true;
			lvwDisabledItems.Location = new System.Drawing.Point(11, 256);
			lvwDisabledItems.Name = "lvwDisabledItems";
			lvwDisabledItems.Size = new System.Drawing.Size(677, 95);
			lvwDisabledItems.Sorting = SortOrder.Ascending;
			lvwDisabledItems.TabIndex = 34;
			lvwDisabledItems.UseCompatibleStateImageBehavior = false;
			lvwDisabledItems.View = View.Details;

			// colDisabledItemID
			colDisabledItemID.Text = "ID";
			colDisabledItemID.Width = 120;

			// colDisabledFileName
			colDisabledFileName.Text = "Datei";
			colDisabledFileName.Width = 550;

			// cmnDisabledItems
			cmnDisabledItems.Items.AddRange(new ToolStripItem[] { mnuRefreshDisabledItems });
			cmnDisabledItems.Name = "cmnDisabledItems";
			cmnDisabledItems.Size = new System.Drawing.Size(133, 26);

			// mnuRefreshDisabledItems
			mnuRefreshDisabledItems.Image = Properties.Resources.refresh_16;
			mnuRefreshDisabledItems.Name = "mnuRefreshDisabledItems";
			mnuRefreshDisabledItems.ShortcutKeys = Keys.F5;
			mnuRefreshDisabledItems.Size = new System.Drawing.Size(132, 22);
			mnuRefreshDisabledItems.Text = "Refresh";
			mnuRefreshDisabledItems.Click += RefreshDisabledItems_Click;

			// lblDisabledItemsCount
			lblDisabledItemsCount.AutoSize = true;
			lblDisabledItemsCount.Location = new System.Drawing.Point(11, 240);
			lblDisabledItemsCount.Name = "lblDisabledItemsCount";
			lblDisabledItemsCount.Size = new System.Drawing.Size(0, 13);
			lblDisabledItemsCount.TabIndex = 33;

			// ckbRepairWithInstallerInclUser
			ckbRepairWithInstallerInclUser.AutoSize = true;
			ckbRepairWithInstallerInclUser.Location = new System.Drawing.Point(14, 121);
			ckbRepairWithInstallerInclUser.Name = "ckbRepairWithInstallerInclUser";
			ckbRepairWithInstallerInclUser.Size = new System.Drawing.Size(200, 17);
			ckbRepairWithInstallerInclUser.TabIndex = 32;
			ckbRepairWithInstallerInclUser.Text = "Entferne auch Benutzereinstellungen";
			ckbRepairWithInstallerInclUser.UseVisualStyleBackColor = true;

			// ckbCorrectAll
			ckbCorrectAll.AutoSize = true;
			ckbCorrectAll.Location = new System.Drawing.Point(211, 223);
			ckbCorrectAll.Name = "ckbCorrectAll";
			ckbCorrectAll.Size = new System.Drawing.Size(85, 17);
			ckbCorrectAll.TabIndex = 30;
			ckbCorrectAll.Text = "Alle Einträge";
			ckbCorrectAll.UseVisualStyleBackColor = true;
			ckbCorrectAll.CheckedChanged += CorrectAll_CheckedChanged;

			// ckbCorrectDocumentRecovery
			ckbCorrectDocumentRecovery.AutoSize = true;
			ckbCorrectDocumentRecovery.Location = new System.Drawing.Point(14, 223);
			ckbCorrectDocumentRecovery.Name = "ckbCorrectDocumentRecovery";
			ckbCorrectDocumentRecovery.Size = new System.Drawing.Size(172, 17);
			ckbCorrectDocumentRecovery.TabIndex = 29;
			ckbCorrectDocumentRecovery.Text = "Wiederherstellbare Dokumente";
			ckbCorrectDocumentRecovery.UseVisualStyleBackColor = true;
			ckbCorrectDocumentRecovery.CheckedChanged += CorrectCheckboxes_CheckedChanged;

			// ckbCorrectAutorun
			ckbCorrectAutorun.AutoSize = true;
			ckbCorrectAutorun.Location = new System.Drawing.Point(211, 199);
			ckbCorrectAutorun.Name = "ckbCorrectAutorun";
			ckbCorrectAutorun.Size = new System.Drawing.Size(166, 17);
			ckbCorrectAutorun.TabIndex = 28;
			ckbCorrectAutorun.Text = "Deaktivierte Autostarteinträge";
			ckbCorrectAutorun.UseVisualStyleBackColor = true;
			ckbCorrectAutorun.CheckedChanged += CorrectCheckboxes_CheckedChanged;

			// ckbCorrectDisabledElements
			ckbCorrectDisabledElements.AutoSize = true;
			ckbCorrectDisabledElements.Location = new System.Drawing.Point(14, 199);
			ckbCorrectDisabledElements.Name = "ckbCorrectDisabledElements";
			ckbCorrectDisabledElements.Size = new System.Drawing.Size(130, 17);
			ckbCorrectDisabledElements.TabIndex = 27;
			ckbCorrectDisabledElements.Text = "Deaktivierte Elemente";
			ckbCorrectDisabledElements.UseVisualStyleBackColor = true;
			ckbCorrectDisabledElements.CheckedChanged += CorrectCheckboxes_CheckedChanged;

			// ckbRepairFactory
			ckbRepairFactory.AutoSize = true;
			ckbRepairFactory.Location = new System.Drawing.Point(14, 16);
			ckbRepairFactory.Name = "ckbRepairFactory";
			ckbRepairFactory.Size = new System.Drawing.Size(114, 17);
			ckbRepairFactory.TabIndex = 23;
			ckbRepairFactory.Text = "Alles zurücksetzen";
			ckbRepairFactory.UseVisualStyleBackColor = true;
			ckbRepairFactory.Click += RepairCheckboxes_Click;
			ckbRepairFactory.CheckedChanged += RepairFactory_CheckedChanged;

			// ckbRepairOptions
			ckbRepairOptions.AutoSize = true;
			ckbRepairOptions.Location = new System.Drawing.Point(14, 39);
			ckbRepairOptions.Name = "ckbRepairOptions";
			ckbRepairOptions.Size = new System.Drawing.Size(155, 17);
			ckbRepairOptions.TabIndex = 24;
			ckbRepairOptions.Text = "Einstellungen zurücksetzen";
			ckbRepairOptions.UseVisualStyleBackColor = true;
			ckbRepairOptions.Click += RepairCheckboxes_Click;

			// btnQuickRepair
			btnQuickRepair.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnQuickRepair.AnimateGlow = true;
			btnQuickRepair.Enabled = false;
			btnQuickRepair.Location = new System.Drawing.Point(534, 14);
			btnQuickRepair.Name = "btnQuickRepair";
			btnQuickRepair.Size = new System.Drawing.Size(154, 36);
			btnQuickRepair.TabIndex = 22;
			btnQuickRepair.Text = "Quick repair";
			btnQuickRepair.Click += QuickRepair_Click;

			// tabAddins
			tabAddins.Controls.Add(btnAddinChange);
			tabAddins.Controls.Add(lblTitleAddins);
			tabAddins.Controls.Add(lblAddinTitleName);
			tabAddins.Controls.Add(cboLoadBehavior);
			tabAddins.Controls.Add(lvwAddins);
			tabAddins.Location = new System.Drawing.Point(4, 22);
			tabAddins.Name = "tabAddins";
			tabAddins.Padding = new Padding(3);
			tabAddins.Size = new System.Drawing.Size(702, 368);
			tabAddins.TabIndex = 5;
			tabAddins.Text = "Addins";
			tabAddins.UseVisualStyleBackColor = true;

			// btnAddinChange
			btnAddinChange.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnAddinChange.AnimateGlow = true;
			btnAddinChange.Location = new System.Drawing.Point(584, 330);
			btnAddinChange.Name = "btnAddinChange";
			btnAddinChange.Size = new System.Drawing.Size(108, 29);
			btnAddinChange.TabIndex = 13;
			btnAddinChange.Text = "Apply";
			btnAddinChange.Click += AddinChange_Click;

			// lblTitleAddins
			lblTitleAddins.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			lblTitleAddins.AutoSize = true;
			lblTitleAddins.Location = new System.Drawing.Point(7, 319);
			lblTitleAddins.Name = "lblTitleAddins";
			lblTitleAddins.Size = new System.Drawing.Size(30, 13);
			lblTitleAddins.TabIndex = 12;
			lblTitleAddins.Text = "Titel:";

			// lblAddinTitleName
			lblAddinTitleName.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			lblAddinTitleName.AutoSize = true;
			lblAddinTitleName.Location = new System.Drawing.Point(43, 319);
			lblAddinTitleName.Name = "lblAddinTitleName";
			lblAddinTitleName.Size = new System.Drawing.Size(0, 13);
			lblAddinTitleName.TabIndex = 11;

			// cboLoadBehavior
			cboLoadBehavior.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cboLoadBehavior.FormattingEnabled = true;
			cboLoadBehavior.Location = new System.Drawing.Point(389, 334);
			cboLoadBehavior.Name = "cboLoadBehavior";
			cboLoadBehavior.Size = new System.Drawing.Size(186, 21);
			cboLoadBehavior.TabIndex = 9;

			// lvwAddins
			lvwAddins.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvwAddins.Columns.AddRange(new ColumnHeader[] { colAddinsTitle, colAddinsDescription, colAddinsLoadBehavior, colAddinsFileName, colAddinsType });
			lvwAddins.ContextMenuStrip = cmnAddins;
			lvwAddins.FullRowSelect = true;
			lvwAddins.Location = new System.Drawing.Point(10, 12);
			lvwAddins.Name = "lvwAddins";
			lvwAddins.Size = new System.Drawing.Size(682, 293);
			lvwAddins.Sorting = SortOrder.Ascending;
			lvwAddins.TabIndex = 8;
			lvwAddins.UseCompatibleStateImageBehavior = false;
			lvwAddins.View = View.Details;
			lvwAddins.SelectedIndexChanged += Addins_SelectedIndexChanged;
			lvwAddins.ColumnClick += GeneralListView_ColumnClick;

			// colAddinsTitle
			colAddinsTitle.Text = "Titel";
			colAddinsTitle.Width = 160;

			// colAddinsDescription
			colAddinsDescription.Text = "Bezeichnung";
			colAddinsDescription.Width = 200;

			// colAddinsLoadBehavior
			colAddinsLoadBehavior.Text = "Ladeverhalten";
			colAddinsLoadBehavior.Width = 160;

			// colAddinsFileName
			colAddinsFileName.Text = "Datei";
			colAddinsFileName.Width = 100;

			// colAddinsType
			colAddinsType.Text = "Addin-Typ";
			colAddinsType.Width = 100;

			// cmnAddins
			cmnAddins.Items.AddRange(new ToolStripItem[] { mnuAddinsRemove, mnuRefreshAddins });
			cmnAddins.Name = "cmnAddins";
			cmnAddins.Size = new System.Drawing.Size(176, 48);

			// mnuAddinsRemove
			mnuAddinsRemove.Enabled = false;
			mnuAddinsRemove.Image = Properties.Resources.delete_16;
			mnuAddinsRemove.Name = "mnuAddinsRemove";
			mnuAddinsRemove.ShortcutKeys = Keys.Delete;
			mnuAddinsRemove.Size = new System.Drawing.Size(175, 22);
			mnuAddinsRemove.Text = "Remove entry";
			mnuAddinsRemove.Click += AddinsRemove_Click;

			// mnuRefreshAddins
			mnuRefreshAddins.Image = Properties.Resources.refresh_16;
			mnuRefreshAddins.Name = "mnuRefreshAddins";
			mnuRefreshAddins.ShortcutKeys = Keys.F5;
			mnuRefreshAddins.Size = new System.Drawing.Size(175, 22);
			mnuRefreshAddins.Text = "Refresh";
			mnuRefreshAddins.Click += RefreshAddins_Click;

			// tabFolder
			tabFolder.Controls.Add(lblTitle);
			tabFolder.Controls.Add(btnFolderApply);
			tabFolder.Controls.Add(btnFolderChange);
			tabFolder.Controls.Add(txtFolderPath);
			tabFolder.Controls.Add(lblFolderTitle);
			tabFolder.Controls.Add(lvwDefaultFolders);
			tabFolder.Location = new System.Drawing.Point(4, 22);
			tabFolder.Name = "tabFolder";
			tabFolder.Size = new System.Drawing.Size(702, 368);
			tabFolder.TabIndex = 3;
			tabFolder.Text = "Default Folders";
			tabFolder.UseVisualStyleBackColor = true;

			// lblTitle
			lblTitle.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			lblTitle.AutoSize = true;
			lblTitle.Location = new System.Drawing.Point(7, 320);
			lblTitle.Name = "lblTitle";
			lblTitle.Size = new System.Drawing.Size(30, 13);
			lblTitle.TabIndex = 8;
			lblTitle.Text = "Titel:";

			// btnFolderApply
			btnFolderApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnFolderApply.AnimateGlow = true;
			btnFolderApply.Location = new System.Drawing.Point(584, 330);
			btnFolderApply.Name = "btnFolderApply";
			btnFolderApply.Size = new System.Drawing.Size(108, 29);
			btnFolderApply.TabIndex = 10;
			btnFolderApply.Text = "Apply";
			btnFolderApply.Click += FolderApply_Click;

			// btnFolderChange
			btnFolderChange.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnFolderChange.AnimateGlow = true;
			btnFolderChange.Image = Properties.Resources.folder_16;
			btnFolderChange.Location = new System.Drawing.Point(548, 330);
			btnFolderChange.Name = "btnFolderChange";
			btnFolderChange.Size = new System.Drawing.Size(29, 29);
			btnFolderChange.TabIndex = 9;
			btnFolderChange.Click += FolderChange_Click;

			// txtFolderPath
			txtFolderPath.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			txtFolderPath.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			txtFolderPath.AutoCompleteSource = AutoCompleteSource.FileSystem;
			txtFolderPath.Location = new System.Drawing.Point(10, 336);
			txtFolderPath.MaxLength = 256;
			txtFolderPath.Name = "txtFolderPath";
			txtFolderPath.Size = new System.Drawing.Size(527, 20);
			txtFolderPath.TabIndex = 6;

			// lblFolderTitle
			lblFolderTitle.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			lblFolderTitle.AutoSize = true;
			lblFolderTitle.Location = new System.Drawing.Point(38, 320);
			lblFolderTitle.Name = "lblFolderTitle";
			lblFolderTitle.Size = new System.Drawing.Size(0, 13);
			lblFolderTitle.TabIndex = 5;

			// lvwDefaultFolders
			lvwDefaultFolders.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvwDefaultFolders.Columns.AddRange(new ColumnHeader[] { colFolderDescription, colFolderPath });
			lvwDefaultFolders.ContextMenuStrip = cmnFolders;
			lvwDefaultFolders.FullRowSelect = true;
			lvwDefaultFolders.Location = new System.Drawing.Point(10, 12);
			lvwDefaultFolders.Name = "lvwDefaultFolders";
			lvwDefaultFolders.Size = new System.Drawing.Size(682, 293);
			lvwDefaultFolders.Sorting = SortOrder.Ascending;
			lvwDefaultFolders.TabIndex = 0;
			lvwDefaultFolders.UseCompatibleStateImageBehavior = false;
			lvwDefaultFolders.View = View.Details;
			lvwDefaultFolders.DoubleClick += FolderChange_Click;
			lvwDefaultFolders.SelectedIndexChanged += DefaultFolders_SelectedIndexChanged;
			lvwDefaultFolders.ColumnClick += GeneralListView_ColumnClick;

			// colFolderDescription
			colFolderDescription.Text = "Bezeichnung";
			colFolderDescription.Width = 160;

			// colFolderPath
			colFolderPath.Text = "Ordner";
			colFolderPath.Width = 450;

			// cmnFolders
			cmnFolders.Items.AddRange(new ToolStripItem[] { mnuFolderRemove, mnuRefreshFolders });
			cmnFolders.Name = "cmnFolders";
			cmnFolders.Size = new System.Drawing.Size(176, 48);

			// mnuFolderRemove
			mnuFolderRemove.Enabled = false;
			mnuFolderRemove.Image = Properties.Resources.delete_16;
			mnuFolderRemove.Name = "mnuFolderRemove";
			mnuFolderRemove.ShortcutKeys = Keys.Delete;
			mnuFolderRemove.Size = new System.Drawing.Size(175, 22);
			mnuFolderRemove.Text = "Remove entry";
			mnuFolderRemove.Click += FolderRemove_Click;

			// mnuRefreshFolders
			mnuRefreshFolders.Image = Properties.Resources.refresh_16;
			mnuRefreshFolders.Name = "mnuRefreshFolders";
			mnuRefreshFolders.ShortcutKeys = Keys.F5;
			mnuRefreshFolders.Size = new System.Drawing.Size(175, 22);
			mnuRefreshFolders.Text = "Refresh";
			mnuRefreshFolders.Click += RefreshFolders_Click;

			// tabSecurity
			tabSecurity.Controls.Add(ckbDisableAllAddins);
			tabSecurity.Controls.Add(ckbNoTBPromptUnsignedAddin);
			tabSecurity.Controls.Add(ckbRequireAddSign);
			tabSecurity.Controls.Add(btnDefault);
			tabSecurity.Controls.Add(ckbTrustVBProjects);
			tabSecurity.Controls.Add(ckbTrustAddins);
			tabSecurity.Controls.Add(rdoLow);
			tabSecurity.Controls.Add(rdoMiddle);
			tabSecurity.Controls.Add(rdoHigh);
			tabSecurity.Controls.Add(rdoVeryHigh);
			tabSecurity.Location = new System.Drawing.Point(4, 22);
			tabSecurity.Name = "tabSecurity";
			tabSecurity.Padding = new Padding(3);
			tabSecurity.Size = new System.Drawing.Size(702, 368);
			tabSecurity.TabIndex = 4;
			tabSecurity.Text = "Security";
			tabSecurity.UseVisualStyleBackColor = true;

			// ckbDisableAllAddins
			ckbDisableAllAddins.AutoSize = true;
			ckbDisableAllAddins.Location = new System.Drawing.Point(15, 167);
			ckbDisableAllAddins.Name = "ckbDisableAllAddins";
			ckbDisableAllAddins.Size = new System.Drawing.Size(204, 17);
			ckbDisableAllAddins.TabIndex = 17;
			ckbDisableAllAddins.Text = "Alle Anwendungs-Addins deaktivieren";
			ckbDisableAllAddins.UseVisualStyleBackColor = true;
			ckbDisableAllAddins.Click += DisableAllAddins_Click;

			// ckbNoTBPromptUnsignedAddin
			ckbNoTBPromptUnsignedAddin.AutoSize = true;
			ckbNoTBPromptUnsignedAddin.Enabled = false;
			ckbNoTBPromptUnsignedAddin.Location = new System.Drawing.Point(15, 144);
			ckbNoTBPromptUnsignedAddin.Name = "ckbNoTBPromptUnsignedAddin";
			ckbNoTBPromptUnsignedAddin.Size = new System.Drawing.Size(288, 17);
			ckbNoTBPromptUnsignedAddin.TabIndex = 16;
			ckbNoTBPromptUnsignedAddin.Text = "Benachrichtigung für nicht signierte Addins deaktivieren";
			ckbNoTBPromptUnsignedAddin.UseVisualStyleBackColor = true;
			ckbNoTBPromptUnsignedAddin.Click += NoTBPromptUnsignedAddin_Click;

			// ckbRequireAddSign
			ckbRequireAddSign.AutoSize = true;
			ckbRequireAddSign.Location = new System.Drawing.Point(15, 121);
			ckbRequireAddSign.Name = "ckbRequireAddSign";
			ckbRequireAddSign.Size = new System.Drawing.Size(423, 17);
			ckbRequireAddSign.TabIndex = 15;
			ckbRequireAddSign.Text = "Anwendungs-Addins müssen von einem vertrauswürdigen Herausgeber signiert sein.";
			ckbRequireAddSign.UseVisualStyleBackColor = true;
			ckbRequireAddSign.Click += RequireAddSign_Click;
			ckbRequireAddSign.CheckedChanged += RequireAddSign_CheckedChanged;

			// btnDefault
			btnDefault.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnDefault.AnimateGlow = true;
			btnDefault.Location = new System.Drawing.Point(534, 14);
			btnDefault.Name = "btnDefault";
			btnDefault.Size = new System.Drawing.Size(154, 36);
			btnDefault.TabIndex = 14;
			btnDefault.Text = "Default settings";
			btnDefault.Click += Default_Click;

			// ckbTrustVBProjects
			ckbTrustVBProjects.AutoSize = true;
			ckbTrustVBProjects.Location = new System.Drawing.Point(15, 98);
			ckbTrustVBProjects.Name = "ckbTrustVBProjects";
			ckbTrustVBProjects.Size = new System.Drawing.Size(224, 17);
			ckbTrustVBProjects.TabIndex = 12;
			ckbTrustVBProjects.Text = "Zugriff auf Visual-Basic-Projekte vertrauen";
			ckbTrustVBProjects.UseVisualStyleBackColor = true;
			ckbTrustVBProjects.Click += TrustVBProjects_Click;

			// ckbTrustAddins
			ckbTrustAddins.AutoSize = true;
			ckbTrustAddins.Location = new System.Drawing.Point(15, 74);
			ckbTrustAddins.Name = "ckbTrustAddins";
			ckbTrustAddins.Size = new System.Drawing.Size(228, 17);
			ckbTrustAddins.TabIndex = 11;
			ckbTrustAddins.Text = "Installierten Addins und Verlagen vertrauen";
			ckbTrustAddins.UseVisualStyleBackColor = true;
			ckbTrustAddins.Click += TrustAddins_Click;

			// rdoLow
			rdoLow.AutoSize = true;
			rdoLow.Location = new System.Drawing.Point(135, 37);
			rdoLow.Name = "rdoLow";
			rdoLow.Size = new System.Drawing.Size(58, 17);
			rdoLow.TabIndex = 10;
			rdoLow.Text = "Niedrig";
			rdoLow.UseVisualStyleBackColor = true;
			rdoLow.Click += SetSecurity;

			// rdoMiddle
			rdoMiddle.AutoSize = true;
			rdoMiddle.Location = new System.Drawing.Point(15, 37);
			rdoMiddle.Name = "rdoMiddle";
			rdoMiddle.Size = new System.Drawing.Size(50, 17);
			rdoMiddle.TabIndex = 9;
			rdoMiddle.Text = "Mittel";
			rdoMiddle.UseVisualStyleBackColor = true;
			rdoMiddle.Click += SetSecurity;

			// rdoHigh
			rdoHigh.AutoSize = true;
			rdoHigh.Location = new System.Drawing.Point(135, 13);
			rdoHigh.Name = "rdoHigh";
			rdoHigh.Size = new System.Drawing.Size(51, 17);
			rdoHigh.TabIndex = 8;
			rdoHigh.Text = "Hoch";
			rdoHigh.UseVisualStyleBackColor = true;
			rdoHigh.Click += SetSecurity;

			// rdoVeryHigh
			rdoVeryHigh.AutoSize = true;
			rdoVeryHigh.Checked = true;
			rdoVeryHigh.Location = new System.Drawing.Point(15, 13);
			rdoVeryHigh.Name = "rdoVeryHigh";
			rdoVeryHigh.Size = new System.Drawing.Size(74, 17);
			rdoVeryHigh.TabIndex = 7;
			rdoVeryHigh.TabStop = true;
			rdoVeryHigh.Text = "Sehr hoch";
			rdoVeryHigh.UseVisualStyleBackColor = true;
			rdoVeryHigh.Click += SetSecurity;

			// WordControl
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = System.Drawing.Color.Transparent;
			Controls.Add(borderPanel1);
			Name = "WordControl";
			Size = new System.Drawing.Size(718, 437);
			Load += WordControl_Load;

			borderPanel1.ResumeLayout(false);
			tabControl1.ResumeLayout(false);
			tabRepair.ResumeLayout(false);
			tabRepair.PerformLayout();
			cmnDisabledItems.ResumeLayout(false);
			tabAddins.ResumeLayout(false);
			tabAddins.PerformLayout();
			cmnAddins.ResumeLayout(false);
			tabFolder.ResumeLayout(false);
			tabFolder.PerformLayout();
			cmnFolders.ResumeLayout(false);
			tabSecurity.ResumeLayout(false);
			tabSecurity.PerformLayout();
			ResumeLayout(false);
		}
	}
}
