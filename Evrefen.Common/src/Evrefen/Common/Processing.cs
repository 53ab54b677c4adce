using System;
using System.Diagnostics;
using System.Linq;

namespace Evrefen.Common
{
	/// <summary>
	/// Starts programs and documents, opens web pages in the default browser and finds running
	/// processes by name.
	/// </summary>
	public class Processing : IDisposable
	{
		/// <summary>
		/// Raised when a program could not be started. With a handler attached, ProgramStart
		/// returns null instead of throwing.
		/// </summary>
		public static event EventHandler ProcessStartException;

		public static Process ProgramStart(string fileName)
		{
			return ProgramStart(new ProcessStartInfo(fileName) { UseShellExecute = true });
		}

		public static Process ProgramStart(string fileName, string workingDirectory)
		{
			return ProgramStart(new ProcessStartInfo(fileName) { WorkingDirectory = workingDirectory, UseShellExecute = true });
		}

		public static Process ProgramStart(string fileName, params object[] arguments)
		{
			return ProgramStart(new ProcessStartInfo(fileName, JoinArguments(arguments)) { UseShellExecute = true });
		}

		public static Process ProgramStart(string fileName, string workingDirectory, params object[] arguments)
		{
			return ProgramStart(new ProcessStartInfo(fileName, JoinArguments(arguments)) { WorkingDirectory = workingDirectory, UseShellExecute = true });
		}

		public static Process ProgramStart(ProcessStartInfo startInfo)
		{
			try
			{
				// Mono looks a relative program up only in the current folder; Windows also in the working folder.
				if (!string.IsNullOrEmpty(startInfo.WorkingDirectory) && !System.IO.Path.IsPathRooted(startInfo.FileName)
					&& System.IO.File.Exists(System.IO.Path.Combine(startInfo.WorkingDirectory, startInfo.FileName)))
					startInfo.FileName = System.IO.Path.Combine(startInfo.WorkingDirectory, startInfo.FileName);
				return Process.Start(startInfo);
			}
			catch (Exception ex)
			{
				EventHandler handler = ProcessStartException;
				if (handler == null)
					throw;
				Trace.WriteLine(null, TraceLevel.Error, ex);
				handler(null, EventArgs.Empty);
				return null;
			}
		}

		/// <summary>
		/// Opens the address in the default browser. False when that failed.
		/// </summary>
		public static bool LoadURLinBrowser(string url)
		{
			if (string.IsNullOrEmpty(url))
				return false;
			try
			{
				Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
				return true;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Warning, ex);
				return false;
			}
		}

		/// <summary>
		/// Opens a web or mailto address.
		/// </summary>
		public static void GoToWeb(string url)
		{
			LoadURLinBrowser(url);
		}

		/// <summary>
		/// Running processes with the given name (without extension).
		/// </summary>
		public static Process[] GetProcesses(string processName)
		{
			return Process.GetProcessesByName(processName);
		}

		/// <summary>
		/// The first running process with the given name, or null.
		/// </summary>
		public Process GetProcess(string processName)
		{
			return GetProcesses(processName).FirstOrDefault();
		}

		private static string JoinArguments(object[] arguments)
		{
			if (arguments == null)
				return string.Empty;
			return string.Join(" ", arguments.Where(a => a != null).Select(a => a.ToString()).ToArray());
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
