/*
 * Reads the running Windows edition, version, service pack and bitness once at construction from
 * the registry and Environment.OSVersion, then derives names, an edition enum and feature checks
 * from those cached fields. The static helpers share one lazily created instance in _winver, so
 * the OS is queried at most once for them, and Is64Bit keeps its own cached answer. Other members
 * shut down or restart the machine through ExitWindowsEx, register HTML help libraries with
 * regsvr32, list control panel applets, look up local or network drives, and lazily hand out tool
 * and firewall helper objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32;
using Evrefen.Common.ControlPanel;
using Evrefen.Common.GetLicense;
using Evrefen.Common.WMI;

namespace Evrefen.Common
{
	/// <summary>
	/// System Information Wrapper Classes
	/// </summary>
	[Serializable]
	[DebuggerDisplay("WindowsName={" + nameof(WindowsName) + "}; " +
	                 "ServicePack={" + nameof(ServicePack) + "}; " +
	                 "WindowsVersionLong={" + nameof(WindowsVersionLong) + "};")]
	public class Windows : Computerinfo
	{
		#region "Private members"
		/// <summary>
		/// Filled by GetVersion; stays null if that method fails before assigning it.
		/// </summary>
		private string _windowsname;
		private string _servicepack;
		private Version _windowsversionshort;
		private Version _windowsversionlong;
		private bool _isnt;
		/// <summary>
		/// Shared instance behind IsNTOS, WindowsVersion, IsXPOrLater and OSSupportsWMIDefrag,
		/// created on the first call to any of them.
		/// </summary>
		private static Windows _winver;
		private WindowsTools _tools;
		private WindowsFirewall _firewall;
		/// <summary>
		/// Null until Is64Bit first runs; afterwards holds that answer for the rest of the process.
		/// </summary>
		private static bool? _is64Bit;
		#endregion

		#region "Win32 API"

		/// <summary>
		/// Exits Windows
		/// </summary>
		/// <param name="uFlags">Flags</param>
		/// <param name="dwReason">Reason</param>
		/// <returns>ExitWindowsEx For Shutdown And Restart</returns>
		[DllImport("user32.dll")]
		private static extern bool ExitWindowsEx(uint uFlags, uint dwReason);

		#endregion

		#region "Public Properties"

		/// <summary>
		/// Gets windows version name.
		/// </summary>
		public string WindowsName
		{
			get
			{
				// Appends the bitness only when the name does not already contain "64", e.g.
				// "Windows 7 Professional" on a 64-bit system becomes "Windows 7 Professional 64
				// Bit".
				if (Is64Bit && (_windowsname.IndexOf("64") == -1))
				{
					return _windowsname + " 64 Bit";
				}
				else
					return _windowsname;
			}
		}

		/// <summary>
		/// Gets Windows name plus servicepack.
		/// </summary>
		public string WindowsNamePlusServicePack
		{
			get
			{
				// Joined with a space, so when no service pack is recorded the result ends with a
				// trailing space.
				return _windowsname + " " + _servicepack;
			}
		}

		/// <summary>
		/// Gets servicepack installed to windows.
		/// </summary>
		public string ServicePack
		{
			get
			{
				return _servicepack;
			}
		}

		/// <summary>
		/// Gets short windows version (Major.Minor).
		/// </summary>
		public Version WindowsVersionShort
		{
			get
			{
				return _windowsversionshort;
			}
		}

		/// <summary>
		/// Gets long windows version (Major.Minor.Build.Revision).
		/// </summary>
		public Version WindowsVersionLong
		{
			get
			{
				return _windowsversionlong;
			}
		}

		/// <summary>
		/// Returns true, if OS based on Windows NT technology.
		/// </summary>
		public bool IsNT
		{
			get
			{
				return _isnt;
			}
		}

		/// <summary>
		/// Checks for a 64 bit environment
		/// </summary>
		public static bool Is64Bit
		{
			get
			{
				if (!_is64Bit.HasValue)
				{
					// A SysWOW64 folder under the Windows directory is taken as the sign of a
					// 64-bit OS; the directory is checked only once.
					_is64Bit = Directory.Exists(Path.Combine(WindowsPath, @"SysWOW64"));
				}
				return _is64Bit.Value;
			}
		}

		/// <summary>
		/// Checks, whether the OS is based on Windows NT technology
		/// </summary>
		public static bool IsNTOS
		{
			get
			{
				if (_winver == null)
				{
					_winver = new Windows();
				}
				return _winver.IsNT;
			}
		}

		/// <summary>
		/// Gets the Type of Windows, the Operating System is
		/// </summary>
		public WinOSName WindowsVersionType
		{
			get
			{
				// The first matching branch wins, so the 64-bit and name-based tests must stay
				// ahead of the plain version tests. For example, 6.1 on a 64-bit system whose name
				// contains "2008" returns WindowsVista_64 before the Windows7_64 test is reached.
				// Any version not listed, such as 6.3, falls through to UnknownWindows.
				if (Environment.OSVersion.Platform == PlatformID.Win32Windows)
				{
					// which version dos are we on ~?
					if (WindowsVersionShort.Major == 4 && WindowsVersionShort.Minor == 00)
					{
						return WinOSName.Windows95;
					}
					else if (WindowsVersionShort.Major == 4 && WindowsVersionShort.Minor == 10 && WindowsVersionLong.Build == 1998)
					{
						return WinOSName.Windows98;
					}
					else if (WindowsVersionShort.Major == 4 && WindowsVersionShort.Minor == 10 && WindowsVersionLong.Build == 2222)
					{
						return WinOSName.Windows98SE;
					}
					else if ((WindowsVersionShort.Major == 4) && (WindowsVersionShort.Minor == 90))
					{
						return WinOSName.WindowsME;
					}
				}
				else if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				{
					// which version dos are we on ~?
					if (WindowsVersionShort.Major == 4)
					{
						return WinOSName.WindowsNT;
					}
					else if ((WindowsVersionShort.Major == 5) && (WindowsVersionShort.Minor == 0))
					{
						return WinOSName.Windows2000;
					}
					else if ((WindowsVersionShort.Major == 5) && (WindowsVersionShort.Minor == 1) && Is64Bit)
					{
						return WinOSName.WindowsXP_64;
					}
					else if ((WindowsVersionShort.Major == 5) && (WindowsVersionShort.Minor == 1))
					{
						return WinOSName.WindowsXP;
					}
					else if ((WindowsVersionShort.Major == 5) && (WindowsVersionShort.Minor == 2) && Is64Bit)
					{
						return WinOSName.Windows2003_64;
					}
					else if ((WindowsVersionShort.Major == 5) && (WindowsVersionShort.Minor == 2))
					{
						return WinOSName.Windows2003;
					}
					else if ((WindowsVersionShort.Major == 6) && (WindowsVersionShort.Minor == 0) && Is64Bit)
					{
						return WinOSName.WindowsVista_64;
					}
					else if ((WindowsVersionShort.Major == 6) && (WindowsVersionShort.Minor == 0))
					{
						return WinOSName.WindowsVista;
					}
					else if (WindowsVersionShort.Major == 6 && WindowsVersionShort.Minor == 1 && Is64Bit && WindowsName.Contains("2008"))
					{
						return WinOSName.WindowsVista_64;
					}
					else if ((WindowsVersionShort.Major == 6) && (WindowsVersionShort.Minor == 1) && WindowsName.Contains("2008"))
					{
						return WinOSName.WindowsVista;
					}
					else if (WindowsVersionShort.Major == 6 && WindowsVersionShort.Minor == 1 && Is64Bit)
					{
						return WinOSName.Windows7_64;
					}
					else if ((WindowsVersionShort.Major == 6) && (WindowsVersionShort.Minor == 1))
					{
						return WinOSName.Windows7;
					}
					else if ((WindowsVersionShort.Major == 6) && (WindowsVersionShort.Minor == 2) && Is64Bit && WindowsName.Contains("2012"))
					{
						return WinOSName.Windows2012_64;
					}
					else if ((WindowsVersionShort.Major == 6) && (WindowsVersionShort.Minor == 2) && (WindowsName.Contains("2012")))
					{
						return WinOSName.Windows2012;
					}
					else if ((WindowsVersionShort.Major == 6) && (WindowsVersionShort.Minor == 2) && Is64Bit)
					{
						return WinOSName.Windows8_64;
					}
					else if ((WindowsVersionShort.Major == 6) && (WindowsVersionShort.Minor == 2))
					{
						return WinOSName.Windows8;
					}
				}
				return WinOSName.UnknownWindows;
			}
		}

		/// <summary>
		/// Gets windows version
		/// </summary>
		public static WinOSName WindowsVersion
		{
			get
			{
				if (_winver == null)
				{
					_winver = new Windows();
				}
				return _winver.WindowsVersionType;
			}
		}

		/// <summary>
		/// Returns true, if OS is Windows XP or later.
		/// </summary>
		public static bool IsXPOrLater
		{
			get
			{
				if (_winver == null)
				{
					_winver = new Windows();
				}
				// Example: 5.0 returns false, 5.1 and 5.2 return true through the second test, and
				// 6.1 returns true through the first.
				if (_winver.WindowsVersionShort.Major > 5)
				{
					// Windows Vista (6.x) (later than XP)
					return true;
				}
				else if ((_winver.WindowsVersionShort.Major == 5) && _winver.WindowsVersionShort.Minor >= 1)
				{
					// Windows XP (5.1) or Windows XP x64 (5.2)
					return true;
				}
				return false;
			}
		}

		public static bool OSSupportsWMIDefrag
		{
			get
			{
				if (_winver == null)
				{
					_winver = new Windows();
				}
				// Unlike IsXPOrLater, the threshold here is 5.2, so 5.1 returns false.
				if (_winver.WindowsVersionShort.Major >= 6)
				{
					// Windows Vista (6.x) (later than XP)
					return true;
				}
				else if ((_winver.WindowsVersionShort.Major == 5) && _winver.WindowsVersionShort.Minor >= 2)
				{
					// Windows XP x64 or Windows Server 2003 (5.2)
					return true;
				}
				return false;
			}
		}

		public static WindowsSystemType SystemType
		{
			get
			{
				if (!Is64Bit)
					return WindowsSystemType.Bit32;
				else
					return WindowsSystemType.Bit64;
			}
		}

		public WindowsTools Tools
		{
			get
			{
				if (_tools == null)
				{
					// Created once per instance and reuses this object's _license rather than
					// validating a new one.
					_tools = new WindowsTools(_license);
				}
				return _tools;
			}
		}

		public WindowsFirewall Firewall
		{
			get
			{
				if (_firewall == null)
				{
					_firewall = new WindowsFirewall();
				}
				return _firewall;
			}
		}
		#endregion

		#region "Ctors"
		/// <summary>
		/// A Constructor for querying the Windows Version
		/// </summary>
		public Windows()
			: base()
		{
			// All instance properties depend on the fields this call fills, so it has to run
			// before anything else reads them.
			GetVersion();
		}

		/// <summary>
		/// A Destructor. Important to clear private members
		/// </summary>
		~Windows()
		{
			// Runs Dispose when the garbage collector finalizes the instance.
			Dispose();
		}
		#endregion

		#region "Private Functions"
		/// <summary>
		/// Internal
		/// </summary>
		private void GetVersion()
		{
			// Any exception is logged and swallowed, which can leave later fields unassigned.
			try
			{
				object o;
				if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				{
					// A ProductName from the registry is preferred; the version table below is
					// used only when that value is missing.
					o = GetRegistryValue(Registry.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion", "ProductName");
					if (o != null)
						_windowsname = o.ToString();
					else if (Environment.OSVersion.Version.Major == 4)
						_windowsname = "Windows NT";
					else if ((Environment.OSVersion.Version.Major == 5))
					{
						if ((Environment.OSVersion.Version.Minor == 0))
							_windowsname = "Windows 2000";
						else if ((Environment.OSVersion.Version.Minor == 1))
							_windowsname = "Windows XP";
						else if ((Environment.OSVersion.Version.Minor == 2))
							_windowsname = "Windows Server 2003";
						else
							_windowsname = "Windows Version " + Environment.OSVersion.Version;
					}
					else if ((Environment.OSVersion.Version.Major == 6) && (Environment.OSVersion.Version.Minor == 0))
						_windowsname = "Windows Vista";
					else if ((Environment.OSVersion.Version.Major == 6) && (Environment.OSVersion.Version.Minor == 1))
						_windowsname = "Windows 7";
					else if ((Environment.OSVersion.Version.Major == 6) && (Environment.OSVersion.Version.Minor == 2))
						_windowsname = "Windows 8";
					else if ((Environment.OSVersion.Version.Major == 6) && (Environment.OSVersion.Version.Minor == 3))
						_windowsname = "Windows 10";
					else
						_windowsname = "Windows Version " + Environment.OSVersion.Version;
					// _isnt is true only on the Win32NT platform; both other branches set it to
					// false.
					_isnt = true;
				}
				else if (Environment.OSVersion.Platform == PlatformID.Win32Windows)
				{
					o = GetRegistryValue(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion", "ProductName");
					if (o != null)
						_windowsname = o.ToString();
					else if (Environment.OSVersion.Version.Major == 4)
					{
						if (Environment.OSVersion.Version.Minor == 0)
							_windowsname = "Windows 95";
						else if (Environment.OSVersion.Version.Minor == 10)
						{
							if (Environment.OSVersion.Version.Build == 0)
								_windowsname = "Windows 98";
							else if (Environment.OSVersion.Version.Build == 1998)
								_windowsname = "Windows 98 SE";
							else
								_windowsname = "Windows 9x";
						}
						else if (Environment.OSVersion.Version.Minor == 90)
							_windowsname = "Windows ME";
						else
							_windowsname = "Windows Version " + Environment.OSVersion.Version;
					}
					else
						_windowsname = "Windows Version " + Environment.OSVersion.Version;
					_isnt = false;
				}
				else
				{
					// Win32s, Windows CE, or some future version of Windows.
					o = GetRegistryValue(Registry.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion", "ProductName");
					if (o != null)
						_windowsname = o.ToString();
					else
					{
						o = GetRegistryValue(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion", "ProductName");
						_windowsname = (o != null) ? o.ToString() : "unbekannte Windows Plattform=" + Environment.OSVersion.Platform + " Version=" + Environment.OSVersion.Version;
					}
					_isnt = false;
				}
				// Keeps only major and minor, so 6.1.7601 becomes 6.1, while the long version
				// keeps all parts.
				_windowsversionshort = new Version(Environment.OSVersion.Version.Major, Environment.OSVersion.Version.Minor);
				_windowsversionlong = Environment.OSVersion.Version;
				//Nur NT OS stellen Servicepack innerhalb der Registry zur Verfügung
				o = GetRegistryValue(Registry.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion", "CSDVersion");
				// An absent CSDVersion value yields an empty string rather than null.
				_servicepack = (o != null) ? o.ToString() : string.Empty;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
		}

		/// <summary>
		/// Returns null when the subkey is null, the key or value is missing, or reading throws;
		/// the key is opened read-only and always closed in finally.
		/// </summary>
		private static object GetRegistryValue(RegistryKey mainkey, string subkey, string valuename)
		{
			RegistryKey key = null;
			object o = null;
			try
			{
				if (subkey != null)
				{
					key = mainkey.OpenSubKey(subkey, false);
					if (key != null)
						o = key.GetValue(valuename, null);
				}
			}
			catch (System.Security.SecurityException supp)
			{
				Trace.WriteLine(null, TraceLevel.Error, supp);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally
			{
				if (key != null)
				{
					key.Close();
				}
			}
			return o;
		}
		#endregion

		#region "Public Functions"
		/// <summary>
		/// Gets System Control Panel Applets
		/// </summary>
		/// <param name="window">Window Class derived from IWin32Window</param>
		/// <returns>A list containing AppletLibrary classes</returns>
		public List<AppletLibrary> GetControlPanelApplets(IWin32Window window)
		{
			// Creates a new AppletEngine on each call, so applets are enumerated afresh each time.
			return new AppletEngine().CreateApplets(window);
		}

		/// <summary>
		/// Restarts the System
		/// </summary>
		public static void Restart()
		{
			// EWX_REBOOT passed with a zero reason code; the result of ExitWindowsEx is ignored.
			const uint EWX_REBOOT = 2;
			ExitWindowsEx(EWX_REBOOT, 0);
		}

		/// <summary>
		/// Executes an Exit Windows
		/// </summary>
		/// <param name="flag">see WindowsRestartFlags for more information</param>
		public static void Exit(WindowsRestartFlags flag)
		{
			// The enum value is passed straight through as uFlags, so WindowsRestartFlags members
			// must carry the raw ExitWindowsEx flag bits.
			uint flags = (uint)flag;
			ExitWindowsEx(flags, 0);
		}

		/// <summary>
		/// Registers html help library
		/// </summary>
		/// /// <param name="silent">execute silent without users notice</param>
		public static void RegisterHtmlHelpLibraries(bool silent)
		{
			string suppargs = null;
			// One ProcessStartInfo runs regsvr32 from the system directory three times; only
			// Arguments changes between runs.
			ProcessStartInfo psi = new ProcessStartInfo(string.Format("{0}\\regsvr32.exe", Environment.SystemDirectory));
			psi.UseShellExecute = false;
			if (silent)
			{
				// When silent is set, "/s " is prepended to each library name so regsvr32 shows no
				// message boxes.
				suppargs = "/s ";
			}
			psi.Arguments = string.Format("{0}hhctrl.ocx", suppargs);
			try
			{
				// Each registration has its own try block, so a failure on one library is logged
				// and the next is still attempted.
				Processing.ProgramStart(psi);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			try
			{
				psi.Arguments = string.Format("{0}itss.dll", suppargs);
				Processing.ProgramStart(psi);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			try
			{
				psi.Arguments = string.Format("{0}itircl.dll", suppargs);
				Processing.ProgramStart(psi);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
		}

		public bool ExistsDrive(string drive)
		{
			bool exists = false;
			// Local drives are searched first; network connections are checked only when no local
			// disk matches.
			LogicalDisk disk = AvailableLocalDrives.Find(drive);
			if (disk != null)
			{
				exists = true;
			}
			else
			{
				NetworkConnection netConnection = AvailableNetworkConnections.Find(drive);
				if (netConnection != null)
				{
					exists = true;
				}
			}
			return exists;
		}

		public bool DriveIsReady(string drive)
		{
			// Returns false when the drive is found neither locally nor among network connections;
			// otherwise the found entry's IsReady is returned.
			bool isReady = false;
			LogicalDisk disk = AvailableLocalDrives.Find(drive);
			if (disk == null)
			{
				NetworkConnection netConnection = AvailableNetworkConnections.Find(drive);
				if (netConnection != null)
				{
					isReady = netConnection.IsReady;
				}
			}
			else
			{
				isReady = disk.IsReady;
			}
			return isReady;
		}
		#endregion
	}
}
