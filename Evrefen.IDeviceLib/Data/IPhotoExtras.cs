using System;
using System.Drawing;
using System.Collections.Generic;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface IPhotoExtras
    {
        void Destroy();
        uint? Id { get; }
        PhotoExtrasIdentifier Identifier { get; }
        uint PhotoId { get; }
        int Sequence { get; }
        void Serialize();
        object Value { get; }
    }
}
