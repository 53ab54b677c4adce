using System;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface IPhotoAlbumJoin
    {
        uint AlbumId { get; }
        void Destroy();
        void Insert();
        uint PhotoId { get; }
        uint? Photo_FOK { get; }
        void Update();
    }
}
