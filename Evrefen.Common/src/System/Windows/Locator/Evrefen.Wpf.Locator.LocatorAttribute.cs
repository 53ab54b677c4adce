/*
 * Attribute carrying one Name string, given in the constructor and settable afterwards.
 */
namespace System.Windows.Locator
{
    /// <summary/>
    [Serializable]
    public class LocatorAttribute : Attribute
    {
        #region Properties

        /// <summary/>
        public string Name { get; set; }

        #endregion Properties

        #region Constructors

        public LocatorAttribute(string strName)
        {
            Name = strName;
        }

        #endregion Constructors
    }
}
