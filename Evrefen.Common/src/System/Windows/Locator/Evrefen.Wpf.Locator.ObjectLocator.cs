/*
 * Holds one process-wide ILocator, starting as a new ViewModelLocator; Register swaps it and
 * Current returns whichever was set last.
 */
namespace System.Windows.Locator
{
    /// <summary/>
    [Serializable]
    public static class ObjectLocator
    {
        #region Fields

        /// <summary/>
        private static ILocator _objLocator = new ViewModelLocator();

        #endregion Fields

        #region Properties

        /// <summary/>
        public static ILocator Current
        {
            get
            {
                return _objLocator;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary/>
        public static void Register(ILocator objLocatorToRegister)
        {
            // Rejecting null means Current never returns null.
            if (objLocatorToRegister == null)
                throw new ArgumentNullException("objLocatorToRegister");

            _objLocator = objLocatorToRegister;
        }

        #endregion Methods
    }
}
