using System.IO;
using Evrefen.Common;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// file.IsFileInUse(): whether another handle holds the file (FileFunctions.IsFileInUse).
    /// </summary>
    internal static class FileInUseExtensions
    {
        public static bool IsFileInUse(this FileInfo fileInfo)
        {
            return FileFunctions.IsFileInUse(fileInfo);
        }

        public static bool IsFileInUse(this string filePath)
        {
            return FileFunctions.IsFileInUse(filePath);
        }
    }
}
