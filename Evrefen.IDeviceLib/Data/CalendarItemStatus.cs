namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Availability of a calendar item (availability column).
    /// </summary>
    public enum CalendarItemStatus : uint
    {
        Busy = 0,
        Free = 1,
        Tentative = 2,
        Unavailable = 3
    }
}
