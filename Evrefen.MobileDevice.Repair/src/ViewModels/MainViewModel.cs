/*
 * Drives a step-by-step repair wizard. Next and Back change _currentStep, and SetActiveStep
 * redraws text, icon and buttons for that step. For the waiting steps it also restarts the
 * connectivity observer with the matching callback. The flow runs from Ready, through installation
 * if needed, to WaitForDisconnection. Unplugging the device starts the repair and moves to
 * WaitForConnection. Replugging looks up the device and ends at Repaired, or at a trust step on
 * lockdown pairing errors. Observer callbacks run on the thread pool, while RepairLockdown and
 * RepairCompleted re-enter themselves on the UI dispatcher.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using RelayCommand = GalaSoft.MvvmLight.CommandWpf.RelayCommand;
using iMobileDevice.Lockdown;
using MaterialDesignThemes.Wpf;
using Evrefen.App.Messaging;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.MobileDevice.AMD;
using Evrefen.MobileDevice.Repair.Strings;

namespace Evrefen.MobileDevice.Repair.ViewModels
{
	public class MainViewModel : ViewModelBase
	{
		private readonly AmdInstallationService _amdInstallationService;
		private readonly IAmdService _amdService;
		private readonly IRepairService _amdRepairService;
		private readonly IConnectivityObserver _connectivityObserver;
		private readonly IConnector _connector;
		private readonly ConnectivitySettings _connectivitySettings;
		private readonly IMessagingService _messagingService;
		/// <summary>
		/// Created in OnLoaded and cancelled in OnUnloaded. RepairLockdown reads its token, so the
		/// view must have loaded before repair starts.
		/// </summary>
		private CancellationTokenSource _cancellationTokenSource;
		private readonly ResourceLoader _resource;
		/// <summary>
		/// This is the wizard's only state. Every transition assigns it and then calls
		/// SetActiveStep so the UI and observer follow.
		/// </summary>
		private Steps _currentStep;

		public MainViewModel(
			IMessagingService messagingService,
			IRepairService amdRepairService,
			IAmdService amdService,
			AmdInstallationService amdInstallationService,
			IConnectivityObserver connectivityObserver,
			IConnector connector,
			ConnectivitySettings connectivitySettings,
			ILogging logging) : base(logging)
		{
			_messagingService = messagingService;
			_amdRepairService = amdRepairService;
			_amdService = amdService;
			_amdInstallationService = amdInstallationService;
			_connectivityObserver = connectivityObserver;
			_connector = connector;
			_connectivitySettings = connectivitySettings;
			_resource = ResourceLoader.GetForCurrentView();
			_amdInstallationService.Progress += AmdInstallationServiceOnProgress;
			_amdInstallationService.Done += AmdInstallationServiceOnDone;
		}


		public bool CanGoBack
		{
			get => GetValue(nameof(CanGoBack), true);
			set => SetValue(value);
		}

		public bool CanGoNext
		{
			get => GetValue(nameof(CanGoNext), true);
			set => SetValue(value);
		}

		public string Text
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public string NextButtonText
		{
			get => GetValue<string>();
			set => SetValue(value);
		}


		public string BackButtonText
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public bool InRepairProgress
		{
			get => GetValue(nameof(InRepairProgress), false);
			set => SetValue(value);
		}

		public PackIconKind Icon
		{
			get => GetValue(nameof(Icon), PackIconKind.ProgressHelper);
			set => SetValue(value);
		}

		public bool ShowProgressBar
		{
			get => GetValue(nameof(ShowProgressBar), false);
			set => SetValue(value);
		}

		public double ProgressBarValue
		{
			get => GetValue(nameof(ProgressBarValue), 0d);
			set => SetValue(value);
		}

		public double ProgressBarMax
		{
			get => GetValue(nameof(ProgressBarMax), 0d);
			set => SetValue(value);
		}

		public double ProgressBarMin
		{
			get => GetValue(nameof(ProgressBarMin), 0d);
			set => SetValue(value);
		}

		/// <summary>
		/// The second argument keeps a strong reference to the command's target. A new command
		/// object is created on each property read.
		/// </summary>
		public ICommand NextCommand => new RelayCommand(ExecuteNextCommand, true);

		/// <summary>
		/// Back behaves by step. At Ready it closes the window. At WaitForDisconnection it returns
		/// to Ready. At the trust and connection steps it returns to WaitForDisconnection, which
		/// restarts the observer with the disconnect callback. At other steps it does nothing.
		/// </summary>
		public ICommand BackCommand => new RelayCommand(() =>
		{
			try
			{
				if (_currentStep == Steps.Ready)
				{
					CloseWindow?.Invoke();
				}
				else if (_currentStep == Steps.WaitForDisconnection)
				{
					_currentStep = Steps.Ready;
					SetActiveStep();
				}
				else if (_currentStep == Steps.WaitForTrustComputer
						 || _currentStep == Steps.TrustComputerDenied
						 || _currentStep == Steps.WaitForConnection)
				{
					_currentStep = Steps.WaitForDisconnection;
					SetActiveStep();
				}
			}
			catch (Exception ex)
			{
				Logging.Error(ex);
			}
		}, true);

		public Action CloseWindow;

		/// <summary>
		/// This is async void, so every exception is caught and logged here rather than escaping to
		/// the dispatcher.
		/// </summary>
		private async void ExecuteNextCommand()
		{
			try
			{
				if (_currentStep == Steps.Ready)
				{
					try
					{
						// A failure to stop the launcher is only logged, so the wizard still
						// continues.
						LauncherService.Stop();
					}
					catch (Exception ex)
					{
						Logging.Error(ex);
					}
					// Installation is skipped when the service is already present, going straight
					// to waiting for disconnection.
					if (_amdService.IsInstalled())
					{
						StartRepair();
					}
					else
					{
						await StartAmdServiceInstallationAsync();
					}
				}
				else if (_currentStep == Steps.WaitForInstallation)
				{
					// Next here moves on to the repair without waiting for the installer's Done
					// event.
					StartRepair();
				}
				else if (_currentStep == Steps.WaitForDisconnection)
				{
					await RepairLockdown();
				}
				else if (_currentStep == Steps.WaitForConnection)
				{
					// Next here jumps to Repaired without looking up the device.
					_currentStep = Steps.Repaired;
					SetActiveStep();
				}
				else if (_currentStep == Steps.Repaired
						 || _currentStep == Steps.Error
						 || _currentStep == Steps.WaitForConnection
						 || _currentStep == Steps.WaitForTrustComputer
						 || _currentStep == Steps.TrustComputerDenied)
				{
					// From the final or trust steps, Next launches the main application, logging
					// any failure, and then closes the wizard.
					try
					{
						LauncherService.StartIDeviceManager();
					}
					catch (Exception ex)
					{
						Logging.Error(ex);
					}
					CloseWindow?.Invoke();
				}
			}
			catch (Exception ex)
			{
				Logging.Error(ex);
			}
		}


		protected override void OnLoaded()
		{
			// A fresh source is created on each load, so a reload after an unload gets an
			// uncancelled token.
			_cancellationTokenSource = new CancellationTokenSource();
			try
			{
				SetStartConfiguration();
			}
			catch (Exception e)
			{
				Logging.Error(e);
			}
		}

		protected override void OnUnloaded()
		{
			try
			{
				_messagingService.Unsubscribe<DeviceInfo>(this);
				// Cancelling stops a repair started with this token, and stopping the observer
				// ends any pending connection callbacks.
				_cancellationTokenSource?.Cancel();
				_connectivityObserver?.Stop();
			}
			catch (Exception ex)
			{
				Logging.Error(ex);
			}
		}

		private void SetStartConfiguration()
		{
			_currentStep = Steps.Ready;
			SetActiveStep();
		}

		/// <summary>
		/// Each observer step calls Stop before Start, so only the callback for the current step is
		/// active. Steps that do not set CanGoBack, CanGoNext or BackButtonText keep the previous
		/// values. For example, TrustComputerDenied keeps the Back text of the step before it.
		/// </summary>
		private void SetActiveStep()
		{
			if (_currentStep == Steps.Ready)
			{
				Text = _resource.GetString(nameof(Resources.ReadyToStart));
				BackButtonText = _resource.GetString(nameof(Resources.ExitButtonText));
				NextButtonText = _resource.GetString(nameof(Resources.StartButtonText));
				Icon = PackIconKind.ProgressHelper;
				CanGoNext = true;
			}
			else if (_currentStep == Steps.WaitForInstallation)
			{
				Text = _resource.GetString(nameof(Resources.WaitForServiceInstallation));
				BackButtonText = _resource.GetString(nameof(Resources.BackButtonText));
				NextButtonText = _resource.GetString(nameof(Resources.NextButtonText));
				Icon = PackIconKind.CheckCircleOutline;
			}
			else if (_currentStep == Steps.WaitForDisconnection)
			{
				_connectivityObserver.Stop();
				_connectivityObserver.Start(DisconnectCallback);
				Text = _resource.GetString(nameof(Resources.WaitForDisconnection));
				BackButtonText = _resource.GetString(nameof(Resources.BackButtonText));
				NextButtonText = _resource.GetString(nameof(Resources.NextButtonText));
				Icon = PackIconKind.LanConnect;
				CanGoNext = true;
			}
			else if (_currentStep == Steps.WaitForConnection)
			{
				_connectivityObserver.Stop();
				_connectivityObserver.Start(ConnectCallback);
				Text = _resource.GetString(nameof(Resources.WaitForConnection));
				BackButtonText = _resource.GetString(nameof(Resources.BackButtonText));
				NextButtonText = _resource.GetString(nameof(Resources.NextButtonText));
				Icon = PackIconKind.LanConnect;
				CanGoNext = true;
			}
			else if (_currentStep == Steps.WaitForTrustComputer)
			{
				_connectivityObserver.Stop();
				_connectivityObserver.Start(ConnectCallback);
				Text = _resource.GetString(nameof(Resources.WaitForTrustComputer));
				BackButtonText = _resource.GetString(nameof(Resources.BackButtonText));
				NextButtonText = _resource.GetString(nameof(Resources.NextButtonText));
				Icon = PackIconKind.AccountAlert;
				// Next stays disabled while the device asks the user to trust the computer. The
				// connect callback moves the wizard on when the device answers.
				CanGoNext = false;
			}
			else if (_currentStep == Steps.TrustComputerDenied)
			{
				_connectivityObserver.Stop();
				Text = _resource.GetString(nameof(Resources.TrustComputerDenied));
				NextButtonText = _resource.GetString(nameof(Resources.ExitButtonText));
				Icon = PackIconKind.AccountOff;
				CanGoBack = true;
				CanGoNext = true;
			}
			else if (_currentStep == Steps.Repaired)
			{
				_connectivityObserver.Stop();
				Text = _resource.GetString(nameof(Resources.RepairedText));
				NextButtonText = _resource.GetString(nameof(Resources.ExitButtonText));
				Icon = PackIconKind.CheckCircle;
				CanGoBack = false;
				CanGoNext = true;
			}
			else if (_currentStep == Steps.Error)
			{
				_connectivityObserver.Stop();
				Text = _resource.GetString(nameof(Resources.UnexpectedError));
				NextButtonText = _resource.GetString(nameof(Resources.ExitButtonText));
				Icon = PackIconKind.AlertCircle;
				CanGoBack = false;
				CanGoNext = true;
			}
		}

		/// <summary>
		/// SetActiveStep leaves the buttons alone for this step, so they are disabled afterwards.
		/// Done re-enables them. The await covers only the download call, and installation
		/// completion arrives through Done.
		/// </summary>
		private async Task StartAmdServiceInstallationAsync()
		{
			_currentStep = Steps.WaitForInstallation;
			SetActiveStep();
			CanGoBack = false;
			CanGoNext = false;
			await _amdInstallationService.StartInstallationAsync();
		}

		/// <summary>
		/// Done is also raised after a download error, so the wizard goes to WaitForDisconnection
		/// in both cases.
		/// </summary>
		private void AmdInstallationServiceOnDone(object sender, EventArgs e)
		{
			CanGoBack = true;
			CanGoNext = true;
			StartRepair();
		}

		private void AmdInstallationServiceOnProgress(object sender, ProgressEventArgs e)
		{
			// The bar is shown only when the value is above the minimum and no more than the
			// maximum. With a minimum of 0 and a maximum of 100, a value of 0 hides it and values
			// of 50 or 100 show it.
			ShowProgressBar = e.Value > e.Minimum && e.Value <= e.Maximum;
			ProgressBarMax = e.Maximum;
			ProgressBarMin = e.Minimum;
			ProgressBarValue = e.Value;
		}

		private void StartRepair()
		{
			_currentStep = Steps.WaitForDisconnection;
			SetActiveStep();
		}

		/// <summary>
		/// When called from the thread pool, the method re-invokes itself on the UI thread and
		/// awaits the Task that call returns. The step switches to WaitForConnection before the
		/// repair starts, so the observer already listens for the reconnect. StartAsync is not
		/// awaited, so InRepairProgress is cleared as soon as the call returns. The catch only sees
		/// exceptions thrown before that point.
		/// </summary>
		private async Task RepairLockdown()
		{
			if (!System.Windows.Application.Current.Dispatcher.CheckAccess())
			{
				await System.Windows.Application.Current.Dispatcher.Invoke(() => RepairLockdown());
				return;
			}
			try
			{
				InRepairProgress = true;
				_currentStep = Steps.WaitForConnection;
				SetActiveStep();
				_amdRepairService.StartAsync(_cancellationTokenSource.Token);
			}
			catch (Exception exception)
			{
				ShowError(exception);
			}
			finally
			{
				InRepairProgress = false;
			}
		}

		/// <summary>
		/// Dispatcher.Invoke blocks the calling pool thread until the UI has applied the step. Text
		/// is then overwritten with the repaired message formatted with the device name.
		/// </summary>
		private void RepairCompleted(DeviceInfo deviceInfo)
		{
			if (!System.Windows.Application.Current.Dispatcher.CheckAccess())
			{
				System.Windows.Application.Current.Dispatcher.Invoke(new Action<DeviceInfo>(RepairCompleted), deviceInfo);
				return;
			}
			_currentStep = Steps.Repaired;
			SetActiveStep();
			Text = string.Format(_resource.GetString(nameof(Resources.RepairedText)), deviceInfo.Name);
		}

		/// <summary>
		/// Runs on the thread pool and ignores disconnect events. On a connect event it lists
		/// devices, including wireless ones only if settings allow, and picks the one whose UUID
		/// matches the event.
		/// </summary>
		private void ConnectCallback(ListenerResult result)
		{
			Task.Run(() =>
			{
				try
				{
					if (result.ActionType == DeviceActionType.Disconnected) return;
					var options = new ConnectivityOptions
					{
						AllowWireless = _connectivitySettings.AllowWireless
					};
					var devices = _connector.GetDevices(options);
					var deviceInfo = devices.FirstOrDefault(d => d.UUID == result.UUID);
					RepairCompleted(deviceInfo);
				}
				catch (LockdownException ex)
				{
					// UserDeniedPairing moves to TrustComputerDenied, which stops the observer. A
					// pending pairing dialog or a password lock moves to WaitForTrustComputer,
					// which restarts the observer so the next connect event retries. Other codes
					// are only logged as warnings.
					switch (ex.ErrorCode)
					{
						case LockdownError.UserDeniedPairing:
							_currentStep = Steps.TrustComputerDenied;
							SetActiveStep();
							break;
						case LockdownError.PairingDialogResponsePending:
						case LockdownError.PasswordProtected:
							_currentStep = Steps.WaitForTrustComputer;
							SetActiveStep();
							break;
					}
					Logging.Warning(ex.Message, ex);
				}
				catch (Exception ex)
				{
					Logging.Error(ex);
				}
			});
		}

		/// <summary>
		/// Only a disconnect event starts the repair, and connect events are ignored.
		/// RepairLockdown then moves itself onto the UI thread.
		/// </summary>
		private void DisconnectCallback(ListenerResult result)
		{
			Task.Run(async () =>
			{
				try
				{
					if (result.ActionType == DeviceActionType.Connected) return;
					await RepairLockdown();
				}
				catch (Exception e)
				{
					Logging.Error(e);
				}
			});
		}

		/// <summary>
		/// The step is set before logging, so the UI shows the error screen even if logging fails.
		/// </summary>
		private void ShowError(Exception ex)
		{
			_currentStep = Steps.Error;
			SetActiveStep();
			Logging.Error(ex);
		}

		/// <summary>
		/// Ready is the zero value, so _currentStep is Ready even before OnLoaded runs.
		/// </summary>
		private enum Steps
		{
			Ready,
			WaitForInstallation,
			WaitForDisconnection,
			WaitForConnection,
			WaitForTrustComputer,
			TrustComputerDenied,
			Repaired,
			Error
		}
	}
}
