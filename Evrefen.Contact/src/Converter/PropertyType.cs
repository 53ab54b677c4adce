/*
 * Byte codes stored in a contact's Property field to mark its kind.
 */
namespace Evrefen.Contact.Converter
{
    public enum PropertyType : byte
    {
        PhoneFax = 3,
        Email = 4,
        Address = 5,
        Ringtone = 16,
        Website = 22,
        CombinedFirstLastName = 23
    }
}
