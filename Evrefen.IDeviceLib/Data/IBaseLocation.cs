using System;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface IBaseLocation
    {
        long? ID { get; }
        string Path { get; }
    }
}
