/*
 * Drives the OneNote page with two tabs. The repair tab runs quick or installer repairs and
 * corrects disabled items. The folder tab lists and edits default folders. All data comes from the
 * base class's OfficeComponent, cast to IDisabledElementsSupport or IFolderSupport for the tab
 * that needs it. Selecting a tab, pressing F5 or choosing Refresh rebuilds that tab's controls
 * from the component. Checkbox handlers keep each action button enabled only while some option for
 * it is checked.
 */
using System;
using System.Windows.Forms;
using Evrefen.Office;
using Evrefen.Office.Data;
using static Evrefen.Office.Data.DisabledElements;
using Evrefen.OfficeCleanUP.Resources;

namespace Evrefen.OfficeCleanUP.Controls
{
    public partial class OneNoteControl : BaseControl
	{
		#region Constructor

		/// <summary>
		/// InitializeComponent must run before the sorter assignments and SetDefaultTexts, because
		/// both touch designer-created controls.
		/// </summary>
		public OneNoteControl(IFrame frame)
			: base(frame, OfficeProducts.OneNote)
		{
			Frame.CultureChanged += SetDefaultTexts;
			InitializeComponent();

			// Both list views share the base class's single sorter, and column clicks on either
			// reach GeneralListView_ColumnClick.
			lvwDefaultFolders.ListViewItemSorter = ListViewSorter;
			lvwDisabledItems.ListViewItemSorter = ListViewSorter;

			// A null EventArgs marks this first call, so only the texts are set, not the language
			// switch or the tab refresh.
			SetDefaultTexts(null, null);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Relabels every control from the current strings. When raised by Frame.CultureChanged it
		/// also switches the component's language and reruns the selected tab's setup, so list
		/// contents and group names follow the new culture.
		/// </summary>
		private void SetDefaultTexts(object sender, EventArgs e)
		{
			folderBrowserDialog1.Description = strings.FolderBrowseDescription;
			btnQuickRepair.Text = strings.QuickRepair;
			btnRepairWithInstaller.Text = strings.RepairWithInstaller;
			btnCorrect.Text = strings.Correct;
			ckbRepairFactory.Text = strings.ckbRepairFactory;
			ckbRepairOptions.Text = strings.ckbRepairOptions;
			ckbRepairWithInstallerInclUser.Text = strings.ckbRepairWithInstallerInclUser;
			ckbCorrectDisabledElements.Text = strings.ckbCorrectDisabledElements;
			ckbCorrectAutorun.Text = strings.ckbCorrectAutorun;
			ckbCorrectDocumentRecovery.Text = strings.ckbCorrectRestoreDocuments;
			ckbCorrectAll.Text = strings.ckbCorrectAll;
			lblCorrectDescription.Text = strings.CorrectDescription;
			tabRepair.Text = strings.TabRepair;
			tabFolder.Text = strings.TabFolder;
			colFolderDescription.Text = strings.Description;
			colFolderPath.Text = strings.Folder;
			colDisabledItemID.Text = strings.ID;
			colDisabledFileName.Text = strings.FileName;
			lblTitle.Text = strings.TitleEndWithDot;
			btnFolderApply.Text = strings.Apply;
			mnuRefreshDisabledItems.Text = strings.Refresh;
			mnuRefreshFolders.Text = strings.Refresh;
			mnuFolderRemove.Text = strings.Remove;

			if(string.IsNullOrEmpty(lblFolderTitle.Text))
				lblFolderTitle.Text = null;

			if(e != null)
			{
				OfficeComponent.ChangeApplicationLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture);
				TabControl1_Selected(sender, new TabControlEventArgs(tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
			}
		}

        #endregion

		#region Events

		#region Control
		/// <summary>
		/// Initial selection of the repair tab (SelectedIndex 0) does not raise Selected, so Load
		/// populates that tab directly.
		/// </summary>
		private void OneNoteControl_Load(object sender, EventArgs e)
		{
			SetStartControls();
			Officecomponent_RunningChanged(sender, e);
		}

		#endregion

		#region Select other Tabs
		/// <summary>
		/// Copies the "all" state into each category box that has entries and locks those boxes
		/// while "all" is checked. Empty categories keep the disabled, unchecked state that
		/// GetDisabledItemList gave them.
		/// </summary>
		private void CorrectAll_CheckedChanged(object sender, EventArgs e)
		{
			if(CountOfStartupItemsItems > 0)
			{
				ckbCorrectAutorun.Checked = ckbCorrectAll.Checked;
				ckbCorrectAutorun.Enabled = !ckbCorrectAll.Checked;
			}

			if(CountOfDisabledItems > 0)
			{
				ckbCorrectDisabledElements.Checked = ckbCorrectAll.Checked;
				ckbCorrectDisabledElements.Enabled = !ckbCorrectAll.Checked;
			}

			if(CountOfDocumentRecoveryItems > 0)
			{
				ckbCorrectDocumentRecovery.Checked = ckbCorrectAll.Checked;
				ckbCorrectDocumentRecovery.Enabled = !ckbCorrectAll.Checked;
			}
		}

		/// <summary>
		/// A factory reset includes the options reset, so the options box follows it and is locked,
		/// but only when options repair is supported.
		/// </summary>
		private void RepairFactory_CheckedChanged(object sender, EventArgs e)
		{
			if(OfficeComponent.RepairSupport.Options)
			{
				ckbRepairOptions.Checked = ckbRepairFactory.Checked;
				ckbRepairOptions.Enabled = !ckbRepairFactory.Checked;
			}
		}

		/// <summary>
		/// The repair tab rebuilds both its sections, which re-reads the disabled items and
		/// re-checks every non-empty category. The folder tab reloads its list.
		/// </summary>
		private void TabControl1_Selected(object sender, TabControlEventArgs e)
		{
			if(e.TabPage == tabRepair)
			{
				SetRepairControls();
				SetCorrectControls();
			}
			else if(e.TabPage == tabFolder)
				SetFolderControls();
		}

		/// <summary>
		/// Unlike the Refresh menu entries, F5 on the tab strip does not call
		/// OfficeComponent.Reload first.
		/// </summary>
		private void TabControl1_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode != Keys.F5) return;

			if(tabControl1.SelectedTab == tabRepair)
				GetDisabledItemList();
			else if(tabControl1.SelectedTab == tabFolder)
				SetFolderControls();
		}

		/// <summary>
		/// Reload runs first so the counts and lists reflect the component's current state.
		/// </summary>
		private void RefreshDisabledItems_Click(object sender, EventArgs e)
		{
			OfficeComponent.Reload();
			GetDisabledItemList();
		}

		private void RefreshFolders_Click(object sender, EventArgs e)
		{
			OfficeComponent.Reload();
			SetFolderControls();
		}
		#endregion

		#region Repair, correct
		/// <summary>
		/// Wired to Click, which a CheckBox raises after toggling Checked. By then
		/// RepairFactory_CheckedChanged has already updated the options box.
		/// </summary>
		private void RepairCheckboxes_Click(object sender, EventArgs e)
		{
			btnQuickRepair.Enabled = ckbRepairFactory.Checked || ckbRepairOptions.Checked;
		}

		private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
		{
			btnCorrect.Enabled = ckbCorrectAll.Checked || ckbCorrectAutorun.Checked || ckbCorrectDisabledElements.Checked || ckbCorrectDocumentRecovery.Checked;
		}
		#endregion

		#region Buttons
		private void SetStartControls()
		{
			SetRepairControls();
			SetCorrectControls();
		}

		/// <summary>
		/// Unsupported repair modes leave their checkboxes disabled, and the installer-repair
		/// controls are hidden outright.
		/// </summary>
		private void SetRepairControls()
		{
			ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
			ckbRepairOptions.Enabled = OfficeComponent.RepairSupport.Options;
			btnRepairWithInstaller.Visible = OfficeComponent.Supports.RepairWithInstaller;
			ckbRepairWithInstallerInclUser.Visible = OfficeComponent.Supports.RepairWithInstaller;
			divider1.Visible = OfficeComponent.Supports.RepairWithInstaller;
		}

		/// <summary>
		/// When correcting is unsupported, the whole section is hidden and the list is not filled.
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

			if(!OfficeComponent.Supports.CorrectingDisabledItems)
				return;

			GetDisabledItemList();
		}

		/// <summary>
		/// Each category box is enabled and pre-checked exactly when it has entries. Changing
		/// Checked raises CorrectCheckboxes_CheckedChanged, so btnCorrect follows.
		/// </summary>
		private void GetDisabledItemList()
		{
			ckbCorrectDisabledElements.Enabled = ckbCorrectDisabledElements.Checked = CountOfDisabledItems > 0;
			ckbCorrectDocumentRecovery.Enabled = ckbCorrectDocumentRecovery.Checked = CountOfDocumentRecoveryItems > 0;
			ckbCorrectAutorun.Enabled = ckbCorrectAutorun.Checked = CountOfStartupItemsItems > 0;

			string sDisabledItemFound = strings.DisabledItemFound;
			// The singular text is used only for exactly one item: 0 gives "0" plus the plural, 1
			// gives the singular, 3 gives the plural.
			if(SumOfDisabledItems == 0 || SumOfDisabledItems > 1)
				sDisabledItemFound = strings.DisabledItemsFound;
			lblDisabledItemsCount.Text = $"{SumOfDisabledItems} {sDisabledItemFound}";

			lvwDisabledItems.Items.Clear();
			// With no entries the list stays empty and "all" is disabled.
			if(SumOfDisabledItems > 0)
			{
				lblDisabledItemsCount.ForeColor = System.Drawing.Color.Red;
				AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas, strings.ckbCorrectDisabledElements);
				AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas, strings.ckbCorrectRestoreDocuments);
				AddDisabledListView((OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas, strings.ckbCorrectAutorun);
			}
			else
				ckbCorrectAll.Enabled = false;
		}

		/// <summary>
		/// Skips null entries. Each row keeps its ItemData in Tag, and rows join the group named by
		/// groupName.
		/// </summary>
		private void AddDisabledListView(ItemData[] itms, string groupName)
		{
			foreach(var itg in itms)
			{
				if(itg == null)
					continue;

				var lvi = new ListViewItem();
				lvi.Tag = itg;
				lvi.Text = itg.ID;
				lvi.SubItems.Add(itg.FileName);
				lvi.Group = GetListviewGroup(lvwDisabledItems, groupName);
				lvwDisabledItems.Items.Add(lvi);
			}
		}

		/// <summary>
		/// The list is cleared before refilling. EnableFolderControls(false) then disables the path
		/// box and browse button and clears the editors whatever DefaultPathConfig says, so they
		/// stay off until a row is selected.
		/// </summary>
		private void SetFolderControls()
		{
			lvwDefaultFolders.Items.Clear();
			lvwDefaultFolders.Enabled = OfficeComponent.Supports.DefaultPathConfig;
			btnFolderChange.Enabled = OfficeComponent.Supports.DefaultPathConfig;
			txtFolderPath.Enabled = OfficeComponent.Supports.DefaultPathConfig;
			EnableFolderControls(false);

			if(!OfficeComponent.Supports.DefaultPathConfig)
				return;

			foreach(var folder in (OfficeComponent as IFolderSupport).Folders)
			{
				if(folder == null)
					continue;
				var lvi = new ListViewItem();
				lvi.Text = folder.Title;
				lvi.Tag = folder;
				lvi.SubItems.Add(folder.FolderPath);
				lvwDefaultFolders.Items.Add(lvi);
			}
		}
		#endregion

		#region Apply Repair
		/// <summary>
		/// Unchecking factory afterwards raises RepairFactory_CheckedChanged, which unchecks and
		/// unlocks the options box when options repair is supported.
		/// </summary>
		private void QuickRepair_Click(object sender, EventArgs e)
		{
			var opt = new RepairOptions();
			opt.FactorySettings = ckbRepairFactory.Checked;
			opt.Options = ckbRepairOptions.Checked;
			QuickRepair(opt);
			ckbRepairFactory.Checked = false;
		}

		private void RepairWithInstaller_Click(object sender, EventArgs e)
		{
			RepairWithInstaller(ckbRepairWithInstallerInclUser.Checked);
		}

		/// <summary>
		/// The flags are written onto the shared DisabledItems object so CorrectionDisabledItems
		/// knows which categories to process.
		/// </summary>
		private void Correct_Click(object sender, EventArgs e)
		{
			(OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItems = ckbCorrectDisabledElements.Checked;
			(OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecovery = ckbCorrectDocumentRecovery.Checked;
			(OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItems = ckbCorrectAutorun.Checked;
			CorrectionDisabledItems((OfficeComponent as IDisabledElementsSupport).DisabledItems);
			// SetCorrectControls re-lists and re-checks any categories that still have entries.
			// The boxes are cleared only after it, so nothing stays pre-selected after a
			// correction.
			SetCorrectControls();
			ckbCorrectAll.Checked = false;
			ckbCorrectAutorun.Checked = false;
			ckbCorrectDisabledElements.Checked = false;
			ckbCorrectDocumentRecovery.Checked = false;
		}
		#endregion

		#region Change Folder
		/// <summary>
		/// Without a selection the editors are cleared and disabled. Otherwise they show the
		/// selected row's Folder, taken from its Tag.
		/// </summary>
		private void DefaultFolders_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(lvwDefaultFolders.SelectedItems.Count < 1)
			{
				EnableFolderControls(false);
				return;
			}
			EnableFolderControls(true);
            var ps = lvwDefaultFolders.SelectedItems[0].Tag as Folder;
			lblFolderTitle.Text = ps.Title;
            txtFolderPath.Text = ps.FolderPath;
		}

		/// <summary>
		/// Also wired to double-clicks on the list. The current text is passed to FolderBrowse,
		/// whose result replaces the text.
		/// </summary>
		private void FolderChange_Click(object sender, EventArgs e)
		{
			txtFolderPath.Text = FolderBrowse(txtFolderPath.Text);
		}

		/// <summary>
		/// The TextBox itself is passed on. The list is rebuilt afterwards, which clears the
		/// selection and the editors.
		/// </summary>
		private void FolderApply_Click(object sender, EventArgs e)
		{
			if(lvwDefaultFolders.SelectedItems.Count < 1)
			{
				EnableFolderControls(false);
				return;
			}
			EnableFolderControls(true);
			ChangeStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Folder, txtFolderPath);
			SetFolderControls();
		}

		/// <summary>
		/// Disabling also clears the path and title, but enabling keeps them so the selection
		/// handler can fill them in.
		/// </summary>
		private void EnableFolderControls(bool enable)
		{
			if(!enable)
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
        /// The list is rebuilt only when RemoveStandardFolder returns true.
        /// </summary>
        private void FolderRemove_Click(object sender, EventArgs e)
        {
            if(lvwDefaultFolders.SelectedItems.Count < 1)
                return;
		    if(RemoveStandardFolder(lvwDefaultFolders.SelectedItems[0].Tag as Folder))
		        SetFolderControls();
        }
		#endregion

		#region listview
		/// <summary>
		/// Only delegates to the base implementation.
		/// </summary>
		public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			base.GeneralListView_ColumnClick(sender, e);
		}
		#endregion

		#endregion
    }
}
