/*
 * Lazily builds the main window's content panels, each docked to fill and bound to Frame, and
 * routes their loading, transfer, progress, info-strip and limit events to shared handlers on the
 * form. On load the form queries the limit providers, reads user settings, and shows either the
 * version history or the connection-missing panel. It then starts its timers and the handshake
 * engine. A one-shot timer tick reports the installed iTunes and mobile device components and
 * makes the first connection attempt. Each connect or disconnect event is handled on the UI
 * thread: on connect it checks a signed license and may start a device backup, and on both it
 * disposes and clears the cached device panels so the getters rebuild them for the new state.
 */
using GoogleAnalytics;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Ribbon;
using Evrefen.Drawing.Contracts;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceManager.Controls;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Resources;
using Evrefen.Lima;
using Evrefen.Serialization;
using Evrefen.Web.Service.Contracts;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Evrefen.IDeviceManager.Properties;
using Evrefen.Drawing;
using Image = System.Drawing.Image;
using Timer = System.Windows.Forms.Timer;
using Trace = Evrefen.Common.Trace;
using Application = System.Windows.Forms.Application;


namespace Evrefen.IDeviceManager.Forms
{
	public partial class MainForm : FormGlass
	{
		/// <summary>
		/// Creates the summary panel on first read and subscribes DisplayArea only then, so the
		/// handler is attached once per instance; later reads return the same panel until the
		/// backing field is cleared.
		/// </summary>
		private FunctionSummaryControl FunctionSummaryControl
		{
			get
			{
				if (_functionSummaryControl == null)
				{
					_functionSummaryControl = new FunctionSummaryControl(Frame)
					{
						Dock = DockStyle.Fill
					};
					_functionSummaryControl.DisplayArea += FunctionSummaryControl_DisplayArea;
				}
				return _functionSummaryControl;
			}
		}
		/// <summary>
		/// Download events go to the same File_Uploading and File_Uploaded handlers as uploads, so
		/// both directions share one set of transfer handlers.
		/// </summary>
		private ContactControl ContactControl
		{
			get
			{
				if (_contactControl == null)
				{
					_contactControl = new ContactControl(Frame)
					{
						Dock = DockStyle.Fill
					};
					_contactControl.Loaded += BaseUserControl_Loaded;
					_contactControl.Loading += BaseUserControl_Loading;
					_contactControl.Downloading += File_Uploading;
					_contactControl.Downloaded += File_Uploaded;
					_contactControl.UploadDownloadProgress += File_UploadDownloadProgress;
					_contactControl.ShowNonJailbreakWarning += ShowInfoStrip;
					_contactControl.HideNonJailbreakWarning += HideInfoStrip;
					_contactControl.LimitReached += LimitIsReached;
				}

				return _contactControl;
			}
		}
		/// <summary>
		/// The ??= operator builds the panel only while the field is null; no events are wired for
		/// this panel.
		/// </summary>
		private ConnectionMissingControl ConnectionMissingControl => _connectionMissing ??= new ConnectionMissingControl(Frame)
		{
			Dock = DockStyle.Fill
		};
		/// <summary>
		/// The backup panel reports only its loading phases to the form.
		/// </summary>
		private BackupControl Backup
		{
			get
			{
				if (_backupControl == null)
				{
					_backupControl = new BackupControl(Frame)
					{
						Dock = DockStyle.Fill
					};
					_backupControl.Loading += BaseUserControl_Loading;
					_backupControl.Loaded += BaseUserControl_Loaded;
				}
				return _backupControl;
			}
		}
		
		/// <summary>
		/// DownloadFromIPhone is handled as the start of a loading phase, the same as Loading.
		/// </summary>
		private WhatsAppControl WhatsAppControl
		{
			get
			{
				if (_whatsAppControl == null)
				{
					_whatsAppControl = new WhatsAppControl(Frame)
					{
						Dock = DockStyle.Fill
					};
					_whatsAppControl.Loaded += BaseUserControl_Loaded;
					_whatsAppControl.Loading += BaseUserControl_Loading;
					_whatsAppControl.DownloadFromIPhone += BaseUserControl_Loading;
					_whatsAppControl.Uploading += File_Uploading;
					_whatsAppControl.Uploaded += File_Uploaded;
					_whatsAppControl.Downloading += File_Uploading;
					_whatsAppControl.Downloaded += File_Uploaded;
					_whatsAppControl.UploadDownloadProgress += File_UploadDownloadProgress;
					_whatsAppControl.ShowNonJailbreakWarning += ShowInfoStrip;
					_whatsAppControl.HideNonJailbreakWarning += HideInfoStrip;
					_whatsAppControl.LimitReached += LimitIsReached;
				}
				return _whatsAppControl;
			}
		}
		/// <summary>
		/// Built on first read with an 80 ms interval and its Tick handler attached once; this
		/// getter does not start it. As a Windows Forms timer it ticks on the UI thread.
		/// </summary>
		private Timer DownloadUploadControlTimer
		{
			get
			{
				if (_downloadUploadControlTimer == null)
				{
					_downloadUploadControlTimer = new Timer
					{
						Interval = 80
					};
					_downloadUploadControlTimer.Tick += DownloadUploadControlTimer_Tick;
				}
				return _downloadUploadControlTimer;
			}
		}
		private VersionsHistory VersionHistory => _versionHistory ??= new VersionsHistory(Frame)
		{
			Dock = DockStyle.Fill
		};
		private BrowserControl Browser => _browser ??= new BrowserControl(Frame)
		{
			Dock = DockStyle.Fill
		};
		/// <summary>
		/// The calendar, notes, recording and file-upload panels subscribe the same handler set as
		/// the WhatsApp panel, so a change to any shared handler affects all of them.
		/// </summary>
		private CalendarControl CalendarControl
		{
			get
			{
				if (_calendarControl == null)
				{
					_calendarControl = new CalendarControl(Frame)
					{
						Dock = DockStyle.Fill
					};
					_calendarControl.Loaded += BaseUserControl_Loaded;
					_calendarControl.Loading += BaseUserControl_Loading;
					_calendarControl.DownloadFromIPhone += BaseUserControl_Loading;
					_calendarControl.Uploading += File_Uploading;
					_calendarControl.Uploaded += File_Uploaded;
					_calendarControl.Downloading += File_Uploading;
					_calendarControl.Downloaded += File_Uploaded;
					_calendarControl.UploadDownloadProgress += File_UploadDownloadProgress;
					_calendarControl.ShowNonJailbreakWarning += ShowInfoStrip;
					_calendarControl.HideNonJailbreakWarning += HideInfoStrip;
					_calendarControl.LimitReached += LimitIsReached;
				}
				return _calendarControl;
			}
		}
		private NotesControl NotesControl
		{
			get
			{
				if (_notesControl == null)
				{
					_notesControl = new NotesControl(Frame)
					{
						Dock = DockStyle.Fill
					};
					_notesControl.Loaded += BaseUserControl_Loaded;
					_notesControl.Loading += BaseUserControl_Loading;
					_notesControl.DownloadFromIPhone += BaseUserControl_Loading;
					_notesControl.Uploading += File_Uploading;
					_notesControl.Uploaded += File_Uploaded;
					_notesControl.Downloading += File_Uploading;
					_notesControl.Downloaded += File_Uploaded;
					_notesControl.UploadDownloadProgress += File_UploadDownloadProgress;
					_notesControl.ShowNonJailbreakWarning += ShowInfoStrip;
					_notesControl.HideNonJailbreakWarning += HideInfoStrip;
					_notesControl.LimitReached += LimitIsReached;
				}
				return _notesControl;
			}
		}
		private RecordingControl RecordingControl
		{
			get
			{
				if (_recordingControl == null)
				{
					_recordingControl = new RecordingControl(Frame)
					{
						Dock = DockStyle.Fill
					};
					_recordingControl.Loaded += BaseUserControl_Loaded;
					_recordingControl.Loading += BaseUserControl_Loading;
					_recordingControl.DownloadFromIPhone += BaseUserControl_Loading;
					_recordingControl.Uploading += File_Uploading;
					_recordingControl.Uploaded += File_Uploaded;
					_recordingControl.Downloading += File_Uploading;
					_recordingControl.Downloaded += File_Uploaded;
					_recordingControl.UploadDownloadProgress += File_UploadDownloadProgress;
					_recordingControl.ShowNonJailbreakWarning += ShowInfoStrip;
					_recordingControl.HideNonJailbreakWarning += HideInfoStrip;
					_recordingControl.LimitReached += LimitIsReached;
				}
				return _recordingControl;
			}
		}
		/// <summary>
		/// The license panel raises no loading events; a valid license only refreshes the window
		/// title.
		/// </summary>
		private LicenseControl LicenseControl
		{
			get
			{
				if (_licenseControl == null)
				{
					_licenseControl = new LicenseControl(Frame)
					{
						Dock = DockStyle.Fill
					};
					// Refreshing the title here makes the "Pro-Edition" suffix appear as soon as
					// the license becomes signed.
					_licenseControl.LicenseValid += delegate
					{
						SetApplicationTitle();
					};
				}
				return _licenseControl;
			}
		}
		/// <summary>
		/// The password-protected panel only reports its loading phases.
		/// </summary>
		private DevicePasswordProtectedControl PasswordProtectedControl
		{
			get
			{
				if (_passwordProtectedControl == null)
				{
					_passwordProtectedControl = new DevicePasswordProtectedControl(Frame)
					{
						Dock = DockStyle.Fill
					};
					_passwordProtectedControl.Loading += BaseUserControl_Loading;
					_passwordProtectedControl.Loaded += BaseUserControl_Loaded;
				}
				return _passwordProtectedControl;
			}
		}
		private FileUploadControl FileUploadControl
		{
			get
			{
				if (_fileUploadControl == null)
				{
					_fileUploadControl = new FileUploadControl(Frame)
					{
						Dock = DockStyle.Fill
					};
					_fileUploadControl.Loading += BaseUserControl_Loading;
					_fileUploadControl.Loaded += BaseUserControl_Loaded;
					_fileUploadControl.Uploading += File_Uploading;
					_fileUploadControl.Uploaded += File_Uploaded;
					_fileUploadControl.Downloading += File_Uploading;
					_fileUploadControl.Downloaded += File_Uploaded;
					_fileUploadControl.DownloadFromIPhone += BaseUserControl_Loading;
					_fileUploadControl.UploadDownloadProgress += File_UploadDownloadProgress;
					_fileUploadControl.ShowNonJailbreakWarning += ShowInfoStrip;
					_fileUploadControl.HideNonJailbreakWarning += HideInfoStrip;
					_fileUploadControl.LimitReached += LimitIsReached;
				}
				return _fileUploadControl;
			}
		}
		/// <summary>
		/// Created on first read with no event handlers attached.
		/// </summary>
		private HeifConverterControl HeifConverterControl => _heifConverterControl ??= new HeifConverterControl(Frame)
		{
			Dock = DockStyle.Fill
		};
		/// <summary>
		/// Sets up the ribbon state, the panel cache and the Frame, and subscribes to the Frame's
		/// events before the form loads.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
			// Keyed by an int, each entry pairs a content control with a ribbon item.
			_lastSelectedTabControls = new Dictionary<int, Tuple<Control, IRibbonBase>>();
			// These ribbon groups, tabs and the summary button copy the container panel's designer
			// Enabled state until SetControlsAccessibility updates them.
			PersonalRibbonGroup.Enabled = ControlContainerPanel.Enabled;
			FunctionsRibbonGroup.Enabled = ControlContainerPanel.Enabled;
			ServiceRibbonTab.Enabled = ControlContainerPanel.Enabled;
			MessagesRibbonTab.Enabled = ControlContainerPanel.Enabled;
			DeviceStorageRibbonTab.Enabled = ControlContainerPanel.Enabled;
			SummaryButton.Enabled = ControlContainerPanel.Enabled;
			_frame = new Frame(this);
			_frame.CultureChanged += Frame_CultureChanged;
			// Connect and disconnect share one handler, which branches on the event's message.
			_frame.IPhoneConnected += Frame_IPhoneConnectionChanged;
			_frame.IPhoneDisconnected += Frame_IPhoneConnectionChanged;
			_frame.ConnectingFailed += OnConnectingFailed;
			_frame.PreInitialized += OnPreInitialized;
			// The Arabic language menu item is hidden from the start.
			ArabicMenuItem.Visible = false;
		}
		/// <summary>
		/// Prepares settings, limits and the first panel, then starts the timers and background
		/// connection work.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			SetCultureTexts();
			// Each of the four limit providers is asked for its limit up front; the return values
			// are not used here.
			Frame.GetLimitProvider(LimitationType.Download).GetLimit();
			Frame.GetLimitProvider(LimitationType.Export).GetLimit();
			Frame.GetLimitProvider(LimitationType.Upload).GetLimit();
			Frame.GetLimitProvider(LimitationType.Default).GetLimit();
			AutoUpdateCheckMenuItem.Checked = Frame.UserSettings.LookForUpdates;
			RunAppLauncherToolStripMenuItem.Checked = IDMLauncherService.IsInstalled;
			// Starts in the disconnected state so device-dependent commands stay off until a
			// connection event arrives.
			SetControlsAccessibility(NotificationMessage.Disconnected);
			// Shows the version history once per version increase. With a stored visited version
			// of 5 and a current version of 6, on a start that is not the first, the history opens
			// and 6 is stored; on the next start 6 < 6 is false, so the connection-missing panel
			// is shown instead.
			if (Frame.UserSettings.VisitVersionsHistory != null && Frame.UserSettings.VisitVersionsHistory < Frame.InternalProductVersion && !Frame.UserSettings.IsFirstStart)
			{
				VersionHistoryMenuItem_Click(sender, e);
				Frame.UserSettings.VisitVersionsHistory = Frame.InternalProductVersion;
			}
			else
			{
				AddClientControl(ConnectionMissingControl, sender);
			}
			UpdateTimer.Start();
			SetApplicationTitle();
			// Subscribed here rather than in the constructor; it depends on Frame.Device, which is
			// read only at load.
			_frame.Device.ItemSent += Frame_Device_ItemSentToServer;
			// The first tick of this timer performs the initial connection attempt.
			iTunesInstallCheck.Start();
			// An async void call, so Load continues past it as soon as the handshake start reaches
			// its first await.
			ConnectingIManagerApp();
			EasyTracker.GetTracker().SendView("iDevice Manager");
			EasyTracker.GetTracker().SendEvent("Screen loaded", "iDevice Manager");
		}
		/// <summary>
		/// Can be reached from a non-UI event such as LicenseValid, so off the UI thread it
		/// re-enters itself through Invoke. A Signed status appends " Pro-Edition" to the product
		/// name; any other status shows the bare product name.
		/// </summary>
		private void SetApplicationTitle()
		{
			if (InvokeRequired)
			{
				Invoke(new Action(SetApplicationTitle));
			}
			else if (Frame.LicenseChecker.LicenseStatus == LicenseStatus.Signed)
			{
				Text = "{0} Pro-Edition".FormatPlaceHolders(Application.ProductName);
			}
			else
			{
				Text = Application.ProductName;
			}
		}

		/// <summary>
		/// Runs once: the timer is stopped first. The first try fills the status label and menu
		/// items, and any exception there is logged so the connection attempt in the second try
		/// still runs.
		/// </summary>
		private async void iTunesInstallCheck_Tick(object sender, EventArgs e)
		{
			try
			{
				iTunesInstallCheck.Stop();
				ITunes iTunes = Frame.ITunes;
				// Shows the product version read from the iTunes file info, or Strings.Not when no
				// file info is present.
				ITunesMobileLabel.Text = Strings.InstalledITunes.FormatPlaceHolders(iTunes.ITunesFileInfo != null ? Frame.ITunes.ITunesFileInfo.ReadProductVersion : Strings.Not);
				ITunesMobileLabel.ToolTipText = ITunesMobileLabel.Text;
				// A parent menu is visible when either its repair path or its uninstall string is
				// set, and each child needs its own value. For example, a modify path with an
				// empty uninstall string shows the parent and the Repair item but hides Uninstall.
				iTunesToolStripMenuItem.Visible = !iTunes.ITunesModifyPath.IsNullOrTrimmedEmpty() || !iTunes.ITunesUninstallString.IsNullOrTrimmedEmpty();
				ITunesUninstallToolStripMenuItem.Visible = !iTunes.ITunesUninstallString.IsNullOrTrimmedEmpty();
				ITunesRepairInstallationToolStripMenuItem.Visible = !iTunes.ITunesModifyPath.IsNullOrTrimmedEmpty();
				MobileDeviceToolStripMenuItem.Visible = !iTunes.MobileDeviceModifyPath.IsNullOrTrimmedEmpty() || !iTunes.MobileDeviceUninstallString.IsNullOrTrimmedEmpty();
				MobileDeviceRepairInstallationToolStripMenuItem.Visible = !iTunes.MobileDeviceModifyPath.IsNullOrTrimmedEmpty();
				MobileDeviceUninstallToolStripMenuItem.Visible = !iTunes.MobileDeviceUninstallString.IsNullOrTrimmedEmpty();
			}
			catch (Exception exceptionObject)
			{
				Trace.WriteLine(null, TraceLevel.Error, exceptionObject);
			}
			try
			{
				// Enters the loading state before connecting; BaseUserControl_Loaded runs only
				// after ConnectAsync completes without throwing.
				BaseUserControl_Loading(sender, new EventArgs<string>(Strings.Connecting));
				Trace.WriteLine(null, TraceLevel.Verbose, "Connect =>");
				await Frame.ConnectAsync();
				Trace.WriteLine(null, TraceLevel.Verbose, "Connect <=");
				BaseUserControl_Loaded(sender, e);
			}
			catch (Exception exceptionObject2)
			{
				Trace.WriteLine(null, TraceLevel.Error, exceptionObject2);
			}
		}
		/// <summary>
		/// An async void call, so control returns to the caller when Start first awaits.
		/// </summary>
		private async void ConnectingIManagerApp()
		{
			await Frame.ShakeHandsEngine.Start();
		}
		/// <summary>
		/// One-shot recheck of a signed license whose check limit is reached, started from the
		/// connection handler. Yes revalidates the license online. No resets the limit providers,
		/// saves the settings and deletes the license information.
		/// </summary>
		private async void ConstraintCheckingTimer_Tick(object sender, EventArgs e)
		{
			ConstraintCheckingTimer.Stop();
			Trace.WriteLine(null, TraceLevel.Info, "ConstraintCheckingTimer_Tick =>");
			if (Frame.LicenseChecker.LicenseStatus == LicenseStatus.Signed)
			{
				if (Frame.UserSettings.License.IsMaxChecksReached)
				{
					if (MessageBox.Show(this, Strings.LicenseValidationConstraintChecking, Strings.Info, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					{
						try
						{
							Trace.WriteLine(null, TraceLevel.Verbose, "User has 'Yes' clicked");
							Trace.WriteLine(null, TraceLevel.Verbose, "Validate lic =>");
							// Unlike the connection handler, this call passes ignoreStat: true.
							Tuple<bool, ErrorType?> tuple = await Frame.ProEdition.ValidateLicenseAsync(ignoreStat: true);
							Trace.WriteLine(null, TraceLevel.Verbose, "Validate lic <=");
							EasyTracker.GetTracker().SendEvent("License", "ConstraintCheckingTimer_Tick", tuple.Item1.ToString());
							ErrorType? item = tuple.Item2;
							// Comparing the nullable with an enum value is true only when Item2
							// holds licence_expired; a null Item2 compares false.
							ErrorType num = ErrorType.licence_expired;
							if (item == num)
							{
								if (MessageBox.Show(this, string.Format(Strings.ERROR_LicenseExpired, Frame.LicenseChecker.LicenseKey), Strings.Info, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
								{
									Processing.LoadURLinBrowser(Frame.ProEdition.LicenseRenewUrl);
									EasyTracker.GetTracker().SendEvent("License", "ConstraintCheckingTimer_Tick", "Renew license");
								}
								// The license information is deleted whether or not the user chose
								// to renew.
								Frame.LicenseChecker.DeleteInformation();
							}
						}
						catch (HttpRequestException exceptionObject)
						{
							// Network failures are logged as warnings and other failures as
							// errors; in both cases the license information is kept.
							Trace.WriteLine(null, TraceLevel.Warning, exceptionObject);
						}
						catch (Exception exceptionObject2)
						{
							Trace.WriteLine(null, TraceLevel.Error, exceptionObject2);
						}
					}
					else
					{
						Trace.WriteLine(null, TraceLevel.Verbose, "User has 'No' clicked");
						Frame.ResetLimitProviders();
						Frame.SaveUserSettings();
						Frame.LicenseChecker.DeleteInformation();
					}
				}
			}
			Trace.WriteLine(null, TraceLevel.Info, "ConstraintCheckingTimer_Tick <=");
		}
		/// <summary>
		/// Manual retry of the same connection used by the startup tick.
		/// </summary>
		private async void ConnectButton_Click(object sender, EventArgs e)
		{
			await Frame.ConnectAsync();
		}
		/// <summary>
		/// Handles both connect and disconnect. On connect it shows device info, checks the license
		/// and may back up the device; in every case it then rebuilds the panel cache and updates
		/// which commands are enabled.
		/// </summary>
		private async void Frame_IPhoneConnectionChanged(object sender, ConnectEventArgs e)
		{
			// A null argument is ignored and leaves the panels and controls as they are.
			if (e == null)
			{
				return;
			}
			// Invoke blocks until the UI-thread call finishes, and that call does all the work, so
			// this thread returns.
			if (InvokeRequired)
			{
				Invoke(new Action<object, ConnectEventArgs>(Frame_IPhoneConnectionChanged), sender, e);
				return;
			}
			_ = Frame.UserSettings.CultureInfo;
			try
			{
				if (e.Message == NotificationMessage.Connected)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, Frame.LicenseChecker.LicenseKey);
					Trace.WriteLine(null, TraceLevel.Verbose, Frame.LicenseChecker.LicenseStatus.ToString());
					// Device info is set before the license checks, so it appears even if
					// validation fails.
					SetDeviceInfo();
					if (Frame.LicenseChecker.LicenseStatus == LicenseStatus.Signed)
					{
						// When the check limit is reached, the user dialog is left to the
						// constraint timer's tick and no online validation happens here.
						if (Frame.UserSettings.License.IsMaxChecksReached)
						{
							ConstraintCheckingTimer.Start();
						}
						else
						{
							try
							{
								Trace.WriteLine(null, TraceLevel.Verbose, "Validate lic =>");
								Tuple<bool, ErrorType?> tuple = await Frame.ProEdition.ValidateLicenseAsync(ignoreStat: false);
								Trace.WriteLine(null, TraceLevel.Verbose, "Validate lic <=");
								EasyTracker.GetTracker().SendEvent("License", "Frame_IPhoneConnectionChanged", tuple.Item1.ToString());
								ErrorType? item = tuple.Item2;
								ErrorType num = ErrorType.licence_expired;
								if (item == num)
								{
									if (MessageBox.Show(this, string.Format(Strings.ERROR_LicenseExpired, Frame.LicenseChecker.LicenseKey), Strings.Info, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
									{
										Processing.LoadURLinBrowser(Frame.ProEdition.LicenseRenewUrl);
										EasyTracker.GetTracker().SendEvent("License", "Frame_IPhoneConnectionChanged", "Renew license");
									}
									Frame.LicenseChecker.DeleteInformation();
								}
							}
							catch (HttpRequestException exceptionObject)
							{
								Trace.WriteLine(null, TraceLevel.Warning, exceptionObject);
								EasyTracker.GetTracker().SendException(exceptionObject, false);
							}
							catch (Exception exceptionObject2)
							{
								Trace.WriteLine(null, TraceLevel.Error, exceptionObject2);
							}
						}
					}
					// Backs up when the device has no backup or its last one is over three days
					// old. A backup 4 days old gives TotalDays 4 > 3, so a new one starts; one 2
					// days old is skipped.
					if (!Frame.Device.HasBackup || (Frame.Device.HasBackup && DateTime.Now.Subtract(Frame.Device.Backup.LastBackupDate).TotalDays > 3))
					{
						Trace.WriteLine(null, TraceLevel.Verbose, "Start device backup from method Frame_IPhoneConnectionChanged");
						BaseUserControl_Loading(sender, new EventArgs<string>(Strings.PrepareFirstStart));
						// Both callbacks use Invoke so their UI work runs on the form's thread.
						// Success and failure alike end the loading state and apply the
						// connection's accessibility again.
						Frame.Device.CreateBackup(delegate
						{
							Invoke((Action)delegate
							{
								Trace.WriteLine(null, TraceLevel.Verbose, "Device backup done from method Frame_IPhoneConnectionChanged");
								BaseUserControl_Loaded(sender, EventArgs.Empty);
								SetControlsAccessibility(e.Message);
							});
						}, delegate (string errorMessage)
						{
							Invoke((Action)delegate
							{
								Trace.WriteLine(null, TraceLevel.Error, "Device backup crashed in method Frame_IPhoneConnectionChanged with error: " + errorMessage);
								BaseUserControl_Loaded(sender, EventArgs.Empty);
								SetControlsAccessibility(e.Message);
							});
						});
					}
				}
				// Sizes the messages group to its three buttons plus 2 pixels.
				MessagesRibbonGroup.Width = SMSRibbonButton.Width + IMessageRibbonButton.Width + WhatsAppRibbonButton.Width + 2;
			}
			catch (Exception exceptionObject3)
			{
				Trace.WriteLine(null, TraceLevel.Error, exceptionObject3);
			}
			// Disposes each cached device panel and clears its field, on connect and disconnect
			// alike, so the next getter read builds a fresh panel and subscribes its handlers
			// again.
			_emailControl?.Dispose();
			_emailControl = null;
			_shortMessageSMSControl?.Dispose();
			_shortMessageSMSControl = null;
			_shortMessageiMessageControl?.Dispose();
			_shortMessageiMessageControl = null;
			_whatsAppControl?.Dispose();
			_whatsAppControl = null;
			_storageControl?.Dispose();
			_storageControl = null;
			_backupControl?.Dispose();
			_backupControl = null;
			_musicControl?.Dispose();
			_musicControl = null;
			_videoControl?.Dispose();
			_videoControl = null;
			_ringtoneControl?.Dispose();
			_ringtoneControl = null;
			_pictureControl?.Dispose();
			_pictureControl = null;
			_ringtoneMaker?.Dispose();
			_ringtoneMaker = null;
			_contactControl?.Dispose();
			_contactControl = null;
			_ringtoneMakerAssignmentControl?.Dispose();
			_ringtoneMakerAssignmentControl = null;
			_calendarControl?.Dispose();
			_calendarControl = null;
			_notesControl?.Dispose();
			_notesControl = null;
			_recordingControl?.Dispose();
			_recordingControl = null;
			_fileUploadControl?.Dispose();
			_fileUploadControl = null;
			// Applies the accessibility for this message after the cache is cleared; a running
			// backup applies it once more when it finishes.
			SetControlsAccessibility(e.Message);
		}
	}
}
