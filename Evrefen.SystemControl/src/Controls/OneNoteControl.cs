namespace Evrefen.SystemControl.Controls
{
	#region  *** Using ***

	using System;
	using System.Windows.Forms;
	using Evrefen.Controls;
	using Evrefen.Office;

	#endregion

	/// <summary>
	/// Control for repairing and configuring OneNote.
	/// </summary>
	public partial class OneNoteControl : OfficeBaseControl
	{
		#region Construction

		/// <summary> 
		/// Initializes a new instance of the <see cref="OneNoteControl"/> class.
		/// </summary>
		/// <param name="frame">The frame.</param>
		public OneNoteControl(IFrame frame)
			: base(frame, OfficeProducts.OneNote)
		{
			// Culture and scheme handlers are static or frame-level subscriptions holding this
			// control; nothing shown unsubscribes them, so they outlive disposal unless the base
			// class detaches them.
			Frame.CultureChanged += new EventHandler(SetDefaultTexts);
			Evrefen.Controls.Forms.Themes.ThemeManager.SchemeChanged += new EventHandler(ThemeManager_SchemeChanged);

			// Controls exist only after InitializeComponent, so the sorters and SetDefaultTexts
			// must follow it; moving them above would dereference null fields.
			InitializeComponent();
			lvwDefaultFolders.ListViewItemSorter = this.ListViewSorter;
			lvwDisabledItems.ListViewItemSorter = this.ListViewSorter;
			// Passing null for e skips the language switch and tab refresh at the end of
			// SetDefaultTexts, which need OfficeComponent state not yet loaded at construction.
			SetDefaultTexts(null, null);
		}

		#endregion

		#region Private members
		#region Eventhandling ***
		#region SetDefaultTexts (Method)
		/// <summary>
		/// Sets the default texts.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void SetDefaultTexts(object sender, EventArgs e)
		{
			this.folderBrowserDialog1.Description = Evrefen.SystemControl.Resources.strings.FolderBrowseDescription;
			this.btnQuickRepair.Text = Evrefen.SystemControl.Resources.strings.QuickRepair;
			this.btnRepairWithInstaller.Text = Evrefen.SystemControl.Resources.strings.RepairWithInstaller;
			this.btnCorrect.Text = Evrefen.SystemControl.Resources.strings.Correct;
			this.ckbRepairFactory.Text = Evrefen.SystemControl.Resources.strings.ckbRepairFactory;
			this.ckbRepairOptions.Text = Evrefen.SystemControl.Resources.strings.ckbRepairOptions;
			this.ckbRepairWithInstallerInclUser.Text = Evrefen.SystemControl.Resources.strings.ckbRepairWithInstallerInclUser;
			this.ckbCorrectDisabledElements.Text = Evrefen.SystemControl.Resources.strings.ckbCorrectDisabledElements;
			this.ckbCorrectAutorun.Text = Evrefen.SystemControl.Resources.strings.ckbCorrectAutorun;
			this.ckbCorrectDocumentRecovery.Text = Evrefen.SystemControl.Resources.strings.ckbCorrectRestoreDocuments;
			this.ckbCorrectAll.Text = Evrefen.SystemControl.Resources.strings.ckbCorrectAll;
			this.lblCorrectDescription.Text = Evrefen.SystemControl.Resources.strings.CorrectDescription;
			this.tabRepair.Text = Evrefen.SystemControl.Resources.strings.TabRepair;
			this.tabFolder.Text = Evrefen.SystemControl.Resources.strings.TabFolder;

			this.colFolderDescription.Text = Evrefen.SystemControl.Resources.strings.Description;
			this.colFolderPath.Text = Evrefen.SystemControl.Resources.strings.Folder;
			this.colDisabledItemID.Text = Evrefen.SystemControl.Resources.strings.ID;
			this.colDisabledFileName.Text = Evrefen.SystemControl.Resources.strings.FileName;

			this.lblTitle.Text = Evrefen.SystemControl.Resources.strings.TitleEndWithDot;
			this.btnFolderApply.Text = Evrefen.SystemControl.Resources.strings.Apply;

			this.mnuRefreshDisabledItems.Text = Evrefen.SystemControl.Resources.strings.Refresh;
			this.mnuRefreshFolders.Text = Evrefen.SystemControl.Resources.strings.Refresh;
			this.mnuFolderRemove.Text = Evrefen.SystemControl.Resources.strings.Remove;

			// Clears an empty title label to null so an empty text and a null text look the same
			// to later checks.
			if (string.IsNullOrEmpty(this.lblFolderTitle.Text))
				this.lblFolderTitle.Text = null;

			// Only a real CultureChanged event carries non-null args; then the component's
			// language follows the UI culture and the visible tab is rebuilt so its texts and
			// counts are re-read in the new language.
			if (e != null)
			{
				OfficeComponent.ChangeApplicationLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture);
				// Re-runs the Selected handler by hand because changing language does not change
				// the tab, so no Selected event would fire.
				TabControl1_Selected(sender, new TabControlEventArgs(this.tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
			}
		}
		#endregion
		#region OneNoteControl_Load (Method)
		/// <summary>
		/// Called when [load].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void OneNoteControl_Load(object sender, EventArgs e)
		{
			// Load order matters: controls are set from the component first, then the running
			// state is applied, then theme colors, so the later steps can override enablement and
			// colors set earlier.
			SetStartControls();
			Officecomponent_RunningChanged(sender, e);
			ThemeManager_SchemeChanged(sender, e);
		}
		#endregion
		#region ThemeManager_SchemeChanged (Method)
		/// <summary>
		/// Called when [scheme changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void ThemeManager_SchemeChanged(object sender, EventArgs e)
		{
			this.BackColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.ClientBackColor;
			// The border panel copies the control's back color so it blends with the themed client
			// area instead of its designer WhiteSmoke.
			this.borderPanel1.BackColor = BackColor;
		}
		#endregion
		#region CorrectAll_CheckedChanged (Method)
		/// <summary>
		/// Correcting all changes.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void CorrectAll_CheckedChanged(object sender, EventArgs e)
		{
			// Each category is only forced when it has items; a category with zero items stays
			// unchecked and disabled, as GetDisabledItemList left it, even when "all" is ticked.
			if (this.CountOfStartupItemsItems > 0)
			{
				this.ckbCorrectAutorun.Checked = ckbCorrectAll.Checked;
				// While "all" is ticked the single boxes are locked, so the user cannot untick one
				// and leave "all" contradicting it.
				this.ckbCorrectAutorun.Enabled = !ckbCorrectAll.Checked;
			}

			if (this.CountOfDisabledItems > 0)
			{
				this.ckbCorrectDisabledElements.Checked = ckbCorrectAll.Checked;
				this.ckbCorrectDisabledElements.Enabled = !ckbCorrectAll.Checked;
			}

			if (this.CountOfDocumentRecoveryItems > 0)
			{
				this.ckbCorrectDocumentRecovery.Checked = ckbCorrectAll.Checked;
				this.ckbCorrectDocumentRecovery.Enabled = !ckbCorrectAll.Checked;
			}
		}
		#endregion
		#region RepairFactory_CheckedChanged (Method)
		/// <summary>
		/// Repairing option changes.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void RepairFactory_CheckedChanged(object sender, EventArgs e)
		{
			// Factory reset includes the options reset, so the options box is ticked and locked
			// with it, but only when the component supports options repair; otherwise its disabled
			// state from SetRepairControls stays.
			if (OfficeComponent.RepairSupport.Options)
			{
				this.ckbRepairOptions.Checked = ckbRepairFactory.Checked;
				this.ckbRepairOptions.Enabled = !ckbRepairFactory.Checked;
			}
		}
		#endregion
		#region TabControl1_Selected (Method)
		/// <summary>
		/// Called when [tab selected].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="TabControlEventArgs"/> instance containing the event data.</param>
		private void TabControl1_Selected(object sender, TabControlEventArgs e)
		{
			if (e.TabPage == tabRepair)
			{
				SetRepairControls();
				SetCorrectControls();
			}
			else if (e.TabPage == tabFolder)
			{
				SetFolderControls();
			}
		}
		#endregion
		#region TabControl1_KeyDown (Method)
		/// <summary>
		/// Handles the KeyDown event of the tabControl1 control.
		/// </summary>
		/// <param name="sender">The source of thze event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
		private void TabControl1_KeyDown(object sender, KeyEventArgs e)
		{
			// F5 refreshes only from the data already loaded; unlike the context menu it does not
			// call OfficeComponent.Reload first.
			if (e.KeyCode != Keys.F5)
				return;

			if (tabControl1.SelectedTab == tabRepair)
				GetDisabledItemList();
			else if (tabControl1.SelectedTab == tabFolder)
				SetFolderControls();
		}
		#endregion
		#region RefreshDisabledItems_Click (Method)
		/// <summary>
		/// Handles the Click event of the RefreshDisabledItems control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void RefreshDisabledItems_Click(object sender, EventArgs e)
		{
			OfficeComponent.Reload();
			GetDisabledItemList();
		}

		void RefreshFolders_Click(object sender, EventArgs e)
		{
			OfficeComponent.Reload();
			SetFolderControls();
		}
		#endregion
		#region RepairCheckboxes_Click (Method)
		/// <summary>
		/// Handles the Click event of the RepairCheckboxes control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void RepairCheckboxes_Click(object sender, EventArgs e)
		{
			// Quick repair needs at least one of the two reset boxes; hooked to Click rather than
			// CheckedChanged, so programmatic checks such as the reset after a repair do not
			// update the button.
			this.btnQuickRepair.Enabled = (this.ckbRepairFactory.Checked || this.ckbRepairOptions.Checked);
		}
		#endregion
		#region CorrectCheckboxes_CheckedChanged (Method)
		/// <summary>
		/// Handles the CheckedChanged event of the CorrectCheckboxes control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void CorrectCheckboxes_CheckedChanged(object sender, EventArgs e)
		{
			// Also fired from ckbCorrectAll.Click, so the button follows both user clicks on "all"
			// and every CheckedChanged of the single boxes.
			this.btnCorrect.Enabled = (this.ckbCorrectAll.Checked || this.ckbCorrectAutorun.Checked
										|| this.ckbCorrectDisabledElements.Checked || this.ckbCorrectDocumentRecovery.Checked);
		}
		#endregion
		#endregion
		#region SetControls ***
		#region SetStartControls (Method)
		/// <summary>
		/// Sets the controls to default settings.
		/// </summary>
		private void SetStartControls()
		{
			SetRepairControls();
			SetCorrectControls();
		}
		#endregion
		#region SetRepairControls (Method)
		/// <summary>
		/// Setz the repair controls.
		/// </summary>
		private void SetRepairControls()
		{
			this.ckbRepairFactory.Enabled = OfficeComponent.RepairSupport.FactorySettings;
			this.ckbRepairOptions.Enabled = OfficeComponent.RepairSupport.Options;

			this.btnRepairWithInstaller.Visible = OfficeComponent.Supports.RepairWithInstaller;
			this.ckbRepairWithInstallerInclUser.Visible = OfficeComponent.Supports.RepairWithInstaller;
			this.divider1.Visible = OfficeComponent.Supports.RepairWithInstaller;
		}
		#endregion
		#region SetCorrectControls (Method)
		/// <summary>
		/// Sets the correct controls.
		/// </summary>
		private void SetCorrectControls()
		{
			this.ckbCorrectAll.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
			this.btnCorrect.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
			this.ckbCorrectDisabledElements.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
			this.ckbCorrectDocumentRecovery.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
			this.ckbCorrectAutorun.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
			this.lvwDisabledItems.Visible = OfficeComponent.Supports.CorrectingDisabledItems;
			this.lblCorrectDescription.Visible = OfficeComponent.Supports.CorrectingDisabledItems;

			// Visibility is set before this exit so an unsupported component hides the whole
			// correction block rather than showing stale counts.
			if (!OfficeComponent.Supports.CorrectingDisabledItems)
				return;

			GetDisabledItemList();
		}

		/// <summary>
		/// Gets the disabled item list.
		/// </summary>
		private void GetDisabledItemList()
		{
			// Each box is enabled and checked exactly when its category has items, so a refresh
			// discards the user's earlier choices.
			this.ckbCorrectDisabledElements.Enabled = this.ckbCorrectDisabledElements.Checked = (CountOfDisabledItems > 0);
			this.ckbCorrectDocumentRecovery.Enabled = this.ckbCorrectDocumentRecovery.Checked = (CountOfDocumentRecoveryItems > 0);
			this.ckbCorrectAutorun.Enabled = this.ckbCorrectAutorun.Checked = (CountOfStartupItemsItems > 0);

			string itemsFound = Evrefen.SystemControl.Resources.strings.DisabledItemFound;
			// Plural wording is used for zero and for more than one, singular only for exactly
			// one, e.g. "0 items", "1 item", "3 items".
			if ((SumOfDisabledItems == 0) || (SumOfDisabledItems > 1))
				itemsFound = Evrefen.SystemControl.Resources.strings.DisabledItemsFound;

			this.lblDisabledItemsCount.Text = string.Format("{0} {1}", SumOfDisabledItems, itemsFound);
			this.lvwDisabledItems.Items.Clear();
			if (SumOfDisabledItems > 0)
			{
				this.lblDisabledItemsCount.ForeColor = System.Drawing.Color.Red;
				// Each category goes into its own ListView group, named by the same resource
				// string as its checkbox, so list and checkboxes match.
				AddDisabledListView(((OfficeComponent as Evrefen.Office.IDisabledElementsSupport).DisabledItems.DisabledItemsDatas), Evrefen.SystemControl.Resources.strings.ckbCorrectDisabledElements);
				AddDisabledListView(((OfficeComponent as Evrefen.Office.IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas), Evrefen.SystemControl.Resources.strings.ckbCorrectRestoreDocuments);
				AddDisabledListView(((OfficeComponent as Evrefen.Office.IDisabledElementsSupport).DisabledItems.StartupItemsDatas), Evrefen.SystemControl.Resources.strings.ckbCorrectAutorun);
			}
			else
			{
				// With nothing to correct, "all" is disabled; it is not re-enabled here when items
				// appear later.
				this.ckbCorrectAll.Enabled = false;
			}
		}

		/// <summary>
		/// Adds to the disabled ListView.
		/// </summary>
		/// <param name="itms">The itms.</param>
		/// <param name="groupName">Name of the group.</param>
		private void AddDisabledListView(Evrefen.Office.Data.DisabledElements.ItemData[] itms, string groupName)
		{
			System.Windows.Forms.ListViewItem lv = null;

			foreach (Evrefen.Office.Data.DisabledElements.ItemData item in itms)
			{
				// Null entries in the data arrays are skipped rather than shown as empty rows.
				if (item != null)
				{
					lv = new System.Windows.Forms.ListViewItem();
					lv.Tag = item;
					lv.Text = item.ID;
					lv.SubItems.Add(item.FileName);
					lv.Group = GetListViewGroup(this.lvwDisabledItems, groupName);
					this.lvwDisabledItems.Items.Add(lv);
				}
			}
		}
		#endregion
		#region SetFolderControls (Method)
		/// <summary>
		/// Sets the folder controls.
		/// </summary>
		private void SetFolderControls()
		{
			// The list is cleared and the edit fields emptied before the support check, so an
			// unsupported component leaves an empty, disabled folder tab.
			this.lvwDefaultFolders.Items.Clear();
			this.lvwDefaultFolders.Enabled = OfficeComponent.Supports.DefaultPathConfig;
			this.btnFolderChange.Enabled = OfficeComponent.Supports.DefaultPathConfig;
			this.txtFolderPath.Enabled = OfficeComponent.Supports.DefaultPathConfig;
			// Disabled until a row is selected, since apply and remove act on the first selected
			// item.
			EnableFolderControls(false);
			if (!OfficeComponent.Supports.DefaultPathConfig)
				return;

			System.Windows.Forms.ListViewItem lv = null;
			foreach (Evrefen.Office.Data.Folder folder in (OfficeComponent as Evrefen.Office.IFolderSupport).Folders)
			{
				if (folder != null)
				{
					lv = new System.Windows.Forms.ListViewItem();
					lv.Text = folder.Title;
					lv.Tag = folder;
					lv.SubItems.Add(folder.FolderPath);
					this.lvwDefaultFolders.Items.Add(lv);
				}
			}
		}
		#endregion
		#endregion
		#region Functions ***
		#region QuickRepaire_Click (Method)
		/// <summary>
		/// Quicks the repair_ click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void QuickRepair_Click(object sender, EventArgs e)
		{
			Evrefen.Office.RepairOptions options = new RepairOptions();
			options.FactorySettings = this.ckbRepairFactory.Checked;
			options.Options = this.ckbRepairOptions.Checked;
			QuickRepair(options);
			// Only the factory box is cleared; through RepairFactory_CheckedChanged this also
			// unticks and unlocks the options box when options are supported.
			this.ckbRepairFactory.Checked = false;
		}
		#endregion
		#region RepairWithInstaller_Click (Method)
		/// <summary>
		/// Repairs the with installer_ click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void RepairWithInstaller_Click(object sender, EventArgs e)
		{
			RepairWithInstaller(this.ckbRepairWithInstallerInclUser.Checked);
		}
		#endregion
		#region CorrectionDisabled_Click (Method)
		/// <summary>
		/// Called when [correct_ click].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Correct_Click(object sender, EventArgs e)
		{
			(OfficeComponent as Evrefen.Office.IDisabledElementsSupport).DisabledItems.DisabledItems = this.ckbCorrectDisabledElements.Checked;
			(OfficeComponent as Evrefen.Office.IDisabledElementsSupport).DisabledItems.DocumentRecovery = this.ckbCorrectDocumentRecovery.Checked;
			(OfficeComponent as Evrefen.Office.IDisabledElementsSupport).DisabledItems.StartupItems = this.ckbCorrectAutorun.Checked;
			// The three flags are set on the shared DisabledItems object before the call, which is
			// the only way the chosen categories reach CorrectionDisabledItems.
			CorrectionDisabledItems((OfficeComponent as Evrefen.Office.IDisabledElementsSupport).DisabledItems);
			// The list is rebuilt after correcting, which re-checks boxes for categories still
			// holding items; the lines below then clear all ticks anyway.
			SetCorrectControls();
			this.ckbCorrectAll.Checked = false;
			this.ckbCorrectAutorun.Checked = false;
			this.ckbCorrectDisabledElements.Checked = false;
			this.ckbCorrectDocumentRecovery.Checked = false;
		}
		#endregion
		#region DefaultFolders_SelectedIndexChanged (Method)
		/// <summary>
		/// Handles the SelectedIndexChanged event of the DefaultFolders control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void DefaultFolders_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Deselection also raises this event, with no selected item; the path and title fields
			// are emptied then.
			if (this.lvwDefaultFolders.SelectedItems.Count < 1)
			{
				EnableFolderControls(false);
				return;
			}
			EnableFolderControls(true);
			Evrefen.Office.Data.Folder folder = (this.lvwDefaultFolders.SelectedItems[0].Tag as Evrefen.Office.Data.Folder);
			this.lblFolderTitle.Text = folder.Title;
			this.txtFolderPath.Text = folder.FolderPath;
		}
		#endregion
		#region FolderChange_Click (Method)
		/// <summary>
		/// Handles the Click event of the FolderChange control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void FolderChange_Click(object sender, EventArgs e)
		{
			string folderPath;
			// The current text seeds the dialog; the box keeps its text when the dialog is
			// cancelled.
			if (FolderBrowse(this.txtFolderPath.Text, out folderPath) == DialogResult.OK)
				this.txtFolderPath.Text = folderPath;
		}
		#endregion

		#region FolderApply_Click (Method)
		/// <summary>
		/// Handles the Click event of the FolderApply control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void FolderApply_Click(object sender, EventArgs e)
		{
			if (this.lvwDefaultFolders.SelectedItems.Count < 1)
			{
				EnableFolderControls(false);
				return;
			}
			EnableFolderControls(true);
			// The text box itself, not its text, is passed on.
			ChangeStandardFolder((this.lvwDefaultFolders.SelectedItems[0].Tag as Evrefen.Office.Data.Folder), this.txtFolderPath);
			// The list is reloaded after the change, which clears the selection and disables the
			// edit fields again.
			SetFolderControls();
		}
		#endregion

		#region EnableFolderControls (Method)
		/// <summary>
		/// Enables the folder controls.
		/// </summary>
		/// <param name="enable">if set to <c>true</c> [enable].</param>
		private void EnableFolderControls(bool enable)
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
		#endregion
		#region FolderRemove_Click (Method)
		/// <summary>
		/// Handles the Click event of the FolderRemove control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void FolderRemove_Click(object sender, EventArgs e)
		{
			if (this.lvwDefaultFolders.SelectedItems.Count < 1)
				return;

			// The list is only reloaded when the removal reports success, so a failed removal
			// keeps the row and its selection.
			if (RemoveStandardFolder((this.lvwDefaultFolders.SelectedItems[0].Tag as Evrefen.Office.Data.Folder)))
				SetFolderControls();
		}
		#endregion
		#endregion
		#endregion

		#region Protected
		#region GeneralListView_ColumnClick (Method)
		/// <summary>
		/// Handles the ColumnClick base on the event of the ListView controls.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.ColumnClickEventArgs"/> instance containing the event data.</param>
		public override void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// The override only forwards to the base sorter; it exists so the designer can bind
			// both list views' ColumnClick to a member of this class.
			base.GeneralListView_ColumnClick(sender, e);
		}
		#endregion
		#endregion
	}
}
