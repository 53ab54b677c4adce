using System;
using System.Linq;
using System.Windows.Forms;
using Evrefen.IDeviceManager.Controls;
using Xunit;
using static Evrefen.IDeviceManager.WinForms.Tests.MainFormFixture;

namespace Evrefen.IDeviceManager.WinForms.Tests
{
    /// <summary>The manager's first jobs on the stand-in phone, through MainForm's own buttons.</summary>
    [Collection("MainForm")]
    public class MainFormTests
    {
        private readonly MainFormFixture _app;

        public MainFormTests(MainFormFixture app)
        {
            _app = app;
        }

        [Fact]
        public void Connects_and_shows_the_iOS_version()
        {
            // The label is polled rather than read once, because it holds the version only once
            // the phone is connected.
            Assert.True(_app.WaitFor(() => Field<ToolStripItem>(_app.Form, "DeviceInfoToolStripLabel").Text?.Contains("iOS 9.3.1") == true));
        }

        [Fact]
        public void Explorer_lists_a_folder()
        {
            // The click handler and the field read run together on the UI thread. The control is
            // returned so the waits below can use it.
            var explorer = _app.OnUi(() =>
            {
                Call(_app.Form, "FileExplorerButton_Click", _app.Form, EventArgs.Empty);
                return Field<ExplorerControl>(_app.Form, "_explorer");
            });
            // The view is browsed once it is shown (its tree selects and scrolls to the folder).
            Assert.True(_app.WaitFor(() => explorer.Visible && explorer.IsHandleCreated));
            _app.OnUi(() => { explorer.BrowseTo("/DCIM/100APPLE"); return true; });
            Assert.True(_app.WaitFor(() => Field<ListView>(explorer, "FilesListView").Items.Cast<ListViewItem>().Any(item => item.Text == "IMG_0001.JPG")));
        }

        [Fact]
        public void Photos_lists_the_camera_roll()
        {
            var pictures = _app.OnUi(() =>
            {
                Call(_app.Form, "PictureButton_Click", _app.Form, EventArgs.Empty);
                return Field<PictureControl>(_app.Form, "_pictureControl");
            });
            // No browse step is needed here. The list is polled until the second picture appears.
            Assert.True(_app.WaitFor(() => Field<ListView>(pictures, "PicturesListView").Items.Cast<ListViewItem>().Any(item => item.Text == "IMG_0002.JPG")));
        }
    }
}
