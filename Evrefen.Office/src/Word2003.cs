/*
 * Represents Word of major version 11 or later on top of the Word 2002 component, adding the very
 * high security option. The supported properties are applied after construction and after each
 * Reload. Dispose runs Reload before base cleanup, so the properties are applied once more there.
 */
using System;
using Evrefen.Common;
using Evrefen.Office.Abstract;

namespace Evrefen.Office
{
    public class Word2003 : Word2002
    {
        #region Constructors

        public Word2003()
        {
            // The check runs after the Word 2002 constructor. A major version below 11, or another
            // product, throws NotSupportedException naming this class and 11.
            if ((Version.Major < 11) || (VersionReader.Product != OfficeProducts.Word))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Word), 11));
            }
            this.SetSupportedProperties();
        }

        public Word2003(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 11) || (VersionReader.Product != OfficeProducts.Word))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Word), 11));
            }
            this.SetSupportedProperties();
        }
        #endregion

        #region public Methods

        public override void Dispose()
        {
            // Reload runs before base cleanup, so the flags are applied again before disposal.
            this.Reload();
            base.Dispose();
        }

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

            // The option is only set when security settings could be read. A null Security leaves
            // it unset.
            if (this.Security != null)
                this.Security.VeryHighSupport = true;
        }
        #endregion
    }
}
