/*
 * Accepts only Word readers of major version 12 or higher and layers two security changes over
 * Word2003, which turns very-high on. Unlike Word2003 it has a finalizer, which reaches
 * Word2003.Dispose and through it this class's Reload.
 */
using System;
using Evrefen.Common;
using Evrefen.Office.Abstract;

namespace Evrefen.Office
{
    /// <summary>
    /// Word 12 and later. Adds extended security and removes the installed-files option.
    /// </summary>
    public class Word2007 : Word2003
    {
        #region Constructors
        public Word2007()
        {
            // Checked after Word2003 has accepted the reader. A Word reader with major version 11
            // passes there and throws here.
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Word))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Word), 12));
            }
            this.SetSupportedProperties();
        }

        public Word2007(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Word))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Word), 12));
            }
            this.SetSupportedProperties();
        }

        ~Word2007()
        {
            this.Dispose();
        }
        #endregion

        #region public Methods

        /// <summary>
        /// Restores the 2007 flags after the base reload.
        /// </summary>
        public override void Reload()
        {
            // Word2003.Reload already reapplies the flags through this override, so they are set
            // twice.
            base.Reload();
            this.SetSupportedProperties();
        }
        #endregion
        #region Protected Methods

        protected internal override void SetSupportedProperties()
        {
            // Word2003 turns very-high on first, and the two values below then apply on top. A
            // null Security leaves only the base step.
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
