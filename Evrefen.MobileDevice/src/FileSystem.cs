namespace Evrefen.MobileDevice
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using iMobileDevice.Afc;

    /// <summary>
    /// The media file system of a device, read and written through AFC.
    /// </summary>
    public sealed class FileSystem : IFileSystem
    {
        /// <summary>
        /// 64 KiB (65,536 bytes) per AFC read or write call; no single transfer is larger.
        /// </summary>
        private const uint BufferSize = 64 * 1024;
        /// <summary>
        /// AFC gives st_mtime and st_birthtime as nanoseconds counted from this UTC instant.
        /// </summary>
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public event EventHandler<ItemFoundEventArgs> FileFound;

        /// <summary>
        /// The subfolders of <paramref name="directory"/>; with a <paramref name="depth"/> above zero each one
        /// also carries its own subfolders, that many levels deep.
        /// </summary>
        public Task<IEnumerable<DirectoryInfo>> GetDirectoriesAsync(DeviceInfo device, DirectoryInfo directory, int depth, CancellationToken token)
        {
            // Each call opens its own AFC session and closes it before the task ends, so no
            // session is shared between calls.
            return Task.Run(() =>
            {
                using (var session = AfcSession.Open(device))
                {
                    // A null directory means the device root "/".
                    return (IEnumerable<DirectoryInfo>)ReadDirectories(session, Normalize(directory?.GetAbsolutePath()), depth, token);
                }
            }, token);
        }

        private static List<DirectoryInfo> ReadDirectories(AfcSession session, string path, int depth, CancellationToken token)
        {
            var result = new List<DirectoryInfo>();
            // A path that cannot be read yields no entries, so it looks like an empty folder.
            foreach (var entry in ReadEntries(session, path))
            {
                token.ThrowIfCancellationRequested();
                var entryPath = Combine(path, entry);
                // Each entry costs one file-info request to tell folders from files.
                if (!IsDirectory(session, entryPath))
                    continue;
                // At depth 0 no deeper level is read: those folders get an empty SubDirectories
                // and HasSubdirectories false, even when they do have subfolders. Depth 1 from "/"
                // gives "/DCIM" together with its direct subfolders.
                var subDirectories = depth > 0 ? ReadDirectories(session, entryPath, depth - 1, token) : new List<DirectoryInfo>();
                result.Add(new DirectoryInfo
                {
                    Name = entry,
                    Path = path,
                    SubDirectories = subDirectories,
                    HasSubdirectories = subDirectories.Any()
                });
            }

            return result;
        }

        public Task<IEnumerable<FileInfo>> GetFilesAsync(DeviceInfo device, DirectoryInfo directory, CancellationToken token)
        {
            return Task.Run(() =>
            {
                using (var session = AfcSession.Open(device))
                {
                    var path = Normalize(directory?.GetAbsolutePath());
                    var result = new List<FileInfo>();
                    foreach (var entry in ReadEntries(session, path))
                    {
                        token.ThrowIfCancellationRequested();
                        // Folders drop out here, because ReadFileInfo returns null for them.
                        var file = ReadFileInfo(session, Combine(path, entry));
                        if (file != null)
                            result.Add(file);
                    }

                    return (IEnumerable<FileInfo>)result;
                }
            }, token);
        }

        /// <summary>
        /// The files below <paramref name="directory"/> (all levels) whose extension is one of
        /// <paramref name="extensions"/> (compared without case); <see cref="FileFound"/> tells each one.
        /// </summary>
        public Task<IEnumerable<FileInfo>> SearchFilesAsync(DeviceInfo device, DirectoryInfo directory, string[] extensions, CancellationToken token)
        {
            return Task.Run(() =>
            {
                using (var session = AfcSession.Open(device))
                {
                    var result = new List<FileInfo>();
                    // A stack makes the walk depth-first, with the last-listed folder first. It
                    // has no recursion limit, however deep the tree.
                    var folders = new Stack<string>();
                    folders.Push(Normalize(directory?.GetAbsolutePath()));
                    // Cancellation is checked once per folder. Once the task is running,
                    // cancelling stops the walk and returns the files found so far; it does not
                    // throw.
                    while (folders.Count > 0 && !token.IsCancellationRequested)
                    {
                        var path = folders.Pop();
                        foreach (var entry in ReadEntries(session, path))
                        {
                            var entryPath = Combine(path, entry);
                            if (IsDirectory(session, entryPath))
                            {
                                folders.Push(entryPath);
                                continue;
                            }

                            // GetExtension keeps the dot, so entries in extensions must look like
                            // ".jpg". Null extensions matches every file; an empty array matches
                            // none.
                            var extension = System.IO.Path.GetExtension(entry);
                            if (extensions != null && !extensions.Any(e => string.Equals(e, extension, StringComparison.OrdinalIgnoreCase)))
                                continue;
                            var file = ReadFileInfo(session, entryPath);
                            if (file == null)
                                continue;
                            result.Add(file);
                            // Raised on the worker thread, once for each match, after the match is
                            // added to the result.
                            FileFound?.Invoke(this, new ItemFoundEventArgs(entryPath));
                        }
                    }

                    return (IEnumerable<FileInfo>)result;
                }
            }, token);
        }

        /// <summary>
        /// The file or folder (<see cref="FileInfo.IsDirectory"/>) at <paramref name="path"/>, or null when there is none.
        /// </summary>
        public Task<FileInfo> FindItemOfTypeAsync(DeviceInfo device, string path, Type type)
        {
            return Task.Run(() =>
            {
                using (var session = AfcSession.Open(device))
                {
                    // Unlike the other lookups here, a folder at the path is returned as well.
                    return ReadFileInfo(session, Normalize(path), true);
                }
            });
        }

        public Task<bool> ExistsFileAsync(DeviceInfo device, FileInfo item, CancellationToken token)
        {
            return Task.Run(() =>
            {
                using (var session = AfcSession.Open(device))
                {
                    // A folder at the path counts as not existing.
                    return ReadFileInfo(session, Normalize(item.GetAbsoluteFilePath())) != null;
                }
            }, token);
        }

        public Task CopyFileToAsync(DeviceInfo device, FileInfo source, string destination, CancellationToken token)
        {
            return Task.Run(() =>
            {
                using (var session = AfcSession.Open(device))
                {
                    CopyFile(session, source, destination, token);
                }
            }, token);
        }

        /// <summary>
        /// Copies each file into a temporary file and hands its path to <paramref name="fileRead"/>; the temporary
        /// file is deleted after the callback.
        /// </summary>
        public async Task CopyFilesToAsync(DeviceInfo device, IEnumerable<FileInfo> sources, Func<BufferContainer, Task> fileRead, CancellationToken token)
        {
            // One session serves all files. Each copy runs synchronously on the calling thread,
            // because nothing before the callback is awaited.
            using (var session = AfcSession.Open(device))
            {
                foreach (var source in sources)
                {
                    // Cancelling skips the remaining files without throwing.
                    if (token.IsCancellationRequested)
                        break;
                    // GetTempFileName creates an empty file, and CopyFile then overwrites it.
                    var temp = System.IO.Path.GetTempFileName();
                    try
                    {
                        CopyFile(session, source, temp, token);
                        // Metadata is read again after the copy; the given source is used when it
                        // cannot be read.
                        var file = ReadFileInfo(session, Normalize(source.GetAbsoluteFilePath())) ?? source;
                        // The temporary file is deleted as soon as this task completes, so the
                        // callback must be done with it by then.
                        await fileRead(new BufferContainer { File = file, Buffer = temp, FileReadFinished = true });
                    }
                    finally
                    {
                        // Also runs when the copy or the callback throws.
                        File.Delete(temp);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the local file <paramref name="source"/> to the device as <paramref name="destination"/>.
        /// </summary>
        public Task<bool> SaveFileAsync(DeviceInfo device, string source, FileInfo destination, CancellationToken token)
        {
            return Task.Run(() =>
            {
                using (var session = AfcSession.Open(device))
                using (var input = File.OpenRead(source))
                {
                    ulong handle = 0;
                    // A failed open returns false instead of throwing.
                    if (session.Afc.afc_file_open(session.Client, Normalize(destination.GetAbsoluteFilePath()), AfcFileMode.FopenWronly, ref handle) != AfcError.Success)
                        return false;
                    try
                    {
                        var buffer = new byte[BufferSize];
                        int read;
                        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            // Cancelling throws OperationCanceledException; the finally still
                            // closes the handle.
                            token.ThrowIfCancellationRequested();
                            uint written = 0;
                            // A short write counts as failure. Whatever was already written stays
                            // on the device.
                            if (session.Afc.afc_file_write(session.Client, handle, buffer, (uint)read, ref written) != AfcError.Success || written != read)
                                return false;
                        }

                        return true;
                    }
                    finally
                    {
                        // Runs on every exit, including after a failed write or a cancellation.
                        session.Afc.afc_file_close(session.Client, handle);
                    }
                }
            }, token);
        }

        private static void CopyFile(AfcSession session, FileInfo source, string destination, CancellationToken token)
        {
            ulong handle = 0;
            var error = session.Afc.afc_file_open(session.Client, Normalize(source.GetAbsoluteFilePath()), AfcFileMode.FopenRdonly, ref handle);
            if (error != AfcError.Success)
                throw new FileNotFoundException($"The file could not be opened on the device ({error}).", source.GetAbsoluteFilePath());
            try
            {
                // FileMode.Create replaces an existing local file of that name.
                using (var output = new FileStream(destination, FileMode.Create, FileAccess.Write))
                {
                    var buffer = new byte[BufferSize];
                    while (true)
                    {
                        token.ThrowIfCancellationRequested();
                        uint read = 0;
                        // A read error ends the loop just as end of file (0 bytes) does, with no
                        // exception.
                        if (session.Afc.afc_file_read(session.Client, handle, buffer, BufferSize, ref read) != AfcError.Success || read == 0)
                            break;
                        output.Write(buffer, 0, (int)read);
                    }
                }
            }
            finally
            {
                session.Afc.afc_file_close(session.Client, handle);
            }
        }

        private static IEnumerable<string> ReadEntries(AfcSession session, string path)
        {
            if (session.Afc.afc_read_directory(session.Client, path, out ReadOnlyCollection<string> entries) != AfcError.Success)
                return Enumerable.Empty<string>();
            // "." and ".." are removed; otherwise ReadDirectories and the search would visit the
            // same folder again and again without end.
            return entries.Where(e => e != "." && e != "..").ToArray();
        }

        private static Dictionary<string, string> ReadInfo(AfcSession session, string path)
        {
            if (session.Afc.afc_get_file_info(session.Client, path, out ReadOnlyCollection<string> info) != AfcError.Success)
                return null;
            var result = new Dictionary<string, string>();
            // AFC returns a flat key, value, key, value list, e.g.
            // ["st_size","42","st_ifmt","S_IFREG"]. A trailing key without a value is ignored.
            for (var i = 0; i + 1 < info.Count; i += 2)
                result[info[i]] = info[i + 1];
            return result;
        }

        private static bool IsDirectory(AfcSession session, string path)
        {
            var info = ReadInfo(session, path);
            // An entry without st_ifmt counts as a file.
            return info != null && info.TryGetValue("st_ifmt", out var format) && format == "S_IFDIR";
        }

        /// <summary>
        /// The file at <paramref name="path"/>, or null when it is missing or a folder (unless
        /// <paramref name="includeDirectory"/>).
        /// </summary>
        private static FileInfo ReadFileInfo(AfcSession session, string path, bool includeDirectory = false)
        {
            var info = ReadInfo(session, path);
            var isDirectory = info != null && info.TryGetValue("st_ifmt", out var format) && format == "S_IFDIR";
            if (info == null || (isDirectory && !includeDirectory))
                return null;
            // A missing or unparsable st_size gives Length 0.
            info.TryGetValue("st_size", out var size);
            ulong.TryParse(size, out var length);
            // "/DCIM/IMG_1.JPG" gives Name "IMG_1.JPG" and Path "/DCIM"; "/DCIM" gives Path "/".
            var index = path.LastIndexOf('/');
            return new FileInfo
            {
                Name = path.Substring(index + 1),
                Path = index <= 0 ? "/" : path.Substring(0, index),
                Length = length,
                IsDirectory = isDirectory,
                CreateDate = ToDate(info, "st_birthtime"),
                ModifiedDate = ToDate(info, "st_mtime")
            };
        }

        private static DateTime ToDate(Dictionary<string, string> info, string key)
        {
            // A missing or unparsable date gives DateTime.MinValue.
            if (!info.TryGetValue(key, out var value) || !long.TryParse(value, out var nanoseconds))
                return DateTime.MinValue;
            // 100 ns is one tick, so 1,600,000,000,000,000,000 ns becomes 16,000,000,000,000,000
            // ticks, which is 1,600,000,000 s after the epoch; the result is returned in local
            // time.
            return Epoch.AddTicks(nanoseconds / 100).ToLocalTime();
        }

        /// <summary>
        /// Combine("/", "DCIM") gives "/DCIM", and Combine("/DCIM", "a.jpg") gives "/DCIM/a.jpg".
        /// </summary>
        private static string Combine(string path, string name) => path.EndsWith("/") ? path + name : path + "/" + name;

        /// <summary>
        /// A device path with one leading slash and no doubled ones ("//DCIM" gives "/DCIM").
        /// </summary>
        private static string Normalize(string path)
        {
            if (string.IsNullOrEmpty(path))
                return "/";
            // Backslashes become slashes, so "DCIM\100APPLE" becomes "/DCIM/100APPLE".
            path = path.Replace('\\', '/');
            // One Replace turns "///" into "//", so the replacing repeats until no doubled slash
            // is left.
            while (path.Contains("//"))
                path = path.Replace("//", "/");
            return path.StartsWith("/") ? path : "/" + path;
        }
    }
}
