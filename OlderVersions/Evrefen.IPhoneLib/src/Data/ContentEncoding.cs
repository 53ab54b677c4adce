/*
 * Byte-sized codes for how content is encoded, from Base64 to Binary.
 */
namespace Evrefen.IPhoneLib.Data
{
    public enum ContentEncoding : byte
    {
        Base64 = 0,
        QuotedPrintable = 1,
        UTF7 = 2,
        UTF8 = 3,
        Binary = 4
    }
}
