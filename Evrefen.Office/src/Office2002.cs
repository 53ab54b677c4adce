using System;

using Evrefen.Office;

namespace Evrefen.Office
{
    /// <summary>
    /// Uses the Office 2002 object.
    /// Just one instance of this object is allowed to exist in memory.
    /// </summary>
    public class Office2002 : Office2000
    {
        #region Constructor / Destructor
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Office2002"/> class.
        /// </summary>
        public Office2002()
            : base()
        {
            // Runs after the Office2000 constructor. Throws if the major version is below 10 or if
            // the reader is not for the Office product itself.
            if (Version.Major<10 || VersionReader.Product != Evrefen.Office.OfficeProducts.Office)
                throw new System.NotSupportedException(String.Format(strings.T90018, GetType().Name, Enum.GetName(typeof(Evrefen.Office.OfficeProducts), Evrefen.Office.OfficeProducts.Office), 10));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Office2002"/> class.
        /// </summary>
        /// <param name="versionReader">Can be provided when you need another set of information of the given component then the working component provides.
        /// (ie. Microsoft office information when using another Microsoft Office program).
        /// If this is null then the class will detect the current/needed information by it self.</param>
        public Office2002(OfficeVersionReader versionReader)
            : base(versionReader)
        {
            // Runs the same check when a reader is passed in. A reader for another product is
            // rejected here.
            if (Version.Major<10 || VersionReader.Product != Evrefen.Office.OfficeProducts.Office)
                throw new System.NotSupportedException(String.Format(strings.T90018, GetType().Name, Enum.GetName(typeof(Evrefen.Office.OfficeProducts), Evrefen.Office.OfficeProducts.Office), 10));
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="Office2002"/> class.
        /// </summary>
		~Office2002()
		{
			// Finalization calls Dispose, so cleanup happens even when the caller never disposes.
			this.Dispose();
		}

		#endregion
	}
}
