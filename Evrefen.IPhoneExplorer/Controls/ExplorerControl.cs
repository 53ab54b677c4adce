/*
 * A Windows Forms user control that shows a connected device's directory tree and the files in the
 * selected directory, lets the user upload, download, move, delete, rename, preview and email
 * them, and keeps a custom and a system favorites tree. On load, a one-shot timer calls
 * BindDirectories, which rebuilds the tree from the root two levels deep through AddFolders;
 * deeper levels are filled when a node expands, with the node's Tag as a bool reload flag.
 * Selecting a directory node loads its files, and device connect and disconnect events rebind or
 * disable the views. Transfers are started asynchronously and finish in callbacks that marshal
 * back to the UI thread with Invoke before refreshing the views. Two fields carry state between
 * handlers: _isFirstLoaded gates NavigateTo until the first bind, and _mouseLocationOnFavoriteTree
 * tells the favorite rename and delete items which node was clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.IPhoneLib;
using Evrefen.Common;
using Evrefen.IPhoneExplorer;
using Evrefen.IPhoneExplorer.Properties;
using Trace = Evrefen.Common.Trace;
using Application = System.Windows.Forms.Application;

namespace Evrefen.IPhoneExplorer.Controls
{
    /// <summary>
    /// A user control which provides functionality for browse, create new file/folders and upload/download files/folders.
    /// </summary>
    public partial class ExplorerControl : Controls.BaseUserControl
    {
        /// <summary>
        /// Becomes true in BindDirectories' finally block, or in LoadDirectoriesTimer_Tick when no
        /// device is connected. NavigateTo spins until then, and nothing shown here sets it back to
        /// false.
        /// </summary>
        private bool _isFirstLoaded;
        /// <summary>
        /// Last click position inside FavoritesTreeView, or null before any click. The favorite
        /// rename and delete items act on the node found at this point, which can differ from the
        /// node currently selected.
        /// </summary>
        private Point? _mouseLocationOnFavoriteTree;

        #region Constructors

        /// <summary>
        /// Initliaze a new instance of the <see cref="ExplorerControl"/> class.
        /// </summary>
        public ExplorerControl()
        {
            // Builds the child controls only and makes none of the device or culture subscriptions
            // that the Frame constructor makes.
            InitializeComponent();
        }

        /// <summary>
        /// Initliaze a new instance of the <see cref="ExplorerControl"/> class with a reference to a frame which is parent for this control.
        /// </summary>
        /// <param name="frame">The frame which is parent of this control.</param>
        /// <exception cref="System.ArgumentNullException">Throws exception if null.</exception>
        public ExplorerControl(Frame frame)
            : base(frame, ListType.All)
        {
            // The check has to come before the subscriptions below, because they dereference
            // frame.IDevice.
            if (frame == null)
                throw new ArgumentNullException("frame", "The parameter 'frame' can not be null.");

            InitializeComponent();

            // A connect rebuilds the whole directory tree. A disconnect only disables the tree and
            // the file list and leaves their contents in place.
            frame.IDevice.Connect += Frame_IPhoneConnected;
            frame.IDevice.Disconnect += Frame_IPhoneDisconnected;
            frame.CultureChanged += Frame_CultureChanged;

            // The favorites pane starts hidden; ToggleFavorites, reached from FavoritePictureBox,
            // flips it.
            MainSplitContainer.Panel1Collapsed = true;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Non-recursive shortcut for the overload below.
        /// </summary>
        public void LoadFiles(params string[] iPhoneStartupPath)
        {
            LoadFiles(false, iPhoneStartupPath);
        }

        /// <summary>
        /// Nothing loads here. The settings are stored and LoadFilesTimer is started (Timer's
        /// default interval is 100 ms), and its tick reloads the list from the selected tree node's
        /// FullPath. The count label is blanked, and the tick does not refill it;
        /// DirectoryTreeView_AfterSelect and Frame_CultureChanged do.
        /// </summary>
        public void LoadFiles(bool recursive, params string[] iPhoneStartupPath)
        {
            FilesCountLabel.Text = null;
            SearchFilesRecursive = recursive;
            DeviceStartupPath = iPhoneStartupPath;
            LoadFilesTimer.Start();
        }

        /// <summary>
        /// Switches the file list between icon, list and details layouts.
        /// </summary>
        public override void SetFileView(View view)
        {
            FilesListView.View = view;
        }

        public void ToggleFavorites()
        {
            MainSplitContainer.Panel1Collapsed = !MainSplitContainer.Panel1Collapsed;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds the custom favorites tree from Frame.UserSettings.Favorites under one root node
        /// named DEVICE_ROOTPATH_NAME. AddFavorite adds top-level favorites under TopNode, so they
        /// land under this root. F5 in the tree calls this again, which throws away the current
        /// nodes and recreates them from the settings.
        /// </summary>
        private void AddCustomFavorites()
        {
            FavoritesTreeView.Nodes.Clear();

            TreeNode root = new TreeNode(DEVICE_ROOTPATH_NAME);
            root.Expand();

            FavoritesTreeView.Nodes.Add(root);
            FillFavorites(Frame.UserSettings.Favorites, root, FavoritesTreeView);

            FavoritesTreeView.Sort();
        }

        /// <summary>
        /// TopNode is read just after Clear, so it is null and FillFavorites adds the first-level
        /// nodes straight to the tree view. Passing expand=true expands folder nodes on that first
        /// level only, because the recursive call does not pass it on. This runs on every culture
        /// change.
        /// </summary>
        private void AddSystemFavorites()
        {
            SystemFavoritesTreeView.Nodes.Clear();
            FillFavorites(Favorites.SystemFavorites(), SystemFavoritesTreeView.TopNode, SystemFavoritesTreeView, true);

            SystemFavoritesTreeView.Sort();
        }

        /// <summary>
        /// Fills selectedNode with the device subdirectories of path and recurses once more when
        /// depth is 0. A call with depth 0 therefore builds children and grandchildren, so each
        /// child already has nodes and shows an expand sign. "/" becomes empty so names don't start
        /// with a double slash. For example, path "" and directory "DCIM" give Name "/DCIM", and
        /// the recursive call on "/DCIM" with "100APPLE" gives "/DCIM/100APPLE". Errors are traced
        /// and swallowed, and the cursor is restored in finally.
        /// </summary>
        private void AddFolders(string path, TreeNode selectedNode, int depth)
        {
            if (path == "/")
            {
                path = string.Empty;
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                string[] directories = Frame.IDevice.GetDirectories(path);

                // Existing children are dropped before the device answer is checked, so a null
                // result leaves the node empty.
                selectedNode.Nodes.Clear();
                if (directories != null)
                {
                    foreach (string directory in directories)
                    {
                        TreeNode node = new TreeNode(directory)
                                            {
                                                Name = string.Format("{0}/{1}", path, directory),
                                                ContextMenuStrip = DirectoryTreeContextMenu
                                            };
                        selectedNode.Nodes.Add(node);

                        // Each FullPath, for example DEVICE_ROOTPATH_NAME followed by "/DCIM"
                        // through the "/" PathSeparator, feeds the combo box's list-item
                        // autocomplete. The Contains check keeps repeated loads from adding
                        // duplicates.
                        if (!BrowseToComboBox.Items.Contains(node.FullPath))
                        {
                            BrowseToComboBox.Items.Add(node.FullPath);
                        }

                        if (depth < 1)
                        {
                            AddFolders(String.Format("{0}/{1}", path, directory), node, depth + 1);
                        }
                    }
                    // False tells DirectoryTreeView_BeforeExpand that the children need loading.
                    // BeforeExpand sets the flag to true and then calls this method, which sets it
                    // back to false, so each later expand reloads the level again. When the device
                    // returns null, the Tag keeps its old value.
                    selectedNode.Tag = false;
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds the directory tree from scratch while a device is connected, and enables or
        /// disables both views to match the connection.
        /// </summary>
        private void BindDirectories()
        {
            try
            {
                DirectoryTreeView.Enabled = Frame.IDevice.IsConnected;
                FilesListView.Enabled = Frame.IDevice.IsConnected;

                if (Frame.IDevice.IsConnected)
                {
                    // The tree and the combo box's autocomplete items are cleared together, so
                    // stale paths from a previous device don't remain.
                    DirectoryTreeView.Nodes.Clear();
                    DirectoryTreeView.Focus();
                    BrowseToComboBox.Items.Clear();

                    TreeNode root = new TreeNode(DEVICE_ROOTPATH_NAME)
                                        {
                                            ImageIndex = 0
                                        };

                    DirectoryTreeView.Nodes.Add(root);

                    if (!BrowseToComboBox.Items.Contains(root.FullPath))
                    {
                        BrowseToComboBox.Items.Add(root.FullPath);
                    }
                    AddFolders(string.Empty, root, 0);

                    root.Expand();
                    // Selecting the root raises DirectoryTreeView_AfterSelect, which loads the
                    // root's files and sets the combo box text.
                    DirectoryTreeView.SelectedNode = root;
                }
                else
                {
                    Frame.ShowNoConnectionToiPhone();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                // Runs even after an exception, so the label and _isFirstLoaded are always updated
                // and NavigateTo is never left waiting on a failed bind.
                SubDirectoriesCountLabel.Text = string.Format(Resources.Strings.SubDirectoriesCount, DirectoryTreeView.SelectedNode == null ? 0 : DirectoryTreeView.SelectedNode.Nodes.Count);
                _isFirstLoaded = true;
            }
        }

        /// <summary>
        /// Navigates to whatever text the combo box holds, whether typed or picked from
        /// autocomplete.
        /// </summary>
        private void BrowseTo()
        {
            NavigateTo(BrowseToComboBox.Text);
        }

        /// <summary>
        /// Public entry also used by the favorites trees. Empty input is ignored, and an empty
        /// tree, as after a failed connection, ends the call quietly. The path passes through
        /// GetIPhonePath before it is matched against node texts, starting at the root node.
        /// </summary>
        public void NavigateTo(string iPhonePath)
        {
            if (string.IsNullOrEmpty(iPhonePath))
                return;

            // This loop returns only after BindDirectories has run at least once or the load timer
            // found no phone, because _isFirstLoaded is set in BindDirectories' finally block and
            // in the timer's branch for a missing connection. Application.DoEvents keeps pumping
            // messages so the LoadDirectoriesTimer tick that calls BindDirectories can still fire
            // while this method waits.
            while (!_isFirstLoaded)
            {
                Application.DoEvents();
            }

            // _isFirstLoaded also turns true when no device is connected, and in that case the
            // tree has no nodes.
            if (DirectoryTreeView.Nodes.Count == 0)
                return;

            iPhonePath = GetIPhonePath(iPhonePath);
            NavigateToInternal(iPhonePath, DirectoryTreeView.Nodes[0]);
        }

        /// <summary>
        /// Recursively creates one node per non-null Favorite under root, or directly in
        /// destinationTree when root is null. Each node keeps its Favorite in Tag and its
        /// AbsolutePath as tooltip. A favorite with children becomes a folder node: no tooltip,
        /// image 0 closed and 1 selected, which AfterCollapse and AfterExpand swap later. Leaves
        /// keep the tree's default image index 2.
        /// </summary>
        private void FillFavorites(IEnumerable<Favorite> favorites, TreeNode root, TreeView destinationTree, bool expand = false)
        {
            if (destinationTree == null)
                return;

            Trace.WriteLine(null, TraceLevel.Verbose, "FillFavorites ->");
            foreach (Favorite favorite in favorites)
            {
                if (favorite == null)
                    continue;

                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Create node {0}", favorite));
                TreeNode node = new TreeNode
                                    {
                                        Text = favorite.Name,
                                        Tag = favorite,
                                        ToolTipText = favorite.AbsolutePath,
                                        ContextMenuStrip = destinationTree == FavoritesTreeView ? FavoritesContextMenu : null
                                    };

                // Any node placed under a parent node gets FavoritesContextMenu here, whichever
                // tree it goes into, and this overrides the choice made in the initializer.
                if (root != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Root node is not null");
                    node.ContextMenuStrip = FavoritesContextMenu;
                    root.Nodes.Add(node);
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Root node is null -> add to TreeView");
                    destinationTree.Nodes.Add(node);
                }

                if (favorite.HasChildrens)
                {
                    node.ToolTipText = null;
                    node.ImageIndex = 0;
                    node.SelectedImageIndex = 1;

                    if (expand)
                    {
                        node.Expand();
                    }
                    
                    Trace.WriteLine(null, TraceLevel.Verbose, "Favorite has childrens");
                    // The recursive call leaves expand at false, so only the level called with
                    // expand=true is expanded.
                    FillFavorites(favorite.Childrens, node, destinationTree);
                }
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "FillFavorites <-");
        }

        /// <summary>
        /// Turns a directory node into a Favorite whose Name is DEVICE_ROOTPATH_NAME, a slash and
        /// the device path. With no destination, or with the root as destination, it becomes a
        /// top-level favorite. When dropped on a leaf favorite, the leaf is turned into a group,
        /// and when dropped on a group the new favorite joins it. Destinations without a Favorite
        /// tag are ignored.
        /// </summary>
        private void AddFavorite(TreeNode sourceNode, TreeNode destinationNode)
        {
            Favorite favorite = new Favorite
                                    {
                                        AbsolutePath = GetIPhonePath(sourceNode),
                                        Name = string.Format("{0}/{1}", DEVICE_ROOTPATH_NAME, GetIPhonePath(sourceNode))
                                    };
            

            if (destinationNode == null || string.Equals(destinationNode.Text, DEVICE_ROOTPATH_NAME))
            {
                Frame.UserSettings.Favorites.CheckBeforeAdd(favorite);

                TreeNode node = new TreeNode
                                    {
                                        Text = favorite.Name,
                                        Tag = favorite,
                                        ContextMenuStrip = FavoritesContextMenu
                                    };
                // After AddCustomFavorites, TopNode is the root node. The direct add covers an
                // empty tree.
                if (FavoritesTreeView.TopNode != null)
                {
                    FavoritesTreeView.TopNode.Nodes.Add(node);
                }
                else
                {
                    FavoritesTreeView.Nodes.Add(node);
                }

                return;
            }
            
            if (!(destinationNode.Tag is Favorite))
                return;

            Favorite destinationFavorite = destinationNode.Tag as Favorite;
            Favorite clonedDestinationFavorite = (Favorite) destinationFavorite.Clone();

            // A leaf becomes a group by adding a copy of itself as its first child and clearing
            // its own AbsolutePath. The new favorite is then added beside that copy, so the old
            // target is kept.
            if (!destinationFavorite.HasChildrens && destinationFavorite.Childrens.CheckBeforeAdd(clonedDestinationFavorite))
            {
                destinationNode.ImageIndex = 0;
                destinationNode.SelectedImageIndex = 0;
                destinationNode.Nodes.Add(new TreeNode
                                              {
                                                  Text = clonedDestinationFavorite.Name,
                                                  Tag = clonedDestinationFavorite,
                                                  ContextMenuStrip = FavoritesContextMenu
                                              });
                destinationFavorite.AbsolutePath = null;
            }
            if (destinationFavorite.Childrens.CheckBeforeAdd(favorite))
            {
                destinationNode.Nodes.Add(new TreeNode
                                              {
                                                  Text = favorite.Name,
                                                  Tag = favorite,
                                                  ContextMenuStrip = FavoritesContextMenu
                                              });
            }
        }

        /// <summary>
        /// Moves a favorite inside the custom tree. The model is detached from wherever it sits in
        /// the settings, then attached to the destination favorite's children, or to the top level
        /// when the destination has no Favorite, as the root node doesn't. The tree node is cloned
        /// with its subtree before the original is removed, and the clone is added under the
        /// destination.
        /// </summary>
        private void MoveFavorite(TreeNode sourceNode, TreeNode destinationNode)
        {
            if (sourceNode == null || destinationNode == null)
                return;

            Favorite sourceFavorite = sourceNode.Tag as Favorite;
            Favorite destinationFavorite = destinationNode.Tag as Favorite;

            if (sourceFavorite == null)
                return;

            Frame.UserSettings.Favorites.Remove(sourceFavorite, true);

            if (destinationFavorite != null)
            {
                destinationFavorite.Childrens.Add(sourceFavorite);
            }
            else
            {
                Frame.UserSettings.Favorites.CheckBeforeAdd(sourceFavorite);    
            }
            

            TreeNode node = (TreeNode) sourceNode.Clone();
            sourceNode.Remove();
            destinationNode.Nodes.Add(node);
        }

        /// <summary>
        /// Walks path segments down from parentNode, comparing node text case-insensitively.
        /// Expanding a match fires DirectoryTreeView_BeforeExpand, which loads that node's
        /// children, so the next segment can be found. Trace for "DCIM/100APPLE": "DCIM" matches,
        /// the rest "100APPLE" differs from the input, so the method recurses. There, IndexOf('/')
        /// is -1, Substring(0) returns the same string, and the node is selected, which loads its
        /// files.
        /// </summary>
        private void NavigateToInternal(string iPhonePath, TreeNode parentNode)
        {
            if (string.IsNullOrEmpty(iPhonePath) || parentNode == null)
                return;

            if (iPhonePath.StartsWith("/"))
            {
                iPhonePath = iPhonePath.Remove(0, 1);
            }

            foreach (string item in iPhonePath.Split('/'))
            {
                if (string.IsNullOrEmpty(item))
                    continue;

                foreach (TreeNode node in parentNode.Nodes)
                {
                    if (node.Text.Equals(item, StringComparison.InvariantCultureIgnoreCase))
                    {
                        node.Expand();
                        string newPath = iPhonePath.Substring(iPhonePath.IndexOf('/') + 1);
                        if (newPath.Equals(iPhonePath))
                        {
                            DirectoryTreeView.SelectedNode = node;
                            break;
                        }
                        else
                        {
                            NavigateToInternal(newPath, node);
                        }
                        break;
                    }
                }
            }
        }
                
        /// <summary>
        /// The email item shows only when CheckOutlookInstalled returns true. Directory loading is
        /// left to the 200 ms LoadDirectoriesTimer, so it runs after Load returns. The culture
        /// handler is called directly to apply the localized texts and to build the system
        /// favorites the first time.
        /// </summary>
        private void ExplorerControl_Load(object sender, EventArgs e)
        {
            EmailMenuItem.Visible = CheckOutlookInstalled();

            AddCustomFavorites();
            LoadDirectoriesTimer.Start();
            Frame_CultureChanged(sender, e);
        }

        /// <summary>
        /// Reapplies every localized text, including column headers, menus, labels, dialog
        /// description and tooltip, and recomputes both count labels with the current string
        /// format. It ends by rebuilding the system favorites tree, so a culture change also
        /// refreshes that tree.
        /// </summary>
        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            FileNameColumn.Text = Resources.Strings.FileName;
            FileSizeColumn.Text = Resources.Strings.Size;
            FileTypeColumn.Text = Resources.Strings.Type;

            NewFolderContextMenuItem.Text = Resources.Strings.NewFolder;
            DeleteFolderInContextMenuItem.Text = Resources.Strings.DeleteFolder;
            RenameFolderContextMenuItem.Text = Resources.Strings.RenameFolder;
            RefreshDirsToolStripMenuItem.Text = Resources.Strings.Refresh;
            RefreshToolStripMenuItem.Text = Resources.Strings.Refresh;

            DeleteToolStripMenuItem1.Text = Resources.Strings.DeleteFolder;
            DownloadFolderToolStripMenuItem.Text = Resources.Strings.Download;
            UploadDirMenuItem.Text = Resources.Strings.Upload;
            
            PreviewToolStripMenuItem.Text = Resources.Strings.Preview;
            UploadToolStripMenuItem.Text = Resources.Strings.Upload;
            DownloadToolStripMenuItem.Text = Resources.Strings.Download;
            SendToMenuItem.Text = Resources.Strings.SendTo;
            DesktopMenuItem.Text = Resources.Strings.Desktop;
            MyDocumentsMenuItem.Text = Resources.Strings.MyDocuments;
            EmailMenuItem.Text = Resources.Strings.EmailReceiver;

            FilesCountLabel.Text = string.Format(Resources.Strings.FilesCount, FilesListView.Items.Count);
            SubDirectoriesCountLabel.Text = string.Format(Resources.Strings.SubDirectoriesCount, DirectoryTreeView.SelectedNode == null ? 0 : DirectoryTreeView.SelectedNode.Nodes.Count);

            WarningDescriptionLabel.Text = Resources.Strings.WarningDescription;

            DownloadDialog.Description = Resources.Strings.ExportFolderBrowserDialogDesc;

            BrowseLabel.Text = Resources.Strings.BrowseLabel;

            FavoritesLabel.Text = Resources.Strings.Favorites;
            AddToFavoritesMenuItem.Text = Resources.Strings.AddToFavorites;
            DeleteFavoriteMenuItem.Text = Resources.Strings.DeleteFolder;
            RenameFavoriteMenuItem.Text = Resources.Strings.RenameFolder;

            ControlToolTip.SetToolTip(FavoritePictureBox, Resources.Strings.Favorites);

            CustomTabPage.Text = Resources.Strings.Custom;
            SystemTabPage.Text = Resources.Strings.System;

            AddSystemFavorites();
        }

        #endregion

        #region iPhone events subscribers

        /// <summary>
        /// Loads the file list for the selected node's device path and reads the item count
        /// straight after. The combo box gets the node's FullPath, so BrowseTo can go back to it.
        /// </summary>
        private void DirectoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            LoadFiles(FilesListView, false, new[] {GetIPhonePath(e.Node)});
            FilesCountLabel.Text = string.Format(Resources.Strings.FilesCount, FilesListView.Items.Count);
            SubDirectoriesCountLabel.Text = string.Format(Resources.Strings.SubDirectoriesCount, e.Node.Nodes.Count);
            BrowseToComboBox.Text = e.Node.FullPath;
        }

        private void DirectoryTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // The cast expects a bool in Tag, which AddFolders sets on nodes it has filled.
            bool folderLoaded = (bool) e.Node.Tag;
            if (!folderLoaded)
            {
                // OnLoading and OnLoaded wrap the reload so subscribers can show and clear a
                // loading message. The flag is set before AddFolders, and AddFolders resets it to
                // false when the device answers.
                OnLoading(new EventArgs<string>(Resources.Strings.LoadingFiles));
                e.Node.Tag = true;
                AddFolders(GetIPhonePath(e.Node), e.Node, 0);
                OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Refreshes the subdirectory count after the lazy load in BeforeExpand has filled the
        /// node.
        /// </summary>
        private void DirectoryTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            SubDirectoriesCountLabel.Text = string.Format(Resources.Strings.SubDirectoriesCount, e.Node.Nodes.Count);
        }

        private void Frame_IPhoneConnected(object sender, ConnectEventArgs e)
        {
            BindDirectories();
        }

        private void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args)
        {
            DirectoryTreeView.Enabled = false;
            FilesListView.Enabled = false;
        }

        #endregion

        private void LoadDirectoriesTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so that it fires only once per Start; both Load and the refresh menu
            // item restart it.
            LoadDirectoriesTimer.Stop();
            if (Frame.IDevice.IsConnected)
            {
                BindDirectories();
            }
            else
            {
                Frame.ShowNoConnectionToiPhone();
                // Without this, a NavigateTo call waiting on _isFirstLoaded would spin forever
                // when the control loads with no device connected.
                _isFirstLoaded = true;
            }

            // The count comes from the selected node, falls back to the top node, and is 0 for an
            // empty tree.
            int nodesCount;
            if (DirectoryTreeView.SelectedNode != null)
            {
                nodesCount = DirectoryTreeView.SelectedNode.Nodes.Count;
            }
            else if(DirectoryTreeView.TopNode != null)
            {
                nodesCount = DirectoryTreeView.TopNode.Nodes.Count;
            }
            else
            {
                nodesCount = 0;
            }

            SubDirectoriesCountLabel.Text = string.Format(Resources.Strings.SubDirectoriesCount,nodesCount);
        }

        private void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListView_ColumnClick(FilesListView, e);
        }

        /// <summary>
        /// Downloads the selected files into the user's custom temporary path, and
        /// DownloadForPreviewFinished takes over when the transfer ends.
        /// </summary>
        private void PreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DownloadFilesAsync(FilesListView.SelectedItems, Frame.UserSettings.CustomTempPath, true, DownloadForPreviewFinished);
        }

        private void DownloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FilesListView.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Resources.Strings.NonFilesSelected, Resources.Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Several files go to one chosen folder. A single file gets a save dialog, so the user
            // can pick its target name.
            if (FilesListView.SelectedItems.Count > 1)
            {
                if (DownloadDialog.ShowDialog(this) == DialogResult.Cancel)
                    return;

                DownloadFilesAsync(FilesListView.SelectedItems, DownloadDialog.SelectedPath, true, DownloadFinished);
            }
            else
            {
                ListViewItem listViewItem = FilesListView.SelectedItems[0];
                
                string fileName = GetSourceFileName(listViewItem);
                string fileType = Frame.GetFileType(fileName);
                string fileExtension = Path.GetExtension(fileName);

                // FileName is assigned twice, and the second value, from GetSourceFileName, is
                // what the dialog shows. The filter pairs the file type with its extension. If
                // GetFileType returned "JPEG Image" for "a.jpg", the filter would read "JPEG
                // Image|*.jpg".
                DownloadFileDialog.FileName = listViewItem.Text;
                DownloadFileDialog.DefaultExt = fileExtension;
                DownloadFileDialog.OverwritePrompt = false;
                DownloadFileDialog.AddExtension = false;
                DownloadFileDialog.FileName = fileName;
                DownloadFileDialog.Filter = string.Format("{0}|*{1}", fileType, fileExtension);
                if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
                    return;

                // Only exceptions raised while starting the transfer are caught here. Failures
                // during the transfer reach DownloadFinished instead.
                try
                {
                    DownloadFileAsync(listViewItem, DownloadFileDialog.FileName, true, DownloadFinished);
                }
                catch (IOException ioEx)
                {
                    Trace.WriteLine(this, TraceLevel.Error, ioEx, string.Format(Resources.Strings.FileCreateError, DownloadFileDialog.FileName));
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(this, TraceLevel.Error, ex, Resources.Strings.IPhoneOccursDownladError);
                }
            }
        }

        private void UploadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (UploadDialog.ShowDialog(this) == DialogResult.Cancel)
                return;

            // The wait cursor is reset by the upload-finished callbacks, or by
            // UploadFilesAndFolders' catch when starting fails.
            Cursor = Cursors.WaitCursor;
           
            UploadFilesAndFolders(UploadDialog.FileNames, DirectoryTreeView.SelectedNode);
        }

        /// <summary>
        /// Uploads a whole local folder into the selected device directory. The folder browser made
        /// for downloads is reused to choose the local source, starting in the user's personal
        /// folder when it has no path yet.
        /// </summary>
        private void UploadDirectoryMenuItem_Click(object sender, EventArgs e)
        {
            if (DownloadDialog.SelectedPath.IsNullOrTrimmedEmpty())
            {
                DownloadDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            if (DownloadDialog.ShowDialog(this) == DialogResult.Cancel)
                return;

            try
            {
                Cursor = Cursors.WaitCursor;
                UploadDirectoryAsync(GetIPhonePath(DirectoryTreeView.SelectedNode), DownloadDialog.SelectedPath, true, true, DirectoryUploadFinished);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Also wired to the file Refresh menu item and called from IDevice_CreatedFile, so it is a
        /// one-shot reload of the selected directory's files.
        /// </summary>
        private void LoadFilesTimer_Tick(object sender, EventArgs e)
        {
            LoadFilesTimer.Stop();
            if (DirectoryTreeView.SelectedNode != null)
            {
                LoadFiles(FilesListView, false, DirectoryTreeView.SelectedNode.FullPath);
            }
        }

        /// <summary>
        /// Preview and Download need a selection, so they are disabled on right-click when nothing
        /// is selected.
        /// </summary>
        private void FilesListView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                bool enabled = FilesListView.SelectedItems.Count > 0;
                PreviewToolStripMenuItem.Enabled = enabled;
                DownloadToolStripMenuItem.Enabled = enabled;
            }
        }

        /// <summary>
        /// Closes the warning banner and moves the browse row and favorites icon up to the banner's
        /// top, then grows the split container by the banner height. With the designer values, the
        /// banner Top is 0 and its Height 74, and the combo box Height is 21. The split container's
        /// Top then becomes 25 and its Height grows from 336 to 410.
        /// </summary>
        private void WarningSlidePictureBox_Click(object sender, EventArgs e)
        {
            WarningPanel.Visible = false;
            BrowseLabel.Top = WarningPanel.Top + 4;
            BrowseToPictureBox.Top = WarningPanel.Top + 2;
            BrowseToComboBox.Top = WarningPanel.Top;
            FavoritePictureBox.Top = WarningPanel.Top;
            FavoriteDivider.Top = WarningPanel.Top;

            MainSplitContainer.Top = BrowseToComboBox.Top + BrowseToComboBox.Height + 4;
            MainSplitContainer.Height += WarningPanel.Height;
        }

        /// <summary>
        /// Dragging files out of the list is handled by ItemDrag, given the list view.
        /// </summary>
        private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ItemDrag(FilesListView);
        }

        /// <summary>
        /// The list accepts only shell file drops, as copies. Tree nodes and list items are refused
        /// here.
        /// </summary>
        private void FilesListView_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            e.Effect = DragDropEffects.Copy;
        }

        private void FilesListView_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // The context menu stays disabled until FilesUploadFinished or
                // DirectoryUploadFinished enables it again.
                FilesContextMenuStrip.Enabled = false;
                Cursor = Cursors.WaitCursor;

                if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                {
                    string[] sourceFiles = e.Data.GetData(DataFormats.FileDrop, false) as string[];

                    // Dropped files go into the directory selected in the tree, not one under the
                    // pointer.
                    UploadFilesAndFolders(sourceFiles, DirectoryTreeView.SelectedNode);
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                Cursor = Cursors.Default;
            }
        }

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteFile(FilesListView);
            // The list reloads through the timer, so the tick runs after this handler returns.
            LoadFilesTimer.Start();
        }

        /// <summary>
        /// Hovering gives the list keyboard focus, so Ctrl+A and the menu shortcut keys reach it
        /// without a click first.
        /// </summary>
        private void FilesListView_MouseHover(object sender, EventArgs e)
        {
            FilesListView.Focus();
        }

        private void NewFolderContextMenuItem_Click(object sender, EventArgs e)
        {
            CreateNewFolder(DirectoryTreeView.SelectedNode);
        }

        private void DeleteFolderInContextMenuItem_Click(object sender, EventArgs e)
        {
            if (DirectoryTreeView.SelectedNode == null)
            {
                MessageBox.Show(this, Resources.Strings.NonFilesSelected, Resources.Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // After the delete, AfterSelect is replayed on the current selection to refresh the
            // file list and the counts.
            DeleteFolder(DirectoryTreeView.SelectedNode, true);
            DirectoryTreeView_AfterSelect(sender, new TreeViewEventArgs(DirectoryTreeView.SelectedNode));
        }

        private void RenameFolderContextMenuItem_Click(object sender, EventArgs e)
        {
            RenameFolder(DirectoryTreeView.SelectedNode);
        }

        private void RefreshDirsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadDirectoriesTimer.Start();
        }

        /// <summary>
        /// A right-click selects the node under the pointer, so the context menu and the keyboard
        /// handlers act on that node. Clicking empty space sets the selection to null.
        /// </summary>
        private void DirectoryTreeView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DirectoryTreeView.SelectedNode = DirectoryTreeView.GetNodeAt(e.Location);
            }
        }

        /// <summary>
        /// The TreeNode itself is the drag payload, and the drop handlers recognise it by its type
        /// name.
        /// </summary>
        private void DirectoryTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Three payloads are accepted. Folder nodes from this same tree move. Selected file items
        /// from the list move. Shell files are copied. Nodes from the favorites trees are refused.
        /// </summary>
        private void DirectoryTreeView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                TreeNode sourceNode = e.Data.GetData("System.Windows.Forms.TreeNode") as TreeNode;
                e.Effect = sourceNode == null || sourceNode.TreeView != DirectoryTreeView ? DragDropEffects.None : DragDropEffects.Move;
            }
            else if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection"))
            {
                e.Effect = DragDropEffects.Move;
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Uses the same rules as DirectoryTreeView_DragOver, so the cursor is right as soon as the
        /// drag enters.
        /// </summary>
        private void DirectoryTreeView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                TreeNode sourceNode = e.Data.GetData("System.Windows.Forms.TreeNode") as TreeNode;
                e.Effect = sourceNode == null || sourceNode.TreeView != DirectoryTreeView ? DragDropEffects.None : DragDropEffects.Move;
            }
            else if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection"))
            {
                e.Effect = DragDropEffects.Move;
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void DirectoryTreeView_DragDrop(object sender, DragEventArgs e)
        {
            // Drop coordinates are in screen space and must be converted before the hit test. With
            // no node under the pointer, the selected node is the target.
            Point point = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
            
            TreeNode destinationNode = ((TreeView)sender).GetNodeAt(point) ?? DirectoryTreeView.SelectedNode;
            if (destinationNode == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                TreeNode sourceNode =  (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                if (sourceNode == null || sourceNode.TreeView != DirectoryTreeView)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                // A folder can't be dropped on itself, on its current parent, or on a node below
                // it, which FindChildNode looks for. The confirmation defaults to No.
                if (destinationNode != sourceNode && destinationNode != sourceNode.Parent
                    && sourceNode.FindChildNode(destinationNode, true) == null
                    && MessageBox.Show(this, Resources.Strings.SureToMoveDirectory, Resources.Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // The tree is changed only when the device move reports success. A clone of
                    // the subtree goes under the destination and the original node is removed.
                    if (MoveDirectory(sourceNode, destinationNode))
                    {
                        destinationNode.Nodes.Add((TreeNode) sourceNode.Clone());
                        destinationNode.Expand();
                        sourceNode.Remove();
                    }
                }
            }
            else if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection"))
            {
                ListView.SelectedListViewItemCollection list = e.Data.GetData("System.Windows.Forms.ListView.SelectedListViewItemCollection") as ListView.SelectedListViewItemCollection;
                if (list != null && MessageBox.Show(this, Resources.Strings.SureToMoveFile, Resources.Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    foreach (ListViewItem item in list)
                    {
                        // Each list item's Tag holds its device path as a string. LoadFiles with
                        // no arguments then reloads the list.
                        MoveFile(item.Tag as string, destinationNode);
                    }

                    LoadFiles();
                }
                
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] sourceFiles = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (sourceFiles != null)
                {
                    UploadFilesAndFolders(sourceFiles, destinationNode);
                }
            }
        }

        /// <summary>
        /// These keys repeat the directory menu's shortcut keys while the tree has focus, and Ctrl
        /// is required only for N.
        /// </summary>
        private void DirectoryTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    DeleteFolderInContextMenuItem_Click(sender, e);
                    break;
                case Keys.F2:
                    RenameFolderContextMenuItem_Click(sender, e);
                    break;
                case Keys.F5:
                    RefreshDirsToolStripMenuItem_Click(sender, e);
                    break;
                case Keys.N:
                    if (e.Control)
                    {
                        NewFolderContextMenuItem_Click(sender, e);
                    }
                    break;
            }
        }

        private void BrowseToTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys.Enter and Keys.Return have the same value, so either test alone would catch the
            // key.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                BrowseTo();
            }
        }

        private void BrowseToPictureBox_Click(object sender, EventArgs e)
        {
            BrowseTo();
        }

        private void DownloadFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only a folder with at least one loaded subfolder node can be downloaded from here.
            if (DirectoryTreeView.SelectedNode == null || DirectoryTreeView.SelectedNode.Nodes.Count == 0)
                return;

            if (DownloadDialog.ShowDialog(this) == DialogResult.Cancel)
                return;
            Cursor = Cursors.WaitCursor;
           
            try
            {
                DownloadDirectoryAsync(GetIPhonePath(DirectoryTreeView.SelectedNode), DownloadDialog.SelectedPath, true, DownloadFinished);
            }
            catch (IOException ioEx)
            {
                Trace.WriteLine(this, TraceLevel.Error, ioEx);
            }
            finally
            {
                // The cursor is reset as soon as the asynchronous download has started, not when
                // it ends.
                Cursor = Cursors.Default;
            }
        }

        protected override void IDevice_CreatedDirectory(object sender, EventArgs e)
        {
            base.IDevice_CreatedDirectory(sender, e);
            // Replays BeforeExpand on the selected node so its children reload and the new folder
            // shows up.
            DirectoryTreeView_BeforeExpand(sender, new TreeViewCancelEventArgs(DirectoryTreeView.SelectedNode, false, TreeViewAction.Unknown));
        }

        protected override void IDevice_DeletedDirectory(object sender, EventArgs e)
        {
            base.IDevice_DeletedDirectory(sender, e);
            // The deleted folder was the selected node, so its parent is reloaded instead.
            DirectoryTreeView_BeforeExpand(sender, new TreeViewCancelEventArgs(DirectoryTreeView.SelectedNode.Parent, false, TreeViewAction.Unknown));
        }

        protected override void IDevice_CreatedFile(object sender, EventArgs e)
        {
            base.IDevice_CreatedFile(sender, e);
            // A new file reloads the selected directory's list at once, without waiting for the
            // timer.
            LoadFilesTimer_Tick(sender, e);
        }

        protected override void IDevice_RenamedFileOrDirectory(object sender, RenamedEventArgs e)
        {
            base.IDevice_RenamedFileOrDirectory(sender, e);
            DirectoryTreeView_BeforeExpand(sender, new TreeViewCancelEventArgs(DirectoryTreeView.SelectedNode, false, TreeViewAction.Unknown));
        }

        /// <summary>
        /// Splits the dropped or chosen paths into existing local files, which are uploaded in one
        /// asynchronous call, and existing folders, which get one asynchronous call each. Paths
        /// that are neither are skipped. At the end the destination node is selected, which reloads
        /// the file list.
        /// </summary>
        private void UploadFilesAndFolders(ICollection<string> sourceFiles, TreeNode destinationNode)
        {
            try
            {
                if (sourceFiles == null || sourceFiles.Count == 0)
                    return;

                Cursor = Cursors.WaitCursor;

                IEnumerable<string> files = new List<string>(sourceFiles.Where(File.Exists));
                if (files.Any())
                {
                    UploadFilesAsync(files, GetIPhonePath(destinationNode), true, FilesUploadFinished);
                }

                // Folder uploads start even while the file upload is still running. Each one
                // reports to DirectoryUploadFinished on its own.
                IEnumerable<string> directories = new List<string>(sourceFiles.Where(Directory.Exists));
                if (!directories.Any())
                    return;

                foreach (string sourceFile in directories)
                {
                    try
                    {
                        // Existence is checked again because the folder can disappear between the
                        // filter and this call.
                        if (Directory.Exists(sourceFile))
                        {
                            UploadDirectoryAsync(GetIPhonePath(destinationNode), sourceFile, true, true, DirectoryUploadFinished);
                        }
                    }
                    catch (NotSupportedException notSupportedEx)
                    {
                        Trace.WriteLine(this, TraceLevel.Error, notSupportedEx);
                    }
                }
                DirectoryTreeView.SelectedNode = destinationNode;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Transfer callbacks can arrive on a worker thread, so the method re-invokes itself on the
        /// UI thread before it touches any control.
        /// </summary>
        private void FilesUploadFinished(TransferResult transferResult)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<TransferResult>(FilesUploadFinished), transferResult);
                return;
            }

            Cursor = Cursors.Default;

            // Files that did not transfer are listed in one warning, and only when
            // GenerateErrorMessage returns text.
            if (transferResult.NotLoaded.Count > 0)
            {
                string message = GenerateErrorMessage(transferResult.NotLoaded);

                if (!message.IsNullOrTrimmedEmpty())
                {
                    MessageBox.Show(this, message, Resources.Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            // LoadFiles with no arguments refreshes the list. The context menu disabled by
            // FilesListView_DragDrop is enabled again.
            LoadFiles();
            FilesContextMenuStrip.Enabled = true;
        }

        private void DirectoryUploadFinished(TransferResult transferResult)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<TransferResult>(DirectoryUploadFinished), transferResult);
                return;
            }

            Cursor = Cursors.Default;
            
            if (transferResult.NotLoaded.Count > 0)
            {
                string message = GenerateErrorMessage(transferResult.NotLoaded);

                if (!message.IsNullOrTrimmedEmpty())
                {
                    MessageBox.Show(this, GenerateErrorMessage(transferResult.NotLoaded), Resources.Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            // Collapsing and re-expanding fires BeforeExpand, which reloads the selected node's
            // subfolders so the uploaded folder appears.
            if (DirectoryTreeView.SelectedNode != null)
            {
                DirectoryTreeView.SelectedNode.Collapse();
                DirectoryTreeView.SelectedNode.Expand();
            }
            FilesContextMenuStrip.Enabled = true;
        }

        private void EmailMenuItem_Click(object sender, EventArgs e)
        {
            SendListItemsPerEmail(FilesListView);
        }

        private void MyDocumentsMenuItem_Click(object sender, EventArgs e)
        {
            // Sends the selected files straight to the user's documents folder, without a dialog.
            DownloadFilesAsync(FilesListView, Environment.SpecialFolder.Personal, DownloadFinished);
        }

        private void DesktopMenuItem_Click(object sender, EventArgs e)
        {
            // Sends the selected files straight to the desktop folder, without a dialog.
            DownloadFilesAsync(FilesListView, Environment.SpecialFolder.DesktopDirectory, DownloadFinished);
        }

        private void FavoritePictureBox_Click(object sender, EventArgs e)
        {
            ToggleFavorites();
        }

        private void FavoritesTreeView_MouseClick(object sender, MouseEventArgs e)
        {
            // Stores the click point for the favorites context menu items that follow.
            _mouseLocationOnFavoriteTree = e.Location;
        }

        private void FavoritesTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 renames the node at the last click position, not the keyboard selection.
            if (e.KeyCode == Keys.F2)
            {
                RenameFavoriteMenuItem_Click(sender, e);
                return;
            }

            if (e.KeyCode == Keys.F5)
            {
                AddCustomFavorites();
            }
        }

        private void FilesListView_KeyUp(object sender, KeyEventArgs e)
        {
            // Checked on KeyUp, so Ctrl+A selects every file once the key is released.
            if (e.KeyCode == Keys.A && e.Control)
            {
                foreach (ListViewItem listViewItem in FilesListView.Items)
                {
                    listViewItem.Selected = true;
                }
            }
        }

        private void RenameFavoriteMenuItem_Click(object sender, EventArgs e)
        {
            if (_mouseLocationOnFavoriteTree == null)
                return;

            TreeNode clickedNode = FavoritesTreeView.GetNodeAt(_mouseLocationOnFavoriteTree.Value);
            if (clickedNode == null)
                return;

            // The edit is allowed because FavoritesTreeView has LabelEdit enabled. The result is
            // handled in FavoritesTreeView_AfterLabelEdit.
            clickedNode.BeginEdit();
        }

        private void DeleteFavoriteMenuItem_Click(object sender, EventArgs e)
        {
            if (_mouseLocationOnFavoriteTree == null)
                return;

            TreeNode clickedNode = FavoritesTreeView.GetNodeAt(_mouseLocationOnFavoriteTree.Value);
            if (clickedNode == null)
                return;

            if (clickedNode.Tag is Favorite)
            {
                // The tree node is removed only when the settings report that the favorite was
                // removed. The root node has no Favorite tag and so can't be deleted.
                if (Frame.UserSettings.Favorites.Remove(clickedNode.Tag as Favorite, true))
                {
                    clickedNode.Remove();
                }
            }
        }

        private void FavoritesTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A blank label leaves the model unchanged. The new text is copied into the Favorite's
            // Name so that it is stored with the settings.
            if (e == null || e.Node == null || !(e.Node.Tag is Favorite) || e.Label.IsNullOrTrimmedEmpty())
                return;

            ((Favorite)e.Node.Tag).Name = e.Label;
        }

        /// <summary>
        /// Shared by both favorites trees. Group favorites and the untagged root are ignored, and a
        /// leaf navigates to its AbsolutePath. That call may wait in NavigateTo until the first
        /// directory bind has finished.
        /// </summary>
        private void FavoritesTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e == null || e.Node == null)
                return;

            Favorite favorite = e.Node.Tag as Favorite;
            if (favorite == null || favorite.HasChildrens)
                return;

            NavigateTo(favorite.AbsolutePath);
        }

        private void FavoritesTreeView_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // Image 0 is the closed folder in FavoriteImageList. FavoritesTreeView_AfterExpand
            // switches to image 1 for the open folder.
            e.Node.SelectedImageIndex = 0;
            e.Node.ImageIndex = 0;
        }

        private void FavoritesTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            e.Node.SelectedImageIndex = 1;
            e.Node.ImageIndex = 1;
        }

        private void AddToFavoritesMenuItem_Click(object sender, EventArgs e)
        {
            if (DirectoryTreeView.SelectedNode == null)
                return;

            // The target is whatever is selected in the favorites tree. With nothing selected, or
            // with the root selected, the folder becomes a top-level favorite.
            AddFavorite(DirectoryTreeView.SelectedNode, FavoritesTreeView.SelectedNode);
        }

        /// <summary>
        /// A node dragged within the custom tree is moved. A node from another tree, such as a
        /// directory node, is added as a new favorite. Drops on the node itself, on its parent or
        /// on a node below it are ignored. The target is the node under the pointer, or the
        /// selected node.
        /// </summary>
        private void FavoritesTreeView_DragDrop(object sender, DragEventArgs e)
        {
            Point point = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));

            TreeNode destinationNode = ((TreeView)sender).GetNodeAt(point) ?? FavoritesTreeView.SelectedNode;
            if (destinationNode == null)
                return;

            if (!e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false)) 
                return;

            TreeNode sourceNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
            if (sourceNode == null || destinationNode == sourceNode)
                return;

            if (destinationNode == sourceNode.Parent || sourceNode.FindChildNode(destinationNode, true) != null)
                return;

            if (sourceNode.TreeView == destinationNode.TreeView)
            {
                MoveFavorite(sourceNode, destinationNode);
            }
            else
            {
                AddFavorite(sourceNode, destinationNode);
            }

            // Expanding shows the node just added. On a folder node, AfterExpand also sets the
            // open-folder image.
            destinationNode.Expand();
        }

        private void FavoritesTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Every TreeNode payload is accepted, including folder nodes dragged from
        /// DirectoryTreeView, which FavoritesTreeView_DragDrop adds as favorites.
        /// </summary>
        private void FavoritesTreeView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false) ? DragDropEffects.Move : DragDropEffects.None;
        }

        private void FavoritesTreeView_DragOver(object sender, DragEventArgs e)
        {           
            e.Effect = e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false) ? DragDropEffects.Move : DragDropEffects.None;
        }

        private void DirectoryTreeView_MouseHover(object sender, EventArgs e)
        {
            // As with the file list, hover focus lets the tree's key handler receive Delete, F2,
            // F5 and Ctrl+N without a click.
            DirectoryTreeView.Focus();
        }

        private void SystemFavoritesTreeView_MouseHover(object sender, EventArgs e)
        {
            SystemFavoritesTreeView.Focus();
        }

        private void FavoritesTreeView_MouseHover(object sender, EventArgs e)
        {
            FavoritesTreeView.Focus();   
        }
    }
}
