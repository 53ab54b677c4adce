using System;
using Evrefen.Office.Abstract;
using Evrefen.Office.Data;

namespace Evrefen.Office
{
	/// <summary>
	/// Class implementing Office 2003 generic settings for Infopath.
	/// </summary>
	public class Infopath2003 : ComponentBase, IRepairWithInstallerSupport, IRepairSupport, IDisabledElementsSupport
	{
		#region [ Private fields ]
		/// <summary>
		/// The disabled elements list is created lazily and dropped again when it raises Removed.
		/// </summary>
		private DisabledElements _disabledelements = null;
		#endregion
		#region [ Public properties ]
		/// <summary>Gets a list disabled elements. </summary>
		/// <exception cref="System.Exception">Inner exception description.</exception>
        public virtual DisabledElements DisabledItems
		{
			get
			{
				// The list is built on first access, so reading this property can touch the
				// registry.
				if (this._disabledelements == null)
				{
					this._disabledelements = new DisabledElements(this);
					// When the list reports a removal, the cache is cleared so the next read
					// builds a fresh list.
					this._disabledelements.Removed += new EventHandler(_disabledelements_Removed);
				}
				return _disabledelements;
			}
		}
		#endregion
		#region [ Constructor ]
		/// <summary>
		/// Initialize object support for Microsoft Infopath 2003 generic settings.
		/// </summary>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public Infopath2003() : base(OfficeProducts.Infopath, new RepairOptionsSupport(true, false, false))
		{
			// This check runs before the loading event, so a rejected instance never raises
			// ComponentLoading.
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.Infopath)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Infopath), 11));

			// Loading and loaded wrap the path and property setup, so listeners see a fully
			// configured object only after loaded.
			OnComponentLoading(EventArgs.Empty);

			// The settings path is OFFICEREGPATH, then the short version, then "\\Infopath".
			// RepairSimple deletes everything under this key.
			this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort + "\\Infopath";
			SetSupportedProperties();

			OnComponentLoaded(EventArgs.Empty);
		}
		/// <summary>
		/// Initialize object support for Microsoft Infopath 2003 generic settings.
		/// </summary>
		/// <param name="versionReader">Version reader descriptor.</param>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public Infopath2003(OfficeVersionReader versionReader) : base(versionReader, new RepairOptionsSupport(true, false, false))
		{
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.Infopath)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Infopath), 11));

			OnComponentLoading(EventArgs.Empty);

			// This uses the same path rule as the parameterless constructor, with the short
			// version taken from the supplied reader.
			this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort + "\\Infopath";
			SetSupportedProperties();

			OnComponentLoaded(EventArgs.Empty);
		}
		#endregion
		#region [ Destructor ]
		/// <summary>
		/// Destroy the object and frees all resources.
		/// </summary>
		~Infopath2003()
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
		/// Reload information about Microsoft Infopath and its settings
		/// </summary>
		public override void Reload()
		{
			// The cached list is dropped before base.Reload, so it is rebuilt against reloaded
			// state on next access.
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
			// Of the seven flags only the first two and the fourth are false.
			SetProperties(new SupportedFeatures(
				false, false, true, false, true, true, true));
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
			// Only FactorySettings has any effect here. Any other option returns false without
			// touching the registry.
			return RepairSimple(options);
		}
		#endregion
		#region [ Private methods ]
		/// <summary>
		/// Resets MS Office to factory settings.
		/// </summary>
		/// <remarks>
		/// Deletes all user specific registry keys and restores
		/// default settings.
		/// </remarks>
		/// <param name="options">The options to repair. </param>
		/// <exception cref="System.NullReferenceException">Repair settings do not provided.</exception>
		private bool RepairSimple(RepairOptions options)
		{
			bool ret = false;

			Evrefen.Common.RegistryLib.RegKeyList keys = null;

			// A null argument throws before the try block, so it is neither logged nor turned into
			// false.
			if (options==null) 
				throw new System.NullReferenceException(strings.T90003);

			try
			{
				if (options.FactorySettings)
					keys = RegFunctions.GetRegistryValues(Microsoft.Win32.Registry.CurrentUser, this.RegistrySettingsPath, true, true, null);

				// An empty or missing key list leaves the result false, even though nothing
				// failed.
				if (keys != null && keys.Count > 0)
					ret = RegFunctions.DelRegistrySubKeys(keys, true);
			}

			catch (System.Exception ex)
			{
				// Any failure while reading or deleting is logged and reported as false, not
				// thrown.
				Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
				ret = false;
			}

			finally
			{
                // The key list is always disposed, even when deletion throws.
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
		#endregion
	}
}
