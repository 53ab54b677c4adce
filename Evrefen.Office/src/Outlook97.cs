/*
 * Controls Outlook settings for version 8 or later, stored under the Outlook subkey of the
 * version's registry path. Journal data is read on every access and never cached. Repair gathers
 * registry keys from the selected branches into one list and deletes them together. It also
 * deletes the *.fav files in the Windows directory when factory settings or the Outlook bar option
 * is chosen. Each step's result is ANDed into a single success flag.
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
	/// Zur Steuerung von Outlook 97-Einstellungen
	/// </summary>
	public class Outlook97 : ComponentBase, IRepairSupport, IOutlookJournalSupport
	{
		#region Properties
		/// <inheritdoc/>
		public Journal[] Journals
		{
			get
			{
				// Nothing is cached here, so no change event or Reload is needed to see fresh
				// data.
				return Journal.Read(this);
			}
		}
		#endregion

		#region Construction/destruction
		public Outlook97() : base(OfficeProducts.Outlook, new RepairOptionsSupport(true, true, true))
		{
			// We prevent usage with unsupported Office-Versions
			if(this.Version.Major < 8 || this.VersionReader.Product != OfficeProducts.Outlook)
				throw new NotSupportedException(String.Format(strings.T90018, this.GetType().Name, OfficeProducts.Outlook, 8));
			
			this.OnComponentLoading(EventArgs.Empty);

			// Repair builds the Options and Explorer Toolbars subkeys from this path.
			this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort + "\\Outlook";
			
			this.SetSupportedProperties();
			
			this.OnComponentLoaded(EventArgs.Empty);
		}
		public Outlook97(OfficeVersionReader versionReader) : base(versionReader, new RepairOptionsSupport(true, true, true))
		{
			// We prevent usage with unsupported Office-Versions
			if(this.Version.Major < 8 || this.VersionReader.Product != OfficeProducts.Outlook)
				throw new NotSupportedException(String.Format(strings.T90018, this.GetType().Name, OfficeProducts.Outlook, 8));

			this.OnComponentLoading(EventArgs.Empty);
			
			this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort + "\\Outlook";

			this.SetSupportedProperties();

			this.OnComponentLoaded(EventArgs.Empty);
		}
		/// <summary>
		/// Finalizer to clean memory
		/// </summary>
		~Outlook97()
		{
			this.Dispose();
		}
		#endregion
		
		#region IDisposable Members
		/// <inheritdoc/>
		public override void Dispose()
		{
			// Dispose runs Reload first, which also re-applies the supported properties, before
			// the base class disposes.
			this.Reload();
			
			base.Dispose();
		}
		#endregion

		#region IReloadable Members
		/// <inheritdoc/>
		public override void Reload()
		{
			base.Reload();

			this.SetSupportedProperties();
		}
		#endregion
		#region ISupportedProperties Members
		/// <inheritdoc/>
		protected internal override void SetSupportedProperties()
		{
			this.SetProperties(new SupportedFeatures(false, false, false,
			                                         false, false, true,
			                                         false));
			
			// Advertises the Outlook bar option, which Repair handles by deleting the *.fav files.
			this.RepairSupport.OutlookBar = true;
		}
		#endregion
		
		#region Overidable methods
		public virtual bool Repair(RepairOptions options)
		{
			// Starts at true and is only ANDed afterwards. For example, if the file deletion
			// returns false and the registry deletion returns true, the result is false.
			bool success = true;
			RegKeyList keylist = new RegKeyList();
			
			try
			{
				// We validate options
				if(options == null)
					throw new NullReferenceException(strings.T90003);

				// Alle Einstellungen
				if(options.FactorySettings)
				{
					// FactorySettings overrides the other flags: the whole settings tree plus the
					// *.fav files are removed.
					keylist.AddRange(RegFunctions.GetRegistryValues(Registry.CurrentUser, 
					                                                       RegistrySettingsPath, 
					                                                       true, true));
					// Delete *.fav file
					success &= this.DeleteFAVFile();
				}
				else
				{
					// Optionen
					if(options.Options)
					{
						// The Options and Toolbars branches add to the same list, so both are
						// deleted in one call.
						keylist.AddRange(RegFunctions.GetRegistryValues(Registry.CurrentUser,
						                                                        RegistrySettingsPath + "\\Options", 
						                                                        false, true));
					}
					
					// Symbolleisten
					if(options.Toolbars)
					{
						keylist.AddRange(RegFunctions.GetRegistryValues(Registry.CurrentUser,
						                                                        RegistrySettingsPath + "\\Explorer Toolbars",
						                                                        true, true));
					}
					
					// Outlookleiste
					if(options.OutlookBar)
					{
						success &= this.DeleteFAVFile();
					}
				}
		
				// Without a registry option no keys were collected, and only the file counts.
				if(keylist.Count > 0)
					success &= RegFunctions.DelRegistrySubKeys(keylist, true);
			}
			catch (Exception exc)
			{
				// A null options argument throws inside the try block, so it ends up here and
				// returns false.
				Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, exc);
				success = false;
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
		
		#region Interne Methoden
		/// <summary>
		/// Löscht die *.fav-Datei
		/// </summary>
		private bool DeleteFAVFile()
		{
			// Every *.fav file found in the Windows directory is passed to the delete call at
			// once.
			return FileFunctions.Delete(System.IO.Directory.GetFiles(Computerinfo.WindowsPath, "*.fav"), true);
		}
		#endregion
	}
}
