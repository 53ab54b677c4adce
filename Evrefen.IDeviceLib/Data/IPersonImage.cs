using System;
using System.Drawing;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface IPersonImage
    {
        void Destroy();
        Image Image { get; }
        uint? PersonId { get; }
        void Serialize();
    }
}
