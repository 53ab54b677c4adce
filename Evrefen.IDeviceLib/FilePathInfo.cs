namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// A file on the device: its directory, name, size and kind. Made from a directory and a name,
    /// or from a full path when the name is null.
    /// </summary>
    public class FilePathInfo
    {
        public FilePathInfo(string path, string fileName, ulong size, FileType type)
        {
            if (fileName == null && path != null)
            {
                var separator = path.LastIndexOf('/');
                fileName = path.Substring(separator + 1);
                path = separator > 0 ? path.Substring(0, separator) : "/";
            }
            Path = path;
            Name = fileName;
            Size = size;
            Type = type;
        }

        public FilePathInfo(FileSystem fileSystem, string filePath)
            : this(filePath, null, fileSystem.Exists(filePath) ? fileSystem.GetFileSize(filePath) : 0, FileType.File)
        {
        }

        public string Path { get; private set; }
        public string Name { get; private set; }
        public ulong Size { get; private set; }
        public FileType Type { get; private set; }

        public string FullFilePath
        {
            get { return Path == null ? Name : FileSystem.Combine(Path, Name ?? string.Empty); }
        }

        public string Extension
        {
            get { return System.IO.Path.GetExtension(Name ?? string.Empty); }
        }
    }
}
