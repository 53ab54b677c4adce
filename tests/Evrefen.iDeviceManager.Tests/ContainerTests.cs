using System;
using Evrefen.App;
using Evrefen.App.Messaging;
using Evrefen.Caching;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Net;
using Evrefen.IO;
using Evrefen.Lic;
using Evrefen.Media;
using Evrefen.MobileDevice;
using Evrefen.MobileDevice.AMD;
using Evrefen.MobileDevice.Backup;
using Evrefen.Net;
using Evrefen.Shared.Net;
using Unity;
using Xunit;

namespace Evrefen.iDeviceManager.Tests
{
    /// <summary>
    /// The container both WPF programs start with (IoC.Registry.Register, as the ViewModelLocators
    /// call it), without the WPF view models themselves, which cannot load under Mono.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class ContainerTests
    {
        /// <summary>
        /// The program's container, built by the same call as the ViewModelLocators make (a test program's name and version).
        /// </summary>
        internal static IUnityContainer Register() =>
            Registry.Register(new AppSettings { AppName = "iDevice Manager Tests", AppVersion = new Version(1, 0, 0, 0) });

        [Fact]
        public void Register_ResolvesEveryLibraryTypeTheViewModelsAskFor()
        {
            var container = Register();
            // The selected device, as MainViewModel registers it (the photo database lives in a folder per device).
            container.RegisterInstance(new DeviceInfo { UUID = "container-tests", Name = "iPhone" });

            // Constructor arguments and Resolve calls of the view models, pages and Evrefen.MobileDevice.Repair's wizard. Left out: the Main,
            // FileExplorer, Recordings, Tones and Backup page settings (WPF window and column sizes) and IconExtractor
            // (WPF images) load only where WPF does.
            var types = new[]
            {
                typeof(ILogging), typeof(LoggingLevelSwitch), typeof(IMessagingService), typeof(Evrefen.Core.IMapper),
                typeof(IProgramLicense), typeof(ILimitationRepository), typeof(SystemConfiguration),
                typeof(PhotosPageSettings), typeof(SettingsPageSettings),
                typeof(AppRatingSettings), typeof(DropboxSettings),
                typeof(ContactsPageSettings), typeof(UploadPageSettings), typeof(ConnectivitySettings),
                typeof(IFileSystem), typeof(IHighEfficiencyImageFileConverter), typeof(IVideoConverter), typeof(IAudioConverterFactory),
                typeof(DevicePhotoProvider), typeof(IPhotoRepository), typeof(IDatabaseMaintenance),
                typeof(IConnectivityObserver), typeof(IConnector), typeof(IQRCodeGenerator), typeof(IHostDetector),
                typeof(Evrefen.Shared.IJsonSerializer), typeof(IWebservice), typeof(IDownloader), typeof(IRatingService),
                typeof(IUserDetector), typeof(IUpdateWatcher), typeof(ShakeHandsEngine), typeof(ICache),
                typeof(IAuthenticationInfo), typeof(Evrefen.Net.IAuthenticationProvider),
                typeof(IBackupService), typeof(IBackupInfoService), typeof(IRestoreService), typeof(IFactoryResetService),
                typeof(IRepairService), typeof(IAmdService)
            };
            foreach (var type in types)
                Assert.True(container.Resolve(type) != null, type.FullName);

            // (The OneDrive client is made once the Microsoft sign-in has registered its Graph provider.)
            Assert.NotNull(container.Resolve<IStorageClient>(RegisteredNames.Dropbox));
            Assert.Equal("iDevice Manager Tests", container.Resolve<string>(RegisteredNames.AppName));
            Assert.Equal(new Version(1, 0, 0, 0), container.Resolve<Version>(RegisteredNames.AppVersion));
            Assert.NotEmpty(container.Resolve<byte[]>(RegisteredNames.PCToken));
            // One logger for everybody: the instance writing log.txt, not a new Logging per resolve.
            Assert.Same(container.Resolve<ILogging>(), container.Resolve<ILogging>());
        }
    }
}
