using System.ComponentModel;
using System.ComponentModel.Design;
using Xunit;

namespace Evrefen.Common.Tests
{
    /// <summary>
    /// Tests start behind the component licence: a design-time context grants it.
    /// </summary>
    public class DesigntimeLicence
    {
        public DesigntimeLicence()
        {
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
        }
    }

    [CollectionDefinition("Licensed")]
    public class LicensedCollection : ICollectionFixture<DesigntimeLicence>
    {
    }
}
