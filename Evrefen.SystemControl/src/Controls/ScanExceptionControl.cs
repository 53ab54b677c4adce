/*
 * Lets the user pick registry keys from a tree that loads on demand and keep them in the frame's
 * user scan exception list, which is shown in a list view beside the tree. On load, ReadRegistry
 * builds a root node holding the five hives, each with a placeholder child, and the list view is
 * filled from the frame's list. Expanding a node replaces its placeholder with real subkeys read
 * through the frame's registry functions. Moving a key to the list adds a ScanException to both
 * the frame's list and the view, and removing one takes it out of both, so the two change
 * together. The control stores nothing itself: its Save, Back and combined buttons only raise
 * SaveChanges and Back, and tree mouse events are passed on with the tree view as sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Microsoft.Win32;

using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Registry.Data;
using Evrefen.SystemControl.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.SystemControl.Controls
{
    public partial class ScanExceptionControl : UserControl
    {
        /// <summary>
        /// Text of the placeholder child that gives an unread node an expand glyph;
        /// tvwKeys_AfterExpand treats a node whose only child has this text as not yet loaded, and
        /// ReadSubNodes adds it to each new node whose key reports subkeys.
        /// </summary>
        private const string DUMMYNODE = "[DUMMYNODE]";

        /// <summary>
        /// Host that supplies the form used for tracing, the registry access object and the scan
        /// exception list; it may be null, and then the load handler does nothing.
        /// </summary>
        private IFrame _frame;
        /// <summary>
        /// Backing field for TreeNodeFirstText; null until the property is first read or set.
        /// </summary>
        private string _treenodefirsttext;
        /// <summary>
        /// True while tvwKeys_AfterExpand is filling a node, so tvwKeys_BeforeExpand can cancel
        /// other expansions started during the message processing that ReadSubNodes allows.
        /// </summary>
        private bool _isexpanding;
        /// <summary>
        /// Last pointer position over the list view, set by lvwScanExceptions_MouseMove.
        /// </summary>
        private Point _mouseposition;
        private TreeNodeComparer _comparer;
        /// <summary>
        /// Key being added; kept in a field because FindScanExceptionPredicate receives only the
        /// list element and reads the target from here.
        /// </summary>
        private ScanException _scanExToFind;
        /// <summary>
        /// Number of user scan exceptions in the frame's list when the control loaded.
        /// </summary>
        private Int32 _scanExCountAfterAtLoading;

        public ScanExceptionControl(IFrame frame)
        {
            // A null frame is only traced, not rejected; the control is then built without culture
            // updates and its load handler returns early.
            if (frame == null)
                Trace.WriteLine(null, TraceLevel.Info, "frame variable is null", this.GetType().Name);
            _frame = frame;
            // SetDefaultTexts runs again on each culture change, so captions, buttons, columns,
            // menu items and tooltips are localized again.
            if (_frame != null)
                _frame.CultureChanged += new EventHandler(SetDefaultTexts);
            BackColor = ThemeManager.ColorSettings.ClientBackColor;

            InitializeComponent();

            // Must follow InitializeComponent because it writes to the child controls created
            // there; it replaces the designer's English texts with the localized strings.
            SetDefaultTexts(null, null);
            // Called after InitializeComponent so the theme color replaces the WhiteSmoke the
            // designer gives the control and both border panels.
            ThemeManager_SchemeChanged(null, null);
        }

        #region events

        /// <summary>
        /// Tritt ein, wenn die Back &amp; Save Schaltfläche geklickt wird.
        /// </summary>
        [Category("Behavior")]
        [Description("Tritt ein, wenn die Back & Save Schaltfläche geklickt wird.")]
        public event EventHandler Back;

        /// <summary>
        /// Tritt ein, wenn die Back &amp; Save Schaltfläche geklickt wird.
        /// </summary>
        [Category("Behavior")]
        [Description("Tritt ein, wenn die Back & Save Schaltfläche geklickt wird.")]
        public event EventHandler SaveChanges;

        /// <summary>
        /// Tritt ein, wenn die Maus über den TreeView bewegt wird.
        /// </summary>
        [Category("Mouse")]
        [Description("Tritt ein, wenn die Maus über den TreeView bewegt wird.")]
        public event EventHandler MouseHoverTreeView;

        /// <summary>
        /// Tritt ein, wenn die Maus den TreeView verlassen hat.
        /// </summary>
        [Category("Mouse")]
        [Description("Tritt ein, wenn die Maus den TreeView verlassen hat.")]
        public event EventHandler MouseLeaveTreeView;

        /// <summary>
        /// Tritt ein, wenn sich der Mauszeiger über dem TreeView befindet und eine Maustaste gedrückt wird.
        /// </summary>
        [Category("Mouse")]
        [Description("Tritt ein, wenn sich der Mauszeiger über dem TreeView befindet und eine Maustaste gedrückt wird.")]
        public event MouseEventHandler MouseDownTreeView;

        /// <summary>
        /// Tritt ein, wenn sich der Mauszeiger über dem TreeView befindet und eine Maustaste losgelassen wird.
        /// </summary>
        [Category("Mouse")]
        [Description("Tritt ein, wenn sich der Mauszeiger über dem TreeView befindet und eine Maustaste losgelassen wird.")]
        public event MouseEventHandler MouseUpTreeView;

        /// <summary>
        /// Tritt ein, wenn der Mauszeiger über dem TreeView bewegt wird.
        /// </summary>
        [Category("Mouse")]
        [Description("Tritt ein, wenn der Mauszeiger über dem TreeView bewegt wird.")]
        public event MouseEventHandler MouseMoveTreeView;

        /// <summary>
        /// Tritt ein, wenn der Mauszeiger in den Bereich des TreeViews eintritt.
        /// </summary>
        [Category("Mouse")]
        [Description("Tritt ein, wenn der Mauszeiger in den Bereich des TreeViews eintritt.")]
        public event EventHandler MouseEnterTreeView;

        /// <summary>
        /// Each raiser invokes its event only if a handler is attached; the tree mouse events pass
        /// tvwKeys as sender rather than this control, so handlers receive the tree together with
        /// mouse data from the tree's own events.
        /// </summary>
        protected virtual void OnMouseHoverTreeView(EventArgs e)
        {
            if (MouseHoverTreeView != null)
                MouseHoverTreeView(tvwKeys, e);
        }

        protected virtual void OnMouseLeaveTreeView(EventArgs e)
        {
            if (MouseLeaveTreeView != null)
                MouseLeaveTreeView(tvwKeys, e);
        }

        protected virtual void OnMouseDownTreeView(MouseEventArgs e)
        {
            if (MouseDownTreeView != null)
                MouseDownTreeView(tvwKeys, e);
        }

        protected virtual void OnMouseUpTreeView(MouseEventArgs e)
        {
            if (MouseUpTreeView != null)
                MouseUpTreeView(tvwKeys, e);
        }

        protected virtual void OnMouseMoveTreeView(MouseEventArgs e)
        {
            if (MouseMoveTreeView != null)
                MouseMoveTreeView(tvwKeys, e);
        }

        protected virtual void OnMouseEnterTreeView(EventArgs e)
        {
            if (MouseEnterTreeView != null)
                MouseEnterTreeView(tvwKeys, e);
        }

        /// <summary>
        /// Back and SaveChanges pass this control as sender.
        /// </summary>
        protected virtual void OnBack(EventArgs e)
        {
            if (Back != null)
                Back(this, e);
        }

        protected virtual void OnSaveChanges(EventArgs e)
        {
            if (SaveChanges != null)
                SaveChanges(this, e);
        }

        #endregion

        #region properties

        /// <summary>
        /// Legt den Text für den Ersten Knoten des TreeView fest oder gibt ihn zurück.
        /// </summary>
        [Category("RegeditControl")]
        [DefaultValue("Arbeitsplatz")]
        [Description("Legt den Text für den Ersten Knoten des TreeView fest oder gibt ihn zurück.")]
        public string TreeNodeFirstText
        {
            // Falls back to the localized Workplace string on first read and caches it, so a later
            // culture change does not alter a default that was already read.
            get
            {
                if (_treenodefirsttext == null)
                {
                    _treenodefirsttext = strings.Workplace;
                }
                return _treenodefirsttext;
            }
            set
            {
                // ReadRegistry uses this as the root node's text and ReadSubNodes strips it plus a
                // backslash from node paths, so it has to match the root actually in the tree;
                // setting it after the tree is built leaves paths unparsed until ReadRegistry runs
                // again.
                _treenodefirsttext = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Created once on first use and reused for every sort in ReadSubNodes.
        /// </summary>
        private TreeNodeComparer TreeSortComparer
        {
            get
            {
                if (_comparer == null)
                {
                    _comparer = new TreeNodeComparer();
                }
                return _comparer;
            }
        }
        
        #endregion

        #region private functions

        /// <summary>
        /// Pulls every visible text from the strings resource; wired to the frame's CultureChanged
        /// and called once from the constructor with null arguments.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            cptRegistryAnalysisExceptions.Text = strings.RegistryAnalysisExceptions;
            cptAction.Text = strings.Actions;
            btnBackAndSave.Text = strings.BackAndSave;
            btnBack.Text = strings.Back;
            btnSave.Text = strings.Save;
            
            toolTip1.SetToolTip(btnToScanExceptionList, strings.ToScanExceptionList);
            toolTip1.SetToolTip(btnFromScanExceptionList, strings.FromScanExceptionList);

            colMainKey.Text = strings.MainKey;
            colSubKey.Text = strings.SubKey;

            mnuRemove.Text = strings.Remove;
            mnuRemoveAll.Text = strings.RemoveAll;

            lblScanExceptionDescription.Text = strings.ScanExceptionDescription;
        }

        /// <summary>
        /// Applies the theme's client back color to the control and copies it to both border
        /// panels.
        /// </summary>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
            pnlAction.BackColor = BackColor;
            borderPanel1.BackColor = BackColor;
        }

        /// <summary>
        /// Cancels any expand that starts while another node is still being filled, for example one
        /// clicked during the Application.DoEvents calls inside ReadSubNodes.
        /// </summary>
        private void tvwKeys_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (_isexpanding == true)
                e.Cancel = true;
        }

        /// <summary>
        /// Loads subkeys on demand: a node that still holds only the placeholder is cleared and
        /// refilled from ReadSubNodes, while a node already loaded only gets the open folder image.
        /// </summary>
        private void tvwKeys_AfterExpand(object sender, TreeViewEventArgs e)
        {
            List<TreeNode> _newnodes;
            // The root node holds the hive nodes built by ReadRegistry and has no placeholder, so
            // its expansion skips loading; the test is against strings.Workplace, ignoring case.
            if (String.Compare(e.Node.Text, strings.Workplace, true) == 0)
                return;

            try
            {
                Cursor = Cursors.WaitCursor;
                _isexpanding = true;
                // Holds the node's monitor while the node is filled.
                lock (e.Node)
                {
                    tvwKeys.SuspendLayout();
                    tvwKeys.BeginUpdate();
                    // Detaching this handler while nodes are added keeps the method from being
                    // entered again during the fill; it is attached again after the nodes are in
                    // place.
                    tvwKeys.AfterExpand -= new TreeViewEventHandler(tvwKeys_AfterExpand);

                    // Index 2 of imlTree is the folder2 image, used for expanded nodes;
                    // tvwKeys_AfterCollapse sets it back to 1.
                    e.Node.SelectedImageIndex = 2;

                    // Only a lone placeholder marks the node as unread; a node with real children,
                    // or with none, is left as it is, so expanding it again does not query the
                    // registry.
                    if (e.Node.Nodes.Count == 1 && String.Compare(e.Node.Nodes[0].Text, DUMMYNODE) == 0)
                    {
                        e.Node.Nodes.Clear();
                        _newnodes = ReadSubNodes(e.Node);
                        e.Node.Nodes.AddRange(_newnodes.ToArray());
                    }
                    tvwKeys.AfterExpand += new TreeViewEventHandler(tvwKeys_AfterExpand);
                    tvwKeys.EndUpdate();
                    tvwKeys.ResumeLayout();
                }
                _isexpanding = false;
            }
            catch (Exception ex)
            {
                // On failure the update and layout suspension are ended and the expanding flag is
                // cleared so later expansions are not cancelled; the cursor is reset in finally.
                Trace.WriteLine(_frame.Form, TraceLevel.Info, ex, String.Format("Node: {0}", e.Node));
                tvwKeys.EndUpdate();
                tvwKeys.ResumeLayout();
                _isexpanding = false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Restores the closed folder image; any exception here is ignored.
        /// </summary>
        private void tvwKeys_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            try
            {
                e.Node.SelectedImageIndex = 1;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gives keyboard focus to the list view or the tree when the pointer rests on it; other
        /// senders are ignored.
        /// </summary>
        private void MouseHoverControl(object sender, EventArgs e)
        {
            if (sender is ListView)
            {
                lvwScanExceptions.Focus();
                return;
            }
            if (sender is TreeView)
            {
                tvwKeys.Focus();
                return;
            }
        }

        private void tvwKeys_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeaveTreeView(e);
        }

        private void tvwKeys_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDownTreeView(e);
        }

        private void tvwKeys_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnterTreeView(e);
        }

        private void tvwKeys_MouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMoveTreeView(e);
        }

        private void tvwKeys_MouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUpTreeView(e);
        }

        private void lvwScanExceptions_MouseMove(object sender, MouseEventArgs e)
        {
            _mouseposition = e.Location;
        }

        /// <summary>
        /// Add a new root node, and return the node
        /// </summary>
        /// <param name="nodeName">Text of the root node</param>
        /// <param name="regKey">Registry key stored in the node's tag</param>
        /// <returns> Node if a root node with this text exists or new node if not</returns>
        private TreeNode AddMainNode(string nodeName, RegKey regKey)
        {
            TreeNode _tmpnode;
            TreeNode _resultnode = null;
            Int32 _index;
            Boolean _isnewnode = false;
            try
            {
                // With no roots yet, the node is added at once; otherwise the existing roots are
                // searched first.
                if (tvwKeys.Nodes.Count == 0)
                {
                    _tmpnode = new TreeNode();
                    _tmpnode.SelectedImageIndex = 1;
                    _tmpnode.ImageIndex = 1;
                    _tmpnode.Text = nodeName;
                    _tmpnode.Tag = regKey;
                    _index = tvwKeys.Nodes.Add(_tmpnode);
                    _resultnode = tvwKeys.Nodes[_index];
                }
                else
                {
                    foreach (TreeNode node in tvwKeys.Nodes)
                    {
                        // Root texts are matched ignoring case; a match sets _isnewnode to true,
                        // which here means an existing node was found and nothing is created. For
                        // example, asking for "hkey_users" when "HKEY_USERS" exists returns that
                        // node.
                        if (String.Compare(node.Text, nodeName, true) == 0)
                        {
                            _isnewnode = true;
                            _resultnode = node;
                            break;
                        }
                    }
                    if (_isnewnode == false)
                    {
                        _tmpnode = new TreeNode();
                        _tmpnode.SelectedImageIndex = 1;
                        _tmpnode.ImageIndex = 1;
                        _tmpnode.Text = nodeName;
                        _tmpnode.Tag = regKey;
                        _index = tvwKeys.Nodes.Add(_tmpnode);
                        _resultnode = tvwKeys.Nodes[_index];
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are traced, and the method returns null or the node found before the
                // failure.
                Trace.WriteLine(_frame.Form, TraceLevel.Info, ex);
            }
            return _resultnode;
        }

        /// <summary>
        /// Add a new child node below the parent node, and return the node
        /// </summary>
        /// <param name="parentNode">Node that receives the child</param>
        /// <param name="subKey">Text of the child node</param>
        /// <param name="regKey">Registry key stored in the node's tag</param>
        /// <returns> Node if a child with this text exists or new node if not</returns>
        private TreeNode AddSubNode(TreeNode parentNode, string subKey, RegKey regKey)
        {
            TreeNode _tmpnode;
            TreeNode _resultnode = null;
            Int32 _index;
            Boolean _isnewnode = false;
            try
            {
                // Same find-or-create steps as AddMainNode, but among the children of parentNode;
                // a null parentNode throws, is traced and yields null.
                if (parentNode.Nodes.Count == 0)
                {
                    _tmpnode = new TreeNode();
                    _tmpnode.ImageIndex = 1;
                    _tmpnode.SelectedImageIndex = 1;
                    _tmpnode.Text = subKey;
                    _tmpnode.Tag = regKey;
                    _index = parentNode.Nodes.Add(_tmpnode);
                    _resultnode = parentNode.Nodes[_index];
                }
                else
                {
                    foreach (TreeNode node in parentNode.Nodes)
                    {
                        if (String.Compare(node.Text, subKey, true) == 0)
                        {
                            _isnewnode = true;
                            _resultnode = node;
                            break;
                        }
                    }
                    if (_isnewnode == false)
                    {
                        _tmpnode = new TreeNode();
                        _tmpnode.ImageIndex = 1;
                        _tmpnode.SelectedImageIndex = 1;
                        _tmpnode.Text = subKey;
                        _tmpnode.Tag = regKey;
                        _index = parentNode.Nodes.Add(_tmpnode);
                        _resultnode = parentNode.Nodes[_index];
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(_frame.Form, TraceLevel.Info, ex);
            }
            return _resultnode;
        }

        /// <summary>
        /// Rebuilds the tree from scratch: one root with the pc image and, below it, one node for
        /// each of HKEY_CLASSES_ROOT, HKEY_CURRENT_USER, HKEY_LOCAL_MACHINE, HKEY_CURRENT_CONFIG
        /// and HKEY_USERS. Each hive node is tagged with a RegKey whose MainKey is that hive, so
        /// the hive itself can be moved to the exception list.
        /// </summary>
        public void ReadRegistry()
        {
            TreeNode _workplacenode = null;
            Int32 _workplaceindex = 0;
            TreeNode _node = null;
            RegKey _rootkey = null;

            try
            {
                Cursor = Cursors.WaitCursor;
                // Clearing first drops any previously loaded subtrees and the selection.
                tvwKeys.Nodes.Clear();

                #region Add Arbeitsplatz

                _workplacenode = new TreeNode();
                _workplacenode.Text = TreeNodeFirstText;
                _workplacenode.ImageIndex = 0;
                _workplacenode.SelectedImageIndex = 0;
                // The root gets no tag, so btnToScanExceptionList_Click ignores it.
                _workplaceindex = tvwKeys.Nodes.Add(_workplacenode);
                #endregion

                #region Add HKEY_CLASSES_ROOT

                _node = new TreeNode();
                _node.Text = Microsoft.Win32.Registry.ClassesRoot.Name;
                _node.ImageIndex = 1;
                _node.SelectedImageIndex = 1;
                _rootkey = new RegKey();
                _rootkey.MainKey = Microsoft.Win32.Registry.ClassesRoot;
                _node.Tag = _rootkey;
                // The placeholder makes the hive expandable without reading it; its subkeys load
                // on first expansion.
                _node.Nodes.Add(DUMMYNODE);
                tvwKeys.Nodes[_workplaceindex].Nodes.Add(_node);
                #endregion

                #region Add HKEY_CURRENT_USER

                _node = new TreeNode();
                _node.Text = Microsoft.Win32.Registry.CurrentUser.Name;
                _node.ImageIndex = 1;
                _node.SelectedImageIndex = 1;
                _rootkey = new RegKey();
                _rootkey.MainKey = Microsoft.Win32.Registry.CurrentUser;
                _node.Tag = _rootkey;
                _node.Nodes.Add(DUMMYNODE);
                tvwKeys.Nodes[_workplaceindex].Nodes.Add(_node);
                #endregion

                #region Add HKEY_LOCAL_MACHINE

                _node = new TreeNode();
                _node.Text = Microsoft.Win32.Registry.LocalMachine.Name;
                _node.ImageIndex = 1;
                _node.SelectedImageIndex = 1;
                _rootkey = new RegKey();
                _rootkey.MainKey = Microsoft.Win32.Registry.LocalMachine;
                _node.Tag = _rootkey;
                _node.Nodes.Add(DUMMYNODE);
                tvwKeys.Nodes[_workplaceindex].Nodes.Add(_node);
                #endregion

                #region Add HKEY_CURRENT_CONFIG

                _node = new TreeNode();
                _node.Text = Microsoft.Win32.Registry.CurrentConfig.Name;
                _node.ImageIndex = 1;
                _node.SelectedImageIndex = 1;
                _rootkey = new RegKey();
                _rootkey.MainKey = Microsoft.Win32.Registry.CurrentConfig;
                _node.Tag = _rootkey;
                _node.Nodes.Add(DUMMYNODE);
                tvwKeys.Nodes[_workplaceindex].Nodes.Add(_node);
                #endregion

                #region Add HKEY_USERS

                _node = new TreeNode();
                _node.Text = Microsoft.Win32.Registry.Users.Name;
                _node.ImageIndex = 1;
                _node.SelectedImageIndex = 1;
                _rootkey = new RegKey();
                _rootkey.MainKey = Microsoft.Win32.Registry.Users;
                _node.Tag = _rootkey;
                _node.Nodes.Add(DUMMYNODE);
                tvwKeys.Nodes[_workplaceindex].Nodes.Add(_node);
                #endregion

                // Expanding the root raises AfterExpand, which returns early for it, so no
                // registry read happens here.
                tvwKeys.Nodes[_workplaceindex].Expand();
                tvwKeys.SelectedNode = tvwKeys.Nodes[0];
            }
            catch (Exception ex)
            {
                // On error the cursor is reset here and the exception is traced; nodes already
                // added stay in the tree.
                Cursor = Cursors.Default;
                Trace.WriteLine(_frame.Form, TraceLevel.Info, ex);
            }
        }

        /// <summary>
        /// Reads the subkeys below parentNode's registry key and returns them as sorted new nodes
        /// without adding them to the tree. The key is taken from the node path: the root text and
        /// a backslash are stripped, the first segment names the hive and the rest is the subkey
        /// path. For example, "Arbeitsplatz\HKEY_CURRENT_USER\Software" with root text Arbeitsplatz
        /// gives main key "HKEY_CURRENT_USER" and _addText "Software"; a hive node gives an empty
        /// _addText.
        /// </summary>
        private List<TreeNode> ReadSubNodes(TreeNode parentNode)
        {
            RegKeyList _regkeys = null;
            TreeNode _newnode = null;
            List<TreeNode> _nodes = null;
            String _text = null;
            Boolean _found = false;
            String _addText = String.Empty;
            String _mainKeyString = null;
            Int32 _subKeyCount = 0;

            try
            {
                _nodes = new List<TreeNode>();
                // Relies on the tree's default backslash path separator, which tvwKeys keeps.
                _mainKeyString = parentNode.FullPath.Replace(TreeNodeFirstText + '\\', String.Empty);
                if (_mainKeyString.IndexOf('\\') != -1)
                {
                    _addText = _mainKeyString.Substring(_mainKeyString.IndexOf('\\') + 1);
                    _mainKeyString = _mainKeyString.Substring(0, _mainKeyString.IndexOf('\\'));
                }

                // A null result skips the loop, so an empty list is returned.
                _regkeys = _frame.RegistryFunction.GetRegistrySubKeyNamesList(RegistryFunctions.ConvertString2RegistryKey(_mainKeyString), _addText, false, true);
                if (_regkeys != null)
                {
                    Trace.WriteLine(_frame.Form, TraceLevel.Info, "Res Count: " + _regkeys.Count);
                    lock (_regkeys)
                    {
                        foreach (RegKey regKey in _regkeys)
                        {
                            // Lets the UI process messages during a long read;
                            // tvwKeys_BeforeExpand cancels expansions started in the meantime.
                            Application.DoEvents();
                            // Entries with no subkey, or whose subkey text occurs anywhere in the
                            // parent's full path (ignoring case), get no node; below
                            // "…\HKEY_CURRENT_USER\Software", an entry with SubKey "Software"
                            // would be skipped.
                            if (String.IsNullOrEmpty(regKey.SubKey) || parentNode.FullPath.IndexOf(regKey.SubKey, StringComparison.InvariantCultureIgnoreCase) != -1)
                            {
                                _found = false;
                                continue;
                            }

                            // Below a hive, the node text is the subkey as is; deeper down, the
                            // parent path plus a backslash is removed, so "Software\Classes" under
                            // "Software" becomes "Classes".
                            if (String.Compare(_addText, String.Empty) == 0)
                            {
                                _text = regKey.SubKey;
                            }
                            else
                            {
                                _text = regKey.SubKey.Replace(_addText + '\\', String.Empty);
                            }

                            // Compares against the parent's current children, ignoring case; when
                            // called from tvwKeys_AfterExpand, the parent has just been cleared,
                            // so this finds nothing there.
                            foreach (TreeNode node in parentNode.Nodes)
                            {
                                if (String.Compare(node.Text, _text, true) == 0)
                                    _found = true;
                            }

                            if (_found == false)
                            {
                                _newnode = new TreeNode();
                                _newnode.ImageIndex = 1;
                                _newnode.SelectedImageIndex = 1;
                                _newnode.Text = _text;
                                // The tag holds the RegKey so the node can be moved to the
                                // exception list and its own children can be counted later.
                                _newnode.Tag = regKey;

                                #region Is subnodes with Text

                                try
                                {
                                    // A failed count is traced and treated as zero, so the node
                                    // appears without an expand glyph.
                                    _subKeyCount = _frame.RegistryFunction.GetRegistrySubKeyCount(regKey.MainKey, regKey.SubKey);
                                }
                                catch (Exception ex)
                                {
                                    Trace.WriteLine(_frame.Form, TraceLevel.Info, ex, String.Format("Key: {0}/{1}", regKey.MainKey, regKey.SubKey));
                                    _subKeyCount = 0;
                                }

                                // Only keys that report subkeys get the placeholder that lets them
                                // be expanded later.
                                if (_subKeyCount > 0)
                                {
                                    _newnode.Nodes.Add(DUMMYNODE);
                                }

                                #endregion
                                _nodes.Add(_newnode);
                                Application.DoEvents();
                            }
                        }
                    }
                }
                _nodes.Sort(TreeSortComparer);
            }
            catch (Exception ex)
            {
                // On failure the nodes built so far are returned, unsorted if the error came
                // before the sort.
                Trace.WriteLine(_frame.Form, TraceLevel.Info, ex, "New Node Count: " + parentNode.Nodes.Count);
                if (_regkeys != null)
                {
                    Trace.WriteLine(_frame.Form, TraceLevel.Info, ex, "New Res Count: " + _regkeys.Count);
                }
            }
            return _nodes;
        }

        #endregion

        #region eventhandler

        /// <summary>
        /// Raises SaveChanges before Back, so handlers can store the edits before the view is left.
        /// </summary>
        private void btnBackAndSave_Click(object sender, EventArgs e)
        {
            OnSaveChanges(e);
            OnBack(e);
        }

        /// <summary>
        /// Builds the registry tree, then shows one list row for each entry of the frame's user
        /// scan exception list; with no frame, nothing is built.
        /// </summary>
        private void ScanExceptionControl_Load(object sender, EventArgs e)
        {
            ListViewItem _item = null;

            if (_frame == null)
                return;

            ReadRegistry();

            Cursor = Cursors.WaitCursor;
            lvwScanExceptions.BeginUpdate();

            // Recorded before any rows are added.
            _scanExCountAfterAtLoading = _frame.ScanExceptionList.UserScanExceptionList.Count;
            foreach (ScanException scanEx in _frame.ScanExceptionList.UserScanExceptionList)
            {
                _item = new ListViewItem();
                _item.ImageIndex = 0;
                // The tag keeps the ScanException itself so the remove handlers can take that
                // exact object out of the frame's list; the row shows the main key name with the
                // subkey as subitem.
                _item.Tag = scanEx;
                _item.Text = scanEx.RegMainKey.Name;
                _item.SubItems.Add(scanEx.SubKey);

                lvwScanExceptions.Items.Add(_item);
            }
            lvwScanExceptions.EndUpdate();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Handles the left arrow button, the Remove menu item and double-clicks on the list: it
        /// walks the selected rows, removing each row's tagged ScanException from the frame's list
        /// and the row from the view. Rows without a ScanException tag are only removed from the
        /// view.
        /// </summary>
        private void btnFromScanExceptionList_Click(object sender, EventArgs e)
        {
            ScanException scanEx = null;
            if (lvwScanExceptions.SelectedItems == null || lvwScanExceptions.SelectedItems.Count == 0)
                return;

            foreach (ListViewItem _item in lvwScanExceptions.SelectedItems)
            {
                scanEx = _item.Tag as ScanException;
                if (scanEx != null)
                {
                    _frame.ScanExceptionList.UserScanExceptionList.Remove(scanEx);
                }
                _item.Remove();
            }
        }

        /// <summary>
        /// Handles the right arrow button and double-clicks on the tree: it adds the selected
        /// node's key as a new ScanException unless the frame's list already has one with the same
        /// main key name and subkey, ignoring case. With no selection, or for a node without a
        /// RegKey tag such as the root, nothing happens.
        /// </summary>
        private void btnToScanExceptionList_Click(object sender, EventArgs e)
        {
            RegKey _regkey = null;
            ListViewItem _item = null;

            if (tvwKeys.SelectedNode == null)
                return;

            _regkey = tvwKeys.SelectedNode.Tag as RegKey;
            if (_regkey == null)
                return;

            // The row is built before the duplicate check and is dropped if the key already
            // exists.
            _item = new ListViewItem(_regkey.MainKey.Name);
            _item.ImageIndex = 0;
            _item.SubItems.Add(_regkey.SubKey);

            _scanExToFind = new ScanException(_regkey.MainKey, _regkey.SubKey);
            // List.Exists calls FindScanExceptionPredicate for each element, which compares it
            // against _scanExToFind; a duplicate leaves both the list and the view unchanged.
            if (_frame.ScanExceptionList.UserScanExceptionList.Exists(FindScanExceptionPredicate) == false)
            {
                _item.Tag = _scanExToFind;
                _frame.ScanExceptionList.UserScanExceptionList.Add(_scanExToFind);
                lvwScanExceptions.Items.Add(_item);
            }
        }

        /// <summary>
        /// Walks the list rows, removing each row's tagged ScanException from the frame's list and
        /// the row from the view; entries of that list without a row are left in place.
        /// </summary>
        private void mnuRemoveAll_Click(object sender, EventArgs e)
        {
            ScanException scanEx = null;
            if (lvwScanExceptions.Items == null || lvwScanExceptions.Items.Count == 0)
                return;

            foreach (ListViewItem _item in lvwScanExceptions.Items)
            {
                scanEx = _item.Tag as ScanException;
                if (scanEx != null)
                {
                    _frame.ScanExceptionList.UserScanExceptionList.Remove(scanEx);
                }
                _item.Remove();
            }
        }

        /// <summary>
        /// Predicate for List.Exists: true when the element's main key name and subkey both equal
        /// those of _scanExToFind, ignoring case. A null element or a null target also counts as a
        /// match, and then the add in btnToScanExceptionList_Click is skipped.
        /// </summary>
        private bool FindScanExceptionPredicate(ScanException scanEx)
        {
            if (_scanExToFind == null || scanEx == null)
                return true;

            return String.Compare(scanEx.RegMainKey.Name, _scanExToFind.RegMainKey.Name, true) == 0
                && String.Compare(scanEx.SubKey, _scanExToFind.SubKey,true)==0;
        }

        /// <summary>
        /// Only raises SaveChanges; the view stays open.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            OnSaveChanges(e);
        }

        /// <summary>
        /// Only raises Back; edits already made to the frame's list remain in it.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            OnBack(e);
        }

        #endregion
    }
}
