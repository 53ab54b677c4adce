/*
 * Builds the application's single Unity dependency-injection container. The first call to Register
 * creates it, registers the container as IUnityContainer, runs a fixed sequence of private
 * registration steps and returns it; later calls return the same container unchanged. The steps
 * add interface-to-implementation mappings, named string and byte-array values, singletons and
 * constructor recipes. Most recipes use ResolvedParameter, which looks a dependency up only when
 * the target is resolved. Some steps call Resolve while registering, so they rely on earlier
 * steps, for example configuration before graph, logging and ringtone setup. Machine identifiers
 * are built from the Windows registry and the environment and stored as named instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using Microsoft.Win32;
using Evrefen.App;
using Evrefen.App.Messaging;
using Evrefen.App.Messaging.WindowsNotifications;
using Evrefen.Caching;
using Evrefen.Configuration;
using Evrefen.Contacts;
using Evrefen.Core;
using Evrefen.Contacts.Csv;
using Evrefen.Contacts.Google;
using Evrefen.Contacts.Ms365;
using Evrefen.Contacts.Olk;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.Data.Plist.MobileDevice;
using Evrefen.iDeviceManager.Data.Sqlite;
using Evrefen.iDeviceManager.Data.Sqlite.Backup;
using Evrefen.iDeviceManager.Data.Sqlite.MobileDevice;
using Evrefen.iDeviceManager.Factories;
using Evrefen.iDeviceManager.Mapper;
using Evrefen.iDeviceManager.Media;
using Evrefen.iDeviceManager.Net;
using Evrefen.iDeviceManager.Sqlite;
using Evrefen.IO;
using Evrefen.Lic;
using Evrefen.Media;
using Evrefen.MobileDevice;
using Evrefen.MobileDevice.AMD;
using Evrefen.MobileDevice.Backup;
using Evrefen.Net;
using Evrefen.Net.Dropbox;
using Evrefen.Net.GoogleOauth2;
using Evrefen.Net.IManager;
using Evrefen.Net.MsGraph;
using Evrefen.Net.OneDrive;
using Evrefen.Shared;
using Evrefen.Shared.Net;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using IJsonSerializer = Evrefen.Shared.IJsonSerializer;

namespace Evrefen.iDeviceManager.IoC
{
    public static class Registry
    {
        /// <summary>
        /// Null until the first Register call; afterwards it is the one container every later call
        /// returns.
        /// </summary>
        private static UnityContainer _container;

        /// <summary>
        /// Only the first call uses settings and types. Every later call skips the whole block and
        /// returns the existing container, so values passed then are ignored.
        /// </summary>
        public static IUnityContainer Register(
            AppSettings settings, params TypeRegister[] types)
        {
            if (_container == null)
            {
                _container = new UnityContainer();
                // Registering the container as itself lets classes take IUnityContainer as a
                // constructor dependency and receive this same object.
                _container.RegisterInstance<IUnityContainer>(_container, new SingletonLifetimeManager());

                // Must come first: RegisterGraph, RegisterLogging and
                // RegistryMobileRingtoneDatabase resolve SystemConfiguration immediately to read
                // folder paths.
                RegisterConfiguration();
                // Stores the named strings and tokens that later ResolvedParameter recipes look up
                // by RegisteredNames keys.
                RegisterSystemVariables(settings);
                RegisterLicense(settings.AppName);
                RegisterGraph();
                RegisterLogging();
                RegisterSettings();
                RegisterLimitation();
                RegisterDatabase();
                RegisterMobilePhotoDatabase();
                RegistryMobileRecordingDatabase();
                RegistryMobileRingtoneDatabase();
                RegisterBackupDatabase();
                RegisterWithoutDependencies();
                RegisterNetComponents();
                // Caller-supplied registrations run after the core steps and before the contact,
                // dependency, caching, mapper and backup steps. In Unity a later registration for
                // the same type and name replaces an earlier one, so this position decides which
                // registration is used.
                RegisterSimpleTypes(types);
                RegistryContact();
                RegisterWithDependencies();
                RegisterCaching();
                RegisterAutoMapper();
                RegisterBackup();

                _container.RegisterType<ImageManipulator>();
            }
            return _container;
        }

        private static void RegisterGraph()
        {
            // The Microsoft Graph factory is a container singleton built with the container's
            // default constructor selection.
            _container.RegisterSingleton<Evrefen.Net.MsGraph.IAuthenticationProviderFactory, Evrefen.Net.MsGraph.AuthenticationProviderFactory>();

            // The roaming folder path is read now and fixed as a plain string argument. ICache and
            // ILogging stay deferred, so ICache can be registered later in RegisterCaching and
            // still be found when the factory is first resolved.
            var injectionMembers =
                new InjectionMember[]
                    {
                        new InjectionConstructor(
                            new ResolvedParameter<ICache>(),
                            _container.Resolve<SystemConfiguration>().RoamingFolder.Path,
                            new ResolvedParameter<ILogging>())
                    };

            _container.RegisterSingleton<Evrefen.Net.GoogleOauth2.IAuthenticationProviderFactory, Evrefen.Net.GoogleOauth2.AuthenticationProviderFactory>(injectionMembers);
        }

        /// <summary>
        /// The unnamed IContactReadRepository is the Microsoft 365 one. Outlook, Google and CSV
        /// sources are separate named registrations, so each is picked by name and none replaces
        /// the default.
        /// </summary>
        private static void RegistryContact()
        {
            _container.RegisterType<IPersonSerializer, PersonSerializer>();

            // The client id is injected by resolving the string registered under
            // RegisteredNames.MsGraphAppClientId in RegisterSystemVariables.
            var msInjectionMembers =
                    new InjectionMember[]
                        {
                            new InjectionConstructor(
                                new ResolvedParameter<Evrefen.Net.MsGraph.IAuthenticationProviderFactory>(),
                                new ResolvedParameter<string>(RegisteredNames.MsGraphAppClientId))
                        };

            _container.RegisterType<IContactReadRepository, Evrefen.Contacts.Ms365.ContactRepository>(
                msInjectionMembers);

            _container.RegisterType<IContactReadRepository, Evrefen.Contacts.Olk.ContactRepository>(RegisteredNames.Outlook);

            // The Google repository takes four arguments in this order: the Google auth factory,
            // then client id, secret and app name, each looked up as a named string.
            var googleInjectionMembers =
                new InjectionMember[]
                {
                    new InjectionConstructor(
                        new ResolvedParameter<Evrefen.Net.GoogleOauth2.IAuthenticationProviderFactory>(),
                        new ResolvedParameter<string>(RegisteredNames.GoogleAppClientId),
                        new ResolvedParameter<string>(RegisteredNames.GoogleAppSecret),
                        new ResolvedParameter<string>(RegisteredNames.AppName))
                };

            _container.RegisterType<IContactReadRepository, Evrefen.Contacts.Google.ContactRepository>(
                RegisteredNames.Google, googleInjectionMembers);
            _container.RegisterType<PersonToTransferEngine>();
            // One CSV file resolver is shared by every consumer, including each new CSV contact
            // repository.
            _container.RegisterSingleton<ICsvContactFileResolver, CsvContactFileResolver>();
            _container.RegisterType<IContactReadRepository, Evrefen.Contacts.Csv.ContactRepository>(RegisteredNames.CsvContacts);

            // The factory's constructor receives the four sources in a fixed order: default
            // (Microsoft 365), Outlook, Google, then CSV. Changing the order here changes which
            // repository lands in which parameter.
            var injectionMembers =
                new InjectionMember[]
                {
                    new InjectionConstructor(
                        new ResolvedParameter<IContactReadRepository>(),
                        new ResolvedParameter<IContactReadRepository>(RegisteredNames.Outlook),
                        new ResolvedParameter<IContactReadRepository>(RegisteredNames.Google),
                        new ResolvedParameter<IContactReadRepository>(RegisteredNames.CsvContacts))
                };

            _container.RegisterType<IContactServiceFactory, ContactServiceFactory>(injectionMembers);
            _container.RegisterType<IContactSourceAvailability, Availability>();
        }

        private static void RegisterConfiguration()
        {
            _container.RegisterSingleton<SystemConfiguration>();
            _container.RegisterSingleton<DatabaseConfiguration>();
        }

        /// <summary>
        /// Each value is registered by name under its own type, so consumers ask for the string or
        /// byte array with the matching RegisteredNames key.
        /// </summary>
        private static void RegisterSystemVariables(AppSettings settings)
        {
            _container.RegisterInstance(RegisteredNames.AppName, settings.AppName);
            _container.RegisterInstance(RegisteredNames.AppVersion, settings.AppVersion); ;
            _container.RegisterInstance(RegisteredNames.WindowsName, GetWindowsName());
            // The machine token is stored as a byte array, not a string.
            _container.RegisterInstance(RegisteredNames.PCToken, CreatePcToken());
            _container.RegisterInstance(RegisteredNames.CallerToken, CreateCallerToken(settings.AppName));
            _container.RegisterInstance(RegisteredNames.MsGraphAppClientId, settings.MsGraphAppClientId);
            _container.RegisterInstance(RegisteredNames.GoogleAppClientId, settings.GoogleAppClientId);
            _container.RegisterInstance(RegisteredNames.GoogleAppSecret, settings.GoogleAppSecret);
        }

        private static void RegisterLicense(string appName)
        {
            // One LicenseChecker is created now with the app name, and the same object is returned
            // for every IProgramLicense request.
            _container.RegisterInstance<IProgramLicense>(new LicenseChecker(appName),
                new SingletonLifetimeManager());
        }

        private static void RegisterCaching()
        {
            // Registered without a lifetime, so each consumer that resolves ICache gets its own
            // new MemoryCache; this registration shares no cache between them.
            _container.RegisterType<ICache, MemoryCache>();
        }

        /// <summary>
        /// All registrations here are transient: each resolve constructs a new instance.
        /// </summary>
        private static void RegisterDatabase()
        {
            _container.RegisterType<IDatabaseFactory, DatabaseFactory>();
            _container.RegisterType<DatabaseContext>();
            _container.RegisterType<IPhotoRepository, PhotoRepository>();
            _container.RegisterType<IDatabaseMaintenance, DatabaseMaintenance>();
            _container.RegisterType<IDatabaseTransferFactory, MobileDevice.DatabaseTransferFactory>();
            _container.RegisterType<IMobileDeviceDatabaseFactory, MobileDeviceDatabaseFactory>();
        }

        private static void RegisterMobilePhotoDatabase()
        {
            // A named context bound to the photos DatabaseFile. The DatabaseFile is looked up by
            // the same name only when the context is resolved.
            var injectionMembers =
                new InjectionMember[]
                {
                    new InjectionConstructor(
                        new ResolvedParameter<DatabaseFile>(RegisteredNames.MobilePhotosSqliteDatabaseFile),
                        new ResolvedParameter<ILogging>())
                };
            _container.RegisterType<MobileDeviceDatabaseContext>(RegisteredNames.MobilePhotosSqliteDatabaseFile, injectionMembers);

            // The facade receives the photos context by name. Because the context is transient,
            // each facade gets its own fresh context.
            injectionMembers =
                new InjectionMember[]
                {
                    new InjectionConstructor(
                        new ResolvedParameter<MobileDeviceDatabaseContext>(RegisteredNames.MobilePhotosSqliteDatabaseFile),
                        new ResolvedParameter<IFileSystem>(),
                        new ResolvedParameter<ILogging>())
                };
            _container.RegisterType<IMobilePhotoFacade, MobilePhotoFacade>(injectionMembers);
        }

        private static void RegistryMobileRecordingDatabase()
        {
            // Two contexts of the same type are told apart only by name: one for the local
            // recordings file and one for the cloud recordings file.
            var injectionMembers =
                new InjectionMember[]
                {
                    new InjectionConstructor(
                        new ResolvedParameter<DatabaseFile>(RegisteredNames.MobileRecordingsSqliteDatabaseFile),
                        new ResolvedParameter<ILogging>())
                };
            _container.RegisterType<MobileDeviceDatabaseContext>(RegisteredNames.MobileRecordingsSqliteDatabaseFile, injectionMembers);

            injectionMembers =
                new InjectionMember[]
                {
                    new InjectionConstructor(
                        new ResolvedParameter<DatabaseFile>(RegisteredNames.MobileCloudRecordingsSqliteDatabaseFile),
                        new ResolvedParameter<ILogging>())
                };
            _container.RegisterType<MobileDeviceDatabaseContext>(RegisteredNames.MobileCloudRecordingsSqliteDatabaseFile, injectionMembers);

            // The facade constructor takes the local context first and the cloud context second.
            injectionMembers =
                new InjectionMember[]
                {
                    new InjectionConstructor(
                        new ResolvedParameter<MobileDeviceDatabaseContext>(RegisteredNames.MobileRecordingsSqliteDatabaseFile),
                        new ResolvedParameter<MobileDeviceDatabaseContext>(RegisteredNames.MobileCloudRecordingsSqliteDatabaseFile),
                        new ResolvedParameter<ILogging>())
                };
            _container.RegisterType<IMobileRecordingFacade, MobileRecordingFacade>(injectionMembers);
        }

        private static void RegistryMobileRingtoneDatabase()
        {
            // The local copy of the device's ringtone list: the tones page downloads it into this folder and sets
            // its file path; the repository reads and rewrites that file.
            _container.RegisterInstance(RegisteredNames.MobileRingtonesDatabaseFile, new DatabaseFile
            {
                DbType = Data.MobileDeviceDatabaseName.Ringtones,
                Path = Path.Combine(_container.Resolve<SystemConfiguration>().TempFolder.Path, "Ringtones")
            });

            var injectionMembers =
                new InjectionMember[]
                {
                    new InjectionConstructor(
                        new ResolvedParameter<DatabaseFile>(RegisteredNames.MobileRingtonesDatabaseFile),
                        new ResolvedParameter<ILogging>())
                };
            _container.RegisterType<IMobileRingtoneRepository, MobileRingtoneRepository>(injectionMembers);
        }

        private static void RegisterBackupDatabase()
        {
            _container.RegisterType<IBackupRepository, BackupRepository>();
        }

        private static void RegisterLogging()
        {
            _container.RegisterSingleton<LoggingLevelSwitch>();
            // ILogging is mapped to Logging as a singleton, and a Logging instance is registered
            // for the concrete type. That instance writes to log.txt in the roaming folder and is
            // built with the container's LoggingLevelSwitch singleton, so it shares that switch
            // object with anything else that resolves it.
            _container.RegisterSingleton<ILogging, Logging>().RegisterInstance(
                new Logging(Path.Combine(_container.Resolve<SystemConfiguration>().RoamingFolder.Path, "log.txt"), _container.Resolve<LoggingLevelSwitch>()));
        }

        private static void RegisterWithoutDependencies()
        {
            _container.RegisterType<IConnectivityObserver, ConnectivityObserver>();
            _container.RegisterType<IConnector, Connector>();
            _container.RegisterType<IFileSystem, FileSystem>();
            _container.RegisterType<IDeviceDetailsService, DeviceDetailsService>();
            _container.RegisterType<IMessagingService, MessagingService>();
            _container.RegisterType<IQRCodeGenerator, Barcode.QRCodeGenerator>();
            _container.RegisterType<IUserDetector, UserDetector>();
            _container.RegisterType<IHighEfficiencyImageFileConverter, MediaToolkit.HighEfficiencyImageFileConverter>();
            _container.RegisterType<IImageCrop, MediaToolkit.ImageCrop>();
            _container.RegisterType<IAudioConverterFactory, MediaToolkit.AudioConverterFactory>();
            _container.RegisterType<IAudioCutterFactory, MediaToolkit.AudioCutterFactory>();
            _container.RegisterType<IVideoConverter, MediaToolkit.VideoConverter>();
            _container.RegisterType<IId3Reader, MediaToolkit.Id3Reader>();
            _container.RegisterType<IId3Writer, MediaToolkit.Id3Writer>();
            _container.RegisterSingleton<ShakeHandsEngine>();
            _container.RegisterType<FileTransfer>();
            _container.RegisterType<IconExtractor>();
            // Passing SingletonLifetimeManager makes DevicePhotoProvider a single shared instance,
            // just as RegisterSingleton would.
            _container.RegisterType<DevicePhotoProvider>(new SingletonLifetimeManager());
            _container.RegisterType<IJsonSerializer, JsonSerializer>();
            _container.RegisterType<IFileConverter, FileEncodingConverter>();
            // AmdRepairService serves both IRepairService and IAmdService. Both registrations are
            // transient, so the two interfaces resolve to separate instances with no shared state.
            _container.RegisterType<IRepairService, AmdRepairService>();
            _container.RegisterType<IAmdService, AmdRepairService>();
        }

        private static void RegisterBackup()
        {
            _container.RegisterType<IBackupService, BackupService>();
            _container.RegisterType<IBackupInfoService, BackupInfoService>();
            _container.RegisterType<IRestoreService, RestoreService>();
            _container.RegisterType<IPasswordService, PasswordService>();
            _container.RegisterType<IEncryptionService, MobileDevice.Backup.EncryptionService>();
            _container.RegisterType<ICloudBackupService, CloudBackupService>();
            _container.RegisterType<IFactoryResetService, FactoryResetService>();
        }

        private static void RegisterAutoMapper()
        {
            // The AutoMapper profile is resolved once here and handed to AutoMapperInitializer.
            // The resulting configuration produces one mapper, registered as the AutoMapper
            // IMapper instance.
            _container.RegisterSingleton<Profile>();
            _container.RegisterType<IAutoMapperProfile, AutoMapperProfile>();
            var configuration = AutoMapperInitializer.Initialize(new IAutoMapperProfile[] { _container.Resolve<IAutoMapperProfile>() });
            _container.RegisterSingleton<IMapper, AutoMapperWrapper>().RegisterInstance<global::AutoMapper.IMapper>(configuration.CreateMapper());
            // Two path builders share one interface and differ only by name, so each must be
            // requested with its RegisteredNames key.
            _container.RegisterType<IBuilder<Evrefen.MobileDevice.FileInfo, string>, PhotoFileInfo5005PathBuilder>(RegisteredNames.PhotoThumbnails5005);
            _container.RegisterType<IBuilder<Evrefen.MobileDevice.FileInfo, string>,
                    PhotoFileInfo5003PathBuilder>(RegisteredNames.PhotoThumbnails5003);

            // The factory receives the 5005 builder first and the 5003 builder second.
            var builderInjectMembers =
                    new InjectionMember[]
                        {
                            new InjectionConstructor(
                                new ResolvedParameter<IBuilder<MobileDevice.FileInfo, string>>(
                                    RegisteredNames.PhotoThumbnails5005),
                                new ResolvedParameter<IBuilder<MobileDevice.FileInfo, string>>(
                                    RegisteredNames.PhotoThumbnails5003))
                        };

            _container.RegisterType<IBuilderFactory<MobileDevice.FileInfo, IBuilder<MobileDevice.FileInfo, string>>, PhotoFileInfoPathBuilderFactory>(builderInjectMembers);
        }

        private static void RegisterWithDependencies()
        {
            // UpdateWatcher gets the web service, the app version looked up as a Version under
            // RegisteredNames.AppVersion, and the logger.
            InjectionMember[] injectionMembers =
                new InjectionMember[]
                {
                    new InjectionConstructor(
                        new ResolvedParameter<IWebservice>(),
                        new ResolvedParameter<Version>(RegisteredNames.AppVersion),
                        new ResolvedParameter<ILogging>())
                };

            _container.RegisterType<IUpdateWatcher, UpdateWatcher>(injectionMembers);
            _container.RegisterType<IToastService, ToastService>();
        }

        /// <summary>
        /// Each page-settings class is a singleton, so every page and service that resolves one
        /// sees the same object and its changes.
        /// </summary>
        private static void RegisterSettings()
        {
            _container.RegisterSingleton<FileExplorerPageSettings>();
            _container.RegisterSingleton<MainPageSettings>();
            _container.RegisterSingleton<PhotosPageSettings>();
            _container.RegisterSingleton<SettingsPageSettings>();
            _container.RegisterSingleton<AppRatingSettings>();
            _container.RegisterSingleton<DropboxSettings>();
            _container.RegisterSingleton<RecordingsPageSettings>();
            _container.RegisterSingleton<TonesPageSettings>();
            _container.RegisterSingleton<ContactsPageSettings>();
            _container.RegisterSingleton<BackupPageSettings>();
            _container.RegisterSingleton<UploadPageSettings>();
            _container.RegisterSingleton<ConnectivitySettings>();
        }

        private static void RegisterLimitation()
        {
            // The isolated-storage repository is registered first because the next lines resolve
            // it immediately.
            _container.RegisterType<IIORepository, IsolatedStorageRepository>(RegisteredNames.IsolatedStorage);
            // The object resolved here is fixed as the constructor argument, so every
            // EncryptStorageRepository resolved later wraps this same instance.
            var injectionMembers =
                new InjectionMember[]
                {
                    new InjectionConstructor(_container.Resolve<IIORepository>(RegisteredNames.IsolatedStorage))
                };

            _container.RegisterType<IIORepository, EncryptStorageRepository>(RegisteredNames.LimitationStorage, injectionMembers);

            // A second Resolve call builds another isolated-storage repository.
            // LimitationRepository receives that instance directly, not the encrypted
            // LimitationStorage registration.
            var constructor = new InjectionConstructor(_container.Resolve<IIORepository>(RegisteredNames.IsolatedStorage));

            _container.RegisterType<ILimitationRepository, LimitationRepository>(constructor);
        }


        private static void RegisterNetComponents()
        {
            // Both cloud clients implement IStorageClient and are reachable only by name; neither
            // is the default.
            _container.RegisterType<IStorageClient, OneDriveClient>(RegisteredNames.OneDrive);
            _container.RegisterType<IStorageClient, DropboxClient>(RegisteredNames.Dropbox);
            _container.RegisterType<IFileTransferClient, FileTransferTcpClient>();
            _container.RegisterType<IFileTransferServer, FileTransferSocketServer>();
            _container.RegisterType<IHostDetector, HostDetector>();
            _container.RegisterType<IShakeHandsService, ShakeHandsService>();
            _container.RegisterType<IEchoService, EchoService>();
            _container.RegisterType<IHttpClient, Evrefen.Shared.Net.HttpClient>();
            _container.RegisterType<ITcpServer, TcpServer>();
            _container.RegisterType<IDownloader, Downloader>();
            _container.RegisterType<IWebservice, Webservice>();
            _container.RegisterType<IRatingService, RatingService>();

            _container.RegisterSingleton<IAuthenticationInfo, DropboxAuthenticationInfo>();

            _container.RegisterType<Evrefen.Net.IAuthenticationProvider, DropboxAuthenticationProvider>();

            // One handler object is shared by everything that resolves it. It does not follow HTTP
            // redirects (3xx responses come back to the caller), bypasses any proxy, sends
            // credentials pre-emptively and picks client certificates automatically.
            var httpClientHandler = new HttpClientHandler
            {
                ClientCertificateOptions = ClientCertificateOption.Automatic,
                AllowAutoRedirect = false,
                PreAuthenticate = true,
                UseProxy = false
            };

            _container.RegisterInstance(httpClientHandler);

            // Registered as a singleton, so all consumers share one HttpClient instance.
            _container.RegisterSingleton<System.Net.Http.HttpClient>();
        }

        /// <summary>
        /// Each TypeRegister becomes one registration. The Singleton flag chooses shared versus
        /// per-resolve lifetime. Equal Source and Target register the concrete type alone;
        /// otherwise Source is mapped to Target. For example, Source IFoo with Target Foo and
        /// Singleton true becomes RegisterSingleton(IFoo, Foo).
        /// </summary>
        private static void RegisterSimpleTypes(IEnumerable<TypeRegister> typePairs)
        {
            foreach (TypeRegister pair in typePairs)
            {
                if (pair.Singleton)
                {
                    if (pair.Source == pair.Target)
                    {
                        _container.RegisterSingleton(pair.Source);
                    }
                    else
                    {
                        _container.RegisterSingleton(pair.Source, pair.Target);
                    }
                }
                else
                {
                    if (pair.Source == pair.Target)
                    {
                        _container.RegisterType(pair.Source);
                    }
                    else
                    {
                        _container.RegisterType(pair.Source, pair.Target);
                    }
                }
            }
        }

        /// <summary>
        /// Concatenates the app name and the user's domain name with nothing between them, then
        /// Base64-encodes the UTF-8 bytes. For example, "App" and "DOM" give "AppDOM", which
        /// encodes to "QXBwRE9N".
        /// </summary>
        private static string CreateCallerToken(string appName)
        {
            byte[] tokenBytes = Encoding.UTF8.GetBytes(appName + Environment.UserDomainName);
            string value = Convert.ToBase64String(tokenBytes);
            return value;
        }

        /// <summary>
        /// Returns the byte value of the '|' character, 124, used between the fields of the PC
        /// token.
        /// </summary>
        private static byte Separator()
        {
            char c = '|';
            byte b = Convert.ToByte(c);
            return b;
        }

        /// <summary>
        /// Reads ProductName from HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion. If the key
        /// cannot be opened, key is null and Convert.ToString of null returns an empty string.
        /// CreatePcToken relies on this, because it passes the result straight to
        /// Encoding.GetBytes.
        /// </summary>
        private static string GetWindowsName()
        {
            var rk = "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion";
            var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(rk);
            var name = Convert.ToString(key?.GetValue("ProductName"));

            return name;
        }

        /// <summary>
        /// Builds UTF-8 bytes laid out as |machine|windows|major|minor|cores: there is a leading
        /// separator and none at the end. For example, machine "PC1", product name "W", runtime
        /// version 4.0 and 8 processors give the bytes of "|PC1|W|4|0|8". The numbers use invariant
        /// culture so the digits do not depend on regional settings.
        /// </summary>
        private static byte[] CreatePcToken()
        {
            var pcToken = new List<byte> { Separator() };
            pcToken.AddRange(Encoding.UTF8.GetBytes(Environment.MachineName));
            pcToken.Add(Separator());
            pcToken.AddRange(Encoding.UTF8.GetBytes(GetWindowsName()));
            pcToken.Add(Separator());
            pcToken.AddRange(Encoding.UTF8.GetBytes(Environment.Version.Major.ToString(CultureInfo.InvariantCulture)));
            pcToken.Add(Separator());
            pcToken.AddRange(Encoding.UTF8.GetBytes(Environment.Version.Minor.ToString(CultureInfo.InvariantCulture)));
            pcToken.Add(Separator());
            pcToken.AddRange(Encoding.UTF8.GetBytes(Environment.ProcessorCount.ToString(CultureInfo.InvariantCulture)));
            return pcToken.ToArray();
        }
    }
}
