using System;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface INoteAccount
    {
        uint DefaultStoreId { get; }
        uint Id { get; }
        INote[] Items { get; }
        string Name { get; }
    }
}
