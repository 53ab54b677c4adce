using System;
using System.Drawing;
using System.Collections.Generic;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface IMediaFile
    {
        long BaseLocationID { get; }
        string Extension { get; }
        FileExtensionType ExtensionType { get; }
        string FullFilePath { get; }
        long? ID { get; }
        string Location { get; }
        int LocationType { get; }
        MediaFileFormat MediaFileFormat { get; set; }
        ulong Size { get; }
        string Name { get; }
        void Serialize(bool newFile);
        int? SubID { get; }
        Object Tag { get; }
        FileType Type { get; }
    }
}
