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

        public Stream Content { get; set; }

        public bool IsAudio { get; set; }

        public bool IsImage { get; set; }

        public bool IsVideo { get; set; }
    }
}
