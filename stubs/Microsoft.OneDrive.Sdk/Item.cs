// Stand-in for the Microsoft.OneDrive.Sdk entities Item, Folder, File, FileSystemInfo, Audio, Image, Video, Drive, Quota,
// UploadSession, ChunkedUploadSessionDescriptor.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.OneDrive.Sdk
{
    /// <summary>
    /// Only the properties read here; the library's Item has more, such as ParentReference and
    /// ETag.
    /// </summary>
    public class Item
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public DateTimeOffset? CreatedDateTime { get; set; }
        public DateTimeOffset? LastModifiedDateTime { get; set; }
        public long? Size { get; set; }
        public Stream Content { get; set; }
        public IItemChildrenCollectionPage Children { get; set; }
        public Folder Folder { get; set; }
        public File File { get; set; }
        public Audio Audio { get; set; }
        public Image Image { get; set; }
        public Video Video { get; set; }
        public FileSystemInfo FileSystemInfo { get; set; }
    }

    public class FileSystemInfo
    {
        public DateTimeOffset? CreatedDateTime { get; set; }
        public DateTimeOffset? LastModifiedDateTime { get; set; }
    }

    public class ChunkedUploadSessionDescriptor
    {
        public string Name { get; set; }
        public IDictionary<string, object> AdditionalData { get; set; }
    }

    public class Folder { public int? ChildCount { get; set; } }

    public class File { }

    public class Audio { }

    public class Image { }

    public class Video { }

    public class Drive
    {
        public Quota Quota { get; set; }
    }

    public class Quota
    {
        public long? Remaining { get; set; }
        public long? Total { get; set; }
        public long? Used { get; set; }
    }

    public class UploadSession
    {
        public string UploadUrl { get; set; }
    }

    public interface IItemChildrenCollectionPage : IList<Item>
    {
        ItemChildrenCollectionRequest NextPageRequest { get; }
    }
}
