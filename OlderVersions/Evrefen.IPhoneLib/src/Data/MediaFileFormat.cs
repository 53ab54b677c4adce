/*
 * Byte codes for media file formats; Unknown is zero, and Apple Lossless has two separate values.
 */
namespace Evrefen.IPhoneLib.Data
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
