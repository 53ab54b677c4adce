namespace Evrefen.MobileDevice
{
    /// <summary>
    /// Creates the transfer that copies a database of the device.
    /// </summary>
    public interface IDatabaseTransferFactory
    {
        IDatabaseTransfer Create(DatabaseName name);
    }
}
