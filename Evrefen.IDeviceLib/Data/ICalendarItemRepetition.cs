using System;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface ICalendarItemRepetition
    {
        DateTime? EndDate { get; }
        FrequencyType Frequency { get; }
        uint? Id { get; }
        uint Interval { get; }
        uint OwnerId { get; }
        string UUId { get; }
        uint WeekStart { get; }
    }
}
