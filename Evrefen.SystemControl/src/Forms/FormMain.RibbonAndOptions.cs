/*
 * Handles the main window's ribbon, start menu and options drop-down, and runs the window's
 * startup and shutdown steps. Most ribbon handlers pass a content control and the clicked button
 * to AddClientControl. It brings that control to the front of pnlClient, and
 * SetPressedInMenuButton then releases the other buttons and presses the sender. FormMain_Load
 * either locks the ribbon behind the licence control or opens the registry analysis view, and then
 * starts the slide-in. Options items flip their check mark and copy it into Frame.UserSettings,
 * while _optionsVisible lets lblOptions open and close cmsOptions as a toggle. The analysis,
 * scan-exception and rescue views pass results through events and return to the analysis view when
 * done.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Controls.Ribbon;
using Evrefen.Registry;
using Evrefen.Registry.Data;
using Evrefen.SystemControl.Controls;
using Evrefen.SystemControl.Properties;
using Evrefen.SystemControl.Resources;
using Evrefen.SystemControl.Webservice;
using Evrefen.Web.Service.Contracts;
using Evrefen.TaskScheduler;
using Evrefen.Lima;
using Evrefen.Office;
using Evrefen.ObserverLib;

namespace Evrefen.SystemControl.Forms
{
  public partial class FormMain : FormGlass
  {
    /// <summary>
    /// Opens the help file through the shell, after registering the HTML Help libraries when the
    /// format is CHM; the cursor is reset in finally on every path.
    /// </summary>
    private void rbiHelp_Click(object sender, EventArgs e)
    {
      try
      {
        Cursor = Cursors.WaitCursor;
        // This exception is caught by the catch below, so a missing PDF reader is only passed to
        // Trace.WriteLine and the help file is not started.
        if (Frame.AppSettings.HelpFileFormat == HelpfileFormat.PDF && !Frame.IsPDFReaderInstalled)
        {
          throw new System.IO.FileNotFoundException(strings.PDFReaderNotInstalled);
        }
        else if (Frame.AppSettings.HelpFileFormat == HelpfileFormat.CHM)
        {
          Evrefen.Common.Windows.RegisterHtmlHelpLibraries(true);
        }

        // UseShellExecute opens the file with its associated program, and ErrorDialog asks the
        // shell to report a failure to open it.
        Evrefen.Common.Processing.ProgramStart(new System.Diagnostics.ProcessStartInfo(Frame.HelpFile) { ErrorDialog = true, UseShellExecute = true });
      }
      catch (Exception ex)
      {
        Evrefen.Common.Trace.WriteLine(this, TraceLevel.Error, ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    private void rbbRegistryDefrag_Click(object sender, EventArgs e)
    {
      // Like the ribbon handlers below, this passes the sender on so AddClientControl can show
      // this button as pressed.
      AddClientControl(this.DefragControl, sender);
    }

    private void rbbRegistryScan_Click(object sender, EventArgs e)
    {
      AddClientControl(this.AnalyseControl, sender);
    }

    /// <summary>
    /// The button's pressed state works as a toggle: the first click shows the about form, and the
    /// second drops the _aboutForm reference and refreshes whether the log-file menu item is
    /// visible.
    /// </summary>
    private void rbiAbout_Click(object sender, EventArgs e)
    {
      if (rbiAbout.IsPressed == false)
      {
        AboutForm.Show(this, Frame);
        rbiAbout.IsPressed = true;
      }
      else
      {
        _aboutForm = null;
        rbiAbout.IsPressed = false;
        EnableShowLogFile();
      }
    }

    private void rbbInternet_Click(object sender, EventArgs e)
    {
      Evrefen.Common.Processing.LoadURLinBrowser(Frame.AppSettings.CompanyWebUrl);
    }

    private void rbbServiceFAQ_Click(object sender, EventArgs e)
    {
      Evrefen.Common.Processing.LoadURLinBrowser(Frame.AppSettings.CompanySupportUrl);
    }

    private void rbbShop_Click(object sender, EventArgs e)
    {
      Evrefen.Common.Processing.LoadURLinBrowser(Frame.AppSettings.CompanyShopUrl);
    }

    private void rbbAutoStart_Click(object sender, EventArgs e)
    {
      AddClientControl(AutostartControl, sender);
    }

    /// <summary>
    /// KeyData includes modifier keys, so only F1 pressed alone opens help; Shift+F1 and similar
    /// are ignored.
    /// </summary>
    private void rbcMain_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyData == Keys.F1)
        rbiHelp_Click(sender, e);
    }

    private void picUserRightsWarningClose_Click(object sender, EventArgs e)
    {
      pnlUserRightsWarning.Visible = false;
    }

    private void picUpdateAvailableClose_Click(object sender, EventArgs e)
    {
      pnlUpdateAvailable.Visible = false;
    }

    /// <summary>
    /// The timer runs the check once, because it stops itself before calling CheckForUpdates. While
    /// _doNotLookForUpdates is set it returns before Stop, so it keeps ticking without doing
    /// anything.
    /// </summary>
    private void tmrLookForUpdate_Tick(object sender, EventArgs e)
    {
      if (_doNotLookForUpdates)
      {
        return;
      }
      tmrLookForUpdate.Stop();
      Frame.CheckForUpdates(true);
    }

    private void rbbRegistryEditor_Click(object sender, EventArgs e)
    {
      AddClientControl(this.EditControl, sender);
    }

    private void rbbScheduler_Click(object sender, EventArgs e)
    {
      AddClientControl(this.SchedulerControl, sender);
    }

    /// <summary>
    /// The start menu is hidden and btnStart released before the modal wizard opens, so they are no
    /// longer shown as open while the dialog runs.
    /// </summary>
    private void StartButtonForm_OpenOutlookExport(object sender, EventArgs e)
    {
      StartButtonForm.Hide();
      btnStart.IsPressed = false;
      OutlookBackupWizard.ShowDialog(this, Frame);
    }

    private void StartButtonForm_OpenOutlookImport(object sender, EventArgs e)
    {
      StartButtonForm.Hide();
      btnStart.IsPressed = false;
      OutlookRestoreWizard.ShowDialog(this, Frame);
    }

    private void rbbOffice_Click(object sender, EventArgs e)
    {
      AddClientControl(OfficeControl, sender);
    }

    private void rbbAccess_Click(object sender, EventArgs e)
    {
      AddClientControl(AccessControl, sender);
    }

    private void rbbExcel_Click(object sender, EventArgs e)
    {
      AddClientControl(ExcelControl, sender);
    }

    private void rbbPowerpoint_Click(object sender, EventArgs e)
    {
      AddClientControl(PowerpointControl, sender);
    }

    private void rbbWord_Click(object sender, EventArgs e)
    {
      AddClientControl(WordControl, sender);
    }

    /// <summary>
    /// SetPressedInMenuButton only shows or hides the autostart and editor groups, so the Outlook
    /// group's visibility is set here, apart from the pressed state.
    /// </summary>
    private void rbbOutlook_Click(object sender, EventArgs e)
    {
      rbgOutlookFunctions.Visible = true;
      AddClientControl(OutlookControl, sender);
    }

    private void rbbOneNote_Click(object sender, EventArgs e)
    {
      AddClientControl(OneNoteControl, sender);
    }

    private void rbbFrontpage_Click(object sender, EventArgs e)
    {
      AddClientControl(FrontpageControl, sender);
    }

    private void rbbInfopath_Click(object sender, EventArgs e)
    {
      AddClientControl(InfopathControl, sender);
    }

    private void rbbProject_Click(object sender, EventArgs e)
    {
      AddClientControl(ProjectControl, sender);
    }

    private void rbbPublisher_Click(object sender, EventArgs e)
    {
      AddClientControl(PublisherControl, sender);
    }

    private void rbbVisio_Click(object sender, EventArgs e)
    {
      AddClientControl(VisioControl, sender);
    }

    /// <summary>
    /// SetPressedInMenuButton, called through AddClientControl, also hides StartButtonForm if it is
    /// still visible.
    /// </summary>
    private void rbbOfficeWizard_Click(object sender, EventArgs e)
    {
      btnStart.IsPressed = false;
      AddClientControl(OfficeWizardControl, sender);
    }

    private void rbbMemoryDefrag_Click(object sender, EventArgs e)
    {
      AddClientControl(MemoryDefragControl, sender);
    }

    private void rbbWindowsTools_Click(object sender, EventArgs e)
    {
      AddClientControl(WindowsToolsControl, sender);
    }

    private void rbbHarddiskCleaning_Click(object sender, EventArgs e)
    {
      AddClientControl(HDDAnalysisControl, sender);
    }

    private void rbbAutomaticFolderClearing_Click(object sender, EventArgs e)
    {
      AddClientControl(HDDAutoClearingControl, sender);
    }

    private void rbbControlPanel_Click(object sender, EventArgs e)
    {
      AddClientControl(ControlPanelControl, sender);
    }

    private void rbbInternetExplorer_Click(object sender, EventArgs e)
    {
      AddClientControl(IExplorerControl, sender);
    }

    private void rbbFirefox_Click(object sender, EventArgs e)
    {
      AddClientControl(FirefoxControl, sender);
    }

    private void rbbBackup_Click(object sender, EventArgs e)
    {
      AddClientControl(BackupMainControl, sender);
    }

    private void WMIDefragButton_Click(object sender, EventArgs e)
    {
      AddClientControl(DefragWMIControl, sender);
    }

    /// <summary>
    /// Closing starts the slide-out through AppShutDown; e.Cancel is not touched, so the close goes
    /// on.
    /// </summary>
    private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
    {
      AppShutDown();
    }

    private void FormMain_Load(object sender, EventArgs e)
    {
      Evrefen.Common.WindowsAPI.ReduceAppMemory();
      Text = Frame.AppSettings.AppDisplayName;
      // Without the shop button, each remaining service button moves into the slot of the one
      // before it (Update to Internet, Internet to FAQ, FAQ to Shop), and the group shrinks by one
      // button width. Each Left is read before it is overwritten, so this order must be kept.
      if (Frame.AppSettings.DisableShopButton)
      {
        rbbShop.Visible = false;
        rbbUpdate2.Left = rbbInternet.Left;
        rbbInternet.Left = rbbServiceFAQ.Left;
        rbbServiceFAQ.Left = rbbShop.Left;
        rbgService.Width -= rbbShop.Width;
      }
      // The bounds are compared with the working area's size, not its edges. A location of X =
      // -1200, on a monitor left of the primary, fails the test and is reset to the working area's
      // top-left in normal window state.
      if (Location.X < 0 || Location.Y < 0 || Location.Y > Screen.PrimaryScreen.WorkingArea.Size.Height
          || Location.X > Screen.PrimaryScreen.WorkingArea.Size.Width)
      {
        WindowState = FormWindowState.Normal;
        Location = Screen.PrimaryScreen.WorkingArea.Location;
      }

      pnlUserRightsWarning.Visible = !Frame.Windows.UserIsAdmin;
      ConvertToFullversionToolStripMenuItem.Visible = Frame.LicenseChecker.LicenseStatus != LicenseStatus.Full;
      // UnauthorizedChange locks the ribbon whatever ShowRegisterControlAtStart says. Otherwise
      // the licence control is shown only when the setting asks for it and the licence is not
      // full.
      if ((Frame.AppSettings.ShowRegisterControlAtStart && Frame.LicenseChecker.LicenseStatus != LicenseStatus.Full)
        || Frame.LicenseChecker.LicenseStatus == LicenseStatus.UnauthorizedChange)
      {
        EnableAllButtons(false);
        if (!pnlClient.Controls.Contains(LicControl))
        {
          pnlClient.Controls.Add(LicControl);
        }
        // Child index 0 is the front of the z-order, so the licence control covers any other
        // controls in pnlClient.
        pnlClient.Controls.SetChildIndex(LicControl, 0);
      }
      else
      {
        if (Frame.LicenseChecker.LicenseStatus != LicenseStatus.Full)
        {
          TrailExpirationTimer.Start();
        }
        // rbbRegistryAnalyse is passed as sender so the analysis button is shown pressed. The
        // update check and the SliderEnd subscription happen only on this unlocked path.
        rbbRegistryScan_Click(rbbRegistryAnalyse, e);
        CheckForUpdates();
        // FormSlider_SliderEnd removes itself again, so the protection prompt runs after the first
        // slide-in only.
        Frame.FormSlider.SliderEnd += new EventHandler(FormSlider_SliderEnd);
      }
      // Hiding the WMI button moves the two buttons after it left by its width and narrows the
      // group to match.
      if (!Evrefen.Common.Windows.OSSupportsWMIDefrag)
      {
        WMIDefragButton.Visible = false;
        rbbRegistryRescue.Left -= WMIDefragButton.Width;
        rbbScheduler.Left -= WMIDefragButton.Width;
        rbgPerformanceFunctions.Width -= WMIDefragButton.Width;
      }

      Frame.FormSlider.Interval = 40;
      Frame.FormSlider.StartFormSlider(this, true);
      this.UseOpacityEffectAtMoving = Frame.UserSettings.DisableFormOpacity == false;
      EnableShowLogFile();
      FormSplash.CloseSplash();
      // Short-circuit evaluation means the question is asked only when the trace level is not
      // Warning; the level is reset only if the user answers Yes.
      if (Frame.UserSettings.TraceLevel != TraceLevel.Warning && MessageBox.Show(this, strings.LoggingEnabledWarning, strings.Info, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
      {
        Frame.UserSettings.TraceLevel = TraceLevel.Warning;
      }

      BringToFront();
      Activate();
    }

    private void FormMain_MouseDown(object sender, MouseEventArgs e)
    {
      // The bounds are exclusive, so only clicks with X from 54 to 699 and Y from 1 to 55 react.
      // Inside that band, an open start menu or rescue popup is closed by calling its own click
      // handler.
      if (e.X > 53 && e.X < 700 && e.Y > 0 && e.Y < 56)
      {
        if (btnStart.IsPressed)
        {
          btnStart.IsPressed = false;
          btnStart_Click(btnStart, e);
        }
        if (rbbRegistryRescue.IsPressed)
        {
          rbbRegistryRescue_Click(rbbRegistryRescue, e);
        }
      }
    }

    /// <summary>
    /// The handler unsubscribes itself first, so later slides, such as the slide-out on close, do
    /// not run it again.
    /// </summary>
    private void FormSlider_SliderEnd(object sender, EventArgs e)
    {
      Frame.FormSlider.SliderEnd -= new EventHandler(FormSlider_SliderEnd);
      // The protection prompt is skipped only when the shop button is disabled and the licence is
      // not full.
      if (!Frame.AppSettings.DisableShopButton || Frame.LicenseChecker.LicenseStatus == LicenseStatus.Full)
      {
        ShowProtectionForm();
      }
    }

    /// <summary>
    /// The panel is only ever shown here; it is hidden by its close picture.
    /// </summary>
    private void Frame_UpdateAvailable(object sender, EventArgs<ApplicationInfoResponse> e)
    {
      if (Frame.NewerVersionOnline(e.Value))
      {
        pnlUpdateAvailable.Visible = true;
      }
    }

    /// <summary>
    /// The check mark is set from the stored setting after the toggle, so the menu always shows the
    /// saved value. Clicking an item closes the menu, so the open flag is cleared.
    /// </summary>
    private void mnuEnableLookForUpdates_Click(object sender, EventArgs e)
    {
      Frame.UserSettings.LookForUpdates = !Frame.UserSettings.LookForUpdates;
      mnuEnableLookForUpdates.Checked = Frame.UserSettings.LookForUpdates;
      _optionsVisible = false;

    }

    /// <summary>
    /// _optionsVisible makes the label a toggle. To open, the label's location is converted to
    /// screen coordinates and moved down by its height. For example, Location (600,10), Height 20
    /// and a client origin at screen (100,50) give (700,80).
    /// </summary>
    private void lblOptions_Click(object sender, EventArgs e)
    {
      if (_optionsVisible)
      {
        cmsOptions.Hide();
        _optionsVisible = false;
        return;
      }
      Point currentPoint = PointToScreen(lblOptions.Location);
      currentPoint.Y += lblOptions.Height;
      _optionsVisible = true;
      cmsOptions.Show(currentPoint);
    }

    private void Language_Changed(object sender, EventArgs e)
    {
      // Only exact ToolStripMenuItem senders with a Tag are accepted; the Tag's string form is
      // used as the culture name.
      if (sender == null || sender.GetType() != typeof(ToolStripMenuItem) || (sender as ToolStripMenuItem).Tag == null)
      {
        return;
      }
      Frame.SetCulture((sender as ToolStripMenuItem).Tag.ToString());
      _optionsVisible = false;
    }

    private void ColorScheme_Changed(object sender, EventArgs e)
    {
      // The Tag must hold a boxed ColorScheme (or its underlying integer type), or the cast
      // throws. lblOptions is recoloured here by hand to the new header text colour.
      if (sender == null || sender.GetType() != typeof(ToolStripMenuItem) || (sender as ToolStripMenuItem).Tag == null)
      {
        return;
      }
      ThemeManager.ColorScheme = (ColorScheme)(sender as ToolStripMenuItem).Tag;
      lblOptions.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
      _optionsVisible = false;
    }

    /// <summary>
    /// The check mark is flipped first and then copied into the setting, so the menu and setting
    /// stay equal; the other success-message toggles below work the same way.
    /// </summary>
    private void mnuDeleteRecuseFiles_Click(object sender, EventArgs e)
    {
      mnuDeleteRecuseFiles.Checked = !mnuDeleteRecuseFiles.Checked;
      Frame.UserSettings.DeleteRescueFileAfterXDays = mnuDeleteRecuseFiles.Checked;
    }

    /// <summary>
    /// The paths are joined without a separator, so Computerinfo.WindowsPath and Frame.DataPath
    /// must already end with one.
    /// </summary>
    private void mnuShowLogFile_Click(object sender, EventArgs e)
    {
      ProcessStartInfo psi = new ProcessStartInfo();
      psi.ErrorDialog = true;
      psi.FileName = string.Format("{0}notepad.exe", Computerinfo.WindowsPath);
      psi.Arguments = string.Format("{0}{1}", Frame.DataPath, "log.txt");
      try
      {
        // A missing Notepad or a missing log file is raised as FileNotFoundException and handled
        // by the first catch below. Nothing is started in that case.
        if (!(Frame.FileFunction.FileExists(psi.FileName)))
        {
          throw new System.IO.FileNotFoundException(string.Format("{0}  ({1})", SystemControl.Resources.strings.FileNotFound, psi.FileName));
        }

        if (!(Frame.FileFunction.FileExists(psi.Arguments)))
        {
          throw new System.IO.FileNotFoundException(string.Format("{0}  ({1})", SystemControl.Resources.strings.FileNotFound, psi.Arguments));
        }

        Evrefen.Common.Processing.ProgramStart(psi);
      }

      catch (System.IO.FileNotFoundException ex)
      {
        Evrefen.Common.Trace.WriteLine(this, TraceLevel.Error, ex);
      }
      catch (Exception ex)
      {
        // Errors other than a missing file are traced with no source object.
        Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex);
      }
    }

    /// <summary>
    /// The editor ribbon buttons act on whatever entry EditControl has in focus; the ribbon does
    /// not check for a selection itself.
    /// </summary>
    private void rbbEditorAdd_Click(object sender, EventArgs e)
    {
      EditControl.Add();
    }

    private void rbiEditorChange_Click(object sender, EventArgs e)
    {
      EditControl.Change();
    }

    private void rbiEditorDelete_Click(object sender, EventArgs e)
    {
      EditControl.Delete();
    }

    private void mnuShowDefragSuccessMessage_Click(object sender, EventArgs e)
    {
      mnuShowDefragSuccessMessage.Checked = !mnuShowDefragSuccessMessage.Checked;
      Frame.UserSettings.ShowDefragSuccess = mnuShowDefragSuccessMessage.Checked;
    }

    private void mnuShowRegistryAnalysisDetails_Click(object sender, EventArgs e)
    {
      mnuShowRegistryAnalysisDetails.Checked = !mnuShowRegistryAnalysisDetails.Checked;
      Frame.UserSettings.ShowAnalysisDetails = mnuShowRegistryAnalysisDetails.Checked;
      // Only an analysis control that already exists, checked through the _analyseControl field,
      // is told to re-check its quick analysis mode.
      if (_analyseControl != null)
      { AnalyseControl.CheckForQuickAnalysis(); }
    }

    private void mnuShowRAMDefragSuccessMessage_Click(object sender, EventArgs e)
    {
      this.mnuShowRAMDefragSuccessMessage.Checked = !this.mnuShowRAMDefragSuccessMessage.Checked;
      Frame.UserSettings.ShowRAMDefragSuccess = mnuShowRAMDefragSuccessMessage.Checked;
    }

    private void mnuImportSuccess_Click(object sender, EventArgs e)
    {
      this.mnuImportSuccess.Checked = !this.mnuImportSuccess.Checked;
      Frame.UserSettings.ShowImportSuccess = mnuImportSuccess.Checked;
    }

    private void mnuExportSuccess_Click(object sender, EventArgs e)
    {
      this.mnuExportSuccess.Checked = !this.mnuExportSuccess.Checked;
      Frame.UserSettings.ShowExportSuccess = mnuExportSuccess.Checked;
    }

    private void mnuRepairSuccess_Click(object sender, EventArgs e)
    {
      this.mnuRepairSuccess.Checked = !this.mnuRepairSuccess.Checked;
      Frame.UserSettings.ShowRepairSuccess = mnuRepairSuccess.Checked;
    }

    private void mnuAppProtect_Click(object sender, EventArgs e)
    {
      // true opens the protection dialog in password-change mode, unlike the startup login.
      ShowLoginForm(true);
    }

    /// <summary>
    /// The flag is cleared only when the menu closes through an item click or the keyboard. After
    /// any other close, such as a click on lblOptions itself, it stays set, so the next label click
    /// hides the menu and clears the flag instead of reopening it.
    /// </summary>
    private void cmsOptions_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    { 
      if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked || e.CloseReason == ToolStripDropDownCloseReason.Keyboard) 
      { 
         _optionsVisible = false; 
      } 
    }

    /// <summary>
    /// The new check state decides whether the service is installed or uninstalled; the state is
    /// not written to the user settings here.
    /// </summary>
    private void SystemObserverAutomaticallyStartToolStripMenuItem_Click(object sender, EventArgs e)
    {
      SystemObserverAutomaticallyStartToolStripMenuItem.Checked = !SystemObserverAutomaticallyStartToolStripMenuItem.Checked;
      
      if(SystemObserverAutomaticallyStartToolStripMenuItem.Checked==true)
        Service.Install();
      else
        Service.Uninstall();
    }

    private void ConvertToFullversionToolStripMenuItem_Click(object sender, EventArgs e)
    {
      AddClientControl(LicControl, sender);
    }

    /// <summary>
    /// The scan-exception view is brought to the front without SetPressedInMenuButton, so the
    /// ribbon keeps its current pressed button.
    /// </summary>
    private void AnalyseControl_EditScanExceptions(object sender, EventArgs e)
    {
      if (!this.pnlClient.Controls.Contains(ScanExceptionControl))
      {
        this.pnlClient.Controls.Add(ScanExceptionControl);
      }
      pnlClient.Controls.SetChildIndex(this.ScanExceptionControl, 0);
    }

    /// <summary>
    /// Goes back to the analysis view. If the sender is not an IRibbonBase, SetPressedInMenuButton
    /// gets null and no ribbon state changes.
    /// </summary>
    private void ScanExceptionControl_Back(object sender, EventArgs e)
    {
      rbbRegistryScan_Click(sender, e);
    }
    
    private void ScanExceptionControl_SaveChanges(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      // The exception list is written as XML to Frame.DataPath joined with SCANEXCEPTION_FILENAME.
      Frame.ScanExceptionList.Serialize(Frame.DataPath + Frame.SCANEXCEPTION_FILENAME, SerializedFormats.Xml);
      this.Cursor = Cursors.Default;
    }

    private void AnalyseControl_ShowAnalysisResult(object sender, RegKeyExListEventArgs e)
    {
      if (!pnlClient.Controls.Contains(RescueControl))
      {
        this.pnlClient.Controls.Add(RescueControl);
      }
      pnlClient.Controls.SetChildIndex(RescueControl, 0);
      // The same view shows analysis results and rescue data, and the header is chosen by whether
      // the sender is an AnalyseControl.
      if (sender is AnalyseControl)
      {
        RescueControl.SetHeaderText(strings.ErrorList);
      }
      else
      {
        RescueControl.SetHeaderText(strings.RescueHeaderText);
      }
      RescueControl.AddErrorList(e.RegKeyExList, false);
    }

    private void RescueControl_Cleaning(object sender, RegKeyExListEventArgs e)
    {
      // Only CompleteRemoved counts as success and returns to the analysis view. Any other status
      // reloads the rescue list from the errors AnalyseControl still holds.
      RegistryClearStatus status = AnalyseControl.ClearRegistryErrors(e.RegKeyExList);
      if (status == RegistryClearStatus.CompleteRemoved)
      {
        AnalyseControl.RegistryErrorsCleared();
        rbbRegistryScan_Click(sender, e);
      }
      else
      {
        RescueControl.AddErrorList(AnalyseControl.RegKeyExList, false);
      }
    }

    private void RescueControl_Back(object sender, EventArgs e)
    {
      rbbRegistryScan_Click(sender, e);
    }

    private void RescueControl_DiscardErrors(object sender, EventArgs e)
    {
      // The errors are discarded before the analysis view is shown again, so the view opens
      // without them.
      AnalyseControl.DiscardRegistryErrors();
      rbbRegistryScan_Click(sender, e);
    }

    private void rbiAutostartDelete_Click(object sender, EventArgs e)
    {
      // The autostart ribbon items forward to AutostartControl, which works on its own selected
      // entry.
      AutostartControl.SelectedItemDelete();
    }

    private void rbiAutostartDisable_Click(object sender, EventArgs e)
    {
      AutostartControl.SelectedItemDisable();
    }

    private void rbiAutostartEnable_Click(object sender, EventArgs e)
    {
      AutostartControl.SelectedItemEnable();
    }

    private void rbbAutostartAdd_Click(object sender, EventArgs e)
    {
      AutostartControl.Add();
    }

    /// <summary>
    /// Repeats the unlocked startup path of FormMain_Load: buttons enabled, analysis view, update
    /// check. The protection form is then shown directly instead of waiting for SliderEnd.
    /// </summary>
    private void LicControl_Licensed(object sender, EventArgs e)
    {
      EnableAllButtons(true);
      rbbRegistryScan_Click(rbbRegistryAnalyse, e);
      CheckForUpdates();
      LicControl = null;
      Frame.RegisterLicense();
      this.Invalidate();
      ShowProtectionForm();
    }

    /// <summary>
    /// Runs when protection is on or on the first start. On the first start the user is asked
    /// first, with No as the default button, and No skips the login. A failed or cancelled login
    /// closes the main form.
    /// </summary>
    private void ShowProtectionForm()
    {
      if (Frame.UserSettings.UseApplicationProtection || Frame.UserSettings.IsFirstStart)
      { 
        if (Frame.UserSettings.IsFirstStart && MessageBox.Show(this, strings.UseAppProtection, strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
        {
          return;
        }
        if (!ShowLoginForm(false))
        {
          Close();
        }
      }
    }

    /// <summary>
    /// A null button returns at once, leaving popups and pressed states unchanged. Open popups are
    /// closed through their own click handlers, and only the buttons listed here are released
    /// before the given one is pressed.
    /// </summary>
    private void SetPressedInMenuButton(Evrefen.Controls.Ribbon.IRibbonBase button)
    {
      if (button == null)
      { return; }

      if (RescueForm != null && RescueForm.Visible)
      {
        rbbRegistryRescue_Click(null, EventArgs.Empty);
      }
      btnStart.IsPressed = false;
      if (StartButtonForm != null && StartButtonForm.Visible)
      {
        btnStart_Click(null, EventArgs.Empty);
      }
      rbbRegistryAnalyse.IsPressed = false;
      rbbRegistryDefrag.IsPressed = false;
      rbbRegistryEditor.IsPressed = false;
      rbbAutoStart.IsPressed = false;
      WMIDefragButton.IsPressed = false;
      rbbRegistryRescue.IsPressed = false;
      rbbScheduler.IsPressed = false;
      rbbServiceFAQ.IsPressed = false;
      rbbShop.IsPressed = false;
      rbbUpdate2.IsPressed = false;
      rbbInternet.IsPressed = false;
      rbbMemoryDefrag.IsPressed = false;
      rbbOfficeWizard.IsPressed = false;
      rbbAccess.IsPressed = false;
      rbbExcel.IsPressed = false;
      rbbOffice.IsPressed = false;
      rbbOutlook.IsPressed = false;
      rbbWord.IsPressed = false;
      rbbPowerpoint.IsPressed = false;
      rbbAdditionalOfficeProducts.IsPressed = false;
      rbbWindowsTools.IsPressed = false;
      rbbBackup.IsPressed = false;
      rbbHarddiskCleaning.IsPressed = false;
      rbbAutomaticFolderClearing.IsPressed = false;
      rbbControlPanel.IsPressed = false;
      rbbInternetExplorer.IsPressed = false;
      rbbFirefox.IsPressed = false;
      button.IsPressed = true;
      // The autostart and editor ribbon groups are visible only while their own button is the
      // pressed one.
      rbgAutostart.Visible = rbbAutoStart.IsPressed;
      rbgEditor.Visible = rbbRegistryEditor.IsPressed;
    }

    private void AppShutDown()
    {
      // false starts the slide-out direction of the same slider used by FormMain_Load.
      Frame.FormSlider.StartFormSlider(this, false);
    }

    /// <summary>
    /// Locks or unlocks the ribbon while the licence control is shown; the help and service buttons
    /// other than Update are not included and stay usable.
    /// </summary>
    private void EnableAllButtons(bool enable)
    {
      lblOptions.Enabled = enable;
      this.OneClickOptimizerRibbonButton.Enabled = enable;
      rbbRegistryAnalyse.Enabled = enable;
      rbbRegistryDefrag.Enabled = enable;
      rbbRegistryEditor.Enabled = enable;
      rbbAutoStart.Enabled = enable;
      WMIDefragButton.Enabled = enable;
      rbbRegistryRescue.Enabled = enable;
      rbbScheduler.Enabled = enable;
      rbbUpdate2.Enabled = enable;
      rbbAccess.Enabled = enable;
      rbbExcel.Enabled = enable;
      rbbOffice.Enabled = enable;
      rbbOutlook.Enabled = enable;
      rbbOfficeWizard.Enabled = enable;
      rbbPowerpoint.Enabled = enable;
      rbbWord.Enabled = enable;
      rbbAdditionalOfficeProducts.Enabled = enable;
      rbbMemoryDefrag.Enabled = enable;
      rbbWindowsTools.Enabled = enable;
      rbbBackup.Enabled = enable;
      rbbHarddiskCleaning.Enabled = enable;
      rbbAutomaticFolderClearing.Enabled = enable;
      rbbControlPanel.Enabled = enable;
      rbbInternetExplorer.Enabled = enable;
      rbbFirefox.Enabled = enable;
    }

    private void CheckForUpdates()
    {
      // Runs only when update lookup is enabled and a data version is known. The timer then does
      // the actual check.
      if (Frame.UserSettings.LookForUpdates && Frame.CurrentDataVersion != null)
      {
        // TimeSpan.Days counts whole days, and DateTime.Today is midnight. A LastUpdate 8 days ago
        // at 15:00 gives 7 days 9 hours, so Days is 7 and no check starts; 9 days ago gives 8,
        // which starts the timer.
        if ((DateTime.Today.Subtract(Frame.CurrentDataVersion.LastUpdate).Days > 7))
        {
          tmrLookForUpdate.Start();
        }
      }
    }

    private void EnableShowLogFile()
    {
      // The log item is visible only when log.txt exists and logging is above the default Warning
      // level.
      this.mnuShowLogFile.Visible = Frame.FileFunction.FileExists(string.Format("{0}{1}", Frame.DataPath, "log.txt")) && !(Frame.UserSettings.TraceLevel == TraceLevel.Warning);
    }

    /// <summary>
    /// A null control changes nothing, not even the ribbon. Each control is added to pnlClient once
    /// and then only moved to child index 0. Earlier controls stay in the panel behind it.
    /// </summary>
    private void AddClientControl(Control control, object sender)
    {
      if (control == null)
        return;
      if (!this.pnlClient.Controls.Contains(control))
      {
        this.pnlClient.Controls.Add(control);
      }

      pnlClient.Controls.SetChildIndex(control, 0);
      SetPressedInMenuButton(sender as IRibbonBase);
    }

    private bool ShowLoginForm(bool changePassword)
    {
      FormProtection protFrm = new FormProtection(this.Frame);
      // Shows the protection form modally and returns its result, which ShowProtectionForm uses to
      // decide whether the application keeps running.
      return protFrm.ShowDialog(this, changePassword);
    }

    #region Outlook

    private void rbbOutlookImport_Click(object sender, System.EventArgs e)
    {
      // The Outlook ribbon actions forward the original sender and arguments to OutlookControl.
      OutlookControl.Import(sender, e);
    }

    private void rbbOutlookExport_Click(object sender, System.EventArgs e)
    {
      OutlookControl.Export(sender, e);
    }

    private void rbbOutlookRemove_Click(object sender, System.EventArgs e)
    {
      OutlookControl.Remove(sender, e);
    }

    /// <summary>
    /// These OutlookControl events copy their boolean into the matching menu item; a null argument
    /// is ignored.
    /// </summary>
    private void OutlookControl_MinToTray_Changed(object sender, System.EventArgs<bool> e)
    {
      if(e!=null)
      mnuMinToTray.Checked = e.Value;
    }

    private void OutlookControl_IsMinToTraySupported(object sender, System.EventArgs<bool> e)
    {
      if(e!= null)
      mnuMinToTray.Visible = e.Value;
    }

    private void OutlookControl_DisableSearchDownloadPrompt_Changed(object sender, System.EventArgs<bool> e)
    {
      if(e!=null)
      mnuDisableSearchDownloadPrompt.Checked= e.Value;
    }

    private void mnuOpenOSTRepairTool_Click(object sender, System.EventArgs e)
    {
      OutlookControl.StartOSTRepairTool(sender, e);
    }
    private void mnuOpenPSTRepairTool_Click(object sender, System.EventArgs e)
    {
      OutlookControl.StartPSTRepairTool(sender, e);
    }
    private void mnuDisableSearchDownloadPrompt_Click(object sender, System.EventArgs e)
    {
      // The menu check is flipped first, and the new value is passed to OutlookControl; the same
      // pattern is used for minimise-to-tray below.
      this.mnuDisableSearchDownloadPrompt.Checked = !this.mnuDisableSearchDownloadPrompt.Checked;
      this.OutlookControl.DisableSearchDownloadPrompt(this.mnuDisableSearchDownloadPrompt.Checked);
    }

    private void mnuMinToTray_Click(object sender, System.EventArgs e)
    {
      this.mnuMinToTray.Checked = !this.mnuMinToTray.Checked;
      this.OutlookControl.MinToTray(this.mnuMinToTray.Checked);
    }



    #endregion
  }
}
