/*
 * Contract to check whether the device service exists and is running.
 */
namespace Evrefen.MobileDevice.AMD
{
    public interface IAmdService
    {
        bool IsInstalled();

        bool IsRunning();
    }
}
