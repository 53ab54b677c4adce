using System;

using Evrefen.Office;
using Evrefen.Office.Data;

namespace Evrefen.Office
{
    /// <summary>
    /// Uses the Word 2002 object.
    /// Just one instance of this object is allowed to exist in memory.
    /// </summary>
    public class Word2002 : Word2000, IDisabledElementsSupport
    {
        #region Variables / Properties
        /// <summary>
        /// Contains the disabled items collection in the Word program.
        /// </summary>
        private DisabledElements _disabledelements;

        /// <summary>
        /// An array containing the disabled items setting by the object.
        /// The items in the array aren't loaded up automatically until some item in the department is changed or the array has become null.
        /// </summary>
        public DisabledElements DisabledItems
        {
            get
            {
                // The collection is built lazily. A Removed handler is attached to each new
                // instance so that any removal throws the collection away.
                if (_disabledelements == null)
                {
                    _disabledelements = new DisabledElements(this);
                    _disabledelements.Removed += new EventHandler(Disabledelements_Removed);
                }
                return this._disabledelements;
            }
        }
        #endregion
        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Word2002"/> class.
        /// </summary>
        public Word2002()
        {
            // Runs after the Word2000 constructor. Throws if the major version is below 10 or if
            // the reader is not for Word.
            if (Version.Major<10 || VersionReader.Product != Evrefen.Office.OfficeProducts.Word)
                throw new System.NotSupportedException(String.Format(strings.T90018, GetType().Name, Enum.GetName(typeof(Evrefen.Office.OfficeProducts), Evrefen.Office.OfficeProducts.Word), 10));

            // Called only after the check passes, so the 2002 feature set is never applied to an
            // unsupported install.
            this.SetSupportedProperties();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Word2002"/> class.
        /// </summary>
        /// <param name="versionReader">Can be provided when you need another set of information of the given component then the working component provides.
        /// (ie. Microsoft office information when using another Microsoft Office program).
        /// If this is null then the class will detect the current/needed information by it self.</param>
        public Word2002(OfficeVersionReader versionReader)
            : base(versionReader)
        {
            // Runs the same check when a reader is passed in. A reader for another product throws
            // even when its version is 10 or higher.
            if (Version.Major<10 || VersionReader.Product != Evrefen.Office.OfficeProducts.Word)
                throw new System.NotSupportedException(String.Format(strings.T90018, GetType().Name, Enum.GetName(typeof(Evrefen.Office.OfficeProducts), Evrefen.Office.OfficeProducts.Word), 10));

            this.SetSupportedProperties();
        }

        #endregion
        #region Other Functions
        /// <summary>
        /// Releases all resources used by this <see cref="Word2002"/> object.
        /// </summary>
        public override void Dispose()
        {
            // Cached data is cleared before the base releases its resources.
            this.Reload();
            base.Dispose();
        }
        /// <summary>
        /// Reloads settings the of <see cref="Word"/> object.
        /// Changing some setting with "qFixO2K2.Word" will call automatically this function.
        /// </summary>
        public override void Reload()
        {
            // Dropping the cache first makes the next read of DisabledItems build a fresh
            // collection with its own Removed handler.
            _disabledelements = null;

            base.Reload();
            //Set all the detection nad other base function once again.
            this.SetSupportedProperties();
        }
        /// <summary>
        /// Internal to save settings about the products that the class supports.
        /// </summary>
        internal protected override void SetSupportedProperties()
        {
            // The base settings are applied first, so the SetProperties call below overrides
            // whatever the 2000 level set.
            base.SetSupportedProperties();
            //Set the repairing options for Word.
            this.SetProperties(new SupportedFeatures(true, true, true, true, true, true, true));
            // Set after SetProperties because the 2002 level adds the VBA object model access
            // option.
            if (this.Security != null)
                this.Security.AccessVBOMSupport = true;
        }



        /// <summary>
        /// Raise event when one item is removed from the list. 
        /// Set the variable to null so it is reloaded when retrieved again.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal protected void Disabledelements_Removed(object sender, System.EventArgs e)
        {
            // Clearing the field is enough, because the getter rebuilds the collection on its next
            // read.
            _disabledelements = null;
        }

        #endregion
    }
}
