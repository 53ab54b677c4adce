/*
 * Cleans temporary folders, empties the recycle bin and recent documents list, and starts the
 * system restore, disk cleanup and defragmentation programs. ClearTempFolders first walks the temp
 * folders with CheckForDeletable to collect files not in use and folders judged empty, then
 * deletes the files in one call and the folders one by one. The start methods pick the program
 * path from the detected Windows edition and throw FileNotFoundException when the file is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common.GetLicense;
using Microsoft.Win32;
using System.Diagnostics;
using System.ComponentModel;

namespace Evrefen.Common
{
	[Serializable]
	[LicenseProvider(typeof(EvrefenLicenseProvider))]
	public partial class WindowsTools
	{
		#region "Private Members"
		private EvrefenLicense _license;
		private const string RESTOREAPP = "rstrui.exe";
		private const string CLEANAPP = "cleanmgr.exe";
		private const string DFRGMGR = "dfrg.msc";
		private const string DFRGMGR_VISTA = "dfrgui.exe";
		#endregion

		#region "Ctors"
		public WindowsTools()
			: base()
		{
			// LicenseManager.Validate throws when no valid license is granted, so construction
			// fails without one.
			_license = (EvrefenLicense)LicenseManager.Validate(GetType(), this);
		}

		/// <summary>
		/// Takes a license that has already been validated and skips validation.
		/// </summary>
		internal WindowsTools(EvrefenLicense license)
		{
			_license = license;
		}
		#endregion

		#region "Public Functions"
		public bool ClearTempFolders(bool delToReycyleBin, IWin32Window owner)
		{
			long discardedSize = 0;
			// Calls the full overload and discards the measured size.
			return ClearTempFolders(delToReycyleBin, owner, ref discardedSize);
		}
		/// <summary>
		/// Löscht die temporären Ordner
		/// </summary>
		/// <param name="delToReycyleBin">True, wenn in den Papierkorb gelöscht werden soll</param>
		/// <param name="owner">Ein IWin Object</param>
		/// <param name="deletableFileSize">Größe der gefundenen Dateien</param>
		/// <returns>True, wenn Dateien gelöscht wurden</returns>
		public bool ClearTempFolders(bool delToReycyleBin, IWin32Window owner, ref long deletableFileSize)
		{
			bool result = false;
			// The size counts every file found, including files in use that are not deleted.
			deletableFileSize = 0;
			try
			{
				List<string> delfiles = new List<string>();
				List<string> delfolders = new List<string>();
				CheckForDeletable(true, delfiles, delfolders, Computerinfo.TempPath, ref deletableFileSize);
				// Built by string formatting, so this path depends on WindowsPath ending with a
				// separator.
				CheckForDeletable(true, delfiles, delfolders, string.Format("{0}Temp\\", Computerinfo.WindowsPath), ref deletableFileSize);

				if (delfiles.Count > 0)
				{
					IntPtr par = IntPtr.Zero;
					if (owner != null)
					{
						par = owner.Handle;
					}
					FileFunctions func = new FileFunctions();
					// The return value comes only from this call; it stays false when no file was
					// collected, even if empty folders are removed.
					result = func.Delete(delfiles.ToArray(), delToReycyleBin, par);
				}
				foreach (string folder in delfolders)
				{
					try
					{
						Application.DoEvents();
						// Directory.Delete without recursion fails on a folder that still holds
						// entries; such failures are ignored and the loop moves on.
						Directory.Delete(folder);
					}
					catch { }
				}

			}
			catch (Exception ex)
			{
				Trace.WriteLine(owner, TraceLevel.Error, ex);
			}
			finally
			{
				GC.Collect();
			}
			return result;
		}

		public void CheckForDeletable(bool recrusiv, List<string> deletableFiles, List<string> deletableFolders, string path, ref long deletableFilesSize)
		{
			// A null list is replaced by a local one, so its entries stay invisible to the caller.
			if (deletableFiles == null)
			{
				deletableFiles = new List<string>();
			}
			if (deletableFolders == null)
			{
				deletableFolders = new List<string>();
			}
			if (string.IsNullOrEmpty(path))
			{
				return;
			}
			DirectoryInfo dirInfo = new DirectoryInfo(path);
			if (!dirInfo.Exists)
			{
				return;
			}

			FileInfo[] fileinfos = dirInfo.GetFiles();
			// Starts at the file count and drops by one for each file whose size was read without
			// an exception; example: three files with one failing leaves 1, so the folder is not
			// listed.
			int emptyFolder = fileinfos.Length;
			foreach (FileInfo fileInfo in fileinfos)
			{
				try
				{
					Application.DoEvents();
					deletableFilesSize += fileInfo.Length;
					if (!FileFunctions.IsFileInUse(fileInfo))
					{
						deletableFiles.Add(fileInfo.FullName);
					}
					emptyFolder--;
				}
				catch { }
			}
			if (recrusiv)
			{
				DirectoryInfo[] dirinfos = dirInfo.GetDirectories();
				// A folder is listed only in recursive mode, when the counter reached zero and it
				// has no subfolders; a parent with subfolders is never listed.
				if ((emptyFolder == 0) && (dirinfos.Length == 0))
				{
					deletableFolders.Add(path);
				}
				if (dirinfos.Length > 0)
				{
					foreach (DirectoryInfo info in dirinfos)
					{
						CheckForDeletable(true, deletableFiles, deletableFolders, info.FullName, ref deletableFilesSize);
					}
				}
			}
		}

		public static void ClearRecycleBin(IWin32Window owner)
		{
			IntPtr par = IntPtr.Zero;
			if (owner != null)
			{
				par = owner.Handle;
			}
			// Passes the owner's window handle, or zero when no owner is given.
			WindowsAPI.EmptyRecycleBin(par);
		}

		public static void ClearRecentDocs()
		{
			WindowsAPI.ClearRecentDocs();
		}

		public Process StartWindowsRestoreApplication(IWin32Window owner)
		{
			string path = Path.Combine(Computerinfo.SystemPath, RESTOREAPP);

			if (Windows.WindowsVersion == WinOSName.Windows2000
				|| Windows.WindowsVersion == WinOSName.Windows2003
				|| Windows.WindowsVersion == WinOSName.Windows2003_64
				|| Windows.WindowsVersion == WinOSName.WindowsXP
				|| Windows.WindowsVersion == WinOSName.WindowsXP_64)
			{
				// For 2000, 2003 and XP the program lives in the restore subfolder instead of the
				// system folder.
				path = string.Format(@"{0}restore\{1}", Computerinfo.SystemPath, RESTOREAPP);
			}
			if (File.Exists(path))
				return Processing.ProgramStart(path);
			else
				throw new FileNotFoundException(string.Format(strings.FileNotFound, path), path);
		}

		public Process WindowsFileClearingApplication(IWin32Window owner)
		{
			string path = Path.Combine(Computerinfo.SystemPath, CLEANAPP);
			if (File.Exists(path))
				return Processing.ProgramStart(path);
			else
				throw new FileNotFoundException(string.Format(strings.FileNotFound, path), path);
		}

		public Process StandardFileDefragmentationApplication(IWin32Window owner)
		{
			string path;
			// The listed older editions use the dfrg.msc console; every other value, including
			// UnknownWindows, gets dfrgui.exe.
			if (Windows.WindowsVersion == WinOSName.Windows95
				|| Windows.WindowsVersion == WinOSName.Windows98
				|| Windows.WindowsVersion == WinOSName.Windows98SE
				|| Windows.WindowsVersion == WinOSName.WindowsME
				|| Windows.WindowsVersion == WinOSName.WindowsNT
				|| Windows.WindowsVersion == WinOSName.Windows2000
				|| Windows.WindowsVersion == WinOSName.Windows2003
				|| Windows.WindowsVersion == WinOSName.Windows2003_64
				|| Windows.WindowsVersion == WinOSName.WindowsXP
				|| Windows.WindowsVersion == WinOSName.WindowsXP_64)
			{
				path = Path.Combine(Computerinfo.SystemPath, DFRGMGR);
			}
			else
				path = Path.Combine(Computerinfo.SystemPath, DFRGMGR_VISTA);

			if (File.Exists(path))
				return Processing.ProgramStart(path);
			else
				throw new FileNotFoundException(string.Format(strings.FileNotFound, path), path);
		}
		#endregion
	}
}
