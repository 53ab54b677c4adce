/*
 * Byte-backed mailbox account kinds numbered 0 to 3, with Unknown last.
 */
namespace Evrefen.IDeviceLib.Data
{
    public enum MailboxAccountType : byte
    {
        POP3 = 0,

        Exchange = 1,

        IMAP = 2,

        Unknown = 3
    }
}
