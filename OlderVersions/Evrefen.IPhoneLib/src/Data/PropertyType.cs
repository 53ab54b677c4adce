/*
 * Byte codes classifying a contact property, such as phone, email or website.
 */
namespace Evrefen.IPhoneLib.Data
{
    public enum PropertyType : byte
    {
        PhoneFax = 3,
        Email = 4,
        Unknown = 5,
        System = 16,
        Website = 22
    }
}
