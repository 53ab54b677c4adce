namespace Evrefen.Office.Data
{
	using Microsoft.Win32;
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Windows.Forms;
	using Evrefen.Common;
	using Evrefen.Common.RegistryLib;

	/// <summary>
	/// An Outlook data file (.pst/.ost) registered in a mail profile.
	/// </summary>
	[Serializable()]
	public class PSTFile
	{
		#region vars

		string _profile;
		string _name;
		string _comment;
		FileInfo _fileinfo;

		#endregion

		#region properties

		/// <summary>Mail profile the data file belongs to.</summary>
		public string Profile
		{
			get { return _profile; }
		}

		/// <summary>Display name of the data file in Outlook.</summary>
		public string Name
		{
			get { return _name; }
		}

		public string Comment
		{
			get { return _comment; }
		}

		/// <summary>The data file on disk; it may not exist.</summary>
		public FileInfo FileInfo
		{
			get { return _fileinfo; }
		}

		/// <summary>File size as "n KB" or "n MB"; "0 KB" for a missing file.</summary>
		public string FormatedFileSize
		{
			get
			{
				long fileSize = _fileinfo.Exists ? _fileinfo.Length : 0;
				if (fileSize < 100)
					return "0 KB";
				if (fileSize < 1000)
					return "1 KB";
				if (fileSize < 10000000)
					return (fileSize / 1024).ToString("d") + " KB";
				return (fileSize / 1024000).ToString("d") + " MB";
			}
		}

		#endregion

		#region Read

		/// <summary>
		/// Reads the data files of all mail profiles. The store entries are the profile subkeys that
		/// hold a file path (001e6700 up to Outlook 2002, 001f6700 from 2003 on).
		/// </summary>
		public static PSTFile[] Read(IOfficeComponent component)
		{
			List<PSTFile> pstFiles = new List<PSTFile>();
			if (component == null)
			{
				throw new NullReferenceException(strings.T90005);
			}
			if (component.Version.Major < 9)
			{
				return pstFiles.ToArray();
			}
			char char1 = component.Version.Major < 11 ? 'e' : 'f';
			char char2 = component.Version.Major < 12 ? 'e' : 'f';
			try
			{
				string profilesKey = EMail.GetProfilesKey(component);
				foreach (string profile in EMail.GetProfileList(component))
				{
					string profileKey = profilesKey + "\\" + profile;
					string[] entries = component.RegFunctions.GetRegistrySubKeyNames(Registry.CurrentUser, profileKey, false);
					if (entries == null)
						continue;
					foreach (string entry in entries)
					{
						string subKey = profileKey + "\\" + entry;
						string filePath = ToText(component.RegFunctions.GetRegistryValue(Registry.CurrentUser, subKey, string.Format("001{0}6700", char1)));
						if (string.IsNullOrEmpty(filePath))
							continue;
						PSTFile pst = new PSTFile();
						pst._profile = profile;
						pst._fileinfo = new FileInfo(filePath);
						pst._name = ToText(component.RegFunctions.GetRegistryValue(Registry.CurrentUser, subKey, string.Format("001{0}3001", char2))) ?? string.Empty;
						pst._comment = ToText(component.RegFunctions.GetRegistryValue(Registry.CurrentUser, subKey, string.Format("001{0}3004", char2))) ?? string.Empty;
						pstFiles.Add(pst);
					}
				}
			}
			catch (Exception exc)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
			}
			return pstFiles.ToArray();
		}

		#endregion

		#region Export / Import / Delete

		/// <summary>
		/// Copies the data files into the destination folder.
		/// </summary>
		/// <returns>True when every file was copied.</returns>
		public static bool Export(IEnumerable<PSTFile> pstFiles, string destinationPath, IntPtr owner)
		{
			bool success = true;
			if (pstFiles == null || string.IsNullOrEmpty(destinationPath))
			{
				return false;
			}
			foreach (PSTFile pst in pstFiles)
			{
				try
				{
					File.Copy(pst.FileInfo.FullName, Path.Combine(destinationPath, pst.FileInfo.Name), true);
				}
				catch (Exception exc)
				{
					success = false;
					Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
				}
			}
			return success;
		}

		public static bool Export(IEnumerable<PSTFile> pstFiles, string destinationPath, IWin32Window owner)
		{
			return Export(pstFiles, destinationPath, owner == null ? IntPtr.Zero : owner.Handle);
		}

		/// <summary>
		/// Copies a data file back: over the profile's file of the same name, or, when no profile
		/// holds one, into the Outlook folder of the local application data.
		/// </summary>
		/// <param name="destinationPath">The path the file was copied to.</param>
		public static bool Import(IOfficeComponent component, string sourceFile, out string destinationPath, IntPtr owner)
		{
			destinationPath = null;
			if (component == null)
			{
				throw new NullReferenceException(strings.T90005);
			}
			string fileName = Path.GetFileName(sourceFile);
			foreach (PSTFile pst in Read(component))
			{
				if (string.Equals(pst.FileInfo.Name, fileName, StringComparison.OrdinalIgnoreCase))
				{
					destinationPath = pst.FileInfo.FullName;
					break;
				}
			}
			if (destinationPath == null)
			{
				destinationPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft"), "Outlook");
				Directory.CreateDirectory(destinationPath);
				destinationPath = Path.Combine(destinationPath, fileName);
			}
			File.Copy(sourceFile, destinationPath, true);
			return true;
		}

		public static bool Import(IOfficeComponent component, string sourceFile, out string destinationPath, IWin32Window owner)
		{
			return Import(component, sourceFile, out destinationPath, owner == null ? IntPtr.Zero : owner.Handle);
		}

		/// <summary>
		/// Deletes the data file through the frame (recycle bin as the user set it).
		/// </summary>
		public void Delete(IFrameBase frame)
		{
			if (_fileinfo.Exists)
			{
				frame.DeleteFiles(_fileinfo);
			}
		}

		#endregion

		internal static string ToText(object value)
		{
			if (value == null)
				return null;
			if (value is byte[])
				return (RegistryFunctions.ConvertByteArray2Text((byte[])value) ?? string.Empty).TrimEnd('\0');
			return value.ToString();
		}

		public override string ToString()
		{
			return string.Format("{0}; {1}; {2}", _profile, _name, _fileinfo);
		}
	}
}
