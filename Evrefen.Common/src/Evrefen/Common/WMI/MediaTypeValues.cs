/*
 * Members count up from 0 without gaps, so Harddisk is 12 and Disk_8_Inch is 22. The explicit
 * NULL_ENUM_VALUE of 23 is the next free number. Numbered suffixes tell same-size entries apart.
 */
namespace Evrefen.Common.WMI
{
    public enum MediaTypeValues : byte
    {
        Unknown_Format,
        Disk_5_25_Inch,
        Disk_3_5_Inch,
        Disk_3_5_Inch0,
        Disk_3_5_Inch1,
        Disk_3_5_Inch2,
        Disk_5_25_Inch0,
        Disk_5_25_Inch1,
        Disk_5_25_Inch2,
        Disk_5_25_Inch3,
        Disk_5_25_Inch4,
        RemovableDisk_NonDisk,
        Harddisk,
        Disk_3_5_Inch3,
        Disk_3_5_Inch4,
        Disk_5_25_Inch5,
        Disk_5_25_Inch6,
        Disk_3_5_Inch5,
        Disk_3_5_Inch6,
        Disk_5_25_Inch7,
        Disk_3_5_Inch7,
        Disk_3_5_Inch8,
        Disk_8_Inch,
        NULL_ENUM_VALUE = 23
    }
}
