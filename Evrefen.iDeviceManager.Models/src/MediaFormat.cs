/*
 * Lists media formats; an unset value defaults to Jpeg (0), while Unknown is 255.
 */
namespace Evrefen.iDeviceManager
{
    public enum MediaFormat
    {
        Jpeg,
        Quicktime,
        PNG,
        GIF,
        MP4,
        Heic,
        Unknown = 0xff
    }
}
