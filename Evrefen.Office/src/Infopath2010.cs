/*
 * Represents InfoPath of major version 14 or later. It adds only a stricter version check to the
 * InfoPath 2007 component, and the finalizer calls Dispose.
 */
using System;
using Evrefen.Common;
using Evrefen.Office.Abstract;

namespace Evrefen.Office
{
    public class Infopath2010 : Infopath2007
    {
        #region Constructors
        public Infopath2010()
        {
            // Versions 12 and 13 pass the InfoPath 2007 check that ran first, but are rejected
            // here with 14 as the minimum in the message.
            if ((Version.Major < 14) || (VersionReader.Product != OfficeProducts.Infopath))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Infopath), 14));
            }
        }

        public Infopath2010(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 14) || (VersionReader.Product != OfficeProducts.Infopath))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Infopath), 14));
            }
        }

        ~Infopath2010()
        {
            this.Dispose();
        }
        #endregion
    }
}
