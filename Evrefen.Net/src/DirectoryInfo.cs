/*
 * Holds the metadata of one online-storage folder; OneDriveClient fills it from a drive item and
 * leaves Path unset.
 */
using System;

namespace Evrefen.Net
{
    /// <summary>
    /// A folder of an online storage.
    /// </summary>
    public class DirectoryInfo
    {
        /// <summary>
        /// OneDriveClient addresses the folder by this value when it lists, creates in, renames or
        /// deletes it.
        /// </summary>
        public string Id { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public DateTimeOffset? CreateDate { get; set; }

        public DateTimeOffset? ModifiedDate { get; set; }

        /// <summary>
        /// OneDriveClient sets this true when the item's children were not loaded, so true may only
        /// mean unknown.
        /// </summary>
        public bool HasSubdirectories { get; set; }
    }
}
