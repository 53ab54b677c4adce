/*
 * Starts at 1 with no gaps, so Quiet is 21. No member is 0, which leaves
 * default(AvailabilityValues) as an unnamed value.
 */
namespace Evrefen.Common.WMI
{
    public enum AvailabilityValues : byte
    {
        Other = 1,
        Unknown,
        Will_Run_Not_Powersaver,
        Warning,
        Will_Testing,
        Not_Applicable,
        Shutdown,
        Offline,
        Non_Operating,
        Downgraded,
        Not_Installed,
        InstallationError,
        Powersaver_Unknown,
        Powersaver_Low_Energy_Status,
        Powersaver_Standby,
        Energy_Cycle,
        Powersaver_Mode_Warning,
        Stopped,
        Not_Ready,
        Not_Configured,
        Quiet
    }
}
