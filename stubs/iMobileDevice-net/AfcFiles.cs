// Stand-in for imobiledevice-net's AFC file calls (the phone is a host): directories and files under
// <EVREFEN_PHONE_ROOT>/var/mobile/Media, answered in the shape the real library gives.
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;

namespace iMobileDevice.Afc
{
    public enum AfcFileMode
    {
        FopenRdonly = 1,
        FopenRw = 2,
        FopenWronly = 3,
        FopenWr = 4,
        FopenAppend = 5,
        FopenRdappend = 6
    }

    public partial interface IAfcApi
    {
        AfcError afc_read_directory(AfcClientHandle client, string path, out ReadOnlyCollection<string> directoryInformation);
        AfcError afc_get_file_info(AfcClientHandle client, string filename, out ReadOnlyCollection<string> fileInformation);
        AfcError afc_file_open(AfcClientHandle client, string filename, AfcFileMode fileMode, ref ulong handle);
        AfcError afc_file_read(AfcClientHandle client, ulong handle, byte[] data, uint length, ref uint bytesRead);
        AfcError afc_file_write(AfcClientHandle client, ulong handle, byte[] data, uint length, ref uint bytesWritten);
        AfcError afc_file_close(AfcClientHandle client, ulong handle);
    }

    public partial class AfcApi
    {
        private static readonly ConcurrentDictionary<ulong, FileStream> OpenFiles = new ConcurrentDictionary<ulong, FileStream>();
        private static long _lastHandle;

        private static string LocalPath(AfcClientHandle client, string path)
        {
            var relative = (path ?? string.Empty).Replace('\\', '/').TrimStart('/');
            return Path.Combine(client.Root, relative.Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// The entries of a folder, with "." and "..".
        /// </summary>
        public AfcError afc_read_directory(AfcClientHandle client, string path, out ReadOnlyCollection<string> directoryInformation)
        {
            directoryInformation = new ReadOnlyCollection<string>(new string[0]);
            if (client == null || client.IsInvalid)
                return AfcError.InvalidArg;
            var local = LocalPath(client, path);
            if (!Directory.Exists(local))
                return AfcError.ObjectNotFound;
            var names = new[] { ".", ".." }.Concat(Directory.EnumerateFileSystemEntries(local).Select(Path.GetFileName)).ToArray();
            directoryInformation = new ReadOnlyCollection<string>(names);
            return AfcError.Success;
        }

        /// <summary>
        /// Key/value pairs st_size, st_blocks, st_nlink, st_ifmt (S_IFDIR or S_IFREG), st_mtime and st_birthtime
        /// (nanoseconds since 1970).
        /// </summary>
        public AfcError afc_get_file_info(AfcClientHandle client, string filename, out ReadOnlyCollection<string> fileInformation)
        {
            fileInformation = new ReadOnlyCollection<string>(new string[0]);
            if (client == null || client.IsInvalid)
                return AfcError.InvalidArg;
            var local = LocalPath(client, filename);
            FileSystemInfo info;
            if (Directory.Exists(local))
                info = new DirectoryInfo(local);
            else if (File.Exists(local))
                info = new FileInfo(local);
            else
                return AfcError.ObjectNotFound;
            var isDirectory = info is DirectoryInfo;
            var size = isDirectory ? 0 : ((FileInfo)info).Length;
            fileInformation = new ReadOnlyCollection<string>(new[]
            {
                "st_size", size.ToString(),
                "st_blocks", ((size + 511) / 512).ToString(),
                "st_nlink", "1",
                "st_ifmt", isDirectory ? "S_IFDIR" : "S_IFREG",
                "st_mtime", ToNanoseconds(info.LastWriteTimeUtc),
                "st_birthtime", ToNanoseconds(info.CreationTimeUtc)
            });
            return AfcError.Success;
        }

        private static string ToNanoseconds(DateTime utc)
        {
            return ((utc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks * 100).ToString();
        }

        public AfcError afc_file_open(AfcClientHandle client, string filename, AfcFileMode fileMode, ref ulong handle)
        {
            if (client == null || client.IsInvalid)
                return AfcError.InvalidArg;
            var local = LocalPath(client, filename);
            FileStream stream;
            try
            {
                switch (fileMode)
                {
                    case AfcFileMode.FopenRdonly:
                        if (!File.Exists(local))
                            return AfcError.ObjectNotFound;
                        stream = new FileStream(local, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        break;
                    // Both append modes open the file write-only here. In AFC, FopenRdappend is a+
                    // (read and append), so reading from such a handle works there but fails in
                    // this stub.
                    case AfcFileMode.FopenAppend:
                    case AfcFileMode.FopenRdappend:
                        stream = new FileStream(local, FileMode.Append, FileAccess.Write);
                        break;
                    case AfcFileMode.FopenRw:
                        stream = new FileStream(local, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                        break;
                    default:
                        stream = new FileStream(local, FileMode.Create, FileAccess.ReadWrite);
                        break;
                }
            }
            catch (IOException)
            {
                return AfcError.IoError;
            }
            catch (UnauthorizedAccessException)
            {
                return AfcError.IoError;
            }

            handle = (ulong)Interlocked.Increment(ref _lastHandle);
            OpenFiles[handle] = stream;
            return AfcError.Success;
        }

        public AfcError afc_file_read(AfcClientHandle client, ulong handle, byte[] data, uint length, ref uint bytesRead)
        {
            if (client == null || client.IsInvalid || !OpenFiles.TryGetValue(handle, out var stream))
                return AfcError.InvalidArg;
            bytesRead = (uint)stream.Read(data, 0, (int)Math.Min(length, (uint)data.Length));
            return AfcError.Success;
        }

        public AfcError afc_file_write(AfcClientHandle client, ulong handle, byte[] data, uint length, ref uint bytesWritten)
        {
            if (client == null || client.IsInvalid || !OpenFiles.TryGetValue(handle, out var stream))
                return AfcError.InvalidArg;
            var count = (int)Math.Min(length, (uint)data.Length);
            stream.Write(data, 0, count);
            bytesWritten = (uint)count;
            return AfcError.Success;
        }

        public AfcError afc_file_close(AfcClientHandle client, ulong handle)
        {
            if (!OpenFiles.TryRemove(handle, out var stream))
                return AfcError.InvalidArg;
            stream.Dispose();
            return AfcError.Success;
        }
    }
}
