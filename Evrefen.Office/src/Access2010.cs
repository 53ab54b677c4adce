/*
 * Narrows Access2007 to Access readers of major version 14 or higher. It changes three security
 * options after the 2007 feature set is applied.
 */
using System;
using Evrefen.Common;
using Evrefen.Office.Abstract;

namespace Evrefen.Office
{
    /// <summary>
    /// Access 14 and later. Drops VBOM access and the installed-files option, and keeps extended
    /// security.
    /// </summary>
    public class Access2010 : Access2007, ISecuritySupport
    {
        #region Constructors
        public Access2010()
        {
            // Checked after the Access2007 constructor has accepted the reader. For example, an
            // Access reader with major version 12 passes there but throws here, with 14 as the
            // required version.
            if ((Version.Major < 14) || (VersionReader.Product != OfficeProducts.Access))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Access), 14));
            }
            // The base constructors' calls already dispatch to this override, so this applies it
            // once more.
            this.SetSupportedProperties();
        }

        public Access2010(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 14) || (VersionReader.Product != OfficeProducts.Access))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Access), 14));
            }
            this.SetSupportedProperties();
        }

        ~Access2010()
        {
            this.Dispose();
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Runs after the 2007 flags and overrides the three security options listed below.
        /// </summary>
        protected internal override void SetSupportedProperties()
        {
            // The 2007 step turns every feature and very-high on first, so the values below
            // override it. Access2007.Reload also dispatches here, so the flags survive a reload
            // without a Reload override in this class.
            base.SetSupportedProperties();
            if (this.Security != null)
            {
                this.Security.AccessVBOMSupport = false;
                this.Security.DontTrustInstalledFilesSupport = false;
                this.Security.ExtendedSecuritySupport = true;
            }
        }
        #endregion
    }
}
