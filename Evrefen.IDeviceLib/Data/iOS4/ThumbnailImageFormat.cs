/*
 * Byte-backed thumbnail formats: two named by size, plus code 4.
 */
namespace Evrefen.IDeviceLib.Data.iOS4
{
    public enum ThumbnailImageFormat : byte
    {
        Width320_Height320 = 0,

        Width320_Height480 = 1,

        Format4 = 4
    }
}
