/*
 * Downloads an MSI installer package to the temp folder, installs it with msiexec and reports back
 * through its own events. StartInstallationAsync picks the 64- or 32-bit package, chooses a file
 * path that does not collide with an existing file, and hands both to the downloader. The
 * downloader's events, wired in the constructor, drive everything after that. Progress is
 * forwarded unchanged. On completion the package is installed and Done is raised. Done is also
 * raised after a download error.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Evrefen.Diagnostics;
using Evrefen.Net;

namespace Evrefen.MobileDevice.Repair
{
	public class AmdInstallationService
	{
		private readonly IDownloader _downloader;
		private readonly ILogging _logging;

		private const string X64AmdInstallFileUrl =
			"https://downloads.example/files/AppleMobileDeviceSupport64.msi";
		private const string X86AmdInstallFileUrl =
			"https://downloads.example/files/AppleMobileDeviceSupport.msi";

		public event EventHandler<ProgressEventArgs> Progress;
		public event EventHandler Done;

		public AmdInstallationService(IDownloader downloader, ILogging logging)
		{
			_downloader = downloader;
			// The handlers are attached before any download starts, so every downloader event from
			// the first call on reaches this instance.
			_downloader.Error += DownloaderOnError;
			_downloader.Progress += DownloaderOnProgress;
			_downloader.Completed += DownloaderOnCompleted;
			_logging = logging;
		}

		internal async Task StartInstallationAsync()
		{
			// The bitness check decides which of the two package URLs is downloaded.
			var downloadUrl = IsX64() ? X64AmdInstallFileUrl : X86AmdInstallFileUrl;
			var destination = GetDestinationFilePath(downloadUrl);
			_logging.Debug($"Download of {downloadUrl} started");
			await _downloader.StartAsync(new Uri(downloadUrl), destination);
		}

		private string GetDestinationFilePath(string downloadUrl)
		{
			var downloadFolder = Path.GetTempPath();
			var fileName = Path.GetFileName(downloadUrl);
			return GetDestinationFileName(downloadFolder, fileName);
		}

		/// <summary>
		/// Returns the first free path, recursing with a growing number. If setup.msi exists it
		/// tries setup-1.msi, then setup-2.msi. The suffix is always built from the original name,
		/// so numbers never stack as in setup-1-2.msi.
		/// </summary>
		private string GetDestinationFileName(string destinationFolder, string fileName, byte fileNumber = 0)
		{
			var nextFileName = fileNumber > 0
				? $"{Path.GetFileNameWithoutExtension(fileName)}-{fileNumber}{Path.GetExtension(fileName)}"
				: fileName;
			var full = Path.Combine(destinationFolder, nextFileName);
			if (File.Exists(full)) full = GetDestinationFileName(destinationFolder, fileName, ++fileNumber);
			return full;
		}

		private void DownloaderOnProgress(object sender, ProgressEventArgs e)
		{
			Progress?.Invoke(this, e);
		}

		/// <summary>
		/// Done carries the error arguments, so subscribers get the same event whether installation
		/// ran or the download failed.
		/// </summary>
		private void DownloaderOnError(object sender, EventArgs<Exception> e)
		{
			if (e?.Value != null) _logging.Error(e.Value);
			Done?.Invoke(this, e);
		}

		/// <summary>
		/// This async void handler blocks its calling thread in WaitForExit until msiexec ends. It
		/// then raises Done one second later. /i installs the package, /passive shows only a
		/// progress bar with no prompts, and /norestart suppresses a reboot.
		/// </summary>
		private async void DownloaderOnCompleted(object sender, EventArgs<string> e)
		{
			_logging.Debug("Download update successful");
			var processStartInfo = new ProcessStartInfo("msiexec.exe")
			{
				Arguments = $"/i \"{e.Value}\" /passive /norestart",
				CreateNoWindow = false
			};
			using (var process = new Process())
			{
				process.StartInfo = processStartInfo;
				var processStarted = process.Start();
				_logging.Debug($"msiexec.exe process started: {processStarted}");
				process.WaitForExit();
			}
			_logging.Debug($"Installation process finished");
			await Task.Delay(TimeSpan.FromSeconds(1));
			Done?.Invoke(this, e);
		}

		/// <summary>
		/// Treats Windows as 64-bit when a SysWOW64 folder exists under SystemRoot. If the variable
		/// is missing, the result is false and the 32-bit package is used.
		/// </summary>
		private bool IsX64()
		{
			var windowsDirectory = Environment.GetEnvironmentVariable("SystemRoot");
			return windowsDirectory != null && Directory.Exists(Path.Combine(windowsDirectory, "SysWOW64"));			
		}
	}
}
