namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Stored as a byte. Woman, Man and Mister are aliases of 0 and 1, Company is 2, and Miss and
    /// Dr are pinned to 3 and 4.
    /// </summary>
    public enum Salutation : byte
    {
        Mrs,
        Mr,
        Company,
        Woman = Mrs,
        Man = Mr,
        Mister = Mr,
        Miss = 3,
        Dr = 4
    }
}
