/*
 * Describes an installed PowerPoint of major version 9 or later and exposes its add-ins, default
 * folders and security settings. Each is read from the registry and file system on first access
 * and cached in a field. Handlers attached to the created Addin, Folder and Security objects set
 * the matching cache to null, so the next property read builds it again. Reload drops every cache,
 * lets the base class reload and reapplies the feature flags. Dispose and the finalizer both go
 * through Reload.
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
	/// Summary description for PowerPoint2000.
	/// </summary>
	public class PowerPoint2000 : PowerPoint97, ISecuritySupport, IRepairWithInstallerSupport, IRepairSupport
	{
		#region Fields

		/// <summary>
		/// A null cache field means "read again": the change handlers and Reload reset these fields
		/// to null, and the property getters refill them.
		/// </summary>
		private Addin[] _addins;
		private Folder[] _folders;
		private Security _security;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="PowerPoint2000"/> class.
		/// </summary>
		public PowerPoint2000()
        {
			// Refuses a version reader whose major version is below 9 or whose product is not
			// PowerPoint. The message is formatted with the concrete type name, the product name
			// and the minimum version 9.
			if (base.Version.Major < 9 || base.VersionReader.Product != OfficeProducts.Powerpoint)
				throw new NotSupportedException(String.Format(strings.T90018, GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Powerpoint), 9));

			SetSupportedProperties();
        }

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="PowerPoint2000"/> class.
		/// </summary>
		public PowerPoint2000(OfficeVersionReader versionReader)
            : base(versionReader)
        {
			// These are the same checks as the parameterless constructor, made on the reader that
			// was passed to the base constructor.
			if (base.Version.Major < 9 || base.VersionReader.Product != OfficeProducts.Powerpoint)
				throw new NotSupportedException(String.Format(strings.T90018, GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Powerpoint), 9));

			SetSupportedProperties();
		}
		/// <summary>
		/// Releases unmanaged resources and performs other cleanup operations before the
		/// <see cref="PowerPoint2000"/> is reclaimed by garbage collection.
		/// </summary>
		~PowerPoint2000()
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
			get
			{
				// The result stays cached until Addin_Changed or Reload clears it.
				if (_addins == null)
					_addins = GetAddins();
				return _addins;
			}
		}
		#endregion

		#region IFolderSupport Member

		/// <summary>
		/// Gets the folders.
		/// </summary>
		/// <value>The folders.</value>
		public override Folder[] Folders
        {
			get
			{
				if (_folders == null)
					_folders = GetFolders();
				return _folders;
			}
		}
		#endregion

		#region ISecuritySupport Member

		/// <summary>
		/// Gets the security.
		/// </summary>
		/// <value>The security.</value>
		public virtual Security Security
		{
			get
			{
				// If Security.Read throws, GetSecurity returns null, so this property yields null
				// and tries again on the next read.
				if (_security == null)
					_security = GetSecurity();
				return _security;
			}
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
            // Array.Clear nulls the elements of the old array, so a caller still holding an array
            // returned earlier sees null entries after a reload.
            if (_addins != null)
				Array.Clear(_addins, 0, _addins.Length);
			_addins = null;
			if (_folders != null)
				Array.Clear(_folders, 0, _folders.Length);
			_folders = null;
			_security = null;

			base.Reload();

			// The feature flags are applied again after the base reload.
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

		#region IAddinSupport Member

		/// <summary>
		/// Gets the addins.
		/// </summary>
		/// <returns></returns>
		protected override Addin[] GetAddins()
        {
			List<Addin> retAddins = new List<Addin>();
			string subKey = null;

			try
			{
				// Inherited add-ins come first, then the COM add-ins listed under the PowerPoint
				// Addins subkey; only the COM add-ins get the Addin_Changed handler.
				retAddins.AddRange(base.GetAddins());
				subKey = @"Software\Microsoft\Office\Powerpoint\Addins";
				retAddins.AddRange(GetCOMAddins(subKey, new EventHandler(Addin_Changed)));
			}
			catch (Exception ex)
			{
				// Add-ins gathered before the exception are still returned; if the base call
				// throws, the array is empty.
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}

			return retAddins.ToArray();
		}
		#endregion

		#region IFolderSupport Member

		/// <summary>
		/// Gets the folders.
		/// </summary>
		/// <returns></returns>
		protected override Folder[] GetFolders()
        {
			// Builds four folder entries, each naming the RecentFolderList registry value that
			// holds its path and a default used when that value is missing.
			List<Folder> retFolders = new List<Folder>();
			Folder folder = null;
			object value = null;
			string dir = null;
			try
			{
				folder = new Folder();
				folder.Changed += new EventHandler(Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\RecentFolderList";
				folder.ValueName = "Default";
				folder.Title = strings.T10012;
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
				if (value == null) value = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				folder.FolderPath = value.ToString();
				retFolders.Add(folder);
				
				folder = new Folder();
				folder.Changed += new EventHandler(Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\RecentFolderList";
				folder.ValueName = "TemplateDir";
				folder.Title = strings.T10013;
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
				// Default template folder: take the install path, drop one trailing backslash, cut
				// off the last folder and append Templates\Presentation Designs. For example,
				// C:\Apps\Suite\Bin\ becomes C:\Apps\Suite\Bin, then C:\Apps\Suite, then
				// C:\Apps\Suite\Templates\Presentation Designs.
				if (value == null)
				{
					dir = VersionReader.Installpath;
					if (dir.EndsWith(@"\")) dir = dir.Remove(dir.Length - 1);
					dir = dir.Substring(0, dir.LastIndexOf(@"\"));
					value = dir + @"\Templates\Presentation Designs";
				}
				folder.FolderPath = value.ToString();
				retFolders.Add(folder);

				folder = new Folder();
				folder.Changed += new EventHandler(Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\RecentFolderList";
				folder.ValueName = "ACOtherCurrentDir";
				folder.Title = strings.T10014;
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
				if (value == null)
					value = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Templates");
				// This check also applies to a path read from the registry, so a stored folder
				// that does not exist is replaced by the Vorlagen folder under application data,
				// without checking that folder.
				if (!Directory.Exists(value.ToString()))
					value = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Vorlagen");
				folder.FolderPath = value.ToString();
				retFolders.Add(folder);

				folder = new Folder();
				folder.Changed += new EventHandler(Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\RecentFolderList";
				folder.ValueName = "PictureDir";
				folder.Title = strings.T10015;
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
				if (value == null) value = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
				folder.FolderPath = value.ToString();
				retFolders.Add(folder);
			}
			catch (Exception ex)
			{
				// Folders created before the exception stay in the list, so the array may hold
				// fewer than four entries.
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}

			return retFolders.ToArray();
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

			return Helper.RepairWithInstaller.Start(this, delUserSettings);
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
				// The Saved handler drops this cache once settings are saved. If Read throws,
				// _security keeps its previous value, which is null when called from the Security
				// getter.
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
		/// <summary>
		/// Any one folder changing discards the whole list; all four entries are rebuilt on the
		/// next Folders read.
		/// </summary>
		protected internal void Folder_Changed(object sender, EventArgs e)
        {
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
