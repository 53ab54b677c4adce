/*
 * Lets the user pick registry keys from a tree that loads lazily and keep them in the list of scan
 * exceptions held by the frame's ScanExceptionList.UserScanExceptionList. ReadRegistry builds a
 * root node with the five hives beneath it, each holding one placeholder child. Expanding a node
 * swaps that placeholder for the children ReadSubNodes reads through the frame's RegistryFunction.
 * LoadScanExceptions rebuilds the tree and fills the list view from the frame's list. Adding and
 * removing change the list view and the frame's list together, while the Back and Save buttons
 * only raise events and leave the saving to subscribers.
 */
namespace Evrefen.RegistryCleanUP.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Forms;
    using Application = System.Windows.Forms.Application;
    using Evrefen.Common;
    using Evrefen.Common.RegistryLib;
    using Evrefen.Controls;
    using Evrefen.Controls.Forms.Themes;
    using Evrefen.Registry.Data;
    using Evrefen.RegistryCleanUP.Resources;
    using Trace = Evrefen.Common.Trace;

    /// <summary>
    ///     The register control.
    /// </summary>
    public partial class ScanExceptionControl : UserControl
    {
        #region Private Constants

        /// <summary>
        /// Text of the placeholder child. A node whose only child carries this text has not had its
        /// subkeys read yet, so it shows an expand glyph without touching the registry.
        /// </summary>
        private const string DUMMYNODE = "[DUMMYNODE]";

        #endregion

        #region Private Variables

        /// <summary>
        /// May be null, because the constructor only traces that case. LoadScanExceptions returns
        /// early without it, while the other handlers use it directly.
        /// </summary>
        private readonly IFrame _frame;

        /// <summary>
        /// Null until TreeNodeFirstText is first read. The getter then caches the localized
        /// Workplace text here.
        /// </summary>
        private string _treenodefirsttext;

        /// <summary>
        /// Static, so every instance of this control takes the same lock while AfterExpand rebuilds
        /// a node's children.
        /// </summary>
        private static readonly object _generalLockObject = new object();

        /// <summary>
        /// True while AfterExpand is loading children. ReadSubNodes pumps messages with
        /// Application.DoEvents, so a user can try to expand another node mid-load; BeforeExpand
        /// cancels that.
        /// </summary>
        private bool _isexpanding;

        private TreeNodeComparer _comparer;
        /// <summary>
        /// The candidate that FindScanExceptionPredicate compares against. A method-group predicate
        /// takes only one argument, so btnToScanExceptionList_Click sets this field just before
        /// calling List.Exists.
        /// </summary>
        private ScanException _scanExToFind;

        #endregion

        /// <summary>
        /// Raised by the Back button, and by Back &amp; save after SaveChanges. The control does no
        /// navigation itself.
        /// </summary>
        [Category("Behavior")]
        [Description("Tritt ein, wenn die Back & Save Schaltfläche geklickt wird.")]
        public event EventHandler Back;

        /// <summary>
        /// Raised by Save and by Back &amp; save. The control has no code of its own that saves the
        /// frame's list, so a subscriber has to do it.
        /// </summary>
        [Category("Behavior")]
        [Description("Tritt ein, wenn die Back & Save Schaltfläche geklickt wird.")]
        public event EventHandler SaveChanges;

        [Category("Mouse")]
        [Description("Tritt ein, wenn die Maus über den TreeView bewegt wird.")]
        public event EventHandler MouseHoverTreeView;

        /// <summary>
        /// The OnXxxTreeView methods below raise these tree events with tvwKeys as the sender, not
        /// this control. Handlers therefore get the tree, and the event arguments are passed on
        /// exactly as the tree reported them.
        /// </summary>
        [Category("Mouse")]
        [Description("Tritt ein, wenn die Maus den TreeView verlassen hat.")]
        public event EventHandler MouseLeaveTreeView;

        [Category("Mouse")]
        [Description("Tritt ein, wenn sich der Mauszeiger über dem TreeView befindet und eine Maustaste gedrückt wird.")]
        public event MouseEventHandler MouseDownTreeView;

        [Category("Mouse")]
        [Description("Tritt ein, wenn sich der Mauszeiger über dem TreeView befindet und eine Maustaste losgelassen wird.")]
        public event MouseEventHandler MouseUpTreeView;

        [Category("Mouse")]
        [Description("Tritt ein, wenn der Mauszeiger über dem TreeView bewegt wird.")]
        public event MouseEventHandler MouseMoveTreeView;

        [Category("Mouse")]
        [Description("Tritt ein, wenn der Mauszeiger in den Bereich des TreeViews eintritt.")]
        public event EventHandler MouseEnterTreeView;

        /// <summary>
        /// Each raiser checks for subscribers first, so with none attached the call does nothing.
        /// </summary>
        protected virtual void OnMouseHoverTreeView(EventArgs e)
        {
            if (this.MouseHoverTreeView != null)
                this.MouseHoverTreeView(this.tvwKeys, e);
        }

        protected virtual void OnMouseLeaveTreeView(EventArgs e)
        {
            if (this.MouseLeaveTreeView != null)
                this.MouseLeaveTreeView(this.tvwKeys, e);
        }

        protected virtual void OnMouseDownTreeView(MouseEventArgs e)
        {
            if (this.MouseDownTreeView != null)
                this.MouseDownTreeView(this.tvwKeys, e);
        }

        protected virtual void OnMouseUpTreeView(MouseEventArgs e)
        {
            if (this.MouseUpTreeView != null)
                this.MouseUpTreeView(this.tvwKeys, e);
        }

        protected virtual void OnMouseMoveTreeView(MouseEventArgs e)
        {
            if (this.MouseMoveTreeView != null)
                this.MouseMoveTreeView(this.tvwKeys, e);
        }

        protected virtual void OnMouseEnterTreeView(EventArgs e)
        {
            if (this.MouseEnterTreeView != null)
                this.MouseEnterTreeView(this.tvwKeys, e);
        }

        /// <summary>
        /// Unlike the tree events, Back and SaveChanges pass this control as the sender.
        /// </summary>
        protected virtual void OnBack(EventArgs e)
        {
            if (this.Back != null)
                this.Back(this, e);
        }

        protected virtual void OnSaveChanges(EventArgs e)
        {
            if (this.SaveChanges != null)
                this.SaveChanges(this, e);
        }

        #region Public Properties

        /// <summary>
        ///     Legt den Text für den Ersten Knoten des TreeView fest oder gibt ihn zurück.
        /// </summary>
        [Category("RegeditControl")]
        [Description("Legt den Text für den Ersten Knoten des TreeView fest oder gibt ihn zurück.")]
        [DefaultValue("Arbeitsplatz")]
        public string TreeNodeFirstText
        {
            get
            {
                // Once cached, the value does not follow later culture changes, because
                // SetDefaultTexts does not reset it.
                return _treenodefirsttext ?? (_treenodefirsttext = RegistryCleanUP.Resources.strings.Workplace);
            }
            set
            {
                // ReadSubNodes strips this text plus a backslash from node paths, so it must match
                // the text of the root node that already exists. If it is changed after
                // ReadRegistry, the tree has to be rebuilt.
                _treenodefirsttext = value;
                // This only repaints. The root node's text is set only when ReadRegistry builds
                // the tree.
                this.Invalidate();
            }
        }

        private TreeNodeComparer TreeSortComparer
        {
            // Created on first use and then reused for every sort of child nodes.
            get { return _comparer ?? (_comparer = new TreeNodeComparer()); }
        }
        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="ScanExceptionControl" /> class.
        /// </summary>
        /// <param name="frame">
        ///     The frame.
        /// </param>
        public ScanExceptionControl(IFrame frame)
        {
            // A null frame is only traced, and construction goes on.
            if (frame == null)
                Trace.WriteLine(null, TraceLevel.Info, "frame variable is null", this.GetType().Name);
            this._frame = frame;
            // Re-applies the localized texts whenever the frame's culture changes.
            if (this._frame != null)
                this._frame.CultureChanged += this.SetDefaultTexts;
            // ThemeManager.SchemeChanged is static, so the subscription keeps this control
            // referenced for as long as it stays attached.
            ThemeManager.SchemeChanged += this.ThemeManager_SchemeChanged;
            // Must run before SetDefaultTexts, which writes to the controls this call creates.
            this.InitializeComponent();
            // Replaces the English designer texts with the localized strings for the current
            // culture.
            this.SetDefaultTexts(null, null);

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Has the EventHandler signature so it can be attached to CultureChanged. It sets control
        /// texts only; node texts already in the tree keep their old values.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            this.cptRegistryAnalysisExceptions.Text =strings.RegistryAnalysisExceptions;
            this.cptAction.Text =strings.Actions;
            this.btnBackAndSave.Text =strings.BackAndSave;
            this.btnBack.Text =strings.Back;
            this.btnSave.Text =strings.Save;
            this.toolTip1.SetToolTip(this.btnToScanExceptionList, strings.ToScanExceptionList);
            this.toolTip1.SetToolTip(this.btnFromScanExceptionList,strings.FromScanExceptionList);
            this.colMainKey.Text =strings.MainKey;
            this.colSubKey.Text =strings.SubKey;
            this.ValueNameColumn.Text =strings.ValueName;
            this.mnuRemove.Text =strings.Remove;
            this.mnuRemoveAll.Text =strings.RemoveAll;
            this.lblScanExceptionDescription.Text =strings.ScanExceptionDescription;
        }

        /// <summary>
        /// The tvw keys_ before expand.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void tvwKeys_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Blocks any expansion that starts while another node is still loading its children.
            if (this._isexpanding)
                e.Cancel = true;
        }

        /// <summary>
        /// The tvw keys_ after expand.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void tvwKeys_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // The root node's hive children are built by ReadRegistry, so there is nothing to
            // load. The check compares against strings.Workplace, not TreeNodeFirstText.
            if(String.Equals(e.Node.Text, strings.Workplace, StringComparison.InvariantCultureIgnoreCase))
                return;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this._isexpanding = true;
                lock (_generalLockObject)
                {
                    this.tvwKeys.SuspendLayout();
                    this.tvwKeys.BeginUpdate();
                    this.tvwKeys.AfterExpand -= this.tvwKeys_AfterExpand;
                    // While expanded, the node uses image 2 when selected; AfterCollapse sets it
                    // back to 1.
                    e.Node.SelectedImageIndex = 2;
                    // Loads only on the first expansion, when the placeholder is still the sole
                    // child. Later expansions keep the nodes that were already read.
                    if (e.Node.Nodes.Count == 1 && string.Equals(e.Node.Nodes[0].Text, ScanExceptionControl.DUMMYNODE))
                    {
                        e.Node.Nodes.Clear();
                        var newnodes = this.ReadSubNodes(e.Node);
                        e.Node.Nodes.AddRange(newnodes.ToArray());
                    }

                    this.tvwKeys.AfterExpand += this.tvwKeys_AfterExpand;
                    this.tvwKeys.EndUpdate();
                    this.tvwKeys.ResumeLayout();
                }

                this._isexpanding = false;
            }
            catch (Exception exc)
            {
                // Restores tree drawing and clears the flag so later expansions are not cancelled
                // forever.
                Trace.WriteLine(this._frame.Form, TraceLevel.Info, exc, string.Format("Node: {0}", e.Node));
                this.tvwKeys.EndUpdate();
                this.tvwKeys.ResumeLayout();
                this._isexpanding = false;
            }
            finally
            {
                // Runs on success and on failure.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The tvw keys_ after collapse.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void tvwKeys_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Static because it touches only the node in the event arguments. Any exception is
                // swallowed.
                e.Node.SelectedImageIndex = 1;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The lv_ mouse hover.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void MouseHoverControl(object sender, EventArgs e)
        {
            // Hovering moves keyboard focus to whichever control is under the pointer. The list
            // view is checked first.
            if (sender is ListView)
            {
                this.lvwScanExceptions.Focus();
                return;
            }

            if (sender is TreeView)
            {
                this.tvwKeys.Focus();
            }
        }

        /// <summary>
        /// The tvw keys_ mouse leave.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void tvwKeys_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeaveTreeView(e);
        }

        /// <summary>
        /// The tvw keys_ mouse down.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void tvwKeys_MouseDown(object sender, MouseEventArgs e)
        {
            // These handlers only forward the tree's own event arguments to the public events
            // above.
            this.OnMouseDownTreeView(e);
        }

        /// <summary>
        /// The tvw keys_ mouse enter.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void tvwKeys_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnterTreeView(e);
        }

        /// <summary>
        /// The tvw keys_ mouse move.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void tvwKeys_MouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMoveTreeView(e);
        }

        /// <summary>
        /// The tvw keys_ mouse up.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void tvwKeys_MouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUpTreeView(e);            
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Liest die Tiefe einer Registry.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public void ReadRegistry()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Rebuilds from scratch, which discards every expanded and loaded node.
                this.tvwKeys.Nodes.Clear();
                var tn = new TreeNode {Text = this.TreeNodeFirstText, ImageIndex = 0, SelectedImageIndex = 0};
                int iMain = this.tvwKeys.Nodes.Add(tn);
                // The hive name becomes the node text, so each path below starts with it.
                // ReadSubNodes later passes that first path segment to
                // RegistryFunctions.ConvertString2RegistryKey.
                tn = new TreeNode { Text = Microsoft.Win32.Registry.ClassesRoot.Name, ImageIndex = 1, SelectedImageIndex = 1 };
                var rk = new RegKey { MainKey = Microsoft.Win32.Registry.ClassesRoot };
                // The hive's RegKey sets only MainKey. This Tag is what
                // btnToScanExceptionList_Click reads, and the root node has none.
                tn.Tag = rk;

                // The placeholder gives the hive an expand glyph, so its subkeys are read only
                // when it is first expanded.
                tn.Nodes.Add(ScanExceptionControl.DUMMYNODE);
                this.tvwKeys.Nodes[iMain].Nodes.Add(tn);

                tn = new TreeNode { Text = Microsoft.Win32.Registry.CurrentUser.Name, ImageIndex = 1, SelectedImageIndex = 1};
                rk = new RegKey { MainKey = Microsoft.Win32.Registry.CurrentUser };
                tn.Tag = rk;
                // ReSharper disable once StringLiteralTypo
                tn.Nodes.Add(ScanExceptionControl.DUMMYNODE);
                this.tvwKeys.Nodes[iMain].Nodes.Add(tn);

                tn = new TreeNode { Text = Microsoft.Win32.Registry.LocalMachine.Name, ImageIndex = 1, SelectedImageIndex = 1};
                rk = new RegKey { MainKey = Microsoft.Win32.Registry.LocalMachine };
                tn.Tag = rk;
                tn.Nodes.Add(ScanExceptionControl.DUMMYNODE);
                this.tvwKeys.Nodes[iMain].Nodes.Add(tn);

                tn = new TreeNode { Text = Microsoft.Win32.Registry.CurrentConfig.Name, ImageIndex = 1, SelectedImageIndex = 1};
                rk = new RegKey { MainKey = Microsoft.Win32.Registry.CurrentConfig };
                tn.Tag = rk;
                tn.Nodes.Add(ScanExceptionControl.DUMMYNODE);
                this.tvwKeys.Nodes[iMain].Nodes.Add(tn);

                tn = new TreeNode { Text = Microsoft.Win32.Registry.Users.Name, ImageIndex = 1, SelectedImageIndex = 1};
                rk = new RegKey { MainKey = Microsoft.Win32.Registry.Users };
                tn.Tag = rk;
                tn.Nodes.Add(ScanExceptionControl.DUMMYNODE);
                this.tvwKeys.Nodes[iMain].Nodes.Add(tn);                

                // Expanding the root raises AfterExpand, which returns at once when the root text
                // equals strings.Workplace.
                this.tvwKeys.Nodes[iMain].Expand();
                this.tvwKeys.SelectedNode = this.tvwKeys.Nodes[0];
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                // Any failure is traced and leaves the tree as far as it got.
                Trace.WriteLine(this._frame.Form, TraceLevel.Info, ex);
            }
        }
        /// <summary>
        /// Works out the hive and subkey path from the node's FullPath and asks the frame for its
        /// subkeys. It returns one new node per subkey that is not skipped, each with a placeholder
        /// when it has subkeys of its own, sorted with TreeSortComparer. On an exception it returns
        /// whatever was gathered so far, unsorted.
        /// </summary>
        private List<TreeNode> ReadSubNodes(TreeNode parentNode)
        {

            RegKeyList regKeyResult = null;
            TreeNode tn;
            List<TreeNode> result = null;
            var exists = false;
            string sScanEx = string.Empty;
            bool loadsubnodes;
            try
            {

                result = new List<TreeNode>();
                // Example: FullPath "Workplace\HKEY_LOCAL_MACHINE\SOFTWARE\Foo" with the default
                // backslash separator becomes "HKEY_LOCAL_MACHINE\SOFTWARE\Foo". The split below
                // then yields the hive "HKEY_LOCAL_MACHINE" and sScanEx "SOFTWARE\Foo". For a hive
                // node there is no backslash, so sScanEx stays empty.
                var regTreeLeaf = parentNode.FullPath.Replace(string.Concat(this.TreeNodeFirstText, '\\'), string.Empty);
                if (regTreeLeaf.IndexOf('\\') != -1)
                {
                    sScanEx = regTreeLeaf.Substring(regTreeLeaf.IndexOf('\\') + 1);
                    regTreeLeaf = regTreeLeaf.Substring(0, regTreeLeaf.IndexOf('\\'));
                }

                regKeyResult = _frame.RegistryFunction.GetRegistrySubKeyNamesList(
                    RegistryFunctions.ConvertString2RegistryKey(regTreeLeaf), sScanEx,false, true);

                // A null result leaves the list empty, and an empty list is returned.
                if (regKeyResult != null)
                {
                    Trace.WriteLine(this._frame.Form,TraceLevel.Info, string.Concat("Res Count: ",regKeyResult.Count));
                     lock (regKeyResult)
                    {
                        foreach (RegKey regkey in regKeyResult)
                        {
                            // Keeps the window responsive during long reads. This is why
                            // BeforeExpand must cancel expansions while _isexpanding is set.
                            Application.DoEvents();
                            loadsubnodes = false;
                            // Skips entries with an empty SubKey, and entries whose SubKey text
                            // occurs anywhere in the parent's FullPath, case-insensitively.
                            if (string.IsNullOrEmpty(regkey.SubKey) || (parentNode.FullPath.IndexOf(regkey.SubKey,StringComparison.InvariantCultureIgnoreCase) != -1 ))
                            {
                                exists = false;
                                continue;
                            }
                            
                            // Turns the returned SubKey into a node label. Example: SubKey
                            // "SOFTWARE\Foo\Bar" under sScanEx "SOFTWARE\Foo" gives "Bar". Under a
                            // hive, the SubKey is used unchanged.
                            string newNodeName = String.Equals(sScanEx, String.Empty) ? regkey.SubKey : regkey.SubKey.Replace(string.Concat(sScanEx, '\\'), String.Empty);
                            // Sets exists if the parent already has a child with the same text,
                            // case-insensitively. When called from AfterExpand, the parent's nodes
                            // have just been cleared.
                            foreach (var o in parentNode.Nodes)
                            {
                                if (string.Equals(((TreeNode)o).Text, newNodeName, StringComparison.InvariantCultureIgnoreCase))
                                    exists = true;
                            }

                            if (!exists)
                            {
                                tn = new TreeNode
                                {
                                    ImageIndex = 1,
                                    SelectedImageIndex = 1,
                                    Text = newNodeName,
                                    Tag = regkey
                                };
                                int iSubKeyCount;
                                try
                                {
                                    // Counts the subkeys only to decide whether the new node needs
                                    // a placeholder.
                                    iSubKeyCount = _frame.RegistryFunction.GetRegistrySubKeyCount(regkey.MainKey, regkey.SubKey);
                                }
                                catch(Exception exsub)
                                {
                                    Trace.WriteLine(this._frame.Form,TraceLevel.Info, exsub, String.Format("Key: {0}/{1}",regkey.MainKey, regkey.SubKey));
                                    // If counting fails, the error is traced and the node gets no
                                    // placeholder, so it shows no expand glyph.
                                    iSubKeyCount = 0;
                                }
                                if (iSubKeyCount > 0)
                                {
                                    loadsubnodes = true;
                                }

                                if (loadsubnodes)
                                {
                                    tn.Nodes.Add(ScanExceptionControl.DUMMYNODE);
                                }

                                result.Add(tn);
                                Application.DoEvents();
                            }
                        }
                    }
                }

                result.Sort(this.TreeSortComparer);
            }
            catch (Exception ex)
            {
                // The partially filled list is still returned below.
                Trace.WriteLine(this._frame.Form,TraceLevel.Info, ex, string.Concat("New Node Count: ", parentNode.Nodes.Count));
                if (regKeyResult != null)
                    Trace.WriteLine(this._frame.Form,TraceLevel.Info, ex, string.Concat("New Res Count: ", regKeyResult.Count));
            }

            return result;
        }
        public void LoadScanExceptions()
        {
            // Without a frame there is no exception list to show, so even the tree is left
            // unbuilt.
            if (this._frame == null)
            {
                return;
            }
            // Rebuilds the tree on every load, collapsing anything the user had expanded.
            ReadRegistry();
            this.Cursor = Cursors.WaitCursor;
            this.lvwScanExceptions.BeginUpdate();
            this.lvwScanExceptions.Items.Clear();
            // Each item shows the hive name, SubKey and ValueName, with null ValueName shown as
            // empty. The ScanException goes in Tag so the removal handlers can drop it from the
            // frame's list.
            foreach (var scanEx in this._frame.ScanExceptionList.UserScanExceptionList)
            {
                var lvi = new ListViewItem
                              {
                                  ImageIndex = 0,
                                  Tag = scanEx,
                                  Text =
                                      scanEx.RegMainKey.Name
                              };
                lvi.SubItems.Add(scanEx.SubKey);
                lvi.SubItems.Add(scanEx.ValueName ?? string.Empty);
                this.lvwScanExceptions.Items.Add(lvi);
            }
            this.lvwScanExceptions.EndUpdate();
            this.Cursor = Cursors.Default;
        }

        #endregion

        private void btnBackAndSave_Click(object sender, EventArgs e)
        {
            // Save handlers run before Back handlers, so the list is saved before any navigation.
            this.OnSaveChanges(e);
            this.OnBack(e);
        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            // The two panels copy the client color so the control keeps one uniform background per
            // scheme.
            this.BackColor = ThemeManager.ColorSettings.ClientBackColor;
            this.pnlAction.BackColor = this.BackColor;
            this.borderPanel1.BackColor = this.BackColor;
        }

        /// <summary>
        /// Also wired to the list's double-click and to the Remove menu item. An item with no
        /// ScanException in Tag is still removed from the view.
        /// </summary>
        private void btnFromScanExceptionList_Click(object sender, EventArgs e)
        {
            if (lvwScanExceptions.SelectedItems.Count == 0)
            {
                return;
            }
            foreach (ListViewItem lvi in lvwScanExceptions.SelectedItems)
            {                
                var scanEx = lvi.Tag as ScanException;
                if (scanEx != null)
                {
                    this._frame.ScanExceptionList.UserScanExceptionList.Remove(scanEx);
                }
                lvi.Remove();
            }
        }

        /// <summary>
        /// Also wired to double-clicking the tree. The root node has no RegKey and is ignored; a
        /// hive node adds the whole hive.
        /// </summary>
        private void btnToScanExceptionList_Click(object sender, EventArgs e)
        {
            if (this.tvwKeys.SelectedNode == null)
            {
                return;
            }

            var rk = this.tvwKeys.SelectedNode.Tag as RegKey;
            if (rk == null)
            {
                return;
            }
            // The item is built first but added only if the key is not already in the list. The
            // ValueName column stays empty for keys added here.
            var lvi = new ListViewItem(rk.MainKey.Name) {ImageIndex = 0};
            lvi.SubItems.Add(rk.SubKey);
            this._scanExToFind = new ScanException(rk.MainKey, rk.SubKey);
            // Exists uses FindScanExceptionPredicate, which compares against the _scanExToFind set
            // on the line above.
            if(!_frame.ScanExceptionList.UserScanExceptionList.Exists(FindScanExceptionPredicate))
            {
                lvi.Tag = this._scanExToFind;
                this._frame.ScanExceptionList.UserScanExceptionList.Add(this._scanExToFind);
                this.lvwScanExceptions.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Same rule as Remove, applied to every item in the list.
        /// </summary>
        private void mnuRemoveAll_Click(object sender, EventArgs e)
        {
            if (lvwScanExceptions.Items.Count == 0)
            {
                return;
            }
            foreach (ListViewItem lvi in lvwScanExceptions.Items)
            {
                var scanEx = lvi.Tag as ScanException;
                if (scanEx != null)
                {
                    this._frame.ScanExceptionList.UserScanExceptionList.Remove(scanEx);
                }
                lvi.Remove();
            }
        }

        private bool FindScanExceptionPredicate(ScanException scanEx)
        {
            // A null on either side counts as a match, so the add handler treats the key as
            // present and adds nothing.
            if (this._scanExToFind == null || scanEx == null)
                return true;

            // Example: an existing entry (HKEY_CURRENT_USER, "Software\Foo") matches the candidate
            // (HKEY_CURRENT_USER, "software\foo"), because the subkey compare ignores case. The
            // candidate is therefore not added.
            return scanEx.RegMainKey == this._scanExToFind.RegMainKey &&
                string.Equals(scanEx.SubKey, this._scanExToFind.SubKey, StringComparison.InvariantCultureIgnoreCase);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only raises SaveChanges and stays on this view, unlike Back & save.
            this.OnSaveChanges(e);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Raises Back without SaveChanges, so handlers get no signal to save the changes.
            this.OnBack(e);
        }
    }
}
