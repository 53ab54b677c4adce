using Evrefen.SysBackup.Resources;

namespace Evrefen.SysBackup
{
    /// <summary>
    /// Art des Statushinweises.
    /// </summary>
    public enum ProtocolType
    : byte
    {
        /// <summary>
        /// Information
        /// </summary>
        Info = 0,

        /// <summary>
        /// Nachricht
        /// </summary>
        Warn = 1,

        /// <summary>
        /// Fehler
        /// </summary>
        Error = 2,

        /// <summary>
        /// O.K.
        /// </summary>
        OK = 3
    }
}
