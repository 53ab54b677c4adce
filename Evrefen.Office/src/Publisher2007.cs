using System;
using Evrefen.Common;
using Evrefen.Office.Abstract;

namespace Evrefen.Office
{
    /// <summary>
    /// Publisher 12 and later. Turns off two security options that 2003 supports.
    /// </summary>
    public class Publisher2007 : Publisher2003
    {
        #region Constructors

        public Publisher2007()
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Publisher))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Publisher), 12));
            }
            // This runs after the base constructor has set these flags to true. A Reload runs the
            // base SetSupportedProperties again but leaves these two as they are.
            if (this.Security != null)
            {
                this.Security.AccessVBOMSupport = false;
                this.Security.DontTrustInstalledFilesSupport = false;
            }
        }

        public Publisher2007(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Publisher))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Publisher), 12));
            }
            if (this.Security != null)
            {
                this.Security.AccessVBOMSupport = false;
                this.Security.DontTrustInstalledFilesSupport = false;
            }
        }

        ~Publisher2007()
        {
            this.Dispose();
        }
        #endregion
    }
}
