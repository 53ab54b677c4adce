// Stand-in for Dropbox.Api.Files (the folder, move, delete, upload, metadata and tag routes and their metadata).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Dropbox.Api.Files
{
    /// <summary>
    /// Each route fails with HttpRequestException and ignores its arguments; Dropbox.Api sends the
    /// request to Dropbox.
    /// </summary>
    public class FilesUserRoutes
    {
        public Task<ListFolderResult> ListFolderAsync(string path) => DropboxClient.Refuse<ListFolderResult>();

        public Task<CreateFolderResult> CreateFolderV2Async(string path, bool autorename = false) => DropboxClient.Refuse<CreateFolderResult>();

        public Task<RelocationResult> MoveV2Async(string fromPath, string toPath) => DropboxClient.Refuse<RelocationResult>();

        public Task<DeleteResult> DeleteV2Async(string path) => DropboxClient.Refuse<DeleteResult>();

        public Task<FileMetadata> UploadAsync(string path, WriteMode mode = null, bool autorename = false, DateTime? clientModified = null, Stream body = null) => DropboxClient.Refuse<FileMetadata>();

        public Task<Metadata> GetMetadataAsync(string path) => DropboxClient.Refuse<Metadata>();

        public Task TagsAddAsync(string path, string tagText) => DropboxClient.Refuse<object>();
    }

    public class WriteMode
    {
        public static readonly WriteMode Add = new WriteMode();
        public static readonly WriteMode Overwrite = new WriteMode();
    }

    public class Metadata
    {
        public string Name { get; set; }
        public string PathDisplay { get; set; }
        public string PathLower { get; set; }
        public bool IsFolder => this is FolderMetadata;
        public bool IsFile => this is FileMetadata;
        public FolderMetadata AsFolder => this as FolderMetadata;
        public FileMetadata AsFile => this as FileMetadata;
    }

    public class FolderMetadata : Metadata
    {
        public string Id { get; set; }
    }

    public class FileMetadata : Metadata
    {
        public string Id { get; set; }
        public ulong Size { get; set; }
        public DateTime ClientModified { get; set; }
        public DateTime ServerModified { get; set; }
    }

    public class ListFolderResult
    {
        public IList<Metadata> Entries { get; set; } = new List<Metadata>();
    }

    public class CreateFolderResult
    {
        public FolderMetadata Metadata { get; set; }
    }

    public class RelocationResult
    {
        public Metadata Metadata { get; set; }
    }

    public class DeleteResult
    {
        public Metadata Metadata { get; set; }
    }
}
