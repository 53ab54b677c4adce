/*
 * Unknown is 0 and the default, and values run up to WritableOnce at 4.
 */
namespace Evrefen.Common.WMI
{
    public enum AccessValues : byte
    {
        Unknown,
        Readable,
        Writable,
        Read_Write_Support,
        WritableOnce
    }
}
