/*
 * Starts at 1, so Not_Applicable is 5 and 0 is unnamed.
 */
namespace Evrefen.Common.WMI
{
    public enum StatusInfoValues : byte
    {
        Other = 1,
        Unknown,
        Enabled,
        Disabled,
        Not_Applicable
    }
}
