using System.Web;

using Evrefen.Office.Data;

namespace Evrefen.Office
{
    /// <summary>
    /// Defines the required methods and properties for supporting outlook journals.
    /// </summary>
    public interface IOutlookJournalSupport
    {
        /// <summary>
        /// Gets the journal entries of the product.
        /// </summary>
        Journal[] Journals { get; }
    }
}
