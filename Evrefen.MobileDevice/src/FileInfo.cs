using System;

namespace Evrefen.MobileDevice
{
    /// <summary>
    /// A file on the device: <see cref="Path"/> is its folder on the device, <see cref="Name"/> its file name.
    /// </summary>
    public class FileInfo
    {
        public string Name { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// The size in bytes.
        /// </summary>
        public ulong Length { get; set; }

        /// <summary>
        /// The size in bytes as the transfer limits count it.
        /// </summary>
        public uint Size => (uint)Math.Min(Length, uint.MaxValue);

        public DateTime CreateDate { get; set; }

        public DateTime ModifiedDate { get; set; }

        /// <summary>
        /// A folder, as <see cref="IFileSystem.FindItemOfTypeAsync"/> may find one at the path asked for.
        /// </summary>
        public bool IsDirectory { get; set; }

        public string Extension => System.IO.Path.GetExtension(Name);

        public string NameWithoutExtension => System.IO.Path.GetFileNameWithoutExtension(Name);

        /// <summary>
        /// Image or video by the extension, else Other.
        /// </summary>
        public UnifiedFileType FileType
        {
            get
            {
                var extension = Extension?.ToUpperInvariant();
                if (Array.IndexOf(Known.ImageExtensionsUpper, extension) >= 0)
                    return UnifiedFileType.Image;
                if (Array.IndexOf(Known.VideoExtensionsUpper, extension) >= 0)
                    return UnifiedFileType.Video;
                return UnifiedFileType.Other;
            }
        }

        public FileInfo Clone() => (FileInfo)MemberwiseClone();

        public string GetFileNameForDisplay() => Name;

        /// <summary>
        /// The name, shortened to <paramref name="maxLength"/> characters: its start, "..." and its last
        /// <paramref name="endLength"/> characters.
        /// </summary>
        public string GetFileNameForDisplay(int maxLength, int endLength)
        {
            if (Name == null || Name.Length <= maxLength)
                return Name;
            return Name.Substring(0, maxLength - endLength - 3) + "..." + Name.Substring(Name.Length - endLength);
        }

        /// <summary>
        /// The full path of the file on the device ("/DCIM/100APPLE/IMG_0001.JPG").
        /// </summary>
        public string GetAbsoluteFilePath()
        {
            var path = string.IsNullOrEmpty(Path) ? "/" : Path;
            return path.EndsWith("/") ? path + Name : path + "/" + Name;
        }
    }
}
