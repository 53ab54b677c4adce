namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Kind of a calendar item row (entity_type column).
    /// </summary>
    public enum EntityType : uint
    {
        None = 0,
        Event = 2,
        Task = 3
    }
}
