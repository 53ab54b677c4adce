/*
 * Byte-backed contact property kinds with non-sequential codes from 3 to 23.
 */
namespace Evrefen.IDeviceLib.Data
{
    public enum PropertyType : byte
    {
        PhoneFax = 3,
        Email = 4,
        Address = 5,
        Ringtone = 16,
        Website = 22,
        CombinedFirstLastName = 23,
    }
}
