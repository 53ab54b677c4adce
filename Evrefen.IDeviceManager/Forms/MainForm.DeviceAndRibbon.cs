/*
 * Reacts to device connection changes and ribbon clicks on the main window by swapping which
 * client control fills ControlContainerPanel, mostly through AddClientControl, and by updating
 * status-strip labels, ribbon enablement and the collapsible info strip in the first panel of
 * MainSplitContainer. SetControlsAccessibility is the central path: the connection message drives
 * button states, the jailbreak label and device info, and then picks the summary, version
 * comparison or connection-missing page. Loading and loaded notifications from hosted controls
 * switch the wait cursor, status text and LoadProgress, and LoadProgress's visibility in turn
 * decides whether a Connected message rewrites the status text. Handlers reachable from other
 * threads marshal onto the UI thread with Invoke before touching controls. Most menu and link
 * handlers send a Google Analytics event after doing their work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Json;
using System.Web;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Evrefen.Common;
using Evrefen.Controls.Forms;
using Evrefen.Core;
using Evrefen.Drawing;
using Evrefen.Drawing.Contracts;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Controls;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Resources;
using Evrefen.Lima;
using Evrefen.Serialization;
using Evrefen.Web.Service;
using Process = System.Diagnostics.Process;
using Trace = Evrefen.Common.Trace;
using Application = System.Windows.Forms.Application;

namespace Evrefen.IDeviceManager.Forms
{
    public partial class MainForm : FormGlass
    {
        #region methods

        /// <summary>
        /// Runs before initialization and only warns; it returns at once when the companion service
        /// is not accessible, so AppInfo is never read then.
        /// </summary>
        private void OnPreInitialized(object sender, EventArgs e)
        {
            // nothing to do
            if (!Frame.Device.IManager.IsAccessible)
                return;

            Version version = null;
            if (Frame.Device.IManager.AppInfo.Version != null)
                version = Version.Parse(Frame.Device.IManager.AppInfo.Version);

            // A null version means none was reported, so it never triggers the warning. For
            // example, "1.9" parses to 1.9, which is below 2.0, so the message appears; "2.0" or
            // "2.1" returns silently.
            if (version == null || version >= new Version("2.0"))
                return;
            MessageBox.Show(null, string.Format(Strings.ERROR_IManagerAppVersionTooOld, Frame.Device.DeviceName), Strings.Info,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Applies one connection notification to the whole window. Order matters: the connect
        /// button and status text are set first, DoEvents repaints them, ribbon groups and tabs are
        /// enabled only for Connected, and the client page is chosen last. Each branch at the end
        /// returns after choosing, so exactly one page is added per call.
        /// </summary>
        private void SetControlsAccessibility(NotificationMessage message)
        {

            // The jailbreak branch below reads IsPressed, so this assignment must come before it.
            ConnectButton.IsPressed = message == NotificationMessage.Connected;
            Trace.WriteLine(null, TraceLevel.Verbose, "Connection changed: {0}", message.ToString());

            // Lets pending messages, including repaints, run so the new button state shows before
            // the slower work below.
            Application.DoEvents();

            // While LoadProgress is visible, a loading message owns the status text, so Connected
            // leaves it alone; BaseUserControl_Loaded writes Connected or Disconnected when
            // loading ends. A message value other than these three leaves the text unchanged.
            if (!LoadProgress.Visible && message == NotificationMessage.Connected)
            {
                ConnectionStatusToolStrip.Text = Strings.Connected;
            }
            else if (message == NotificationMessage.Disconnected)
            {
                ConnectionStatusToolStrip.Text = Strings.Disconnected;
            }
            else if (message == NotificationMessage.Unknown)
            {
                ConnectionStatusToolStrip.Text = Strings.UnknownConnection;
            }

            FavoritesButton.Enabled = message == NotificationMessage.Connected;

            // The jailbreak label appears only while connected. On any other message it is hidden,
            // its image is cleared and the device label and info control are refreshed.
            if (ConnectButton.IsPressed)
            {
                JailbreakToolStripLabel.Visible = true;
                if (Frame.Device.IsJailbreak)
                {
                    JailbreakToolStripLabel.Text = Strings.Jailbreaked;
                    JailbreakToolStripLabel.ToolTipText = Strings.Jailbreaked;
                    JailbreakToolStripLabel.Image = Properties.Resources.Unlock2_16;
                }
                else
                {
                    JailbreakToolStripLabel.Text = Strings.NotJailbreaked;
                    JailbreakToolStripLabel.ToolTipText = Strings.NotJailbreaked;
                    JailbreakToolStripLabel.Image = Properties.Resources.Lock_16;
                }


            }
            else
            {
                JailbreakToolStripLabel.Visible = false;
                JailbreakToolStripLabel.Image = null;
                // SetDeviceInfo is only called on the not-connected path here; it also shows its
                // unsupported-OS box whenever Frame.Device reports a major version above 16.
                SetDeviceInfo();
            }

            Application.DoEvents();

            // The info strip is tied to a connected session, so it is collapsed as soon as the
            // message is anything other than Connected.
            if (InfoStripPanel.Visible && message != NotificationMessage.Connected)
                HideInfoStrip(this, EventArgs.Empty);

            PersonalRibbonGroup.Enabled = message == NotificationMessage.Connected;
            FunctionsRibbonGroup.Enabled = message == NotificationMessage.Connected;

            MessagesRibbonTab.Enabled = message == NotificationMessage.Connected;
            DeviceStorageRibbonTab.Enabled = message == NotificationMessage.Connected;
            SummaryButton.Enabled = message == NotificationMessage.Connected;



            // When connected while Controls[1] is still the connection-missing or version history
            // page, the user is moved off it: an evaluation license, a first start or an account
            // created today lead to the summary on the Media tab; otherwise the version comparison
            // page is loaded.
            if (message == NotificationMessage.Connected)
            {
                if (ControlContainerPanel.Controls.Count > 1)
                {
                    if (ControlContainerPanel.Controls[1] == ConnectionMissingControl | ControlContainerPanel.Controls[1] == VersionHistory)
                    {
                        if (Frame != null)
                        {
                            // The cast truncates TotalDays. A CreateDate of today gives 0 and
                            // qualifies, yesterday gives 1 and does not, and a CreateDate later
                            // today, for example 10:00, gives about -0.42, which also truncates to
                            // 0.
                            if (Frame.LicenseChecker.LicenseStatus == LicenseStatus.ValidExam ||
                                Frame.UserSettings.IsFirstStart ||
                                (int)DateTime.Today.Subtract(Frame.UserSettings.CreateDate).TotalDays == 0)
                            {
                                _selectedRibbonButton = ConnectButton;
                                MainRibbonControl.SelectTab(MediaRibbonTab);
                                AddClientControl(FunctionSummaryControl, ConnectButton);
                                return;
                            }
                        }
                        //fast workaround for avoiding that the missing connection page is opend during loading but no connection exists
                        VersionComparisonMenuItem_Click(this, EventArgs.Empty);                        
                        return;
                    }
                }
            }

            // Not connected: BaseUserControl_Loaded is called directly to restore the cursor and
            // hide LoadProgress, File_Uploaded is called with the same empty arguments, and then
            // the connection-missing page replaces the client area.
            if (message != NotificationMessage.Connected)
            {
                BaseUserControl_Loaded(this, EventArgs.Empty);
                File_Uploaded(this, EventArgs.Empty);
                AddClientControl(ConnectionMissingControl, this);
                return;
            }

            // Reached only when connected and either the panel holds one control or fewer, or
            // Controls[1] is neither of the two pages handled above.
            if (message == NotificationMessage.Connected)
            {
                AddClientControl(FunctionSummaryControl, ConnectButton);
            }
        }

        /// <summary>
        /// Reports the outcome of sending an item. A null exception means success and shows the
        /// large image strip. The exact ordinal message match for the app never having been started
        /// still counts as delivered, with a different text. Any other exception message is
        /// inserted into the error string and shown in the smaller text strip.
        /// </summary>
        private void Frame_Device_ItemSentToServer(object sender, EventArgs<Exception> e)
        {
            if (e.Value == null)
            {
                ShowTransferedDataInfoStrip(Properties.Resources.Smiley_Happy_48, Strings.ItemSentToDevice);
                return;
            }
            if (string.Equals(e.Value.Message, "The iManager App was never started;") )
            {
                ShowTransferedDataInfoStrip(Properties.Resources.Smiley_Happy_48, Strings.ItemSentToDeviceButNotInformed);
                return;
            }

            ShowInfoStrip(sender, new EventArgs<string>(Strings.ERROR_ItemSentToDevice.FormatPlaceHolders((e.Value.Message))));
        }

        /// <summary>
        /// Builds the status-bar device label from the product name and version and passes the
        /// device to DeviceInfoControl, or clears both when no device is detected. The tooltip
        /// copies the final text, so it is null as well in the cleared case.
        /// </summary>
        private void SetDeviceInfo()
        {
            if (Frame.Device != null && Frame.Device.HasDetected)
            {
                // HasDetected is already true inside this branch, so the full ProductVersion with
                // a leading space is used; a version of 15.4 yields a label of the form "name (iOS
                // 15.4)".
                string version = (Frame.Device.HasDetected) ? " {0}".Format(Frame.Device.ProductVersion) : "{0}".Format(Frame.Device.ProductVersion.Major);
                DeviceInfoToolStripLabel.Text = "{0} (iOS{1})".FormatPlaceHolders(Frame.Device.ProductName, version);
                DeviceInfoControl.Set(Frame, Frame.Device);
            }
            else
            {
                DeviceInfoToolStripLabel.Text = null;
                DeviceInfoControl.Set(Frame, null);
            }

            DeviceInfoToolStripLabel.ToolTipText = DeviceInfoToolStripLabel.Text;

            // This check runs whenever Frame.Device is set, even if it was not detected, and it
            // shows the box on every call; major version 17 triggers it, 16 does not.
            if (Frame.Device != null && Frame.Device.ProductVersion.Major > 16)
            {
                MessageBox.Show(null, Strings.ERROR_NotSupported_OS.Format(Frame.Device.ProductVersion.Major), Strings.Info,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Connection failures can be raised off the UI thread, so the handler re-invokes itself on
        /// it. Access and permission errors show the password page with the original sender; every
        /// other error shows a warning box owned by this form.
        /// </summary>
        private void OnConnectingFailed(object sender, EventArgs<Error> e)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<object, EventArgs<Error>>(OnConnectingFailed), sender, e);
                return;
            }

            if (e.Value == Error.NoAccess || e.Value == Error.MissingPermission)
            {
                AddClientControl(PasswordProtectedControl, sender);
            }
            else
            {
                MessageBox.Show(this, Strings.ERROR_DeviceConnectingFailed, Strings.Info,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void FileExplorerButton_Click(object sender, EventArgs e)
        {
            AddClientControl(Explorer, sender);
        }

        private void BackupRibbonButton_Click(object sender, EventArgs e)
        {
            AddClientControl(Backup, sender);
        }

        private void RingtoneAssignmentButton_Click(object sender, EventArgs e)
        {
            AddClientControl(ToneAssignmentControl, sender);
        }

        /// <summary>
        /// The page is added first and is then told to load its files, so it is already displayed
        /// while loading runs.
        /// </summary>
        private void RingtoneButton_Click(object sender, EventArgs e)
        {
            AddClientControl(RingtoneControl, sender);
            RingtoneControl.LoadFiles();
        }

        private void PictureButton_Click(object sender, EventArgs e)
        {
            AddClientControl(PictureControl, sender);
            // Pictures are loaded from the picture directory that DeviceDirectories resolves for
            // the current device.
            PictureControl.LoadFiles(DeviceDirectories.GetPictureDir(Frame.Device));
        }

        private void VideoButton_Click(object sender, EventArgs e)
        {
            AddClientControl(VideoControl, sender);
            VideoControl.LoadFiles();
        }

        private void MusicButton_Click(object sender, EventArgs e)
        {
            AddClientControl(MusicControl, sender);
            MusicControl.LoadFiles();
        }

        private void RingtoneEditorButton_Click(object sender, EventArgs e)
        {
            AddClientControl(RingtoneMaker, sender);
        }
        private void MailRibbonButton_Click(object sender, EventArgs e)
        {
            AddClientControl(EmailControl, sender);
        }
        private void SMSRibbonButton_Click(object sender, EventArgs e)
        {
            AddClientControl(ShortMessageSmsControl, sender);
        }
        private void IMessageRibbonButton_Click(object sender, EventArgs e)
        {
            AddClientControl(ShortMessageIMessageControl, sender);
        }
        private void WhatsAppRibbonButton_Click(object sender, EventArgs e)
        {
            AddClientControl(WhatsAppControl, sender);
        }
        private void CalendarRibbonButton_Click(object sender, EventArgs e)
        {
            AddClientControl(CalendarControl, sender);
        }

        private void NotesRibbonButton_Click(object sender, EventArgs e)
        {
            AddClientControl(NotesControl, sender);
        }

        private void RecordingsRibbonButton_Click(object sender, EventArgs e)
        {
            AddClientControl(RecordingControl, sender);
        }
        private void HeifConverterButton_Click(object sender, EventArgs e)
        {
            AddClientControl(HeifConverterControl, sender);
        }
        private void StorageRibbonButton_Click(object sender, EventArgs e)
        {
            AddClientControl(StorageControl, sender);

        }
        /// <summary>
        /// Browser is navigated first and then shown, so the page is already requested when the
        /// control appears.
        /// </summary>
        private void FacebookRibbonButton_Click(object sender, EventArgs e)
        {
            Browser.Navigate("http://www.facebook.com/pages/IDevice-Manager/325941694090870");
            AddClientControl(Browser, sender);
        }
        private void VersionUpgradeRibbonButton_Click(object sender, EventArgs e)
        {
            AddClientControl(LicenseControl, sender);
        }
        /// <summary>
        /// Selects the service tab so the button is on screen, then reuses its click handler with
        /// that button as sender, just as a direct click would pass it.
        /// </summary>
        private void FacefookRibbonItem_Click(object sender, EventArgs e)
        {
            MainRibbonControl.SelectTab(ServiceRibbonTab);
            FacebookRibbonButton_Click(FacebookRibbonButton, e);
        }
        private void IManagerButton_Click(object sender, EventArgs e)
        {
            AddClientControl(FileUploadControl, sender);
        }
        /// <summary>
        /// Ends a loading phase: it restores the cursor and syncs ConnectButton with the device's
        /// actual connection. During a backup it stops there and leaves the status text and
        /// LoadProgress as they are; otherwise it writes Connected or Disconnected and hides
        /// LoadProgress, which lets SetControlsAccessibility rewrite the status text again.
        /// Exceptions are traced and not rethrown to the raising control.
        /// </summary>
        private void BaseUserControl_Loaded(object sender, EventArgs e)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new Action<object, EventArgs>(BaseUserControl_Loaded), sender, e);
                    return;
                }

                Cursor = Cursors.Default;
                ConnectButton.IsPressed = Frame.Device.IsConnected;
                Application.DoEvents();

                if (Frame.Device.IsBackupWorking)
                    return;

                ConnectionStatusToolStrip.Text = Frame.Device.IsConnected ? Strings.Connected : Strings.Disconnected;

                Application.DoEvents();

                LoadProgress.Visible = false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }
        /// <summary>
        /// Starts a loading phase with the message as status text, the wait cursor and a visible
        /// LoadProgress. It does nothing while a backup runs. The DoEvents calls before and after
        /// let the window repaint around the change.
        /// </summary>
        private void BaseUserControl_Loading(object sender, EventArgs<string> e)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new Action<object, EventArgs<string>>(BaseUserControl_Loading), sender, e);
                    return;
                }

                if (Frame.Device.IsBackupWorking)
                    return;

                Application.DoEvents();
                Trace.WriteLine(null, TraceLevel.Verbose, "Loading: " + e.Value);
                Cursor = Cursors.WaitCursor;

                ConnectionStatusToolStrip.Text = e.Value;

                LoadProgress.Visible = true;
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Produces the same visible state as a loading phase, but for move operations. When called
        /// off the UI thread it hands the event to BaseUserControl_Loading, so the backup check and
        /// exception trap apply only on that path.
        /// </summary>
        private void BaseUserControl_Moving(object sender, EventArgs<string> e)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<object, EventArgs<string>>(BaseUserControl_Loading), sender, e);
                return;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "Moving: {0}", e.Value);

            Application.DoEvents();
            Cursor = Cursors.WaitCursor;

            ConnectionStatusToolStrip.Text = e.Value;

            LoadProgress.Visible = true;            
            Application.DoEvents();
        }

        /// <summary>
        /// Applies the chosen view to the topmost page, which is the last entry in
        /// ControlContainerPanel.Controls; pages that are not IBaseUserControl are skipped.
        /// </summary>
        private void ViewComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ControlContainerPanel.Controls.Count == 0)
                return;

            int index = ControlContainerPanel.Controls.Count - 1;
            IBaseUserControl control = ControlContainerPanel.Controls[index] as IBaseUserControl;

            if (control == null)
                return;

            // Index 0 gives large icons, 1 small icons and 2 a list; any other index, including 3
            // or -1 when nothing is selected, falls to the details view.
            switch (ViewComboBox.SelectedIndex)
            {
                case 0:
                    control.SetFileView(View.LargeIcon);
                    break;

                case 1:
                    control.SetFileView(View.SmallIcon);
                    break;

                case 2:
                    control.SetFileView(View.List);
                    break;

                default:
                    control.SetFileView(View.Details);
                    break;
            }
        }

        /// <summary>
        /// A German UI language picks the German site; the comparison ignores case, so "DE" also
        /// matches. If the browser cannot be started, an error naming the URL is shown, and the
        /// analytics event is sent in either case.
        /// </summary>
        private void AppleButton_Click(object sender, EventArgs e)
        {
            string url = "http://www.apple.com";
            if (string.Equals(Frame.CurrentUICultureInfo.TwoLetterISOLanguageName, "de",
                StringComparison.InvariantCultureIgnoreCase))
                url = "http://www.apple.de";
            if (!Processing.LoadURLinBrowser(url))
                MessageBox.Show(this,
                      Strings.ERROR_CannotOpenUrl.FormatPlaceHolders(url));

            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "AppleButton_Click", null, 0);
        }

        private void ServiceButton_Click(object sender, EventArgs e)
        {
            if (!Processing.LoadURLinBrowser("http://forum.vendor.example"))
                MessageBox.Show(this,
                      Strings.ERROR_CannotOpenUrl.FormatPlaceHolders("http://forum.vendor.example"));

            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "ServiceButton_Click", null, 0);
        }

        private void InternetButton_Click(object sender, EventArgs e)
        {
            if (!Processing.LoadURLinBrowser("https://www.vendor.example"))
                MessageBox.Show(this,
                      Strings.ERROR_CannotOpenUrl.FormatPlaceHolders("https://www.vendor.example"));

            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "InternetButton_Click", null, 0);
        }

        /// <summary>
        /// Shows the music page and loads it for the ringtone maker, with the device's music
        /// directory as the only source.
        /// </summary>
        private void RingtoneMaker_LoadFromIPhoneLibrary(object sender, EventArgs e)
        {
            AddClientControl(MusicControl, sender);
            MusicControl.LoadFilesForRingtoneMaker(true, new[] { DeviceDirectories.GetMusicDir(Frame.Device) });

            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "RingtoneMaker_LoadFromIPhoneLibrary", null, 0);
        }

        /// <summary>
        /// Goes through the editor button's handler so the ringtone editor is displayed before it
        /// starts analysing the chosen media.
        /// </summary>
        private void MusicControl_ConvertToRingtone(object sender, EventArgs<IMediaData> e)
        {
            RingtoneEditorButton_Click(sender, e);
            RingtoneMaker.AnalysisFile(e.Value);

            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "MusicControl_ConvertToRingtone", null, 0);
        }

        /// <summary>
        /// Here the test is inverted compared with AppleButton_Click: every language other than
        /// German switches to the English manual.
        /// </summary>
        private void HelpRibbonItem_Click(object sender, EventArgs e)
        {
            string manual = "https://www.vendor.example/download/iDeviceManagerHelpDE.pdf";
            if (!Frame.CurrentUICultureInfo.TwoLetterISOLanguageName.Equals("de",
                StringComparison.InvariantCultureIgnoreCase))
                manual = "https://www.vendor-info.example/download/iDeviceManagerHelpEN.pdf";

            if (!Processing.LoadURLinBrowser(manual))
                MessageBox.Show(this,
                      Strings.ERROR_CannotOpenUrl.FormatPlaceHolders(manual));

            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "HelpRibbonItem_Click", null, 0);
        }

        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                HelpRibbonItem_Click(sender, e);
        }

        /// <summary>
        /// Works as a toggle. The first click shows the about form and presses the button; the next
        /// click clears _aboutForm and releases the button.
        /// </summary>
        private void rbiAbout_Click(object sender, EventArgs e)
        {
            if (!rbiAbout.IsPressed)
            {
                AboutForm.Show(this, Frame);
                rbiAbout.IsPressed = true;
            }
            else
            {
                _aboutForm = null;
                rbiAbout.IsPressed = false;
            }

            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "rbiAbout_Click", null, 0);
        }

        /// <summary>
        /// _optionsVisible tracks the menu state so a second click on the label hides it. The menu
        /// opens just below the label: its Location is converted with PointToScreen and shifted
        /// down by its Height. For example, a label at (10, 5) that is 20 px tall, on a form whose
        /// client origin is at screen (100, 130), opens the menu at (110, 155).
        /// </summary>
        private void OptionsLabel_Click(object sender, EventArgs e)
        {
            if (_optionsVisible)
            {
                OptionsContextMenuStrip.Hide();
                _optionsVisible = false;
            }
            else
            {
                Point point = PointToScreen(OptionsLabel.Location);
                point.Y += OptionsLabel.Height;
                _optionsVisible = true;
                OptionsContextMenuStrip.Show(point);
            }
        }

        /// <summary>
        /// The menu item's Tag carries the culture name passed to Frame.SetCulture; non-menu
        /// senders and items without a Tag are ignored. _optionsVisible is reset because clicking
        /// an item closes the menu. The installed-version label is then rebuilt with the new
        /// culture's strings and falls back to Strings.Not when no file info exists.
        /// </summary>
        private void LanguagesMenuItem_Click(object sender, EventArgs e)
        {
            if (sender == null || !(sender is ToolStripMenuItem) || (sender as ToolStripMenuItem).Tag == null)
                return;

            Frame.SetCulture((sender as ToolStripMenuItem).Tag.ToString());
            _optionsVisible = false;

            ITunesMobileLabel.Text = Strings.InstalledITunes.FormatPlaceHolders(Frame.ITunes.ITunesFileInfo != null ? Frame.ITunes.ITunesFileInfo.ReadProductVersion : Strings.Not);
            ITunesMobileLabel.ToolTipText = ITunesMobileLabel.Text;

            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "LanguagesMenuItem_Click", Frame.CurrentUICultureInfo.EnglishName, 0);
        }

        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            SetCultureTexts();
        }

        /// <summary>
        /// The timer is stopped first, so the check runs at most once even if awaiting it takes
        /// longer than the interval. The check runs only on a first start or when update lookups
        /// are enabled, and the false argument is passed through to MessageAfterUpdateCheck
        /// unchanged.
        /// </summary>
        private async void UpdateTimer_Tick(object sender, EventArgs e)
        {
            UpdateTimer.Stop();
            if (Frame.UserSettings.IsFirstStart || Frame.UserSettings.LookForUpdates)
            {
                MessageAfterUpdateCheck(await Frame.CheckForUpdatesAsync(), false);
            }
        }

        /// <summary>
        /// The four repair and uninstall items differ only in the command string taken from
        /// Frame.ITunes and in the title and failure texts passed to StartRepairOrUninstall.
        /// </summary>
        private void ITunesRepairInstallationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartRepairOrUninstall(Frame.ITunes.ITunesModifyPath, Strings.RepairITunes, Strings.CannotRepairITunes);

            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "ITunesRepairInstallationToolStripMenuItem_Click", null, 0);
        }

        private void ITunesUninstallToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartRepairOrUninstall(Frame.ITunes.ITunesUninstallString, Strings.UninstallITunes, Strings.CannotUninstallITunes);
            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "ITunesUninstallToolStripMenuItem_Click", null, 0);
        }

        private void MobileDeviceRepairInstallationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartRepairOrUninstall(Frame.ITunes.MobileDeviceModifyPath, Strings.RepairMobileDevice, Strings.CannotRepairMobileDevice);
            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "MobileDeviceRepairInstallationToolStripMenuItem_Click", null, 0);
        }

        private void MobileDeviceUninstallToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartRepairOrUninstall(Frame.ITunes.MobileDeviceUninstallString, Strings.UninstallMobileDevice, Strings.CannotUninstallMobileDevice);
            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "MobileDeviceUninstallToolStripMenuItem_Click", null, 0);
        }

        /// <summary>
        /// Hands the path of log.txt under Frame.DataPath to Processing.ProgramStart.
        /// </summary>
        private void openLogFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Processing.ProgramStart(Path.Combine(Frame.DataPath, "log.txt"));
            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "openLogFileToolStripMenuItem_Click", null, 0);
        }

        private void VersionHistoryMenuItem_Click(object sender, EventArgs e)
        {
            AddClientControl(VersionHistory, sender);
        }

        /// <summary>
        /// Always shows Explorer first, then toggles its favorites and flips the button's pressed
        /// state alongside it.
        /// </summary>
        private void FavoritesButton_Click(object sender, EventArgs e)
        {
            AddClientControl(Explorer, sender);
            Explorer.ToggleFavorites();
            FavoritesButton.IsPressed = !FavoritesButton.IsPressed;
        }

        /// <summary>
        /// Passes null as sender, unlike most ribbon handlers here, which pass the clicked button.
        /// </summary>
        private void SummaryButton_Click(object sender, EventArgs e)
        {
            AddClientControl(FunctionSummaryControl, null);
            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "SummaryButton_Click", null, 0);
        }
        private void ContactRibbonButton_Click(object sender, EventArgs e)
        {
            AddClientControl(ContactControl, sender);
            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "ContactRibbonButton_Click", null, 0);
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Both outcomes of the assignment page, finished and cancelled, return to the ringtone
        /// maker with a null sender.
        /// </summary>
        private void RingtoneMakerAssignmentControlOnAssignmentFinished(object sender, EventArgs e)
        {
            AddClientControl(RingtoneMaker, null);
            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "RingtoneMakerAssignmentControlOnAssignmentFinished", null, 0);
        }

        private void RingtoneMakerAssignmentControlOnAssignmentCancelled(object sender, EventArgs e)
        {
            AddClientControl(RingtoneMaker, null);
            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "RingtoneMakerAssignmentControlOnAssignmentCancelled", null, 0);
        }

        /// <summary>
        /// A new ringtone leads to the assignment page only on jailbroken devices with major
        /// version 5 or higher. A version 4 device, or one that is not jailbroken, returns early
        /// and stays on the maker.
        /// </summary>
        private void RingtoneMakerOnNewRingtoneCreated(object sender, EventArgs<IMediaData> e)
        {
            if (e == null || e.Value == null)
                return;

            if (!Frame.Device.IsJailbreak || Frame.Device.ProductVersion.Major < 5)
                return;

            AddClientControl(RingtoneMakerAssignment, null);
            RingtoneMakerAssignment.RingtoneToAssign(e.Value);
            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Button click", "RingtoneMakerOnNewRingtoneCreated", null, 0);
        }

        /// <summary>
        /// Marshals through MainSplitContainer itself; collapsing Panel1 hides the whole info
        /// strip.
        /// </summary>
        private void HideInfoStrip(object sender, EventArgs eventArgs)
        {
            if (MainSplitContainer.InvokeRequired)
            {
                MainSplitContainer.Invoke(new Action<object, EventArgs>(HideInfoStrip), sender, eventArgs);
                return;
            }

            MainSplitContainer.Panel1Collapsed = true;
        }

        /// <summary>
        /// Error and notice variant: 9 pt text at (43, 2) in a 68 px strip. When
        /// IsNullOrTrimmedEmpty reports the text as empty, nothing changes, so a strip that is
        /// already visible keeps its old message.
        /// </summary>
        private void ShowInfoStrip(object sender, EventArgs<string> e)
        {
            if (e.Value.IsNullOrTrimmedEmpty())
                return;

            InfoStripDescriptionLabel.Text = e.Value;
            InfoStripDescriptionLabel.Font = new Font("Microsoft Sans Serif", 9, FontStyle.Regular, GraphicsUnit.Point, 0);
            InfoStripDescriptionLabel.Location = new Point(43, 2);

            MainSplitContainer.Panel1Collapsed = false;
            // Sizes the strip panel to the first panel less 8 px; for example, a 1000 px panel
            // gives 992.
            InfoStripPanel.Width = MainSplitContainer.Panel1.Width - 8;
            MainSplitContainer.Panel1MinSize = 68;
            MainSplitContainer.Panel1.Size = new Size(MainSplitContainer.Panel1.Width, 68);
        }

        /// <summary>
        /// Larger variant for transfer results: 11 pt text at (70, 20) next to the given image, in
        /// a 40 px strip. WarningPictureBox keeps this image afterwards, because ShowInfoStrip does
        /// not reset it.
        /// </summary>
        private void ShowTransferedDataInfoStrip(Image image, string message)
        {
            if (message.IsNullOrTrimmedEmpty())
                return;

            InfoStripDescriptionLabel.Text = message;
            InfoStripDescriptionLabel.Font = new Font("Microsoft Sans Serif", 11, FontStyle.Regular, GraphicsUnit.Point, 0);
            InfoStripDescriptionLabel.Location = new Point(70, 20);
            WarningPictureBox.Image = image;
            MainSplitContainer.Panel1Collapsed = false;
            InfoStripPanel.Width = MainSplitContainer.Panel1.Width - 8;
            MainSplitContainer.Panel1MinSize = 40;
            MainSplitContainer.Panel1.Size = new Size(MainSplitContainer.Panel1.Width, 40);
        }

        private void WarningSlidePictureBox_Click(object sender, EventArgs e)
        {
            MainSplitContainer.Panel1Collapsed = true;
        }

        /// <summary>
        /// Also used by SetControlsAccessibility as the fallback page on connect. It navigates
        /// Browser to the comparison address and then shows it with the given sender.
        /// </summary>
        private void VersionComparisonMenuItem_Click(object sender, EventArgs e)
        {
            Browser.Navigate(Frame.ProEdition.VersionCompareUrl);
            AddClientControl(Browser, sender);
        }
        #endregion
    }
}
