namespace Evrefen.Office.Data
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// An Outlook signature: the files &lt;Name&gt;.rtf, .htm and .txt in %APPDATA%\Microsoft\Signatures.
	/// </summary>
	[Serializable()]
	public class Signature
	{
		string _name;
		DirectoryInfo _folder;

		public string Name
		{
			get { return _name; }
		}

		/// <summary>The rtf file of the signature, or null when there is none.</summary>
		public FileInfo RTFFile
		{
			get { return GetFile(".rtf"); }
		}

		public FileInfo HTMFile
		{
			get { return GetFile(".htm"); }
		}

		public FileInfo TXTFile
		{
			get { return GetFile(".txt"); }
		}

		/// <summary>Folder Outlook keeps the signatures in.</summary>
		public static string SignaturesPath
		{
			get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft"), "Signatures"); }
		}

		/// <summary>
		/// Reads the signatures, one per file name found in the signatures folder.
		/// </summary>
		public static Signature[] Read(IOfficeComponent component)
		{
			List<Signature> signatures = new List<Signature>();
			if (component == null)
			{
				throw new NullReferenceException(strings.T90005);
			}
			DirectoryInfo folder = new DirectoryInfo(SignaturesPath);
			if (!folder.Exists)
			{
				return signatures.ToArray();
			}
			List<string> names = new List<string>();
			foreach (FileInfo file in folder.GetFiles())
			{
				string extension = file.Extension.ToLowerInvariant();
				if (extension != ".rtf" && extension != ".htm" && extension != ".txt")
					continue;
				string name = Path.GetFileNameWithoutExtension(file.Name);
				if (names.Contains(name))
					continue;
				names.Add(name);
				Signature signature = new Signature();
				signature._name = name;
				signature._folder = folder;
				signatures.Add(signature);
			}
			return signatures.ToArray();
		}

		/// <summary>
		/// Copies the files of the signatures into the destination folder.
		/// </summary>
		public static void Export(List<Signature> signatures, string destinationPath, IWin32Window owner)
		{
			if (signatures == null || string.IsNullOrEmpty(destinationPath))
				return;
			foreach (Signature signature in signatures)
			{
				foreach (FileInfo file in signature.GetFiles())
				{
					try
					{
						file.CopyTo(Path.Combine(destinationPath, file.Name), true);
					}
					catch (Exception exc)
					{
						Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
					}
				}
			}
		}

		/// <summary>
		/// Copies signature files into the signatures folder.
		/// </summary>
		public static void Import(string[] files, IWin32Window owner)
		{
			if (files == null)
				return;
			Directory.CreateDirectory(SignaturesPath);
			foreach (string file in files)
			{
				try
				{
					File.Copy(file, Path.Combine(SignaturesPath, Path.GetFileName(file)), true);
				}
				catch (Exception exc)
				{
					Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
				}
			}
		}

		/// <summary>
		/// Deletes the files of the signatures.
		/// </summary>
		public static void Delete(List<Signature> signatures)
		{
			if (signatures == null)
				return;
			foreach (Signature signature in signatures)
			{
				foreach (FileInfo file in signature.GetFiles())
				{
					try
					{
						file.Delete();
					}
					catch (Exception exc)
					{
						Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
					}
				}
			}
		}

		FileInfo GetFile(string extension)
		{
			FileInfo file = new FileInfo(Path.Combine(_folder.FullName, _name + extension));
			return file.Exists ? file : null;
		}

		List<FileInfo> GetFiles()
		{
			List<FileInfo> files = new List<FileInfo>();
			foreach (string extension in new string[] { ".rtf", ".htm", ".txt" })
			{
				FileInfo file = GetFile(extension);
				if (file != null)
					files.Add(file);
			}
			return files;
		}

		public override string ToString()
		{
			return _name;
		}
	}
}
