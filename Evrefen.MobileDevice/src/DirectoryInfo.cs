using System.Collections.Generic;

namespace Evrefen.MobileDevice
{
    /// <summary>
    /// A folder on the device: <see cref="Path"/> is its parent folder, <see cref="Name"/> its name.
    /// </summary>
    public class DirectoryInfo
    {
        public string Name { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// True when <see cref="SubDirectories"/> were read with the folder and it has some.
        /// </summary>
        public bool HasSubdirectories { get; set; }

        public List<DirectoryInfo> SubDirectories { get; set; } = new List<DirectoryInfo>();

        public string GetAbsolutePath()
        {
            if (string.IsNullOrEmpty(Name))
                return string.IsNullOrEmpty(Path) ? "/" : Path;
            var path = string.IsNullOrEmpty(Path) ? "/" : Path;
            return path.EndsWith("/") ? path + Name : path + "/" + Name;
        }
    }
}
