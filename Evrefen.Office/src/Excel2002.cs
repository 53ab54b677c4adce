using System;

using Evrefen.Office;
using Evrefen.Office.Data;

namespace Evrefen.Office
{
    /// <summary>
    /// Uses the Excel 2002 object.
    /// Just one instance of this object is allowed to exist in memory.
    /// </summary>
    public class Excel2002 : Excel2000, IDisabledElementsSupport
    {
        #region Variables / Properties

        /// <summary>
        /// Contains the disabled items collection in the Excel program.
        /// </summary>
        private DisabledElements _disabledelements;

        

        #endregion
        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Excel2002"/> class.
        /// </summary>
        public Excel2002()
        {
            // Runs after the base constructor has finished, so Version and VersionReader are
            // already filled. Any major version below 10, or a reader for a product other than
            // Excel, throws NotSupportedException before any 2002 setting is applied.
            if (Version.Major<10 || VersionReader.Product != Evrefen.Office.OfficeProducts.Excel)
                throw new System.NotSupportedException(String.Format(strings.T90018, GetType().Name, Enum.GetName(typeof(Evrefen.Office.OfficeProducts), Evrefen.Office.OfficeProducts.Excel), 10));
            // Called only after the version check passes, so the 2002 feature set is never applied
            // to an unsupported install.
            this.SetSupportedProperties();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Excel2002"/> class.
        /// </summary>
        /// <param name="versionReader">Can be provided when you need another set of information of the given component then the working component provides.
        /// (ie. Microsoft office information when using another Microsoft Office program).
        /// If this is null then the class will detect the current/needed information by it self.</param>
        public Excel2002(OfficeVersionReader versionReader) : base(versionReader)
        {
            if (Version.Major<10 || VersionReader.Product != Evrefen.Office.OfficeProducts.Excel)
                throw new System.NotSupportedException(String.Format(strings.T90018, GetType().Name, Enum.GetName(typeof(Evrefen.Office.OfficeProducts), Evrefen.Office.OfficeProducts.Excel), 10));
            this.SetSupportedProperties();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="Excel2002"/> class.
        /// </summary>
        ~Excel2002()
        {
            // The finalizer goes through Dispose, which also runs Reload. Cached data is therefore
            // dropped even when the caller never disposes.
            this.Dispose();
        }

        #endregion
        #region Other Functions

        /// <summary>
        /// Releases all resources used by this <see cref="Excel2002"/> object.
        /// </summary>
        public override void Dispose()
        {
            // Clears the cached disabled items and the base caches before the base releases its
            // resources.
            this.Reload();
            base.Dispose();
        }
        /// <summary>
        /// Reloads settings the of <see cref="Excel"/> object.
        /// Changing some setting with "qFixO2K2.Excel" will call automatically this function.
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
            //Set the repairing options for Excel.
            this.SetProperties(new SupportedFeatures(true, true, true, true, true, true, true));
            // Set after SetProperties because the 2002 level adds the VBA object model access
            // option to the security settings.
            if (this.Security != null)
                this.Security.AccessVBOMSupport = true;
        }

        /// <summary>
        /// Raise event when one item is removed from the list.
        /// Set the variable to null so it is reloaded when retrieved again.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Disabledelements_Removed(object sender, System.EventArgs e)
        {
            // Clearing the field is enough, because the DisabledItems getter rebuilds the
            // collection on its next read.
            _disabledelements = null;
        }

        #endregion

        #region IDisabledElementsSupport ledelementsSupport

        /// <summary>
        /// An array containing the disabled items setting by the object.
        /// The items in the array aren't loaded up automatically until some item in the department is changed or the array has become null.
        /// </summary>
        public virtual DisabledElements DisabledItems
        {
            get
            {
                // The collection is built lazily. A Removed handler is attached to each new
                // instance so that any removal throws the whole collection away.
                if (this._disabledelements ==null)
                {
                    this._disabledelements = new DisabledElements(this);
                    this._disabledelements.Removed += new EventHandler(this.Disabledelements_Removed);
                }
                return this._disabledelements;
            }
        }

        #endregion
    }
}
