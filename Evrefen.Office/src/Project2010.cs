/*
 * Adds a check to Project2007 that rejects versions below 14 and products other than Project;
 * everything else is inherited.
 */
using Evrefen.Common;
using System;

namespace Evrefen.Office
{
	public class Project2010 : Project2007
	{
		public Project2010()
		{
			// Checked after base construction, so a major version of 12 throws here.
			if ((this.Version.Major < 14) ||
				(this.VersionReader.Product != OfficeProducts.Project))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Project), 14));
			}
		}

		public Project2010(OfficeVersionReader versionReader)
			: base(versionReader)
		{
			if ((this.Version.Major < 14) ||
				(this.VersionReader.Product != OfficeProducts.Project))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Project), 14));
			}
		}

		~Project2010()
		{
			this.Dispose();
		}
	}
}
