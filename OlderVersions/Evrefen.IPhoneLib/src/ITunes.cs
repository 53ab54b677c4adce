/*
 * Finds the Apple Mobile Device Support and iTunes installations on Windows and prepares the path
 * variable so that their native libraries can load. CreateInstance fills one shared instance under
 * a lock. Two registry searches under the Uninstall key report each match to
 * RegistrySearch_RegistryKeyFound, which writes install, modify and uninstall values into that
 * instance. Fallback registry reads and fixed folder probes then confirm the files on disk.
 * SetEnvironmentVariableForiTunes adds the found folders to the machine path when they are absent
 * and puts them in front of the process path, and SetMobileDeviceComponent lets a caller point the
 * instance at another folder later.
 */
namespace Evrefen.IPhoneLib
{
	using System;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.IO;
	using Evrefen.Common;
	using Evrefen.Common.RegistryLib;
	using Trace = Evrefen.Common.Trace;

	/// <summary>
	/// iTunes and iPod content / iTunes und iPod Inhalt
	/// </summary>
	public class ITunes
	{
		#region Const

		/// <summary>
		/// iTunes Mobile Device Service Name
		/// </summary>
		public const string MOBILEDEVICE_SERVICENAME = "Apple Mobile Device";
		/// <summary>
		/// iTunes Mobile Device dll name
		/// </summary>
		public const string MOBILEDEVICE_DLL = "iTunesMobileDevice.dll";
		/// <summary>
		/// iTunes Mobile Device service executable name
		/// </summary>
		public const string MOBILEDEVICE_SERVICE_EXE = "AppleMobileDeviceService.exe";

		#endregion Const

		#region Fields
		/// <summary>
		/// Singleton
		/// </summary>
		private static readonly object _lockObject = new object();

		/// <summary>
		/// Registry helper, created on the first fill and used for the Installer\Folders and App
		/// Paths fallback reads.
		/// </summary>
		private static RegistryFunctions _regFunc;
		/// <summary>
		/// The one shared instance. The static registry handler writes into it, so it must exist
		/// before any search starts.
		/// </summary>
		private static ITunes _iTunes;
		/// <summary>
		/// Set once CreateInstance has finished filling the shared instance.
		/// </summary>
		private static volatile bool _isFilled;
		#endregion Fields

		#region Properties
		/// <summary>
		/// Version / Version
		/// </summary>
		public FileInfoSpecial MobileFileInfo { get; private set; }
		/// <summary>
		/// Mobile Device Support installation path
		/// </summary>
		public string MobileSupportInstallPath { get; private set; }
		/// <summary>
		/// Apple Mobile Device Support is installed
		/// </summary>
		public bool MobileSupportIsInstalled { get; private set; }
		/// <summary>
		/// Version / Version
		/// </summary>
		public FileInfoSpecial ITunesFileInfo { get; private set; }
		/// <summary>
		/// iTunes installation path
		/// </summary>
		public string ITunesInstallPath { get; private set; }
		/// <summary>
		/// iTunes is installed
		/// </summary>
		public bool ITunesIsInstalled { get; private set; }
		/// <summary>
		/// ???Uninstall
		/// </summary>
		public string ITunesUninstallString { get; private set; }
		/// <summary>
		/// ???Modify
		/// </summary>
		public string ITunesModifyPath { get; private set; }
		/// <summary>
		/// ???Uninstall
		/// </summary>
		public string MobileDeviceUninstallString { get; private set; }
		/// <summary>
		/// ???Modify
		/// </summary>
		public string MobileDeviceModifyPath { get; private set; }
		/// <summary>
		/// Gets the default mobile device support path.
		/// </summary>
		public string DefaultMobileDeviceSupportPath
		{
			get
			{
				// Picks the bin subfolder only when the iTunes version has a major part of at most
				// 9 and a minor part below 1. For example, 9.0 gives bin, while 9.2, 8.5 and 10.0
				// do not. With no iTunes file info the folder without bin is used.
				if (this.ITunesFileInfo != null &&
					this.ITunesFileInfo.ReadProductMajorInfo <= 9 && this.ITunesFileInfo.ReadProductMinorInfo < 1)
				{
					return Environment.ExpandEnvironmentVariables(@"%CommonProgramFiles%\Apple\Mobile Device Support\bin");
				}
				else
				{
					return Environment.ExpandEnvironmentVariables(@"%CommonProgramFiles%\Apple\Mobile Device Support");
				}
			}
		}
		/// <summary>
		/// Gets the default apple application support path.
		/// </summary>
		public string DefaultAppleApplicationSupportPath
		{
			get
			{
				// Expands %CommonProgramFiles% for the current process each time the property is
				// read.
				return Environment.ExpandEnvironmentVariables(@"%CommonProgramFiles%\Apple\Apple Application Support");
			}
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Create iTunes instance / iTunes Instanz erzeugen
		/// </summary>
		/// <returns>Exemplar / Instance</returns>
		public static ITunes CreateInstance()
		{
			// Returns the filled instance without taking the lock; only the first call runs the
			// registry and file search below, later callers wait for it on the lock.
			if (ITunes._isFilled) { return ITunes._iTunes; }

			lock (ITunes._lockObject)
			{
				// Checked again inside the lock, because another thread may have finished filling
				// while this one waited.
				if (ITunes._isFilled) { return ITunes._iTunes; }
				if (ITunes._regFunc == null) { ITunes._regFunc = new RegistryFunctions(); }
				// A fresh instance is created before the searches, because
				// RegistrySearch_RegistryKeyFound assigns its properties directly.
				ITunes._iTunes = new ITunes();

				try
				{
					#region Search iTunes Mobile Device Support

					// The first search looks for the service name as a whole phrase,
					// case-insensitively, below the machine-wide Uninstall key.
					SearchParams param = new SearchParams
					{
						CaseSensitiv = false,
						MainKeys = new Microsoft.Win32.RegistryKey[] { Microsoft.Win32.Registry.LocalMachine },
						StartSubKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall",
						SearchWord = ITunes.MOBILEDEVICE_SERVICENAME,
						Phrase = true
					};

					SearchAPI API = new SearchAPI(true);
					// The handler is attached once and fires for both searches, so a key found in
					// either search may set Mobile Device or iTunes properties, depending on the
					// text of its value.
					API.RegistryKeyFound += new EventHandler<EventArgs<RegKey>>(RegistrySearch_RegistryKeyFound);
					Trace.WriteLine(null, TraceLevel.Verbose, "Looking for Apple Mobile Device ->");
					API.Start(param);
					Trace.WriteLine(null, TraceLevel.Verbose, "Looking for Apple Mobile Device <-");

					#endregion Search iTunes Mobile Device Support

					#region Search iTunes

					// The same parameters are reused, and only the word and phrase mode change.
					// The handler then keeps only values that start with "iTunes".
					param.SearchWord = "iTunes";
					param.Phrase = false;
					param.StartSubKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
					Trace.WriteLine(null, TraceLevel.Verbose, "Looking for iTunes ->");
					API.Start(param);
					Trace.WriteLine(null, TraceLevel.Verbose, "Looking for iTunes <-");

					#region Search in (Windows Installer)\Folders
					// First fallback: every Installer\Folders value ending in "iTunes\" marks
					// iTunes as installed, and the last matching value decides the install path.
					if (!ITunes._iTunes.ITunesIsInstalled)
					{
						param.SearchWord = "iTunes";
						param.StartSubKey = @"Software\Microsoft\Windows\CurrentVersion\Installer\Folders";
						Trace.WriteLine(null, TraceLevel.Verbose, @"Looking for Installer\Folders ->");
						RegKeyList rList = _regFunc.GetRegistryValues(Microsoft.Win32.Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\Installer\Folders", false, false);
						if (rList != null)
						{
							foreach (RegKey key in rList)
							{
								if (key.KeyValue != null && key.KeyValue.ToString().EndsWith(@"iTunes\"))
								{
									ITunes._iTunes.ITunesIsInstalled = true;
									ITunes._iTunes.ITunesInstallPath = key.KeyValue.ToString();
								}
							}
						}
						Trace.WriteLine(null, TraceLevel.Verbose, @"Looking for Installer\Folders <-");
					}
					#endregion In (Windows Installer)\Folders

					#region Search in App Paths
					// Second fallback: the value read from the App Paths key for iTunes.exe is
					// treated as a file path, and its folder becomes the install path.
					if (!ITunes._iTunes.ITunesIsInstalled)
					{
						param.SearchWord = "iTunes";
						param.StartSubKey = @"Software\Microsoft\Windows\CurrentVersion\App Paths\iTunes.exe";
						Trace.WriteLine(null, TraceLevel.Verbose, @"Looking for App Paths\iTunes.exe ->");
						Object result = _regFunc.GetRegistryValue(Microsoft.Win32.Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\App Paths\iTunes.exe", null);
						if (result != null)
						{
							ITunes._iTunes.ITunesIsInstalled = true;
							ITunes._iTunes.ITunesInstallPath = Path.GetDirectoryName(result.ToString());
						}
						Trace.WriteLine(null, TraceLevel.Verbose, @"Looking for App Paths\iTunes.exe <-");
					}
					#endregion Search in App Paths

					#endregion Search iTunes

					#region Search iTunes Mobile Device Support Path

					// A missing registry entry is only traced; the folder probes below still run
					// and can set the flag later.
					if (!ITunes._iTunes.MobileSupportIsInstalled)
					{
						Trace.WriteLine(null, TraceLevel.Error, "Apple Mobile Device Support Installation in Registry not found");
					}
					Trace.WriteLine(null, TraceLevel.Verbose, "Apple Mobile Device Support Installation from Registry: {0}".FormatPlaceHolders(ITunes._iTunes.MobileSupportInstallPath));

					// The dll is first looked for in the registry install location, when it is
					// known and not blank. Otherwise the common program files folder is used, for
					// example "C:\Program Files\Common Files\Apple\Mobile Device
					// Support\iTunesMobileDevice.dll".
					String iTunesMobileDevicePathPart1 = _iTunes.MobileSupportIsInstalled && !_iTunes.MobileSupportInstallPath.IsNullOrTrimmedEmpty() ? _iTunes.MobileSupportInstallPath :
						String.Format(@"{0}\Apple\Mobile Device Support", Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles));
					String iTunesMobileDeviceDllPart1 = Path.Combine(iTunesMobileDevicePathPart1, ITunes.MOBILEDEVICE_DLL);

					Trace.WriteLine(null, TraceLevel.Verbose, "Apple Mobile Device Support Path (Part 1): {0}".FormatPlaceHolders(iTunesMobileDeviceDllPart1));
					if (!File.Exists(iTunesMobileDeviceDllPart1))
					{
						Trace.WriteLine(null, TraceLevel.Warning, String.Format("{0} not found on Part 1", iTunesMobileDeviceDllPart1));
						Boolean found = false;

						// The second probe runs only when the registry reported the component. The
						// bin subfolder is tried whenever the second probe did not succeed,
						// including when it was skipped.
						if (ITunes._iTunes.MobileSupportIsInstalled)
						{
							iTunesMobileDevicePathPart1 = String.Format(@"{0}\Apple\Mobile Device Support\", Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles));
							iTunesMobileDeviceDllPart1 = Path.Combine(iTunesMobileDevicePathPart1, ITunes.MOBILEDEVICE_DLL);

							Trace.WriteLine(null, TraceLevel.Verbose, "Apple Mobile Device Support Path (Part 2): {0}".FormatPlaceHolders(iTunesMobileDeviceDllPart1));
							if (!File.Exists(iTunesMobileDeviceDllPart1))
							{
								Trace.WriteLine(null, TraceLevel.Warning, String.Format("{0} not found on Part 2", iTunesMobileDeviceDllPart1));
							}
							else
							{
								Trace.WriteLine(null, TraceLevel.Verbose, "Found on Part 2");
								found = true;
							}

						}

						if (found == false)
						{
							iTunesMobileDevicePathPart1 = String.Format(@"{0}\Apple\Mobile Device Support\bin\", Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles));
							iTunesMobileDeviceDllPart1 = Path.Combine(iTunesMobileDevicePathPart1, ITunes.MOBILEDEVICE_DLL);

							Trace.WriteLine(null, TraceLevel.Verbose, "Apple Mobile Device Support Path (Part 3): {0}".FormatPlaceHolders(iTunesMobileDeviceDllPart1));
							if (!File.Exists(iTunesMobileDeviceDllPart1))
							{
								Trace.WriteLine(null, TraceLevel.Warning, String.Format("{0} not found on Part 3", iTunesMobileDeviceDllPart1));
							}
							else
							{
								Trace.WriteLine(null, TraceLevel.Verbose, "Found on Part 3");
							}
						}
					}
					else
					{
						Trace.WriteLine(null, TraceLevel.Verbose, "Found on Part 1");
					}

					// Only a dll that exists on disk updates the properties. Its folder then
					// replaces any install location taken from the registry, and the version is
					// read from the dll. If no probe succeeded, the values set by the registry
					// search stay as they were.
					if (File.Exists(iTunesMobileDeviceDllPart1))
					{
						ITunes._iTunes.MobileSupportIsInstalled = true;
						ITunes._iTunes.MobileSupportInstallPath = iTunesMobileDevicePathPart1;
						ITunes._iTunes.MobileFileInfo = new Evrefen.Common.FileInfoSpecial(iTunesMobileDeviceDllPart1);
						Trace.WriteLine(null, TraceLevel.Verbose, "Version: {0}".FormatPlaceHolders(ITunes._iTunes.MobileFileInfo.ReadProductVersion));
					}

					#endregion Search iTunes Mobile Device Support Path

					#region Search iTunes Path

					if (!ITunes._iTunes.ITunesIsInstalled)
					{
						Trace.WriteLine(null, TraceLevel.Error, "iTunes Installation in Registry not found");
					}
					Trace.WriteLine(null, TraceLevel.Verbose, "iTunes Installation from Registry: {0}".FormatPlaceHolders(ITunes._iTunes.ITunesInstallPath));

					// The iTunes executable is looked for in the registry install folder, or in
					// "<ProgramFiles>\iTunes\" when no folder is known.
					String ituensPathPart1 = _iTunes.ITunesIsInstalled && !_iTunes.ITunesInstallPath.IsNullOrTrimmedEmpty() ? _iTunes.ITunesInstallPath :
						String.Format(@"{0}\iTunes\", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
					String iTunesPathPart1 = Path.Combine(ituensPathPart1, "iTunes.exe");

					Trace.WriteLine(null, TraceLevel.Verbose, "iTunes Path (Part 1): {0}".FormatPlaceHolders(iTunesPathPart1));
					// The retry in the Program Files folder happens only when the registry
					// reported iTunes.
					if (!File.Exists(iTunesPathPart1) && _iTunes.ITunesIsInstalled)
					{
						ituensPathPart1 = String.Format(@"{0}\iTunes\", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
						iTunesPathPart1 = Path.Combine(ituensPathPart1, "iTunes.exe");

						Trace.WriteLine(null, TraceLevel.Verbose, "iTunes Path (Part 2): {0}".FormatPlaceHolders(iTunesPathPart1));
						if (!File.Exists(iTunesPathPart1))
						{
							Trace.WriteLine(null, TraceLevel.Warning, String.Format("Not found on Part 2: {0}", iTunesPathPart1));
						}
						else
						{
							Trace.WriteLine(null, TraceLevel.Verbose, "Found on Part 2");
						}
					}
					else
					{
						Trace.WriteLine(null, TraceLevel.Verbose, "Found on Part 1");
					}

					// ITunesInstallPath receives the full path of iTunes.exe here, not its folder,
					// and the version is read from that file.
					if (File.Exists(iTunesPathPart1))
					{
						ITunes._iTunes.ITunesIsInstalled = true;
						ITunes._iTunes.ITunesInstallPath = iTunesPathPart1;
						ITunes._iTunes.ITunesFileInfo = new Evrefen.Common.FileInfoSpecial(iTunesPathPart1);
						Trace.WriteLine(null, TraceLevel.Verbose, "Version: {0}".FormatPlaceHolders(ITunes._iTunes.ITunesFileInfo.ReadProductVersion));
					}

					#endregion Search iTunes Path

					// This runs inside the try block, so a failure while setting the path is
					// traced like a search failure.
					_iTunes.SetEnvironmentVariableForiTunes();
				}
				catch (Exception ex)
				{
					Trace.WriteLine(null, TraceLevel.Error, ex);
				}
				// The flag is set even after an exception. A failed or partial search is therefore
				// never repeated, and later calls get the same partly filled instance.
				ITunes._isFilled = true;
			}
			return ITunes._iTunes;
		}
		/// <summary>
		/// Set Mobile Device Component manually
		/// </summary>
		/// <param name="mobileSupportPath">The path of the Mobile Device Component</param>
		public void SetMobileDeviceComponent(string mobileSupportPath)
		{
			Trace.WriteLine(null, TraceLevel.Info, "SetMobileDeviceComponent ->");
			Trace.WriteLine(null, TraceLevel.Verbose, "Argument: {0}".FormatPlaceHolders(mobileSupportPath));
			// An empty or missing folder, or a folder without the dll, leaves every property
			// unchanged and returns without notice.
			if (mobileSupportPath.IsNullOrTrimmedEmpty() || !Directory.Exists(mobileSupportPath))
				return;

			var mobilDevice = Path.Combine(mobileSupportPath, ITunes.MOBILEDEVICE_DLL);
			Trace.WriteLine(null, TraceLevel.Verbose, "Mobile device dll path: {0}".FormatPlaceHolders(mobilDevice));
			if (!File.Exists(Path.Combine(mobileSupportPath, ITunes.MOBILEDEVICE_DLL)))
				return;

			Trace.WriteLine(null, TraceLevel.Verbose, "Set properties");
			// Only these three properties change. The path variables set during CreateInstance are
			// not updated.
			this.MobileSupportInstallPath = mobileSupportPath;
			this.MobileSupportIsInstalled = true;
			Trace.WriteLine(null, TraceLevel.Verbose, "Set MobileFileInfo property");
			this.MobileFileInfo = new FileInfoSpecial(Path.Combine(mobileSupportPath, ITunes.MOBILEDEVICE_DLL));
			Trace.WriteLine(null, TraceLevel.Info, "SetMobileDeviceComponent <-");
		}
		/// <summary>
		/// Registry search iTunes
		/// </summary>
		/// <param name="sender">Instanz</param>
		/// <param name="e">EventArgs</param>
		private static void RegistrySearch_RegistryKeyFound(object sender, EventArgs<RegKey> e)
		{
			#region Search for Mobile Device Support

			// Mobile Device Support is matched when the value contains that text anywhere,
			// ignoring case. Every value under the matching subkey is then read, and
			// InstallLocation, ModifyPath and UninstallString are copied. A later match overwrites
			// earlier ones.
			if (e.Value.KeyValue != null &&
				e.Value.KeyValue.ToString().IndexOf("Apple Mobile Device Support", 0, StringComparison.InvariantCultureIgnoreCase) > -1)
			{
				ITunes._iTunes.MobileSupportIsInstalled = true;
				var mainKey = RegistryAPI.ConvertRegistryMainkey(e.Value.MainKey);
				var keys = RegistryAPI.GetRegistryValues(mainKey, e.Value.SubKey);

				if (keys != null)
				{
					foreach (RegKey key in keys)
					{
						if (key.KeyName != null && key.KeyValue != null)
						{
							if (key.KeyName.Equals("InstallLocation", StringComparison.InvariantCultureIgnoreCase))
							{ ITunes._iTunes.MobileSupportInstallPath = key.KeyValue.ToString(); }
							if (key.KeyName.Equals("ModifyPath", StringComparison.InvariantCultureIgnoreCase))
							{ ITunes._iTunes.MobileDeviceModifyPath = key.KeyValue.ToString(); }
							if (key.KeyName.Equals("UninstallString", StringComparison.InvariantCultureIgnoreCase))
							{ ITunes._iTunes.MobileDeviceUninstallString = key.KeyValue.ToString(); }
						}
					}
				}
			}
			#endregion Search for Mobile Device Support

			#region Search for iTunes
			// This test is separate from the one above, so one value can satisfy both. iTunes is
			// matched only when the value starts with "iTunes".
			if (e.Value.KeyValue != null &&
				e.Value.KeyValue.ToString().StartsWith("iTunes", StringComparison.InvariantCultureIgnoreCase))
			{
				ITunes._iTunes.ITunesIsInstalled = true;
				var mainKey = RegistryAPI.ConvertRegistryMainkey(e.Value.MainKey);
				var keys = RegistryAPI.GetRegistryValues(mainKey, e.Value.SubKey);

				if (keys != null)
				{
					foreach (RegKey key in keys)
					{
						if (key.KeyName != null && key.KeyValue != null)
						{
							if (key.KeyName.Equals("ModifyPath", StringComparison.InvariantCultureIgnoreCase))
							{ ITunes._iTunes.ITunesModifyPath = key.KeyValue.ToString(); }
							if (key.KeyName.Equals("UninstallString", StringComparison.InvariantCultureIgnoreCase))
							{ ITunes._iTunes.ITunesUninstallString = key.KeyValue.ToString(); }
							if (key.KeyName.Equals("InstallLocation", StringComparison.InvariantCultureIgnoreCase))
							{ ITunes._iTunes.ITunesInstallPath = key.KeyValue.ToString(); }
						}
					}
				}
			}
			#endregion Search for iTunes
		}
		/// <summary>
		/// Set environment variables
		/// </summary>
		public void SetEnvironmentVariableForiTunes()
		{
			// Only a null install path falls back to the version-based default; an empty string is
			// used as it is.
			var iTunesMobileDevicePathPart1 = this.MobileSupportInstallPath ?? this.DefaultMobileDeviceSupportPath;

			Trace.WriteLine(null, TraceLevel.Verbose, @"Current Machine 'path' Environment Variables: {0}".FormatPlaceHolders(Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.Machine)));
			Trace.WriteLine(null, TraceLevel.Verbose, @"Current User 'path' Environment Variables: {0}".FormatPlaceHolders(Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.User)));
			Trace.WriteLine(null, TraceLevel.Verbose, @"Current Process 'path' Environment Variables: {0}".FormatPlaceHolders(Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.Process)));

			Trace.WriteLine(null, TraceLevel.Verbose, "SetEnvironmentVariableForiTunes ->");
			Trace.WriteLine(null, TraceLevel.Verbose, "Directory '{0}' {1}found".FormatPlaceHolders(iTunesMobileDevicePathPart1, Directory.Exists(iTunesMobileDevicePathPart1) ? null : "not "));

			String apppleAppSupport = this.DefaultAppleApplicationSupportPath;

			Trace.WriteLine(null, TraceLevel.Verbose, "Directory '{0}' {1}found".FormatPlaceHolders(apppleAppSupport, Directory.Exists(apppleAppSupport) ? null : "not "));

			String path = Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.Machine);
			Boolean change = false;

			// The folder counts as present in the machine path in any of four forms, compared
			// case-insensitively: followed by ";", followed by "\;", or at the very end with or
			// without a trailing backslash. For example, with "C:\A;C:\B\" the folder "C:\B" is
			// found by the last test.
			if (path == null ||
				(path.IndexOf(iTunesMobileDevicePathPart1 + ";", StringComparison.InvariantCultureIgnoreCase) == -1 &&
				path.IndexOf(iTunesMobileDevicePathPart1 + @"\;", StringComparison.InvariantCultureIgnoreCase) == -1 &&
				!path.EndsWith(iTunesMobileDevicePathPart1, StringComparison.InvariantCultureIgnoreCase) &&
				!path.EndsWith(iTunesMobileDevicePathPart1 + @"\", StringComparison.InvariantCultureIgnoreCase)))
			{
				// A separator is added only when the existing path lacks a trailing one. When no
				// machine path exists, the folder alone becomes the new value.
				if (path != null && !path.EndsWith(";")) { path += ";"; }
				path += iTunesMobileDevicePathPart1;
				change = true;
				Trace.WriteLine(null, TraceLevel.Verbose, "appleMobileDir set");
			}
			else
			{
				Trace.WriteLine(null, TraceLevel.Verbose, "appleMobileDir exists");
			}

			// The application support folder is checked the same way, against the path as already
			// extended by the step above.
			if (path.IndexOf(apppleAppSupport + ";", StringComparison.InvariantCultureIgnoreCase) == -1 &&
				path.IndexOf(apppleAppSupport + @"\;", StringComparison.InvariantCultureIgnoreCase) == -1 &&
				!path.EndsWith(apppleAppSupport, StringComparison.InvariantCultureIgnoreCase) &&
				!path.EndsWith(apppleAppSupport + @"\", StringComparison.InvariantCultureIgnoreCase))
			{
				if (!path.EndsWith(";")) { path += ";"; }
				path += apppleAppSupport;
				change = true;
				Trace.WriteLine(null, TraceLevel.Verbose, "appleAppSupport set");
			}
			else
			{
				Trace.WriteLine(null, TraceLevel.Verbose, "appleAppSupport exists");
			}

			if (change)
			{
				// The machine-level path is written only when an entry was missing; this needs the
				// rights to change the machine environment, and a refusal is only traced.
				try
				{
					Environment.SetEnvironmentVariable("path", path, EnvironmentVariableTarget.Machine);
					Trace.WriteLine(null, TraceLevel.Verbose, "EnvironmentVariable set");
				}
				catch (Exception ex)
				{
					Trace.WriteLine(null, TraceLevel.Error, ex);
				}
			}

			// QuickTime's system folder is added to the process path only, never to the machine
			// path.
			String quickTimeSystem = Environment.ExpandEnvironmentVariables(@"%CommonProgramFiles%\\QuickTime\QTSystem");

			// These three folders are put in front of the process path so that the native
			// libraries load from them in this process.
			Environment.SetEnvironmentVariable("path", "{0};{1};{2};{3}".FormatPlaceHolders(iTunesMobileDevicePathPart1, apppleAppSupport, quickTimeSystem, Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.Process)), EnvironmentVariableTarget.Process);

			// The process path now starts with the Mobile Device folder, then the application
			// support folder, then the QuickTime folder, followed by the earlier process path.
			Trace.WriteLine(null, TraceLevel.Verbose, "SetEnvironmentVariableForiTunes <-");
		}
		#endregion Methods
	}
}
