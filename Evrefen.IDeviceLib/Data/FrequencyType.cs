namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Recurrence frequency of a calendar item as the calendar database stores it.
    /// </summary>
    public enum FrequencyType : uint
    {
        None = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3,
        Yearly = 4
    }
}
