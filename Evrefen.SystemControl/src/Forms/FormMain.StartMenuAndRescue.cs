/*
 * Sets the localized captions and tooltips of the main window's ribbon, menus and panels, and
 * handles events from its popups and child controls. The start-button popup (StartButtonForm) and
 * the registry rescue popup (RescueForm) each have a ribbon button whose IsPressed flag tracks
 * whether the popup is open. The handlers here hide the popup, reset that flag, and then either
 * place a control in the client area or start a program. Shared fields such as
 * _doNotLookForUpdates and _supportOutlookExtFunctions are set here and read by other parts of
 * FormMain. An Outlook control reports which of its sub-menu items apply, and a timer brings up
 * the trial banner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Web.Services.Protocols;

using Evrefen.Common;
using Evrefen.Registry;
using Evrefen.Registry.Data;
using Evrefen.Tweak;
using Evrefen.SysBackup;
using Evrefen.Office;
using Evrefen.SystemControl.Resources;
using Evrefen.SystemControl.Controls;
using Evrefen.TaskScheduler;
using Evrefen.Controls.Ribbon;
using Evrefen.Controls.Forms;
using Evrefen.FileSystem;
using Evrefen.RAMDefrag;
using Evrefen.SystemControl.Forms;
using Evrefen.ObserverLib;
using Evrefen.Lima;

namespace Evrefen.SystemControl.Forms
{
	public partial class FormMain : FormGlass
	{
		/// <summary>
		/// Has an event-handler signature so it can be wired to an event. Every value is read from
		/// the strings resource when this runs, so running it again picks up whatever that lookup
		/// returns at that moment.
		/// </summary>
		private void SetDefaultTexts(object sender, EventArgs e)
		{
			//TABS  ---------------------------------

			rbtTabPerformance.Text = strings.Main;
			rbtTabWindowsConfig.Text = strings.TabMaintenance;
			rbtTabOffice.Text = strings.TabOffice;
			rbtTabAdditional.Text = strings.TabOther;
			rbtTabService.Text = strings.Service;

			// GROUPS -------------------------------

			rbgWindowsConfigFunctions.Text = strings.WindowsConfigFunctions;
			rbgPerformanceFunctions.Text = strings.PerformanceFunctions;
			rbgAdditionalFunctions.Text = strings.AdditionalFunctions;
			rbgOfficeFunctions.Text = strings.FunctionOffice;
			rbgOutlookFunctions.Text = strings.RibbonGroupFunction;
			rbgService.Text = strings.Service;

			//RIBBON BUTTONS -------------------------

			OneClickOptimizerRibbonButton.Text = strings.OneClickOptimizer;
			OneClickOptimizerRibbonButton.ToolTipExtender.ToolTipTitle = strings.OneClickOptimizer;
			OneClickOptimizerRibbonButton.ToolTipExtender.ToolTipText = strings.OneClickOptimizerDescription;

			rbbRegistryAnalyse.Text = strings.Analysis;
			rbbRegistryAnalyse.ToolTipExtender.ToolTipTitle = strings.Analysis;
			rbbRegistryAnalyse.ToolTipExtender.ToolTipText = strings.AnalysisDescription;

			rbbRegistryDefrag.Text = strings.Defrag;
			rbbRegistryDefrag.ToolTipExtender.ToolTipTitle = strings.Defrag;
			rbbRegistryDefrag.ToolTipExtender.ToolTipText = strings.DefragDescription;

			rbbRegistryEditor.Text = strings.Editor;
			rbbRegistryEditor.ToolTipExtender.ToolTipTitle = strings.Editor;
			rbbRegistryEditor.ToolTipExtender.ToolTipText = strings.EditorDescription;

			rbbAutoStart.Text = strings.Autostart;
			rbbAutoStart.ToolTipExtender.ToolTipTitle = strings.Autostart;
			rbbAutoStart.ToolTipExtender.ToolTipText = strings.AutostartDescription;

			WMIDefragButton.Text = strings.WMIDefrag;
			WMIDefragButton.ToolTipExtender.ToolTipTitle = strings.WMIDefrag;
			WMIDefragButton.ToolTipExtender.ToolTipText = strings.WMIDefragDescription;

			rbbRegistryRescue.Text = strings.Rescue;
			rbbRegistryRescue.ToolTipExtender.ToolTipTitle = strings.Rescue;
			rbbRegistryRescue.ToolTipExtender.ToolTipText = strings.RescueDescription;

			rbbScheduler.Text = strings.Scheduler;
			rbbScheduler.ToolTipExtender.ToolTipTitle = strings.Scheduler;
			rbbScheduler.ToolTipExtender.ToolTipText = strings.TaskSchedulerRegistryDescription;

			// The Wizard text is a format string, and the application display name is inserted at
			// its placeholder. The same result is used for the caption and the tooltip title.
			rbbOfficeWizard.Text = string.Format(strings.Wizard, Frame.AppSettings.AppDisplayName);
			rbbOfficeWizard.ToolTipExtender.ToolTipTitle = string.Format(strings.Wizard, Frame.AppSettings.AppDisplayName);
			rbbOfficeWizard.ToolTipExtender.ToolTipText = strings.OfficeWizardDescription;

			rbbOutlook.Text = strings.Outlook;
			rbbOutlook.ToolTipExtender.ToolTipTitle = strings.Outlook;
			rbbOutlook.ToolTipExtender.ToolTipText = strings.OutlookDescription;

			rbbWord.Text = strings.Word;
			rbbWord.ToolTipExtender.ToolTipTitle = strings.Word;
			rbbWord.ToolTipExtender.ToolTipText = strings.WordDescription;

			rbbExcel.Text = strings.Excel;
			rbbExcel.ToolTipExtender.ToolTipTitle = strings.Excel;
			rbbExcel.ToolTipExtender.ToolTipText = strings.ExcelDescription;

			rbbPowerpoint.Text = strings.Powerpoint;
			rbbPowerpoint.ToolTipExtender.ToolTipTitle = strings.Powerpoint;
			rbbPowerpoint.ToolTipExtender.ToolTipText = strings.PowerpointDescription;

			rbbAccess.Text = strings.Access;
			rbbAccess.ToolTipExtender.ToolTipTitle = strings.Access;
			rbbAccess.ToolTipExtender.ToolTipText = strings.AccessDescription;

			rbbOffice.Text = strings.Office;
			rbbOffice.ToolTipExtender.ToolTipTitle = strings.Office;
			rbbOffice.ToolTipExtender.ToolTipText = strings.OfficeDescription;

			rbbAdditionalOfficeProducts.Text = strings.AdditionalOfficeProducts;
			rbbAdditionalOfficeProducts.ToolTipExtender.ToolTipTitle = strings.AdditionalOfficeProducts;
			rbbAdditionalOfficeProducts.ToolTipExtender.ToolTipText = strings.AdditionalOfficeProductsDescription;

			rbbOutlookConfigure.Text = strings.Configure;
			rbbOutlookConfigure.ToolTipExtender.ToolTipTitle = strings.Configure;
			rbbOutlookConfigure.ToolTipExtender.ToolTipText = strings.ConfigureDescription;

			// The Import, Export and Remove buttons only get tooltips here; their Text is not
			// touched.
			rbbOutlookImport.ToolTipExtender.ToolTipTitle = strings.Import;
			rbbOutlookImport.ToolTipExtender.ToolTipText = strings.ImportDescription;

			rbbOutlookExport.ToolTipExtender.ToolTipTitle = strings.Export;
			rbbOutlookExport.ToolTipExtender.ToolTipText = strings.ExportDescription;

			rbbOutlookRemove.ToolTipExtender.ToolTipTitle = strings.Remove;
			rbbOutlookRemove.ToolTipExtender.ToolTipText = strings.RemoveDescription;

			mnuMinToTray.Text = strings.MinToTray;
			mnuMinToTray.ToolTipText = strings.MinToTrayTooltip;
			mnuDisableSearchDownloadPrompt.Text = strings.DisableSearchDownloadPrompt;
			mnuDisableSearchDownloadPrompt.ToolTipText = strings.DisableSearchDownloadPromptDescription;
			mnuOpenOSTRepairTool.Text = strings.StartOSTRepairTool;
			mnuOpenOSTRepairTool.ToolTipText = strings.StartOSTRepairToolDescription;
			mnuOpenPSTRepairTool.Text = strings.StartPSTRepairTool;
			mnuOpenPSTRepairTool.ToolTipText = strings.StartPSTRepairToolDescription;
			rbbOutlookBackupWizard.ToolTipExtender.ToolTipTitle = strings.OpenOutlookExport;
			rbbOutlookBackupWizard.ToolTipExtender.ToolTipText = strings.OpenOutlookExportDescription;
			rbbOutlookRestoreWizard.ToolTipExtender.ToolTipTitle = strings.OpenOutlookImport;
			rbbOutlookRestoreWizard.ToolTipExtender.ToolTipText = strings.OpenOutlookImportDescription;
			mnuColorScheme.Text = strings.ColorScheme;
			mnuColorSchemeBlack.Text = strings.Black;
			mnuColorSchemeBlue.Text = strings.Blue;
			mnuColorSchemeOrange.Text = strings.Orange;
			mnuLanguages.Text = strings.Languages;
			mnuLanguagesEnglish.Text = strings.English;
			mnuLanguagesGerman.Text = strings.German;
			mnuShowLogFile.Text = strings.ShowLogFile;
			mnuAppProtect.Text = strings.mnuAppProtect;
			mnuEnableLookForUpdates.Text = strings.LookForUpdates;
			// The day count is formatted in once, here. If DaysToDeleteRescueFiles changes later,
			// the caption stays stale until this method runs again.
			mnuDeleteRecuseFiles.Text = String.Format(strings.DeleteRescueFilesAfterDays, Frame.UserSettings.DaysToDeleteRescueFiles);

			mnuDialogs.Text = strings.SuccessDialogs;
			mnuRepairSuccess.Text = strings.SuccessRepair;
			mnuExportSuccess.Text = strings.SuccessExport;
			mnuImportSuccess.Text = strings.SuccessImport;
			mnuShowDefragSuccessMessage.Text = strings.ShowDefragSuccessMessage;
			mnuShowRegistryAnalysisDetails.Text = strings.ShowRegistryAnalysisDetails;
			mnuShowRAMDefragSuccessMessage.Text = strings.ShowRAMDefragSuccess;
			SystemObserverAutomaticallyStartToolStripMenuItem.Text = strings.SystemObserverAutomaticStart;

			mnuFrontpage.Text = strings.Frontpage;
			mnuFrontpage.ToolTipText = strings.FrontpageDescription;
			mnuInfopath.Text = strings.Infopath;
			mnuInfopath.ToolTipText = strings.InfopathDescription;
			mnuOneNote.Text = strings.OneNote;
			mnuOneNote.ToolTipText = strings.OneNoteDescription;
			mnuProject.Text = strings.Project;
			mnuProject.ToolTipText = strings.ProjectDescription;
			mnuPublisher.Text = strings.Publisher;
			mnuPublisher.ToolTipText = strings.PublisherDescription;
			mnuVisio.Text = strings.Visio;
			mnuVisio.ToolTipText = strings.VisioDescription;

			// TOP -----

			toolTip1.SetToolTip(rbiHelp, strings.HelpToolTip);
			toolTip1.SetToolTip(rbiAbout, strings.AboutThisProgram);

			// UserRights ---------

			toolTip1.SetToolTip(pnlUserRightsWarning, strings.HelpToolTip);
			toolTip1.SetToolTip(lblUserRightsWarning, strings.HelpToolTip);
			toolTip1.SetToolTip(picUserRightsWarning, strings.HelpToolTip);
			lblUserRightsWarning.Text = strings.NotEnoughRights;

			// UpdateAvailable ---------

			lblUpdateAvailableText.Text = strings.UpdateAvailable;

			//StartButtonMenuForm ------------

			btnStart.ToolTipExtender.ToolTipTitle = strings.StartButton;
			btnStart.ToolTipExtender.ToolTipText = strings.AboutStartButton;

			rbbServiceFAQ.Text = strings.Service;
			rbbServiceFAQ.ToolTipExtender.ToolTipText = strings.ServiceFAQItem;

			rbbShop.Text = strings.Shop;
			rbbShop.ToolTipExtender.ToolTipText = strings.ShopItem;

			rbbUpdate2.Text = strings.Update;
			rbbUpdate2.ToolTipExtender.ToolTipText = strings.UpdateItem;

			rbbInternet.Text = strings.Internet;
			rbbInternet.ToolTipExtender.ToolTipText = strings.InternetItem;

			// AUTOSTART -------------------------------

			rbgAutostart.Text = rbbAutoStart.Text;

			rbbAutostartAdd.Text = strings.New;
			rbbAutostartAdd.ToolTipExtender.ToolTipTitle = strings.New;
			rbbAutostartAdd.ToolTipExtender.ToolTipText = strings.AutostartNewItem;

			rbiAutostartEnable.ToolTipExtender.ToolTipTitle = strings.Enable;
			rbiAutostartEnable.ToolTipExtender.ToolTipText = strings.EnableItem;

			rbiAutostartDisable.ToolTipExtender.ToolTipTitle = strings.Disable;
			rbiAutostartDisable.ToolTipExtender.ToolTipText = strings.DisableItem;

			rbiAutostartDelete.ToolTipExtender.ToolTipTitle = strings.Delete;
			rbiAutostartDelete.ToolTipExtender.ToolTipText = strings.DeleteItem;

			// EDITOR ----------------------------------

			rbgEditor.Text = strings.Functions;

			rbbEditorAdd.Text = strings.New;
			rbbEditorAdd.ToolTipExtender.ToolTipTitle = strings.New;
			rbbEditorAdd.ToolTipExtender.ToolTipText = strings.EditorAddItem;

			// NEW FUNCTIONS -----------------------

			rbbWindowsTools.Text = strings.WindowsTools;
			rbbWindowsTools.ToolTipExtender.ToolTipTitle = strings.WindowsTools;
			rbbWindowsTools.ToolTipExtender.ToolTipText = strings.WindowsToolsDescription;

			rbbMemoryDefrag.Text = strings.MemoryOptimizer;
			rbbMemoryDefrag.ToolTipExtender.ToolTipTitle = strings.MemoryOptimizer;
			rbbMemoryDefrag.ToolTipExtender.ToolTipText = strings.MemoryOptimizerDescription;

			rbbHarddiskCleaning.Text = strings.HarddiskCleaning;
			rbbHarddiskCleaning.ToolTipExtender.ToolTipTitle = strings.HarddiskCleaning;
			rbbHarddiskCleaning.ToolTipExtender.ToolTipText = strings.HarddiskCleaningDesc;

			rbbAutomaticFolderClearing.Text = strings.AutomaticFolderClearing;
			rbbAutomaticFolderClearing.ToolTipExtender.ToolTipTitle = strings.AutomaticFolderClearing;
			rbbAutomaticFolderClearing.ToolTipExtender.ToolTipText = strings.AutomaticFolderClearingDesc;

			rbbControlPanel.Text = strings.ControlPanel;
			rbbControlPanel.ToolTipExtender.ToolTipTitle = strings.ControlPanel;
			rbbControlPanel.ToolTipExtender.ToolTipText = strings.ControlPanelDesc;

			rbbInternetExplorer.Text = strings.InternetExplorer;
			rbbInternetExplorer.ToolTipExtender.ToolTipTitle = strings.InternetExplorer;
			rbbInternetExplorer.ToolTipExtender.ToolTipText = strings.InternetExplorerDesc;

			rbbFirefox.Text = strings.Firefox;
			rbbFirefox.ToolTipExtender.ToolTipTitle = strings.Firefox;
			rbbFirefox.ToolTipExtender.ToolTipText = strings.FirefoxDesc;

			rbbBackup.Text = strings.BackupTool;
			rbbBackup.ToolTipExtender.ToolTipTitle = strings.BackupTool;
			rbbBackup.ToolTipExtender.ToolTipText = strings.BackupToolDesc;

			rbiEditorChange.ToolTipExtender.ToolTipTitle = strings.Edit;
			rbiEditorChange.ToolTipExtender.ToolTipText = strings.EditorChangeItem;

			rbiEditorDelete.ToolTipExtender.ToolTipTitle = strings.Delete;
			rbiEditorDelete.ToolTipExtender.ToolTipText = strings.EditorDeleteItem;

			// OPTIONS ---------------------------------

			lblOptions.Text = strings.Options;

			ConvertToFullversionToolStripMenuItem.Text = strings.ConvertToFullversion;

			// Fills in the remaining and the maximum trial period. TrailExpirationTimer_Tick
			// recomputes the same text before it shows the banner.
			TrailDaysLabel.Text = String.Format(strings.TrailExpiration, Frame.LicenseChecker.RemainingPeriod, Frame.LicenseChecker.MaxExpirePeriod);
		}

		/// <summary>
		/// Ends the update-check pause that AnalyseControl_AnalysisStarted began. When the sender
		/// is a DefragControl, the menu check is first synced with the stored ShowDefragSuccess
		/// setting, since that setting may have changed during the run.
		/// </summary>
		private void AnalyseControl_AnalysisFinish(object sender, EventArgs e)
		{
			if (sender is DefragControl)
				mnuShowDefragSuccessMessage.Checked = Frame.UserSettings.ShowDefragSuccess;

			_doNotLookForUpdates = false;
		}

		/// <summary>
		/// Raises the flag that other parts of FormMain read to hold off update lookups while an
		/// analysis runs.
		/// </summary>
		private void AnalyseControl_AnalysisStarted(object sender, EventArgs e)
		{
			_doNotLookForUpdates = true;
		}

		/// <summary>
		/// SubMenus is a flag combination, but the switch only matches the exact combinations
		/// listed. Any other mix, such as Export together with StartRepairPSTTool, reaches default
		/// and changes nothing. Ribbon buttons are enabled or disabled, while the repair and prompt
		/// menu items are shown or hidden. For example, Import | Remove with Value false disables
		/// Import and Remove and leaves Export as it was.
		/// </summary>
		private void OfficeControl_EnabledMenus(object sender, EnabledMenusEventArgs e)
		{
			// Null arguments are ignored, so a sender that raises the event without data changes
			// nothing.
			if (e == null)
				return;

			switch (e.SubMenus)
			{
				case SubMenu.Export:
					this.rbbOutlookExport.Enabled = e.Value;
					break;
				case SubMenu.Import:
					this.rbbOutlookImport.Enabled = e.Value;
					break;
				case SubMenu.Remove:
					this.rbbOutlookRemove.Enabled = e.Value;
					break;
				case SubMenu.Import | SubMenu.Export:
					this.rbbOutlookExport.Enabled = e.Value;
					this.rbbOutlookImport.Enabled = e.Value;
					break;
				case SubMenu.Export | SubMenu.Remove:
					this.rbbOutlookExport.Enabled = e.Value;
					this.rbbOutlookRemove.Enabled = e.Value;
					break;
				case SubMenu.Import | SubMenu.Remove:
					this.rbbOutlookImport.Enabled = e.Value;
					this.rbbOutlookRemove.Enabled = e.Value;
					break;
				case SubMenu.Import | SubMenu.Export | SubMenu.Remove:
					this.rbbOutlookExport.Enabled = e.Value;
					this.rbbOutlookImport.Enabled = e.Value;
					this.rbbOutlookRemove.Enabled = e.Value;
					break;
				case SubMenu.StartRepairPSTTool | SubMenu.StartRepairOSTTool:
					this.mnuOpenPSTRepairTool.Visible = e.Value;
					this.mnuOpenOSTRepairTool.Visible = e.Value;
					break;
				case SubMenu.StartRepairOSTTool:
					this.mnuOpenOSTRepairTool.Visible = e.Value;
					break;
				case SubMenu.StartRepairPSTTool:
					this.mnuOpenPSTRepairTool.Visible = e.Value;
					break;
				case SubMenu.DisableSearchDownloadPrompt:
					this.mnuDisableSearchDownloadPrompt.Visible = e.Value;
					break;
				// Besides showing or hiding the whole Outlook ribbon group, this stores the value
				// in _supportOutlookExtFunctions for the rest of the form.
				case SubMenu.DisableSubMenuControl:
					_supportOutlookExtFunctions = e.Value;
					this.rbgOutlookFunctions.Visible = e.Value;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Clearing IsPressed first makes btnStart_Click take its hide branch, so the popup closes
		/// and the button ends up unpressed.
		/// </summary>
		private void StartButtonForm_HideMenu(object sender, EventArgs e)
		{
			btnStart.IsPressed = false;
			this.btnStart_Click(sender, e);
		}

		/// <summary>
		/// Opens the shop page and then reuses the picture-box handler to hide the trial banner.
		/// </summary>
		private void TrailDaysLabel_Click(object sender, EventArgs e)
		{
			Processing.LoadURLinBrowser(Frame.AppSettings.CompanyShopUrl);
			TrailDaysPictureBox_Click(sender, e);
		}

		private void TrailDaysPictureBox_Click(object sender, EventArgs e)
		{
			TrailDaysPanel.Visible = false;
		}

		/// <summary>
		/// The timer is stopped first so the banner appears only once per start. The text is
		/// refreshed from the license checker before the panel is shown.
		/// </summary>
		private void TrailExpirationTimer_Tick(object sender, EventArgs e)
		{
			TrailExpirationTimer.Stop();
			TrailDaysLabel.Text = String.Format(strings.TrailExpiration, Frame.LicenseChecker.RemainingPeriod, Frame.LicenseChecker.MaxExpirePeriod);
			TrailDaysPanel.Visible = true;
		}

		#region Start menu

		/// <summary>
		/// Each start-menu action first hides the popup and clears IsPressed, so the start button
		/// no longer looks pressed once the action runs.
		/// </summary>
		private void StartButtonForm_OpenOneClickOptimizer(object sender, EventArgs e)
		{
			StartButtonForm.Hide();
			btnStart.IsPressed = false;

			Processing.ProgramStart(Frame.OneClickApplicationPath);
		}

		private void StartButtonForm_OpenObserver(object sender, EventArgs e)
		{
			StartButtonForm.Hide();
			btnStart.IsPressed = false;

			Service.Start();
		}

		#region Wizard

		/// <summary>
		/// Switches to the Office tab before putting the wizard into the client area, so the tab
		/// and the shown control match.
		/// </summary>
		private void StartButtonForm_OpenOfficeRepairWizard(object sender, EventArgs e)
		{
			StartButtonForm.Hide();
			btnStart.IsPressed = false;

			rbcMain.SelectedTab = rbtTabOffice;
			this.AddClientControl(OfficeWizardControl, rbbOfficeWizard);
		}

		#endregion

		/// <summary>
		/// The branch depends on btnStart.IsPressed at call time: pressed shows the popup,
		/// unpressed hides it. Callers that only want to close the menu set IsPressed to false
		/// before calling.
		/// </summary>
		private void btnStart_Click(object sender, EventArgs e)
		{
			if (btnStart.IsPressed)
			{
				// _startButtonForm is cleared before StartButtonForm.Show is called.
				_startButtonForm = null;

				// With no _licControl, the third argument is true for every license status except
				// LicensedFull. With a _licControl it is always false.
				if (_licControl == null)
				{
					StartButtonForm.Show(this, Frame, Frame.LicenseChecker.LicenseStatus != LicenseStatus.LicensedFull);
				}
				else
				{
					StartButtonForm.Show(this, Frame, false);
				}

				btnStart.IsPressed = true;
			}
			else
			{
				StartButtonForm.Hide();

				btnStart.IsPressed = false;
			}
		}

		/// <summary>
		/// AppShutDown runs before Close, so its work is done before the form starts closing.
		/// </summary>
		private void Exit(object sender, EventArgs e)
		{
			AppShutDown();
			Close();
		}

		#endregion

		#region ToolStrip Handling

		/// <summary>
		/// Toggles the rescue popup. When the button is not pressed, the popup is positioned and
		/// shown. Otherwise it is hidden, its reference is dropped, and the button is unpressed.
		/// </summary>
		private void rbbRegistryRescue_Click(object sender, EventArgs e)
		{
			if (!rbbRegistryRescue.IsPressed)
			{
				// Adds the form's screen X, the button's Left within its parent and the popup
				// width. The result is the X where the popup's right edge would land if it lined
				// up with the button.
				int locationRescueForm = this.Location.X + rbbRegistryRescue.Left + RescueForm.Width;

				Screen screen = Screen.FromControl(this);
				Rectangle rectDisp = screen.Bounds;
				// Bounds.Right is the right edge of the screen that holds this form, in
				// virtual-screen coordinates, so a second monitor's offset is included.
				int displayWidth = rectDisp.Right;

				Point location;
				// If that edge passes the display's right edge, the offset is moved left. For example,
				// with a 1280 display and an edge at 1500, the offset is 1280 − 1500 − 20, which
				// is −240. Otherwise the popup lines up with the button's left edge. The Y offset
				// is 62 in both cases.
				if (displayWidth < locationRescueForm)
				{
					location = new Point(displayWidth - locationRescueForm - 20, 62);
				}
				else
				{
					location = new Point(0, 62);
				}

				// The offset is relative to the button, so PointToScreen turns it into screen
				// coordinates. An X of 0 puts the popup at the button's left edge.
				RescueForm.Location = rbbRegistryRescue.PointToScreen(location);
				RescueForm.Show(this, Frame);

				rbbRegistryRescue.IsPressed = true;
			}
			else
			{
				RescueForm.Hide();
				// The reference is dropped after hiding, so the next open goes through RescueForm
				// again.
				RescueForm = null;

				rbbRegistryRescue.IsPressed = false;
			}
		}

		/// <summary>
		/// An .xml file is read as a RegKeyExList and handed to RescueControl.RestoreErrorList. Any
		/// other file is started as a process; a failure to start is traced and not rethrown.
		/// </summary>
		private void RescueForm_Restore(object sender, IOEventArgs e)
		{
			if (e != null && e.FileInfo != null)
			{
				// The extension check ignores case, so ".XML" is treated the same as ".xml".
				if ((e.FileInfo.Extension != null) &&
					(e.FileInfo.Extension.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase)))
				{
					// With the rescue button still pressed, this toggle takes the hide branch,
					// closing the popup before the list is restored.
					this.rbbRegistryRescue_Click(sender, e);
					RescueControl.RestoreErrorList(RegKeyExList.Deserialize(e.FileInfo.FullName));
				}
				else
				{
					try
					{
						ProcessStartInfo psi = new ProcessStartInfo(e.FileInfo.FullName);
						Processing.ProgramStart(psi);
					}
					catch (Exception ex)
					{
						Evrefen.Common.Trace.WriteLine(this, TraceLevel.Error, ex);
					}
				}
			}
		}

		/// <summary>
		/// Closes whichever popup raised the event, puts RescueControl in front in the client
		/// panel, and then loads the chosen file into it.
		/// </summary>
		private void RescueForm_Open(object sender, IOEventArgs e)
		{
			RegKeyExList rescueItems = null;
			RescueControl.SetHeaderText(strings.RescueHeaderText);

			if (sender is FormRescue)
			{
				// Marks the rescue button as the active menu button, then toggles it so the rescue
				// popup closes.
				this.SetPressedInMenuButton(rbbRegistryRescue);
				this.rbbRegistryRescue_Click(sender, e);
			}
			else if (sender is FormStartMenu)
			{
				// Marks the start button as active, then clears IsPressed so btnStart_Click takes
				// its hide branch.
				this.SetPressedInMenuButton(btnStart);
				btnStart.IsPressed = false;
				this.btnStart_Click(sender, e);
			}

			// The control is added only when it is missing, so opening several rescue files never
			// adds it twice.
			if (!pnlClient.Controls.Contains(RescueControl))
			{
				pnlClient.Controls.Add(RescueControl);
			}

			// Child index 0 is the top of the WinForms z-order, so RescueControl is drawn above
			// the other client controls.
			pnlClient.Controls.SetChildIndex(RescueControl, 0);

			rescueItems = RegKeyExList.Deserialize(e.FileInfo.FullName);
			RescueControl.AddErrorList(rescueItems, true);
		}

		/// <summary>
		/// Repeats the hide branch of rbbRegistryRescue_Click, so the button is unpressed and the
		/// reference dropped even when the popup closes by itself.
		/// </summary>
		private void RescueForm_Closing(object sender, FormClosingEventArgs e)
		{
			RescueForm.Hide();
			RescueForm = null;

			rbbRegistryRescue.IsPressed = false;
		}

		#endregion

		#region Buttons

		/// <summary>
		/// Shows UpdateControl in the client area and stops the periodic update lookup timer.
		/// </summary>
		private void rbiUpdate_Click(object sender, EventArgs e)
		{
			this.AddClientControl(this.UpdateControl, sender);

			tmrLookForUpdate.Stop();
		}

		#endregion

	}
}
