/*
 * Byte-backed mailbox account kinds; Pop3 is an alias of POP3, and Mobile_Me comes after Unknown.
 */
using System;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Enum MailboxAccountType
    /// </summary>
    public enum MailboxAccountType : byte
    {
        POP3 = 0,
        Exchange = 1,
        IMAP = 2,
        Unknown = 3,
        Pop3 = POP3,
        Mobile_Me = 4
    }
}
