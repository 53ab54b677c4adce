using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Office.Data;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Office
{
	/// <summary>
	/// Represents the methods and properties necessary to manipulate Microsoft Excel
	/// </summary>
	public class Excel2000 : Excel97, Evrefen.Office.ISecuritySupport, Evrefen.Office.IRepairWithInstallerSupport, Evrefen.Office.IRepairSupport
	{
		#region private members

		#region ISecuritySupport

		private Evrefen.Office.Data.Security _security;

		#endregion

		#endregion

		#region public members

		#region ISecuritySupport

		public virtual Evrefen.Office.Data.Security Security
		{
			get 
			{
				// Same lazy cache as in the other components; Security_Changed and Reload reset it
				// to null.
				if (_security == null)
					_security = GetSecurity();
				return (_security);
			}
		}

		#endregion

		#endregion

		#region constructors and destructors

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		public Excel2000()
		{
			// Excel 9 or later only; the check runs after the base constructor, so any work done
			// there has already happened.
			if (Version.Major < 9 || VersionReader.Product != OfficeProducts.Excel)
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, 
					Enum.GetName(typeof(OfficeProducts), OfficeProducts.Excel), 
					9));
			SetSupportedProperties();
		}

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="versionReader">User specific version of Microsoft Office.</param>
		public Excel2000(OfficeVersionReader versionReader) : base(versionReader)
		{
			if (Version.Major < 9 || VersionReader.Product != OfficeProducts.Excel)
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, 
					Enum.GetName(typeof(OfficeProducts), OfficeProducts.Excel), 
					9));
			SetSupportedProperties();
		}
	
		/// <summary>
		/// Destructor of the class.
		/// </summary>
		~Excel2000()
		{
			Dispose();
		}

		#region IDisposable

		/// <summary>
		/// Clean up object.
		/// </summary>
		public override void Dispose()
		{
			Reload();

			base.Dispose();
		}

		#endregion
		#endregion

		#region GetSetting Methods

		#region IFolderSupport

		/// <summary>
		/// Determine all installed folders.
		/// </summary>
		/// <returns>Field of <see cref="Evrefen.Office.Data.Folder">Folders</see>.</returns>
		protected override Evrefen.Office.Data.Folder[] GetFolders()
		{
			List<Folder> folders = new List<Folder>();
			Folder folder = null;
			object value = null;
			
			// The folders are added in a fixed order: default path, alternate start-up, then
			// auto-recover. An exception part way through returns only those added so far.
			try 
			{
				// default document folder
				folder = new Folder();
				folder.Changed += new EventHandler(this.Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\Options";
				folder.ValueName = "DefaultPath";
				folder.Title = strings.T10009;
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
				// When the registry has no value, the folder falls back to the user's Personal
				// folder.
				if (value == null)
					value = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				folder.FolderPath = value.ToString();
				folders.Add(folder);

				// alternate start-up folder
				folder = new Folder();
				folder.Changed += new EventHandler(this.Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\Options";
				folder.ValueName = "AltStartup";
				folder.Title = strings.T10010;
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
				if (value == null)
					value = VersionReader.Installpath + "XLStart";
				folder.FolderPath = value.ToString();
				folders.Add(folder);

				// auto recover path
				folder = new Folder();
				folder.Changed += new EventHandler(this.Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\Options";
				folder.ValueName = "AutoRecoverPath";
				folder.Title = strings.T10011;
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
				if (value == null)
				{
					// On NT the recovery folder falls back to the per-user application data; on
					// other systems it falls back to a folder under the system directory.
					if (WinVer.IsNT)
						value = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Excel";
					else
						value = Environment.SystemDirectory + @"\Microsoft\Excel";
				}
				folder.FolderPath = value.ToString();
				folders.Add(folder);
			}
			catch (Exception ex) 
			{  
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
					
			return folders.ToArray();
		}

		#endregion

		#region IAddinSupport

		/// <summary>
		/// Determine all installed Add-Ins.
		/// </summary>
		/// <returns>Field of <see cref="Evrefen.Office.Data.Addin">Add-Ins</see>.</returns>
		protected override Evrefen.Office.Data.Addin[] GetAddins()
		{
			List<Evrefen.Office.Data.Addin> addins = new List<Evrefen.Office.Data.Addin>();
			string folderPath = null;
			string registrySubKeyCOM = null;

			// Add-ins from several locations are combined with no check for duplicates, so the
			// same file may be listed more than once.
			try 
			{
				folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Addins";
				addins.AddRange(base.GetAddins(folderPath));

				folderPath = VersionReader.Installpath;
				addins.AddRange(base.GetAddins(folderPath));

				folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Excel\XLStart";
				addins.AddRange(base.GetAddins(folderPath));

				registrySubKeyCOM = @"Software\Microsoft\Office\Excel\Addins";
				addins.AddRange(this.GetCOMAddins(registrySubKeyCOM, new EventHandler(this.Addin_Changed)));
			}
			catch (Exception ex) 
			{  
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}

			return addins.ToArray();
		}

		#endregion

		#region internals

		/// <summary>
		/// Set supported properties.
		/// </summary>
		protected internal override void SetSupportedProperties()
		{
			base.SetSupportedProperties();

			SetProperties(new SupportedFeatures(true, true, true, true, true, true, false));
		}

		#endregion

		#endregion

		#region Reload Methods

		public override void Reload()
		{
			// Only the security cache is cleared here; the folder and add-in caches are reset by
			// the base class's Reload.
			_security = null;
			base.Reload (); 
			SetSupportedProperties();
		}
		#endregion

		/// <summary>
		/// Repair functions.
		/// </summary>
		/// <param name="options">Repair options according to <see cref="Evrefen.Office.Data.RepairOptions"/> class.</param>
		/// <param name="owner">Object that owns the dialog.</param>
		/// <returns>For <b>true</b> rpair functions have deleted all requested settings. <b>false</b> to indicate that the action was canceled by the user.</returns>
		public override bool Repair(RepairOptions options, IWin32Window owner)
		{
			return RepairSimple(options, owner);
		}

		/// <summary>
		/// Simple call to delete the specified options.
		/// </summary>
		/// <param name="options">Repair options according to <see cref="Evrefen.Office.Data.RepairOptions"/> class.</param>
		/// <param name="owner">Object that owns the dialog.</param>
		/// <returns>For <b>true</b> rpair functions have deleted all requested settings. <b>false</b> to indicate that the action was canceled by the user.</returns>
		private bool RepairSimple(RepairOptions options, IWin32Window owner)
		{
			bool success = false;
			bool filesDeleted = true;
			RegKeyList regKeys = null;
			string folderPath = null;
			string fileName = null;

			try 
			{
				// Factory settings collect the whole settings key, and the Options branch is
				// skipped; toolbars are still handled separately.
				if (options.FactorySettings)
				{
					regKeys = RegFunctions.GetRegistryValues(Registry.CurrentUser, RegistrySettingsPath, 
						true, true);
				}
				else
				{
					// repair options
					if (options.Options)
					{
						// regKeys is always null at this point, so only the first branch runs.
						if (regKeys == null)
							regKeys = RegFunctions.GetRegistryValues(
								Registry.CurrentUser, RegistrySettingsPath + @"\Options", 
								true, true);
						else
							regKeys.AddRange(RegFunctions.GetRegistryValues(Registry.CurrentUser, 
								RegistrySettingsPath + @"\Options", 
								true, true));
					}
				}

				// delete toolbars / shortcutbar settings
				if (options.Toolbars)
				{
					// The toolbar file is looked up first with the .xlb extension, then with .xls,
					// named after the major version, e.g. "Excel9.xlb" for version 9.
					if (WinVer.IsNT)
						folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + 
							@"\Microsoft\Excel\";
					else
						folderPath = Computerinfo.WindowsPath + @"\Vorlagen\";
					fileName = "Excel" + Version.Major.ToString() + ".xlb"; 
					if (!File.Exists(folderPath + fileName))
						fileName = "Excel" + Version.Major.ToString() + ".xls";

					if (File.Exists(folderPath + fileName))
						filesDeleted = FileFunctions.Delete(folderPath, fileName, true, owner);
				}

				// The registry keys are deleted whatever became of the toolbar file; both results
				// count, and without a registry option no keys were collected.
				return (regKeys == null || RegFunctions.DelRegistrySubKeys(regKeys, true)) && filesDeleted;
			}
			catch (Exception ex) 
			{  
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally 
			{
				// The key list is disposed on every path, including after an exception.
				if (regKeys != null)
					regKeys.Dispose();
				regKeys = null;
			}

			return success;
		}

		#region IRepairWithInstallerSupport, IRepairSupport

		public bool RepairWithInstaller(bool delUserSettings)
		{
			if (Version.Major == 8)
				throw new NotSupportedException(string.Format(strings.T90002, VersionReader.FullAppName));
			return Evrefen.Office.Helper.RepairWithInstaller.Start(this, delUserSettings); 
		}
		#endregion

		#region privates
		#region ISecuritySupport

		/// <summary>
		/// Read or load security settings.
		/// </summary>
		/// <returns>Returns <see cref="Evrefen.Office.Data.Security">security</see>.</returns>
		protected virtual Evrefen.Office.Data.Security GetSecurity()
		{
			try 
			{
				_security = Evrefen.Office.Data.Security.Read(this);
				_security.Saved += new EventHandler(this.Security_Changed);
				_security.HighSupport = true;
				_security.MiddleSupport = true;
				_security.LowSupport = true;
				_security.DontTrustInstalledFilesSupport = true;
			}
			catch (Exception ex) 
			{  
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}

			return _security;
		}

		/// <summary>
		/// Command when <see cref="Evrefen.Office.Data.Security">security</see> was changed. 
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments.</param>
		protected virtual void Security_Changed(object sender, EventArgs e)
		{
			_security = null;
			// The settings are read again, and the later versions set their security options on them.
			SetSupportedProperties();
		}
		#endregion
		#endregion
	}
}
