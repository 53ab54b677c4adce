/*
 * Reads an Excel installation's default and alternate startup folders and its add-in files, and
 * repairs its settings by deleting registry values and the toolbar file. Constructors reject
 * versions below 8 and non-Excel products, then set RegistrySettingsPath, which GetFolders and
 * RepairSimple extend. Add-ins are gathered from five root folders, each scanned recursively by
 * ReadAddinFolderRecrusiv. Folders and Addins are cached in protected internal fields; Reload and
 * each item's Changed handler null them so the next read rebuilds them.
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
	public class Excel97 : ComponentBase, IFolderSupport, IAddinSupport, IRepairSupport
	{
		#region Variablen

		/// <summary>
		/// Caches behind Folders and Addins; null means they must be rebuilt on next read.
		/// </summary>
		protected internal Folder[] _folders;
		protected internal Addin[] _addins;

		#endregion Variablen

		#region Properties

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

		public virtual Addin[] Addins
		{
			get
			{
				if (_addins == null)
				{
					_addins = GetAddins();
				}
				return _addins;
			}
		}

		#endregion Properties

		#region Konstruktors

		/// <summary>
		/// Public constructor of Excel 97 class
		/// </summary>
		public Excel97()
			: base(OfficeProducts.Excel, new RepairOptionsSupport(true, true, true))
		{
			// Checked after base construction: a major version below 8 or a product other than
			// Excel throws NotSupportedException.
			if ((this.Version.Major < 8) || (VersionReader.Product != OfficeProducts.Excel))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Excel), 8));
			}

			this.OnComponentLoading(EventArgs.Empty);
			this.RegistrySettingsPath = OFFICEREGPATH + VersionReader.Versionshort + @"\Excel";
			this.SetSupportedProperties();
			this.OnComponentLoaded(EventArgs.Empty);
		}

		/// <summary>
		/// Public constructor of Excel 97 class
		/// </summary>
		public Excel97(OfficeVersionReader versionReader)
			: base(versionReader, new RepairOptionsSupport(true, true, true))
		{
			if ((this.Version.Major < 8) || (VersionReader.Product != OfficeProducts.Excel))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Excel), 8));
			}

			this.OnComponentLoading(EventArgs.Empty);
			this.RegistrySettingsPath = OFFICEREGPATH + VersionReader.Versionshort + @"\Excel";
			this.SetSupportedProperties();
			this.OnComponentLoaded(EventArgs.Empty);
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~Excel97()
		{
			this.Dispose();
		}

		#endregion Konstruktors

		#region Methoden

		/// <summary>
		/// Disposes Objects
		/// </summary>
		public override void Dispose()
		{
			this.Reload();
			base.Dispose();
		}

		/// <summary>
		/// Both entries read the same Microsoft Excel subkey; a missing value falls back to the
		/// Personal folder. If the second read throws, the array still holds the first entry.
		/// </summary>
		protected virtual Folder[] GetFolders()
		{
			List<Folder> lst = new List<Folder>();
			Folder fol = null;
			object val = null;

			try
			{
				fol = new Folder();
				fol.Changed += new System.EventHandler(Folder_Changed);
				fol.MainKey = Registry.CurrentUser;
				fol.SubKey = RegistrySettingsPath + @"\Microsoft Excel";
				fol.ValueName = "DefaultPath";
				fol.Title = strings.T10009;
				val = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
				if (val == null)
				{
					val = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
				}
				fol.FolderPath = val.ToString();
				lst.Add(fol);

				fol = new Folder();
				fol.Changed += new System.EventHandler(Folder_Changed);
				fol.MainKey = Registry.CurrentUser;
				fol.SubKey = RegistrySettingsPath + @"\Microsoft Excel";
				fol.ValueName = "AltStartup";
				fol.Title = strings.T10010;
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
		/// Returns collection of AddIns
		/// </summary>
		/// <returns>Collection of AddIns</returns>
		protected virtual Addin[] GetAddins()
		{
			List<Addin> lst = new List<Addin>();
			string myPath = null;

			try
			{
				// Each root that is missing adds nothing, since GetAddins(string) returns an empty
				// array; an exception stops the remaining roots but keeps what was added.
				myPath = VersionReader.Installpath + @"\Addins";
				lst.AddRange(this.GetAddins(myPath));

				myPath = VersionReader.Installpath + @"\Makro";
				lst.AddRange(this.GetAddins(myPath));

				// The Makro scan above already recurses into this folder, so its files can appear
				// twice in the result.
				myPath = VersionReader.Installpath + @"\Makro\Analyse";
				lst.AddRange(this.GetAddins(myPath));

				myPath = VersionReader.Installpath + @"\XLStart";
				lst.AddRange(this.GetAddins(myPath));

				// Per-user XLStart under the roaming application data folder.
				myPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Excel\XLStart";
				lst.AddRange(this.GetAddins(myPath));
			}
			catch (Exception ex)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			return lst.ToArray();
		}

		protected virtual Addin[] GetAddins(string folder)
		{
			List<Addin> lst = new List<Addin>();

			// A null, empty or missing folder gives an empty array.
			if ((string.IsNullOrEmpty(folder)) || (!Directory.Exists(folder))) { return new Addin[] { }; }

			ReadAddinFolderRecrusiv(new DirectoryInfo(folder), lst);
			folder = null;
			return lst.ToArray();
		}

		/// <summary>
		/// Depth-first: files of a folder are added before those of its subfolders, which sets the
		/// order of the result.
		/// </summary>
		private void ReadAddinFolderRecrusiv(DirectoryInfo dir, List<Addin> list)
		{
			Addin add = null;
			string desc = null;

			foreach (FileInfo fil in dir.GetFiles())
			{
				// Only the first character is checked, so names starting with '~' are skipped.
				if (fil.Name.IndexOf('~', 0, 1) == -1)
				{
					// Case-insensitive match on four extensions; ".XLA" matches, ".xls" does not.
					if (string.Compare(fil.Extension, ".xlt", true) == 0 || string.Compare(fil.Extension, ".xla", true) == 0 || string.Compare(fil.Extension, ".xll", true) == 0 || string.Compare(fil.Extension, ".xlam", true) == 0)
					{
						// An exception for one file is swallowed, so that file is left out and the
						// scan continues.
						try
						{
							add = new Addin();
							add.Changed += new EventHandler(Addin_Changed);
							add.FileName = fil.FullName;
							add.Addintype = AddinTypes.Addin;
							desc = FileFunctions.ReadFileDescription(fil.FullName);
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
							list.Add(add);
						}
						catch
						{
						}
					}
				}
			}

			// Exceptions from GetDirectories, such as denied access, propagate up to GetAddins()
			// and end the scan of all later roots.
			foreach (DirectoryInfo d in dir.GetDirectories())
			{
				ReadAddinFolderRecrusiv(d, list);
			}
		}

		/// <summary>
		/// Refreshes Addins, Folders 
		/// </summary>
		public override void Reload()
		{
			// Array.Clear nulls the entries of the old arrays, then the fields are dropped so the
			// next reads rebuild them.
			if (_addins != null) { Array.Clear(_addins, 0, _addins.Length); }
			_addins = null;
			if (_folders != null) { Array.Clear(_folders, 0, _folders.Length); }
			_folders = null;
			base.Reload();
			this.SetSupportedProperties();
		}

		protected internal override void SetSupportedProperties()
		{
			SupportedFeatures sfe = new SupportedFeatures(false, true, false, true, false, true, false);
			base.SetProperties(sfe);
		}

		/// <summary>
		/// The owner window is forwarded only to the toolbar file deletion.
		/// </summary>
		public virtual bool Repair(RepairOptions options, IWin32Window owner)
		{
			return RepairSimple(options, owner);
		}

		/// <summary>
		/// Repairs with no owner window.
		/// </summary>
		public virtual bool Repair(RepairOptions options)
		{
			return this.Repair(options, null);
		}

		/// <summary>
		/// Registry keys and the toolbar file are gathered and removed separately. Both the file
		/// deletion and the registry deletion must succeed for a true result.
		/// </summary>
		private bool RepairSimple(RepairOptions options, IWin32Window owner)
		{
			bool erg = false;
			bool filesDeleted = true;
			RegKey key = null;
			RegKeyList coll = null;
			string path = null;
			string file = null;
			object val = null;

			try
			{
				if (options.FactorySettings)
				{
					// FactorySettings collects the whole settings tree; the toolbar file below is
					// still handled when Toolbars is set.
					coll = RegFunctions.GetRegistryValues(Registry.CurrentUser, RegistrySettingsPath, true, true);
				}
				else
				{
					if (options.Toolbars)
					{
						// The single CmdBarData value is wrapped in a one-entry list, carrying its
						// runtime type and value, so it is deleted by the same routine as the
						// other keys.
						val = RegFunctions.GetRegistryValue(Registry.CurrentUser, RegistrySettingsPath + @"\Microsoft Excel", "CmdBarData");
						if (val != null)
						{
							key = new RegKey();
							key.MainKey = Registry.CurrentUser;
							key.SubKey = RegistrySettingsPath + @"\Microsoft Excel";
							key.KeyName = "CmdBarData";
							key.KeyType = val.GetType();
							key.KeyValue = val;
							coll = new RegKeyList();
							coll.Add(key);
						}
					}
					// Options either starts the list or appends the Options subkey to the
					// CmdBarData entry.
					if (options.Options)
					{
						if (coll == null)
						{
							coll = RegFunctions.GetRegistryValues(Registry.CurrentUser, RegistrySettingsPath + @"\Options", true, true);
						}
						else
						{
							coll.AddRange(RegFunctions.GetRegistryValues(Registry.CurrentUser, RegistrySettingsPath + @"\Options", true, true));
						}
					}
				}

				// Runs independently of FactorySettings.
				if (options.Toolbars)
				{
					// NT systems use the roaming Microsoft\Excel folder; others use the Windows
					// folder's Vorlagen subfolder.
					if (WinVer.IsNT) { path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Excel\"; }
					else { path = Computerinfo.WindowsPath + @"\Vorlagen\"; }
					// With Version.Major 8 this tries "Excel8.xlb" first and falls back to
					// "Excel8.xls".
					file = "Excel" + Version.Major + ".xlb";
					if (!File.Exists(path + file))
					{
						file = "Excel" + Version.Major + ".xls";
					}
					// When neither file exists, filesDeleted stays true and does not block the
					// result.
					if (File.Exists(path + file))
					{
						filesDeleted = FileFunctions.Delete(path, file, true, owner);
					}
				}
				// Without a CmdBarData value or a registry option no keys were collected.
				erg = (coll == null || RegFunctions.DelRegistrySubKeys(coll, true)) && filesDeleted;
			}
			catch (Exception ex)
			{
				// An exception leaves the result false.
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
		/// Virtual so subclasses can change how a change to an add-in invalidates the cache.
		/// </summary>
		protected virtual void Addin_Changed(object sender, System.EventArgs e)
		{
			_addins = null;
		}

		protected virtual void Folder_Changed(object sender, System.EventArgs e)
		{
			_folders = null;
		}

		#endregion Methoden
	}
}
