/*
 * Accepts only Visio readers of major version 12 or higher. It turns the installed-files option
 * back off after Visio2003 turns it on, and keeps the other Visio2003 security options.
 */
using System;
using Evrefen.Common;
using Evrefen.Office.Abstract;

namespace Evrefen.Office
{
    /// <summary>
    /// Visio 12 and later. Removes the installed-files option that Visio2003 turns on.
    /// </summary>
    public class Visio2007 : Visio2003
    {
        #region Constructors

        public Visio2007()
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Visio))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Visio), 12));
            }
            // The Visio2003 constructor already calls SetSupportedProperties, which dispatches to
            // the override below. This call applies it again after the version check.
            this.SetSupportedProperties();
        }

        public Visio2007(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Visio))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Visio), 12));
            }
            this.SetSupportedProperties();
        }

        ~Visio2007()
        {
            this.Dispose();
        }
        #endregion

        #region public Methods

        /// <summary>
        /// The flags are set again after the base reload.
        /// </summary>
        public override void Reload()
        {
            // Visio2003.Reload already reapplies the flags through this override.
            // Visio2003.Dispose calls this Reload, so the finalizer also ends here.
            base.Reload();
            this.SetSupportedProperties();
        }
        #endregion

        #region Protected Methods

        protected internal override void SetSupportedProperties()
        {
            // Must run first, because Visio2003 sets the installed-files flag to true and the line
            // below turns it off.
            base.SetSupportedProperties();
            if (this.Security != null)
                this.Security.DontTrustInstalledFilesSupport = false;
        }
        #endregion
    }
}
