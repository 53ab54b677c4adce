using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// Represent an simple item of iTunes backup, like a file or directory.
    /// </summary>
    public sealed class BackupItem
    {
        /// <summary>
        /// Gets the target file path, including file name.
        /// </summary>
        /// <value>The file path.</value>
        public string OriginalPath
        {
            // For a file, the directory part of Path is kept and the last segment is replaced by
            // Name, so the result can differ from Path when the local file name differs from the
            // item name.
            get
            {
                if (IsFolder) return Path;
                var directory = System.IO.Path.GetDirectoryName(Path);
                // GetDirectoryName returns null for a root or null path; in that case Path is
                // returned unchanged.
                return directory == null ? Path : System.IO.Path.Combine(directory, Name);
            }
        }



        /// <summary>
        /// Initializes a new instance of the <see cref="BackupItem"/> class.
        /// </summary>
        /// <param name="domain">The domain in which this backup file or directory is related to.</param>
        /// <param name="name">The name of this file or directory.</param>
        /// <param name="folder">if set to <c>true</c> when it is a folder.</param>
        /// <param name="path">The local path. If <paramref name="folder" /> is set to <c>true</c> the <paramref name="path" />
        /// must be a directory that exist.</param>
        public BackupItem(string domain, string name, bool folder, string path)
        {
            _domain = domain;

            Name = name;
            IsFolder = folder;
            Path = path;
            // The child list is created here for every item, so HasChildren and the recursive
            // walks never meet a null list.
            _children = new List<BackupItem>();
        }

        /// <summary>
        /// Adds the child.
        /// </summary>
        /// <param name="child">The child.</param>
        internal void AddChild(BackupItem child)
        {
            _children.Add(child);
        }

        /// <summary>
        /// Gets a child by path. The path must be something relative from backup public domain
        /// directory. If you have the target file in backup defined on DomainManager like
        /// '/var/mobile/Media/DCIM/100APPLE/IMG_1982.HEIC' then you must pass the path like this:
        /// '/Media/DCIM/100APPLE/IMG_1982.HEIC'.
        /// </summary>
        /// <param name="path">The path to a child item.</param>
        /// <returns>BackupItem.</returns>
        internal BackupItem GetChildWithPath(string path)
        {
            // A lone "/" means the item itself; any other path is resolved from the children, and
            // an empty string yields no match.
            if (path == "/") return this;
            var components = new List<string>(path.Split('/'));

            // Split on a leading slash yields an empty first segment, which is dropped so
            // "/Media/DCIM" starts matching at "Media".
            if (components[0] == string.Empty)
            {
                components.RemoveAt(0);
            }

            return ChildWithPathComps(components);
        }

        public void AddFileChildWithPath(string path, string localFilePath)
        {
            // A null path or "/" adds nothing, because there is no segment to name a file.
            if (path == null || path == "/") return;
            var components = new List<string>(path.Split('/'));

            if (components[0] == string.Empty)
            {
                components.RemoveAt(0);
            }

            AddChildForParents(components, localFilePath);
        }

        /// <summary>
        /// Gets the child with path.
        /// </summary>
        /// <param name="components">The components.</param>
        /// <returns>BackupItem.</returns>
        private BackupItem ChildWithPathComps(IList<string> components)
        {
            // The component list is consumed as the walk descends, so callers must not reuse it
            // after this call.
            if (components == null || components.Count == 0)
            {
                return null;
            }

            foreach (var child in _children)
            {
                // Only the first child whose Name matches the segment is followed; a later sibling
                // with the same name is never searched.
                if (child.Name != components[0]) continue;

                if (components.Count == 1)
                {
                    return child;
                }
                components.RemoveAt(0);
                return child.ChildWithPathComps(components);
            }

            return null;
        }

        private void AddChildForParents(IList<string> ancestors, string localFilePath)
        {
            if (ancestors == null || ancestors.Count == 0) return;
            // An existing child with the same name is reused, so adding "a/b" and then "a/c" gives
            // one "a" folder holding both files.
            var child = _children.FirstOrDefault(current => current.Name == ancestors[0]);
            // Every segment but the last becomes a folder with a null path; only the last segment
            // is a file and gets the local path.
            bool hasChildren = ancestors.Count > 1;
            if (child == null)
            {
                string path = null;
                if (!hasChildren)
                    path = localFilePath;

                child = new BackupItem(_domain, ancestors[0], hasChildren, path);

                _children.Add(child);
            }

            if (hasChildren)
            {
                ancestors.RemoveAt(0);
                child.AddChildForParents(ancestors, localFilePath);
            }
        }

        /// <summary>
        /// Finds an child item by name. If <paramref name="recursive"/> parameter is set to <code>true</code>, then the search will also try
        /// to find the item giving parameter <paramref name="text"/> on each children, recursively.
        /// </summary>
        /// <param name="text">The name to be find.</param>
        /// <param name="recursive">if set to <c>true</c> the search will be recursively on children with same rules.</param>
        /// <returns>BackupItem.</returns>
        internal BackupItem Find(string text, bool recursive = false, bool matchExact = false)
        {
            // Children are searched depth first before this item, so a matching descendant is
            // returned in preference to this item.
            if (recursive && HasChildren)
            {
                foreach (var child in _children)
                {
                    var temp = child.Find(text, true, matchExact);

                    if (temp != null)
                    {
                        return temp;
                    }
                }
            }

            // An exact match is an ordinal, case-sensitive comparison; otherwise any
            // case-insensitive substring of Name matches.
            if (matchExact)
            {
                if (string.Equals(Name, text)) return this;
                return null; // nothing found
            }

            if (Name != null && Name.IndexOf(text, StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            return $"Domain:{Domain}; Name:{Name}; IsFolder:{IsFolder}; Children:{Children.Count}; Path:{Path}; OriginalPath:{OriginalPath}";
        }

        /// <summary>
        /// Gets the domain from which this backup item belongs.
        /// </summary>
        /// <value>
        /// The name of domain name.
        /// </value>
        public string Domain => _domain;

        /// <summary>
        /// Gets a list of child items.
        /// </summary>
        /// <value>The backup items.</value>
        public IReadOnlyCollection<BackupItem> Children => _children.ToList().AsReadOnly();

        /// <summary>
        /// Gets a <code>true</code> value if this <see cref="BackupItem" /> contains any children.
        /// </summary>
        public bool HasChildren => _children != null && _children.Count > 0;

        /// <summary>
        /// Gets a value indicating whether gets a true value if this item is a folder.
        /// </summary>
        /// <value><c>true</c> if this instance is folder; otherwise, <c>false</c>.</value>
        public bool IsFolder { get; }

        /// <summary>
        /// Gets the name of this backup item.
        /// </summary>
        /// <value>Gets the name.</value>
        public string Name { get; }

        /// <summary>
        /// Gets local target path to file. If <see cref="IsFolder" /> is <code>false</code>
        /// then this <i>path</i> contains the full local file target path.
        /// </summary>
        /// <value>A <see cref="string" /> that represents the local file path.</value>
        public string Path { get; }

        private readonly List<BackupItem> _children;

        private readonly string _domain;
    }
}
