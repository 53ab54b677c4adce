namespace Evrefen.MobileDevice
{
    /// <summary>
    /// Errors of the device connection; the values are those of iMobileDevice's iDeviceError.
    /// </summary>
    public enum MobileDeviceError
    {
        Success = 0,
        InvalidArgument = -1,
        UnknownError = -2,
        NoDevice = -3,
        NotEnoughData = -4,
        SslError = -6,
        Timeout = -7
    }
}
