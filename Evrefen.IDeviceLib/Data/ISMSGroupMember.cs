/*
 * Read-only group member contract: nullable ID, group ID, raw and normalized address, country and
 * culture.
 */
using System.Globalization;

namespace Evrefen.IDeviceLib.Data
{
    public interface ISMSGroupMember
    {
        int? ID { get; }
        int GroupID { get; }
        string Address { get; }
        string Country { get; }
        CultureInfo CountryCulture { get; }
        PhoneNumber AddressNormalized { get; }
    }
}
