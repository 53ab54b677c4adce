/*
 * Browses the device's file system with a folder tree that is read lazily, a file list for the
 * selected folder, an optional favourites tree and a path box. Tree nodes and list items carry
 * full device paths in their Tag. Selecting a node runs ShowFiles, which sets CurrentPath, and
 * upload, delete and new folder all work in CurrentPath. Downloads and uploads check their limit
 * before each file and subtract from it after each success. A Connected event rebuilds the tree
 * from the root.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// The device's file system: a folder tree, the files of the selected folder, the favourite
    /// folders, and download, upload (drop), delete and new folder.
    /// </summary>
    [Limitation]
    public class ExplorerControl : BaseUserControl
    {
        private SplitContainer MainSplitContainer;
        private TreeView DirectoryTreeView;
        private TreeView FavoritesTreeView;
        /// <summary>
        /// Each item's Tag is the file's full device path; the columns are name, formatted size and
        /// file type.
        /// </summary>
        private ListView FilesListView;
        private ComboBox BrowseToComboBox;
        private ContextMenuStrip FilesContextMenuStrip;
        private ToolStripMenuItem DownloadToolStripMenuItem;
        private ToolStripMenuItem DeleteToolStripMenuItem;
        private ToolStripMenuItem NewFolderToolStripMenuItem;

        public ExplorerControl(Frame frame)
            : base(frame, ListType.All)
        {
            InitializeComponent();
            // BeginInvoke queues LoadRoot onto the control's own thread instead of running it
            // inside the event handler.
            Frame.Device.Connected += (sender, args) => BeginInvoke(new Action(LoadRoot));
            // The Connected handler only covers later connections, so a device that is already
            // connected is loaded here directly.
            if (Frame.Device.IsConnected)
                LoadRoot();
        }

        /// <summary>
        /// Read from Frame.Device on every access, so it follows the device's current file system
        /// and can be null, which LoadRoot and BrowseTo check.
        /// </summary>
        private FileSystem FileSystem
        {
            get { return Frame.Device.FileSystem; }
        }

        /// <summary>
        /// The device folder the files list shows.
        /// </summary>
        public string CurrentPath { get; private set; }

        public void ToggleFavorites()
        {
            FavoritesTreeView.Visible = !FavoritesTreeView.Visible;
            // Favourites are read only the first time the tree is shown; later toggles keep the
            // existing nodes.
            if (FavoritesTreeView.Visible && FavoritesTreeView.Nodes.Count == 0)
                AddFavorites(FavoritesTreeView.Nodes, Favorites.SystemFavorites());
        }

        public override void SetFileView(View view)
        {
            FilesListView.View = view;
        }

        private static void AddFavorites(TreeNodeCollection nodes, IEnumerable<Favorite> favorites)
        {
            foreach (var favorite in favorites)
            {
                var node = nodes.Add(favorite.Name);
                // BrowseTo later reads this path when the node is double-clicked.
                node.Tag = favorite.AbsolutePath;
                if (favorite.HasChildrens)
                    AddFavorites(node.Nodes, favorite.Childrens);
            }
        }

        private void LoadRoot()
        {
            // The tree is cleared before the null check, so without a file system it ends up
            // empty.
            DirectoryTreeView.Nodes.Clear();
            if (FileSystem == null)
                return;
            var root = DirectoryTreeView.Nodes.Add("/");
            root.Tag = "/";
            AddSubDirectories(root);
            root.Expand();
            // Selecting the root raises AfterSelect, which lists the files of "/".
            DirectoryTreeView.SelectedNode = root;
        }

        private void AddSubDirectories(TreeNode node)
        {
            // Clearing removes the placeholder and any earlier children, so each expand shows the
            // folders as they are now.
            node.Nodes.Clear();
            foreach (var directory in FileSystem.GetDirectories((string)node.Tag).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
            {
                var child = node.Nodes.Add(directory);
                child.Tag = FileSystem.Combine((string)node.Tag, directory);
                // A placeholder, so the folder can be expanded; its folders are read on expanding.
                child.Nodes.Add(string.Empty);
            }
        }

        /// <summary>
        /// Shows the folder: selects it in the tree (reading the folders on the way) and lists its files.
        /// </summary>
        public void BrowseTo(string path)
        {
            if (FileSystem == null || path.IsNullOrTrimmedEmpty() || !FileSystem.ExistsDirectory(path))
                return;
            if (DirectoryTreeView.Nodes.Count == 0)
                LoadRoot();
            TreeNode node = DirectoryTreeView.Nodes[0];
            // For example "/var/mobile/Media" gives "var", "mobile" and "Media", each matched
            // case-sensitively against node texts from the root down.
            foreach (var part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Expanding reads the folders (BeforeExpand) once; selecting a node inside a
                // collapsed folder would expand it then and replace the node being selected.
                node.Expand();
                var child = node.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == part);
                // An unmatched part stops the walk, leaving node on the deepest folder found so
                // far.
                if (child == null)
                    break;
                node = child;
            }
            // AfterSelect fires only when the selection changes. The explicit ShowFiles makes sure
            // the list shows path even when the node was already selected or the walk stopped at
            // an ancestor.
            DirectoryTreeView.SelectedNode = node;
            ShowFiles(path);
        }

        private void ShowFiles(string path)
        {
            OnLoading(new EventArgs<string>(path));
            try
            {
                // CurrentPath is set before reading, so it points at path even if listing the
                // files fails.
                CurrentPath = path;
                BrowseToComboBox.Text = path;
                FilesListView.BeginUpdate();
                FilesListView.Items.Clear();
                foreach (var file in FileSystem.GetFiles(path).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                {
                    string filePath = FileSystem.Combine(path, file);
                    var item = new ListViewItem(file, GetImageIndexForFile(file)) { Tag = filePath };
                    item.SubItems.Add(Frame.GetFormatedFileSize(FileSystem.GetFileSize(filePath), true));
                    item.SubItems.Add(Frame.GetFileType(file));
                    FilesListView.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the list keeps the files added before the failure, and
                // Loaded is still raised.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                FilesListView.EndUpdate();
                OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Downloads the selected files into the folder; each file counts against the download limit.
        /// </summary>
        public void DownloadFiles(string destinationPath)
        {
            foreach (ListViewItem item in FilesListView.SelectedItems)
            {
                // Returning here also skips the final OnDownloaded, unlike the upload loop, which
                // breaks.
                if (IsLimitReached(LimitationType.Download, GetType(), true))
                    return;
                OnDownloading(new EventArgs<string>(item.Text));
                // The file keeps its device name in the destination folder, and progress is
                // reported under the same name.
                if (FileSystem.Download((string)item.Tag, Path.Combine(destinationPath, item.Text),
                        (file, progress) => OnUploadDownloadProgress(new EventArgs<string, ProgressEventArgs>(item.Text, progress)), null))
                    GetLimitProvider(LimitationType.Download)?.Subtract(GetType());
            }
            OnDownloaded(EventArgs.Empty);
        }

        /// <summary>
        /// Uploads the local files into the shown folder; each file counts against the upload limit.
        /// </summary>
        public void UploadFiles(IEnumerable<string> sourceFiles)
        {
            // File.Exists is false for folders and missing paths, so those drop entries are
            // skipped.
            foreach (var sourceFile in sourceFiles.Where(File.Exists))
            {
                // Breaking still raises Uploaded and refreshes the list for the files already
                // sent.
                if (IsLimitReached(LimitationType.Upload, GetType(), true))
                    break;
                OnUploading(new EventArgs<string>(Path.GetFileName(sourceFile)));
                // The local last write time is passed along with the file, which lands in
                // CurrentPath under its own name.
                if (FileSystem.Upload(sourceFile, FileSystem.Combine(CurrentPath, Path.GetFileName(sourceFile)), File.GetLastWriteTime(sourceFile),
                        (file, progress) => OnUploadDownloadProgress(new EventArgs<string, ProgressEventArgs>(file, progress))))
                    GetLimitProvider(LimitationType.Upload)?.Subtract(GetType());
            }
            OnUploaded(new EventArgs<string>(CurrentPath));
            ShowFiles(CurrentPath);
        }

        private void DirectoryTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Runs on every expand and replaces the placeholder with the real subfolders.
            AddSubDirectories(e.Node);
        }

        private void DirectoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ShowFiles((string)e.Node.Tag);
        }

        private void FavoritesTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            BrowseTo(e.Node.Tag as string);
        }

        private void BrowseToComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                BrowseTo(BrowseToComboBox.Text);
        }

        private void DownloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { Description = Strings.SelectDestinationFolder })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    DownloadFiles(dialog.SelectedPath);
            }
        }

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FilesListView.SelectedItems.Count == 0
                || MessageBox.Show(this, Strings.SureToDeleteAllSelected, Strings.Delete, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // Each selected file is deleted without stopping on a result, and the list is reread
            // afterwards.
            foreach (ListViewItem item in FilesListView.SelectedItems)
                FileSystem.DeleteFile((string)item.Tag);
            ShowFiles(CurrentPath);
        }

        private void NewFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string name = Strings.NewFolderName;
            // The loop tries the plain name, then the name with " 2", " 3" and so on. For example,
            // if the plain name and " 2" both exist, the folder gets " 3".
            for (int i = 2; FileSystem.Exists(FileSystem.Combine(CurrentPath, name)); i++)
                name = Strings.NewFolderName + " " + i;
            FileSystem.CreateDirectory(FileSystem.Combine(CurrentPath, name));
            // BrowseTo walks the tree to CurrentPath and lists its files again.
            BrowseTo(CurrentPath);
        }

        private void FilesListView_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, and always as a copy.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void FilesListView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(DataFormats.FileDrop) is string[] files)
                UploadFiles(files);
        }

        /// <summary>
        /// Builds the controls in code. The second and third columns take the size and type
        /// sub-items that ShowFiles adds. The favourites tree starts hidden until ToggleFavorites
        /// shows it, and column clicks go to the shared ListView_ColumnClick.
        /// </summary>
        private void InitializeComponent()
        {
            MainSplitContainer = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 220 };
            DirectoryTreeView = new TreeView { Name = "DirectoryTreeView", Dock = DockStyle.Fill, HideSelection = false };
            FavoritesTreeView = new TreeView { Name = "FavoritesTreeView", Dock = DockStyle.Bottom, Height = 180, Visible = false };
            FilesListView = new ListView { Name = "FilesListView", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, AllowDrop = true, SmallImageList = _smallImages, LargeImageList = _largeImages };
            BrowseToComboBox = new ComboBox { Name = "BrowseToComboBox", Dock = DockStyle.Top };
            FilesContextMenuStrip = new ContextMenuStrip();
            DownloadToolStripMenuItem = new ToolStripMenuItem(Strings.Download, null, DownloadToolStripMenuItem_Click);
            DeleteToolStripMenuItem = new ToolStripMenuItem(Strings.Delete, null, DeleteToolStripMenuItem_Click);
            NewFolderToolStripMenuItem = new ToolStripMenuItem(Strings.NewFolder, null, NewFolderToolStripMenuItem_Click);
            FilesContextMenuStrip.Items.AddRange(new ToolStripItem[] { DownloadToolStripMenuItem, DeleteToolStripMenuItem, NewFolderToolStripMenuItem });
            FilesListView.ContextMenuStrip = FilesContextMenuStrip;
            FilesListView.Columns.Add(Strings.FileExplorer, 250);
            FilesListView.Columns.Add(string.Empty, 90, HorizontalAlignment.Right);
            FilesListView.Columns.Add(string.Empty, 150);
            FilesListView.ColumnClick += (sender, e) => ListView_ColumnClick(FilesListView, e);
            FilesListView.DragEnter += FilesListView_DragEnter;
            FilesListView.DragDrop += FilesListView_DragDrop;
            DirectoryTreeView.BeforeExpand += DirectoryTreeView_BeforeExpand;
            DirectoryTreeView.AfterSelect += DirectoryTreeView_AfterSelect;
            FavoritesTreeView.NodeMouseDoubleClick += FavoritesTreeView_NodeMouseDoubleClick;
            BrowseToComboBox.KeyDown += BrowseToComboBox_KeyDown;
            MainSplitContainer.Panel1.Controls.Add(DirectoryTreeView);
            MainSplitContainer.Panel1.Controls.Add(FavoritesTreeView);
            MainSplitContainer.Panel2.Controls.Add(FilesListView);
            MainSplitContainer.Panel2.Controls.Add(BrowseToComboBox);
            Controls.Add(MainSplitContainer);
            Name = "ExplorerControl";
        }
    }
}
