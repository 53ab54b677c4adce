/*
 * Main window that shows one panel at a time in pnlClient, chosen by the ribbon buttons. Each
 * panel is built on first use by a property getter, gets the shared Frame and is docked to fill;
 * AddClientControl adds it once, brings it to the front and updates the pressed buttons. Frame is
 * also built lazily, and its events refresh the localized texts, show the update banner or close
 * the window when the license is turned off. Load either locks the app buttons behind the license
 * panel or opens the wizard. A 5-second timer then checks the license and looks for updates, while
 * events from the Outlook panel keep the Outlook ribbon group and its Configure menu in step.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Controls.Ribbon;
using Evrefen.Lima;
using Evrefen.OfficeCleanUP.Controls;
using Evrefen.OfficeCleanUP.Resources;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Office.Helper;
using Evrefen.Web.Service.Contracts;

using Trace = Evrefen.Common.Trace;

namespace Evrefen.OfficeCleanUP.Forms
{
	public partial class FormMain : FormGlass
	{
		#region Privates

		/// <summary>
		/// Null means the start menu is closed: btnStart_Click and FormMain_MouseDown test this
		/// field, not the property, and btnStart_Click sets it back to null after hiding, so the
		/// next opening builds a fresh menu form.
		/// </summary>
		private FormStartMenu _startButtonForm;
		/// <summary>
		/// Set to null by the second pass of rbiAbout_Click, so the next AboutForm access builds a
		/// new box.
		/// </summary>
		private FormAboutBox _aboutForm;
		private UpdateControl _updateControl;
		private WizardControl _wizardControl;
		/// <summary>
		/// Besides backing LicControl, a non-null value makes btnStart_Click pass false as the
		/// menu's third Show argument.
		/// </summary>
		private LicenseControl _licControl;
		private OfficeControl _officeControl;
		private AccessControl _accessControl;
		private ExcelControl _excelControl;
		private PowerpointControl _powerpointControl;
		private WordControl _wordControl;
		private OutlookControl _outlookControl;
		private ProjectControl _projectControl;
		private FrontpageControl _frontpageControl;
		private OneNoteControl _oneNoteControl;
		private PublisherControl _publisherControl;
		private InfopathControl _infopathControl;
		private VisioControl _visioControl;
		private Frame _frame;
		/// <summary>
		/// Toggle state for the options menu opened from lblOptions; the menu item handlers and
		/// cmsOptions_Closed clear it when the menu closes through them.
		/// </summary>
		private Boolean _optionsVisible;
		private FormOutlookBackupWizard _outlookBackupWizard;
		private FormOutlookRestoreWizard _outlookRestoreWizard;
		/// <summary>
		/// Set by the DisableSubMenuControl event; SetPressedInMenuButton only touches the Outlook
		/// group's visibility when this is true.
		/// </summary>
		private Boolean _supportOutlookExtFunctions;

		#endregion

		#region Properties

		/// <summary>
		/// Built on the first read, which is the splash call in the constructor before
		/// InitializeComponent runs; the three event subscriptions sit inside the null branch, so
		/// each handler is attached exactly once.
		/// </summary>
		public Frame Frame
		{
			get
			{
				if (_frame == null)
				{
					_frame = new Frame(this);
					_frame.CultureChanged += SetDefaultTexts;
					_frame.UpdateAvailable += Frame_UpdateAvailable;
					_frame.LicenseDisabled += Frame_LicenseDisabled;
				}

				return _frame;
			}
		}

		private FormStartMenu StartButtonForm
		{
			get
			{
				if (_startButtonForm == null)
				{
					_startButtonForm = new FormStartMenu();
					// Pins the menu to the screen position of the top-left corner of tab page 1;
					// because btnStart_Click drops the form after hiding it, this position is
					// worked out again on every opening.
					_startButtonForm.Location = rbcMain.TabPages[1].PointToScreen(new Point(0, 0));
					_startButtonForm.Exit += Exit;
					_startButtonForm.OpenOutlookExport += StartButtonForm_OpenOutlookExport;
					_startButtonForm.OpenOutlookImport += StartButtonForm_OpenOutlookImport;
					_startButtonForm.OpenRepairAssistant += StartButtonForm_OpenRepairAssistant;
				}
				return _startButtonForm;
			}
			set
			{
				// Beende auch das Hilfefenster des Startbuttons, da wir es sonst nur verstecken aber nicht neu initialisieren können,
				// anhand der gesetzten OwnerForm
				if (value == null && _startButtonForm != null)
				{
					_startButtonForm.Close();
				}
				_startButtonForm = value;
			}
		}

		private FormAboutBox AboutForm
		{
			get
			{
				if (_aboutForm == null)
				{
					_aboutForm = new FormAboutBox();
					// X offset = Width - (Width - 15) * 2 = 30 - Width; for a 300 px box that is
					// -270, so the box's right edge ends 30 px right of rbiAbout's left edge, 6 px
					// past the 24 px icon.
					_aboutForm.Location =
						rbiAbout.PointToScreen(new Point(_aboutForm.Width - ((_aboutForm.Width - 15) * 2), 0));
					// Closing the box runs rbiAbout_Click while the button is still pressed, which
					// takes its else branch, drops the reference and unpresses the button.
					_aboutForm.FormClosed += rbiAbout_Click;
				}

				return _aboutForm;
			}
		}

		/// <summary>
		/// Each panel getter below follows the same pattern: build once with the shared Frame and
		/// dock to fill, so that the panel brought to the front covers pnlClient.
		/// </summary>
		private UpdateControl UpdateControl
		{
			get
			{
				if (_updateControl == null)
				{
					_updateControl = new UpdateControl(Frame);
					_updateControl.Dock = DockStyle.Fill;
				}

				return _updateControl;
			}
		}

		private WizardControl WizardControl
		{
			get
			{
				if (_wizardControl == null)
				{
					_wizardControl = new WizardControl(Frame);
					_wizardControl.Dock = DockStyle.Fill;
				}

				return _wizardControl;
			}
		}

		private LicenseControl LicControl
		{
			get
			{
				if (_licControl == null)
				{
					_licControl = new LicenseControl(Frame);
					_licControl.Dock = DockStyle.Fill;
					// Fires once licensing succeeds; LicControl_Licensed unlocks the buttons and
					// disposes this panel.
					_licControl.Licensed += LicControl_Licensed;
				}

				return _licControl;
			}
			set
			{
				// Assigning null disposes the old panel before the reference is dropped, so a
				// later read builds a new one.
				if (value == null && _licControl != null)
				{
					_licControl.Dispose();
				}

				_licControl = value;
			}
		}

		private OfficeControl OfficeControl
		{
			get
			{
				if (_officeControl == null)
				{
					_officeControl = new OfficeControl(Frame);
					_officeControl.Dock = DockStyle.Fill;
				}

				return _officeControl;
			}
		}

		private AccessControl AccessControl
		{
			get
			{
				if (_accessControl == null)
				{
					_accessControl = new AccessControl(Frame);
					_accessControl.Dock = DockStyle.Fill;
				}

				return _accessControl;
			}
		}

		private ExcelControl ExcelControl
		{
			get
			{
				if (_excelControl == null)
				{
					_excelControl = new ExcelControl(Frame);
					_excelControl.Dock = DockStyle.Fill;
				}

				return _excelControl;
			}
		}

		private PowerpointControl PowerpointControl
		{
			get
			{
				if (_powerpointControl == null)
				{
					_powerpointControl = new PowerpointControl(Frame);
					_powerpointControl.Dock = DockStyle.Fill;
				}

				return _powerpointControl;
			}
		}

		private WordControl WordControl
		{
			get
			{
				if (_wordControl == null)
				{
					_wordControl = new WordControl(Frame);
					_wordControl.Dock = DockStyle.Fill;
				}

				return _wordControl;
			}
		}

		private OutlookControl OutlookControl
		{
			get
			{
				if (_outlookControl == null)
				{
					_outlookControl = new OutlookControl(Frame);
                    _outlookControl.Dock = DockStyle.Fill;
                    // These three events keep the ribbon's Outlook buttons and the Configure menu
                    // items matching the Outlook panel's state.
                    _outlookControl.EnabledMenus += OfficeControl_EnabledMenus;
					_outlookControl.MinToTray_Changed += OutlookControl_MinToTray_Changed;
					_outlookControl.DisableSearchDownloadPrompt_Changed += OutlookControl_DisableSearchDownloadPrompt_Changed;
				}
		
				return _outlookControl;
			
			}
		}

		private ProjectControl ProjectControl
		{
			get
			{
				if (_projectControl == null)
				{
					_projectControl = new ProjectControl(Frame);
					_projectControl.Dock = DockStyle.Fill;
				}

				return _projectControl;
			}
		}

		private OneNoteControl OneNoteControl
		{
			get
			{
				if (_oneNoteControl == null)
				{
					_oneNoteControl = new OneNoteControl(Frame);
					_oneNoteControl.Dock = DockStyle.Fill;
				}

				return _oneNoteControl;
			}
		}

		private InfopathControl InfopathControl
		{
			get
			{
				if (_infopathControl == null)
				{
					_infopathControl = new InfopathControl(Frame);
					_infopathControl.Dock = DockStyle.Fill;
				}

				return _infopathControl;
			}
		}

		private PublisherControl PublisherControl
		{
			get
			{
				if (_publisherControl == null)
				{
					_publisherControl = new PublisherControl(Frame);
					_publisherControl.Dock = DockStyle.Fill;
				}

				return _publisherControl;
			}
		}

		private FrontpageControl FrontpageControl
		{
			get
			{
				if (_frontpageControl == null)
				{
					_frontpageControl = new FrontpageControl(Frame);
					_frontpageControl.Dock = DockStyle.Fill;
				}

				return _frontpageControl;
			}
		}

		private VisioControl VisioControl
		{
			get
			{
				if (_visioControl == null)
				{
					_visioControl = new VisioControl(Frame);
					_visioControl.Dock = DockStyle.Fill;
				}

				return _visioControl;
			}
		}

		private FormOutlookBackupWizard OutlookBackupWizard
		{
			get
			{
				if (_outlookBackupWizard == null)
				{
					_outlookBackupWizard = new FormOutlookBackupWizard();
					_outlookBackupWizard.FormClosed += OutlookBackupWizard_FormClosed;
				}
				return _outlookBackupWizard;
			}
		}
		private void OutlookBackupWizard_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Clearing the field makes the next OutlookBackupWizard access build a new wizard
			// instead of reusing the closed one.
			_outlookBackupWizard = null;
		}

		private FormOutlookRestoreWizard OutlookRestoreWizard
		{
			get
			{
				if (_outlookRestoreWizard == null)
				{
					_outlookRestoreWizard = new FormOutlookRestoreWizard();
					_outlookRestoreWizard.FormClosed += OutlookRestoreWizard_FormClosed;
				}
				return _outlookRestoreWizard;
			}
		}
		private void OutlookRestoreWizard_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Same reset as for the backup wizard, so every restore run starts from a new form.
			_outlookRestoreWizard = null;

		}
		#endregion

		#region Initialize       

        public FormMain()
        {
            try
            {
                // Reading Frame here creates it, and its event subscriptions, before any designer
                // control exists.
                FormSplash.StartSplash(Frame, Color.Transparent);

                InitializeComponent();

                // ColorScheme_Changed casts these tags straight back to ColorScheme, so every
                // color item needs one.
                mnuColorSchemeBlack.Tag = ColorScheme.Black;
                mnuColorSchemeBlue.Tag = ColorScheme.Blue;
                mnuColorSchemeOrange.Tag = ColorScheme.Orange;

                // Passed to Frame.SetCulture by Language_Changed; "de" is also the value the
                // web-link handlers compare against.
                mnuLanguagesEnglish.Tag = "en";
                mnuLanguagesGerman.Tag = "de";

                ThemeManager.ColorScheme = Frame.UserSettings.ColorScheme;
                lblOptions.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;

                // Keeps the window invisible while the splash is up; FormMain_Load sets it to 1
                // after closing the splash.
                Opacity = 0;

                // Applied once here and again on every CultureChanged from Frame; the null
                // arguments are never read.
                SetDefaultTexts(null, null);

                RepairWithInstaller.OtherInstallationIsRunning += RepairWithInstaller_OtherInstallationIsRunning;
            }
            catch (Exception ex)
            {
                // Errors are only traced, so construction finishes even if a step above failed
                // part way.
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
        }

		/// <summary>
		/// Rewrites every localized text from the strings resource. A control whose text is added
		/// to the form must also be set here, or it keeps its designer text after a language
		/// switch.
		/// </summary>
		private void SetDefaultTexts(Object sender, EventArgs e)
		{			
            rbcMain.HomeButton.Text = strings.Home;
			
			// Tabs
			rbtTabMainOfficeApps.Text = strings.Main;
			rbtTabOtherOfficeApps.Text = strings.OtherApps;
			rbtTabService.Text = strings.Service;

			// Gruppen
			rbgFunctions.Text = strings.Functions;
			rbgOtherOfficeApplications.Text = strings.OtherFunctions;
			rbgService.Text = strings.Service;

            // Buttons
            rbbWizard.Text = string.Format(strings.Wizard, Frame.AppSettings.AppDisplayName);
            // The resource text carries a placeholder filled with the application's display name,
            // used for both caption and tooltip title.
            rbbWizard.ToolTipExtender.ToolTipTitle = string.Format(strings.Wizard, Frame.AppSettings.AppDisplayName);
            rbbWizard.ToolTipExtender.ToolTipText = strings.WizardDescription;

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

            rbbFrontpage.Text = strings.Frontpage;
            rbbFrontpage.ToolTipExtender.ToolTipTitle = strings.Frontpage;
            rbbFrontpage.ToolTipExtender.ToolTipText = strings.FrontpageDescription;
            
            rbbInfopath.Text = strings.Infopath;
            rbbInfopath.ToolTipExtender.ToolTipTitle = strings.Infopath;
            rbbInfopath.ToolTipExtender.ToolTipText = strings.InfopathDescription;
           
            rbbOneNote.Text = strings.OneNote;
            rbbOneNote.ToolTipExtender.ToolTipTitle = strings.OneNote;
            rbbOneNote.ToolTipExtender.ToolTipText = strings.OneNoteDescription;

            rbbProject.Text = strings.Project;
            rbbProject.ToolTipExtender.ToolTipTitle = strings.Project;
            rbbProject.ToolTipExtender.ToolTipText = strings.ProjectDescription;

            rbbPublisher.Text = strings.Publisher;
            rbbPublisher.ToolTipExtender.ToolTipTitle = strings.Publisher;
            rbbPublisher.ToolTipExtender.ToolTipText = strings.PublisherDescription;

            rbbVisio.Text = strings.Visio;
            rbbVisio.ToolTipExtender.ToolTipTitle = strings.Visio;
            rbbVisio.ToolTipExtender.ToolTipText = strings.VisioDescription;

			// toolTip1 is a balloon tooltip; the rights warning panel, its label and its icon all
			// show the same help text.
			toolTip1.SetToolTip(rbiAbout, strings.AboutThisProgram);
			toolTip1.SetToolTip(pnlUserRightsWarning, strings.HelpToolTip);
			toolTip1.SetToolTip(lblUserRightsWarning, strings.HelpToolTip);
			toolTip1.SetToolTip(picUserRightsWarning, strings.HelpToolTip);

			lblUserRightsWarning.Text = strings.NotEnoughRights;
			lblUpdateAvailableText.Text = strings.UpdateAvailable;

			rbbServiceFAQ.Text = strings.Service;
			rbbServiceFAQ.ToolTipExtender.ToolTipText = strings.ServiceFAQItem;
			rbbShop.Text = strings.Shop;
			rbbShop.ToolTipExtender.ToolTipText = strings.ShopItem;
			rbbUpdate2.Text = strings.Update;
			rbbUpdate2.ToolTipExtender.ToolTipText = strings.UpdateItem;
			rbbInternet.Text = strings.Internet;
			rbbInternet.ToolTipExtender.ToolTipText = strings.InternetItem;
			lblOptions.Text = strings.Options;

			// Menüs
			mnuColorScheme.Text = strings.ColorScheme;
			mnuColorSchemeBlack.Text = strings.RibbonStyleBlack;
			mnuColorSchemeBlue.Text = strings.RibbonStyleBlue;
			mnuColorSchemeOrange.Text = strings.RibbonStyleOrange;
			mnuLanguages.Text = strings.Languages;
			mnuLanguagesEnglish.Text = strings.English;
			mnuLanguagesGerman.Text = strings.German;
			mnuShowLogFile.Text = strings.ShowLogFile;
			
			// Outlook Funktionen
			rbgOutlookFunctions.Text = strings.RibbonGroupFunction;
			rbbOutlookConfigure.Text = strings.Configure;
			rbbOutlookConfigure.ToolTipExtender.ToolTipTitle = strings.Configure;
			rbbOutlookConfigure.ToolTipExtender.ToolTipText = strings.ConfigureDescription;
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
			mnuEnableLookForUpdates.Text = strings.LookForUpdates;

			mnuDialogs.Text = strings.SuccessDialogs;
			mnuRepairSuccess.Text = strings.SuccessRepair;
			mnuExportSuccess.Text = strings.SuccessExport;
			mnuImportSuccess.Text = strings.SuccessImport;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Matches e.SubMenus by exact value, so only the flag combinations listed change anything;
		/// for example Export|Remove with Value false disables the export and remove buttons and
		/// leaves import as it is. Import, export and remove switch Enabled, while the repair tool
		/// and search prompt items switch Visible.
		/// </summary>
		private void OfficeControl_EnabledMenus(object sender, EnabledMenusEventArgs e)
		{
			if (e == null)
			{
				return;
			}

			switch (e.SubMenus)
			{
				case SubMenu.Export:
					rbbOutlookExport.Enabled = e.Value;
					break;

				case SubMenu.Import:
					rbbOutlookImport.Enabled = e.Value;
					break;

				case SubMenu.Remove:
					rbbOutlookRemove.Enabled = e.Value;
					break;

				case SubMenu.Export | SubMenu.Import:
					rbbOutlookExport.Enabled = e.Value;
					rbbOutlookImport.Enabled = e.Value;
					break;

				case SubMenu.Export | SubMenu.Remove:
					rbbOutlookExport.Enabled = e.Value;
					rbbOutlookRemove.Enabled = e.Value;
					break;

				case SubMenu.Import | SubMenu.Remove:
					rbbOutlookImport.Enabled = e.Value;
					rbbOutlookRemove.Enabled = e.Value;
					break;

				case SubMenu.Export | SubMenu.Import | SubMenu.Remove:
					rbbOutlookExport.Enabled = e.Value;
					rbbOutlookImport.Enabled = e.Value;
					rbbOutlookRemove.Enabled = e.Value;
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
				case SubMenu.DisableSubMenuControl:
					// Stored for SetPressedInMenuButton as well as applied to the group's
					// visibility right away.
					_supportOutlookExtFunctions = e.Value;
					this.rbgOutlookFunctions.Visible = e.Value;
					break;
			}
		}

		private void rbbWizard_Click(Object sender, EventArgs e)
		{
			AddClientControl(WizardControl, sender);
		}

		/// <summary>
		/// Toggles the start menu by checking the field: null opens it through the property, which
		/// builds the form; otherwise it hides it and drops the reference. While no license panel
		/// exists, the third argument is true unless the license status is Unlicensed; once the
		/// panel exists, it is false.
		/// </summary>
		private void btnStart_Click(Object sender, EventArgs e)
		{
			if (_startButtonForm == null)
			{
				_startButtonForm = null;
				if (_licControl == null)
				{
					StartButtonForm.Show(this, Frame, Frame.LicenseChecker.LicenseStatus != LicenseStatus.Unlicensed);
				}
				else
				{
					StartButtonForm.Show(this, Frame, false);
				}
			}
			else
			{
				StartButtonForm.Hide();
				_startButtonForm = null;
			}
		}

		private void StartButtonForm_OpenRepairAssistant(Object sender, EventArgs e)
		{
			// The toggle closes the menu when the menu raised this event; the ribbon's backup and
			// restore buttons use the same export and import handlers, and there the toggle acts
			// on whatever state the menu is in.
			btnStart_Click(sender, e);
			rbbWizard_Click(rbbWizard, e);
		}
		private void StartButtonForm_OpenOutlookExport(Object sender, EventArgs e)
		{
			btnStart_Click(sender, e);
			// Modal; the FormClosed handler wired in the property clears the field once the wizard
			// closes.
			OutlookBackupWizard.ShowDialog(this, Frame);
		}
		private void StartButtonForm_OpenOutlookImport(Object sender, EventArgs e)
		{
			btnStart_Click(sender, e);
			OutlookRestoreWizard.ShowDialog(this, Frame);
		}
		private void Exit(Object sender, EventArgs e)
		{
			// Close raises FormClosing, whose handler calls AppShutDown as well.
			AppShutDown();
			Close();
		}

		private void rbiUpdate_Click(Object sender, EventArgs e)
		{
			AddClientControl(UpdateControl, sender);
		}

		private void rbiAbout_Click(Object sender, EventArgs e)
		{
			// IsPressed doubles as the open state: the first click shows the box, and the second
			// pass, usually from the box's own FormClosed, resets the state.
			if (rbiAbout.IsPressed == false)
			{
				AboutForm.Show(this, Frame);
				rbiAbout.IsPressed = true;
			}
			else
			{
				_aboutForm = null;
				rbiAbout.IsPressed = false;
				// Decides again whether Show Log file appears, from the log file's existence and
				// the trace level.
				EnableShowLogFile();
			}
		}

		private void rbbInternet_Click(Object sender, EventArgs e)
		{
			// Only the exact culture "de" picks the German link; every other culture gets the
			// English one. The support and shop handlers below follow the same rule.
			if (Frame.UserSettings.Culture == "de")
			{
				Processing.LoadURLinBrowser(Frame.AppSettings.CompanyWebUrlGerman);
			}
			else
			{
				Processing.LoadURLinBrowser(Frame.AppSettings.CompanyWebUrlEnglish);
			}
		}

		private void rbbServiceFAQ_Click(Object sender, EventArgs e)
		{
			if (Frame.UserSettings.Culture == "de")
			{
				Processing.LoadURLinBrowser(Frame.AppSettings.CompanySupportUrlGerman);
			}
			else
			{
				Processing.LoadURLinBrowser(Frame.AppSettings.CompanySupportUrlEnglish);
			}
		}

		private void rbbShop_Click(Object sender, EventArgs e)
		{
			if (Frame.UserSettings.Culture == "de")
			{
				Processing.LoadURLinBrowser(Frame.AppSettings.CompanyShopUrlGerman);
			}
			else
			{
				Processing.LoadURLinBrowser(Frame.AppSettings.CompanyShopUrlEnglish);
			}
		}

		private void picUserRightsWarningClose_Click(Object sender, EventArgs e)
		{
			pnlUserRightsWarning.Visible = false;
		}

		private void picUpdateAvailableClose_Click(Object sender, EventArgs e)
		{
			pnlUpdateAvailable.Visible = false;
		}

		private void rbbOffice_Click(Object sender, EventArgs e)
		{
			AddClientControl(OfficeControl, sender);
		}

		private void rbbAccess_Click(Object sender, EventArgs e)
		{
			AddClientControl(AccessControl, sender);
		}

		private void rbbExcel_Click(Object sender, EventArgs e)
		{
			AddClientControl(ExcelControl, sender);
		}

		private void rbbPowerpoint_Click(Object sender, EventArgs e)
		{
			AddClientControl(PowerpointControl, sender);
		}

		private void rbbWord_Click(Object sender, EventArgs e)
		{
			AddClientControl(WordControl, sender);
		}

		private void rbbOutlook_Click(Object sender, EventArgs e)
		{
			AddClientControl(OutlookControl, sender);
		}

		private void rbbOneNote_Click(Object sender, EventArgs e)
		{
			AddClientControl(OneNoteControl, sender);
		}

		private void rbbFrontpage_Click(Object sender, EventArgs e)
		{
			AddClientControl(FrontpageControl, sender);
		}

		private void rbbInfopath_Click(Object sender, EventArgs e)
		{
			AddClientControl(InfopathControl, sender);
		}

		private void rbbProject_Click(Object sender, EventArgs e)
		{
			AddClientControl(ProjectControl, sender);
		}

		private void rbbPublisher_Click(Object sender, EventArgs e)
		{
			AddClientControl(PublisherControl, sender);
		}

		private void rbbVisio_Click(Object sender, EventArgs e)
		{
			AddClientControl(VisioControl, sender);
		}

		private void FormMain_FormClosing(Object sender, FormClosingEventArgs e)
		{
			AppShutDown();
		}

		private void FormMain_Load(Object sender, EventArgs e)
		{
			Text = Frame.AppSettings.AppDisplayName;

			// Moves each remaining button one slot left: Update to 156, Internet to 79 and Service
			// to 2, and the group shrinks by 77 from 313 to 236. Each line reads its neighbour's
			// Left before that neighbour is moved, so the order matters.
			if (Frame.AppSettings.DisableShopButton)
			{
				rbbShop.Visible = false;
				rbbUpdate2.Left = rbbInternet.Left;
				rbbInternet.Left = rbbServiceFAQ.Left;
				rbbServiceFAQ.Left = rbbShop.Left;
				rbgService.Width -= rbbShop.Width;
			}

			// A position outside the primary working area, for example X = -5, resets the window
			// to the working area's origin in normal state.
			if (Location.X < 0 || Location.Y < 0 || Location.Y > Screen.PrimaryScreen.WorkingArea.Size.Height ||
				Location.X > Screen.PrimaryScreen.WorkingArea.Size.Width)
			{
				WindowState = FormWindowState.Normal;
				Location = Screen.PrimaryScreen.WorkingArea.Location;
			}

			// The rights banner shows whenever the process lacks administrator rights.
			pnlUserRightsWarning.Visible = !Computerinfo.HasAdminRights();

			// Any status other than Licensed locks the app buttons and puts the license panel in
			// front; otherwise the wizard opens as the start panel.
			if (Frame.LicenseChecker.LicenseStatus != LicenseStatus.Licensed)
			{
				EnableAllButtons(false);

				if (pnlClient.Controls.Contains(LicControl) == false)
				{
					pnlClient.Controls.Add(LicControl);
				}

				pnlClient.Controls.SetChildIndex(LicControl, 0);
			}
			else
			{
				rbbWizard_Click(rbbWizard, e);
			}

			UseOpacityEffectAtMoving = !Frame.UserSettings.DisableFormOpacity;

			EnableShowLogFile();
			FormSplash.CloseSplash();
			Opacity = 1;

			// Warnung, wenn Tracing=Alles aktiviert ist
            if (Frame.UserSettings.TraceLevel != TraceLevel.Warning)
            {
                // Any trace level other than Warning prompts the user, and answering Yes sets it
                // back to Warning.
                if (MessageBox.Show(this, strings.LoggingEnabledWarning, strings.Info,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) ==
                        DialogResult.Yes)
                {
                    Frame.UserSettings.TraceLevel = TraceLevel.Warning;
                }
            }

			WindowsAPI.ReduceAppMemory();
			BringToFront();
			Activate();
			// The tick handler stops the timer first, so the license and update checks run once,
			// 5000 ms later.
			postLoadTimer.Start();
		}

		private void FormMain_MouseDown(Object sender, MouseEventArgs e)
		{
			// Klick auf den "Logo/Office Cleanup" Bereich
			if ((e.X > 53 && e.X < 700) && (e.Y > 0 && e.Y < 56))
			{
				// The designer's ribbon Popup uses btnStart_Click directly; here, a click in the
				// band 53 < X < 700 and 0 < Y < 56, for example at (100, 20), only opens the menu
				// when it is closed, and a click at (40, 20) is ignored.
				if (_startButtonForm == null)
				{
					btnStart_Click(null, e);
				}
			}
		}

		private void Language_Changed(Object sender, EventArgs e)
		{
			// Only a ToolStripMenuItem sender is accepted, since its Tag holds the culture code.
			if (sender == null || sender.GetType() != typeof (ToolStripMenuItem))
			{
				return;
			}

			Frame.SetCulture(((ToolStripMenuItem) sender).Tag.ToString());
			// Clicking an item closes the options menu, so the toggle flag must follow.
			_optionsVisible = false;
		}

		private void ColorScheme_Changed(Object sender, EventArgs e)
		{
			if (sender == null || sender.GetType() != typeof (ToolStripMenuItem))
			{
				return;
			}

			ThemeManager.ColorScheme = (ColorScheme) ((ToolStripMenuItem) sender).Tag;
			// The Options label is recoloured to match the new scheme's header text.
			lblOptions.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
			_optionsVisible = false;
		}
		private void mnuEnableLookForUpdates_Click(Object sender, EventArgs e)
		{
			// Flips the stored setting first, then shows the stored value in the check mark.
			Frame.UserSettings.LookForUpdates = !Frame.UserSettings.LookForUpdates;
			mnuEnableLookForUpdates.Checked = Frame.UserSettings.LookForUpdates;
			_optionsVisible = false;
		}
		private void lblOptions_Click(Object sender, EventArgs e)
		{
			// Options ToggleButtonverhalten
			if (_optionsVisible)
			{
				cmsOptions.Hide();
				_optionsVisible = false;
			}
			else
			{
				// The label's form-relative location is converted to screen coordinates and moved
				// down by its height, so the menu opens just below it.
				Point p = PointToScreen(lblOptions.Location);
				p.Y += lblOptions.Height;

				_optionsVisible = true;
				// The check marks are reloaded from the user settings on each opening, so they
				// match the stored values even if these changed while the menu was closed.
				mnuEnableLookForUpdates.Checked = Frame.UserSettings.LookForUpdates;
				mnuRepairSuccess.Checked = Frame.UserSettings.ShowRepairSuccess;
				mnuImportSuccess.Checked = Frame.UserSettings.ShowImportSuccess;
				mnuExportSuccess.Checked = Frame.UserSettings.ShowExportSuccess;
				cmsOptions.Show(p);
			}
		}
		private void mnuShowLogFile_Click(Object sender, EventArgs e)
		{
			// Both paths are built by plain concatenation, so WindowsPath and DataPath must end
			// with a separator.
			ProcessStartInfo p = new ProcessStartInfo
			{
				ErrorDialog = true,
				FileName = String.Format("{0}notepad.exe", Computerinfo.WindowsPath), 
				Arguments = String.Format("{0}{1}", Frame.DataPath, "log.txt")
			};

			try
			{
				// A missing program or log file is turned into a FileNotFoundException, which is
				// only traced below; ErrorDialog covers start failures inside ProgramStart.
				if (Frame.FileFunction.FileExists(p.FileName) == false)
				{
					throw new FileNotFoundException(String.Format("{0}  ({1})", strings.FileNotFound, p.FileName));
				}
				if (Frame.FileFunction.FileExists(p.Arguments) == false)
				{
					throw new FileNotFoundException(String.Format("{0}  ({1})", strings.FileNotFound, p.Arguments));
				}

				Processing.ProgramStart(p);
			}
			catch (FileNotFoundException ex)
			{
				Trace.WriteLine(this, TraceLevel.Error, ex);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
		}
		private void mnuRepairSuccess_Click(Object sender, EventArgs e)
		{
			// Flips the check mark and stores it; the export and import handlers below do the same
			// with their own settings.
			mnuRepairSuccess.Checked = !mnuRepairSuccess.Checked;
			Frame.UserSettings.ShowRepairSuccess = mnuRepairSuccess.Checked;
		}

		private void mnuExportSuccess_Click(Object sender, EventArgs e)
		{
			mnuExportSuccess.Checked = !mnuExportSuccess.Checked;
			Frame.UserSettings.ShowExportSuccess = mnuExportSuccess.Checked;
		}

		private void mnuImportSuccess_Click(Object sender, EventArgs e)
		{
			mnuImportSuccess.Checked = !mnuImportSuccess.Checked;
			Frame.UserSettings.ShowImportSuccess = mnuImportSuccess.Checked;
		}

		private void cmsOptions_Closed(Object sender, ToolStripDropDownClosedEventArgs e)
		{
			// Clicking lblOptions while the menu is open closes it for another reason, so the flag
			// stays true and lblOptions_Click takes its hide branch instead of reopening the menu.
			if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked ||
				e.CloseReason == ToolStripDropDownCloseReason.Keyboard)
			{
				_optionsVisible = false;
			}
		}

		private async void LicControl_Licensed(Object sender, EventArgs e)
		{
			// Steps in order: unlock the buttons, bring the wizard in front of the license panel,
			// dispose the license panel, then register the license with Frame.
			EnableAllButtons(true);
			rbbWizard_Click(rbbWizard, e);
			LicControl = null;
			await Frame.RegisterLicense();
		}


		private void SetPressedInMenuButton(IRibbonBase button)
		{
			// Senders that are not ribbon items, such as the update banner's icon and label, stop
			// here, so the pressed states and the start menu stay as they were.
			if (button == null)
			{
				return;
			}

			// The field is read directly, since the StartButtonForm property would create the menu
			// form when none exists. A menu that is open gets closed here.
			if (_startButtonForm != null && _startButtonForm.Visible)
			{
				btnStart_Click(null, EventArgs.Empty);
			}

			// All 17 panel and service buttons are cleared before the one that was clicked is
			// pressed, so at most one of them shows as pressed.
			rbbOutlook.IsPressed = false;
			rbbWord.IsPressed = false;
			rbbExcel.IsPressed = false;
			rbbPowerpoint.IsPressed = false;
			rbbAccess.IsPressed = false;
			rbbWizard.IsPressed = false;
			rbbOffice.IsPressed = false;
			rbbFrontpage.IsPressed = false;
			rbbInfopath.IsPressed = false;
			rbbOneNote.IsPressed = false;
			rbbProject.IsPressed = false;
			rbbPublisher.IsPressed = false;
			rbbVisio.IsPressed = false;
			rbbServiceFAQ.IsPressed = false;
			rbbShop.IsPressed = false;
			rbbUpdate2.IsPressed = false;
			rbbInternet.IsPressed = false;

			button.IsPressed = true;

			// This branch can only make the Outlook group visible; AddClientControl is what hides
			// it for every other panel.
			if (_supportOutlookExtFunctions)
			{
				if (rbbOutlook.IsPressed)
				{
					rbgOutlookFunctions.Visible = rbbOutlook.IsPressed;
				}
			}
		}

		private void AppShutDown()
		{
			// Both Exit and FormClosing call this.
			Frame.FormSlider.StartFormSlider(this, false);
		}

		/// <summary>
		/// Switches the 13 application and wizard buttons, Update and the Options label; Service,
		/// Shop, Internet and the About button stay usable.
		/// </summary>
		private void EnableAllButtons(Boolean enable)
		{
			rbbOutlook.Enabled = enable;
			rbbWord.Enabled = enable;
			rbbExcel.Enabled = enable;
			rbbPowerpoint.Enabled = enable;
			rbbAccess.Enabled = enable;
			rbbWizard.Enabled = enable;
			rbbOffice.Enabled = enable;
			rbbFrontpage.Enabled = enable;
			rbbInfopath.Enabled = enable;
			rbbOneNote.Enabled = enable;
			rbbProject.Enabled = enable;
			rbbPublisher.Enabled = enable;
			rbbVisio.Enabled = enable;
			rbbUpdate2.Enabled = enable;
			lblOptions.Enabled = enable;
		}

		private void EnableShowLogFile()
		{
			// Shown only when the log file exists and the trace level is not Warning.
			mnuShowLogFile.Visible = Frame.FileFunction.FileExists(String.Format("{0}{1}", Frame.DataPath, "log.txt")) &&
										Frame.UserSettings.TraceLevel != TraceLevel.Warning;
		}

		private void AddClientControl(Control control, object sender)
		{
			if (control == null)
			{
				return;
			}
			// Each panel is added once and stays in pnlClient afterwards; switching panels only
			// changes the z-order.
			if (pnlClient.Controls.Contains(control) == false)
			{
				pnlClient.Controls.Add(control);
			}

			// Index 0 is the front of the z-order and is docked last, so the fill panel takes the
			// space left below the top-docked banners.
			pnlClient.Controls.SetChildIndex(control, 0);

			if (control is OutlookControl)
			{
				rbgOutlookFunctions.Visible = true;
			}
			else
			{
				rbgOutlookFunctions.Visible = false;
			}

			SetPressedInMenuButton(sender as IRibbonBase);
		}

		private void RepairWithInstaller_OtherInstallationIsRunning(Object sender, EventArgs e)
		{
			// Only a Process sender is logged, as a warning with its name; any other sender is
			// ignored.
			var process = sender as Process;
			if (process != null)
				Trace.WriteLine(this, TraceLevel.Warning, 
					new Exception(String.Format("Prozess {0} is running", process.ProcessName)), 
					strings.OtherInstallationIsRunning);
		}

		private void Frame_UpdateAvailable(Object sender, EventArgs<ApplicationInfoResponse> e)
		{
			// The banner's icon and text both call rbiUpdate_Click, which opens the update panel.
			pnlUpdateAvailable.Visible = true;
		}

		private void Frame_LicenseDisabled(Object sender, EventArgs e)
		{
			// The message box is modal, so the window closes only after the user confirms.
			MessageBox.Show(this, strings.LicenseDisabledText, strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			Close();
		}

		private async void PostLoadTimer_Tick(Object sender, EventArgs e)
		{
			try
			{
				postLoadTimer.Stop();

				// Re-registers only while Licensed, and only if the last web validation is more
				// than 14 days old or lies in the future. For example, 20 days gives 20 > 14 and
				// registers; 14 days or less does not. The update check after it runs either way.
				if (Frame.LicenseChecker.LicenseStatus == LicenseStatus.Licensed)
				{
					// Lizenz nur alle 14 Tage prüfen, oder wenn das Systemdatum von der letzten Überprüfung abweicht (Lizenzbetrug)... zu ungenaue Datumsprüfung!
					if (DateTime.Today.Subtract(Frame.UserSettings.WebValidated).Days > 14 ||
						DateTime.Today.Subtract(Frame.UserSettings.WebValidated).Days < 0)
					{
						await Frame.RegisterLicense();
					}
				}

				await Frame.LookForUpdates();
			}
			catch (Exception ex)
			{
				// Catching here keeps a failure in either awaited call out of the async void
				// handler.
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
		}

		#endregion

        private void rbbOutlookImport_Click(object sender, EventArgs e)
        {
            // Reading the OutlookControl property builds the Outlook panel if it has not been
            // shown yet; the other forwarding handlers below behave the same way.
            OutlookControl.Import(sender, e);
        }

        private void rbbOutlookExport_Click(object sender, EventArgs e)
        {
            OutlookControl.Export(sender, e);
        }

        private void rbbOutlookRemove_Click(object sender, EventArgs e)
        {
            OutlookControl.Remove(sender, e);
        }

		private void OutlookControl_MinToTray_Changed(Object sender, EventArgs<Boolean> e)
		{
			if (e != null)
			{
				// Mirrors the panel's state in the check mark without calling back into the panel.
				mnuMinToTray.Checked = e.Value;
			}
		}
		private void OutlookControl_IsMinToTraySupported(Object sender, EventArgs<Boolean> e)
		{
			if (e != null)
			{
				mnuMinToTray.Visible = e.Value;
			}
		}

		private void OutlookControl_DisableSearchDownloadPrompt_Changed(Object sender, EventArgs<Boolean> e)
		{
			if (e != null)
			{
				mnuDisableSearchDownloadPrompt.Checked = e.Value;
			}
		}

		private void mnuOpenOSTRepairTool_Click(object sender, EventArgs e)
		{
			OutlookControl.StartOSTRepairTool(sender, e);
		}

		private void mnuOpenPSTRepairTool_Click(object sender, EventArgs e)
		{
			OutlookControl.StartPSTRepairTool(sender, e);
		}

		private void mnuDisableSearchDownloadPrompt_Click(object sender, EventArgs e)
		{
			// The check mark is flipped first, and its new state is what gets passed to the
			// Outlook panel.
			mnuDisableSearchDownloadPrompt.Checked = !mnuDisableSearchDownloadPrompt.Checked;
			OutlookControl.DisableSearchDownloadPrompt(mnuDisableSearchDownloadPrompt.Checked);
		}

		private void mnuMinToTray_Click(object sender, EventArgs e)
		{
			// Flips the check mark first, then passes the new state to the Outlook panel.
			mnuMinToTray.Checked = !mnuMinToTray.Checked;
			OutlookControl.MinToTray(mnuMinToTray.Checked);
		}
	}
}
