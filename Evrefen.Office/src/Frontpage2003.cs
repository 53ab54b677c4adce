using System;

namespace Evrefen.Office
{
	/// <summary>
	/// Class implementing Office 2003 generic settings for Frontpage.
	/// </summary>
	/// <remarks>
	/// The object isolates Frontpage VBA security settings when this
	/// is supported, so the macro execution is granted while this
	/// object is alive.
	/// </remarks>
	public class Frontpage2003 : Frontpage2002
	{
		#region [ Constructor ]
		/// <summary>
		/// Initialize object support for Microsoft Frontpage 2003 generic settings.
		/// </summary>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public Frontpage2003()
		{
			// The version check throws when the major version is below 11 or when the reader
			// reports another product.
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.Frontpage)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Frontpage), 11));
		}
		/// <summary>
		/// Initialize object support for Microsoft Frontpage 2003 generic settings.
		/// </summary>
		/// <param name="versionReader">Version reader descriptor.</param>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public Frontpage2003(OfficeVersionReader versionReader) : base(versionReader)
		{
			// This is the same check applied to the supplied reader. No feature properties are set
			// here beyond what the base does.
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.Frontpage)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Frontpage), 11));
		}
		#endregion
		#region [ Destructor ]
		/// <summary>
		/// Destroy the object and frees all resources.
		/// </summary>
		~Frontpage2003()
        {
			// Cached data is reset before Dispose runs.
			Reload();
			Dispose();
        }
		#endregion
	}
}
