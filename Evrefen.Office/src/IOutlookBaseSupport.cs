using System.Web;

using Evrefen.Office.Data;

namespace Evrefen.Office
{
    /// <summary>
    /// Defines the required methods for supporting outlook functionality.
    /// </summary>
    public interface IOutlookBaseSupport : IOutlookJournalSupport
    {
        /// <summary>
        /// Gets or sets a value determining whether the Exchange Server Security is in use.
        /// </summary>
        bool UseExchangeServerSecurity { get; set; }

        /// <summary>
        /// Gets the available Exchange accounts and IMAP accounts.
        /// </summary>
        EMail[] EMails { get; }

        /// <summary>
        /// Gets the the MAPI (.pst) files un-archived (imported) to the current Office profile.
        /// </summary>
        PSTFile[] PSTFiles { get; }

        /// <summary>
        /// Gets the available email signatures.
        /// </summary>
        Signature[] Signatures { get; }

        /// <summary>
        /// Starts the PST repair tool.
        /// </summary>
        void StartPSTRepairTool();

        /// <summary>
        /// Starts the OST repair tool.
        /// </summary>
        void StartOSTRepairTool();

        /// <summary>
        /// Gets a value indicating whether there is any MS Exchange account existing in the profile.
        /// </summary>
        bool ExistsExchangeAccount { get; }
    }
}
