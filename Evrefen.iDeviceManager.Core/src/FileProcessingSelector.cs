/*
 * Filters file and folder paths to files with a listed extension, yielding matching files as given
 * and searching each folder, optionally recursively, once per extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Evrefen.iDeviceManager
{
    public static class FileProcessingSelector
    {
        public static IEnumerable<string> GetSupportedFiles(IEnumerable<string> filesOrFolders,
            IEnumerable<string> searchFileExtensions, bool includeSubDirectories = false)
        {
            // As an iterator, these null checks run only once enumeration starts, not at call
            // time.
            if (filesOrFolders == null)
                throw new ArgumentNullException(nameof(filesOrFolders));
            if (searchFileExtensions == null)
                throw new ArgumentNullException(nameof(searchFileExtensions));

            var option = includeSubDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            // Copied so the caller's sequence is enumerated only once.
            var searchFileExtensionCopy = new List<string>(searchFileExtensions);
            foreach (string filePath in filesOrFolders)
            {
                if (File.Exists(filePath))
                {
                    // GetExtension keeps the leading dot, so list entries need one, e.g. ".jpg"
                    // matches "a.JPG".
                    string extension = Path.GetExtension(filePath);
                    if (searchFileExtensionCopy.Any(h => string.Equals(h, extension, StringComparison.OrdinalIgnoreCase)))
                        yield return filePath;
                }
                else if (Directory.Exists(filePath))
                {
                    // Each extension becomes a pattern such as "*.jpg"; paths that are neither
                    // file nor folder are skipped.
                    foreach (string searchFileExtension in searchFileExtensionCopy)
                    foreach (
                        string file in Directory.EnumerateFiles(filePath, "*" + searchFileExtension,
                            option))                        
                            yield return file;
                }
            }
        }
    }
}    
