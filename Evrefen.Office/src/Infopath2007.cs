/*
 * Represents InfoPath of major version 12 or later. The constructors add only a version and
 * product check to the InfoPath 2003 component, and the finalizer calls Dispose.
 */
using System;
using Evrefen.Common;
using Evrefen.Office.Abstract;

namespace Evrefen.Office
{
    public class Infopath2007 : Infopath2003
    {
        #region Constructors
        public Infopath2007()
        {
            // The check runs after the base constructor. An older major version, or a
            // VersionReader reporting another product, throws NotSupportedException naming this
            // class and 12.
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Infopath))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Infopath), 12));
            }
        }

        public Infopath2007(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Infopath))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Infopath), 12));
            }
        }

        ~Infopath2007()
        {
            this.Dispose();
        }
        #endregion
    }
}
