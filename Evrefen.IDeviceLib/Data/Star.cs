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

        FiveStars = 5,

        /// <summary>
        /// Other names of the ratings used by the callers.
        /// </summary>
        Star1 = OneStar, Star2 = TwoStars, Star3 = ThreeStars, Star4 = FourStars, Star5 = FiveStars,

        Star_1 = OneStar, Star_2 = TwoStars, Star_3 = ThreeStars, Star_4 = FourStars, Star_5 = FiveStars
    }
}
