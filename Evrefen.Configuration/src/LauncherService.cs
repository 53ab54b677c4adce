/*
 * Manages the current user's Windows "Run" registry entry, which starts the launcher when the user
 * signs in, and also starts, detects and kills the app's processes. Install writes the string from
 * GetLaunchValue, and IsInstalled reports true only when the stored string equals it exactly.
 * Every executable path is built from the running app's base directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace Evrefen.Configuration
{
	public static partial class LauncherService
	{
		private const string LauncherApp = "Evrefen.Launcher.exe";
		private const string IDeviceManagerApp = "Evrefen.iDeviceManager.exe";
		private const string RegistryRunPath = @"Software\Microsoft\Windows\CurrentVersion\Run";
		private const string RegistryRunName = "iDevice Manager X Launcher";

		public static void Install()
		{
			var registryKey = Registry.CurrentUser.OpenSubKey(RegistryRunPath, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.WriteKey);

			if (registryKey == null)
			{
				// CreateSubKey opens the key if it already exists and creates it otherwise.
				registryKey = Registry.CurrentUser.CreateSubKey(RegistryRunPath);
			}

			registryKey?.SetValue(RegistryRunName, GetLaunchValue(), RegistryValueKind.String);
		}

		public static void Uninstall()
		{
			var registryKey = Registry.CurrentUser.OpenSubKey(RegistryRunPath, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.WriteKey);

			// DeleteValue(name) throws ArgumentException when the entry does not exist, so
			// uninstalling twice raises.
			registryKey?.DeleteValue(RegistryRunName);
		}

		public static bool IsRunning()
		{
			// Looks for processes named "Evrefen.iDeviceManager" and skips any whose name contains
			// "vshost", ignoring case.
			return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(IDeviceManagerApp)).Any(p => p.ProcessName.IndexOf("vshost", StringComparison.InvariantCultureIgnoreCase) < 0);
		}

		public static void Start()
		{			
			Process.Start(new ProcessStartInfo(Path.Combine(GetAppPath(), LauncherApp)) {UseShellExecute = false});
		}

		public static void StartIDeviceManager()
		{
			Process.Start(new ProcessStartInfo(Path.Combine(GetAppPath(), IDeviceManagerApp)) { UseShellExecute = false });
		}

		public static bool IsInstalled()
		{
			var registryKey = Registry.CurrentUser.OpenSubKey(RegistryRunPath, RegistryRights.ReadKey);
			
			if (registryKey == null)
			{
				return false;
			}

			var value = registryKey.GetValue(RegistryRunName);

			// A missing value, or one that points at a different folder, gives false.
			return GetLaunchValue().Equals(value);
		}

		public static void Stop()
		{
			// No vshost filter applies here, unlike in IsRunning.
			var processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(IDeviceManagerApp));

			if (processes.Length > 0)
			{
				foreach (var process in processes)
				{
					try
					{
						// Any failure to kill a process is swallowed, so the loop still tries the
						// remaining processes.
						process.Kill();
					}
					catch
					{
					}
				}
			}
		}

		private static string GetAppPath()
		{
			return AppContext.BaseDirectory;
		}

		private static string GetLaunchValue()
		{
			// The path is quoted so spaces survive in the command line, e.g. "C:\Program
			// Files\App\Evrefen.Launcher.exe" /run.
			return "\"" + Path.Combine(GetAppPath(), LauncherApp) + "\" /run";
		}
	}
}
