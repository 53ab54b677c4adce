/*
 * Describes an installed Word of major version 9 or later and exposes its add-ins, seven default
 * folders and security settings. Each is read lazily through a ?? getter and cached in a field.
 * Change handlers on the created objects set the matching cache to null, so the next read rebuilds
 * it. Reload clears all caches, reloads the base class and reapplies the feature flags. Dispose
 * and the finalizer both route through Reload.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.IO;
using TraceLevel = System.Diagnostics.TraceLevel;

using Evrefen.Common;
using Evrefen.Office.Data;
using Evrefen.Office.Helper;

namespace Evrefen.Office
{
	/// <summary>
	/// Summary description for Word2000.
	/// </summary>
	public class Word2000 : Word97, ISecuritySupport, IRepairWithInstallerSupport, IRepairSupport
	{
		#region Fields

		/// <summary>
		/// A null field means the data is read again on next access; Reload and the change handlers
		/// reset these fields to null.
		/// </summary>
		private Folder[] _folders;
		private Addin[] _addins;
		private Security _security;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="Word2000"/> class.
		/// </summary>
		public Word2000()
        {
			// Refuses a version reader whose major version is below 9 or whose product is not
			// Word. The message carries the type name, the product name and the minimum version 9.
			if (base.Version.Major < 9 || base.VersionReader.Product != OfficeProducts.Word)
				throw new NotSupportedException(String.Format(strings.T90018, GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Word), 9));

			SetSupportedProperties();
        }

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="Word2000"/> class.
		/// </summary>
		public Word2000(OfficeVersionReader versionReader)
            : base(versionReader)
        {
			// These are the same checks, applied to the reader handed to the base constructor.
			if (base.Version.Major < 9 || base.VersionReader.Product != OfficeProducts.Word)
				throw new NotSupportedException(String.Format(strings.T90018, GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Word), 9));

			SetSupportedProperties();
		}
		/// <summary>
		/// Releases unmanaged resources and performs other cleanup operations before the
		/// <see cref="Word2000"/> is reclaimed by garbage collection.
		/// </summary>
		~Word2000()
        {
            Dispose();
        }

        #endregion

        #region Properties

        #region IAddinSupport Member

        /// <summary>
		/// Gets the addins.
		/// </summary>
		/// <value>The addins.</value>
		public override Addin[] Addins
        {
			get { return _addins ?? (_addins = GetAddins()); }
		}
		#endregion

		#region IFolderSupport Member

		/// <summary>
		/// Gets the folders.
		/// </summary>
		/// <value>The folders.</value>
		public override Folder[] Folders
        {
			get { return _folders ?? (_folders = GetFolders()); }
		}
		#endregion

		#region ISecuritySupport Member

		/// <summary>
		/// Gets the security.
		/// </summary>
		/// <value>The security.</value>
		public virtual Security Security
		{
			// When GetSecurity fails it returns null, so nothing is cached and the next read calls
			// it again.
			get { return _security ?? (_security = GetSecurity()); }
		}
		#endregion

		#endregion

		#region Methods

		#region Public

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		
		public override void Dispose()
        {
            Reload();
            base.Dispose();
        }

        /// <summary>
        /// Reloads this instance.
        /// </summary>
        public override void Reload()
        {
            // Array.Clear empties the old arrays in place, so a caller still holding an earlier
            // Addins or Folders array sees null entries.
            if (_addins != null)
				Array.Clear(_addins, 0, _addins.Length);
			_addins = null;
			if (_folders != null)
				Array.Clear(_folders, 0, _folders.Length);
			_folders = null;
			_security = null;

			// Caches are dropped before the base reload, and the flags are set again afterwards.
			base.Reload();

			SetSupportedProperties();
		}

		#region ISupportsOfficeFeature Member

		/// <summary>
		/// Sets the supported properties.
		/// </summary>
		protected internal override void SetSupportedProperties()
        {
			base.SetSupportedProperties();

			SetProperties(new SupportedFeatures(true, true, true, true, true, true, false));
		}
		#endregion

		#region IFolderSupport Member

		/// <summary>
		/// Gets the folders.
		/// </summary>
		/// <returns></returns>
		protected override Folder[] GetFolders()
        {
			// Every entry records the registry key and value name its path comes from, and gets
			// Folder_Changed, so a change to any folder discards the whole list.
			List<Folder> retFolders = new List<Folder>();

			try
			{
				Folder folder = new Folder();
				folder.Changed += new EventHandler(Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				// The template folders are read from the Common\General key built from
				// OFFICEREGPATH and the reader's short version, not from Word's own settings path.
				folder.SubKey = OFFICEREGPATH + VersionReader.Versionshort + @"\Common\General";
				folder.ValueName = "UserTemplates";
				folder.Title = strings.T10000;
				object value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
				// On NT systems the default is Microsoft\Templates under application data, or
				// Microsoft\Vorlagen when Templates does not exist. Elsewhere it is
				// Office\Vorlagen under the install path. A path found in the registry is used as
				// is.
				if (value == null)
				{
					if (WinVer.IsNT)
					{
						value = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Templates");
						if (!Directory.Exists(value.ToString()))
							value = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Vorlagen");
					}
					else
						value = Path.Combine(VersionReader.Installpath, @"Office\Vorlagen");
				}
				folder.FolderPath = value.ToString();
				retFolders.Add(folder);

				folder = new Folder();
				folder.Changed += new EventHandler(Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = OFFICEREGPATH + VersionReader.Versionshort + @"\Common\General";
				folder.ValueName = "SharedTemplates";
				folder.Title = strings.T10001;
				// With no SharedTemplates value the folder path is an empty string, not a default
				// folder.
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName) ?? string.Empty;
				folder.FolderPath = value.ToString();
				retFolders.Add(folder);

				folder = new Folder();
				folder.Changed += new EventHandler(Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\Options";
				folder.ValueName = "DOC-PATH";
				folder.Title = strings.T10002;
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName) ?? Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				folder.FolderPath = value.ToString();
				retFolders.Add(folder);

				folder = new Folder();
				folder.Changed += new EventHandler(Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\Options";
				folder.ValueName = "STARTUP-PATH";
				folder.Title = strings.T10003;
				object value1 = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
				if (value1 == null)
				{
					// The non-NT default adds no separator, so it names a Startup subfolder only
					// when Installpath ends with a backslash: C:\Apps\Word\ gives
					// C:\Apps\Word\Startup.
					if (WinVer.IsNT)
						value1 = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Word\Startup";
					else
						value1 = VersionReader.Installpath + "Startup";
				}
				value = value1;
				folder.FolderPath = value.ToString();
				retFolders.Add(folder);

				folder = new Folder();
				folder.Changed += new EventHandler(Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\Options";
				folder.ValueName = "TOOLS-PATH";
				folder.Title = strings.T10004;
				// Missing TOOLS-PATH falls back to the install path itself.
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName) ?? VersionReader.Installpath;
				folder.FolderPath = value.ToString();
				retFolders.Add(folder);

				folder = new Folder();
				folder.Changed += new EventHandler(Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\Options";
				folder.ValueName = "AUTOSAVE-PATH";
				folder.Title = strings.T10005;
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
				// On systems that are not NT-based the AutoSave default is an empty string.
				if (value == null)
					value = WinVer.IsNT ? Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Word" : string.Empty;
				folder.FolderPath = value.ToString();
				retFolders.Add(folder);

				folder = new Folder();
				folder.Changed += new EventHandler(Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\Options";
				folder.ValueName = "PICTURE-PATH";
				folder.Title = strings.T10006;
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName) ?? Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
				folder.FolderPath = value.ToString();
				retFolders.Add(folder);
			}
			catch (Exception ex)
			{
				// Entries built before the exception are kept, so the array may hold fewer than
				// seven folders.
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}

			return retFolders.ToArray();
		}
		#endregion

		#region IAddinSupport Member

		/// <summary>
		/// Gets the addins.
		/// </summary>
		/// <returns></returns>
		protected override Addin[] GetAddins()
        {
			List<Addin> retAddins = new List<Addin>();

			try
			{
				// Add-ins are appended in a fixed order: the Startup folder under the install
				// path, the Startup folder under the user's application data, then COM add-ins
				// from the Word Addins subkey.
				string dir = VersionReader.Installpath + "Startup";

				retAddins.AddRange(base.GetAddins(dir));
				
				dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Word\Startup";
				retAddins.AddRange(base.GetAddins(dir));

				string subKey = @"Software\Microsoft\Office\Word\Addins";

				// Only the COM add-ins are given Addin_Changed, so a change to them clears the
				// cache.
				retAddins.AddRange(GetCOMAddins(subKey, new EventHandler(Addin_Changed)));
			}
			catch (Exception ex)
			{
				// Whatever was gathered before the failure is returned.
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}

			return retAddins.ToArray();
		}
		#endregion

		#region ISecuritySupport Member

		/// <summary>
		/// Gets the security.
		/// </summary>
		/// <returns></returns>
		protected virtual Security GetSecurity()
        {
			try
			{
				// Saving the settings raises Saved, which clears the cache. Besides the high,
				// middle and low levels, Word also enables the option for not trusting installed
				// files.
				_security = Security.Read(this);
				_security.Saved += new EventHandler(Security_Changed);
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
		#endregion

		#region IRepairWithInstaller Member

		/// <summary>
		/// Repairs the with installer.
		/// </summary>
		/// <param name="delUserSettings">if set to <c>true</c> [del user settings].</param>
		/// <returns></returns>
		public bool RepairWithInstaller(bool delUserSettings)
        {
			if (Version.Major == 8)
				throw new NotSupportedException(String.Format(strings.T90002, VersionReader.AppName));

			// Major version 8 is refused first; other versions go to the installer repair helper.
			return Helper.RepairWithInstaller.Start(this, delUserSettings);
		}
		#endregion

		#endregion

		#region Internal Member

		#region Data

		#region Addin
		protected internal void Addin_Changed(object sender, EventArgs e)
        {
			_addins = null;
		}
		#endregion

		#region Folders
		protected internal void Folder_Changed(object sender, EventArgs e)
        {
			// The next Folders read calls GetFolders again and builds all seven entries anew.
			_folders = null;
		}
		#endregion

		#region Security
		protected internal void Security_Changed(object sender, EventArgs e)
        {
			_security = null;
			// The settings are read again, and the later versions set their security options on them.
			SetSupportedProperties();
		}
		#endregion

		#endregion

		#endregion

		#endregion
	}
}
