using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls.Ribbon;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceManager.Controls;
using Evrefen.IDeviceManager.Resources;
using Evrefen.Web.Service.Contracts;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Forms
{
    /// <summary>
    /// The client area, the transfer display, the limit notice, the texts of the window and the
    /// menu items of the options menu.
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// Written on the transfer thread and read by the timer on the UI thread. Swapping one
        /// reference keeps the file text and its progress together as a pair.
        /// </summary>
        private volatile Tuple<string, ProgressEventArgs> _transferProgress;

        /// <summary>
        /// Shows the control in the client area (beside the transfer display), presses the ribbon
        /// button that asked for it and remembers both for the ribbon tab now selected.
        /// </summary>
        private void AddClientControl(Control control, object sender)
        {
            if (control == null)
                return;

            // A sender that is no ribbon button leaves no button pressed, and it is stored as null
            // below.
            var ribbonButton = sender as IRibbonBase;
            // The connect button shows the connection, not the client control.
            if (_selectedRibbonButton != null && _selectedRibbonButton != ConnectButton)
                _selectedRibbonButton.IsPressed = false;
            if (ribbonButton != null)
            {
                _selectedRibbonButton = ribbonButton;
                if (ribbonButton != ConnectButton)
                    ribbonButton.IsPressed = true;
            }

            ControlContainerPanel.SuspendLayout();
            // The collection is copied first, because removing controls while enumerating it would
            // throw.
            foreach (Control client in ControlContainerPanel.Controls.Cast<Control>().ToArray())
            {
                // The transfer display always stays. Removed controls are not disposed, so they
                // can be shown again when their tab is selected.
                if (client != UploadDownloadControl && client != control)
                    ControlContainerPanel.Controls.Remove(client);
            }
            if (!ControlContainerPanel.Controls.Contains(control))
                ControlContainerPanel.Controls.Add(control);
            ControlContainerPanel.ResumeLayout(true);

            // The entry is keyed by the tab selected at this moment, so callers select the tab
            // before calling in.
            _lastSelectedTabControls[MainRibbonControl.SelectedIndex] = new Tuple<Control, IRibbonBase>(control, ribbonButton);
        }

        private void MainRibbonControl_Selected(object sender, TabControlEventArgs e)
        {
            // Going back to a tab shows the control last opened from it.
            Tuple<Control, IRibbonBase> last;
            // TabPageIndex is -1 when no page is selected. A control disposed since it was stored
            // is not shown again.
            if (e.TabPageIndex >= 0 && _lastSelectedTabControls.TryGetValue(e.TabPageIndex, out last) && !last.Item1.IsDisposed)
                AddClientControl(last.Item1, last.Item2);
        }

        private void FunctionSummaryControl_DisplayArea(object sender, EventArgs<ContentType> e)
        {
            // Each case selects the tab first so that AddClientControl stores the control under
            // that tab. Selecting the tab may briefly show the tab's last control before the
            // button click replaces it.
            switch (e.Value)
            {
                case ContentType.Music:
                    MainRibbonControl.SelectTab(MediaRibbonTab);
                    MusicButton_Click(MusicButton, e);
                    break;
                case ContentType.Video:
                    MainRibbonControl.SelectTab(MediaRibbonTab);
                    VideoButton_Click(VideoButton, e);
                    break;
                case ContentType.Picture:
                    MainRibbonControl.SelectTab(MediaRibbonTab);
                    PictureButton_Click(PictureButton, e);
                    break;
                case ContentType.Ringtones:
                    MainRibbonControl.SelectTab(MediaRibbonTab);
                    RingtoneButton_Click(RingtoneButton, e);
                    break;
                case ContentType.RingtoneMaker:
                    MainRibbonControl.SelectTab(MediaRibbonTab);
                    RingtoneEditorButton_Click(RingtoneEditorButton, e);
                    break;
                case ContentType.RingtoneAssignment:
                    MainRibbonControl.SelectTab(MediaRibbonTab);
                    RingtoneAssignmentButton_Click(RingtoneAssignmentButton, e);
                    break;
                case ContentType.Contacts:
                    MainRibbonControl.SelectTab(MediaRibbonTab);
                    ContactRibbonButton_Click(ContactRibbonButton, e);
                    break;
                case ContentType.iManager:
                    MainRibbonControl.SelectTab(MediaRibbonTab);
                    IManagerButton_Click(IManagerButton, e);
                    break;
                case ContentType.HeiConverter:
                    MainRibbonControl.SelectTab(MediaRibbonTab);
                    HeifConverterButton_Click(HeifConverterButton, e);
                    break;
                case ContentType.SMS:
                    MainRibbonControl.SelectTab(MessagesRibbonTab);
                    SMSRibbonButton_Click(SMSRibbonButton, e);
                    break;
                case ContentType.IMessages:
                    MainRibbonControl.SelectTab(MessagesRibbonTab);
                    IMessageRibbonButton_Click(IMessageRibbonButton, e);
                    break;
                case ContentType.Email:
                    MainRibbonControl.SelectTab(MessagesRibbonTab);
                    MailRibbonButton_Click(MailRibbonButton, e);
                    break;
                case ContentType.WhatsApp:
                    MainRibbonControl.SelectTab(MessagesRibbonTab);
                    WhatsAppRibbonButton_Click(WhatsAppRibbonButton, e);
                    break;
                case ContentType.Explorer:
                    MainRibbonControl.SelectTab(DeviceStorageRibbonTab);
                    FileExplorerButton_Click(FileExplorerButton, e);
                    break;
                case ContentType.Storage:
                    MainRibbonControl.SelectTab(DeviceStorageRibbonTab);
                    StorageRibbonButton_Click(StorageRibbonButton, e);
                    break;
                case ContentType.Backup:
                    MainRibbonControl.SelectTab(DeviceStorageRibbonTab);
                    BackupRibbonButton_Click(BackupRibbonButton, e);
                    break;
            }
        }

        #region Transfer display

        private void File_Uploading(object sender, EventArgs<string> e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, EventArgs<string>>(File_Uploading), sender, e);
                return;
            }
            // Clears the previous transfer's state so the timer cannot show it for the new file,
            // which starts at 0 of 100.
            _transferProgress = null;
            UploadDownloadControl.Update(e.Value, new ProgressEventArgs(0, 100));
            UploadDownloadControl.Visible = true;
            DownloadUploadControlTimer.Start();
        }

        /// <summary>
        /// Raised on the transfer thread and never marshalled, so nothing here may touch a control.
        /// </summary>
        private void File_UploadDownloadProgress(object sender, EventArgs<string, ProgressEventArgs> e)
        {
            // Only the newest state is kept; the timer shows it.
            _transferProgress = new Tuple<string, ProgressEventArgs>(e.Value, e.Value2);
        }

        private void File_Uploaded(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, EventArgs>(File_Uploaded), sender, e);
                return;
            }
            // Progress raised after this point is stored but not shown, because the timer is
            // stopped. The next File_Uploading clears it.
            DownloadUploadControlTimer.Stop();
            _transferProgress = null;
            UploadDownloadControl.Visible = false;
        }

        private void DownloadUploadControlTimer_Tick(object sender, EventArgs e)
        {
            Tuple<string, ProgressEventArgs> progress = _transferProgress;
            // Nothing has arrived yet for this transfer, so the display keeps its start state.
            if (progress == null || progress.Item2 == null)
                return;
            try
            {
                UploadDownloadControl.Update(progress.Item1, progress.Item2);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
        }

        #endregion

        private void LimitIsReached(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // Invoke, not BeginInvoke: the raising thread waits until the user has answered.
                Invoke(new Action<object, EventArgs>(LimitIsReached), sender, e);
                return;
            }
            // The free edition's limit: the user may go to the licence page.
            if (MessageBox.Show(this, Strings.ERROR_MaxFreeUsagesIsReached, Strings.Info, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                // The Service tab is selected first so that the upgrade view is remembered for
                // that tab.
                MainRibbonControl.SelectTab(ServiceRibbonTab);
                VersionUpgradeRibbonButton_Click(VersionUpgradeRibbonButton, e);
            }
        }

        private void SetCultureTexts()
        {
            SetApplicationTitle();
            EmptyRibbonTab.Text = Strings.Summary;
            MediaRibbonTab.Text = Strings.Multimedia;
            MessagesRibbonTab.Text = Strings.Messages;
            DeviceStorageRibbonTab.Text = Strings.Storage;
            ServiceRibbonTab.Text = Strings.Service;
            SummaryButton.Text = Strings.Summary;
            ExitButton.Text = Strings.Exit;
            ConnectButton.Text = Strings.ConnectToIPhone;
            PictureButton.Text = Strings.Picture;
            VideoButton.Text = Strings.Video;
            MusicButton.Text = Strings.Music;
            RingtoneButton.Text = Strings.Ringtone;
            RingtoneEditorButton.Text = Strings.RingtoneEditor;
            RingtoneAssignmentButton.Text = Strings.ToneAssignment;
            HeifConverterButton.Text = Strings.HeifConverter;
            IManagerButton.Text = Strings.IManagerButtonText;
            ContactRibbonButton.Text = Strings.Contacts;
            CalendarRibbonButton.Text = Strings.Calendar;
            NotesRibbonButton.Text = Strings.Notes;
            RecordingsRibbonButton.Text = Strings.Recording;
            SMSRibbonButton.Text = Strings.SMS;
            IMessageRibbonButton.Text = Strings.IMessage;
            WhatsAppRibbonButton.Text = Strings.WhatsApp;
            MailRibbonButton.Text = Strings.Mail;
            FileExplorerButton.Text = Strings.FileExplorer;
            StorageRibbonButton.Text = Strings.Storage;
            BackupRibbonButton.Text = Strings.Backup;
            FavoritesButton.Text = Strings.Favorites;
            AppleButton.Text = Strings.Apple;
            ServiceButton.Text = Strings.Service;
            InternetButton.Text = Strings.Internet;
            FacebookRibbonButton.Text = Strings.Facebook;
            VersionUpgradeRibbonButton.Text = Strings.Upgrade;
            ViewDescLabel.Text = Strings.View;
            OptionsLabel.Text = Strings.Options;
            LanguagesMenuItem.Text = Strings.Languages;
            CheckForUpdatesMenuItem.Text = Strings.CheckForUpdate;
            AutoUpdateCheckMenuItem.Text = Strings.AutoUpdateCheck;
            RunAppLauncherToolStripMenuItem.Text = Strings.RunAppLauncher;
            VersionHistoryMenuItem.Text = Strings.VersionHistory;
            VersionComparisonMenuItem.Text = Strings.VersionComparision;
            EnterLicenseMenuItem.Text = Strings.EnterLicenseKey;
            ITunesRepairInstallationToolStripMenuItem.Text = Strings.RepairInstall;
            MobileDeviceRepairInstallationToolStripMenuItem.Text = Strings.RepairInstall;
            ITunesUninstallToolStripMenuItem.Text = Strings.Uninstall;
            MobileDeviceUninstallToolStripMenuItem.Text = Strings.Uninstall;
            iTunesMediaPathToolStripMenuItem.Text = Strings.SelectiTunesMediaPath;
            openLogFileToolStripMenuItem.Text = Strings.OpenLogFile;
            // The items are cleared first so that a change of language replaces the view names
            // instead of adding them again.
            ViewComboBox.Items.Clear();
            ViewComboBox.Items.AddRange(new object[] { Strings.LargeIcon, Strings.SmallIcon, Strings.List, Strings.Details });
            if (Frame.Device.IsConnected)
                ConnectionStatusToolStrip.Text = Strings.Connected;
            else
                ConnectionStatusToolStrip.Text = Strings.Disconnected;
        }

        /// <summary>
        /// Runs the repair or uninstall command of an installation (as the registry keeps it,
        /// e.g. MsiExec.exe /X{...}) once the user agrees.
        /// </summary>
        private void StartRepairOrUninstall(string commandLine, string question, string errorMessage)
        {
            // For an empty or blank command nothing is asked.
            if (commandLine.IsNullOrTrimmedEmpty())
                return;
            if (MessageBox.Show(this, question, Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            try
            {
                string fileName = commandLine.Trim();
                string arguments = null;
                // A quoted path may contain spaces. For example, "C:\Program Files\x\setup.exe"
                // /repair gives the file C:\Program Files\x\setup.exe and the arguments /repair.
                // Without a closing quote, end is -1 and Substring throws, which the catch reports
                // with errorMessage.
                if (fileName.StartsWith("\""))
                {
                    int end = fileName.IndexOf('"', 1);
                    arguments = fileName.Substring(end + 1).Trim();
                    fileName = fileName.Substring(1, end - 1);
                }
                else if (fileName.IndexOf(' ') > 0)
                {
                    arguments = fileName.Substring(fileName.IndexOf(' ') + 1);
                    fileName = fileName.Substring(0, fileName.IndexOf(' '));
                }
                Process.Start(fileName, arguments);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                MessageBox.Show(this, errorMessage, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Offers the newer version found by the update check; says so when there is none and the
        /// user asked.
        /// </summary>
        private void MessageAfterUpdateCheck(ApplicationInfoResponse applicationInfo, bool showNoUpdateMessage)
        {
            if (applicationInfo != null)
            {
                // The URL is only checked after a Yes, so a Yes with an empty URL opens nothing.
                if (MessageBox.Show(this, Strings.NewerVersionOnline, Strings.Info, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes
                    && !applicationInfo.DownloadUrl.IsNullOrTrimmedEmpty())
                    Processing.LoadURLinBrowser(applicationInfo.DownloadUrl);
            }
            else if (showNoUpdateMessage)
            {
                MessageBox.Show(this, Strings.NonUpdateAvailable, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private async void CheckForUpdatesMenuItem_Click(object sender, EventArgs e)
        {
            // The user asked for this check, so "no update" is reported as well. A null result
            // counts as no newer version.
            MessageAfterUpdateCheck(await Frame.CheckForUpdatesAsync(), true);
        }

        private void AutoUpdateCheckMenuItem_Click(object sender, EventArgs e)
        {
            // The menu check mark is read back from the setting, so the two always agree.
            Frame.UserSettings.LookForUpdates = !Frame.UserSettings.LookForUpdates;
            AutoUpdateCheckMenuItem.Checked = Frame.UserSettings.LookForUpdates;
        }

        private void RunAppLauncherToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (IDMLauncherService.IsInstalled)
                {
                    // The service is stopped before it is removed.
                    IDMLauncherService.Stop();
                    IDMLauncherService.Uninstall();
                }
                else
                {
                    IDMLauncherService.Install();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            // The check mark shows the service's actual state, including when install or uninstall
            // failed and was only logged.
            RunAppLauncherToolStripMenuItem.Checked = IDMLauncherService.IsInstalled;
        }

        private void iTunesMediaPathToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Frame.SelectAndSetITunesMediaPath(true);
        }
    }
}
