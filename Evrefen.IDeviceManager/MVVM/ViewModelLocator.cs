using System;
using System.Collections.Generic;
using System.Reflection;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.ViewModels;
using Unity;

namespace Evrefen.iDeviceManager.MVVM
{
    /// <summary>
    /// The Locator resource of App.xaml. Builds the shared container on first use (through
    /// IoC.Registry.Register, with this program's settings and view models) and hands the view
    /// models to the XAML bindings. Each property resolves on every access; the singletons below
    /// give every binding the same instance.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Reads are cheap after the first: the container returns the stored singleton.
        /// </summary>
        public MainViewModel Main => UnityContainer.Resolve<MainViewModel>();

        public ConnectivityViewModel Connectivity => UnityContainer.Resolve<ConnectivityViewModel>();

        public PhotosViewModel Photos => UnityContainer.Resolve<PhotosViewModel>();

        public FileExplorerViewModel FileExplorer => UnityContainer.Resolve<FileExplorerViewModel>();

        public RecordingsViewModel Recordings => UnityContainer.Resolve<RecordingsViewModel>();

        public TonesViewModel Tones => UnityContainer.Resolve<TonesViewModel>();

        public ContactsViewModel Contacts => UnityContainer.Resolve<ContactsViewModel>();

        public UploadViewModel Upload => UnityContainer.Resolve<UploadViewModel>();

        public OneDriveViewModel OneDrive => UnityContainer.Resolve<OneDriveViewModel>();

        public DropboxViewModel Dropbox => UnityContainer.Resolve<DropboxViewModel>();

        public SettingsViewModel Settings => UnityContainer.Resolve<SettingsViewModel>();

        public LicenseViewModel License => UnityContainer.Resolve<LicenseViewModel>();

        /// <summary>
        /// Transient: each IManagerConnectivity window gets its own view model, whose CloseWindow
        /// the window hooks.
        /// </summary>
        public IManagerConnectivityViewModel IManagerConnectivityViewModel => UnityContainer.Resolve<IManagerConnectivityViewModel>();

        /// <summary>
        /// Built by the static initializer before the locator is first used, so every view model
        /// and the pages that resolve services through this field share one container. AppName is
        /// null when the assembly has no AssemblyTitleAttribute.
        /// </summary>
        public static readonly IUnityContainer UnityContainer = Registry.Register(new AppSettings
        {
            AppName = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyTitleAttribute>()?.Title,
            AppVersion = Assembly.GetExecutingAssembly().GetName().Version,
            MsGraphAppClientId = MainWindow.MsGraphAppClientId,
            GoogleAppClientId = MainWindow.GoogleAppClientId,
            GoogleAppSecret = MainWindow.GoogleAppSecret
        }, GetTypes());

        /// <summary>
        /// Each entry maps a type to itself; Singleton picks the lifetime. All view models are
        /// singletons except IManagerConnectivityViewModel, so every binding to Main, Photos and
        /// the others sees one instance and shared state, while each connectivity window gets a
        /// fresh one. Turning a singleton off here would give each binding its own copy.
        /// </summary>
        private static TypeRegister[] GetTypes()
        {
            return new List<TypeRegister>
            {
                new() { Source = typeof(MainViewModel), Target = typeof(MainViewModel), Singleton = true },
                new() { Source = typeof(ConnectivityViewModel), Target = typeof(ConnectivityViewModel), Singleton = true },
                new() { Source = typeof(PhotosViewModel), Target = typeof(PhotosViewModel), Singleton = true },
                new() { Source = typeof(FileExplorerViewModel), Target = typeof(FileExplorerViewModel), Singleton = true },
                new() { Source = typeof(RecordingsViewModel), Target = typeof(RecordingsViewModel), Singleton = true },
                new() { Source = typeof(TonesViewModel), Target = typeof(TonesViewModel), Singleton = true },
                new() { Source = typeof(ContactsViewModel), Target = typeof(ContactsViewModel), Singleton = true },
                new() { Source = typeof(UploadViewModel), Target = typeof(UploadViewModel), Singleton = true },
                new() { Source = typeof(OneDriveViewModel), Target = typeof(OneDriveViewModel), Singleton = true },
                new() { Source = typeof(DropboxViewModel), Target = typeof(DropboxViewModel), Singleton = true },
                new() { Source = typeof(SettingsViewModel), Target = typeof(SettingsViewModel), Singleton = true },
                new() { Source = typeof(LicenseViewModel), Target = typeof(LicenseViewModel), Singleton = true },
                new() { Source = typeof(IManagerConnectivityViewModel), Target = typeof(IManagerConnectivityViewModel), Singleton = false }
            }.ToArray();
        }
    }
}
