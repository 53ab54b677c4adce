/*
 * Byte codes for what an SMS carries: text, an image, or unknown.
 */
namespace Evrefen.IPhoneLib.Data
{
    public enum SMSContentType : byte
    {
        Text = 0,
        Image = 4,
        Unknown = 5
    }
}
