using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// The device file system over AFC: absolute device paths with '/' separators.
    /// </summary>
    public class FileSystem
    {
        private readonly Device _device;

        internal FileSystem(Device device)
        {
            _device = device;
        }

        public static FileSystem GetInstance()
        {
            // Null when no Device was made yet or it is not connected.
            var device = Device.GetInstance();
            return device == null ? null : device.FileSystem;
        }

        public string TempPath
        {
            get
            {
                // The directory is created on demand, checked on every read.
                if (!Directory.Exists(_device.TempPath))
                    Directory.CreateDirectory(_device.TempPath);
                return _device.TempPath;
            }
        }

        /// <summary>
        /// Read on each use, so the AFC handle of a new connection is picked up.
        /// </summary>
        private IntPtr Afc
        {
            get { return _device.AFCHandle; }
        }

        /// <summary>
        /// AFC's key/value info of a path (st_size, st_ifmt, ...); empty when the path does not exist.
        /// </summary>
        public Dictionary<string, string> GetFileInfo(string path)
        {
            var result = new Dictionary<string, string>();
            var dict = IntPtr.Zero;
            // A missing path gives an empty dictionary rather than an exception.
            if (MobileDevice.AFCFileInfoOpen(Afc, path, ref dict) != 0 || dict == IntPtr.Zero)
                return result;
            IntPtr key, value;
            // A failed read or a null key or value ends the list.
            while (MobileDevice.AFCKeyValueRead(dict, out key, out value) == 0 && key != IntPtr.Zero && value != IntPtr.Zero)
                result[Marshal.PtrToStringAnsi(key)] = Marshal.PtrToStringAnsi(value);
            // Closed only on the path where it was opened.
            MobileDevice.AFCKeyValueClose(dict);
            return result;
        }

        public bool IsJailbreak
        {
            get { return _device.IsJailbreak; }
        }

        internal Device Device
        {
            get { return _device; }
        }

        /// <summary>
        /// Size and kind of a device file (S_IFDIR counts as a directory, else a file).
        /// </summary>
        public void GetFileInfo(string path, out ulong size, out FileType type)
        {
            var info = GetFileInfo(path);
            string value;
            // A missing st_size gives 0.
            size = info.TryGetValue("st_size", out value) ? ulong.Parse(value) : 0;
            type = FileType.File;
        }

        /// <summary>
        /// The files of a device directory with their sizes.
        /// </summary>
        public FilePathInfo[] GetFilePathInfos(string path)
        {
            // Directories are left out; each file costs one more file info request for its size.
            return GetFiles(path).Select(name => new FilePathInfo(path, name, GetFileSize(Combine(path, name)), FileType.File)).ToArray();
        }

        public bool Exists(string path)
        {
            var dict = IntPtr.Zero;
            // Only checks that the info can be opened, so it is true for files and directories
            // alike.
            if (MobileDevice.AFCFileInfoOpen(Afc, path, ref dict) != 0)
                return false;
            MobileDevice.AFCKeyValueClose(dict);
            return true;
        }

        public bool IsDirectory(string path)
        {
            string type;
            // A missing path gives false, as its info dictionary is empty.
            return GetFileInfo(path).TryGetValue("st_ifmt", out type) && type == "S_IFDIR";
        }

        public bool ExistsDirectory(string path)
        {
            return IsDirectory(path);
        }

        public ulong GetFileSize(string path)
        {
            string size;
            // 0 for a missing path, so an empty file and a missing one look the same.
            return GetFileInfo(path).TryGetValue("st_size", out size) ? ulong.Parse(size) : 0;
        }

        /// <summary>
        /// Names of the entries of a directory, without "." and "..".
        /// </summary>
        private List<string> GetEntries(string path)
        {
            var dir = IntPtr.Zero;
            // Unlike the other calls here, a directory that cannot be opened throws.
            if (MobileDevice.AFCDirectoryOpen(Afc, path, ref dir) != 0)
                throw new DirectoryNotFoundException(string.Format("Path '{0}' were not found", path));
            var entries = new List<string>();
            string entry = null;
            // A null entry marks the end of the listing.
            while (MobileDevice.AFCDirectoryRead(Afc, dir, ref entry) == 0 && entry != null)
                if (entry != "." && entry != "..")
                    entries.Add(entry);
            MobileDevice.AFCDirectoryClose(Afc, dir);
            return entries;
        }

        public string[] GetDirectories(string path)
        {
            // Each entry costs one file info request to tell directories from files.
            return GetEntries(path).Where(name => IsDirectory(Combine(path, name))).ToArray();
        }

        public string[] GetFiles(string path)
        {
            // Anything not a directory counts as a file, including an entry whose info cannot be
            // read.
            return GetEntries(path).Where(name => !IsDirectory(Combine(path, name))).ToArray();
        }

        /// <summary>
        /// File names matching a pattern with * and ? (case-insensitive), e.g. "*.JPG".
        /// </summary>
        public string[] GetFiles(string path, string searchPattern)
        {
            // Example: "*.JPG" becomes ^.*\.JPG$. Escaping first keeps every other character
            // literal, and the anchors make the whole name match.
            var regex = new Regex("^" + Regex.Escape(searchPattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
            return GetFiles(path).Where(name => regex.IsMatch(name)).ToArray();
        }

        public bool HasFiles(string path, bool recursive)
        {
            if (GetFiles(path).Length > 0)
                return true;
            // The files of this directory are checked before recursing; the search stops at the
            // first directory holding a file.
            return recursive && GetDirectories(path).Any(dir => HasFiles(Combine(path, dir), true));
        }

        public bool CreateDirectory(string path)
        {
            return MobileDevice.AFCDirectoryCreate(Afc, path) == 0;
        }

        public bool DeleteFile(string path)
        {
            // A missing path returns false without calling remove.
            return Exists(path) && MobileDevice.AFCRemovePath(Afc, path) == 0;
        }

        public bool DeleteDirectory(string path, bool recursive)
        {
            if (!IsDirectory(path))
                return false;
            // The contents go first; results of the inner deletes are ignored, only the remove of
            // path itself decides the result.
            if (recursive)
            {
                foreach (var file in GetFiles(path))
                    DeleteFile(Combine(path, file));
                foreach (var dir in GetDirectories(path))
                    DeleteDirectory(Combine(path, dir), true);
            }
            return MobileDevice.AFCRemovePath(Afc, path) == 0;
        }

        public bool Rename(string sourcePath, string destinationPath)
        {
            return MobileDevice.AFCRenamePath(Afc, sourcePath, destinationPath) == 0;
        }

        public void CopyFile(string sourcePath, string destinationPath)
        {
            // No progress is reported; the destination is opened in Write mode, so it is created
            // or truncated.
            using (var source = DeviceFileStream.OpenRead(_device, sourcePath))
            using (var destination = DeviceFileStream.OpenWrite(_device, destinationPath))
                source.CopyTo(destination);
        }

        /// <summary>
        /// Copies a device file to a local file, overwriting it. Returns false when the source is missing.
        /// </summary>
        public bool Download(string sourcePath, string destinationFile)
        {
            return Download(sourcePath, destinationFile, null, null);
        }

        public bool Download(string sourcePath, string destinationFile, Action<string, ProgressEventArgs> progress, DateTime? fileTime)
        {
            if (!Exists(sourcePath))
                return false;
            // FileMode.Create overwrites an existing local file; FileShare.Read lets others read
            // it while it is written.
            using (var source = DeviceFileStream.OpenRead(_device, sourcePath))
            using (var destination = File.Open(destinationFile, FileMode.Create, FileAccess.Write, FileShare.Read))
                Copy(source, destination, sourcePath, source.Length, progress);
            // Set after both streams are closed, so the last write cannot change the time again.
            if (fileTime.HasValue)
                File.SetLastWriteTime(destinationFile, fileTime.Value);
            return true;
        }

        /// <summary>
        /// The device file in memory, or null when it is missing.
        /// </summary>
        public Stream Download(string sourcePath, Action<string, ProgressEventArgs> progress)
        {
            if (!Exists(sourcePath))
                return null;
            var memory = new MemoryStream();
            using (var source = DeviceFileStream.OpenRead(_device, sourcePath))
                Copy(source, memory, sourcePath, source.Length, progress);
            // Rewound so the caller reads from the start; the caller owns the stream and disposes
            // it.
            memory.Position = 0;
            return memory;
        }

        public Stream Download(string sourcePath)
        {
            // The cast picks this overload; a bare null would also fit Download(string, string).
            return Download(sourcePath, (Action<string, ProgressEventArgs>)null);
        }

        public bool Upload(string sourceFile, string destinationPath)
        {
            return Upload(sourceFile, destinationPath, DateTime.Now, null);
        }

        /// <summary>
        /// Writes the whole stream (from its start) to a device file, overwriting it.
        /// </summary>
        public bool Upload(Stream source, string destinationPath)
        {
            // A stream that cannot seek is written from its current position.
            if (source.CanSeek)
                source.Position = 0;
            using (var destination = DeviceFileStream.OpenWrite(_device, destinationPath))
                source.CopyTo(destination);
            return true;
        }

        public bool Upload(string sourceFile, string destinationPath, DateTime fileTime)
        {
            return Upload(sourceFile, destinationPath, fileTime, null);
        }

        /// <summary>
        /// Copies a local file to the device, overwriting it; a missing parent directory is created.
        /// </summary>
        public bool Upload(string sourceFile, string destinationPath, DateTime fileTime, Action<string, ProgressEventArgs> progress)
        {
            if (!File.Exists(sourceFile))
                throw new FileNotFoundException(string.Format("File '{0}' not found.", sourceFile), sourceFile);
            // The parent is the part before the last '/'. For "/x" the separator is at 0 and the
            // check is skipped.
            var separator = destinationPath.LastIndexOf('/');
            if (separator > 0 && !ExistsDirectory(destinationPath.Substring(0, separator)))
                CreateDirectory(destinationPath.Substring(0, separator));
            using (var source = File.OpenRead(sourceFile))
            using (var destination = DeviceFileStream.OpenWrite(_device, destinationPath))
                Copy(source, destination, sourceFile, source.Length, progress);
            return true;
        }

        private static void Copy(Stream source, Stream destination, string name, long length, Action<string, ProgressEventArgs> progress)
        {
            // Copies in 64 KB chunks and reports progress after each one with the bytes so far,
            // e.g. a 150 KB file reports 65536, 131072, then 153600.
            var buffer = new byte[64 * 1024];
            int read;
            long done = 0;
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                destination.Write(buffer, 0, read);
                done += read;
                if (progress != null)
                    progress(name, new ProgressEventArgs(done, length, 0));
            }
        }

        /// <summary>
        /// Joins a device directory and a name with one '/'.
        /// </summary>
        public static string Combine(string path, string name)
        {
            // All slashes at the join are trimmed, e.g. Combine("/a/", "/b") gives "/a/b" and
            // Combine("/", "x") gives "/x".
            return path.TrimEnd('/') + "/" + name.TrimStart('/');
        }

        /// <summary>
        /// Joins device path parts with one '/' between each.
        /// </summary>
        public static string CombinePath(params string[] parts)
        {
            // An empty array throws, since Aggregate without a seed needs one element; a single
            // part is returned unchanged.
            return parts.Aggregate((path, name) => Combine(path, name));
        }
    }
}
