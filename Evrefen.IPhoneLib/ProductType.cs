using System.Linq;

namespace Evrefen.IPhoneLib
{
    /// <summary>
    /// Key from dictionary <c>ProductTypes</c>.
    /// </summary>
    public enum ProductType : byte
    {
        /// <summary>
        /// Zero is the default of any enum, so an unset ProductType reads as Unknown.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// iPhone
        /// </summary>
        iPhone = 1,

        /// <summary>
        /// iPad
        /// </summary>
        iPad = 2,

        /// <summary>
        /// iPod
        /// </summary>
        iPod = 3,

        /// <summary>
        /// Apple TV
        /// </summary>
        AppleTV = 4,
        AppleTVDevice = AppleTV
    }
}
