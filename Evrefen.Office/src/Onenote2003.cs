using System;
using System.Collections.Generic;
using System.Linq;
using Evrefen.Office.Abstract;
using Evrefen.Office.Data;
using Microsoft.Win32;
using Evrefen.Common;

namespace Evrefen.Office
{
	/// <summary>
	/// Class implementing Office 2003 generic settings for OneNote.
	/// </summary>
	/// <remarks>
	/// The object isolates folder settings.
	/// </remarks>
	public class Onenote2003 : ComponentBase, IFolderSupport, IRepairWithInstallerSupport, IRepairSupport, IDisabledElementsSupport
	{
		#region [ Properties ]
		/// <summary>
		/// The folder cache is rebuilt on the next access after Reload or after any folder raises
		/// Changed.
		/// </summary>
		private Folder[] _folders = null;
		private DisabledElements _disabledelements = null;
		#endregion
		#region [ Public properties ]
		/// <summary>
		/// Gets list of installed folders.
		/// </summary>
		/// <exception cref="System.Exception">Inner exception description.</exception>
		public virtual Folder[] Folders
		{
			get
			{
				// Folders are built on first access; GetFolders reads four registry values.
				if (this._folders == null)
					this._folders = GetFolders();
				return this._folders;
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
		/// Initialize object support for Microsoft OneNote 2003 generic settings.
		/// </summary>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
        public Onenote2003() : base(OfficeProducts.OneNote, new RepairOptionsSupport(true, false, true)) 
		{
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.OneNote)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.OneNote), 11));
			
			OnComponentLoading(EventArgs.Empty);
			
			this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort + "\\Onenote";
		    SetSupportedProperties();
			
			OnComponentLoaded(EventArgs.Empty);
        }
		/// <summary>
		/// Initialize object support for Microsoft OneNote 2003 generic settings.
		/// </summary>
		/// <param name="versionReader">Version reader descriptor.</param>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public Onenote2003(OfficeVersionReader versionReader) : base(versionReader, new RepairOptionsSupport(true, false, true))
		{
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.OneNote)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.OneNote), 11));

			OnComponentLoading(EventArgs.Empty);

			this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort + "\\Onenote";
			SetSupportedProperties();

			OnComponentLoaded(EventArgs.Empty);
		}
		#endregion
		#region [ Destructor ]
		/// <summary>
		/// Destroy the object and frees all resources.
		/// </summary>
		~Onenote2003()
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
		/// <summary>
		/// Reload information about Microsoft OneNote and its settings
		/// </summary>
		public override void Reload()
		{
			// The elements are cleared before the reference is dropped, so any caller still
			// holding the old array sees only nulls.
			if (this._folders != null)
				Array.Clear(this._folders, 0, this._folders.Length);
			this._folders = null;
			this._disabledelements = null;

			base.Reload();
			SetSupportedProperties();
		}
		#endregion
		#region [ Protected/internal methods ]
		/// <summary>
		/// Sets the supported properties for this object
		/// </summary>
		protected internal override void SetSupportedProperties()
		{
			SetProperties(new SupportedFeatures(
				false, false, true, true, true, true, true)
				);
		}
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
				f = new Folder();
				f.Changed += new EventHandler(Folder_Changed);
				f.MainKey = Microsoft.Win32.Registry.CurrentUser;
				f.SubKey = RegistrySettingsPath + "\\Options\\Save";
				f.ValueName = "My Notebook path";
				f.Title = Evrefen.Office.strings.T10018;
				// The notebook path is rebuilt in three ways. A missing value becomes the Personal
				// folder plus T10022. A value without ":\\" is treated as relative to Personal, so
				// "Notes" becomes "<Personal>\Notes". A value that contains ":\\" is used as it
				// is.
				val = RegFunctions.GetRegistryValue(f.MainKey, f.SubKey, f.ValueName);

				if (val == null)
				{
					val = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + '\\' + Evrefen.Office.strings.T10022;
				}
				else
				{
					if (val.ToString().IndexOf(":\\") == -1)
						val = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + '\\' + val.ToString();
				}
				f.FolderPath = val.ToString();

				ret.Add(f);

				f = new Folder();
				f.Changed += new EventHandler(Folder_Changed);
				f.MainKey = Microsoft.Win32.Registry.CurrentUser;
				f.SubKey = RegistrySettingsPath + "\\Options\\Save";
				f.ValueName = "BackupFolderPath";
				f.Title = Evrefen.Office.strings.T10019;
				val = RegFunctions.GetRegistryValue(f.MainKey, f.SubKey, f.ValueName);

				if (val == null)
				{
					// The backup default is ApplicationData with T10023 appended directly, with no
					// separator added here.
					val = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + Evrefen.Office.strings.T10023;
				}
				f.FolderPath = val.ToString();

				ret.Add(f);

				f = new Folder();
				f.Changed += new EventHandler(Folder_Changed);
				f.MainKey = Microsoft.Win32.Registry.CurrentUser;
				f.SubKey = RegistrySettingsPath + "\\General";
				f.ValueName = "Last Current Folder";
				f.Title = Evrefen.Office.strings.T10020;
				val = RegFunctions.GetRegistryValue(f.MainKey, f.SubKey, f.ValueName);

				if (val == null)
				{
					// The last-used and save-as folders fall back to the same default as the
					// notebook path, but a stored value is never made absolute.
					val = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\" + Evrefen.Office.strings.T10022;
				}
				f.FolderPath = val.ToString();

				ret.Add(f);

				f = new Folder();
				f.Changed += new EventHandler(Folder_Changed);
				f.MainKey = Microsoft.Win32.Registry.CurrentUser;
				f.SubKey = RegistrySettingsPath + "\\General";
				f.ValueName = "Last SaveAs Folder";
				f.Title = Evrefen.Office.strings.T10021;
				val = RegFunctions.GetRegistryValue(f.MainKey, f.SubKey, f.ValueName);

				if (val == null)
				{
					val = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\" + Evrefen.Office.strings.T10022;
				}
				f.FolderPath = val.ToString();

				ret.Add(f);
			}

			catch (System.Exception ex)
			{
				// On failure the folders gathered so far are still returned, so the array can hold
				// fewer than four entries.
				Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
			}

			return ret.ToArray();

		}
		/// <summary>
		/// Repairs Microsoft Office with office setup program.
		/// </summary>
		/// <param name="delUserSettings">If true deletes user specific registry settings. </param>
		/// <exception cref="System.NotSupportedException">Cannot repair because installer instance info is null.</exception>
		/// <exception cref="System.Exception">Inner exception description.</exception>
		public bool RepairWithInstaller(bool delUserSettings)
		{
			return Evrefen.Office.Helper.RepairWithInstaller.Start(this, delUserSettings);
		}
		/// <summary>Repairs option settings. </summary>
		/// <param name="options">The options to repair. </param>
		/// <exception cref="System.NotSupportedException">Cannot repair because installer instance info is null.</exception>
		/// <exception cref="System.Exception">Inner exception description.</exception>
		public virtual bool Repair(RepairOptions options)
		{
			return RepairSimple(options);
		}
		#endregion
		#region [ Private methods ]
		/// <summary>
		/// Resets MS Office to factory settings.
		/// </summary>
		/// <exception cref="System.NullReferenceException">Repair settings do not provided.</exception>
		private bool RepairSimple(RepairOptions options)
		{
			bool ret = false;

			Evrefen.Common.RegistryLib.RegKeyList keys = null;

			if (options == null)
				throw new System.NullReferenceException(strings.T90003);

			try
			{
				// FactorySettings takes precedence. Options alone deletes only the "\\Options"
				// subtree.
				if (options.FactorySettings)
					keys = RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath, true, true, null);
				else if (options.Options)
					keys = RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath + "\\Options", true, true, null);

				// This runs even when neither option is set, in which case keys is still null.
				ret = RegFunctions.DelRegistrySubKeys(keys, true);
			}

			catch (System.Exception ex)
			{
				Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
				ret = false;
			}

			finally
			{
				if (keys != null) keys.Dispose();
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
		/// Any folder change invalidates the whole cache, so all four paths are reread on the next
		/// access.
		/// </summary>
		protected internal void Folder_Changed(object sender, EventArgs e)
		{
			this._folders = null;
		}
		#endregion
    }
}
