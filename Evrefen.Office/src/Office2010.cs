/*
 * Represents the shared Office settings for major version 14 or later. It adds only a stricter
 * version check to the Office 2007 component, and the finalizer calls Dispose.
 */
using System;
using Evrefen.Common;

namespace Evrefen.Office
{
    public class Office2010 : Office2007
    {
        #region Constructors
        public Office2010()
        {
            // Versions 12 and 13 pass the Office 2007 check that ran first, but are rejected here
            // with 14 in the message.
            if ((Version.Major < 14) || (VersionReader.Product != OfficeProducts.Office))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Office), 14));
            }
        }

        public Office2010(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 14) || (VersionReader.Product != OfficeProducts.Office))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Office), 14));
            }
        }

        ~Office2010()
        {
            this.Dispose();
        }
        #endregion
    }
}
