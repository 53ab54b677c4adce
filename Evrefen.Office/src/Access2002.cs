using System;

using Evrefen.Common;

namespace Evrefen.Office
{
	/// <summary>
	/// Summary description for Access.
	/// </summary>
	public class Access2002 : Access2000, IDisabledElementsSupport
	{
        #region Fields

        /// <summary>
        /// Created lazily. Its Removed event drops it, so the next access builds a fresh list.
        /// </summary>
        private Data.DisabledElements _disabledelements;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Access2002"/> class.
        /// </summary>
        public Access2002()
        {
            // Disabled items need Access version 10 or later, a stricter guard than the Access2000
            // base class.
            if (base.Version.Major < 10 || base.VersionReader.Product != OfficeProducts.Access)
                throw new NotSupportedException(String.Format(strings.T90018, GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Access), 10));

            SetSupportedProperties();
        }
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Access2002"/> class.
        /// </summary>
        public Access2002(OfficeVersionReader versionReader)
            : base(versionReader)
        {
            if (base.Version.Major < 10 || base.VersionReader.Product != OfficeProducts.Access)
                throw new NotSupportedException(String.Format(strings.T90018, GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Access), 10));

            SetSupportedProperties();
        }
		/// <summary>
		/// Releases unmanaged resources and performs other cleanup operations before the
		/// <see cref="Access2002"/> is reclaimed by garbage collection.
		/// </summary>
		~Access2002()
        {
			Dispose();
        }

        #endregion

        #region Properties

        #region IDisabledElementsSupport Member

        /// <summary>
		/// Gets the disabled items.
		/// </summary>
		/// <value>The disabled items.</value>
		public virtual Data.DisabledElements DisabledItems
        {
			get
			{
				if (_disabledelements == null)
				{
					// The subscription is made only when the object is created, so each instance
					// has exactly one handler.
					_disabledelements = new Data.DisabledElements(this);
					_disabledelements.Removed += new EventHandler(Disabledelements_Removed);
				}
				return _disabledelements;
			}
		}
		#endregion

		#endregion

		#region Methods

		#region Public

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		
		public override void Dispose()
        {
			Reload();
			base.Dispose();
        }

        /// <summary>
        /// Reloads this instance.
        /// </summary>
        public override void Reload()
        {
			// Dropped before the base reload. The next access rebuilds the list against the
			// reloaded state.
			_disabledelements = null;
			base.Reload();

			SetSupportedProperties();
		}

		#region ISupportsOfficeFeature Member

		/// <summary>
		/// Sets the supported properties.
		/// </summary>
		protected internal override void SetSupportedProperties()
        {
			base.SetSupportedProperties();

			// The seventh flag, set here and not in the other applications, corresponds to the
			// disabled-items support added by this class.
			SetProperties(new SupportedFeatures(true, true, false, true, true, true, true));
		}
		#endregion

		#endregion

		#region Internal Member

		#region Data

		#region Disabledelements
		protected internal void Disabledelements_Removed(object sender, EventArgs e)
        {
			_disabledelements = null;
		}
		#endregion

		#endregion

		#endregion

		#endregion
	}
}
