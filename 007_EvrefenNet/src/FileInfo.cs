using System;
using System.IO;

namespace Evrefen.Net
{
    /// <summary>
    /// A file of an online storage; <see cref="Content"/> is the stream to upload or the downloaded content.
    /// </summary>
    public class FileInfo
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public DateTimeOffset? CreateDate { get; set; }

        public DateTimeOffset? ModifiedDate { get; set; }

        public ulong Length { get; set; }

        /// <summary>
        /// An empty stream at first: the photos page copies a file's content into it (PhotosViewModel.CopyToNetFileInfo).
        /// </summary>
        public Stream Content { get; set; } = new MemoryStream();

        public bool IsAudio { get; set; }

        public bool IsImage { get; set; }

        public bool IsVideo { get; set; }
    }
}
