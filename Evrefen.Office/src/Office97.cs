/*
 * Manages global settings for an Office component whose version is 8 or later. The constructors
 * reject any other version or product, build the registry settings path and register the supported
 * features. The folder list and the common settings are read from the registry on first access and
 * cached in fields. Change events from the returned objects and Reload clear those caches, so the
 * next access reads the registry again. Repair deletes either the whole settings key under HKCU or
 * only its Common subkey, depending on the options.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Office.Abstract;
using Evrefen.Office.Data;



namespace Evrefen.Office
{
	/// <summary>
	/// Zur Steuerung von globalen Office 97-Einstellungen/Komponenten
	/// </summary>
	public class Office97 : ComponentBase, IFolderSupport, IRepairSupport, IOfficeCommon
	{
		#region Internal fields
		/// <summary>
		/// Cache behind Folders; null means not read yet or dropped by Folder_Changed or Reload.
		/// </summary>
		protected internal Folder[] _folders;
		/// <summary>
		/// Cache behind CommonSettings; null means not read yet or dropped by Officecommon_Changed
		/// or Reload.
		/// </summary>
		protected internal OfficeCommon _officecommon;
		#endregion

		#region Properties
		public virtual Folder[] Folders
		{
			get
			{
				// GetFolders traces exceptions and returns what it had collected, so a failed read
				// caches a short or empty array until the cache is dropped.
				if(_folders == null)
					_folders = GetFolders();

				return _folders;
			}
			protected internal set
			{
				_folders = value;
			}
		}
		/// <summary>
		/// Indicates if CTFMon is loaded.
		/// </summary>
		public virtual bool IsCTFMonEnabled
		{
			get
			{
				// Any non-null result for the process name counts as loaded.
				if (Processing.GetProcesses("ctfmon") != null)
					return true;
				else
					return false;
			}
		}
		/// <summary>
		/// Gets/sets common office settings
		/// </summary>
		public OfficeCommon CommonSettings
		{
			get
			{
				if(_officecommon == null)
				{
					// The instance is read once, and this object's handler is attached to each of
					// its change events. A change to any of these settings therefore drops the
					// cache, and the next access reads and subscribes a fresh instance.
					_officecommon = OfficeCommon.Read(this);
					_officecommon.ActiveXControlChanged += new EventHandler(this.Officecommon_Changed);
					_officecommon.AdaptiveMenuChanged += new EventHandler(this.Officecommon_Changed);
					_officecommon.AutoExpandMenusChanged += new EventHandler(this.Officecommon_Changed);
					_officecommon.DisableAllControlsWithoutNoticeChanged += new EventHandler(this.Officecommon_Changed);
					_officecommon.IsCTFMonActiveChanged += new EventHandler(this.Officecommon_Changed);
					_officecommon.LargeSymbolsChanged += new EventHandler(this.Officecommon_Changed);
					_officecommon.MenuAnimationChanged += new EventHandler(this.Officecommon_Changed);
					_officecommon.SecuredModeChanged += new EventHandler(this.Officecommon_Changed);
				}
		
				return _officecommon;
			}
		}
		#endregion

		#region Construction/destruction
		/// <summary>
		/// Major version 7 is rejected and 8 is accepted, and the product must be Office. The check
		/// runs before any loading event, so a rejected instance raises no events.
		/// </summary>
		public Office97() : base(OfficeProducts.Office, new RepairOptionsSupport(false, false, false))
		{
			// We prevent usage with unsupported Office-Versions
			if(this.Version.Major < 8 || this.VersionReader.Product != OfficeProducts.Office)
				throw new NotSupportedException(String.Format(strings.T90018, this.GetType().Name, OfficeProducts.Office, 8));
			
			
			this.OnComponentLoading(EventArgs.Empty);
			
			// GetFolders and RepairSimple build their subkeys from this path, so it must be set
			// before either of them runs.
			this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort;
			
			// Features are registered before OnComponentLoaded, so handlers of that event already
			// see them.
			this.SetSupportedProperties();
			
			this.OnComponentLoaded(EventArgs.Empty);
		}
		/// <summary>
		/// Same checks and setup as the parameterless constructor, but with a version reader
		/// supplied by the caller.
		/// </summary>
		public Office97(OfficeVersionReader versionReader) : base(versionReader, new RepairOptionsSupport(false, false, false))
		{
			// We prevent usage with unsupported Office-Versions
			if(this.Version.Major < 8 || this.VersionReader.Product != OfficeProducts.Office)
				throw new NotSupportedException(String.Format(strings.T90018, this.GetType().Name, OfficeProducts.Office, 8));

			this.OnComponentLoading(EventArgs.Empty);
			
			this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort;

			this.SetSupportedProperties();
			
			this.OnComponentLoaded(EventArgs.Empty);
		}
		/// <summary>
		/// Finalizer to clean memory
		/// </summary>
		~Office97()
		{
			// Here Dispose only forwards to the base class.
			this.Dispose();
		}
		#endregion
		
		#region IDisposable Members
		/// <inheritdoc/>
		public override void Dispose()
		{
			base.Dispose();
		}
		#endregion

		#region IReloadable Members
		/// <inheritdoc/>
		public override void Reload()
		{
			// Array.Clear nulls the elements of the cached array, so a caller still holding the
			// old array sees null entries afterwards.
			if(this._folders != null)
				Array.Clear(this._folders, 0, this._folders.Length);
			this._folders = null;
			
			this._officecommon = null;
			
			// The caches are cleared before base.Reload. The supported properties are applied
			// again afterwards, so they hold after whatever base.Reload changes.
			base.Reload();

			this.SetSupportedProperties();
		}
		#endregion
		#region ISupportedProperties Members
		/// <inheritdoc/>
		protected internal override void SetSupportedProperties()
		{
			// The seven flags are positional, and their meaning is defined by SupportedFeatures.
			// The two repair flags below advertise the all-settings and common-settings options
			// that RepairSimple handles.
			this.SetProperties(new SupportedFeatures(false, false, false,
			                                         true, false, true,
			                                         false));
			
			this.RepairSupport.OfficeCommonSettings = true;
			this.RepairSupport.OfficeAllSettings = true;
		}
		#endregion

		#region IRepairSupport Members
		/// <summary>
		/// Führt eine Reparatur der Office-Einstellungen durch
		/// </summary>
		/// <param name="options">Erforderlich. Gibt die Reparaturmethode an.</param>
		/// <returns>true, wenn keine Fehler auftraten, ansonsten false</returns>
		/// <remarks>Die Methode Repair unterstützt kein Undo (Rückgängigmachen).</remarks>
		public bool Repair(RepairOptions options)
		{
			return this.RepairSimple(options);
		}	
		#endregion
		
		
		#region Virtual methods
		/// <summary>
		/// Ermittelt die Office-Standardordner
		/// </summary>
		/// <returns>Ein Array vom Typ Folder</returns>
		protected virtual Folder[] GetFolders()
		{
			List<Folder> folders = new List<Folder>();
			
			Folder fold = null;
			object obj = null;

			// Both entries are built inside one try block; an exception while building the first
			// entry means the second is never added.
			try
			{
				// Dokumentvorlagen
				fold = new Folder();
				fold.Changed += new EventHandler(this.Folder_Changed);
				
				fold.MainKey = Registry.CurrentUser;
				fold.SubKey = RegistrySettingsPath + "\\FileNew\\LocalTemplates";
				fold.ValueName = null;
				fold.Title = strings.T10024;
				
				obj = RegFunctions.GetRegistryValue(fold.MainKey, fold.SubKey, fold.ValueName);
				
				// If Null set Values to default
				if(obj == null)
				{
					// Used only when the registry holds no value. The non-NT branch appends
					// "Vorlagen" without a separator, so it relies on Installpath ending in a
					// backslash.
					if(WinVer.IsNT)
					{
						obj = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Vorlagen";
					}
					else
					{
						obj = this.VersionReader.Installpath + "Vorlagen";
					}
				}
				
				fold.FolderPath = obj.ToString();
				
				folders.Add(fold);
      
				// Arbeitsgruppenvorlagen
				fold = new Folder();
				fold.Changed += new EventHandler(this.Folder_Changed);
				
				fold.MainKey = Registry.CurrentUser;
        fold.SubKey = RegistrySettingsPath + "\\FileNew\\SharedTemplates";
				fold.ValueName = null;
				fold.Title = strings.T10025;
				
				obj = RegFunctions.GetRegistryValue(fold.MainKey, fold.SubKey, fold.ValueName);
				
				if(obj == null)
				{
					// Shared templates have no default, so the folder gets an empty path.
					obj = string.Empty;
				}
				
				fold.FolderPath = obj.ToString();

				folders.Add(fold);
			}
			catch (Exception exc)
			{
				Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, exc);
			}
			
			return folders.ToArray();
		}
		#endregion
		
		#region Overidable methods
		/// <summary>
		/// Setzt alle Einstellungen der Office-Komponente auf die Standardwerte zurück
		/// </summary>
		/// <param name="options">Erforderlich. Gibt die Reparaturmethode an.</param>
		/// <returns>true, wenn keine Fehler auftraten, ansonsten false</returns>
		private bool RepairSimple(RepairOptions options)
		{
			// Null options throw before the try block, so the exception reaches the caller instead
			// of being traced.
			bool success = false;
			RegKeyList keylist = null;
			
			// We validate options
			if(options == null)
				throw new NullReferenceException(strings.T90003);
			
			try
			{
				
				// Wurde Alle Einstellungen markiert?
				if(options.OfficeAllSettings)
				{
					// OfficeAllSettings takes precedence: when both flags are set, the whole
					// settings tree is collected and the Common branch is never reached.
					keylist = RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath, true, true);
				}
				// Wurde Gemeinsame Einstellungen markiert?
				else if(options.OfficeCommonSettings)
				{
					keylist = RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath + "\\Common", true, true);
				}

				// Lösche Referenzen
				success = RegFunctions.DelRegistrySubKeys(keylist, true);
			}
			catch (Exception exc)
			{
				// Any failure while collecting or deleting is traced and reported as false.
				Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, exc);
				success = false;
			}
			finally
			{
				// The key list is disposed on both the success path and the failure path.
				if(keylist != null)
					keylist.Dispose();
				keylist = null;
			}

			return success;
		}
		#endregion

		#region Events implementation
		protected internal void Folder_Changed(object sender, EventArgs e)
		{
			// Dropping the cache makes the next Folders access rebuild every entry from the
			// registry.
			this._folders = null;
		}
		protected internal void Officecommon_Changed(object sender, EventArgs e)
		{
			// Dropping the cache makes the next CommonSettings access read and subscribe a fresh
			// instance.
			this._officecommon = null;
		}
		#endregion
	}
}
