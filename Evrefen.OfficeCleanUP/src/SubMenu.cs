using System;

namespace Evrefen.OfficeCleanUP
{
    /// <summary>
    /// Sub Menu bit enumeration
    /// </summary>
    [Serializable]
    [Flags]
    public enum SubMenu : byte
    {
        /// <summary>
        /// Import menu
        /// </summary>
        Import = 1,

        /// <summary>
        /// Export menu
        /// </summary>
        Export = 2,

        /// <summary>
        /// Remove menu
        /// </summary>
        Remove = 4,

        /// <summary>
        /// Minimize to tray
        /// </summary>
        MinToTray = 8,

        /// <summary>
        /// Repair Outlook PST file
        /// </summary>
        StartRepairPSTTool = 16,

        /// <summary>
        /// Repair Outlook OST file
        /// </summary>
        StartRepairOSTTool = 32,

        /// <summary>
        /// The disable the search download menu prompt
        /// </summary>
        DisableSearchDownloadPrompt = 64,

        /// <summary>
        /// The disable sub menu control
        /// </summary>
        DisableSubMenuControl = 128
    }
}
