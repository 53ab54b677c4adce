using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.IPhoneExplorer.Controls;
using Xunit;

namespace Evrefen.IPhoneExplorer.Tests
{
    public class MainFormTests : IClassFixture<MainFormFixture>
    {
        private readonly MainFormFixture _app;

        public MainFormTests(MainFormFixture app)
        {
            _app = app;
        }

        [Fact]
        public void Connects_and_shows_the_iOS_version()
        {
            var status = _app.OnUi(() => string.Join("|", _app.Form.Controls.OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>().Select(item => item.Text)));
            Assert.Contains("iOS 5.1.1", status);
        }

        [Fact]
        public void Explorer_lists_a_folder_and_the_device_downloads_uploads_and_deletes()
        {
            var names = _app.OnUi(() =>
            {
                var explorer = (ExplorerControl)_app.Form.ShowArea(ContentType.Explorer);
                explorer.LoadFiles("/DCIM/100APPLE");
                Application.DoEvents();
                return explorer.Controls.Find("FilesListView", true).OfType<ListView>().SelectMany(list => list.Items.Cast<ListViewItem>()).Select(item => item.Text).ToArray();
            });
            Assert.Contains("IMG_0001.JPG", names);

            var device = _app.Form.Frame.IDevice;
            var local = Path.Combine(_app.LocalPath, "notes.txt");
            Assert.True(device.Download("/notes.txt", local));
            Assert.Equal("hello phone", File.ReadAllText(local));
            File.WriteAllText(local, "from the pc");
            Assert.True(device.Upload(local, "/Uploads/new.txt", System.DateTime.Now));
            Assert.Equal("from the pc", File.ReadAllText(Path.Combine(_app.Root, "Uploads/new.txt")));
            device.DeleteFile("/Uploads/new.txt");
            Assert.False(File.Exists(Path.Combine(_app.Root, "Uploads/new.txt")));
        }
    }
}
