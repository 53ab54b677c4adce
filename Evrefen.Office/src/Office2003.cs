using System;
using Evrefen.Office.Data;
using Evrefen.Office.Abstract;

namespace Evrefen.Office
{
    /// <summary>
    /// Class implementing Office 2003 generic settings
    /// </summary>
    /// <remarks>
    /// This object deals with Office 2003 integration settings.
    /// </remarks>
    public class Office2003 : Office2002
    {
		#region [ Constructor ]
		/// <summary>
		/// Initialize object support for Microsoft Office 2003 generic settings.
		/// </summary>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public Office2003()
		{
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.Office)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Office), 11));
		}
		/// <summary>
		/// Initialize object support for Microsoft Office 2003 generic settings.
		/// </summary>
		/// <param name="versionReader">Version reader descriptor.</param>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public Office2003(OfficeVersionReader versionReader) : base(versionReader)
		{
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.Office)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Office), 11));
		}
		#endregion
		#region [ Destructor ]
		/// <summary>
		/// Destroy the object and frees all resources.
		/// </summary>
		~Office2003()
        {
			Dispose();
        }
		#endregion
    }
}
