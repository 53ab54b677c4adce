using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.IPhoneExplorer.Controls;
using Xunit;
using static Evrefen.IPhoneExplorer.Tests.MainFormFixture;

namespace Evrefen.IPhoneExplorer.Tests
{
    /// <summary>Searching and downloading music.</summary>
    [Collection("MainForm")]
    public class MoreJobsTests
    {
        private readonly MainFormFixture _app;

        public MoreJobsTests(MainFormFixture app)
        {
            _app = app;
        }

        private static string[] Names(ListView list) => list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();

        /// <summary>
        /// Reuses MediaTests' private library setup. Its static flag keeps the library built once,
        /// whichever class runs first.
        /// </summary>
        private Music2Control Music()
        {
            Call(new MediaTests(_app), "CreateMediaLibrary");
            var music = (Music2Control)_app.Press("MusicButton");
            Assert.True(_app.WaitFor(() => Names(Field<ListView>(music, "FilesListView")).Contains("Blue Sky")));
            return music;
        }

        [Fact]
        public void Searches_the_songs_by_title()
        {
            var music = Music();
            var list = Field<ListView>(music, "FilesListView");
            _app.OnUi(() =>
            {
                // A title that matches nothing empties the list first, so the later assert cannot
                // pass on the list left over from before the search.
                Field<ComboBox>(music, "TitleComboBox").Text = "Nothing like it";
                Call(music, "SearchButton_Click", null, EventArgs.Empty);
            });
            Assert.True(_app.WaitFor(() => list.Items.Count == 0));
            _app.OnUi(() =>
            {
                Field<ComboBox>(music, "TitleComboBox").Text = "Blue";
                Call(music, "SearchButton_Click", null, EventArgs.Empty);
            });
            // "Blue" matches part of the title. SequenceEqual also proves the movie is not listed.
            Assert.True(_app.WaitFor(() => Names(list).SequenceEqual(new[] { "Blue Sky" })));
        }

        [Fact]
        public void Downloads_a_song_to_a_folder()
        {
            var music = Music();
            var list = Field<ListView>(music, "FilesListView");
            var folder = Directory.CreateDirectory(Path.Combine(_app.LocalPath, "songs")).FullName;
            _app.OnUi(() =>
            {
                list.Items.Cast<ListViewItem>().Single(item => item.Text == "Blue Sky").Selected = true;
                Call(music, "DownloadFilesAsync", list.SelectedItems, folder, true, null);
            });
            // The song is saved with its .mp3 extension.
            Assert.True(_app.WaitFor(() => Directory.GetFiles(folder, "*.mp3").Any()));
        }

    }
}
