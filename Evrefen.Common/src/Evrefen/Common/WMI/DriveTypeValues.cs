/*
 * Counts from Unknown at 0 up to RAM_Disk at 6.
 */
namespace Evrefen.Common.WMI
{
    public enum DriveTypeValues : byte
    {
        Unknown,
        No_Root_Directory,
        Removable_Disk,
        Local_Disk,
        Network_Disk,
        CD,
        RAM_Disk
    }
}
