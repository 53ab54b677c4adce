/*
 * Device service kinds; each member has a same-named identifier string in Services.
 */
namespace Evrefen.MobileDevice
{
    internal enum DeviceServices
    {
        Afc,
        HouseArrest,
        DebugServer,
        FileRelay,
        HeartBeat,
        MobileBackup,
        MobileBackup2,
        MobileSync,
        SpringBoard,
        Screenshot,
        NotificationProxy,
        MobileImageMounter
    }
}
