/*
 * Represents Project of major version 12 or later. The constructors add only a version and product
 * check to the Project 2003 component, and the finalizer calls Dispose.
 */
using System;
using Evrefen.Common;
using Evrefen.Office.Abstract;

namespace Evrefen.Office
{
    public class Project2007 : Project2003
    {
        #region Constructors

        public Project2007()
        {
            // The check runs after the base constructor. An older major version, or a
            // VersionReader reporting another product, throws NotSupportedException naming this
            // class and 12.
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Project))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Project), 12));
            }
        }

        public Project2007(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Project))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Project), 12));
            }
        }

        ~Project2007()
        {
            this.Dispose();
        }
        #endregion
    }
}
