using System.Web;

using Evrefen.Office.Data;

namespace Evrefen.Office
{
    /// <summary>
    /// Defines the required methods for supporting folders.
    /// </summary>
    public interface IFolderSupport
    {
        /// <summary>
        /// Gets the folders of the product.
        /// </summary>
        Folder[] Folders { get; }
    }
}
