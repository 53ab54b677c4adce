using System;
using System.IO;
using Evrefen.Common.WMI;

namespace Evrefen.Common
{
	/// <summary>
	/// A local drive of this computer (from System.IO.DriveInfo).
	/// </summary>
	[Serializable]
	public class LogicalDisk : IDriveInfo
	{
		/// <summary>
		/// Result of a file system check of the drive (Win32_LogicalDisk.Chkdsk).
		/// </summary>
		public enum DiskFileCheckResult : uint
		{
			DiskFilesAreFine = 0,
			ErrorDuringCheck = 1,
			FileSystemNotSupported = 2,
			DriveIsNotReady = 3,
			DriveIsEmpty = 4,
			UnknownCheckResult = 5
		}

		private readonly string _name;

		/// <summary>
		/// Only the drive name is kept; everything else is read again on each access.
		/// </summary>
		public LogicalDisk(DriveInfo drive)
		{
			_name = drive.Name;
		}

		/// <summary>
		/// A fresh DriveInfo on every access, so readiness, size and label are always current.
		/// </summary>
		private DriveInfo Drive
		{
			get { return new DriveInfo(_name); }
		}

		/// <summary>
		/// Drive name without the trailing separator, e.g. "C:".
		/// </summary>
		public string Caption
		{
			// Example: "C:\" gives "C:".
			get { return _name.TrimEnd('\\', '/'); }
		}

		public char DriveLetter
		{
			// An empty name gives '\0'; otherwise the first character, upper-cased.
			get { return _name.Length > 0 ? char.ToUpperInvariant(_name[0]) : '\0'; }
		}

		public string Name
		{
			get { return _name; }
		}

		public string Description
		{
			get { return Drive.DriveType.ToString(); }
		}

		public DriveType Type
		{
			get { return Drive.DriveType; }
		}

		public DriveTypeValues DriveType
		{
			get
			{
				switch (Type)
				{
					case System.IO.DriveType.NoRootDirectory: return DriveTypeValues.No_Root_Directory;
					case System.IO.DriveType.Removable: return DriveTypeValues.Removable_Disk;
					case System.IO.DriveType.Fixed: return DriveTypeValues.Local_Disk;
					case System.IO.DriveType.Network: return DriveTypeValues.Network_Disk;
					case System.IO.DriveType.CDRom: return DriveTypeValues.CD;
					case System.IO.DriveType.Ram: return DriveTypeValues.RAM_Disk;
					default: return DriveTypeValues.Unknown;
				}
			}
		}

		public UInt64? TotalSize
		{
			// Null for a drive that is not ready, where DriveInfo would throw IOException.
			get { return IsReady ? (UInt64?)Drive.TotalSize : null; }
		}

		public UInt64? FreeSpace
		{
			// Space available to the current user, which quotas can make smaller than the total
			// free space; null when not ready.
			get { return IsReady ? (UInt64?)Drive.AvailableFreeSpace : null; }
		}

		public bool IsReady
		{
			get { return Drive.IsReady; }
		}

		public string VolumeName
		{
			get { return IsReady ? Drive.VolumeLabel : string.Empty; }
		}

		public override string ToString()
		{
			return Caption;
		}
	}
}
