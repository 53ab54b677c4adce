using System.Web;

using Evrefen.Office.Data;

namespace Evrefen.Office
{
    /// <summary>
    /// Defines the required methods for supporting the DisabledItems.
    /// </summary>
    public interface IDisabledElementsSupport
    {
        /// <summary>
        /// Gets the DisabledItems of the product.
        /// </summary>
        DisabledElements DisabledItems { get; }
    }
}
