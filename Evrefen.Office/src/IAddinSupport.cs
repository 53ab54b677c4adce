using System.Web;

using Evrefen.Office.Data;

namespace Evrefen.Office
{
    /// <summary>
    /// Defines the required methods for supporting addins.
    /// </summary>
    public interface IAddinSupport
    {
        /// <summary>
        /// Gets the Addins of the product.
        /// </summary>
        Addin[] Addins { get; }
    }
}
