/*
 * Represents Visio of major version 11 or later on top of the Visio 2002 component. Its
 * constructors set the Visio settings path under the versioned Office key and apply the supported
 * properties again. Reload, and Dispose through Reload, apply them once more. The very high
 * security, do-not-trust-installed-files and VBA object model access options are turned on.
 */
using System;
using Evrefen.Common;
using Evrefen.Office.Abstract;

namespace Evrefen.Office
{
    public class Visio2003 : Visio2002
    {
        #region Constructors

        public Visio2003()
        {
            // The check runs after the Visio 2002 constructor. A major version below 11, or
            // another product, throws with 11 as the minimum.
            if ((Version.Major < 11) || (VersionReader.Product != OfficeProducts.Visio))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Visio), 11));
            }
            // The path is set after the check and before SetSupportedProperties, so the flags are
            // applied with the Visio path in place.
            this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort + @"\Visio";
            this.SetSupportedProperties();
        }

        public Visio2003(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 11) || (VersionReader.Product != OfficeProducts.Visio))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Visio), 11));
            }
            this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort + @"\Visio";
            this.SetSupportedProperties();
        }

        ~Visio2003()
        {
            this.Dispose();
        }
        #endregion

        #region public Methods

        public override void Dispose()
        {
            // Reload runs first, so the caches are reset and the flags applied before base
            // cleanup.
            this.Reload();
            base.Dispose();
        }
        #endregion

        #region public Methods

        public override void Reload()
        {
            base.Reload();
            this.SetSupportedProperties();
        }
        #endregion

        #region Protected Methods

        protected internal override void SetSupportedProperties()
        {
            base.SetSupportedProperties();
            // The options are only set when security settings could be read. A null Security
            // leaves them unset.
            if (this.Security != null)
            {
                this.Security.VeryHighSupport = true;
                this.Security.DontTrustInstalledFilesSupport = true;
                this.Security.AccessVBOMSupport = true;
            }
        }
        #endregion

    }
}
