namespace Evrefen.MobileDevice
{
    /// <summary>
    /// Whether a device can be used: None, or what keeps it from being paired.
    /// </summary>
    public enum ConnectivityState
    {
        None,
        PasswordProtected,
        PairingDialogResponsePending,
        UserDeniedPairing
    }
}
