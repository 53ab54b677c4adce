using System;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.SysBackup.Data;

namespace Evrefen.SysBackup.Controls
{
    /// <summary>
    /// Tree of the drives and their folders with check boxes, from which a backup profile takes its
    /// folders: a checked folder is backed up with everything below it, an unchecked folder below a
    /// checked one is an exception. Folders are read when their node is first expanded.
    /// </summary>
    public class FileSystemTree : UserControl
    {
        private readonly TreeView _tree;
        /// <summary>
        /// Setting Checked in code raises AfterCheck again. While this is true, the handler neither
        /// cascades nor raises CheckedChanged.
        /// </summary>
        private bool _settingChecks;

        public event EventHandler CheckedChanged;

        public FileSystemTree()
            : this(null)
        {
        }

        public FileSystemTree(IFrameBase frame)
        {
            Frame = frame;
            _tree = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true, HideSelection = false };
            _tree.BeforeExpand += Tree_BeforeExpand;
            _tree.AfterCheck += Tree_AfterCheck;
            Controls.Add(_tree);
            CheckBoxesTree = true;
            CheckBoxesFileList = true;
            LoadAtStart = true;
            ListviewView = View.Details;
        }

        public IFrameBase Frame { get; set; }

        public bool CheckBoxesFileList { get; set; }

        public bool CheckBoxesTree
        {
            get { return _tree.CheckBoxes; }
            set { _tree.CheckBoxes = value; }
        }

        public bool LoadAtStart { get; set; }

        public bool UseWinExplorerIcons { get; set; }

        public int ListColumnLastChangedWidth { get; set; }

        public int ListColumnNameWidth { get; set; }

        public int ListColumnSizeWidth { get; set; }

        public int ListColumnTypeWidth { get; set; }

        public int TreeWidth { get; set; }

        public View ListviewView { get; set; }

        /// <summary>
        /// The checked folders whose parent is not checked.
        /// </summary>
        public BackupFileList CheckedElements
        {
            get
            {
                var list = new BackupFileList();
                // Roots are passed an unchecked parent, so a checked drive counts as a top-level
                // element.
                Collect(_tree.Nodes, false, list, true);
                return list;
            }
        }

        /// <summary>
        /// The unchecked folders whose parent is checked.
        /// </summary>
        public BackupFileList ExceptedElements
        {
            get
            {
                var list = new BackupFileList();
                Collect(_tree.Nodes, false, list, false);
                return list;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (LoadAtStart && !DesignMode)
                InitSystemTree();
        }

        /// <summary>
        /// Fills the tree with the drives of the machine.
        /// </summary>
        public void InitSystemTree()
        {
            _tree.BeginUpdate();
            _tree.Nodes.Clear();
            foreach (string drive in Environment.GetLogicalDrives())
            {
                _tree.Nodes.Add(CreateNode(drive, drive, false));
            }
            _tree.EndUpdate();
        }

        /// <summary>
        /// Clears all checks, then checks the folders and files of the list and unchecks its exceptions.
        /// </summary>
        public void CheckFilesAndFolders(BackupFileList checkedList, BackupFileList exceptionList)
        {
            // Suppresses cascading and CheckedChanged for the whole bulk change.
            _settingChecks = true;
            try
            {
                // Exceptions are applied after the checked list, so a folder excepted below a
                // checked one ends unchecked.
                SetChecked(_tree.Nodes, false);
                if (checkedList != null)
                    foreach (BackupFile file in checkedList)
                        CheckPath(file.Name, true);
                if (exceptionList != null)
                    foreach (BackupFile file in exceptionList)
                        CheckPath(file.Name, false);
            }
            finally
            {
                _settingChecks = false;
            }
        }

        private static TreeNode CreateNode(string text, string path, bool isChecked)
        {
            var node = new TreeNode(text) { Tag = path, Checked = isChecked };
            // placeholder child so the node can be expanded before its folders are read
            node.Nodes.Add(new TreeNode());
            return node;
        }

        private static void LoadChildren(TreeNode node)
        {
            // Only a node whose single child is the placeholder gets loaded. A loaded node with
            // one real child has a Tag and is left alone, so each folder is read once.
            if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
                return;
            node.Nodes.Clear();
            try
            {
                // The placeholder is already removed, so a folder that cannot be read ends with no
                // children and is not read again.
                foreach (string dir in Directory.GetDirectories((string)node.Tag))
                {
                    // Children take the parent's check state, so a checked folder stays fully
                    // checked when expanded later.
                    node.Nodes.Add(CreateNode(Path.GetFileName(dir), dir, node.Checked));
                }
            }
            catch (Exception)
            {
                // folders that cannot be read stay empty
            }
        }

        private void Tree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            _tree.BeginUpdate();
            LoadChildren(e.Node);
            _tree.EndUpdate();
        }

        private void Tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_settingChecks)
                return;
            _settingChecks = true;
            try
            {
                // Cascades only to loaded nodes. Unloaded ones get the state from LoadChildren
                // when expanded.
                SetChecked(e.Node.Nodes, e.Node.Checked);
            }
            finally
            {
                _settingChecks = false;
            }
            // Raised only for changes that are not suppressed by _settingChecks.
            if (CheckedChanged != null)
                CheckedChanged(this, EventArgs.Empty);
        }

        private static void SetChecked(TreeNodeCollection nodes, bool isChecked)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == null)
                    continue;
                node.Checked = isChecked;
                SetChecked(node.Nodes, isChecked);
            }
        }

        private void CheckPath(string path, bool isChecked)
        {
            TreeNode node = FindNode(path);
            if (node == null)
                return;
            node.Checked = isChecked;
            SetChecked(node.Nodes, isChecked);
        }

        private static string WithSeparator(string path)
        {
            return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Finds the node of a folder, reading the folders on the way; null when it is not in the tree.
        /// </summary>
        private TreeNode FindNode(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            // A trailing separator on both sides keeps "C:\Data" from matching "C:\Database".
            string full = WithSeparator(path);
            TreeNode current = null;
            // The longest matching root wins when one root path is a prefix of another.
            foreach (TreeNode root in _tree.Nodes)
            {
                string rootPath = WithSeparator((string)root.Tag);
                if (full.StartsWith(rootPath, StringComparison.InvariantCultureIgnoreCase)
                    && (current == null || rootPath.Length > WithSeparator((string)current.Tag).Length))
                    current = root;
            }
            // Descends one level per pass, reading folders as needed. It ends with null when no
            // child is a prefix of the path.
            while (current != null && !WithSeparator((string)current.Tag).Equals(full, StringComparison.InvariantCultureIgnoreCase))
            {
                LoadChildren(current);
                TreeNode next = null;
                foreach (TreeNode child in current.Nodes)
                {
                    if (child.Tag != null && full.StartsWith(WithSeparator((string)child.Tag), StringComparison.InvariantCultureIgnoreCase))
                    {
                        next = child;
                        break;
                    }
                }
                current = next;
            }
            return current;
        }

        private static void Collect(TreeNodeCollection nodes, bool parentChecked, BackupFileList list, bool checkedOnes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == null)
                    continue;
                // Example: with C:\A checked, C:\A\B unchecked and C:\A\B\C checked, the checked
                // list is C:\A and C:\A\B\C and the exceptions are C:\A\B. Only loaded nodes are
                // counted.
                if (checkedOnes ? node.Checked && !parentChecked : !node.Checked && parentChecked)
                    list.Add(new BackupFile((string)node.Tag, BackupElementType.Folder));
                Collect(node.Nodes, node.Checked, list, checkedOnes);
            }
        }
    }
}
