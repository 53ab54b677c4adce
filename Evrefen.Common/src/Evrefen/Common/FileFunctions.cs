using System;
using System.IO;
using System.Windows.Forms;

namespace Evrefen.Common
{
	/// <summary>
	/// File helpers: exists, delete (optionally to the recycle bin), copy, move, file length,
	/// version information, environment variable expansion and in-use check.
	/// </summary>
	public class FileFunctions : IDisposable
	{
		#region Static

		/// <summary>
		/// True when the file exists but cannot be opened exclusively.
		/// </summary>
		public static bool IsFileInUse(FileInfo fileInfo)
		{
			return fileInfo != null && IsFileInUse(fileInfo.FullName);
		}

		/// <summary>
		/// True when the file exists but cannot be opened exclusively.
		/// </summary>
		public static bool IsFileInUse(string filePath)
		{
			if (!File.Exists(filePath))
				return false;
			try
			{
				using (new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
				{
				}
				return false;
			}
			catch (IOException)
			{
				return true;
			}
			catch (UnauthorizedAccessException)
			{
				return true;
			}
		}

		/// <summary>
		/// Replaces %VARIABLE% parts of the path by their values.
		/// </summary>
		public static void ConvertEnvironmetVariable(ref string path)
		{
			if (path != null)
				path = Environment.ExpandEnvironmentVariables(path);
		}

		#endregion

		public bool FileExists(string filePath)
		{
			return !string.IsNullOrEmpty(filePath) && File.Exists(filePath);
		}

		public long FileLength(string filePath)
		{
			return new FileInfo(filePath).Length;
		}

		public DateTime FileLastAccessTime(string filePath)
		{
			return File.GetLastAccessTime(filePath);
		}

		public string ReadProductName(string filePath)
		{
			return new FileInfoSpecial(filePath).ReadProductName;
		}

		public string ReadFileDescription(string filePath)
		{
			return new FileInfoSpecial(filePath).ReadFileDescription;
		}

		#region Delete

		public bool Delete(string filePath)
		{
			return Delete(new[] { filePath }, false, null);
		}

		public bool Delete(string filePath, bool toRecycleBin)
		{
			return Delete(new[] { filePath }, toRecycleBin, null);
		}

		public bool Delete(string path, string fileName, bool toRecycleBin)
		{
			return Delete(new[] { path + fileName }, toRecycleBin, null);
		}

		public bool Delete(string path, string fileName, bool toRecycleBin, IWin32Window owner)
		{
			return Delete(new[] { path + fileName }, toRecycleBin, owner);
		}

		public bool Delete(string[] files, bool toRecycleBin, IntPtr owner)
		{
			return Delete(files, toRecycleBin, null);
		}

		public bool Delete(string[] files, bool toRecycleBin)
		{
			return Delete(files, toRecycleBin, null);
		}

		/// <summary>
		/// Deletes the files that exist. Returns true when each of them was removed.
		/// With toRecycleBin on Windows the files go to the recycle bin.
		/// </summary>
		public bool Delete(string[] files, bool toRecycleBin, IWin32Window owner)
		{
			if (files == null)
				return false;
			bool result = true;
			foreach (string file in files)
			{
				if (!FileExists(file))
					continue;
				try
				{
					if (toRecycleBin && Environment.OSVersion.Platform == PlatformID.Win32NT)
						Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(file, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
					else
						File.Delete(file);
				}
				catch (Exception ex)
				{
					Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex);
					result = false;
				}
				if (File.Exists(file))
					result = false;
			}
			return result;
		}

		#endregion

		#region Copy / Move

		public bool Copy(string source, string destination)
		{
			return Copy(source, destination, false);
		}

		public bool Copy(string source, string destination, IntPtr owner)
		{
			return Copy(source, destination, false);
		}

		public bool Copy(string source, string destination, IntPtr owner, bool keepExisting)
		{
			return Copy(source, destination, keepExisting);
		}

		public bool Copy(string source, string destination, IWin32Window owner, bool keepExisting)
		{
			return Copy(source, destination, keepExisting);
		}

		/// <summary>
		/// Copies a file. With keepExisting an existing destination is left as it is and false is returned.
		/// </summary>
		public bool Copy(string source, string destination, bool keepExisting)
		{
			return Transfer(source, destination, keepExisting, false);
		}

		/// <summary>
		/// Moves a file. With keepExisting an existing destination is left as it is and false is returned.
		/// </summary>
		public bool Move(string source, string destination, IntPtr owner, bool keepExisting)
		{
			return Transfer(source, destination, keepExisting, true);
		}

		private bool Transfer(string source, string destination, bool keepExisting, bool move)
		{
			try
			{
				if (File.Exists(destination))
				{
					if (keepExisting)
						return false;
					// A file moved or copied onto itself is already in place; deleting the destination would delete it.
					if (string.Equals(Path.GetFullPath(source), Path.GetFullPath(destination), StringComparison.OrdinalIgnoreCase))
						return true;
					File.Delete(destination);
				}
				string directory = Path.GetDirectoryName(destination);
				if (!string.IsNullOrEmpty(directory))
					Directory.CreateDirectory(directory);
				if (move)
					File.Move(source, destination);
				else
					File.Copy(source, destination, true);
				return true;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex);
				return false;
			}
		}

		#endregion

		/// <summary>
		/// Writes the bytes to path + fileName; an existing file is replaced when overwrite is set.
		/// </summary>
		public bool WriteBinaryFile(string path, string fileName, byte[] data, bool overwrite)
		{
			string filePath = Path.Combine(path, fileName);
			try
			{
				if (File.Exists(filePath) && !overwrite)
					return false;
				File.WriteAllBytes(filePath, data);
				return true;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex);
				return false;
			}
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
