using System.Collections.Generic;

namespace Evrefen.IDeviceLib.Backup
{
    /// <summary>
    /// A node of the tree a backup's file records make: a domain, a folder of a path on the device,
    /// or a file (with the record's local copy as Path).
    /// </summary>
    internal class BackupNode : IBackupNode
    {
        private readonly List<BackupNode> _children = new List<BackupNode>();

        internal BackupNode(string domain, string pathOnDevice, string name, string path, bool isFolder)
        {
            Domain = domain;
            PathOnDevice = pathOnDevice;
            Name = name;
            Path = path;
            IsFolder = isFolder;
        }

        public string Domain { get; private set; }
        public string PathOnDevice { get; private set; }
        public string Path { get; private set; }
        public string Name { get; private set; }
        public bool IsFolder { get; private set; }

        public bool HasChildren
        {
            get { return _children.Count > 0; }
        }

        public IBackupNode[] Children
        {
            get { return _children.ToArray(); }
        }

        /// <summary>
        /// The child folder of that name, made when missing.
        /// </summary>
        internal BackupNode GetOrAddFolder(string name)
        {
            var folder = _children.Find(c => c.IsFolder && c.Name == name);
            if (folder == null)
            {
                folder = new BackupNode(Domain, PathOnDevice.Length == 0 ? name : PathOnDevice + "/" + name, name, null, true);
                _children.Add(folder);
            }
            return folder;
        }

        internal void Add(BackupNode child)
        {
            _children.Add(child);
        }
    }
}
