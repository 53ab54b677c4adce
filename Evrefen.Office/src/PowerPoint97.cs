/*
 * Controls PowerPoint settings for version 8 or later, stored under the PowerPoint subkey of the
 * version's registry path. Add-ins and folders are read on first access and cached. Change events
 * from the built objects drop the matching cache, and Reload and Dispose drop both caches. Add-ins
 * come from the subkeys of the Addins key and their path and autoload values. Folders come from
 * fixed subkeys, with user-profile or install-path defaults when a value is missing. Repair
 * deletes either the whole settings tree or only the Options key.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32;

using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Office.Abstract;
using Evrefen.Office.Data;



namespace Evrefen.Office
{
	/// <summary>
	/// Zur Steuerung von PowerPoint 97-Einstellungen
	/// </summary>
	public class PowerPoint97 : ComponentBase, IAddinSupport, IFolderSupport, IRepairSupport
	{
		#region Internal fields
		/// <summary>
		/// Cache behind Addins; null means not read yet or dropped by addi_Changed or Reload.
		/// </summary>
		private Addin[] _addins;
		/// <summary>
		/// Cache behind Folders; null means not read yet or dropped by fol_Changed or Reload.
		/// </summary>
		private Folder[] _folders;
		#endregion

		#region Properties
		/// <inheritdoc/>
		public virtual Addin[] Addins
		{
			get
			{
				// GetAddins traces exceptions, so a failed read caches a partial or empty array
				// until the cache is dropped.
				if(this._addins == null)
					this._addins = GetAddins();

				return this._addins;
			}
		}
		/// <inheritdoc/>
		public virtual Folder[] Folders
		{
			get
			{
				if(this._folders == null)
					this._folders = this.GetFolders();
				
				return this._folders;
			}
		}
		#endregion
		
		#region Construction/destruction
		public PowerPoint97() : base(OfficeProducts.Powerpoint, new RepairOptionsSupport(true, false, true))
		{
			// We prevent usage with unsupported Office-Versions
			if(this.Version.Major < 8 || this.VersionReader.Product != OfficeProducts.Powerpoint)
				throw new NotSupportedException(String.Format(strings.T90018, this.GetType().Name, OfficeProducts.Powerpoint, 8));
			
			
			this.OnComponentLoading(EventArgs.Empty);
			
			this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort + "\\PowerPoint";
			
			this.SetSupportedProperties();
			
			this.OnComponentLoaded(EventArgs.Empty);
		}
		public PowerPoint97(OfficeVersionReader versionReader) : base(versionReader, new RepairOptionsSupport(true, false, true))
		{
			// We prevent usage with unsupported Office-Versions
			if(this.Version.Major < 8 || this.VersionReader.Product != OfficeProducts.Powerpoint)
				throw new NotSupportedException(String.Format(strings.T90018, this.GetType().Name, OfficeProducts.Powerpoint, 8));
			
			this.OnComponentLoading(EventArgs.Empty);
			
			this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort + "\\PowerPoint";

			this.SetSupportedProperties();

			this.OnComponentLoaded(EventArgs.Empty);
		}
		/// <summary>
		/// Finalizer to clean memory
		/// </summary>
		~PowerPoint97()
		{
			this.Dispose();
		}
		#endregion
		
		#region IDisposable Members
		/// <inheritdoc/>
		public override void Dispose()
		{
			// Reload clears both caches and re-applies the properties before the base class
			// disposes.
			this.Reload();

			base.Dispose();
		}
		#endregion

		#region IReloadable Members
		/// <inheritdoc/>
		public override void Reload()
		{
			// Array.Clear nulls the elements of the old array, so callers still holding it see
			// null entries afterwards.
			if(this._addins != null)
				Array.Clear(this._addins, 0, this._addins.Length);
			this._addins = null;
				
			if(this._folders != null)
				Array.Clear(this._folders, 0, this._folders.Length);
			this._folders = null;

			base.Reload();

			this.SetSupportedProperties();
		}
		#endregion
		#region ISupportedProperties Members
		/// <inheritdoc/>
		protected internal override void SetSupportedProperties()
		{
			// The seven flags are positional, and their meaning is defined by SupportedFeatures.
			this.SetProperties(new SupportedFeatures(false, true, false,
			                                         true, false, true,
			                                         false));
		}
		#endregion
		
		#region Virtual methods
		/// <summary>
		/// Retrieves all available addins written in powerpoint registry
		/// </summary>
		protected virtual Addin[] GetAddins()
		{
			List<Addin> addins = new List<Addin>();
			
			Addin addi = null;
			string name = null;

			string key = null;

			RegKeyList subKeys = null;
			RegKeyList valueNames = null;

			try 
			{
				key = RegistrySettingsPath + "\\Addins";
				// The list is built from subkey names under Addins in HKCU.
				subKeys = RegFunctions.GetRegistrySubKeyNamesList(Registry.CurrentUser, key, true, true);
				
				// We loop through all subkeys
				foreach (RegKey subKey in subKeys)
				{
					// The Addins key itself may appear in the list, and it is skipped with a
					// case-insensitive comparison so that only its children become add-ins.
					if(string.Compare(subKey.SubKey, key, true) != 0)
					{
						addi = new Addin();
						addi.Changed += new EventHandler(this.addi_Changed);
							
						// We extract the "real" filename for a filename
						name = subKey.SubKey.Substring(subKey.SubKey.LastIndexOf('\\') + 1);

						addi.MainKey  = subKey.MainKey;
						addi.SubKey       = subKey.SubKey;
						addi.FriendlyName = name;
						addi.Description  = name;
						addi.Addintype    = AddinTypes.Addin;
						
						// We get valuenames
						valueNames = RegFunctions.GetRegistryValues(Registry.CurrentUser, subKey.SubKey, false, true);
					
						foreach (RegKey valueName in valueNames)
						{
							// Values with a null name are skipped.
							if(valueName.KeyName != null)
							{
								// Path
								if (string.Compare(valueName.KeyName, "path", true) == 0)
								{
									// A path value that is present but null gives an empty file
									// name.
									if(valueName.KeyValue != null)
										addi.FileName = valueName.KeyValue.ToString();
									else
										addi.FileName = string.Empty;
								}
								// Autoload
								else if (string.Compare(valueName.KeyName, "autoload", true) == 0)
								{
									try 
									{
										// Only a boxed int equal to 1 means Connected. A missing
										// value fails the unboxing, and a value of another type
										// fails the cast; both are caught and give Disconnected.
										if ((int)valueName.KeyValue == 1)
											addi.LoadBehavior = AddinLoadType.Connected;
										else
											addi.LoadBehavior = AddinLoadType.Disconnected;
									}
									catch 
									{
										// We simply set to disconnected
										addi.LoadBehavior = AddinLoadType.Disconnected;
									}
								}
							}
						}

						// Each child subkey becomes an add-in even when it has no path or autoload
						// value; those properties then keep their defaults.
						addins.Add(addi);

						// We clean up
						if(valueNames != null)
							valueNames.Dispose();
						valueNames = null;
					}
				}
			}
			catch (Exception exc)
			{
				// Errors are traced, and the add-ins collected so far are still returned.
				Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, exc);
			}
			finally
			{
				if(subKeys != null)
					subKeys.Dispose();
				subKeys = null;
			}
			
			return addins.ToArray();
		}
		protected virtual Folder[] GetFolders()
		{
			List<Folder> folders = new List<Folder>();
			
			Folder fold = null;
			object obj = null;
			string tmp = null;

			try
			{
				// Standardpräsentationsverzeichnis
				fold = new Folder();
				// A change to any folder drops the whole folder cache.
				fold.Changed += new EventHandler(this.fol_Changed);
                
				fold.MainKey = Registry.CurrentUser;
				fold.SubKey = RegistrySettingsPath + "\\Recent Folder List\\Default";
				fold.ValueName = null;
				fold.Title = strings.T10012;
				
				obj = RegFunctions.GetRegistryValue(fold.MainKey, fold.SubKey, fold.ValueName);
				
				// If Null set Values to default
				if(obj == null)
				{
					// Missing value: the user's personal documents folder is used.
					obj = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
				}
				
				fold.FolderPath = obj.ToString();
				
				folders.Add(fold);
			
				// Vorlagenverzeichnis
				fold = new Folder();
				fold.Changed += new EventHandler(this.fol_Changed);
				
				fold.MainKey = Registry.CurrentUser;
        fold.SubKey = RegistrySettingsPath + "\\TemplateDir";
				fold.ValueName = null;
				fold.Title = strings.T10013;
				
				obj = RegFunctions.GetRegistryValue(fold.MainKey, fold.SubKey, fold.ValueName);

        
				// If Null set Values to default
				if(obj == null)
				{
					// Strips surrounding whitespace and one trailing backslash, so "C:\Office\"
					// becomes "C:\Office" before the subfolder is appended.
					tmp = this.VersionReader.Installpath.Trim();
                    
					if(tmp.EndsWith("\\"))
						tmp = tmp.Substring(0, tmp.LastIndexOf('\\'));

					
					// A German current culture selects the German template subfolder; the
					// two-letter code is compared case-insensitively.
					if(string.Compare(Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName, "de", true) == 0)
					{
						obj = tmp + "\\Vorlagen\\Präsentationsdesigns";
					}
					else
					{
						obj = tmp + "\\Miscellaneous\\Template Directory";
					}  
				}
				
				fold.FolderPath = obj.ToString();				
				
				folders.Add(fold);

				// Präsentationen
				fold = new Folder();
				fold.Changed += new EventHandler(this.fol_Changed);

				fold.MainKey = Registry.CurrentUser;
        fold.SubKey = RegistrySettingsPath + "\\ACOtherCurrentDir";
				fold.ValueName = null;
				fold.Title = strings.T10014;
				
				obj = RegFunctions.GetRegistryValue(fold.MainKey, fold.SubKey, fold.ValueName);

				// If Null set Values to default
				if(obj == null)
				{
					tmp = this.VersionReader.Installpath.Trim();

					if(tmp.EndsWith("\\"))
						tmp = tmp.Substring(0, tmp.LastIndexOf('\\'));


					// This comparison is case-sensitive. For a non-German culture, the default is
					// the same subfolder as the template directory above.
					if (string.Compare(Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName, "de") == 0)
					{
						obj = tmp + "\\Vorlagen\\Präsentationen";
					}
					else
					{
						obj = tmp + "\\Miscellaneous\\Template Directory";
					}  
				}
				
				fold.FolderPath = obj.ToString();
			
				folders.Add(fold);
			
				// Bilder
				fold = new Folder();
				fold.Changed += new EventHandler(this.fol_Changed);
				
				fold.MainKey = Registry.CurrentUser;
        fold.SubKey = RegistrySettingsPath + "\\PictureDir";
				fold.ValueName = null;
				fold.Title = strings.T10015;
				
				obj = RegFunctions.GetRegistryValue(fold.MainKey, fold.SubKey, fold.ValueName);

				// If Null set Values to default
				if(obj == null)
				{
					// Missing value: the user's My Pictures folder is used.
					obj = Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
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
		/// Delegates to RepairSimple, which does all the work and traces any failure.
		/// </summary>
		public bool Repair(RepairOptions options)
		{
			return this.RepairSimple(options);
		}
		/// <summary>
		/// Setzt alle Einstellungen der Office-Komponente auf die Standardwerte zurück
		/// </summary>
		/// <param name="options">Erforderlich. Gibt die Reparaturmethode an.</param>
		/// <returns>true, wenn keine Fehler auftraten, ansonsten false</returns>
		/// <remarks>Die Methode unterstützt kein Undo (Rückgängigmachen).</remarks>
		private bool RepairSimple(RepairOptions options)
		{
			// Stays false if an exception occurs. A null options argument is dereferenced inside
			// the try block, so it also ends as false.
			bool success = false;
			RegKeyList keylist = null;
			
			try
			{
				// Alle Einstellungen von PowerPoint werden gelöscht
				if(options.FactorySettings)
				{
          // FactorySettings takes precedence over Options and collects the whole settings tree.
          keylist = RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath, true, true);
				}
				// Die gespeicherten Einstellungen werden gelöscht
				else if(options.Options)
				{
					// Only the values under the Options subkey are collected.
					keylist = RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath + "\\Options", false, true);
				}
		
				// The result of the deletion becomes the method's result.
				success = RegFunctions.DelRegistrySubKeys(keylist, true);
			}
			catch (Exception exc)
			{
				Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, exc);
			}
			finally
			{
				if(keylist != null)
					keylist.Dispose();
				keylist = null;
			}
			
			return success;
		}
		#endregion

		#region Events implementation
		/// <summary>
		/// Gets fired by every addition/substraction from <see cref="Addins"/>
		/// </summary>
		private void addi_Changed(object sender, EventArgs e)
		{
			// Dropping the cache makes the next Addins access reread the registry.
			this._addins = null;
		}
		/// <summary>
		/// Dropping the cache makes the next Folders access rebuild all four entries from the
		/// registry.
		/// </summary>
		private void fol_Changed(object sender, EventArgs e)
		{
			this._folders = null;
		}
		#endregion
	}
}
