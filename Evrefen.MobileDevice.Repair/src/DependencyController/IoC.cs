/*
 * Builds the shared Unity container once, through a static constructor. It registers the main view
 * model as a singleton and AmdInstallationService for each resolve. The app settings come from
 * this assembly's title and from the file version of an executable found next to the application.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Evrefen.iDeviceManager.IoC;
using Unity;

namespace Evrefen.MobileDevice.Repair.DependencyController
{
    static class IoC
    {
        internal static readonly IUnityContainer UnityContainer;

        /// <summary>
        /// Runs once, before the first use of UnityContainer. If Evrefen.iDeviceManager.exe is not
        /// in the base directory, UnityContainer stays null.
        /// </summary>
        static IoC()
        {
            TypeRegister[] types = GetTypes();

            AssemblyTitleAttribute titleAttribute = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyTitleAttribute>();
            string applicationPath = AppDomain.CurrentDomain.BaseDirectory;
            // Only an exact file name in the base directory itself is searched, not its
            // subfolders.
            string appliceListExe = Directory.EnumerateFiles(applicationPath, "Evrefen.iDeviceManager.exe").FirstOrDefault();
            if (appliceListExe != null)
            {
                // Version.Parse throws when the file has no usable version string. Because this
                // runs in a static constructor, that failure appears as a
                // TypeInitializationException on the first access to IoC.
                Version versionInfo = Version.Parse(System.Diagnostics.FileVersionInfo.GetVersionInfo(Path.Combine(applicationPath, appliceListExe)).FileVersion);
                UnityContainer = Registry.Register(new AppSettings()
                {
                    AppName = titleAttribute?.Title,
                    AppVersion = versionInfo
                }, types);
            }
        }

        private static TypeRegister[] GetTypes()
        {
            var types = new List<TypeRegister>()
            {
                new()
                {
                    // Source and Target are the same type, so each class is registered as itself
                    // rather than behind an interface.
                    Source = typeof(ViewModels.MainViewModel),
                    Target = typeof(ViewModels.MainViewModel),
                    Singleton = true
                },
                new()
                {
                    Source = typeof(AmdInstallationService),
                    Target = typeof(AmdInstallationService),
                    Singleton = false
                }
            }.ToArray();
            return types;
        }
    }
}
