namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Byte-backed so a UserRating byte converts directly. Values above 5 convert without error but
    /// have no name.
    /// </summary>
    public enum Star : byte
    {
        NonStars = 0,

        OneStar = 1,

        TwoStars = 2,

        ThreeStars = 3,

        FourStars = 4,

        FiveStars = 5
    }
}
