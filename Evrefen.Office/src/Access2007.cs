/*
 * Represents an Access installation of major version 12 or later on top of the Access 2003
 * component. Each constructor rejects an older or non-Access install, and the supported feature
 * flags are applied again after construction and after each Reload.
 */
using System;
using Evrefen.Common;
using Evrefen.Office.Abstract;

namespace Evrefen.Office
{
    public class Access2007 : Access2003, ISecuritySupport
    {
        #region Constructors
        public Access2007()
        {
            // Runs after the base constructor, so VersionReader is already set. A major version
            // below 12, or a reader reporting another product, throws before any flags are applied
            // here.
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Access))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Access), 12));
            }
            this.SetSupportedProperties();
        }

        public Access2007(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Access))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Access), 12));
            }
            this.SetSupportedProperties();
        }

        ~Access2007()
        {
            this.Dispose();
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
            // All seven feature flags are passed as true after the base call, so these are the
            // last values set at this level. The very high security option is only set when
            // security settings could be read.
            this.SetProperties(new SupportedFeatures(true, true, true, true, true, true, true));
            if (this.Security != null)
                this.Security.VeryHighSupport = true;
        }
        #endregion
    }
}
