/*
 * Adds a check to Visio2007 that rejects versions below 14 and products other than Visio, then
 * applies the feature flags again.
 */
using Evrefen.Common;
using System;

namespace Evrefen.Office
{
	public class Visio2010 : Visio2007
	{
		public Visio2010()
		{
			// Checked after base construction, so a major version of 12 throws here.
			if ((this.Version.Major < 14) ||
				(this.VersionReader.Product != OfficeProducts.Visio))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Visio), 14));
			}
			// Runs only once the version check has passed.
			SetSupportedProperties();
		}

		public Visio2010(OfficeVersionReader versionReader)
			: base(versionReader)
		{
			if ((this.Version.Major < 14) ||
				(this.VersionReader.Product != OfficeProducts.Visio))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Visio), 14));
			}
			SetSupportedProperties();
		}

		~Visio2010()
		{
			this.Dispose();
		}
	}
}
