using System.Diagnostics;
using System.IO;

namespace Evrefen.Configuration
{
	public static partial class LauncherService
	{
		private const string AmdRepairApp = "Evrefen.MobileDevice.Repair.exe";

		/// <summary>
		/// Starts the Apple Mobile Device Support repair wizard, which sits beside the manager.
		/// </summary>
		public static void StartAmdRepair()
		{
			Process.Start(new ProcessStartInfo(Path.Combine(GetAppPath(), AmdRepairApp)) { UseShellExecute = false });
		}
	}
}
