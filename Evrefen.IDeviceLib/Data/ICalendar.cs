using System;
using Evrefen.Common.PList;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface ICalendar
    {
        string Color { get; }
        string ExternalId { get; }
        string ExternalIdTag { get; }
        PlistRoot ExternalRepository { get; }
        uint? Id { get; }
        bool IsColorDisplayed { get; }
        ICalendarItem[] Items { get; }
        uint Number { get; }
        uint StoreId { get; }
        string Title { get; }
        string Type { get; }
        string UUId { get; }
    }
}
