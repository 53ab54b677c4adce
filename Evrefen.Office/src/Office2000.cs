/*
 * Manages one user's shared Office settings at major version 9 or later, building on the version 8
 * class it derives from. The folder list is built on first read of Folders from two template
 * values under the General registry key. Reload and Dispose clear that list so it is built again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Win32;

using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Office.Data;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Office
{
	/// <summary>
	/// Represents the methods and properties necessary to manipulate Microsoft Office 2000.
	/// </summary>
	public class Office2000 : Office97
	{
		#region public member

		/// <summary>
		/// The _folders field comes from the base class. It stays null until first read or until
		/// Reload clears it.
		/// </summary>
		public override Evrefen.Office.Data.Folder[] Folders
		{
			get
			{
				// GetFolders returns a non-null array even on failure, so a partial list stays
				// cached until the next Reload or folder change.
				if (_folders == null)
					_folders = GetFolders();
				return _folders;
			}
		}

		#endregion

		#region public methods

		#region .ctor
			
		/// <summary>
		/// Constructor of the class
		/// </summary>
		public Office2000()
		{
			// A major version below 9, or a reader for another product, throws
			// NotSupportedException. Unlike the product classes, no feature flags are set
			// afterwards.
			if (Version.Major < 9 || VersionReader.Product != OfficeProducts.Office)
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, 
					Enum.GetName(typeof(OfficeProducts), OfficeProducts.Office), 
					9));
		}

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="versionReader">Specify an user defined version reader.</param>
		public Office2000(OfficeVersionReader versionReader) : base(versionReader)
		{
			if (Version.Major < 9 || VersionReader.Product != OfficeProducts.Office)
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, 
					Enum.GetName(typeof(OfficeProducts), OfficeProducts.Office), 
					9));
		}
		
		/// <summary>
		/// Destructor of the class.
		/// </summary>
		~Office2000()
		{	
			Dispose();
		}

		#region IDisposable

		/// <summary>
		/// Clean up object.
		/// </summary>
		public override void Dispose()
		{
			// Reload runs first, so the folder cache is cleared before the base class releases its
			// own state.
			Reload();
			base.Dispose();
		}

		#endregion

		public override void Reload()
		{
			// Cleanup
			if (_folders != null)
				Array.Clear(_folders, 0, _folders.Length);
			// Clears the entries as well as dropping the array, so holders of the old array see
			// null entries.
			_folders = null;

			base.Reload ();
		}

		#endregion

		#region GetSetting Methods

		#region IFolderSupport

		/// <summary>
		/// Determine all installed folders.
		/// </summary>
		/// <returns>Field of <see cref="Evrefen.Office.Data.Folder">Folders</see>.</returns>
		protected override Evrefen.Office.Data.Folder[] GetFolders()
		{
			List<Evrefen.Office.Data.Folder> folders = new List<Folder>();
			Evrefen.Office.Data.Folder folder;
			object value;

			try 
			{
				// The user templates folder comes first and reports changes to Folder_Changed,
				// which clears the cache.
				folder = new Folder();
				folder.Changed += new EventHandler(this.Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\General";
				folder.ValueName = "UserTemplates";
				folder.Title = strings.T10024;
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
				if (value == null)
				{
					// With no registry value, NT systems use the roaming ApplicationData path.
					// Otherwise the folder name is appended directly to Installpath with no
					// separator added.
					if (WinVer.IsNT)
						value = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Vorlagen";
					else
						value = VersionReader.Installpath + @"Vorlagen";
				}
				folder.FolderPath = value.ToString();
				folders.Add(folder);

				folder = new Folder();
				folder.Changed += new EventHandler(this.Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\General";
				folder.ValueName = "SharedTemplates";
				folder.Title = strings.T10025;
				// The shared templates folder has no default, so a missing value gives an empty
				// path.
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
				if (value == null)
					value = string.Empty;
				folder.FolderPath = value.ToString();
				folders.Add(folder);
			}
			catch (Exception ex) 
			{  
				// On an exception, the folders added so far are still returned.
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
					
			return folders.ToArray();
		}

		#endregion

		#endregion

		#endregion
	}
}
