/*
 * Rating from zero to five stars, where each value equals its star count.
 */
namespace Evrefen.IPhoneLib.Data
{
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
