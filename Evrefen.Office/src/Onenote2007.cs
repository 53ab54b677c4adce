/*
 * Represents OneNote of major version 12 or later. The constructors add only a version and product
 * check to the OneNote 2003 component, and the finalizer calls Dispose.
 */
using System;
using Evrefen.Common;
using Evrefen.Office.Abstract;

namespace Evrefen.Office
{
    public class Onenote2007 : Onenote2003
    {
        #region Constructors
        public Onenote2007()
        {
            // The check runs after the base constructor. An older major version, or a
            // VersionReader reporting another product, throws NotSupportedException naming this
            // class and 12.
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.OneNote))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.OneNote), 12));
            }
        }

        public Onenote2007(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.OneNote))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.OneNote), 12));
            }
        }

        ~Onenote2007()
        {
            this.Dispose();
        }
        #endregion
    }
}
