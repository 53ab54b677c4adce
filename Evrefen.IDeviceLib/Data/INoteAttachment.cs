using System;
using System.Windows.Forms;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface INoteAttachment
    {
        uint? Attachment1Id { get; }
        uint? AttachmentId { get; }
        DateTime? CreationDate { get; }
        FilePathInfo FileInfo { get; }
        string FileName { get; }
        ulong? FileSize { get; }
        int? Height { get; }
        uint Id { get; }
        string Identifier { get; }
        DateTime? ModificationDate { get; }
        Orientation? Orientation { get; }
        string Type { get; }
        int? Width { get; }
    }
}
