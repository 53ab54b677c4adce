using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Evrefen.Common
{
	public partial class WindowsTools
	{
		/// <summary>
		/// Deletes the files and emptied subfolders of the Internet Explorer cache folder.
		/// </summary>
		/// <returns>True, when files were deleted</returns>
		public static bool DeleteIEBrowserCache()
		{
			return DeleteFolderContent(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache));
		}

		/// <summary>
		/// Deletes the files and emptied subfolders of the Internet Explorer history folder.
		/// </summary>
		/// <returns>True, when files were deleted</returns>
		public static bool DeleteIEBrowserHistory()
		{
			return DeleteFolderContent(Environment.GetFolderPath(Environment.SpecialFolder.History));
		}

		private static bool DeleteFolderContent(string path)
		{
			bool result = false;
			if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
			{
				return result;
			}
			try
			{
				List<string> delfiles = new List<string>();
				foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
				{
					if (!FileFunctions.IsFileInUse(file))
					{
						delfiles.Add(file);
					}
				}
				if (delfiles.Count > 0)
				{
					result = new FileFunctions().Delete(delfiles.ToArray(), false);
				}
				string[] folders = Directory.GetDirectories(path, "*", SearchOption.AllDirectories);
				// Deepest first, so a folder is empty once its subfolders are gone; failures are ignored.
				Array.Reverse(folders);
				foreach (string folder in folders)
				{
					try
					{
						Directory.Delete(folder);
					}
					catch { }
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			return result;
		}
	}
}
