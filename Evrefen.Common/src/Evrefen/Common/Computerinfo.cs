using System;
using System.ComponentModel;
using System.IO;
using Evrefen.Common.GetLicense;
using System.Security.Principal;

namespace Evrefen.Common
{
	/// <summary>
	/// Basic information about this computer and its user: Windows and system folders, temp folder,
	/// machine name and the rights of the current user. Base class of <see cref="Windows"/>.
	/// </summary>
	[Serializable]
	[LicenseProvider(typeof(EvrefenLicenseProvider))]
	public class Computerinfo : IDisposable
	{
		/// <summary>
		/// Licence granted at construction; handed on to the classes this one creates.
		/// </summary>
		protected EvrefenLicense _license;

		public Computerinfo()
		{
			_license = (EvrefenLicense)LicenseManager.Validate(GetType(), this);
		}

		/// <summary>
		/// Windows folder with a trailing directory separator.
		/// </summary>
		public static string WindowsPath
		{
			get { return AddSeparator(Environment.GetFolderPath(Environment.SpecialFolder.Windows)); }
		}

		/// <summary>
		/// System folder with a trailing directory separator.
		/// </summary>
		public static string SystemPath
		{
			get { return AddSeparator(Environment.SystemDirectory); }
		}

		/// <summary>
		/// Temp folder of the current user, with a trailing directory separator.
		/// </summary>
		public static string TempPath
		{
			get { return AddSeparator(Path.GetTempPath()); }
		}

		public static string MachineName
		{
			get { return Environment.MachineName; }
		}

		/// <summary>
		/// True when the current user is in the administrators role.
		/// </summary>
		public static bool HasAdminRights()
		{
			try
			{
				return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool UserIsAdmin
		{
			get { return HasAdminRights(); }
		}

		public WindowsBuiltInRole UserRight
		{
			get { return GetUserRight(); }
		}

		public string GetWindowsPath()
		{
			return WindowsPath;
		}

		public string GetSystemPath()
		{
			return SystemPath;
		}

		public string GetTempPath()
		{
			return TempPath;
		}

		/// <summary>
		/// Local drives (everything but mapped network drives).
		/// </summary>
		public DriveCollection<LogicalDisk> AvailableLocalDrives
		{
			get
			{
				DriveCollection<LogicalDisk> drives = new DriveCollection<LogicalDisk>();
				foreach (DriveInfo drive in DriveInfo.GetDrives())
				{
					if (drive.DriveType != DriveType.Network)
						drives.Add(new LogicalDisk(drive));
				}
				return drives;
			}
		}

		/// <summary>
		/// Mapped network drives.
		/// </summary>
		public DriveCollection<NetworkConnection> AvailableNetworkConnections
		{
			get
			{
				DriveCollection<NetworkConnection> drives = new DriveCollection<NetworkConnection>();
				foreach (DriveInfo drive in DriveInfo.GetDrives())
				{
					if (drive.DriveType == DriveType.Network)
						drives.Add(new NetworkConnection(drive));
				}
				return drives;
			}
		}

		/// <summary>
		/// The highest role of the current user: Administrator, PowerUser, User or Guest.
		/// </summary>
		public WindowsBuiltInRole GetUserRight()
		{
			try
			{
				WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
				foreach (WindowsBuiltInRole role in new[] { WindowsBuiltInRole.Administrator, WindowsBuiltInRole.PowerUser, WindowsBuiltInRole.User })
				{
					if (principal.IsInRole(role))
						return role;
				}
			}
			catch (Exception)
			{
			}
			return WindowsBuiltInRole.Guest;
		}

		private static string AddSeparator(string path)
		{
			if (string.IsNullOrEmpty(path))
				return path;
			return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
		}

		public virtual void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
