using System;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface ICalendarAlarm
    {
        uint? Id { get; }
        int OwnerId { get; }
        DateTime? TriggerDate { get; }
        TimeSpan? TriggerInterval { get; }
    }
}
