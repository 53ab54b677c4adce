using System;
using System.Drawing;
using System.Collections.Generic;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface IPhotoAlbum
    {
        PhotoAlbumType AlbumType { get; }
        uint CachedPhotoCount { get; }
        uint? Id { get; }
        List<IPhoto> Photos { get; }
        string Title { get; }
        uint Z_Ent { get; }
        uint Z_Opt { get; }
    }
}
