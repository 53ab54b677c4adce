namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// Device family, taken from the device's ProductType value (for example iPhone8,1).
    /// </summary>
    public enum ProductType : byte
    {
        Unknown = 0,
        iPhone = 1,
        iPad = 2,
        iPod = 3,
        AppleTV = 4
    }
}
