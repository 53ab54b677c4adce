/*
 * Bit flags for device lookup using bits 1, 2 and 3 (values 2, 4, 8).
 */
namespace Evrefen.MobileDevice
{
    internal enum UsbMuxLookupOptions
    {
        DEVICE_LOOKUP_USBMUX = 1 << 1,
        DEVICE_LOOKUP_NETWORK = 1 << 2,
        DEVICE_LOOKUP_PREFER_NETWORK = 1 << 3
    }
}
