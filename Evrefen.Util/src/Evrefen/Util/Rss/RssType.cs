namespace Evrefen.Util.Rss
{
    using System;

    /// <summary>
    /// all RSS types a system knows.
    /// </summary>
    [Serializable]
    public enum RssType : byte
    {
        /// <summary>
        /// General computer news.
        /// </summary>
        [EnumDescription(UseResourceSubFolder = true)]
        GeneralComputerNews,

        /// <summary>
        /// computer help.
        /// </summary>
        [EnumDescription(UseResourceSubFolder = true)]
        ComputerHelp,

        /// <summary>
        /// Windows 7 specific news.
        /// </summary>
        [EnumDescription(UseResourceSubFolder = true)]
        Windows
    }
}
