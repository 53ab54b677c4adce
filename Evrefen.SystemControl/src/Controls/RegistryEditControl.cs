namespace Evrefen.SystemControl.Controls
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    using Microsoft.Win32;

    using Evrefen.Registry.Data;
    using Evrefen.Registry.Forms;
    using Evrefen.SystemControl.Resources;

    using Trace = Evrefen.Common.Trace;

    /// <summary>
    /// Registry editor: a key tree (filled on expand) and the values of the selected key. Add, Change and
    /// Delete work on the values of the selected key; the value dialog is Evrefen.Registry's FormEditRegistry.
    /// </summary>
    public class RegistryEditControl : BaseControl
    {
        private TreeView tvwKeys;
        private ListView lvwValues;
        private SplitContainer splitContainer;

        public RegistryEditControl(IFrame frame)
            : base(frame)
        {
            InitializeComponent();
            // Each hive node keeps its RegistryKey in Tag. SelectedMainKey and
            // tvwKeys_BeforeExpand find the hive through the root node's Tag.
            foreach (var hive in new[] { Registry.ClassesRoot, Registry.CurrentUser, Registry.LocalMachine, Registry.Users, Registry.CurrentConfig })
            {
                var node = new TreeNode(hive.Name) { Tag = hive };
                // The empty child is a placeholder that makes the node show an expand sign.
                // tvwKeys_BeforeExpand replaces it with the real sub keys the first time the node
                // opens.
                node.Nodes.Add(string.Empty);
                tvwKeys.Nodes.Add(node);
            }
            Frame.CultureChanged += SetDefaultTexts;
            SetDefaultTexts(null, EventArgs.Empty);
        }

        public TreeView KeyTree
        {
            get { return tvwKeys; }
        }

        public ListView ValueList
        {
            get { return lvwValues; }
        }

        /// <summary>Main key and sub key of the selected tree node (sub key empty for a hive).</summary>
        public RegistryKey SelectedMainKey
        {
            get
            {
                var node = tvwKeys.SelectedNode;
                // Walks up to the root node, the only node whose Tag holds a key.
                while (node != null && node.Parent != null)
                {
                    node = node.Parent;
                }
                return node == null ? null : (RegistryKey)node.Tag;
            }
        }

        public string SelectedSubKey
        {
            get
            {
                var node = tvwKeys.SelectedNode;
                // A hive node, or no selection, has an empty sub key.
                if (node == null || node.Parent == null)
                {
                    return string.Empty;
                }
                string path = node.FullPath;
                // Drops the hive name and the first separator, so "HKEY_CURRENT_USER\Software\x"
                // gives "Software\x".
                return path.Substring(path.IndexOf(tvwKeys.PathSeparator, StringComparison.Ordinal) + 1);
            }
        }

        /// <summary>Selects the key of the path (e.g. "HKEY_CURRENT_USER\Software\x"), expanding the tree on the way.</summary>
        public bool SelectKey(string path)
        {
            // Segments are compared without regard to case. Expand() on each match loads its
            // children, which the next segment is then searched in. The method returns false at
            // the first segment with no matching node.
            var parts = path.Split('\\');
            TreeNodeCollection nodes = tvwKeys.Nodes;
            TreeNode found = null;
            foreach (var part in parts)
            {
                found = null;
                foreach (TreeNode node in nodes)
                {
                    if (string.Compare(node.Text, part, true) == 0)
                    {
                        found = node;
                        break;
                    }
                }
                if (found == null)
                {
                    return false;
                }
                found.Expand();
                nodes = found.Nodes;
            }
            tvwKeys.SelectedNode = found;
            RefreshValues();
            return true;
        }

        public void Add()
        {
            if (SelectedMainKey == null)
            {
                return;
            }
            // The new value goes under the selected key; the dialog fills in the name, type and
            // data.
            var regKeyEx = new RegKeyEx { MainKey = SelectedMainKey, SubKey = SelectedSubKey };
            using (var form = new FormEditRegistry())
            {
                var result = form.ShowDialog(this, regKeyEx);
                // A null result means nothing is written.
                if (result != null)
                {
                    SetValue(result);
                }
            }
        }

        public void Change()
        {
            if (lvwValues.SelectedItems.Count == 0)
            {
                return;
            }
            var regKeyEx = (RegKeyEx)lvwValues.SelectedItems[0].Tag;
            using (var form = new FormEditRegistry())
            {
                // The dialog gets a clone, so the item's Tag keeps the old name for the rename
                // check below.
                var result = form.ShowDialog(this, (RegKeyEx)regKeyEx.Clone());
                if (result != null)
                {
                    // A renamed value is written under its new name and the old name is deleted
                    // first, so it does not stay behind.
                    if (result.KeyName != regKeyEx.KeyName)
                    {
                        DeleteValue(regKeyEx);
                    }
                    SetValue(result);
                }
            }
        }

        public void Delete()
        {
            // A failure on one value is logged and does not stop the rest; the list is refreshed
            // once at the end.
            foreach (ListViewItem item in lvwValues.SelectedItems)
            {
                DeleteValue((RegKeyEx)item.Tag);
            }
            RefreshValues();
        }

        /// <summary>
        /// Writes the value (creating the key when missing) and shows the key's values again. The kind comes from
        /// the .NET type the value dialog records (KeyType), else from ValueType.
        /// </summary>
        public void SetValue(RegKeyEx regKeyEx)
        {
            try
            {
                // int or uint gives DWord, byte[] gives Binary and string[] gives MultiString. Any
                // other type keeps the read ValueType, and Unknown becomes String.
                var kind = regKeyEx.KeyType == typeof(uint) || regKeyEx.KeyType == typeof(int) ? RegistryValueKind.DWord
                    : regKeyEx.KeyType == typeof(byte[]) ? RegistryValueKind.Binary
                    : regKeyEx.KeyType == typeof(string[]) ? RegistryValueKind.MultiString
                    : regKeyEx.ValueType == RegistryValueKind.Unknown ? RegistryValueKind.String : regKeyEx.ValueType;
                // CreateSubKey opens the key if it exists and creates it if not.
                using (var key = regKeyEx.MainKey.CreateSubKey(regKeyEx.SubKey))
                {
                    // A null name writes the key's default value; a null value is written as an
                    // empty string.
                    key.SetValue(regKeyEx.KeyName ?? string.Empty, regKeyEx.KeyValue ?? string.Empty, kind);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            // The list is refreshed even after a failed write, so it shows what the registry
            // really holds.
            RefreshValues();
        }

        private void DeleteValue(RegKeyEx regKeyEx)
        {
            try
            {
                // The key is opened writable. A key that does not exist leaves nothing to delete.
                using (var key = regKeyEx.MainKey.OpenSubKey(regKeyEx.SubKey, true))
                {
                    if (key != null)
                    {
                        // With false, a value that is already gone is not an error.
                        key.DeleteValue(regKeyEx.KeyName ?? string.Empty, false);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
        }

        public void RefreshValues()
        {
            // Clear and refill happen between BeginUpdate and EndUpdate. Errors are caught, so
            // EndUpdate is always reached.
            lvwValues.BeginUpdate();
            lvwValues.Items.Clear();
            try
            {
                var mainKey = SelectedMainKey;
                if (mainKey != null)
                {
                    // For a hive the hive key is used directly; otherwise the sub key is opened
                    // read-only.
                    using (var key = SelectedSubKey.Length == 0 ? mainKey : mainKey.OpenSubKey(SelectedSubKey))
                    {
                        if (key != null)
                        {
                            foreach (var name in key.GetValueNames())
                            {
                                var regKeyEx = new RegKeyEx { MainKey = mainKey, SubKey = SelectedSubKey, KeyName = name, KeyValue = key.GetValue(name), ValueType = key.GetValueKind(name) };
                                // The default value has an empty name and is listed as
                                // strings.Standard.
                                var item = new ListViewItem(name.Length == 0 ? strings.Standard : name) { Tag = regKeyEx };
                                item.SubItems.Add(regKeyEx.ValueType.ToString());
                                item.SubItems.Add(Convert.ToString(regKeyEx.KeyValue));
                                lvwValues.Items.Add(item);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }
            lvwValues.EndUpdate();
        }

        private void tvwKeys_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node;
            // Only a node whose sole child is the empty placeholder is loaded, so each node reads
            // the registry once.
            if (node.Nodes.Count != 1 || node.Nodes[0].Text.Length != 0)
            {
                return;
            }
            node.Nodes.Clear();
            try
            {
                var mainKey = (RegistryKey)(node.Parent == null ? node.Tag : null);
                var root = node;
                while (root.Parent != null)
                {
                    root = root.Parent;
                }
                string path = node.Parent == null ? string.Empty : node.FullPath.Substring(node.FullPath.IndexOf(tvwKeys.PathSeparator, StringComparison.Ordinal) + 1);
                // A key that cannot be opened, or throws, leaves the node without children once
                // the placeholder is removed.
                using (var key = path.Length == 0 ? (RegistryKey)root.Tag : ((RegistryKey)root.Tag).OpenSubKey(path))
                {
                    if (key == null)
                    {
                        return;
                    }
                    foreach (var name in key.GetSubKeyNames())
                    {
                        var child = new TreeNode(name);
                        // Each child gets its own placeholder, so it is loaded only when it is
                        // expanded.
                        child.Nodes.Add(string.Empty);
                        node.Nodes.Add(child);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }
        }

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            lvwValues.Columns[0].Text = strings.Name;
            lvwValues.Columns[1].Text = strings.Type;
            lvwValues.Columns[2].Text = strings.Value;
        }

        /// <summary>
        /// PathSeparator "\\" makes FullPath use registry path syntax, which SelectedSubKey and
        /// tvwKeys_BeforeExpand cut up.
        /// </summary>
        private void InitializeComponent()
        {
            splitContainer = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 250 };
            tvwKeys = new TreeView { Name = "tvwKeys", Dock = DockStyle.Fill, HideSelection = false, PathSeparator = "\\" };
            tvwKeys.BeforeExpand += tvwKeys_BeforeExpand;
            tvwKeys.AfterSelect += (sender, e) => RefreshValues();
            lvwValues = new ListView { Name = "lvwValues", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
            lvwValues.Columns.Add("Name", 150);
            lvwValues.Columns.Add("Type", 100);
            lvwValues.Columns.Add("Value", 250);
            lvwValues.DoubleClick += (sender, e) => Change();
            splitContainer.Panel1.Controls.Add(tvwKeys);
            splitContainer.Panel2.Controls.Add(lvwValues);
            Controls.Add(splitContainer);
            Name = "RegistryEditControl";
        }
    }
}
