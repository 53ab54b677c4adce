/*
 * Byte-backed media file format codes 0 to 6, with two values for Apple lossless files.
 */
namespace Evrefen.IDeviceLib.Data
{
    public enum MediaFileFormat : byte
    {
        Unknown = 0,

        AppleLosslessAudioFile = 1,

        Ringtone = 2,

        MPEG_AudioFile = 3,

        AAC_AudioFile = 4,

        Purchased_AAC_AudioFile = 5,

        AppleLosslessAudioFile2 = 6
    }
}
