/*
 * Manages two programs that sit beside the running executable: a launcher and a device manager. A
 * per-user Windows Run registry entry makes the launcher start with /run at logon. Callers can add
 * or remove that entry and check whether it exists. They can also start either program, kill the
 * launcher processes, and check whether the manager is running by looking up its process name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Microsoft.Win32;
using Application = System.Windows.Forms.Application;

namespace Evrefen.IPhoneLib
{
    public static class IPELauncherService
    {
        private const string LAUNCHER_APPLICATION = "Evrefen.IPELauncher.exe";
        private const string IDEVICE_MANAGER_APPLICATION = "Evrefen.iDeviceManager.exe";

        private const string REGISTRY_RUN_PATH = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string REGISTRY_RUN_NAME = "iDevice Manager Launcher";

        private static readonly RegistryFunctions _regFunc;
        private static readonly object _regFuncLock;

        /// <summary>
        /// Creates the shared RegistryFunctions instance once, before any member of the class runs.
        /// </summary>
        static IPELauncherService()
        {
            _regFuncLock = new object();
            lock (_regFuncLock)
            {
                if (_regFunc == null)
                    _regFunc = new RegistryFunctions();
            }
        }

        public static void Install()
        {
            string path = System.IO.Path.Combine(Application.StartupPath, LAUNCHER_APPLICATION);
            // The launcher path is quoted so the Run entry still works when the folder contains
            // spaces, giving "<startup folder>\Evrefen.IPELauncher.exe" /run.
            _regFunc.SetRegistryValue(Registry.CurrentUser, REGISTRY_RUN_PATH, REGISTRY_RUN_NAME, String.Format("\"{0}\" /run", path));
        }

        public static void Uninstall()
        {
            _regFunc.DelRegistryValue(Registry.CurrentUser, REGISTRY_RUN_PATH, REGISTRY_RUN_NAME);
        }

        public static bool IsRunning
        {
            get
            {
                // Process lookup uses the name without the extension, here Evrefen.iDeviceManager.
                // This checks the manager, not the launcher that Stop kills.
                var processes = Processing.GetProcesses(Path.GetFileNameWithoutExtension(IDEVICE_MANAGER_APPLICATION));
                return processes != null && processes.Length > 0;
            }
        }

        public static void Start()
        {
            string path = System.IO.Path.Combine(Application.StartupPath, LAUNCHER_APPLICATION);
            Processing.ProgramStart(path);
        }

        public static void StartIPExplorer()
        {
            string path = System.IO.Path.Combine(Application.StartupPath, IDEVICE_MANAGER_APPLICATION);
            Processing.ProgramStart(path);
        }

        public static bool IsInstalled
        {
            get
            {
                return _regFunc.GetRegistryValue(Registry.CurrentUser, REGISTRY_RUN_PATH, REGISTRY_RUN_NAME) != null;
            }
        }

        public static void Stop()
        {
            var processes = Processing.GetProcesses(Path.GetFileNameWithoutExtension(LAUNCHER_APPLICATION));
            if (processes != null && processes.Length > 0)
            {
                foreach (var p in processes)
                {
                    // Kill failures, such as a process that has already exited, are ignored so the
                    // remaining processes still get killed.
                    try { p.Kill(); }
                    catch { }
                }
            }
        }
    }
}
