/*
 * Accepts only PowerPoint readers of major version 12 or higher. After the PowerPoint2003 flags
 * are set, it turns extended security on and the installed-files option off, both at construction
 * and after each reload.
 */
using System;
using Evrefen.Common;
using Evrefen.Office.Abstract;

namespace Evrefen.Office
{
    /// <summary>
    /// PowerPoint 12 and later. Adds extended security and removes the installed-files option.
    /// </summary>
    public class PowerPoint2007 : PowerPoint2003
    {
        #region Constructors

        public PowerPoint2007()
        {
            // Runs after the PowerPoint2003 constructor. For example, a PowerPoint reader
            // reporting major version 11 reaches this check and throws, with 12 in the message.
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Powerpoint))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Powerpoint), 12));
            }
            this.SetSupportedProperties();
        }

        public PowerPoint2007(OfficeVersionReader versionReader): base(versionReader)
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Powerpoint))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Powerpoint), 12));
            }
            this.SetSupportedProperties();
        }

        ~PowerPoint2007()
        {
            this.Dispose();
        }
        #endregion
        #region public Methods

        /// <summary>
        /// Restores the support flags after the base reload.
        /// </summary>
        public override void Reload()
        {
            base.Reload();
            this.SetSupportedProperties();
        }
        #endregion

        #region Protected Methods

        protected internal override void SetSupportedProperties()
        {
            // The base flags are set first so the two security values below override them. When
            // Security is null, only the base step has any effect.
            base.SetSupportedProperties();
            if (this.Security != null)
            {
                this.Security.ExtendedSecuritySupport = true;
                this.Security.DontTrustInstalledFilesSupport = false;
            }
        }
        #endregion
    }
}
