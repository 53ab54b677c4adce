using System.Web;

using Evrefen.Office.Data;

namespace Evrefen.Office
{
    /// <summary>
    /// Defines the required methods for supporting commons.
    /// </summary>
    public interface IOfficeCommon
    {
        /// <summary>
        /// Gets the CommonSettings of the product.
        /// </summary>
        OfficeCommon CommonSettings { get; }
    }
}
