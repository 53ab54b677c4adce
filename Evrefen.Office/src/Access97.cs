/*
 * Reads an Access installation's default database folder and its add-in files for the current
 * user, and repairs its settings by deleting registry values. Both constructors reject versions
 * below 8 and any product other than Access, then set RegistrySettingsPath, from which GetFolders
 * and RepairSimple build their keys. Addins and Folders are filled on first read and cached in
 * fields. Reload or a Changed event on any returned Addin or Folder clears the cache, so the next
 * read rebuilds it. Dispose runs Reload before base disposal, and the finalizer calls Dispose.
 */
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Office.Abstract;
using Evrefen.Office.Data;
// using Evrefen.Office.IO.Readers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Evrefen.Office
{
	public class Access97 : ComponentBase, IAddinSupport, IFolderSupport, IRepairSupport
	{
		#region Properties

		/// <summary>
		/// Cached result of GetAddins; null means not read yet or invalidated by Reload or
		/// addi_Changed.
		/// </summary>
		private Addin[] _addins;

		/// <summary>
		/// Gets the informations of the addins installed
		/// </summary>
		/// <returns>Addin Array</returns>
		public virtual Addin[] Addins
		{
			get
			{
				// Filled on first read; a null result from GetAddins is stored as is, so the next
				// read tries again.
				if (_addins == null)
				{
					_addins = GetAddins();
				}
				return _addins;
			}
		}

		private Folder[] _folders;

		/// <summary>
		/// Gets Folder Array, with information about pathes
		/// </summary>
		/// <returns>Folder Array</returns>
		public virtual Folder[] Folders
		{
			get
			{
				if (_folders == null)
				{
					_folders = GetFolders();
				}
				return _folders;
			}
		}

		#endregion Properties

		#region Konstruktors

		/// <summary>
		/// Public constructor of Access 97 class
		/// </summary>
		public Access97()
			: base(OfficeProducts.Access, new RepairOptionsSupport(true, true, true))
		{
			// Runs after the base constructor has resolved the version, so a major version of 7
			// throws NotSupportedException while 8 or higher passes.
			if ((this.Version.Major < 8) || (VersionReader.Product != OfficeProducts.Access))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Access), 8));
			}

			this.OnComponentLoading(EventArgs.Empty);
			// Set between the loading and loaded notifications; with a Versionshort of "8.0" the
			// path becomes OFFICEREGPATH + "8.0\Access".
			this.RegistrySettingsPath = OFFICEREGPATH + VersionReader.Versionshort + @"\Access";
			this.SetSupportedProperties();
			this.OnComponentLoaded(EventArgs.Empty);
		}

		/// <summary>
		/// Public constructor of Access 97 class
		/// </summary>
		public Access97(OfficeVersionReader versionReader)
			: base(versionReader, new RepairOptionsSupport(true, true, true))
		{
			if ((this.Version.Major < 8) || (VersionReader.Product != OfficeProducts.Access))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Access), 8));
			}

			this.OnComponentLoading(EventArgs.Empty);
			this.RegistrySettingsPath = OFFICEREGPATH + VersionReader.Versionshort + @"\Access";
			this.SetSupportedProperties();
			this.OnComponentLoaded(EventArgs.Empty);
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~Access97()
		{
			// Dispose clears both caches through Reload before the base class disposes.
			this.Dispose();
		}

		#endregion Konstruktors

		#region Methods

		/// <summary>
		/// Disposes Objects
		/// </summary>
		public override void Dispose()
		{
			// Reload empties and drops the cached arrays before base disposal.
			this.Reload();
			base.Dispose();
		}

		/// <summary>
		/// Builds a one-entry list for the default database directory, read from the Settings
		/// subkey under HKEY_CURRENT_USER.
		/// </summary>
		protected virtual Folder[] GetFolders()
		{
			Folder fol = null;
			List<Folder> lst = new List<Folder>();
			object val = null;

			try
			{
				fol = new Folder();
				fol.Changed += new EventHandler(fol_Changed);
				fol.MainKey = Registry.CurrentUser;
				// SubKey is composed before the null check below; a null RegistrySettingsPath
				// yields "\Settings" here and an empty FolderPath further down.
				fol.SubKey = this.RegistrySettingsPath + @"\Settings";
				fol.ValueName = "Default Database Directory";
				fol.Title = strings.T10008;
				if (this.RegistrySettingsPath != null)
				{
					val = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
					// A missing registry value falls back to the user's Personal (My Documents)
					// folder.
					if (val == null)
					{
						val = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
					}
					fol.FolderPath = val.ToString();
				}
				else
				{
					fol.FolderPath = string.Empty;
				}
				lst.Add(fol);
			}
			catch (Exception ex)
			{
				// Any exception is logged and the list, possibly empty, is still returned.
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			return lst.ToArray();
		}

		/// <summary>
		/// Returns collection of AddIns
		/// </summary>
		/// <returns>Collection of AddIns</returns>
		protected virtual Addin[] GetAddins()
		{
			string str = null;

			try
			{
				// Installpath is joined to "Addins" with no separator, so it must end in a
				// backslash for the path to reach the Addins subfolder.
				str = VersionReader.Installpath + "Addins";
				return _addins = this.GetAddins(str);
			}
			catch (Exception ex)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex);
				// On failure this returns the current field, which is null when called from the
				// Addins property.
				return _addins;
			}
		}

		/// <summary>
		/// Scans only the files directly inside the folder, with no recursion into subfolders.
		/// </summary>
		protected virtual Addin[] GetAddins(string folder)
		{
			List<Addin> lst = new List<Addin>();
			Addin add = null;
			string desc = null;

			// A null, empty or missing folder gives an empty array rather than an exception.
			if ((string.IsNullOrEmpty(folder)) || (!Directory.Exists(folder))) { return new Addin[] { }; }
			DirectoryInfo dir = new DirectoryInfo(folder);
			foreach (FileInfo fil in dir.GetFiles())
			{
				// Looks only at the first character, so a name such as "~backup.mda" is skipped.
				if (fil.Name.IndexOf('~', 0, 1) == -1)
				{
					// Case-insensitive, so ".MDA" and ".mde" both match.
					if (string.Compare(fil.Extension, ".mde", true) == 0 || string.Compare(fil.Extension, ".mda", true) == 0)
					{
						// An exception for one file is swallowed, so that file is left out and the
						// scan continues.
						try
						{
							add = new Addin();
							add.Changed += new EventHandler(addi_Changed);
							add.FileName = fil.FullName;
							add.Addintype = AddinTypes.Addin;
							desc = FileFunctions.ReadFileDescription(fil.FullName);
							// Without a version description the file name serves as friendly name
							// and a fixed text as description.
							if (string.IsNullOrEmpty(desc))
							{
								add.Description = strings.T10007;
								add.FriendlyName = fil.Name;
							}
							else
							{
								add.Description = desc;
								add.FriendlyName = FileFunctions.ReadProductName(fil.FullName);
							}
							add.LoadBehavior = AddinLoadType.Connected;
							lst.Add(add);
						}
						catch
						{
						}
					}
				}
			}
			folder = null;
			return lst.ToArray();
		}

		/// <summary>
		/// Refreshes Addins, Folders
		/// </summary>
		public override void Reload()
		{
			// Array.Clear nulls the entries of the old array, so callers still holding it see null
			// elements.
			if (_addins != null) { Array.Clear(_addins, 0, _addins.Length); }
			_addins = null;
			if (_folders != null) { Array.Clear(_folders, 0, _folders.Length); }
			_folders = null;
			base.Reload();
			// Feature flags are applied again after the base reload.
			this.SetSupportedProperties();
		}

		protected internal override void SetSupportedProperties()
		{
			SupportedFeatures sfe = new SupportedFeatures(false, true, false, true, false, true, false);
			base.SetProperties(sfe);
		}

		public virtual bool Repair(RepairOptions options)
		{
			return RepairSimple(options);
		}

		/// <summary>
		/// FactorySettings collects the whole settings tree; otherwise Options collects the
		/// Settings subkey and Toolbars adds Settings\CommandBars to the same list. The result is
		/// false when an exception is thrown.
		/// </summary>
		private bool RepairSimple(RepairOptions options)
		{
			bool erg = false;
			RegKeyList coll = null;

			try
			{
				if (options.FactorySettings)
				{
					coll = RegFunctions.GetRegistryValues(Registry.CurrentUser, RegistrySettingsPath, true, true);
				}
				else
				{
					if (options.Options)
					{
						coll = RegFunctions.GetRegistryValues(Registry.CurrentUser, RegistrySettingsPath + @"\Settings", false, true);
					}

					if (options.Toolbars)
					{
						if (coll == null)
						{
							coll = RegFunctions.GetRegistryValues(Registry.CurrentUser, RegistrySettingsPath + @"\Settings\CommandBars", true, true);
						}
						else
						{
							coll.AddRange(RegFunctions.GetRegistryValues(Registry.CurrentUser, RegistrySettingsPath + @"\Settings\CommandBars", true, true));
						}
					}
				}
				// Every collected entry is removed in one call, whose return value becomes the
				// result.
				erg = RegFunctions.DelRegistrySubKeys(coll, true);
			}
			catch (Exception ex)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally
			{
				// The list is disposed whether or not deletion succeeded.
				if (coll != null) { coll.Dispose(); }
				coll = null;
			}
			return erg;
		}

		/// <summary>
		/// Event beim Ändern eines Addin.
		/// </summary>
		/// <param name="sender">Addin das geändert wurde</param>
		/// <param name="e">Parameter</param>
		private void addi_Changed(object sender, EventArgs e)
		{
			// Dropping the cache makes the next Addins read scan the folder again.
			_addins = null;
		}

		/// <summary>
		/// Event beim Ändern eines Folder.
		/// </summary>
		/// <param name="sender">Folder das geändert wurde</param>
		/// <param name="e">Parameter</param>
		private void fol_Changed(object sender, EventArgs e)
		{
			// Dropping the cache makes the next Folders read query the registry again.
			_folders = null;
		}

		#endregion Methods
	}
}
