/*
 * Adds a check to Word2007 that rejects versions below 14 and products other than Word, then
 * applies the feature flags again.
 */
using Evrefen.Common;
using System;

namespace Evrefen.Office
{
	public class Word2010 : Word2007
	{
		public Word2010()
		{
			// Checked after base construction, so a major version of 12 throws here.
			if ((this.Version.Major < 14) ||
				 (this.VersionReader.Product != OfficeProducts.Word))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Word), 14));
			}
			// Runs only once the version check has passed.
			SetSupportedProperties();
		}

		public Word2010(OfficeVersionReader versionReader)
			: base(versionReader)
		{
			if ((this.Version.Major < 14) ||
				 (this.VersionReader.Product != OfficeProducts.Word))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Word), 14));
			}
			SetSupportedProperties();
		}

		~Word2010()
		{
			this.Dispose();
		}
	}
}
