/*
 * Adds a check to PowerPoint2007 that rejects versions below 14 and products other than
 * PowerPoint, then applies the feature flags again.
 */
using Evrefen.Common;
using System;

namespace Evrefen.Office
{
	public class PowerPoint2010 : PowerPoint2007
	{
		public PowerPoint2010()
		{
			// A major version of 12 throws NotSupportedException after base construction has
			// finished.
			if ((this.Version.Major < 14) ||
				(this.VersionReader.Product != OfficeProducts.Powerpoint))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Powerpoint), 14));
			}
			// Runs only once the version check has passed.
			SetSupportedProperties();
		}

		public PowerPoint2010(OfficeVersionReader versionReader)
			: base(versionReader)
		{
			if ((this.Version.Major < 14) ||
				(this.VersionReader.Product != OfficeProducts.Powerpoint))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Powerpoint), 14));
			}
			SetSupportedProperties();
		}

		~PowerPoint2010()
		{
			this.Dispose();
		}
	}
}
