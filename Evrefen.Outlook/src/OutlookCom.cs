namespace Evrefen.Outlook
{
    #region Eventhandlers Outlook Common

    /// <summary>
    /// SignatureEvent
    /// </summary>
    internal delegate void SignatureHandler(Evrefen.Outlook.Data.SignatureCollection signCol);
    /// <summary>
    /// EMailEvent
    /// </summary>
    internal delegate void EMailProfileHandler(Evrefen.Outlook.Data.EMailCollection emCol, bool single);
    /// <summary>
    /// JournalEvent
    /// </summary>
    internal delegate void JournalHandler(Evrefen.Outlook.Data.JournalCollection jourCol);
    /// <summary>
    /// AttachmentEvents
    /// </summary>
    internal delegate void AttachmentHandler(Evrefen.Outlook.Data.AttachmentCollection attachCollection);
    /// <summary>
    /// PSTFileCollectionEvents
    /// </summary>
    internal delegate void PSTFileHandler(Evrefen.Outlook.Data.PSTFileCollection pstCol);
    /// <summary>
    /// Reparaturoptionen
    /// </summary>
    internal delegate bool RepairHandler(bool options, bool toolbars, bool savedEMail, bool olkGroin, bool factorySetting);
    /// <summary>
    /// Sicherheitseinstellungen
    /// </summary>
    internal delegate void OLKSecurityDataHandler(Evrefen.Outlook.Data.OLKSecurityDatas secDatas);

    #endregion
}
