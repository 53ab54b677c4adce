/*
 * Adds a check to Publisher2007 that rejects versions below 14 and products other than Publisher,
 * and marks extended security as supported.
 */
using Evrefen.Common;
using System;

namespace Evrefen.Office
{
	public class Publisher2010 : Publisher2007
	{
		public Publisher2010()
		{
			// Checked after base construction, so a major version of 12 throws here.
			if ((this.Version.Major < 14) ||
				(this.VersionReader.Product != OfficeProducts.Publisher))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Publisher), 14));
			}
		}

		public Publisher2010(OfficeVersionReader versionReader)
			: base(versionReader)
		{
			if ((this.Version.Major < 14) ||
				(this.VersionReader.Product != OfficeProducts.Publisher))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Publisher), 14));
			}
		}

		~Publisher2010()
		{
			this.Dispose();
		}

		/// <summary>
		/// Base flags are applied first, then extended security is turned on only when a Security
		/// object exists.
		/// </summary>
		protected internal override void SetSupportedProperties()
		{
			base.SetSupportedProperties();
			if (Security != null)
				Security.ExtendedSecuritySupport = true;
		}
	}
}
