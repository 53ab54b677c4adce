using System;

using Evrefen.Office;

namespace Evrefen.Office
{
    /// <summary>
    /// Uses the Frontpage 2002 object.
    /// Just one instance of this object is allowed to exist in memory.
    /// </summary>
    public class Frontpage2002 : Frontpage2000
    {
        #region Constructor / Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Frontpage2002"/> class.
        /// </summary>
        public Frontpage2002()
            : base()
        {
            // Runs after the Frontpage2000 constructor. Throws if the major version is below 10 or
            // if the reader belongs to another product.
            if (Version.Major<10 || VersionReader.Product != Evrefen.Office.OfficeProducts.Frontpage)
                throw new System.NotSupportedException(String.Format(strings.T90018, GetType().Name, Enum.GetName(typeof(Evrefen.Office.OfficeProducts), Evrefen.Office.OfficeProducts.Frontpage), 10));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Frontpage2002"/> class.
        /// </summary>
        /// <param name="versionReader">Can be provided when you need another set of information of the given component then the working component provides.
        /// (ie. Microsoft office information when using another Microsoft Office program).
        /// If this is null then the class will detect the current/needed information by it self.</param>
        public Frontpage2002(OfficeVersionReader versionReader)
            : base(versionReader)
        {
            // Runs the same check when a reader is passed in. A reader for another product throws
            // even when its version is 10 or higher.
            if (Version.Major<10 || VersionReader.Product != Evrefen.Office.OfficeProducts.Frontpage)
                throw new System.NotSupportedException(String.Format(strings.T90018, GetType().Name, Enum.GetName(typeof(Evrefen.Office.OfficeProducts), Evrefen.Office.OfficeProducts.Frontpage), 10));
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="Frontpage2002"/> class.
        /// </summary>
        ~Frontpage2002()
        {
            // Reload runs before Dispose so that cached settings are dropped first.
            this.Reload();
            this.Dispose();
        }

        #endregion
    }
}
