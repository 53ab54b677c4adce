using System;

namespace Evrefen.Office
{
	/// <summary>
	/// Class implementing Office 2003 generic settings for Powerpoint.
	/// </summary>
	/// <remarks>
	/// The object isolates Powerpoint VBA security settings when this
	/// is supported, so the macro execution is granted while this
	/// object is alive.
	/// </remarks>
	public class PowerPoint2003 : PowerPoint2002
	{
		#region [ Constructor ]
		/// <summary>
		/// Initialize object support for Microsoft Powerpoint 2003 generic settings.
		/// </summary>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public PowerPoint2003()        
        {
			// A major version below 11 or a reader for another product throws after the base
			// constructor has run.
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.Powerpoint)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Powerpoint), 11));
			SetSupportedProperties();
        }
		/// <summary>
		/// Initialize object support for Microsoft Powerpoint 2003 generic settings.
		/// </summary>
		/// <param name="versionReader">Version reader descriptor.</param>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public PowerPoint2003(OfficeVersionReader versionReader) : base(versionReader)
		{
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.Powerpoint)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Powerpoint), 11));
			SetSupportedProperties();
		}

		#endregion
		#region [ Destructor ]
		/// <summary>
		/// Destroy the object and frees all resources.
		/// </summary>
		~PowerPoint2003()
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
			// The reload runs before the base disposes.
			Reload();
			base.Dispose();
		}
		/// <summary>
		/// Reload information about Microsoft Powerpoint and its settings
		/// </summary>
		public override void Reload()
		{
            
            // Unlike the sibling classes, SetSupportedProperties is not reapplied here.
            base.Reload();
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
			
			// This is set after the base call, so very high security is reported for 2003.
			if (this.Security != null)
				this.Security.VeryHighSupport = true;
		}
		#endregion
    }
}
