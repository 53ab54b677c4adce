/*
 * Byte codes for SMS direction; zero means Unknown, and received and sent follow.
 */
namespace Evrefen.IPhoneLib.Data
{
    public enum SMSType : byte
    {
        Unknown = 0,
        Received = 2,
        Sent = 3
    }
}
