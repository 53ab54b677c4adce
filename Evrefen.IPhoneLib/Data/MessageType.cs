using System;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Enumeration MessageType
    /// </summary>
    [Flags()]
    public enum MessageType : byte
    {
        /// <summary>
        /// SMS Type
        /// </summary>
        SMS = 1,

        /// <summary>
        /// MMS Type
        /// </summary>
        MMS = 2,
        /// <summary>
        /// iMessage Type
        /// </summary>
        iMessage = 4

    }
}
