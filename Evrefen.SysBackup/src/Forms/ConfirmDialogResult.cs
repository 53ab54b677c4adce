namespace Evrefen.SysBackup.Forms
{
    /// <summary>
    /// The values are ordered YesAll, Yes, NoAll, No, starting at 0.
    /// </summary>
    public enum ConfirmDialogResult
        : byte
    {
        /// <summary>
        /// Ja für Alle.
        /// </summary>
        YesAll = 0,
        /// <summary>
        /// Ja
        /// </summary>
        Yes,
        /// <summary>
        /// Nein für Alle.
        /// </summary>
        NoAll,
        /// <summary>
        /// Nein
        /// </summary>
        No
    }
}
