/*
 * Adds a version 14 check to Onenote2007 and replaces its folder list with four entries: the
 * default notebook, the backup folder, the last My Documents path and the last Save As folder.
 * Each entry reports changes through the inherited Folder_Changed handler. Several entries fall
 * back to derived paths when their registry value is missing, and GetDefaultNotebookPath builds
 * the notebook path from the first OpenNotebooks entry.
 */
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Office.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Evrefen.Office
{
	public class Onenote2010 : Onenote2007
	{
		public Onenote2010()
		{
			// Runs after Onenote2007's constructor, so a major version of 12 throws here even if
			// the base accepts it.
			if ((this.Version.Major < 14)
						|| (this.VersionReader.Product != OfficeProducts.OneNote))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.OneNote), 14));
			}
		}

		public Onenote2010(OfficeVersionReader versionReader)
			: base(versionReader)
		{
			if ((this.Version.Major < 14)
										|| (this.VersionReader.Product != OfficeProducts.OneNote))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.OneNote), 14));
			}
		}

		~Onenote2010()
		{
			this.Dispose();
		}

		protected override Folder[] GetFolders()
		{
			List<Folder> lst = new List<Folder>();
			Folder fol = null;
			object val = null;

			try
			{
				fol = new Folder();
				fol.Changed += Folder_Changed;
				fol.Title = strings.T10018;
				// GetDefaultNotebookPath also points this folder at the OpenNotebooks value "1";
				// when that value is missing, FolderPath is left unset.
				val = this.GetDefaultNotebookPath(fol);
				if (val != null)
				{
					fol.FolderPath = val.ToString();
				}
				lst.Add(fol);

				fol = new Folder();
				fol.Changed += Folder_Changed;
				fol.MainKey = Registry.CurrentUser;
				fol.SubKey = RegistrySettingsPath + @"\Options\Paths";
				fol.ValueName = "BackupFolderPath";
				fol.Title = strings.T10019;
				val = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
				if (val == null)
				{
					// A missing backup path falls back to LocalApplicationData\Microsoft\OneNote.
					val = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), @"Microsoft\OneNote");
				}
				if (val != null)
				{
					fol.FolderPath = val.ToString();
				}
				lst.Add(fol);

				fol = new Folder();
				fol.Changed += Folder_Changed;
				fol.MainKey = Registry.CurrentUser;
				fol.SubKey = RegistrySettingsPath + @"\General";
				fol.ValueName = "LastMyDocumentsPathUsed";
				fol.Title = strings.T10020;
				val = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
				if (val == null)
				{
					// Fallback order is registry value, default notebook, Personal folder; the
					// notebook lookup also repoints this folder's SubKey and ValueName to
					// OpenNotebooks "1".
					val = GetDefaultNotebookPath(fol);
					if (val == null)
					{
						val = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
					}
				}
				fol.FolderPath = val.ToString();
				lst.Add(fol);

				fol = new Folder();
				fol.Changed += Folder_Changed;
				fol.MainKey = Registry.CurrentUser;
				fol.SubKey = RegistrySettingsPath + @"\General";
				fol.ValueName = "Last SaveAs Folder";
				fol.Title = strings.T10021;
				val = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
				if (val == null)
				{
					val = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
				}
				fol.FolderPath = val.ToString();
				lst.Add(fol);
			}
			catch (Exception ex)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			return lst.ToArray();
		}

		/// <summary>
		/// Strips one leading backslash so Path.Combine does not treat the value as rooted:
		/// "\Notes" becomes Personal\Notes, while an unstripped rooted value would replace the
		/// Personal part entirely.
		/// </summary>
		private string GetDefaultNotebookPath(Folder fol)
		{
			fol.MainKey = Registry.CurrentUser;
			fol.SubKey = RegistrySettingsPath + @"\OpenNotebooks";
			fol.ValueName = "1";
			object val = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
			if (val != null)
			{
				if (val.ToString().StartsWith(@"\")) { val = val.ToString().Substring(1); }
			}
			if (val != null)
			{
				return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), val.ToString());
			}
			return null;
		}
	}
}
