using System;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Microsoft.Win32;

namespace Evrefen.RegistrySearch
{
	/// <summary>
	/// Changes the registry at a tree path of the search window ("root label\HKEY_...\sub\key"):
	/// exports a backup into the backup folder, deletes, adds and changes entries.
	/// </summary>
	internal class RegistryEdit : IDisposable
	{
		private readonly string _backupPath;
		private readonly RegistryFunctions _registryFunctions = new RegistryFunctions();

		internal RegistryEdit(string backupPath)
		{
			_backupPath = backupPath;
		}

		/// <summary>
		/// Replace drops every occurrence of the label from Language.GetString(10041) followed by a
		/// backslash, not only the leading one.
		/// </summary>
		private static string WithoutRoot(string fullPath)
		{
			return fullPath.Replace(Language.GetString(10041) + '\\', string.Empty);
		}

		/// <summary>
		/// The first segment after the label names the hive and the rest is the subkey. For
		/// example, "HKEY_CURRENT_USER\Software\X" gives the current-user hive and subkey
		/// "Software\X". A bare hive gives an empty subkey.
		/// </summary>
		internal RegistryKey GetMainKey(string fullPath)
		{
			string path = WithoutRoot(fullPath);
			int index = path.IndexOf('\\');
			return RegistryAPI.ConvertRegistryMainkey(index == -1 ? path : path.Substring(0, index));
		}

		internal string GetSubKey(string fullPath)
		{
			string path = WithoutRoot(fullPath);
			int index = path.IndexOf('\\');
			return index == -1 ? string.Empty : path.Substring(index + 1);
		}

		private static string BackupFileName()
		{
			// Ten-thousandths of a second in the name keep backups made in quick succession in
			// separate files.
			return DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".reg";
		}

		internal bool Export(string fullPath)
		{
			return _registryFunctions.Export(_backupPath, BackupFileName(), GetMainKey(fullPath), GetSubKey(fullPath));
		}

		internal bool Export(string fullPath, string[] valueNames)
		{
			// All values of one call go into the same backup file. The first failed export stops
			// the loop, so later values are not exported.
			string file = BackupFileName();
			foreach (string valueName in valueNames)
			{
				if (!_registryFunctions.Export(_backupPath, file, GetMainKey(fullPath), GetSubKey(fullPath), valueName, false))
				{
					return false;
				}
			}
			return true;
		}

		internal bool Delete(string fullPath)
		{
			return _registryFunctions.DelRegistrySubKeys(GetMainKey(fullPath), GetSubKey(fullPath), true);
		}

		internal bool Delete(string fullPath, string[] valueNames)
		{
			// Unlike Export, every value is attempted. The result is false if any single deletion
			// failed.
			bool deleted = true;
			foreach (string valueName in valueNames)
			{
				deleted &= _registryFunctions.DelRegistryValue(GetMainKey(fullPath), GetSubKey(fullPath), valueName);
			}
			return deleted;
		}

		internal bool Add(RegKey regKey)
		{
			return _registryFunctions.SetRegistryValue(regKey);
		}

		internal bool Change(RegKey regKey)
		{
			return _registryFunctions.SetRegistryValue(regKey);
		}

		public void Dispose()
		{
			_registryFunctions.Dispose();
		}

		/// <summary>
		/// Entries of the current user may be changed without administrator rights.
		/// </summary>
		internal bool IsDelWithUserRights(string fullPath)
		{
			return GetMainKey(fullPath) == Registry.CurrentUser;
		}
	}
}
