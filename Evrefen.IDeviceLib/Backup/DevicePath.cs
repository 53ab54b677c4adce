/*
 * Models one file or directory on a connected device, reached through a named service, as a node
 * in the FileSystemItem tree. Each node wraps an IDPathInfo snapshot that supplies its device,
 * service, date and size. RefreshChildren lists the directory again and reconciles the child nodes
 * with that listing: matching nodes are kept and updated, which cascades down through loaded
 * subdirectories. Rename, move and delete call the Device object first and then change or refresh
 * the tree, so the nodes follow what the device now holds.
 */
using Evrefen.IDeviceLib.Core;
using Evrefen.IDeviceLib.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;

namespace Evrefen.IDeviceLib.Backup
{
    /// <summary>
    /// Sorting uses DisplayName alone, so two nodes with equal display names compare as equal.
    /// </summary>
    public class DevicePath : FileSystemItem, IComparable<DevicePath>
    {
        /// <summary>
        /// Snapshot that Device, Service, DateModified and the file length read from; it changes
        /// only through UpdatePathInfo or RefreshPathInfo, so these values can lag behind the
        /// device.
        /// </summary>
        private IDPathInfo _idPathInfo;
        public FileSystem Device
        {
            get
            {
                return _idPathInfo.Device;
            }
        }
        public string Service
        {
            get
            {
                return _idPathInfo.Service;
            }
        }
        public override ObservableCollection<FileSystemItem> Children
        {
            get
            {
                return _children;
            }
        }
        /// <summary>
        /// On the first read of a file node, copies the file from the device into the temp folder
        /// and caches the local path. Directories give whatever is already cached. If the copy
        /// fails, the field stays null and the next read tries again.
        /// </summary>
        public override string CachedFilePath
        {
            get
            {
                if ((_cachedFilePath == null) && !IsDirectory)
                {
                    try
                    {
                        string tmpPath = Path.Combine(Path.GetTempPath(), DisplayName);
                        tmpPath = BackupUtilities.IncrementFilePathIfNeeded(tmpPath);
                        // The extension comes from the device filename, so the local copy keeps it
                        // even when DisplayName differs from RelativePath.
                        tmpPath = Path.ChangeExtension(tmpPath, Path.GetExtension(this.RelativePath));
                        if (this.Device.CopyFile(FullPath, tmpPath))
                        {
                            _cachedFilePath = tmpPath;
                        }
                    }
                    catch (DirectoryNotFoundException e)
                    {
                        // Only a missing directory is wrapped here; any other exception from the
                        // copy reaches the caller unchanged.
                        throw new Exception("Device path directory not found", e);
                    }
                }
                return _cachedFilePath;
            }
        }
        public override DateTime? DateModified
        {
            get
            {
                return _idPathInfo.DateModified;
            }
        }
        /// <summary>
        /// A file returns the size from its snapshot. A directory returns null until its children
        /// are loaded; after that it returns its own snapshot length plus every child's length,
        /// recursively. For example, 64 plus children of 100 and 200 gives 364, but any child
        /// returning null, such as an unloaded subdirectory, makes the whole result null.
        /// </summary>
        public override UInt64? FileLength
        {
            get
            {
                if (!IsDirectory)
                    return _idPathInfo.FileLength;
                else
                {
                    UInt64 totalLength;
                    UInt64? nullableTotalLength;

                    if (!_childrenAreLoaded)
                    {
                        nullableTotalLength = null;
                        return nullableTotalLength;
                    }

                    totalLength = _idPathInfo.FileLength;
                    lock (_children)
                    {
                        foreach (FileSystemItem child in Children)
                        {
                            UInt64? childLength = child.FileLength;
                            if (!childLength.HasValue)
                            {
                                nullableTotalLength = null;
                                return nullableTotalLength;
                            }
                            else
                                totalLength += childLength.Value;
                        }
                    }

                    return totalLength;
                }
            }
        }
        /// <summary>
        /// A name starting with '.' sets the hidden bit and a directory sets the directory bit;
        /// both can apply, so a directory named ".cfg" yields 0x12.
        /// </summary>
        public override UInt32 WinStyleFileAttributes
        {
            get
            {
                UInt32 fileAttribute = 0;

                if (this.RelativePath.Length > 0 && this.RelativePath[0] == '.')
                {
                    fileAttribute |= 0x00000002; //FILE_ATTRIBUTE_HIDDEN
                }
                if (IsDirectory)
                    fileAttribute |= 0x00000010; //FILE_ATTRIBUTE_DIRECTORY

                return fileAttribute;
            }
        }
        internal override bool AcceptsDrop
        {
            get
            {
                return (IsDirectory);
            }
        }
        /// <summary>
        /// Only nodes in the "/" service can refuse: the listed top-level paths return false and
        /// every other path returns true, as do all paths in any other service.
        /// </summary>
        public override bool ShouldDelete
        {
            get
            {
                // Require strict directory checking because device heirarchies aren't
                // clearly defined in a single directory heirarchy.
                if (_idPathInfo.Service == @"/")
                {
                    switch (this.FullPath)
                    {
                        case @"/":
                        case @"/DCIM":
                        case @"/iTunes_Control":
                        case @"/Photos":
                        case @"/PhotoData":
                            return false;
                        default:
                            return true;
                    }
                }
                else
                    return true;
            }
        }
        /// <summary>
        /// Reads ParentNode without a null check, so this must only be called on a node that has a
        /// parent.
        /// </summary>
        public bool IsAppDirectoryRoot
        {
            get
            {
                return ParentNode.FSIType == ItemType.AppAccess;
            }
        }
        /// <summary>
        /// Walks up ParentNode until it reaches a node of type Device; it returns null if that node
        /// is not a DeviceRoot.
        /// </summary>
        public DeviceRoot DeviceRootFSI
        {
            get
            {
                FileSystemItem fsi = this;
                while (fsi.FSIType != ItemType.Device)
                    fsi = fsi.ParentNode;
                return fsi as DeviceRoot;
            }
        }

        /// <summary>
        /// Held while RefreshChildren reconciles _children with the device listing.
        /// </summary>
        readonly object _lockObject = new object();
        /// <summary>
        /// Set for the length of a refresh so that a nested RefreshChildren call on the same node
        /// returns at once.
        /// </summary>
        bool _isRefreshingChildren;

        /// <summary>
        /// The root "/" of a service is the only node that cannot be renamed; deletion from the
        /// context menu follows the same rule.
        /// </summary>
        public override bool CanBeRenamed
        {
            get
            {
                return _relativePath != @"/";
            }
        }
        internal override bool CanBeRemoved
        {
            get
            {
                return true;
            }
        }

        #region ContextMenu

        public override bool HandlesContextMenu_Open
        {
            get { return true; }
        }
        public override bool HandlesContextMenu_OpenWith
        {
            get { return !IsDirectory; }
        }
        public override bool HandlesContextMenu_AddBookmark
        {
            get { return IsDirectory; }
        }
        public override bool HandlesContextMenu_Copy
        {
            get { return true; }
        }
        public override bool HandlesContextMenu_Paste
        {
            get { return true; }
        }
        public override bool HandlesContextMenu_Duplicate
        {
            get { return true; }
        }
        public override bool HandlesContextMenu_Delete
        {
            get { return (this.RelativePath != @"/"); }
        }
        public override bool HandlesContextMenu_AddFiles
        {
            get { return true; }
        }
        public override bool HandlesContextMenu_ExportToDestination
        {
            get { return true; }
        }
        public override bool HandlesContextMenu_ViewInExplorer
        {
            get { return false; }
        }

        #endregion

        #region Mount Device
        public override bool IsMountable
        {
            get
            {
                return IsDirectory;
            }
        }
        /// <summary>
        /// Any node except a service root mounts under its RelativePath. A root uses the service
        /// name, unless Service contains the identifier checked here or is "/"; in that case it
        /// uses DisplayName.
        /// </summary>
        public override string MountedRelativePath
        {
            get
            {
                if (_relativePath != @"/")
                    return RelativePath;
                else
                {
                    if (!Service.Contains("com.apple.afc") && Service != @"/")
                        return Service;
                    else
                        return DisplayName;
                }
            }
        }
        public override List<FileSystemItem> MountedChildren
        {
            get
            {
                if (!IsDirectory)
                {
                    return null;
                }
                else if (_childrenAreLoaded)
                {
                    for (double i = 0; _childrenAreLoaded && i < 4.0; i += 0.5)
                    {
                        Thread.Sleep(500);
                    }
                }
                return new List<FileSystemItem>();
            }
        }
        #endregion

        /// <summary>
        /// Passes the snapshot's Filename as the relative path and its directory flag to the base;
        /// a null display name is left for the base to resolve.
        /// </summary>
        public DevicePath(FileSystemItem parentFSI, IDPathInfo pathInfo)
            : base(parentFSI, ItemType.DevicePath, pathInfo.Filename, null, pathInfo.IsDirectory)
        {
            _idPathInfo = pathInfo;
        }
        public DevicePath(FileSystemItem parentFSI, IDPathInfo pathInfo, string dispName)
            : base(parentFSI, ItemType.DevicePath, pathInfo.Filename, dispName, pathInfo.IsDirectory)
        {
            _idPathInfo = pathInfo;
        }

        /// <summary>
        /// Replaces the snapshot and, if this node's children were loaded, lists them again. A
        /// refresh of a parent therefore spreads into every loaded subdirectory below it.
        /// </summary>
        void UpdatePathInfo(IDPathInfo newInfo)
        {
            _idPathInfo = newInfo;
            if (_childrenAreLoaded)
            {
                RefreshChildren();
            }
        }

        /// <summary>
        /// A null or empty name is ignored. Otherwise the target is the parent's FullPath plus "/"
        /// and the name, so "/Books" and "a.pdf" give "/Books/a.pdf". RelativePath changes only
        /// after the device rename returns.
        /// </summary>
        public override void RenameWithRelativePath(string newName)
        {
            if (!string.IsNullOrEmpty(newName))
            {
                MoveWithNewFullPath(ParentNode.FullPath + "/" + newName);
                RelativePath = newName;
            }
        }

        #region Add/Remove Child
        /// <summary>
        /// Reconciles child nodes with a fresh device listing. Example: with children a.txt,
        /// directory b and a dummy, and a listing of a.txt and c.txt, a.txt is updated, b and the
        /// dummy are removed, and c.txt is added.
        /// </summary>
        public virtual void RefreshChildren()
        {
            if (_isRefreshingChildren) return;

            _isRefreshingChildren = true;
            _childrenAreLoaded = true;
            try
            {
                if (_idPathInfo.IsDirectory)
                {
                    // Builds a new IDPathInfo from the current path and service, so the listing
                    // comes from the device and not from the stored snapshot.
                    IDPathInfo dirInfo = new IDPathInfo(_idPathInfo.Device, _idPathInfo.FullPath, _idPathInfo.Service);
                    if (dirInfo.Exists)
                    {
                        var pathChildren = dirInfo.Children;
                        lock (_lockObject)
                        {
                            // Collects nodes to remove: dummy placeholders, and DevicePath
                            // children that have no listing entry with the same name and kind.
                            var matchedOrDummyChildren = new List<FileSystemItem>();
                            foreach (FileSystemItem child in _children)
                            {
                                if (child.FSIType == ItemType.Dummy)
                                {
                                    matchedOrDummyChildren.Add(child);
                                }
                                else if (child.FSIType == ItemType.DevicePath)
                                {
                                    DevicePath childPath = (DevicePath)child;
                                    string filename = childPath.RelativePath;
                                    bool childIsDirectory = childPath.IsDirectory;
                                    IDPathInfo matchedPathInfo = null;
                                    foreach (IDPathInfo pathInfo in pathChildren)
                                    {
                                        // A match needs both the name and the directory flag, so a
                                        // file replaced by a directory of the same name gives one
                                        // removal and one new node.
                                        if (pathInfo.Filename == filename && childIsDirectory == pathInfo.IsDirectory)
                                        {
                                            matchedPathInfo = pathInfo;
                                            break;
                                        }
                                    }
                                    if (matchedPathInfo != null)
                                    {
                                        //Match, update child and keep it.  Make sure it's updated.
                                        childPath.UpdatePathInfo(matchedPathInfo);
                                    }
                                    else
                                    {
                                        matchedOrDummyChildren.Add(childPath);
                                    }
                                }
                            }

                            var newChildren = new List<DevicePath>();
                            //Create children which didn't have an existing match.
                            foreach (IDPathInfo childInfo in dirInfo.Children)
                            {
                                string filename = childInfo.Filename;
                                bool isDirectory = childInfo.IsDirectory;

                                bool matchedInfoInChildList = false;
                                foreach (FileSystemItem child in _children)
                                {
                                    if (child.FSIType == ItemType.DevicePath)
                                    {
                                        DevicePath childNode = (DevicePath)child;
                                        if (childNode.RelativePath == filename && childNode.IsDirectory == isDirectory)
                                        {
                                            matchedInfoInChildList = true;
                                            break;
                                        }
                                    }
                                }
                                if (!matchedInfoInChildList)
                                {
                                    DevicePath newChild = new DevicePath(this, childInfo);
                                    newChildren.Add(newChild);
                                }
                            }
                            // Removals and additions run only after both passes, because changing
                            // _children while it is being enumerated would throw.
                            foreach (FileSystemItem oldChild in matchedOrDummyChildren)
                                _children.Remove(oldChild);
                            foreach (DevicePath addedChild in newChildren)
                                _children.Add(addedChild);
                        }
                    }
                    // If the directory no longer exists on the device, the existing children stay
                    // as they are, but the node still counts as loaded.
                    _childrenAreLoaded = true;
                }
                else
                {
                    // File nodes never count as having loaded children.
                    _childrenAreLoaded = false;
                }
            }
            catch (Exception e)
            {
                // Any failure is written to the console and leaves the node marked as not loaded;
                // the finally block clears the guard either way.
                Console.WriteLine("Couldn't load GetChildren.  " + e);
                _childrenAreLoaded = false;
            }
            finally
            {
                _isRefreshingChildren = false;
            }
            // The timestamp is set after a failed refresh too, but not when the guard made the
            // call return early.
            _lastRefreshChildrenDate = DateTime.Now;
        }

        /// <summary>
        /// Loads the children first so the Contains check sees them. An item that is already a
        /// child gives Nothing. A move of a DevicePath on the same Device and service gives Move or
        /// MakeAlias, chosen by its ShouldMove. Every other case gives Copy.
        /// </summary>
        internal override TransferType GetTransferActionTypeWithFSI(FileSystemItem fsi, bool wantsCopy)
        {
            LoadChildrenIfNeeded();
            if (Children.Contains(fsi))
            {
                return TransferType.Nothing;
            }
            else
            {
                if (!wantsCopy && (fsi.FSIType == ItemType.DevicePath))
                {
                    DevicePath dpFSI = fsi as DevicePath;
                    if (dpFSI.Device == this._idPathInfo.Device && dpFSI._idPathInfo.Service == this._idPathInfo.Service)
                    {
                        return fsi.ShouldMove ? TransferType.Move : TransferType.MakeAlias;
                    }
                }
                return TransferType.Copy;
            }
        }

        public override void WriteStream(Stream stream)
        {
            if (IsDirectory)
            {
                return;
            }
            else
            {
                return;
            }
        }
        public override bool IsReadOnly()
        {
            return false;
        }
        /// <summary>
        /// Casts to DevicePath, so any other item type throws. It deletes on the device, passing
        /// true for directories, and then lists again so the reconciliation drops the node.
        /// </summary>
        public virtual void RemoveChildNode(FileSystemItem thisChild)
        {
            DevicePath dpChild = (DevicePath)thisChild;
            if (dpChild.IsDirectory)
                this.Device.DeleteDirectory(dpChild.FullPath, true);
            else
                this.Device.DeleteFile(dpChild.FullPath);
            RefreshChildren();
        }
        /// <summary>
        /// Detaches the node from the tree only; the device is not touched.
        /// </summary>
        public void RemoveChildNoDelete(DevicePath child)
        {
            _children.Remove(child);
        }

        /// <summary>
        /// Splits on '/' and drops one leading and one trailing empty part, so "/a/b/" becomes
        /// ["a","b"]. An input of "/" or "" returns this node.
        /// </summary>
        public DevicePath CreatePaths(string path, bool isDirectory)
        {
            List<string> pathComps = new List<string>(path.Split(new char[] { '/' }));
            if (pathComps.Count > 0 && pathComps[0] == "")
                pathComps.RemoveAt(0);
            if (pathComps.Count > 0 && pathComps[pathComps.Count - 1] == "")
                pathComps.RemoveAt(pathComps.Count - 1);
            if (pathComps.Count == 0)
                return this;
            return CreatePaths(pathComps, isDirectory);
        }

        DevicePath CreatePaths(List<string> pathComps, bool isDirectory)
        {
            return null;
        }

        /// <summary>
        /// Acts only when the current parent is a DevicePath. The target is the new parent's path,
        /// with "/" added if missing, plus newName or the current name: "/Books" and "x.txt" give
        /// "/Books/x.txt". After the device rename, this node is detached without deleting, and the
        /// new parent's refresh creates a fresh node for the item, so this instance is not
        /// reattached.
        /// </summary>
        public void MoveToParent(DevicePath parentNodeInSameService, string newName = null)
        {
            if (ParentNode.FSIType == ItemType.DevicePath)
            {
                string newFullPath = parentNodeInSameService.FullPath;
                if (!newFullPath.EndsWith(@"/"))
                    newFullPath += @"/";
                if (newName == null)
                    newFullPath += RelativePath;
                else
                    newFullPath += newName;

                Device.Rename(FullPath, newFullPath);
                (ParentNode as DevicePath).RemoveChildNoDelete(this);
                parentNodeInSameService.RefreshChildren();
            }
        }
        #endregion
        #region Paths
        /// <summary>
        /// The device rename uses '/' separators. The path is then switched to '\' so that
        /// Path.GetDirectoryName and Path.GetFileName can split it, for example "\Books" and
        /// "a.pdf", and the moved node is looked up again from the top-most node.
        /// </summary>
        public override FileSystemItem MoveWithNewFullPath(string newFullPath)
        {
            var node = ParentNode;
            newFullPath = newFullPath.Replace('\\', '/');
            Device.Rename(FullPath, newFullPath);

            newFullPath = newFullPath.Replace('/', '\\');
            var returnFSI = DefaultTopMostNode().GetChildWithPath(Path.GetDirectoryName(newFullPath)).GetChildWithPath(Path.GetFileName(newFullPath));
            return returnFSI;
        }
        /// <summary>
        /// The root "/" of a service counts as the top of its tree.
        /// </summary>
        internal override bool IsTopMostType()
        {
            return _relativePath == @"/";
        }
        #endregion
        #region Read Write View

        public override byte[] ReadBytes(long dataOffset, int dataLength)
        {
            if (!IsDirectory)
            {
                return new byte[dataLength];
            }
            else
                return null;
        }
        public override int WriteBytes(long dataOffset, byte[] buffer)
        {
            if (!IsDirectory)
            {
                return 0;
            }
            else
                return 0;
        }
        public override void CancelOperation()
        {
        }

        #endregion

        /// <summary>
        /// Reloads only the snapshot; unlike UpdatePathInfo, it does not list the children again.
        /// </summary>
        public void RefreshPathInfo()
        {
            _idPathInfo = new IDPathInfo(Device, FullPath, Service);
        }

        /// <summary>
        /// Maps a few exact full paths to bundled icon resource paths and returns null for anything
        /// else. The comparison is exact and case-sensitive, so "/dcim" or "/DCIM/" get no icon.
        /// </summary>
        public static string SpecialIconFileWithFullPath(string fp)
        {
            if (fp == @"/DCIM" || fp == @"/PhotoData" || fp == @"/Photos" || fp == @"/PhotoStreamsData")
            {
                return @"/iExplorer;component/Images/Custom Folder Images/Photos256.png";
            }
            else if (fp == @"/")
            {
                return @"/iExplorer;component/Images/Custom Folder Images/Home256.png";
            }
            else if (fp == @"/Books")
            {
                return @"/iExplorer;component/Images/Custom Folder Images/Books256.png";
            }
            else if (fp == @"/Recordings")
            {
                return @"/iExplorer;component/Images/Custom Folder Images/Recordings256.png";
            }
            else if (fp == @"/Purchases")
            {
                return @"/iExplorer;component/Images/Custom Folder Images/Purchases256.png";
            }
            else if (fp == @"/Safari")
            {
                return @"/iExplorer;component/Images/Custom Folder Images/Safari256.png";
            }
            else if (fp == @"/ApplicationArchives")
            {
                return @"/iExplorer;component/Images/Custom Folder Images/Applications256.png";
            }
            return null;
        }
        /// <summary>
        /// Throws if other is null; the comparison is the culture-sensitive string.CompareTo.
        /// </summary>
        public int CompareTo(DevicePath other)
        {
            return DisplayName.CompareTo(other.DisplayName);
        }
    }
}
