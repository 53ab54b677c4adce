using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.IPhoneExplorer.Controls;
using Xunit;
using static Evrefen.IPhoneExplorer.Tests.MainFormFixture;

namespace Evrefen.IPhoneExplorer.Tests
{
    /// <summary>The explorer's jobs on the stand-in phone, through the explorer's own handlers.</summary>
    [Collection("MainForm")]
    public class ExplorerTests
    {
        private readonly MainFormFixture _app;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own explorer area.
        /// </summary>
        private ExplorerControl _explorer;

        public ExplorerTests(MainFormFixture app)
        {
            _app = app;
            _explorer = _app.OnUi(() => (ExplorerControl)_app.Form.ShowArea(ContentType.Explorer));
            // The first listing pumps messages; a browse that came in before it ends would wait on it.
            Assert.True(_app.WaitFor(() => Field<bool>(_explorer, "_isFirstLoaded") && Tree.Nodes.Count > 0 && Tree.Nodes[0].Nodes.Count > 0));
        }

        /// <summary>
        /// These are read on each use, from the current explorer.
        /// </summary>
        private TreeView Tree => Field<TreeView>(_explorer, "DirectoryTreeView");
        private ListView Files => Field<ListView>(_explorer, "FilesListView");

        private void BrowseTo(string path)
        {
            _app.OnUi(() =>
            {
                // The path is typed into the combo box and then the go picture is clicked, as a
                // person browses.
                Field<ComboBox>(_explorer, "BrowseToComboBox").Text = path;
                Call(_explorer, "BrowseToPictureBox_Click", null, EventArgs.Empty);
            });
        }

        private bool Listed(string name) => Files.Items.Cast<ListViewItem>().Any(item => item.Text == name);

        private void Select(string name) => _app.OnUi(() =>
        {
            // Every item is set, so only the named one stays selected.
            foreach (ListViewItem item in Files.Items)
                item.Selected = item.Text == name;
        });

        [Fact]
        public void Browses_to_a_folder_and_downloads_a_file()
        {
            BrowseTo("/DCIM/100APPLE");
            Assert.True(_app.WaitFor(() => Listed("IMG_0001.JPG")));
            Select("IMG_0001.JPG");
            // The download menu asks for a folder, then downloads the selection there.
            _app.OnUi(() => Call(_explorer, "DownloadFilesAsync", Files.SelectedItems, _app.LocalPath, true, null));
            // The download ends after the call returns, so the file is polled for.
            Assert.True(_app.WaitFor(() => File.Exists(Path.Combine(_app.LocalPath, "IMG_0001.JPG"))));
        }

        [Fact]
        public void Downloads_a_file_over_the_one_the_save_dialog_chose()
        {
            BrowseTo("/DCIM/100APPLE");
            Assert.True(_app.WaitFor(() => Listed("IMG_0001.JPG")));
            var target = Path.Combine(_app.LocalPath, "chosen.jpg");
            File.WriteAllText(target, "older picture");
            var finished = false;
            // The save dialog has asked about replacing the target, so the download overwrites it.
            _app.OnUi(() => Call(_explorer, "DownloadFileAsync", Files.Items.Cast<ListViewItem>().First(item => item.Text == "IMG_0001.JPG"),
                target, true, new Action<Evrefen.IPhoneLib.TransferResult>(result => finished = true)));
            // The result is not checked. The callback's call only marks the end of the download.
            Assert.True(_app.WaitFor(() => finished));
            // Equal bytes with the phone's picture show the older content was replaced.
            Assert.Equal(File.ReadAllBytes(Path.Combine(_app.Root, "DCIM/100APPLE/IMG_0001.JPG")), File.ReadAllBytes(target));
        }

        [Fact]
        public void Uploads_a_dropped_file_and_deletes_it()
        {
            BrowseTo("/DCIM/100APPLE");
            Assert.True(_app.WaitFor(() => Listed("IMG_0001.JPG")));
            var local = Path.Combine(_app.LocalPath, "dropped.txt");
            File.WriteAllText(local, "from the pc");
            var drop = new DataObject(DataFormats.FileDrop, new[] { local });
            // The drop lands in the folder being browsed, here /DCIM/100APPLE.
            _app.OnUi(() => Call(_explorer, "FilesListView_DragDrop", Files, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy)));
            var onPhone = Path.Combine(_app.Root, "DCIM/100APPLE/dropped.txt");
            Assert.True(_app.WaitFor(() => File.Exists(onPhone) && Listed("dropped.txt")));
            Assert.Equal("from the pc", File.ReadAllText(onPhone));

            Select("dropped.txt");
            // The delete asks first, and Yes is queued before the handler shows its question.
            _app.AnswerNextDialog(dialog => Answer(dialog, DialogResult.Yes));
            _app.OnUi(() => Call(_explorer, "DeleteToolStripMenuItem_Click", null, EventArgs.Empty));
            // This is checked at once, without polling, so the delete has ended when the handler
            // returns.
            Assert.False(File.Exists(onPhone));
        }

        [Fact]
        public void Creates_and_renames_a_folder()
        {
            BrowseTo("/DCIM");
            // A new folder is made under the selected tree node, so the selection is awaited
            // first.
            Assert.True(_app.WaitFor(() => Tree.SelectedNode != null && Tree.SelectedNode.Text == "DCIM"));
            _app.AnswerNextDialog(dialog => Answer(dialog, DialogResult.OK, "Album"));
            _app.OnUi(() => Call(_explorer, "NewFolderContextMenuItem_Click", null, EventArgs.Empty));
            Assert.True(Directory.Exists(Path.Combine(_app.Root, "DCIM/Album")));

            BrowseTo("/DCIM/Album");
            Assert.True(_app.WaitFor(() => Tree.SelectedNode != null && Tree.SelectedNode.Text == "Album"));
            _app.AnswerNextDialog(dialog => Answer(dialog, DialogResult.OK, "Trip"));
            _app.OnUi(() => Call(_explorer, "RenameFolderContextMenuItem_Click", null, EventArgs.Empty));
            Assert.True(Directory.Exists(Path.Combine(_app.Root, "DCIM/Trip")));
            // It is a rename, not a copy, so the old folder is gone.
            Assert.False(Directory.Exists(Path.Combine(_app.Root, "DCIM/Album")));
        }

        [Fact]
        public void Renames_a_folder_whose_name_is_part_of_its_parent()
        {
            // "DC" also stands in "/DCIM": only the last segment of the path is renamed.
            BrowseTo("/DCIM");
            Assert.True(_app.WaitFor(() => Tree.SelectedNode != null && Tree.SelectedNode.Text == "DCIM"));
            _app.AnswerNextDialog(dialog => Answer(dialog, DialogResult.OK, "DC"));
            _app.OnUi(() => Call(_explorer, "NewFolderContextMenuItem_Click", null, EventArgs.Empty));
            BrowseTo("/DCIM/DC");
            Assert.True(_app.WaitFor(() => Tree.SelectedNode != null && Tree.SelectedNode.Text == "DC"));
            _app.AnswerNextDialog(dialog => Answer(dialog, DialogResult.OK, "Scans"));
            _app.OnUi(() => Call(_explorer, "RenameFolderContextMenuItem_Click", null, EventArgs.Empty));
            Assert.True(Directory.Exists(Path.Combine(_app.Root, "DCIM/Scans")));
            Assert.False(Directory.Exists(Path.Combine(_app.Root, "DCIM/DC")));
        }

        [Fact]
        public void Adds_a_favourite_and_opens_it_from_the_menu()
        {
            BrowseTo("/DCIM/100APPLE");
            Assert.True(_app.WaitFor(() => Tree.SelectedNode != null && Tree.SelectedNode.Text == "100APPLE"));
            _app.OnUi(() => Call(_explorer, "AddToFavoritesMenuItem_Click", null, EventArgs.Empty));
            BrowseTo("/DCIM");
            // Browsing away first means the picture is listed again only when the favourite is
            // opened.
            Assert.True(_app.WaitFor(() => Tree.SelectedNode != null && Tree.SelectedNode.Text == "DCIM" && !Listed("IMG_0001.JPG")));
            _app.OnUi(() =>
            {
                var menu = Field<ToolStripMenuItem>(_app.Form, "FavoritesMenuItem");
                // The entries are built when the menu opens, so DropDownOpening is raised before
                // the lookup.
                Call(_app.Form, "FavoritesMenuItem_DropDownOpening", menu, EventArgs.Empty);
                // Each entry carries its Favorite in Tag, and the one for /DCIM/100APPLE is
                // picked.
                var item = menu.DropDownItems.OfType<ToolStripMenuItem>().Single(entry => entry.Tag is Favorite favorite && favorite.AbsolutePath == "/DCIM/100APPLE");
                Call(_app.Form, "FavoriteMenuItem_Click", item, EventArgs.Empty);
            });
            Assert.True(_app.WaitFor(() => Listed("IMG_0001.JPG")));
        }

        [Fact]
        public void Stores_a_file_on_the_phone_used_as_storage()
        {
            var storage = (StorageControl)_app.Press("StorageButton");
            var tree = Field<TreeView>(storage, "DirectoryTreeView");
            Assert.True(_app.WaitFor(() => tree.Nodes.Count > 0));
            var local = Path.Combine(_app.LocalPath, "stored.txt");
            File.WriteAllText(local, "kept on the phone");
            // The upload button asks for the files, then uploads them into the selected folder.
            _app.OnUi(() => Call(storage, "UploadFilesAndFolders", new[] { local }, tree.Nodes[0]));
            var onPhone = Path.Combine(_app.Root, "var/mobile/Media/Downloads/stored.txt");
            Assert.True(_app.WaitFor(() => File.Exists(onPhone) && Field<ListView>(storage, "FilesListView").Items.Cast<ListViewItem>().Any(item => item.Text == "stored.txt")));
        }
    }
}
