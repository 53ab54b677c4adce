using System.Linq;

namespace Evrefen.IPhoneLib
{
    /// <summary>
    /// Life cycle - Notifiacation messages.
    /// </summary>
    public enum NotificationMessage
    {
        /// <summary>
        /// Device connected to the computer
        /// </summary>
        Connected = 1,

        /// <summary>
        /// Device disconnected from the computer
        /// </summary>
        Disconnected = 2,

        /// <summary>
        /// unknown
        /// </summary>
        Unknown = 3
    }
}
