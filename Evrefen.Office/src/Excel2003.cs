using System;

namespace Evrefen.Office
{
	/// <summary>
	/// Class implementing Office 2003 generic settings for Excel.
	/// </summary>
	/// <remarks>
	/// The object isolates Excel VBA security settings when this
	/// is supported, so the macro execution is granted while this
	/// object is alive.
	/// </remarks>
	public class Excel2003 : Excel2002
	{
		#region [ Constructor ]
		/// <summary>
		/// Initialize object support for Microsoft Excel 2003 generic settings.
		/// </summary>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
        public Excel2003()
		{
			// The check runs after the base constructor has finished. A wrong product or a major
			// version below 11 throws, naming the type, the expected product and 11.
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.Excel)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Excel), 11));
			SetSupportedProperties();
		}
		/// <summary>
		/// Initialize object support for Microsoft Excel 2003 generic settings.
		/// </summary>
		/// <param name="versionReader">Version reader descriptor.</param>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public Excel2003(OfficeVersionReader versionReader) : base(versionReader)
        {
			// This is the same rule as the parameterless constructor, here applied to the reader
			// that was supplied.
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.Excel)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Excel), 11));
			SetSupportedProperties();
        }
		#endregion
		#region [ Destructor ]
		/// <summary>
		/// Destroy the object and frees all resources.
		/// </summary>
		~Excel2003()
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
			// Reload runs first, so caches are rebuilt and properties reapplied before the base
			// disposes.
			Reload();
			base.Dispose();
		}
		/// <summary>
		/// Reload information about Microsoft Excel and its settings
		/// </summary>
		public override void Reload()
		{
			base.Reload();
			// Properties are reapplied after every reload, because base.Reload may reset the
			// security flags.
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

			// This is set after the base call, so the very high security level is reported even if
			// the 2002 base disabled it.
			if (this.Security != null)
				this.Security.VeryHighSupport = true;
		}
		#endregion
    }
}
