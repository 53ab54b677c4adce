/*
 * Maps audio file extensions to fixed 32-bit integer codes stored as int.
 */
namespace Evrefen.IPhoneLib.Data
{
    public enum FileExtensionType : int
    {
        MP3 = 1297101600,
        M4R = 1295274528,
        M4A = 1295270176
    }
}
