/*
 * Byte codes for how a contact is addressed; zero is Mrs.
 */
namespace Evrefen.IPhoneLib.Data
{
    public enum Salutation : byte
    {
        Mrs = 0,
        Mr = 1,
        Company = 2
    }
}
