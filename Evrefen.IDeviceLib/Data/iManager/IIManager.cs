using System;

namespace Evrefen.IDeviceLib.Data.iManager
{
    /// <summary>
    /// The app information row of the iManager phone app's database.
    /// </summary>
    public interface IIManager
    {
        uint Id { get; }
        string UniqueIdentifier { get; }
        Version AppVersion { get; }
    }
}
