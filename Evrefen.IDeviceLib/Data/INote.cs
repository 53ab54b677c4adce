using System;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface INote
    {
        uint? AccountId { get; }
        INoteAttachment[] Attachments { get; }
        string Content { get; }
        DateTime? CreationDate { get; }
        uint? Folder { get; }
        uint Id { get; }
        bool IsHtmlContent { get; }
        DateTime? ModificationDate { get; }
        string Title { get; }
    }
}
