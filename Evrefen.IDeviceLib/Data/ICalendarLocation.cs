using System;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface ICalendarLocation
    {
        string AddressBookId { get; }
        uint? AlarmOwnerId { get; }
        uint? Id { get; }
        uint? ItemOwnerId { get; }
        string Title { get; }
    }
}
