using System;

namespace Evrefen.Office
{
	/// <summary>
	/// Class implementing Office 2003 generic settings for Access.
	/// </summary>
	/// <remarks>
	/// The object isolates Access VBA security settings when this
	/// is supported, so the macro execution is granted while this
	/// object is alive.
	/// </remarks>
	public class Access2003 : Access2002
	{
		#region [ Constructor ]
		/// <summary>
		/// Initialize object support for Microsoft Access 2003 generic settings.
		/// </summary>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public Access2003()
		{
			// The product check compares the underlying short values of the two enums. It runs
			// after the base constructor, so an instance for the wrong product or for a version
			// below 11 is rejected only after the base has finished building its state.
			if (this.Version.Major < 11 || (short)this.VersionReader.Product != (short)OfficeProducts.Access)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Access), 11));
			// This applies the 2003 feature flags on top of whatever the base constructor already
			// configured.
			SetSupportedProperties();
		}
		/// <summary>
		/// Initialize object support for Microsoft Access 2003 generic settings.
		/// </summary>
		/// <param name="versionReader">Version reader descriptor.</param>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public Access2003(OfficeVersionReader versionReader) : base(versionReader)
		{
			if (this.Version.Major < 11 || (short)this.VersionReader.Product != (short)OfficeProducts.Access)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Access), 11));
			SetSupportedProperties();
		}
		#endregion
		#region [ Destructor ]
		/// <summary>
		/// Destroy the object and frees all resources.
		/// </summary>
		~Access2003()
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
			// The cached state is reset before the base releases its resources, so the base
			// disposes freshly reset data.
			Reload();
			base.Dispose();
		}
		/// <summary>
		/// Reload information about Microsoft Access and its settings
		/// </summary>
		public override void Reload()
		{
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
			//setting the supported properties base on the Microsoft Office Version
			base.SetSupportedProperties();

			// The seven flags are all true, so every feature is reported as supported for Access
			// 2003.
			SetProperties(new SupportedFeatures(true, true, true, true, true, true, true));

			// This is set after base.SetSupportedProperties, so the 2003 value replaces whatever
			// the base assigned.
			if (this.Security != null)
				this.Security.VeryHighSupport = true;
		}
		#endregion
	}
}
