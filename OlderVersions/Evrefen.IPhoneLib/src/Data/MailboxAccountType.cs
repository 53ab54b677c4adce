/*
 * Byte codes for mail account protocols, with Unknown as the last value.
 */
namespace Evrefen.IPhoneLib.Data
{
    public enum MailboxAccountType : byte
    {
        POP3 = 0,
        Exchange = 1,
        IMAP = 2,
        Unknown = 3
    }
}
