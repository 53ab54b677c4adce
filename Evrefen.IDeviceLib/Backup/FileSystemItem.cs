/*
 * Defines the abstract base node for a tree of device, backup and local file-system items, and the
 * path and ancestry logic shared by every node type. Each node holds a weak link to its parent and
 * a collection of children. Subclasses fill the children in LoadChildrenIfNeeded and set
 * _childrenAreLoaded, and most lookups call that method before they read Children. Paths are built
 * by walking parent links upward (display, mount and device paths) or by matching one name per
 * level downward. Every non-dummy node is also stored in a static table keyed by its hash code, so
 * the decimal text that WriteStream emits can be turned back into the node. Mount and unmount
 * requests are passed on to MountDevice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using Evrefen.Core.Wrapper;

namespace Evrefen.IDeviceLib.Backup {
    public abstract class FileSystemItem : INotifyPropertyChanged {
        /// <summary>
        /// Fixed at construction. Type checks such as CanCopy, IsHidden, MountedDisplayPath and
        /// GetDeviceRoot compare against this instead of testing the runtime class.
        /// </summary>
        internal readonly ItemType FSIType;
        protected string _relativePath;
        /// <summary>
        /// Held weakly, so a child does not keep its parent alive. ParentNode reads null once the
        /// parent is collected, and upward walks then stop there.
        /// </summary>
        WeakReference _parentNodeRef;
        protected ObservableCollection<FileSystemItem> _children;
        public ObservableCollection<FileSystemItem> _navbarChildren;
        /// <summary>
        /// Maps GetHashCode() to the first node that registered that hash. Dummy nodes are never
        /// added, and a later node with the same hash is not stored.
        /// </summary>
        static readonly Hashtable _allInstancesHashTable = new Hashtable(100000);
        protected string _typeStr;
        public string _displayName;
        protected bool _isFolder;
        /// <summary>
        /// The base class never sets this. GetChildWithPath throws, and the NumberOfChild* methods
        /// return -1, until a subclass sets it.
        /// </summary>
        public bool _childrenAreLoaded;
        /// <summary>
        /// Read back through LastRefreshChildrenDate and stays null until a subclass records a
        /// refresh.
        /// </summary>
        protected DateTime? _lastRefreshChildrenDate;
        /// <summary>
        /// A non-null value makes CachedFilePathIsLoaded true.
        /// </summary>
        protected string _cachedFilePath;

        public abstract bool IsReadOnly();

        public event PropertyChangedEventHandler PropertyChanged;

        internal bool IsDirectory  {
            get { 
                return _isFolder; 
            }
        }

        public virtual string RelativePath  {
            get { 
                return _relativePath; 
            }
            set { 
                _relativePath = value;
            }
        }
        public FileSystemItem ParentNode  {
            get {
                return (_parentNodeRef == null) ? null : _parentNodeRef.Target as FileSystemItem;
            }
            // Assigning null drops the weak reference entirely. A non-null parent reuses the
            // existing WeakReference object by swapping its Target.
            set {
                if (value == null) {
                    _parentNodeRef = null;
                } else {
                    if (_parentNodeRef == null) {
                        _parentNodeRef = new WeakReference(value);
                    } else {
                        _parentNodeRef.Target = value;
                    }
                }
            }
        }

        public virtual ObservableCollection<FileSystemItem> Children  {
            get {
                return _children;
            }
        }

        public virtual string DisplayName  {
            get { 
                // Falls back to RelativePath while no explicit display name was given, so a rename
                // through RelativePath also changes what is displayed.
                if (_displayName == null) {
                    return RelativePath;
                }
                return _displayName;
            }
            set {
                // Comparing against the getter means a value equal to the RelativePath fallback is
                // ignored and _displayName stays null.
                if (value == DisplayName) {
                    return;
                }
                // A name with any character that the sanitiser strips is refused silently: no
                // exception, and the old name is kept.
                if (BackupUtilities.RemoveInvalidFileSystemCharactersFromFileName(value) != value) {
                    return;
                } 
                _displayName = value;
            }
        }

        /// <summary>
        /// Write-only setter that stores the value as given, skipping both the unchanged check and
        /// the character check in DisplayName.
        /// </summary>
        public virtual string SetDisplayNameWithoutIEAction  {
            set {
                _displayName = value;
            }
        }

        public FileSystemItem This {
            get {
                return this;
            }
        }

        public virtual bool CachedFilePathIsLoaded  {
            get { 
                return _cachedFilePath != null;
            }
        }
        
        
        // FileLength needs to be an unsigned long in ui_iExplorer
        public virtual ulong? FileLength { 
            get;
            set;
        }

        public string FileLengthString {
            get {
                // An unknown length gives an empty string instead of a formatted size.
                return (FileLength != null) ? Common.Format.FileSize(FileLength.Value, true, null) : string.Empty;
            }
        }

        public virtual DateTime? DateModified { 
            get;
            set;
        }

        public virtual uint WinStyleFileAttributes {
            get {
                return 0;
            }
        }

        //	Functions
        // CALLABLES ///////////////////////////////////////////////////////////////////////
        /// =======================================================================================
        /// <summary>
        /// 	Full path on device for file/folder node
        /// </summary>
        /// =======================================================================================
        internal virtual string FullPath {
            // Built recursively from the parent's FullPath, and recursion ends at an ancestor
            // whose FullPath is null. For example, a parent path "/Media" combined with
            // RelativePath "DCIM" is joined by CombineDevicePath, and a leading "/" is added if
            // the result lacks one. A null RelativePath yields null.
            get {
                string full = RelativePath;
                if (full != null) {
                    var parentPath = ParentNode.FullPath;
                    if (parentPath != null) {
                        full = BackupUtilities.CombineDevicePath(parentPath, full);
                    }
                    if (!full.StartsWith("/")) {
                        full = "/" + full;
                    }
                }
                return full;
            }
        }

        internal virtual string DisplayPath {
            // The top node gives "/" plus its own DisplayName. Every other node appends its
            // DisplayName to the parent's DisplayPath, so the result always contains the top
            // node's name.
            get {
                if (ParentNode == null) {
                    return "/" + DisplayName;
                } else {
                    return BackupUtilities.CombineDevicePath(ParentNode.DisplayPath, DisplayName);
                }
            }
        }

        public virtual string FileType {
            get {
                return null;
            }
        }

        internal bool IsExpandable {
            get {
                return IsDirectory;
            }
        }
        //	Overridables
        public virtual bool CanBeRenamed {
            get {
                return false;
            }
        }

        internal virtual bool CanBeRemoved {
            get {
                return false;
            }
        }

        /// <summary>
        /// If the node for this item is the root, returns 0; if the parent of this node
        /// is the root, returns 1; if the grandparent is the root, returns 2; and so on.
        /// </summary>
        internal uint Depth {
            get {
                // Counts parent hops until ParentNode is null. A parent that has been collected
                // ends the count early.
                uint depth = 0;
                FileSystemItem parent = ParentNode;
                while (parent != null) {
                    depth += 1;
                    parent = parent.ParentNode;
                }
                return depth;
            }
        }

        public virtual string LocalPath {
            get {
                return null;
            }
        }

        public bool IsDeleteable {
            get {
                return false;
            }
        }

        public virtual bool ShouldDelete {
            get {
                return false;
            }
        }

        public bool IsHidden {
            get {
                // Only LocalPath and DevicePath nodes can be hidden, and only by a leading dot in
                // the display name. A null or empty name is never hidden.
                if (FSIType == ItemType.LocalPath || FSIType == ItemType.DevicePath) {
                    // This is simplistic. On Windows, it's more complicated. On Mac, it's not complicated. On Linux, not sure.
                    if (string.IsNullOrEmpty(DisplayName) == false) {
                        return DisplayName[0] == '.';
                    }
                }
                return false;
            }
        }
        
        public virtual bool IsMountable {
            get {
                return false;
            }
        }

        public virtual string MountedRelativePath {
            get {
                return RelativePath;
            }
        }

        public virtual List<FileSystemItem> MountedChildren {
            get {
                // A null Children collection returns null, not an empty list.
                if (Children == null) {
                    return null;
                }
                // Children of type Dummy are gathered first and then removed from a copy, so the
                // live Children collection is never changed.
                List<FileSystemItem> toRemove = null;
                foreach (FileSystemItem child in Children) {
                    if (child.FSIType == ItemType.Dummy) {
                        if (toRemove == null) {
                            toRemove = new List<FileSystemItem>();
                        }
                        toRemove.Add(child);
                    }
                }
                // Even with nothing to filter, a new list is returned, so callers can change the
                // result freely.
                if (toRemove == null) {
                    return Children.ToList();
                }
                List<FileSystemItem> filtered = new List<FileSystemItem>(Children);
                foreach(FileSystemItem remove in toRemove) {
                    if(filtered.Contains(remove)) {
                        filtered.Remove(remove);
                    }
                }
                return filtered;
            }
        }

        public virtual string MountedDisplayPath {
            // Mount paths use backslashes and start at the Device node, which is shown as a single
            // "\". For example, Device > Media > DCIM gives "\Media\DCIM": Media's parent is the
            // Device, giving "\Media", and DCIM appends "\DCIM".
            get {
                if (FSIType == ItemType.Device) {
                    return "\\";
                } else {
                    if (ParentNode.FSIType == ItemType.Device) {
                        return "\\" + MountedRelativePath;
                    } else {
                        return ParentNode.MountedDisplayPath + "\\" + MountedRelativePath;
                    }
                }
            }
        }

        public virtual string DeviceName {
            get {
                // Relies on GetDeviceRoot, which walks up from this node and yields null when no
                // ancestor is a DeviceRoot.
                DeviceRoot deviceRoot = GetDeviceRoot();
                if (deviceRoot == null) {
                    return null;
                }
                return deviceRoot.DisplayName;
            }
        }

        internal static FileSystemItem Root {
            get {
                // Always null, so CommonGrandparentOf and DefaultTopMostNode return null when they
                // find nothing.
                return null;
            }
        }

        /// <summary>
        /// 	This method must be implemented when CanMove or CanDrag returns TRUE. When we want to inform the parent
        /// 	node about a highlight after a drag or move operation.
        /// </summary>
        public virtual string FileNameForDragging {
            get {
                return DisplayName;
            }
        }

        /// <summary>
        /// 	Returns the date and time time that children have been refreshed. This is
        /// 	useful when sorting by children if the node has never had children refreshed
        /// 	null will be returned.
        /// </summary>
        public virtual DateTime? LastRefreshChildrenDate {
            get {
                return _lastRefreshChildrenDate;
            }
        }
        
        internal string DOSPath {
            get {
                return null;
            }
        }

        internal bool CanCopy {
            get {
                // Copying is refused for the None type, the local root, the device node itself,
                // and each category root (contacts, calendar, call history, notes, Safari, SMS,
                // voicemail, backup root, bookmarks). All other types are copyable.
                return (FSIType != ItemType.None
                && FSIType != ItemType.LocalRoot
                && FSIType != ItemType.Device
                && FSIType != ItemType.AddressBookRoot
                && FSIType != ItemType.CalendarRoot
                && FSIType != ItemType.CallHistoryRoot
                && FSIType != ItemType.NotesRoot
                && FSIType != ItemType.SafariRoot
                && FSIType != ItemType.SMSRoot
                && FSIType != ItemType.VoicemailRoot
                && FSIType != ItemType.DeviceBackupRoot
                && FSIType != ItemType.BookmarksRoot
                       );
            }
        }

        public bool ShouldMove {
            // Moving follows the same rule as deleting, so overriding ShouldDelete changes both.
            get {
                return ShouldDelete;
            }
        }

        public virtual string CachedFilePath {
            get {
                return _cachedFilePath;
            }
        }

        internal virtual bool AcceptsDrop {
            get {
                return false;
            }
        }

        public virtual bool HandlesContextMenu_Open {
            get {
                return IsDirectory;
            }
        }

        public virtual bool HandlesContextMenu_OpenWith {
            get {
                return false;
            }
        }

        public virtual bool HandlesContextMenu_AddBookmark {
            get {
                return false;
            }
        }

        public virtual bool HandlesContextMenu_Copy {
            get {
                return false;
            }
        }

        public virtual bool HandlesContextMenu_Paste {
            get {
                return false;
            }
        }

        public virtual bool HandlesContextMenu_Duplicate {
            get {
                return false;
            }
        }

        public virtual bool HandlesContextMenu_Delete {
            get {
                return false;
            }
        }

        public virtual bool HandlesContextMenu_NewFolder {
            get {
                return false;
            }
        }

        public virtual bool HandlesContextMenu_AddFiles {
            get {
                return false;
            }
        }

        public virtual bool HandlesContextMenu_ExportToDestination {
            get {
                return false;
            }
        }

        public virtual bool HandlesContextMenu_ViewInExplorer {
            get {
                return false;
            }
        }

        // library_iTunes.FSI overrides
        public virtual bool HandlesContextMenu_MountAsDisk {
            // Defaults to IsMountable, so overriding IsMountable alone also enables the menu
            // entry.
            get {
                return IsMountable;
            }
        }

        /// <summary>
        /// Chains to the two-argument constructor first, so the node is registered in the hash
        /// table before its path, name and folder flag are assigned. An empty or null relativePath
        /// leaves _relativePath null.
        /// </summary>
        protected FileSystemItem(FileSystemItem parentFSI, ItemType fsiType, string relativePath, string displayName, bool isDirectory)
            : this(parentFSI, fsiType) {
            if (!string.IsNullOrEmpty(relativePath)) {
                _relativePath = relativePath;
            }
            _displayName = displayName;
            _isFolder = isDirectory;
        }

        /// <summary>
        /// FileLength is virtual, so assigning it here runs any subclass override before that
        /// subclass's own constructor body.
        /// </summary>
        protected FileSystemItem(FileSystemItem parentFSI, ItemType fsiType) {
            FileLength = null;
            FSIType = fsiType;
            ParentNode = parentFSI;
            // The hash taken here is the key that FSIWithHashCode and WriteStream later use for
            // this node. A node whose hash is already in the table is not stored.
            int hash = GetHashCode();
            if (fsiType != ItemType.Dummy && !_allInstancesHashTable.ContainsKey(hash)) {
                    _allInstancesHashTable.Add(hash, this);
            }
        }

        /// <summary>
        /// 	Returns the path of the specified input as seen from this node.
        /// </summary>
        /// <param name="decendant">Node to get the path of.</param>
        /// <returns>Path to node as seen from this node.</returns>
        public string GetDisplayPathToDecendant(FileSystemItem decendant) {
            if (decendant == this) {
                return "\\";
            }
            // Walks up from the descendant and prepends "\" plus each DisplayName until it reaches
            // this node. For example, with this = A and descendant A > B > C, the result is
            // "\B\C". If this is not an ancestor, the walk runs to the top and includes the top
            // node's name.
            FileSystemItem goatsAss = decendant;
            string displayPath = "";
            while (goatsAss != this && goatsAss != null) {
                displayPath = "\\" + goatsAss.DisplayName + displayPath;
                goatsAss = goatsAss.ParentNode;
            }
            return displayPath;
        }

        /// <summary>
        /// Same upward walk as GetDisplayPathToDecendant, but it joins MountedRelativePath values,
        /// so the result matches the format FindMountableDecendantWithPath splits.
        /// </summary>
        public string GetMountDisplayPathToDecendant(FileSystemItem decendant) {
            if (decendant == this) {
                return "\\";
            }
            FileSystemItem goatsAss = decendant;
            string mountDisplayPath = "";
            while (goatsAss != this && goatsAss != null) {
                mountDisplayPath = "\\" + goatsAss.MountedRelativePath + mountDisplayPath;
                goatsAss = goatsAss.ParentNode;
            }
            return mountDisplayPath;
        }

        /// <summary>
        /// Returns the deepest node shared by every item's ancestry. An empty list, a null first
        /// item, or items with no common top node give Root, which is null.
        /// </summary>
        internal static FileSystemItem CommonGrandparentOf(List<FileSystemItem> itemList) {
            if (itemList.Count == 0) {
                return Root;
            }
            FileSystemItem firstItem = itemList[0];
            if (firstItem == null) {
                return Root;
            }
            // Ancestry lists the top node first, so a shared prefix of two ancestries is exactly
            // their common ancestors.
            List<FileSystemItem> smallestAncestry = new List<FileSystemItem>(firstItem.Ancestry());
            for (int i = 1; i < itemList.Count; i += 1) {
                List<FileSystemItem> newAncestry = itemList[i].Ancestry();
                int ancestryCommon;
                // Counts the matching leading entries. For example, [R, A, B] against [R, A, C]
                // stops at index 2, since B differs from C.
                for (ancestryCommon = 0; ancestryCommon < smallestAncestry.Count && ancestryCommon < newAncestry.Count && smallestAncestry[ancestryCommon] == newAncestry[ancestryCommon]; ancestryCommon += 1) {
                    ;
                }
                if (ancestryCommon < smallestAncestry.Count) {
                    // Cuts the running ancestry down to the shared prefix, so [R, A, B] becomes
                    // [R, A] and the answer can only get shallower with each item.
                    smallestAncestry.RemoveRange(ancestryCommon, smallestAncestry.Count - ancestryCommon);
                }
                // With one or no shared node left, no later item can change the answer, so the
                // loop stops early.
                if (smallestAncestry.Count <= 1) {
                    break;
                }
            }
            if (smallestAncestry.Count == 0) {
                return Root;
            }
            // The last entry of the shared prefix is the deepest common ancestor; in the example
            // above that is A.
            return smallestAncestry[smallestAncestry.Count - 1];
        }

        /// <summary>
        /// 	Give this node, child's path with names separated by ";"
        /// </summary>
        public string WindowsStylePathToChild(FileSystemItem childItem) {
            // The node itself is named only by its sanitised dragging file name.
            if (childItem == this) {
                return BackupUtilities.RemoveInvalidFileSystemCharactersFromFileName(FileNameForDragging);
            }
            // The route runs from this node down to the child, and index 0 is this node itself,
            // which is left out of the path.
            FileSystemItem[] routeToChild = childItem.AncestryToAncestor(this);
            string displayPath = string.Empty;
            // Names after index 0 are sanitised and joined with a backslash. For example, this = A
            // and child A > B > C gives "B\C". If this is not an ancestor, the route starts at the
            // top node, and that top node is the one skipped.
            if (routeToChild.Length >= 2) {
                for (int i = 1; i < routeToChild.Length; i++) {
                    if (i != 1) {
                        displayPath += "\\";
                    }
                    displayPath += BackupUtilities.RemoveInvalidFileSystemCharactersFromFileName(routeToChild[i].FileNameForDragging);
                }
            }
            return displayPath;
        }

        /// <summary>
        /// Builds the line top-down by inserting at the front, and it includes both this node and
        /// the ancestor. If the ancestor is never met, the line runs to the topmost reachable node.
        /// </summary>
        public FileSystemItem[] AncestryToAncestor(FileSystemItem ancestor) {
            List<FileSystemItem> ancestryLine = new List<FileSystemItem>();
            FileSystemItem aNode = this;
            while (aNode != null) {
                ancestryLine.Insert(0, aNode);
                if (aNode == ancestor) {
                    break;
                }
                aNode = aNode.ParentNode;
            }
            return ancestryLine.ToArray();
        }

        public bool HasChildWithDisplayName(string dispName) {
            // Loads children first, so calling this on an unloaded folder may trigger a subclass
            // load.
            LoadChildrenIfNeeded();
            return Children != null && Children.Any(current => current.DisplayName == dispName);
        }

        /// <summary>
        /// 	Returns the node for the display path.
        /// </summary>
        /// <param name="displayPath">Display Path to use.  Example: "Music/Album/Track.mp3"</param>
        /// <returns></returns>
        public FileSystemItem GetChildWithPath(string displayPath) {
            FileSystemItem foundChild = null;
            // Backslashes are turned into slashes and leading slashes trimmed, so "\Music\Album"
            // and "/Music/Album" split the same way.
            displayPath = displayPath.Replace("\\", "/");
            displayPath = displayPath.TrimStart(new[] { '/' });
            string[] splitPath = displayPath.Split('/');
            LoadChildrenIfNeeded();
            // The base LoadChildrenIfNeeded does nothing, so this throws unless a subclass has
            // loaded the children and set _childrenAreLoaded.
            if (_childrenAreLoaded == false) {
                throw new Exception("Children aren't loaded");
            }
            // The loop does not stop at a match, so when two children share a display name the
            // last one wins. No match returns null.
            foreach (FileSystemItem currentNode in Children) {
                if (currentNode.DisplayName == splitPath[0]) {
                    //This is the node.  If there are more items in
                    //the split, then it will either be false or the user messed.
                    if (splitPath.Length > 1) {
                        string revisedPath = string.Empty;
                        for (int i = 1; i < splitPath.Length; i++) {
                            // The remaining segments are rebuilt with backslashes, which the
                            // recursive call converts back. For example, "Music/Album/Track.mp3"
                            // matches "Music" and recurses with "\Album\Track.mp3".
                            revisedPath = revisedPath + string.Format("\\{0}", splitPath[i]);
                        }
                        foundChild = currentNode.GetChildWithPath(revisedPath);
                    } else {
                        //It is.  
                        foundChild = currentNode;
                    }
                }
            }
            return foundChild;
        }

        /// <summary>
        /// 	Determines if maybeAncestor if an ancestor to this node.
        /// </summary>
        /// <param name="maybeAncestor">FSI to check</param>
        /// <returns>
        /// 	<c>true</c> if it <paramref name="maybeAncestor" /> is an ancestor, <c>false</c> otherwise.
        /// </returns>
        public bool HasAncestor(FileSystemItem maybeAncestor) {
            // Starts at the parent, so a node is never its own ancestor here, unlike
            // ContainsGrandChild.
            for (FileSystemItem checkAncestor = ParentNode; checkAncestor != null; checkAncestor = checkAncestor.ParentNode) {
                if (checkAncestor == maybeAncestor) {
                    return true;
                }
            }
            return false;
        }

        public FileSystemItem FindMountableDecendantWithPath(string path) {
            // Either separator alone means this node itself.
            if (path == "/" || path == @"\") {
                return this;
            }
            // Splits on both "/" and "\", so mixed separators are accepted.
            List<string> pathComponents = new List<string>(path.Split('/', '\\'));
            return FindMountableDecendantWithPath(pathComponents);
        }

        public FileSystemItem FindMountableDecendantWithPath(List<string> components) {
            // The list is changed in place: one empty entry at each end is removed. For example,
            // "/Media/DCIM/" splits to ["", "Media", "DCIM", ""] and becomes ["Media", "DCIM"].
            if (components[0] == "") {
                components.RemoveAt(0);
            }
            if (components.Count == 0) {
                return null;
            }
            if (components[components.Count - 1] == "") {
                components.RemoveAt(components.Count - 1);
            }
            if (components.Count == 0) {
                return null;
            }

            string targetPathComponent = components[0];
            LoadChildrenIfNeeded();
            // Matches against MountedChildren, so Dummy placeholder children are never returned. A
            // node with no children yields null.
            if (MountedChildren == null) {
                return null;
            }
            // The first child whose MountedRelativePath equals the component wins. The matched
            // component is removed and the search continues inside that child.
            foreach (FileSystemItem child in MountedChildren) {
                if (child.MountedRelativePath == targetPathComponent) {
                    if (components.Count == 1) {
                        return child;
                    }
                    components.RemoveAt(0);
                    return child.FindMountableDecendantWithPath(components);
                }
            }
            return null;
        }

        /// <summary>
        /// 	Finds the grandchild with display path. Path is from document root so "/" is valid.
        /// </summary>
        /// <param name="path">Path. "/" boundaries.</param>
        /// <returns></returns>
        public FileSystemItem FindGrandchildWithPath(string path) {
            // Only a lone "/" means this node, and a backslash is not treated as a separator here.
            if (path == "/") {
                return this;
            }
            List<string> pathComponents = new List<string>(path.Split('/'));
            return FindGrandchildWithPath(pathComponents);
        }

        public bool ContainsGrandChild(FileSystemItem grandChildFSI) {
            // Starts at the candidate itself, so a node counts as containing itself.
            for (var aFSI = grandChildFSI; aFSI != null; aFSI = aFSI.ParentNode) {
                if(this == aFSI) {
                    return true;
                }
            }
            return false;
        }

        public FileSystemItem FindGrandchildWithPath(List<string> components) {
            // Same trimming as FindMountableDecendantWithPath, but matching is on DisplayName over
            // all of Children, Dummy nodes included.
            if (components[0] == "") {
                components.RemoveAt(0);
            }
            if (components.Count == 0) {
                return null;
            }
            if (components[components.Count - 1] == "") {
                components.RemoveAt(components.Count - 1);
            }
            if (components.Count == 0) {
                return null;
            }

            string targetPathComponent = components[0];
            LoadChildrenIfNeeded();
            // The first child with a matching DisplayName wins. The caller's list loses one
            // component per level matched.
            foreach (FileSystemItem child in Children) {
                if (child.DisplayName == targetPathComponent) {
                    if (components.Count == 1) {
                        return child;
                    }
                    components.RemoveAt(0);
                    return child.FindGrandchildWithPath(components);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the chain from the topmost reachable node down to this node, with this node
        /// last.
        /// </summary>
        internal List<FileSystemItem> Ancestry() {
            List<FileSystemItem> ancestry = new List<FileSystemItem>();
            FileSystemItem aNode = this;
            while (aNode != null) {
                ancestry.Insert(0, aNode);
                aNode = aNode.ParentNode;
            }
            return ancestry;
        }

        internal bool HasAncestorOfType(ItemType aType) {
            return NearestAncestorOfType(aType) != null;
        }

        /// <summary>
        /// Checks this node first, so a node of the requested type returns itself.
        /// </summary>
        internal FileSystemItem NearestAncestorOfType(ItemType aType) {
            FileSystemItem aNode = this;
            while (aNode != null) {
                if (aNode.FSIType == aType) {
                    return aNode;
                }
                aNode = aNode.ParentNode;
            }
            return null;
        }

        /// <summary>
        /// Directories are descended into but never added themselves. Only copyable leaf files end
        /// up in the list, and children are read as loaded without calling LoadChildrenIfNeeded.
        /// </summary>
        internal void AddCopyableChildrenToList(List<FileSystemItem> list) {
            if (IsDirectory) {
                foreach (FileSystemItem child in Children) {
                    if (child.IsDirectory) {
                        child.AddCopyableChildrenToList(list);
                    } else if (child.CanCopy) {
                        list.Add(child);
                    }
                }
            } else if (CanCopy) {
                list.Add(this);
            }
        }

        internal string DOSSubpath(FileSystemItem baseItem) {
            string fullDOSPath = DOSPath;
            if (baseItem != null && fullDOSPath != null) {
                string baseDOSPath = baseItem.DOSPath;
                if (!string.IsNullOrEmpty(baseDOSPath) && fullDOSPath.IndexOf(baseDOSPath, StringComparison.Ordinal) == 0) {
                    fullDOSPath = fullDOSPath.Remove(0, baseDOSPath.Length);
                }
            }
            return fullDOSPath;
        }

        internal void Action_NewFolder() {
            LoadChildrenIfNeeded();
            string newFolderDisplayName = "New Folder";
            int newFolderCount = 2;
            while (HasChildWithDisplayName(newFolderDisplayName)) {
                newFolderDisplayName = string.Format("New folder ({0})", newFolderCount++);
            }
        }
        
        //	Addl Methods

        public virtual void CancelOperation() {
            // The default only logs the request; subclasses that run operations override it.
            System.Console.WriteLine("Cancel not implemented for {0}", ToString());
        }

        /// <summary>
        /// Consumes pathComps one name per level and does not load children, so it only finds nodes
        /// that are already loaded. The first exact DisplayName match at each level is followed.
        /// </summary>
        internal static FileSystemItem GetFileSystemItemWithDisplayPath(List<string> pathComps, FileSystemItem withinNode) {
            string lookingForName = pathComps[0];
            foreach (FileSystemItem child in withinNode.Children) {
                if (child.DisplayName.Equals(lookingForName)) {
                    if (pathComps.Count == 1) {
                        return child;
                    } else {
                        pathComps.RemoveAt(0);
                        return GetFileSystemItemWithDisplayPath(pathComps, child);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Files always return null. Folders are loaded first, then searched for the first child
        /// with an equal display name.
        /// </summary>
        public FileSystemItem ChildWithDisplayName(string dispName) {
            if (IsDirectory) {
                LoadChildrenIfNeeded();
                if (Children != null) {
                    // Enumeration holds a lock on the _children collection, so it is serialised
                    // with any other code that locks the same object.
                    lock (_children) {
                        foreach (FileSystemItem current in Children) {
                            if (current.DisplayName == dispName) {
                                return current;
                            }
                        }
                    }
                }
            }
            return null;
        }

        internal static FileSystemItem GetFileSystemItemWithDisplayPath(string displayPath) {
            string[] components = displayPath.Split('/');
            return null;
        }

        internal static List<FileSystemItem> GetFileSystemItemsWithDisplayPaths(List<string> displayPaths) {
            if (displayPaths == null) {
                return new List<FileSystemItem>();
            }
            List<FileSystemItem> retArray = new List<FileSystemItem>(displayPaths.Count);
            retArray.AddRange((from currentPath in displayPaths select GetFileSystemItemWithDisplayPath(currentPath) into fileSystemItemWithDisplayPath where fileSystemItemWithDisplayPath != null select fileSystemItemWithDisplayPath));
            return retArray;
        }

        /// <summary>
        /// The result starts with this node, followed by a depth-first pre-order listing of every
        /// descendant.
        /// </summary>
        internal List<FileSystemItem> GetAllChildrenAndSubchildren() {
            List<FileSystemItem> retVal = new List<FileSystemItem>() { this };
            AddAllChildrenAndSubchildrenToList(retVal);
            return retVal;
        }

        /// <summary>
        /// 	Adds all the children and sub children to a running list from GetAllChildrenAndSubchildren.
        /// </summary>
        /// <param name="all">all.</param>
        private void AddAllChildrenAndSubchildrenToList(List<FileSystemItem> all) {
            // Each folder loads its own children just before they are listed, so the walk can
            // reach nodes that were not loaded beforehand.
            LoadChildrenIfNeeded();
            if (Children != null) {
                foreach (FileSystemItem aChild in Children) {
                    all.Add(aChild);
                    if (aChild.IsDirectory) {
                        aChild.AddAllChildrenAndSubchildrenToList(all);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a node by the key stored in the constructor. An unknown code gives null.
        /// </summary>
        public static FileSystemItem FSIWithHashCode(int hashCode) {
            if (_allInstancesHashTable.ContainsKey(hashCode)) {
                return (FileSystemItem)_allInstancesHashTable[hashCode];
            }
            return null;
        }

        /// <summary>
        /// int.Parse throws on text that is not a decimal integer; the expected input is the text
        /// WriteStream produces.
        /// </summary>
        public static FileSystemItem FSIWithHashCode(string hashCode) {
            return FSIWithHashCode(int.Parse(hashCode));
        }

        public static List<FileSystemItem> GetFSIWithHashStrings(string[] hashStrings) {
            // Keeps the input order, with null for each code that is not registered.
            return hashStrings.Select(FSIWithHashCode).ToList();
        }
        
        /// <summary>
        /// The base class reports Unknown for every transfer; subclasses decide copy or move per
        /// source node.
        /// </summary>
        internal virtual TransferType GetTransferActionTypeWithFSI(FileSystemItem fsi, bool wantsCopy) {
            return TransferType.Unknown;
        }
        
        public void CopyNodeIntoChildren(FileSystemItem sourceFSI) {
            // Folder sources are refused with an exception; files pass through without any action
            // here.
            if (sourceFSI.IsDirectory) {
                // This isn't really an abort, it's just that the ActionManager handles this sort of thing.
                throw new Exception("This should be handled by iEActions");
            }
        }

        public virtual void WriteStream(Stream stream) {
            // default is to write into this directory a file called the hash code,
            //  which will be recognized later as a directory, and which
            //  is used for the drag_validate:, drag_perform: selectors (all
            //  the hash of its FileSystemItem).
            if (IsDirectory) {
                // For a folder, writes its hash code as decimal UTF-8 text and closes the stream.
                // FSIWithHashCode(string) parses that text back into this node. Files throw
                // NotImplementedException.
                byte[] data = new UTF8Encoding().GetBytes(GetHashCode().ToString());
                stream.Write(data, 0, data.Length);
                stream.Close();
            } else {
                throw new NotImplementedException();
            }
        }

        public void Action_ExportToDestination(string targetPath) {
        }

        public virtual void Action_ViewInExplorer() {
            // Does nothing unless the subclass enables the menu entry.
            if(HandlesContextMenu_ViewInExplorer) {
                try {
                    // Opens FullPath with the shell, and any failure to start the process is
                    // swallowed.
                    System.Diagnostics.Process.Start(FullPath);
                } catch(Exception) {
                    
                }
            }
        }

        /// <summary>
        /// Skips nodes that are already mounted or waiting to be mounted.
        /// </summary>
        public void Action_MountAsDisk() {
            if(MountDevice.IsFSIMounted(this)) {
                // Do Nothing, already mounted                   
            } else if(MountDevice.IsFSIWaitingOnMount(this)) {
                // Do Nothing, waiting already
            } else {
                // Do Mounting
                if(FSIType != ItemType.DeviceBackupRoot && FSIType != ItemType.DeviceBackupExplorer && FSIType != ItemType.DeviceBackupPath) {
                    // If it's not iTunes, than we want to ask if we should automount or not                    
                    string msg = "Would you like to mount this folder automatically whenever iExplorer is running and the device is connected?";
                    // Only nodes outside the three backup types reach this prompt; backup nodes
                    // mount without asking.
                    string title = "Automatically Mount";
                    var result = System.Windows.Forms.MessageBox.Show(msg, title, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                    // Cancel stops before both the preference change and the mount.
                    if(result == System.Windows.Forms.DialogResult.Cancel) {
                        return; // User canceled, don't mount         
                    }
                    // Yes turns automatic mounting on and No turns it off; the mount then happens
                    // in either case.
                    MountDevice.SetAlwaysMount(this, result == System.Windows.Forms.DialogResult.Yes);
                }
                
                // Mount                
                MountDevice.MountFSI(this);
            }
        }

        /// <summary>
        /// Acts only on a mounted node that is not still waiting on a mount.
        /// </summary>
        public void Action_UnmountAsDisk() {
            if(MountDevice.IsFSIMounted(this)) {
                //Special when your trying to force quit
                if(MountDevice.IsFSIWaitingOnMount(this)) {
                } else {
                    // We're mounted... unmount it
                    MountDevice.UnmountFSI(this);
                    // Unmounting also turns automatic mounting off, so the node is not remounted
                    // later.
                    if(MountDevice.GetAlwaysMount(this)) {
                        MountDevice.SetAlwaysMount(this, false);
                    }
                }
            }
        }

        /// <summary>
        /// Subclasses that support moves must override this; the base throws.
        /// </summary>
        public virtual FileSystemItem MoveWithNewFullPath(String newFullPath) {
            throw new NotImplementedException();
        }
        
        /// <summary>
        /// An empty or null name is ignored. Only RelativePath changes, which shows up in
        /// DisplayName only while no explicit display name is set.
        /// </summary>
        public virtual void RenameWithRelativePath(string newName) {
            if(string.IsNullOrEmpty(newName) == false) {
                RelativePath = newName;
            }
        }

        /// <summary>
        /// Folders are "Directory". Files give the uppercase text after the last dot, so
        /// "photo.jpg" gives "JPG".
        /// </summary>
        internal string Kind() {
            if (IsDirectory) {
                return "Directory";
            }
            string displayName = DisplayName;
            // With no dot, LastIndexOf gives -1 and Substring(0) keeps the whole name, so "README"
            // gives "README".
            int chPos = displayName.LastIndexOf('.');
            string rType = displayName.Substring(chPos + 1);
            return rType.ToUpper();
        }

        internal virtual bool IsTopMostType() {
            return false;
        }

        /// <summary>
        /// Returns this node or its nearest ancestor whose IsTopMostType is true, and otherwise
        /// Root, which is null.
        /// </summary>
        internal FileSystemItem DefaultTopMostNode() {
            FileSystemItem tmpNode = this;
            if (tmpNode.IsTopMostType()) {
                return tmpNode;
            }
            while (tmpNode.ParentNode != null) {
                if (tmpNode.ParentNode.IsTopMostType()) {
                    return tmpNode.ParentNode;
                }
                tmpNode = tmpNode.ParentNode;
            }
            return Root;
        }

        /// <summary>
        /// Counts files only, recursing through folders. Children are read as already loaded, with
        /// no LoadChildrenIfNeeded call.
        /// </summary>
        internal int NumberOfChildFilesRecursive() {
            int fileCount = 0;
            foreach (FileSystemItem aNode in Children) {
                if (aNode.IsDirectory) {
                    fileCount += aNode.NumberOfChildFilesRecursive();
                } else {
                    fileCount++;
                }
            }
            return fileCount;
        }

        /// <summary>
        /// -1 means the children are not loaded, which is distinct from a loaded folder with zero
        /// subfolders.
        /// </summary>
        internal int NumberOfChildDirectories() {
            if (_childrenAreLoaded) {
                return Children.Count(current => current.IsDirectory);
            }
            return -1;
        }

        /// <summary>
        /// Same -1 convention as NumberOfChildDirectories, counting non-folder children instead.
        /// </summary>
        internal int NumberOfChildFiles() {
            if (_childrenAreLoaded) {
                return Children.Count(current => !current.IsDirectory);
            }
            return -1;
        }

        internal bool Exists() {
            return true;
        }

        /// <summary>
        /// Base no-op; subclasses fill _children here and set _childrenAreLoaded.
        /// </summary>
        public virtual void LoadChildrenIfNeeded() {
        }

        /// <summary>
        /// Walks up from this node, itself included, to the first node of type Device. With no such
        /// ancestor the result is null.
        /// </summary>
        public DeviceRoot GetDeviceRoot() {
            FileSystemItem checkFSI = this;
            while (checkFSI.FSIType != ItemType.Device) {
                checkFSI = checkFSI.ParentNode;
                if (checkFSI == null) {
                    return null;
                }
            }
            // The as-cast gives null if the Device node is not a DeviceRoot.
            return (checkFSI as DeviceRoot);
        }
        
        /// <summary>
        /// The base class has no content; subclasses override this to read file data.
        /// </summary>
        public virtual byte[] ReadBytes(long dataOffset, int dataLength) {
            return null;
        }

        /// <summary>
        /// Reports zero bytes written unless a subclass overrides it.
        /// </summary>
        public virtual int WriteBytes(long dataOffset, byte[] buffer) {
            return 0;
        }
    }
}
