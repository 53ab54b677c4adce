using System;
using System.Diagnostics;
using System.Windows.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.RegistryCleanUP.Resources;
using Microsoft.Win32;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.RegistryCleanUP.Controls
{
    /// <summary>
    /// Registry editor of the single-tool window: the keys as a tree (loaded when a node opens),
    /// the values of the selected key in a list, and deleting the selected value or key.
    /// </summary>
    public class RegistryEditControl : BaseUserControl
    {
        private TreeView tvwKeys;
        private ListView lvwValues;
        private Splitter splitter;
        private ContextMenuStrip cmnuEdit;
        private ToolStripMenuItem mnuDelete;

        public RegistryEditControl(Frame frame)
        {
            Frame = frame;
            InitializeComponent();
            ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;
            ThemeManager_SchemeChanged(null, null);
            AddRoot(Microsoft.Win32.Registry.ClassesRoot);
            AddRoot(Microsoft.Win32.Registry.CurrentUser);
            AddRoot(Microsoft.Win32.Registry.LocalMachine);
            AddRoot(Microsoft.Win32.Registry.Users);
        }

        /// <summary>
        /// Root nodes hold their RegistryKey in Tag; all other nodes hold their path string, and
        /// MainKeyOf and SubKeyOf rely on this.
        /// </summary>
        private void AddRoot(RegistryKey mainKey)
        {
            TreeNode node = new TreeNode(mainKey.Name) { Tag = mainKey };
            // An empty placeholder child makes the node expandable; it is replaced when the node
            // opens.
            node.Nodes.Add(string.Empty);
            tvwKeys.Nodes.Add(node);
        }

        private static RegistryKey MainKeyOf(TreeNode node)
        {
            while (node.Parent != null)
            {
                node = node.Parent;
            }
            return (RegistryKey)node.Tag;
        }

        /// <summary>
        /// The path below the main key, e.g. "Software\Vendor".
        /// </summary>
        private static string SubKeyOf(TreeNode node)
        {
            return node.Parent == null ? string.Empty : (string)node.Tag;
        }

        private void tvwKeys_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Children are reloaded on every expand, so keys changed since the last expand show
            // up.
            e.Node.Nodes.Clear();
            string subKey = SubKeyOf(e.Node);
            try
            {
                // The using disposes only an opened subkey, never the root key kept in Tag.
                using (RegistryKey key = subKey.Length == 0 ? null : MainKeyOf(e.Node).OpenSubKey(subKey))
                {
                    RegistryKey current = key ?? MainKeyOf(e.Node);
                    string[] names = current.GetSubKeyNames();
                    Array.Sort(names, StringComparer.InvariantCultureIgnoreCase);
                    foreach (string name in names)
                    {
                        // The path is built below the root, e.g. "Software" plus "Vendor" gives
                        // "Software\Vendor".
                        TreeNode child = new TreeNode(name) { Tag = subKey.Length == 0 ? name : subKey + "\\" + name };
                        child.Nodes.Add(string.Empty);
                        e.Node.Nodes.Add(child);
                    }
                }
            }
            catch (Exception ex)
            {
                // A key that cannot be read is traced and the node stays without children.
                Trace.WriteLine(this, TraceLevel.Info, ex);
            }
        }

        private void tvwKeys_AfterSelect(object sender, TreeViewEventArgs e)
        {
            FillValues(e.Node);
        }

        private void FillValues(TreeNode node)
        {
            lvwValues.Items.Clear();
            if (node == null)
            {
                return;
            }
            string subKey = SubKeyOf(node);
            try
            {
                using (RegistryKey key = subKey.Length == 0 ? null : MainKeyOf(node).OpenSubKey(subKey))
                {
                    RegistryKey current = key ?? MainKeyOf(node);
                    foreach (string valueName in current.GetValueNames())
                    {
                        // The unnamed default value shows as "(Default)", while Tag keeps the
                        // empty name used for deleting.
                        ListViewItem item = new ListViewItem(valueName.Length == 0 ? "(Default)" : valueName) { Tag = valueName };
                        item.SubItems.Add(current.GetValueKind(valueName).ToString());
                        item.SubItems.Add(Convert.ToString(current.GetValue(valueName)));
                        lvwValues.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Info, ex);
            }
        }

        /// <summary>
        /// Deletes the selected values, or the selected key when the value list has no selection.
        /// </summary>
        private void mnuDelete_Click(object sender, EventArgs e)
        {
            TreeNode node = tvwKeys.SelectedNode;
            // Root keys are never deleted.
            if (node == null || node.Parent == null)
            {
                return;
            }
            // No is the default button, so Enter does not confirm a delete.
            if (MessageBox.Show(this, strings.DeleteQuestion, strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }
            RegistryKey mainKey = MainKeyOf(node);
            string subKey = SubKeyOf(node);
            // A value selection takes precedence; the key itself is deleted only when no value is
            // selected.
            if (lvwValues.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in lvwValues.SelectedItems)
                {
                    Frame.RegistryFunction.DelRegistryValue(mainKey, subKey, (string)item.Tag);
                }
                FillValues(node);
            }
            else if (Frame.RegistryFunction.DelRegistrySubKeys(mainKey, subKey, true))
            {
                // The node is removed only when the deletion reports success.
                node.Remove();
            }
        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
        }

        /// <summary>
        /// Tree and value list share one context menu, so Delete acts on the value selection or,
        /// without one, on the key.
        /// </summary>
        private void InitializeComponent()
        {
            tvwKeys = new TreeView();
            lvwValues = new ListView();
            splitter = new Splitter();
            cmnuEdit = new ContextMenuStrip();
            mnuDelete = new ToolStripMenuItem();
            SuspendLayout();

            mnuDelete.Name = "mnuDelete";
            mnuDelete.Text = strings.Remove;
            mnuDelete.Click += mnuDelete_Click;
            cmnuEdit.Items.Add(mnuDelete);

            tvwKeys.Dock = DockStyle.Left;
            tvwKeys.Width = 300;
            tvwKeys.Name = "tvwKeys";
            tvwKeys.HideSelection = false;
            tvwKeys.ContextMenuStrip = cmnuEdit;
            tvwKeys.BeforeExpand += tvwKeys_BeforeExpand;
            tvwKeys.AfterSelect += tvwKeys_AfterSelect;

            splitter.Dock = DockStyle.Left;
            splitter.Name = "splitter";

            lvwValues.Dock = DockStyle.Fill;
            lvwValues.Name = "lvwValues";
            lvwValues.View = View.Details;
            lvwValues.FullRowSelect = true;
            lvwValues.ContextMenuStrip = cmnuEdit;
            lvwValues.Columns.Add(strings.ValueName, 180);
            lvwValues.Columns.Add(strings.Type, 100);
            lvwValues.Columns.Add(strings.Value, 300);

            Controls.Add(lvwValues);
            Controls.Add(splitter);
            Controls.Add(tvwKeys);
            Name = "RegistryEditControl";
            Size = new System.Drawing.Size(791, 537);
            ResumeLayout(false);
        }
    }
}
