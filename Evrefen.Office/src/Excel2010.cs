/*
 * Represents Excel of major version 14 or later. It adds only a stricter version check to the
 * Excel 2007 component, whose constructor has already checked for 12 and applied the supported
 * properties.
 */
using System;
using Evrefen.Common;

namespace Evrefen.Office
{
    public class Excel2010 : Excel2007
    {
        #region Constructors
        public Excel2010()
        {
            // A major version of 12 or 13 passes the base check but is rejected here, with the
            // same message format and 14 as the minimum.
            if ((Version.Major < 14) || (VersionReader.Product != OfficeProducts.Excel))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Excel), 14));
            }
            this.SetSupportedProperties();
        }

        public Excel2010(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 14) || (VersionReader.Product != OfficeProducts.Excel))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Excel), 14));
            }
            this.SetSupportedProperties();
        }

        ~Excel2010()
        {
            this.Dispose();
        }
        #endregion
    }
}
