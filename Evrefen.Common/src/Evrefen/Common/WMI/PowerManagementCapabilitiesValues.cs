/*
 * Counts from Unknown at 0 to PlannedReactivationSupports at 7, one byte each.
 */
namespace Evrefen.Common.WMI
{
    public enum PowerManagementCapabilitiesValues : byte
    {
        Unknown,
        NotSupported,
        Disabled,
        Enabled,
        AutomaticPowersaverMode,
        Powersaver_Adjustable,
        Energy_Circle_Supported,
        PlannedReactivationSupports
    }
}
