/*
 * Byte keys naming photo extra fields; only Directory, FileName, FileSize and Orientation have
 * descriptive names, and the rest carry their number.
 */
namespace Evrefen.IPhoneLib.Data
{
    public enum PhotoExtrasIdentifier : byte
    {
        Directory = 1,
        FileName = 2,
        FileSize = 3,
        Number4 = 4,
        Number5 = 5,
        Number6 = 6,
        Number7 = 7,
        Number8 = 8,
        Number9 = 9,
        Orientation = 10,
        Number11 = 11,
        Number12 = 12,
        Number13 = 13
    }
}
