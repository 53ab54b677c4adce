using System;
using System.Drawing;
using System.Collections.Generic;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface IPhoto
    {
        DateTime CaptureTime { get; }
        string Directory { get; }
        string FileName { get; }
        FilePathInfo FilePathInfo { get; }
        int Height { get; }
        uint? Id { get; }
        bool IsDeleted { get; }
        PhotoMediaOrientation Orientation { get; }
        Size Size { get; }
        FilePathInfo Thumbnail { get; }
        PhotoMediaType Type { get; }
        int UserRating { get; }
        int Width { get; }
    }
}
