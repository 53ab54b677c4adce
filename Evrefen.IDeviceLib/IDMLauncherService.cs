/*
 * Registers, checks and removes a per-user Windows Run entry that starts the launcher executable
 * with a /run argument, and starts or stops the launcher and the manager executable found in the
 * application's startup folder. All registry work goes through one RegistryFunctions instance
 * built by the static constructor, so it exists before any member is used. Process lookups and
 * starts go through Processing.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Evrefen.Common;
using Microsoft.Win32;
using System.Windows.Forms;
using System.IO;
using Evrefen.Common.RegistryLib;
using Application = System.Windows.Forms.Application;

namespace Evrefen.IDeviceLib
{
    public static class IDMLauncherService
    {
        private const string LAUNCHER_APPLICATION = "Evrefen.IDMLauncher.exe";
        private const string IDEVICE_MANAGER_APPLICATION = "Evrefen.iDeviceManager.exe";
        private const string REGISTRY_RUN_PATH = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string REGISTRY_RUN_NAME = "iDevice Manager Launcher";
        
        private static readonly RegistryFunctions _regFunc;
        private static readonly object _regFuncLock;

        static IDMLauncherService()
        {
            _regFuncLock = new object();
            lock (_regFuncLock)
            {
                if (_regFunc == null) _regFunc = new RegistryFunctions();
            }
        }

        public static void Install()
        {
            // The path is quoted so a startup folder containing spaces still reads as one program
            // path, with /run as its separate argument.
            _regFunc.SetRegistryValue(Registry.CurrentUser, REGISTRY_RUN_PATH, REGISTRY_RUN_NAME, string.Format("\"{0}\" /run", Path.Combine(Application.StartupPath, LAUNCHER_APPLICATION)));
        }

        public static void Uninstall()
        {
            _regFunc.DelRegistryValue(Registry.CurrentUser, REGISTRY_RUN_PATH, REGISTRY_RUN_NAME);
        }

        public static bool IsRunning
        {
            get
            {
                var idmProcesses = Processing.GetProcesses(Path.GetFileNameWithoutExtension(IDEVICE_MANAGER_APPLICATION));
                // A null lookup result counts as not running, and any process whose name contains
                // vshost, in any letter case, is ignored.
                return idmProcesses != null && idmProcesses.Any(p => p.ProcessName.IndexOf("vshost", StringComparison.InvariantCultureIgnoreCase) < 0);
            }
        }

        public static void Start()
        {
            Processing.ProgramStart(Path.Combine(Application.StartupPath, LAUNCHER_APPLICATION));
        }

        public static void StartIDeviceManager()
        {
            Processing.ProgramStart(new ProcessStartInfo(Path.Combine(Application.StartupPath, IDEVICE_MANAGER_APPLICATION)) { UseShellExecute = true });
        }

        public static bool IsInstalled
        {
            // Any stored value counts as installed, whatever path it holds; Uninstall deletes the
            // same value name.
            get { return _regFunc.GetRegistryValue(Registry.CurrentUser, REGISTRY_RUN_PATH, REGISTRY_RUN_NAME) != null; }
        }

        public static void Stop()
        {
            var processes = Processing.GetProcesses(Path.GetFileNameWithoutExtension(LAUNCHER_APPLICATION));
            if (processes == null || processes.Length == 0) return;

            // Each launcher process is killed in turn, and a failure on one is swallowed so the
            // rest are still tried.
            foreach (var p in processes)
            {
                try { p.Kill(); }
                catch { }
            }
        }
    }


}
