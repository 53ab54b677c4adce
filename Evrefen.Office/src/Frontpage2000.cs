/*
 * Manages one user's settings for a single Office product at major version 9 or later, deriving
 * directly from ComponentBase. It works with two registry roots: a fixed product key holding
 * Explorer and Editor settings, and a version-dependent key under the Office path. Folders,
 * add-ins, disabled elements and security settings are each built on first property read and kept
 * in a field. Reload and the change handlers set these fields back to null so they are rebuilt.
 * Repair deletes the registry subtrees chosen in RepairOptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;

using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Office.Abstract;
using Evrefen.Office.Data;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Office
{
	/// <summary>
	/// Represents the methods and properties necessary to manipulate Microsoft Frontpage.
	/// </summary>
	/// <seealso cref="Evrefen.Office.Access2003"/><br/>
	/// <seealso cref="Evrefen.Office.Data.OfficeVersionReader"/><br/>
	/// <seealso cref="Evrefen.Office.Excel2003"/><br/>
	/// <seealso cref="Evrefen.Office.ExchangeServer2003"/><br/>
	/// <seealso cref="Evrefen.Office.Excel2003"/><br/>
	/// <seealso cref="Evrefen.Office.Frontpage2003"/><br/>
	/// <seealso cref="Evrefen.Office.IOfficeComponent"/><br/>
	/// <seealso cref="Evrefen.Office.Office2003"/><br/>
	/// <seealso cref="Evrefen.Office.Outlook2003"/><br/>
	/// <seealso cref="Evrefen.Office.Powerpoint2003"/><br/>
	/// <seealso cref="Evrefen.Office.Project2003"/><br/>
	/// <seealso cref="Evrefen.Office.Visio2003"/><br/>
	/// <seealso cref="Evrefen.Office.Word2003"/>
	public class Frontpage2000 : ComponentBase, Evrefen.Office.IAddinSupport, Evrefen.Office.IFolderSupport, 
		Evrefen.Office.IRepairWithInstallerSupport, Evrefen.Office.IRepairSupport, 
		Evrefen.Office.IDisabledElementsSupport, Evrefen.Office.ISecuritySupport
	{
		#region private members

		#region IFolderSupport

		/// <summary>
		/// Cached folder list. Reload and Folder_Changed set it to null.
		/// </summary>
		private Evrefen.Office.Data.Folder[] _folders;

		#endregion
		#region IAddinSupport

		/// <summary>
		/// Cached COM add-in list. Reload and Addin_Changed set it to null.
		/// </summary>
		private Evrefen.Office.Data.Addin[] _addins;

		#endregion
		#region IDisabledElementsSupport
		
		/// <summary>
		/// Created on first read of DisabledItems and set to null by Reload.
		/// </summary>
		private Evrefen.Office.Data.DisabledElements _disabledelements;

		#endregion
		#region ISecuritySupport

		/// <summary>
		/// Cached security settings. Reload and _security_Changed set it to null.
		/// </summary>
		private Security _security;

		#endregion
		/// <summary>
		/// Version-dependent settings key. Only a factory-settings repair uses it, together with
		/// RegistrySettingsPath.
		/// </summary>
		private string _registrySettingsPath2;

		#endregion

		#region public members

		#region IAddinSupport

		public Evrefen.Office.Data.Addin[] Addins		
		{
			get 
			{
				// GetAddins does not catch errors itself, so an exception from the COM scan
				// reaches the caller, and nothing is cached.
				if (_addins == null)
					_addins = GetAddins();
				return _addins; 
			}
		}

		#endregion

		#region IFolderSupport

		public Evrefen.Office.Data.Folder[] Folders
		{
			get 
			{
				if (_folders == null)
					_folders = GetFolders();
				return _folders; 
			}
		}

		#endregion

		#region IDisabledElementsSupport

		public Evrefen.Office.Data.DisabledElements DisabledItems
		{
			get 
			{ 
				// Built from this component directly, with no separate read or error handling
				// here.
				if (_disabledelements == null)
					_disabledelements = new Evrefen.Office.Data.DisabledElements(this);
				return _disabledelements;
			}
		}

		#endregion

		#region ISecuritySupport

		public virtual Evrefen.Office.Data.Security Security
		{
			get 
			{
				{
				// If reading fails, GetSecurity returns null without caching, so the next read
				// retries.
				if (_security == null)
					_security = GetSecurity();
				return (_security);
				}
			}
		}

		#endregion

		#endregion

		#region public methods

		#region .ctor
			
		/// <summary>
		/// Constructor of the class.
		/// </summary>
		public Frontpage2000() : base(OfficeProducts.Frontpage, new RepairOptionsSupport(true, false, false))
		{
			// A major version below 9, or a reader for another product, throws before any event is
			// raised. A failed construction therefore raises neither the loading nor the loaded
			// event.
			if (Version.Major < 9 || VersionReader.Product != OfficeProducts.Frontpage)
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, 
					Enum.GetName(typeof(OfficeProducts), OfficeProducts.Frontpage), 
					9));

			OnComponentLoading(EventArgs.Empty);

			// Replaces the base settings path with a product key that has no version. The second
			// path combines OFFICEREGPATH, the reader's short version and the product name, so it
			// changes with each installed version.
			this.RegistrySettingsPath = @"Software\Microsoft\Frontpage";		// unterschiedliche Pfade
			_registrySettingsPath2 = OFFICEREGPATH + VersionReader.Versionshort + @"\Frontpage";	// unterschiedliche Pfade
			// The feature flags are set only after both paths exist, and the loaded event fires
			// last.
			SetSupportedProperties();

			OnComponentLoaded(EventArgs.Empty);
		}

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="versionReader">Specify an user defined version reader.</param>
		public Frontpage2000(OfficeVersionReader versionReader) : base(versionReader, new RepairOptionsSupport(true, false, false))
		{
			if (Version.Major < 9 || VersionReader.Product != OfficeProducts.Frontpage)
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, 
					Enum.GetName(typeof(OfficeProducts), OfficeProducts.Frontpage), 
					9));

			OnComponentLoading(EventArgs.Empty);

			this.RegistrySettingsPath = @"Software\Microsoft\Frontpage";		// unterschiedliche Pfade
			_registrySettingsPath2 = OFFICEREGPATH + VersionReader.Versionshort + @"\Frontpage";	// unterschiedliche Pfade
			SetSupportedProperties();

			OnComponentLoaded(EventArgs.Empty);
		}

		/// <summary>
		/// Destructor of the class.
		/// </summary>
		~Frontpage2000()
		{	
			Reload();
			Dispose();
		}

		#region IDisposable

		/// <summary>
		/// Clean up object.
		/// </summary>
		public override void Dispose()
		{
			// Drops all four caches and re-registers the features before the base class releases
			// its own state.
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
		protected virtual Evrefen.Office.Data.Folder[] GetFolders()
		{
			List<Evrefen.Office.Data.Folder> folders = new List<Folder>();
			Evrefen.Office.Data.Folder folder;
			object value;
			
			try 
			{
				// The first folder is the default web folder, read from the value DefaultWebName
				// under Explorer\Settings. A change to it clears the folder cache.
				folder = new Folder();
				folder.Changed += new EventHandler(this.Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\Explorer\Settings";
				folder.ValueName = "DefaultWebName";
				folder.Title = strings.T10016;
				value = RegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
				if (value == null)
				{
					// Compares case-insensitively on the two-letter language. A thread culture of
					// de-DE or de-AT gives the German folder name under Personal, and any other
					// culture gives the English one.
					if (string.Compare(Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName, "de", true) == 0)
						value = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Meine Websites";
					else
						value = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\My Websites";
				}
				folder.FolderPath = value.ToString();
				folders.Add(folder);

				folder = new Folder();
				folder.Changed += new EventHandler(this.Folder_Changed);
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = RegistrySettingsPath + @"\Editor\ASP.Net";
				// Reads with a null value name. If nothing comes back, the path is an empty string
				// rather than a default folder.
				folder.ValueName = null;
				folder.Title = strings.T10017;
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

		#region IAddinSupport

		/// <summary>
		/// Determine all installed Add-Ins.
		/// </summary>
		/// <returns>Field of <see cref="Evrefen.Office.Data.Addin">Add-Ins</see>.</returns>
		protected virtual Evrefen.Office.Data.Addin[] GetAddins()
		{
			// Only COM add-ins are listed here. No add-in folder is scanned.
			string registrySubKeyCOM = @"Software\Microsoft\Office\Frontpage\Addins";

			return this.GetCOMAddins(registrySubKeyCOM, new EventHandler(this.Addin_Changed));
		}

		#endregion

		#endregion

		#region Reload Methods

		public override void Reload()
		{
			// Clears the array entries before dropping each cache, so holders of the old arrays
			// see null entries.
			if (_addins != null)
				Array.Clear(_addins, 0, _addins.Length);
			_addins = null;
			if (_folders != null)	
				Array.Clear(_folders, 0, _folders.Length);
			_folders = null;
			_disabledelements = null;
			_security = null;

			// The flags are set again after the base reload so that this class's values remain in
			// effect.
			base.Reload();
			SetSupportedProperties();
		}
		#endregion

		#region internals

		/// <summary>
		/// Set supported properties.
		/// </summary>
		protected internal override void SetSupportedProperties()
		{
			// Unlike the other product classes, this does not call the base method first. It then
			// enables the editor and explorer repair options on top of the options passed to the
			// constructor.
			SetProperties(new SupportedFeatures(true, false, true, true, true, true, true));

            this.RepairSupport.FrontpageEditor = true;
			this.RepairSupport.FrontpageExplorer = true;
		}

		#endregion

		#region Repair methods

		public bool Repair(RepairOptions options)
		{
			// Passes straight through to RepairSimple, including any exception for null options.
			return RepairSimple(options); 
		}

		#region IRepairWithInstallerSupport

		public bool RepairWithInstaller(bool delUserSettings)
		{
			if (Version.Major == 8)
				throw new NotSupportedException(string.Format(strings.T90002, VersionReader.AppName));
			return Evrefen.Office.Helper.RepairWithInstaller.Start(this, delUserSettings); 
		}
		#endregion

		/// <summary>
		/// Simple call to delete the specified options.
		/// </summary>
		/// <param name="options">Repair options according to <see cref="Evrefen.Office.Data.RepairOptions"/> class.</param>
		/// <returns>For <b>true</b> rpair functions have deleted all requested settings. <b>false</b> to indicate that the action was canceled by the user.</returns>
		private bool RepairSimple(RepairOptions options)
		{
			bool success = false;
			RegKeyList regKeys = null;

			// This check is outside the try block, so a null argument reaches the caller instead
			// of being traced.
			if (options == null)
				throw new NullReferenceException (strings.T90003);

			try 
			{
				// A factory-settings repair collects everything under both registry roots.
				// Otherwise the Explorer subtree, the Editor subtree or both are collected, and
				// the Editor keys are appended if the Explorer list already exists.
				if (options.FactorySettings)
				{
					regKeys = RegFunctions.GetRegistryValues(Registry.CurrentUser, 
						RegistrySettingsPath, 
						true, true);
					regKeys.AddRange(RegFunctions.GetRegistryValues(Registry.CurrentUser, 
						_registrySettingsPath2, 
						true, true));
				}
				else
				{
					if (options.FrontpageExplorer)
						regKeys = RegFunctions.GetRegistryValues(Registry.CurrentUser, 
							RegistrySettingsPath + @"\Explorer", 
							true, true);

					if (options.FrontpageEditor)
					{
						if (regKeys == null)
							regKeys = RegFunctions.GetRegistryValues(Registry.CurrentUser, 
								RegistrySettingsPath + @"\Editor", 
								true, true);
						else
							regKeys.AddRange(RegFunctions.GetRegistryValues(Registry.CurrentUser, 
								RegistrySettingsPath + @"\Editor", 
								true, true));
					}
				}
				// The deletion result is the return value. Any exception is traced and gives
				// false, and finally disposes the key list on every path.
				return RegFunctions.DelRegistrySubKeys(regKeys, true);
			}
			catch (Exception ex) 
			{  
				Trace.WriteLine(null, TraceLevel.Error, ex);
				success = false;
			}
			finally 
			{
				if (regKeys != null)
					regKeys.Dispose();
				regKeys = null;
			}

			return success;
		}
		#endregion

		#region ISecuritySupport

		/// <summary>
		/// Read or load security settings.
		/// </summary>
		/// <returns>Returns <see cref="Evrefen.Office.Data.Security">security</see>.</returns>
		protected virtual Evrefen.Office.Data.Security GetSecurity()
		{
			try 
			{
				// Saved is hooked so that a saved change drops the cache. All four support levels
				// are enabled.
				_security = Evrefen.Office.Data.Security.Read(this);
				_security.Saved += new EventHandler(this._security_Changed);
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
		#region EventHandlers

		private void _security_Changed(object sender, EventArgs e)
		{
			// Only drops the cache. Unlike Access2000, the feature flags are not reset here.
			_security = null;
		}
		#endregion

		#region internal members

		/// <summary>
		/// Command when <see cref="Evrefen.Office.Data.Addin">Addins</see> changed. 
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments.</param>
		protected internal void Addin_Changed(object sender, EventArgs e)
		{
			// The next Addins read scans the COM add-ins again.
			_addins = null;
		}
		
		/// <summary>
		/// Command when <see cref="Evrefen.Office.Data.Folder">Folders</see> changed. 
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments.</param>
		protected internal void Folder_Changed(object sender, EventArgs e)
		{
			// The next Folders read rebuilds both folder entries from the registry.
			_folders = null;
		}

		#endregion
		#endregion
	}
}
