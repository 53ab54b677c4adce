/*
 * Drives the license activation screen, where the LicenseKeyValidated and LicenseKeyInvalid
 * commands decide whether the online validation command can run. Online validation is a two-step
 * exchange with a web service. An authorization request returns a token, which is then sent
 * together with the key, app version, user and machine details in a validation request. Success
 * sends a Close notification and shows an activated dialog; closing that dialog sends
 * ApplicationStarted. Failures show either the server's reason or a localized network error. The
 * constructor also fills the per-day limit texts shown on the screen.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using RelayCommand = GalaSoft.MvvmLight.CommandWpf.RelayCommand;
using Evrefen.App.Messaging;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Data;
using Evrefen.Net;
using Evrefen.Shared;
using Evrefen.App;
using Unity;
using Environment = System.Environment;
using IoC = Evrefen.iDeviceManager.IoC;

namespace Evrefen.iDeviceManager.ViewModels
{
    public sealed class LicenseViewModel:ViewModelBase
    {
        private readonly IWebservice _webservice;
        private readonly IMessagingService _messagingService;
        private readonly IUnityContainer _container;
        private readonly ResourceLoader _licenseResourceLoader;
        /// <summary>
        /// Each command is created on first read and cached in these fields, so its property always
        /// returns the same instance.
        /// </summary>
        private ICommand _licenseKeyValidated;
        private ICommand _licenseKeyInvalid;
        private RelayCommand _onlineValidation;
        private ICommand _errorDialogClosed;
        private ICommand _licenseActivatedDialogClosed;

        public bool HasValidationError { get => this.GetValue<bool>(); set => this.SetValue(value); }
        public bool LicenseActivated { get => this.GetValue<bool>(); set => this.SetValue(value); }
        public bool CanOnlineValid { get => this.GetValue<bool>(); set => this.SetValue(value); }
        public string ValidationError { get => this.GetValue<string>(); set => this.SetValue(value); }
        public string LicenseKey { get => this.GetValue<string>(); set => this.SetValue(value); }
        public string MaxPhotoDownloadPerDay { get => this.GetValue<string>(); set => this.SetValue(value); }
        public string MaxPhotoUploadPerDay { get => this.GetValue<string>(); set => this.SetValue(value); }
        public string MaxVideoDownloadPerDay { get => this.GetValue<string>(); set => this.SetValue(value); }
        public string MaxVideoUploadPerDay { get => this.GetValue<string>(); set => this.SetValue(value); }
        public string MaxContactUploadPerDay { get => this.GetValue<string>(); set => this.SetValue(value); }
        public string MaxFileExplorerDownloadPerDay { get => this.GetValue<string>(); set => this.SetValue(value); }
        /// <summary>
        /// Stores the key passed as the command parameter and enables online validation. Both this
        /// command and LicenseKeyInvalid call _onlineValidation, which exists only after
        /// OnlineValidation has been read once, so that property must be read before either command
        /// runs.
        /// </summary>
        public ICommand LicenseKeyValidated =>
            _licenseKeyValidated ?? (_licenseKeyValidated = new RelayCommand<string>(licenseKey =>
            {
                LicenseKey = licenseKey;
                CanOnlineValid = true;
                // RaiseCanExecuteChanged makes bound controls re-query the CanOnlineValid
                // predicate; without it, their enabled state would lag behind the flag.
                _onlineValidation.RaiseCanExecuteChanged();
            }));
        public ICommand LicenseKeyInvalid =>
            _licenseKeyInvalid ?? (_licenseKeyInvalid = new RelayCommand(() =>
            {
                CanOnlineValid = false;
                _onlineValidation.RaiseCanExecuteChanged();
            }));

        public ICommand OnlineValidation
        {
            get
            {
                // The second argument makes the command executable only while CanOnlineValid is
                // true. The async body catches its own exceptions, so failures end in UI state or
                // a log entry instead of escaping.
                return _onlineValidation ?? (_onlineValidation = new RelayCommand(async () =>
                           {
                               AuthorizationRequest authRequest = null;
                               try
                               {
                                   authRequest = new AuthorizationRequest
                                   {
                                       ProductId = Evrefen.App.Constants.ProductId,
                                       LanguageISOa2 = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName,
                                       ProductName = _container.Resolve<string>(IoC.RegisteredNames.AppName),
                                       CallerToken = _container.Resolve<string>(IoC.RegisteredNames.CallerToken)
                                   };
                                   var authorizationResponse = await _webservice.GetAuthorizationAsync(authRequest);
                                   // If authorization fails, validation is skipped entirely and
                                   // the server's reason is shown instead.
                                   if (authorizationResponse.Success)
                                   {
                                       ValidationRequest validationRequest = null;
                                       try
                                       {
                                           // The operating system counts as 64-bit when SystemRoot
                                           // is set and a SysWOW64 folder exists under it; when
                                           // SystemRoot is unset, the result is false without
                                           // checking the disk.
                                           var is64BitOperatingSystem = Environment.GetEnvironmentVariable("SystemRoot") != null &&
                                                                        System.IO.Directory.Exists(Path.Combine(
                                                                            Environment.GetEnvironmentVariable("SystemRoot"),
                                                                            "SysWOW64"));
                                           // Reuses the product name and caller token from the
                                           // authorization request, so both calls identify the
                                           // caller the same way, and adds the token returned by
                                           // authorization.
                                           validationRequest = new ValidationRequest
                                           {
                                               LicenseKey = LicenseKey,
                                               AppVersion = _container.Resolve<Version>(IoC.RegisteredNames.AppVersion).ToString(),
                                               ApplicationName = authRequest.ProductName,
                                               CallerToken = authRequest.CallerToken,
                                               ProductId = (int) Evrefen.App.Constants.ProductId,
                                               LanguageISOa2 = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName,
                                               AuthorizationToken = authorizationResponse.AuthorizationToken,
                                               UserName = Environment.UserName,
                                               Is64Bit = is64BitOperatingSystem,
                                               WindowsFullName = _container.Resolve<string>(IoC.RegisteredNames.WindowsName),
                                               PCToken = _container.Resolve<byte[]>(IoC.RegisteredNames.PCToken)
                                           };
                                           var licenseCheckResponse = await _webservice.ValidateLicenseAsync(validationRequest);
                                           // On success, the Close notification is sent before the
                                           // flags change, and LicenseActivated then shows the
                                           // activated dialog.
                                           if (licenseCheckResponse.Success)
                                           {
                                               _messagingService.Send(new NotificationMessage(this, Notification.Close));
                                               HasValidationError = false;
                                               LicenseActivated = true;
                                           }
                                           else
                                           {
                                               // A rejected key shows the server's reason and
                                               // disables the command until LicenseKeyValidated
                                               // runs again.
                                               ValidationError = licenseCheckResponse.ErrorReason;
                                               HasValidationError = true;
                                               LicenseActivated = false;
                                               CanOnlineValid = false;
                                               _onlineValidation.RaiseCanExecuteChanged();
                                           }
                                       }
                                       catch (HttpRequestException exception)
                                       {
                                           Logging.Warning("Validation: " + exception.Message);
                                           ValidationError = _licenseResourceLoader.GetString("HttpException");
                                           HasValidationError = true;
                                       }
                                   }
                                   else
                                   {
                                       // Handled the same way as a rejected key: the reason is
                                       // shown and the command stays disabled until a key is
                                       // validated again.
                                       Logging.Debug("Authorization on server failed: " + authorizationResponse.ErrorReason);
                                       ValidationError = authorizationResponse.ErrorReason;
                                       HasValidationError = true;
                                       LicenseActivated = false;
                                       CanOnlineValid = false;
                                       _onlineValidation.RaiseCanExecuteChanged();
                                   }
                               }
                               catch (HttpRequestException exception)
                               {
                                   Logging.Warning("Authorization: " + exception.Message);
                                   ValidationError = _licenseResourceLoader.GetString("HttpException");
                                   HasValidationError = true;
                               }
                               catch (Exception exception)
                               {
                                   Logging.Error(exception);
                               }
                           }, () => CanOnlineValid));
            }
        }

        /// <summary>
        /// Hides the error dialog without changing CanOnlineValid, so the command keeps whatever
        /// state the failure left it in.
        /// </summary>
        public ICommand ErrorDialogClosed =>
            _errorDialogClosed ?? (_errorDialogClosed = new RelayCommand(() => { HasValidationError = false; }));
        
        /// <summary>
        /// Hides the activated dialog and then sends ApplicationStarted through the messaging
        /// service.
        /// </summary>
        public ICommand LicenseActivatedDialogClosed => 
            _licenseActivatedDialogClosed ?? (_licenseActivatedDialogClosed = new RelayCommand(() =>
            {
                LicenseActivated = false;
                _messagingService.Send(new NotificationMessage(this, Notification.ApplicationStarted));
            }));

        public LicenseViewModel(IWebservice webservice, IMessagingService messagingService, IUnityContainer container,
            ILogging logging):base(logging)
        {
            _webservice = webservice;
            _messagingService = messagingService;
            _container = container;
            _licenseResourceLoader = ResourceLoader.GetForCurrentView("License");
            // Every limit text uses the same TransferPerDay format with one value from
            // LimitationConstants, and all are computed once here.
            MaxContactUploadPerDay =
                string.Format(_licenseResourceLoader.GetString("TransferPerDay"), LimitationConstants.MaxContactUploadPerDay);
            MaxFileExplorerDownloadPerDay = string.Format(
                _licenseResourceLoader.GetString("TransferPerDay"),
                LimitationConstants.MaxFileExplorerDownloadPerDay);
            MaxPhotoDownloadPerDay =
                string.Format(_licenseResourceLoader.GetString("TransferPerDay"), LimitationConstants.MaxPhotoDownloadPerDay);
            MaxPhotoUploadPerDay = string.Format(_licenseResourceLoader.GetString("TransferPerDay"), LimitationConstants.MaxPhotoUploadPerDay);
            MaxVideoDownloadPerDay =
                string.Format(_licenseResourceLoader.GetString("TransferPerDay"), LimitationConstants.MaxVideoDownloadPerDay);
            MaxVideoUploadPerDay = string.Format(_licenseResourceLoader.GetString("TransferPerDay"), LimitationConstants.MaxVideoUploadPerDay);
        }

        protected override void OnLoaded()
        {
            // Sets the title from the License resources each time the view loads.
            Title = _licenseResourceLoader.GetString("Title");
        }

        /// <summary>
        /// The class creates no subscriptions or timers, so there is nothing to undo on unload.
        /// </summary>
        protected override void OnUnloaded()
        {
        }
    }
}
