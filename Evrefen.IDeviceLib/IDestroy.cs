namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// A row that can delete itself from its database.
    /// </summary>
    public interface IDestroy
    {
        void Destroy();
    }
}
