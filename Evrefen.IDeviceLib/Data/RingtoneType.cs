/*
 * Byte-backed ringtone sources: unknown, custom, system tone and system sound.
 */
namespace Evrefen.IDeviceLib.Data
{
    public enum RingtoneType : byte
    {
        Unknown = 0,

        Custom = 1,

        SystemTone = 2,

        SystemSound = 3
    }
}
