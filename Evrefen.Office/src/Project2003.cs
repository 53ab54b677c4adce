using System;
using System.Collections.Generic;
using System.Linq;
using Evrefen.Office.Data;
using Evrefen.Office.Abstract;
using Microsoft.Win32;
using Evrefen.Common;

namespace Evrefen.Office
{
    /// <summary>
    /// Class implementing Office 2003 generic settings for Project.
    /// </summary>
    /// <remarks>
    /// The object isolates Project VBA security settings when this
    /// is supported, so the macro execution is granted while this
    /// object is alive.
    /// </remarks>
    public class Project2003 : ComponentBase, IAddinSupport, IFolderSupport, IRepairWithInstallerSupport, IRepairSupport, IDisabledElementsSupport, ISecuritySupport
	{
		#region [ Private fields ]
		
		/// <summary>
		/// All four caches are built lazily and set back to null by Reload or by their change
		/// events.
		/// </summary>
		private Folder[] _folders = null;
		private Addin[] _addins = null;
		private Evrefen.Office.Data.Security _security = null;
		private DisabledElements _disabledelements = null;

		#endregion
		#region [ Public properties ]
		/// <summary>
		/// Gets list of installed addins.
		/// </summary>
		/// <exception cref="System.Exception">Inner exception description.</exception>
		public virtual Addin[] Addins
		{
			get
			{
				if (this._addins == null)
					this._addins = GetAddins();
				return this._addins;
			}
		}
		/// <summary>
		/// Gets list of installed folders.
		/// </summary>
		/// <exception cref="System.Exception">Inner exception description.</exception>
		public virtual Folder[] Folders
		{
			get
			{
				if (this._folders == null)
					this._folders = GetFolders();
				return this._folders;
			}
		}
		/// <summary>
		/// Gets additional security settings provided by Evrefen.
		/// </summary>
		/// <seealso cref="Evrefen.Office.Data.Security"/>
		/// <exception cref="System.Exception">Inner exception description.</exception>
		public virtual Evrefen.Office.Data.Security Security
		{
			get
			{
				if (this._security == null)
					this._security = GetSecurity();
				return this._security;
			}
		}
		/// <summary>Gets a list disabled elements. </summary>
		/// <exception cref="System.Exception">Inner exception description.</exception>
		public virtual DisabledElements DisabledItems
		{
			get
			{
				if (this._disabledelements == null)
				{
					this._disabledelements = new DisabledElements(this);
					this._disabledelements.Removed += new EventHandler(_disabledelements_Removed);
				}
				return _disabledelements;
			}
		}
		#endregion
		#region [ Constructor ]
		/// <summary>
		/// Initialize object support for Microsoft Project 2003 generic settings.
		/// </summary>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public Project2003() : base(OfficeProducts.Project, new RepairOptionsSupport(true, true, true))
		{
			// This check precedes the loading event, so a rejected instance raises no component
			// events.
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.Project)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Project), 11));

			OnComponentLoading(EventArgs.Empty);

			// The settings key ends in "\\MS Project". Factory repair deletes everything under it.
			this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort + "\\MS Project";
			SetSupportedProperties();

			OnComponentLoaded(EventArgs.Empty);
		}
		/// <summary>
		/// Initialize object support for Microsoft Project 2003 generic settings.
		/// </summary>
		/// <param name="versionReader">Version reader descriptor.</param>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public Project2003(OfficeVersionReader versionReader) : base(versionReader, new RepairOptionsSupport(true, true, true))
		{
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.Project)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Project), 11));

			OnComponentLoading(EventArgs.Empty);

			this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort + "\\MS Project";
			SetSupportedProperties();

			OnComponentLoaded(EventArgs.Empty);
		}
		#endregion
		#region [ Destructor ]
		/// <summary>
		/// Destroy the object and frees all resources.
		/// </summary>
		~Project2003()
        {
			Dispose();
        }
		#endregion
		#region [ Public methods ]
		/// <summary>
		/// Destroy the object and frees all resources.
		/// </summary>
		public override void Dispose()
		{
			Reload();
			base.Dispose();
		}
		#endregion
		#region [ Protected/internal methods ]
		/// <summary>
		/// Protected method to get installed folders
		/// </summary>
		/// <exception cref="System.Exception">Inner exception description.</exception>
		protected virtual Folder[] GetFolders()
		{
			List<Folder> ret = new List<Folder>();
			Folder f = null;
			object val = null;

			try
			{
				/* Document folder */
				f = new Folder();
				f.Changed += new EventHandler(fol_Changed);
				f.MainKey = Microsoft.Win32.Registry.CurrentUser;
				f.SubKey = RegistrySettingsPath + "\\Options\\Save";
				f.ValueName = "DefaultProjectPath";
				f.Title = Evrefen.Office.strings.T10026;
				// A missing document folder falls back to the Personal folder.
				val = RegFunctions.GetRegistryValue(f.MainKey, f.SubKey, f.ValueName);

				if (val == null)
				{
					val = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

				}
				f.FolderPath = val.ToString();

				ret.Add(f);

				/* User templates path */
				f = new Folder();
				f.Changed += new EventHandler(fol_Changed);
				f.MainKey = Microsoft.Win32.Registry.CurrentUser;
				f.SubKey = RegistrySettingsPath + "\\Options\\Save";
				f.ValueName = "DefaultUserTemplatesPath";
				f.Title = Evrefen.Office.strings.T10027;
				val = RegFunctions.GetRegistryValue(f.MainKey, f.SubKey, f.ValueName);

				if (val == null)
				{
					// A missing user templates value falls back to the "\\Microsoft\\Templates" folder
					// under ApplicationData if it exists, otherwise to the localized "Vorlagen" folder.
					val = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Templates";
					if (!System.IO.Directory.Exists(val.ToString()))
						val = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Vorlagen";
				}
				f.FolderPath = val.ToString();

				ret.Add(f);

				/* Work group templates folder */
				f = new Folder();
				f.Changed += new EventHandler(fol_Changed);
				f.MainKey = Microsoft.Win32.Registry.CurrentUser;
				f.SubKey = RegistrySettingsPath + "\\Options\\Save";
				f.ValueName = "DefaultWorkgroupTemplatesPath";
				f.Title = Evrefen.Office.strings.T10028;
				val = RegFunctions.GetRegistryValue(f.MainKey, f.SubKey, f.ValueName);

				if (val == null)
				{
					// There is no default workgroup folder, so a missing value yields an empty
					// path.
					val = string.Empty;
				}
				f.FolderPath = val.ToString();

				ret.Add(f);
			}

			catch (System.Exception ex)
			{
				// On failure the folders read so far are returned, so the array may be shorter
				// than three.
				Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
			}

			return ret.ToArray();

		}
		/// <summary>
		/// Protected method to get installed addins
		/// </summary>
		/// <exception cref="System.Exception">Inner exception description.</exception>
		protected virtual Addin[] GetAddins()
		{
			// This key has no version component, so it is shared by every Project version
			// installed.
			string regPath = "Software\\Microsoft\\Office\\MS Project\\Addins";

			return GetCOMAddins(regPath, new EventHandler(addi_Changed));

		}
		/// <summary>
		/// Protected method to get additional security settings
		/// </summary>
		/// <exception cref="System.Exception">Inner exception description.</exception>
		protected virtual Evrefen.Office.Data.Security GetSecurity()
		{
			try
			{
                _security = Evrefen.Office.Data.Security.Read(this);
				// When the settings are saved, the cache is dropped so the next read reloads them
				// from the registry.
				_security.Saved += new EventHandler(_security_Saved);

				// All levels are marked supported here, but SetSupportedProperties later turns
				// AccessVBOMSupport off again.
				_security.VeryHighSupport = true;
				_security.HighSupport = true;
				_security.MiddleSupport = true;
				_security.LowSupport = true;
                _security.AccessVBOMSupport = true;
                _security.DontTrustInstalledFilesSupport = true;
			}
			catch (System.Exception ex)
			{
				// On failure the method returns whatever _security holds, which can be null or
				// only partly configured.
				Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
			}

			return _security;
		}
		/// <summary>
		/// Reload information about Microsoft Project and its settings
		/// </summary>
		public override void Reload()
		{
			if (this._addins != null)
				Array.Clear(this._addins, 0, this._addins.Length);
			this._addins = null;

			if (this._folders != null)
				Array.Clear(this._folders, 0, this._folders.Length);
			this._folders = null;

			this._disabledelements = null;
			// Clearing this makes the Security getter in SetSupportedProperties below read the
			// settings again.
			this._security = null;

			base.Reload();
			SetSupportedProperties();
		}
		/// <summary>
		/// Sets the supported properties for this object
		/// </summary>
		protected internal override void SetSupportedProperties()
		{
			SetProperties(new SupportedFeatures(
				true, false, true, true, true, true, true));

			// The Security getter loads the settings lazily, so this line can read the registry
			// during construction.
			Evrefen.Office.Data.Security sec = this.Security;
			if (sec != null)
			{
				sec.VeryHighSupport = true;
				sec.AccessVBOMSupport = false;
			}
		}
		/// <summary>Repairs option settings. </summary>
		/// <param name="options">The options to repair. </param>
		/// <exception cref="System.NotSupportedException">Cannot repair because installer instance info is null.</exception>
		/// <exception cref="System.Exception">Inner exception description.</exception>
		public virtual bool Repair(RepairOptions options)
		{
			return RepairSimple(options);
		}
		/// <summary>
		/// Resets MS Office to factory settings.
		/// </summary>
		/// <exception cref="System.NullReferenceException">Repair settings do not provided.</exception>
		private bool RepairSimple(RepairOptions options)
		{
			bool ret = false;

			Evrefen.Common.RegistryLib.RegKeyList keys = null;
			object val = null;

			if (options == null)
				throw new System.NullReferenceException(strings.T90003);

			try
			{
				if (options.FactorySettings)
				{
					keys = RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath, true, true, null);
				}
				else
				{
					// Options deletes the "\\Data" subtree, not an "\\Options" subtree.
					if (options.Options)
						keys = RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath + "\\Data", true, true, null);
					
					// Toolbars builds a list holding the single "Settings" value. When Options is
					// also set, the Data subtree removal already covers it.
					if (options.Toolbars && !options.Options)
					{
						bool exist = true;
						val = RegFunctions.GetRegistryValue(Registry.CurrentUser, this.RegistrySettingsPath + "\\Data", "Settings", out exist);
						// The non-short-circuit & evaluates both operands. Both the value and the
						// exist flag must be true.
						if (val != null & exist)
						{
							Evrefen.Common.RegistryLib.RegKey k = new Evrefen.Common.RegistryLib.RegKey();
							k.MainKey = Registry.CurrentUser;
							k.SubKey = this.RegistrySettingsPath + "\\Data";
							k.KeyName = "Settings";
							k.KeyType = val.GetType();
							k.KeyValue = val;

							keys = new Evrefen.Common.RegistryLib.RegKeyList();
							keys.Add(k);
						}
					}
				}
				// Factory and Options delete whole subkeys. Toolbars alone deletes only the single
				// value.
				if (options.FactorySettings || options.Options)
					ret = RegFunctions.DelRegistrySubKeys(keys, true);
				else
					ret = RegFunctions.DelRegistryValue(keys);

			}

			catch (System.Exception ex)
			{
				Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
				ret = false;
			}

			finally
			{
                // The list is always disposed, whichever branch built it.
                if (keys != null)  keys.Dispose();
                keys = null;
			}

			return ret;
		}
		#endregion
		#region [ Event members ]
		private void _disabledelements_Removed(object sender, EventArgs e)
		{
			this._disabledelements = null;
		}
		/// <summary>
		/// Repairs Microsoft Office with office setup program.
		/// </summary>
		/// <param name="delUserSettings">If true deletes user specific registry settings. </param>
		/// <exception cref="System.NotSupportedException">Cannot repair because installer instance info is null.</exception>
		/// <exception cref="System.Exception">Inner exception description.</exception>
		public bool RepairWithInstaller(bool delUserSettings)
		{
			if (this.Version.Major == 8)
				throw new System.NotSupportedException(string.Format(strings.T90002, this.VersionReader.AppName));
			return Evrefen.Office.Helper.RepairWithInstaller.Start(this, delUserSettings);
		}
		/// <summary>
		/// An add-in change drops the cache, so the add-ins are reread on the next access.
		/// </summary>
		private void addi_Changed(object sender, EventArgs e)
		{
			/* Refresh addins */
			this._addins = null;
		}
		private void fol_Changed(object sender, EventArgs e)
		{
			/* Refresh folders */
			this._folders = null;
		}
        /// <summary>
        /// Saved settings are read again, and SetSupportedProperties sets the supported levels on them.
        /// </summary>
        void _security_Saved(object sender, EventArgs e)
        {
            _security = null;
            SetSupportedProperties();
        }

        #endregion
    }
}
