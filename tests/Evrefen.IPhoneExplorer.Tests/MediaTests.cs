/*
 * Drives the running main window through the photo, music, movie, ringtone and ringtone-maker
 * areas. The data is files and an SQLite media library written into the shared phone folder. Each
 * test opens an area as the user would, with a function button or a menu, then pulls the area's
 * private list out with Field. It polls with WaitFor because lists fill and downloads finish
 * asynchronously. Private handlers such as DownloadFilesAsync and the drag-drop handler are
 * invoked by reflection on the UI thread. Modal messages are caught by registering
 * AnswerNextDialog before the action that opens them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evrefen.IPhoneExplorer.Controls;
using Evrefen.IPhoneLib.Data;
using Xunit;
using static Evrefen.IPhoneExplorer.Tests.MainFormFixture;

namespace Evrefen.IPhoneExplorer.Tests
{
    /// <summary>The photo, ringtone and music lists, opened with the function buttons and menu.</summary>
    [Collection("MainForm")]
    public class MediaTests
    {
        /// <summary>
        /// The one running program and phone folder given to the tests of the "MainForm"
        /// collection, so files and databases written by one test stay visible to the next.
        /// </summary>
        private readonly MainFormFixture _app;

        public MediaTests(MainFormFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Texts of the list's rows in order. It reads the control directly, so it is only called
        /// inside OnUi or inside a WaitFor condition, both of which run on the UI thread.
        /// </summary>
        private static string[] Names(ListView list) => list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();

        [Fact]
        public void Lists_the_camera_photos_and_downloads_one()
        {
            // The extra picture is written before the photo area opens. The list fills
            // asynchronously, so the test polls for the name instead of reading the list once.
            _app.PhoneFile("/User/Media/DCIM/100APPLE/IMG_0002.JPG", "jpeg");
            var pictures = (PictureControl)_app.Press("PhotoButton");
            var list = Field<ListView>(pictures, "FilesListView");
            Assert.True(_app.WaitFor(() => Names(list).Contains("IMG_0002.JPG")));

            // The selection must be set on the UI thread that owns the list. Single fails the test
            // if the name appears more than once.
            _app.OnUi(() => list.Items.Cast<ListViewItem>().Single(item => item.Text == "IMG_0002.JPG").Selected = true);
            // Selecting a picture downloads it to the temp folder for its preview.
            Assert.True(_app.WaitFor(() => _app.OnUi(() => _app.Form.Frame.DownloadCache.Any(file => Path.GetFileName(file) == "IMG_0002.JPG"))));
            // The download button asks for a folder, then downloads the selection there.
            _app.OnUi(() => Call(pictures, "DownloadFilesAsync", list.SelectedItems, _app.LocalPath, false, null));
            // The download goes on after the call returns, so the file on disk is polled for up to
            // WaitFor's default 60 seconds.
            Assert.True(_app.WaitFor(() => File.Exists(Path.Combine(_app.LocalPath, "IMG_0002.JPG"))));
        }

        /// <summary>The media library of the phone: one song and one movie.</summary>
        private static bool _mediaLibrary;

        /// <summary>
        /// Writes two media files and a MediaLibrary.sqlitedb that describes them, then has the
        /// device reread its databases. The tables are created with full column lists, while the
        /// inserts fill only the columns these tests need.
        /// </summary>
        private void CreateMediaLibrary()
        {
            // The flag is static, so only the first test to ask writes the library. The files stay
            // in the shared phone folder for later tests.
            if (_mediaLibrary)
                return;
            _mediaLibrary = true;
            // Each file is three bytes, matching the file_size of 3 in item_extra. Folder F00 is
            // base_location 1's path, and the file names are the item_extra locations.
            _app.PhoneFile("/var/mobile/Media/iTunes_Control/Music/F00/ABCD.mp3", "mp3");
            _app.PhoneFile("/var/mobile/Media/iTunes_Control/Music/F00/EFGH.m4v", "m4v");
            // Item 7 (media_type and media_kind 1) is the song "Blue Sky" and item 8 (both 2) the
            // movie "Harbour Film". The music test expects the first in its list, and the movie
            // test expects the second without the first. Both items link to artist, album and
            // album artist 1.
            _app.CreateDatabase("/var/mobile/Media/iTunes_Control/iTunes/MediaLibrary.sqlitedb",
                Sql("CREATE TABLE item_extra (item_pid INTEGER PRIMARY KEY, media_kind, file_size, file_creator, is_rental, is_podcast, date_modified, year, is_user_disabled, content_rating, content_rating_level, artwork_cache_id, location_type, location, extension, start_time_ms, stop_time_ms, total_time_ms, genius_id, title, sort_title, track_count, comment, total_burn_time_ms, bpm, relative_volume, eq_preset, grouping, description_long, description, copyright, is_audible_audio_book, is_compilation, remember_bookmark, exclude_from_shuffle, disc_count)"),
                Sql("CREATE TABLE item (item_pid INTEGER PRIMARY KEY, media_type, disc_number, track_number, genre_id, category_id, album_pid, item_artist_pid, album_artist_pid, composer_pid, title_order, item_artist_order, album_order, genre_order, composer_order, album_artist_order, series_name_order, title_order_section, item_artist_order_section, album_order_section, album_artist_order_section, composer_order_section, genre_order_section, series_name_order_section, location_kind_id, episode_sort_id, store_link_id, base_location_id)"),
                Sql("CREATE TABLE base_location (base_location_id INTEGER PRIMARY KEY, path)"),
                Sql("CREATE TABLE item_artist (item_artist_pid INTEGER PRIMARY KEY, item_artist, sort_item_artist, series_name, sort_series_name, representative_item_pid, grouping_key, cloud_status)"),
                Sql("CREATE TABLE album (album_pid INTEGER PRIMARY KEY, album, sort_album, album_artist_pid, representative_item_pid, grouping_key, cloud_status, artwork_cache_id, user_rating, all_compilations, feed_url, season_number)"),
                Sql("CREATE TABLE album_artist (album_artist_pid INTEGER PRIMARY KEY, album_artist, sort_album_artist, representative_item_pid, grouping_key, cloud_status, artwork_cache_id)"),
                Sql("CREATE TABLE genre (genre_id INTEGER PRIMARY KEY, genre, grouping_key, cloud_status, representative_item_pid)"),
                Sql("CREATE TABLE composer (composer_pid INTEGER PRIMARY KEY, composer, sort_composer, representative_item_pid, grouping_key, cloud_status)"),
                Sql("CREATE TABLE location_kind (location_kind_id INTEGER PRIMARY KEY, kind)"),
                Sql("CREATE TABLE item_stats (item_pid INTEGER PRIMARY KEY, has_been_played, date_played, user_rating, play_count_user, play_count_recent, date_skipped, skip_count_user, skip_count_recent, bookmark_time_ms, hidden, is_downloading, download_identifier)"),
                Sql("INSERT INTO base_location VALUES (@p0, @p1)", 1, "iTunes_Control/Music/F00"),
                Sql("INSERT INTO item_artist (item_artist_pid, item_artist) VALUES (@p0, @p1)", 1, "The Testers"),
                Sql("INSERT INTO album (album_pid, album, album_artist_pid) VALUES (@p0, @p1, @p2)", 1, "First Light", 1),
                Sql("INSERT INTO album_artist (album_artist_pid, album_artist) VALUES (@p0, @p1)", 1, "The Testers"),
                Sql("INSERT INTO item (item_pid, media_type, track_number, album_pid, item_artist_pid, album_artist_pid, base_location_id) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", 7, 1, 1, 1, 1, 1, 1),
                Sql("INSERT INTO item_extra (item_pid, media_kind, year, location, total_time_ms, title, file_size) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", 7, 1, 2011, "ABCD.mp3", 180000, "Blue Sky", 3),
                Sql("INSERT INTO item (item_pid, media_type, album_pid, item_artist_pid, album_artist_pid, base_location_id) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", 8, 2, 1, 1, 1, 1),
                Sql("INSERT INTO item_extra (item_pid, media_kind, year, location, total_time_ms, title, file_size) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", 8, 2, 2012, "EFGH.m4v", 60000, "Harbour Film", 3));
            // CreateDatabase has already closed the file and cleared the connection pools, so the
            // device rereads a finished database. The reload runs on the UI thread.
            _app.OnUi(() => _app.Form.Frame.IDevice.ReloadDatabases());
        }

        [Fact]
        public void Lists_the_songs_of_the_media_library()
        {
            CreateMediaLibrary();
            // Press clicks the summary's MusicButton and returns whatever area the window shows
            // next. The cast fails if a different area opened.
            var music = (Music2Control)_app.Press("MusicButton");
            var list = Field<ListView>(music, "FilesListView");
            // The list shows the item_extra title, not the file name ABCD.mp3.
            Assert.True(_app.WaitFor(() => Names(list).Contains("Blue Sky")));
        }

        [Fact]
        public void Lists_the_movies_and_downloads_one()
        {
            CreateMediaLibrary();
            var videos = (Video2Control)_app.Press("MoviesButton");
            var list = Field<ListView>(videos, "FilesListView");
            Assert.True(_app.WaitFor(() => Names(list).Contains("Harbour Film")));
            // Blue Sky is the library's song, so the movie list must leave it out. Names is
            // wrapped in OnUi here because it is not inside a WaitFor condition.
            Assert.DoesNotContain("Blue Sky", _app.OnUi(() => Names(list)));
            _app.OnUi(() =>
            {
                list.Items.Cast<ListViewItem>().Single(item => item.Text == "Harbour Film").Selected = true;
                Call(videos, "DownloadFilesAsync", list.SelectedItems, _app.LocalPath, true, null);
            });
            // Only the extension is checked, so whatever name the download gives the movie file
            // passes.
            Assert.True(_app.WaitFor(() => Directory.GetFiles(_app.LocalPath, "*.m4v").Any()));
        }

        [Fact]
        public void A_new_song_record_takes_the_artist_and_album_it_is_made_with()
        {
            CreateMediaLibrary();
            // Single fails the test if the device lists "Blue Sky" more than once.
            var song = _app.OnUi(() => _app.Form.Frame.IDevice.GetAllMediaData().Single(media => media.Title == "Blue Sky"));
            // Manager is a non-public instance property, read by reflection and passed to the new
            // record as it is.
            var manager = song.GetType().GetProperty("Manager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(song);
            // Activator picks the constructor of the song's own runtime type that takes the
            // manager, an artist and an album. It is given the existing song's artist and album
            // objects.
            var created = _app.OnUi(() => (IMediaData)Activator.CreateInstance(song.GetType(), manager, song.GetArtist(), song.GetAlbum()));
            // "First Light" is album row 1, which the song links to, so the new record must report
            // the album it was built with.
            Assert.Equal("First Light", _app.OnUi(() => created.Album));
        }

        [Fact]
        public void Lists_installs_downloads_and_deletes_ringtones()
        {
            CreateMediaLibrary();
            // ABCD.m4r is the tone already on the phone. Ringtones.plist names it "Morning Bell",
            // the title the list is expected to show.
            _app.PhoneFile("/var/mobile/Media/iTunes_Control/Ringtones/ABCD.m4r", "tone");
            _app.PhoneFile("/var/mobile/Media/iTunes_Control/iTunes/Ringtones.plist",
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<dict>\n\t<key>Ringtones</key>\n\t<dict>\n" +
                "\t\t<key>ABCD.m4r</key>\n\t\t<dict>\n\t\t\t<key>GUID</key>\n\t\t\t<string>0A1B2C3D4E5F6071</string>\n" +
                "\t\t\t<key>Name</key>\n\t\t\t<string>Morning Bell</string>\n\t\t\t<key>Total Time</key>\n\t\t\t<integer>20000</integer>\n" +
                "\t\t</dict>\n\t</dict>\n</dict>\n</plist>\n");
            // A folder inside the local directory is used as the iTunes media folder of the user
            // settings. The check further down looks for the new tone there.
            var iTunesMedia = Directory.CreateDirectory(Path.Combine(_app.LocalPath, "iTunes Media")).FullName;
            var tone = Path.Combine(_app.LocalPath, "Evening.m4r");
            File.WriteAllText(tone, "tone");
            // The setting is changed before the menu click, within the same UI call, so the
            // ringtone area opens with the new folder already set.
            var ringtones = (RingtoneControl)_app.OnUi(() =>
            {
                _app.Form.Frame.UserSettings.ITunesMediaPath = iTunesMedia;
                Field<ToolStripMenuItem>(_app.Form, "RingtonesMenuItem").PerformClick();
                return _app.Form.CurrentContent;
            });
            var list = Field<ListView>(ringtones, "FilesListView");
            Assert.True(_app.WaitFor(() => Names(list).Contains("Morning Bell")));

            // A dropped m4r goes onto the phone as it is (other formats go through iTunes' encoder).
            var drop = new DataObject(DataFormats.FileDrop, new[] { tone });
            string message = null;
            // Registered before the drop so the timer is already running when the completion
            // message box opens. It keeps the box's text and closes it.
            _app.AnswerNextDialog(done =>
            {
                message = MessageText(done);
                done.Close();
            });
            // Every effect is allowed and Copy is the chosen one. Key state and position are zero.
            const DragDropEffects effects = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link;
            _app.OnUi(() => Call(ringtones, "FilesListView_DragDrop", list, new DragEventArgs(drop, 0, 0, 0, effects, DragDropEffects.Copy)));
            // The dropped tone is listed by its file name without the .m4r extension.
            Assert.True(_app.WaitFor(() => Names(list).Contains("Evening")));
            // The message must equal the program's own completion string, so any other message
            // fails the test here.
            Assert.Equal(Resources.Strings.RingtoneCreatingFinish, message);
            // The name the tone gets on the phone is not asserted. It is found as the only .m4r
            // other than the existing ABCD.m4r, and Single fails if there are more.
            var onPhone = Directory.GetFiles(Path.Combine(_app.Root, "var/mobile/Media/iTunes_Control/Ringtones"), "*.m4r")
                .Single(file => !file.EndsWith("ABCD.m4r"));
            // The tone is also kept in the iTunes media folder; only the converted file in the temp folder goes.
            Assert.True(File.Exists(Path.Combine(iTunesMedia, Path.GetFileName(onPhone))));

            // A fresh folder, so exactly one file in it after the download means the tone arrived.
            var downloaded = Directory.CreateDirectory(Path.Combine(_app.LocalPath, "tones")).FullName;
            // A local function used for both the download and the delete. It runs inside each OnUi
            // call, so the row is selected just before each handler.
            void Select() => list.Items.Cast<ListViewItem>().Single(item => item.Text == "Evening").Selected = true;
            _app.OnUi(() =>
            {
                Select();
                Call(ringtones, "DownloadFilesAsync", list.SelectedItems, downloaded, true, null);
            });
            Assert.True(_app.WaitFor(() => Directory.GetFiles(downloaded).Length == 1));

            _app.OnUi(() =>
            {
                Select();
                // The delete handler is called with a null sender and acts on the current
                // selection.
                Call(ringtones, "DeleteToolStripMenuItem_Click", null, EventArgs.Empty);
            });
            Assert.True(_app.WaitFor(() => !Names(list).Contains("Evening")));
            // The file found on the phone earlier must be gone, not just its row in the list.
            Assert.False(File.Exists(onPhone));
        }

        [Fact]
        public void Edits_the_ID3_tags_of_a_song_made_into_a_ringtone()
        {
            CreateMediaLibrary();
            var song = Path.Combine(_app.LocalPath, "Song.m4a");
            File.WriteAllText(song, "aac");
            var maker = (RingtoneMakerControl)_app.Press("RingtoneMakerButton");
            var tags = Field<ID3InfoControl>(maker, "ID3InfoControl");
            string message = null;
            // Set up before the conversion starts, so the completion message box is caught, its
            // text kept in message, and the box closed.
            _app.AnswerNextDialog(done =>
            {
                message = MessageText(done);
                done.Close();
            });
            _app.OnUi(() =>
            {
                // The iTunes media folder is set before the song is analysed and converted, all
                // within one UI call.
                _app.Form.Frame.UserSettings.ITunesMediaPath = Directory.CreateDirectory(Path.Combine(_app.LocalPath, "iTunes Media")).FullName;
                maker.AnalysisFile(song);
                // The whole song (the player knows no length of it: 1 second), nothing cut out of it.
                var player = Field<Control>(maker, "wmPlayerControl1");
                Field<CheckBox>(player, "OnlyMaxCheckBox").Checked = false;
                Field<MaskedTextBox>(player, "CutToTextBox").Text = "00:01.000";
                tags.Title = "Edited Tune";
                tags.Artist = "The Editors";
                tags.Album = "Cuts";
                tags.Genre = "Pop";
                // The convert handler runs with a null sender. Its completion message arrives
                // later, so message is polled below.
                Call(maker, "StartConvertingButton_Click", null, EventArgs.Empty);
            });
            // message is written by the dialog timer on the UI thread and read in WaitFor's
            // condition, which also runs there.
            Assert.True(_app.WaitFor(() => message != null));
            Assert.Equal(Resources.Strings.RingtoneCreatingFinish, message);
            // The tags typed into the maker reach the device's ringtone record: the tone titled
            // "Edited Tune" reports the artist "The Editors".
            Assert.Equal("The Editors", _app.OnUi(() => _app.Form.Frame.IDevice.GetAllRingtones().Single(tone => tone.Title == "Edited Tune").Artist));
        }
    }
}
