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
        }

        public Publisher2007(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Publisher))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Publisher), 12));
            }
        }

        ~Publisher2007()
        {
            this.Dispose();
        }
        #endregion

        /// <summary>
        /// Runs from the base constructor, from Reload and after a save, each time on the settings
        /// read again, where the 2003 base has set these flags to true.
        /// </summary>
        protected internal override void SetSupportedProperties()
        {
            base.SetSupportedProperties();
            if (this.Security != null)
            {
                this.Security.AccessVBOMSupport = false;
                this.Security.DontTrustInstalledFilesSupport = false;
            }
        }
    }
}
