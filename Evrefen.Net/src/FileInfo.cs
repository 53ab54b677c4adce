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

        /// <summary>
        /// The full path of the file (in the storage, or on the PC for a file to upload).
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// The tag an upload marks the file with (<see cref="NetFileInfoTag.AddTag"/>).
        /// </summary>
        public string Tag { get; set; }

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

        /// <summary>
        /// The storage the file was uploaded to; <see cref="SetBasicPropertiesAsync"/> goes there.
        /// </summary>
        public IStorageClient Storage { get; set; }

        public System.Threading.Tasks.Task SetBasicPropertiesAsync(BasicProperties properties) => Storage.SetBasicPropertiesAsync(this, properties);
    }
}
