using System;
using Evrefen.IDeviceLib.Data.iOS4;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface IContactLabel
    {
        void Destroy();
        string Label { get; }
        ushort LabelNr { get; }
        string LabelOriginal { get; }
        LabelType LabelType { get; }
        void Serialize();
    }
}
