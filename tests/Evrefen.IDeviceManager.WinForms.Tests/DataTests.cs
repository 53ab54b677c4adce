using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Controls.ObjectListView;
using Evrefen.Device.Tests;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Controls;
using Evrefen.IDeviceManager.Resources;
using Xunit;
using static Evrefen.IDeviceManager.WinForms.Tests.MainFormFixture;

namespace Evrefen.IDeviceManager.WinForms.Tests
{
    /// <summary>The manager's data views on the stand-in phone's databases, through MainForm's ribbon buttons.</summary>
    [Collection("MainForm")]
    public class DataTests
    {
        private readonly MainFormFixture _app;

        public DataTests(MainFormFixture app)
        {
            _app = app;
        }

        private bool Lists(ObjectListView list, Func<object, bool> match)
        {
            // Walks the items by index with GetModelObject, which also works for virtual lists.
            return _app.WaitFor(() => Enumerable.Range(0, list.GetItemCount()).Select(list.GetModelObject).Any(match));
        }

        [Fact]
        public void SMS_lists_a_chat()
        {
            // Tables and columns come from these row types. The rows below are linked by chat
            // ROWID 1 = chat_id and message ROWID 10 = message_id.
            using (var db = new PhoneDatabase(_app.Root, "/var/mobile/Library/SMS/sms.db",
                "iOS6.ShortMessage", "iOS6.ChatMessageJoin", "iOS6.ChatHandleJoin", "iOS6.ShortMessageDetail", "iOS6.ShortMessageAttachment", "iOS6.SMSMessageAttachmentJoin"))
            {
                db.Insert("chat", "ROWID", 1, "chat_identifier", "+49123", "service_name", "SMS", "guid", "SMS;-;+49123");
                db.Insert("message", "ROWID", 10, "text", "Hello", "is_from_me", 1, "date", 480000000.0, "service", "SMS");
                db.Insert("chat_message_join", "chat_id", 1, "message_id", 10);
            }
            var sms = _app.Open<ShortMessageControl>("SMSRibbonButton_Click", "_shortMessageSMSControl");
            var tree = Field<TreeView>(sms, "SMSTreeView");
            // One root node. The chat node's text must hold "(1 ", matching the single message
            // joined to it.
            Assert.True(_app.WaitFor(() => tree.Nodes.Count == 1 && tree.Nodes[0].Nodes.Cast<TreeNode>().Any(n => (n.Tag as IShortMessage)?.Address == "+49123" && n.Text.Contains("(1 "))));
        }

        [Fact]
        public void Notes_lists_the_notes()
        {
            using (var db = new PhoneDatabase(_app.Root, "/var/mobile/Library/Notes/notes.sqlite", "iOS7.NoteAccount", "iOS7.Note", "iOS7.NoteContent"))
            {
                // No mapped row type makes this column, or the ALTER would fail as a duplicate.
                db.Execute("ALTER TABLE ZACCOUNT ADD COLUMN ZDIDCHOOSETOMIGRATE");
                // Linked by ZDEFAULTSTORE 2 = ZNOTE.ZSTORE, ZNOTE.ZBODY 6 = ZNOTEBODY.Z_PK and
                // ZOWNER 5 = ZNOTE.Z_PK.
                db.Insert("ZACCOUNT", "Z_PK", 1, "ZNAME", "On My iPhone", "ZDEFAULTSTORE", 2);
                db.Insert("ZNOTE", "Z_PK", 5, "ZTITLE", "Shopping", "ZSTORE", 2, "ZBODY", 6);
                db.Insert("ZNOTEBODY", "Z_PK", 6, "ZOWNER", 5, "ZCONTENT", "Milk");
            }
            var notes = _app.Open<NotesControl>("NotesRibbonButton_Click", "_notesControl");
            Assert.True(Lists(Field<VirtualObjectListView>(notes, "NoteItemsListView"), o => ((INote)o).Title == "Shopping"));
        }

        [Fact]
        public void Contacts_lists_and_exports_the_persons()
        {
            using (var db = new PhoneDatabase(_app.Root, "/var/mobile/Library/AddressBook/AddressBook.sqlitedb",
                "iOS4.Person", "iOS4.Contact", "iOS4.ContactLabel", "iOS4.AddressKey", "iOS4.Address+ABMultiValueEntry"))
            {
                // The second person has no organization, so its second column is empty ("Ben
                // Cole|").
                db.Insert("abperson", "rowid", 1, "first", "Anna", "last", "Bell", "organization", "ACME");
                db.Insert("abperson", "rowid", 2, "first", "Ben", "last", "Cole");
                // record_id 1 ties the number to Anna; the export must write it as a TEL line.
                db.Insert("ABMultiValue", "uid", 7, "record_id", 1, "property", (int)PropertyType.PhoneFax, "label", 2, "value", "+49 170 1234");
            }
            var contacts = _app.Open<ContactControl>("ContactRibbonButton_Click", "_contactControl");
            var list = Field<ListView>(contacts, "PersonListView");
            Assert.True(_app.WaitFor(() => list.Items.Count == 2));
            Assert.Equal(new[] { "Anna Bell|ACME", "Ben Cole|" }, _app.OnUi(() => list.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text).ToArray()));
            var target = Directory.CreateDirectory(Path.Combine(_app.Root, "contacts")).FullName;
            // Only selected items are exported, so all are selected first, on the UI thread. Each
            // person gets one file named "First Last.vcf".
            _app.OnUi(() => { foreach (ListViewItem item in list.Items) item.Selected = true; contacts.ExportPersons(target); return true; });
            Assert.Equal(new[] { "Anna Bell.vcf", "Ben Cole.vcf" }, Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(n => n).ToArray());
            Assert.Contains("TEL:+49 170 1234", File.ReadAllText(Path.Combine(target, "Anna Bell.vcf")));
        }

        [Fact]
        public void Calendar_exports_an_entry_as_iCal()
        {
            using (var db = new PhoneDatabase(_app.Root, "/var/mobile/Library/Calendar/Calendar.sqlitedb", "iOS9_2.Calendar", "iOS9_2.CalendarItem"))
            {
                db.Insert("Calendar", "rowid", 1, "title", "Home");
                // end_date − start_date = 3600 s, one hour. calendar_id 1 ties the entry to the
                // "Home" calendar.
                db.Insert("calendaritem", "rowid", 2, "summary", "Dentist", "calendar_id", 1, "start_date", 480000000.0, "end_date", 480003600.0);
            }
            var calendar = _app.Open<CalendarControl>("CalendarRibbonButton_Click", "_calendarControl");
            var list = Field<ListView>(calendar, "CalendarItemsListView");
            Assert.True(_app.WaitFor(() => list.Items.Count == 1 && list.Items[0].Text == "Dentist"));
            var target = Directory.CreateDirectory(Path.Combine(_app.Root, "export")).FullName;
            _app.OnUi(() => { list.Items[0].Selected = true; calendar.ExportCalendarItems(target); return true; });
            // Single makes sure exactly one file was exported.
            Assert.Contains("SUMMARY:Dentist", File.ReadAllText(Directory.GetFiles(target).Single()));
        }

        [Fact]
        public void Voice_memos_lists_the_recordings()
        {
            using (var db = new PhoneDatabase(_app.Root, "/var/mobile/Media/Recordings/Recordings.db", "iOS9.Recording"))
                db.Insert("ZRECORDING", "ZPATH", "/var/mobile/Media/Recordings/memo.m4a", "ZCUSTOMLABEL", "Memo", "ZDURATION", 3.0);
            // The folder exists only because PhoneDatabase created it for Recordings.db, so the
            // database is made first.
            File.WriteAllBytes(Path.Combine(_app.Root, "var/mobile/Media/Recordings/memo.m4a"), new byte[16]);
            var recordings = _app.Open<RecordingControl>("RecordingsRibbonButton_Click", "_recordingControl");
            Assert.True(Lists(Field<VirtualObjectListView>(recordings, "FilesListView"), o => ((IRecording)o).Title == "Memo"));
        }
    
        [Fact]
        public void Ringtones_lists_the_system_tones()
        {
            Directory.CreateDirectory(Path.Combine(_app.Root, "Library/Ringtones"));
            File.WriteAllBytes(Path.Combine(_app.Root, "Library/Ringtones/Marimba.m4r"), new byte[16]);
            // Tables only, no rows. The tone listed comes from the file in Library/Ringtones.
            using (new PhoneDatabase(_app.Root, "/var/mobile/Media/iTunes_Control/iTunes/MediaLibrary.sqlitedb", "iOS8.MediaData", "iOS8.MediaItem", "iOS8.MediaFile", "iOS8.Album", "iOS8.AlbumArtist", "iOS8.Artist", "iOS8.Composer", "iOS8.Genre"))
            {
            }
            var ringtones = _app.Open<RingtoneControl>("RingtoneButton_Click", "_ringtoneControl");
            Assert.True(Lists(Field<VirtualObjectListView>(ringtones, "FilesListView"), o => ((IMediaData)o).Title.Contains("Marimba")));
        }

        [Fact]
        public void Music_lists_the_songs()
        {
            using (var db = new PhoneDatabase(_app.Root, "/var/mobile/Media/iTunes_Control/iTunes/MediaLibrary.sqlitedb", "iOS8.MediaData", "iOS8.MediaItem", "iOS8.MediaFile", "iOS8.Album", "iOS8.AlbumArtist", "iOS8.Artist", "iOS8.Composer", "iOS8.Genre", "iOS8.MediaStatistic"))
            {
                // item_pid 7 joins item and item_extra; base_location_id 5 gives the song's
                // folder.
                db.Insert("base_location", "base_location_id", 5, "path", "iTunes_Control/Music/F00");
                db.Insert("item_extra", "item_pid", 7, "title", "Song", "location", "ABCD.mp3", "file_size", 1234, "media_kind", (int)MediaType.Song);
                db.Insert("item", "item_pid", 7, "media_type", (int)MediaType.Song, "base_location_id", 5);
            }
            var music = _app.Open<Music2Control>("MusicButton_Click", "_musicControl");
            Assert.True(Lists(Field<VirtualObjectListView>(music, "FilesListView"), o => ((IMediaData)o).Title == "Song"));
        }

        [Fact]
        public void Videos_can_be_downloaded_once_the_list_is_loaded()
        {
            using (new PhoneDatabase(_app.Root, "/var/mobile/Media/iTunes_Control/iTunes/MediaLibrary.sqlitedb", "iOS8.MediaData", "iOS8.MediaItem", "iOS8.MediaFile", "iOS8.Album", "iOS8.AlbumArtist", "iOS8.Artist", "iOS8.Composer", "iOS8.Genre", "iOS8.MediaStatistic"))
            {
            }
            var videos = _app.Open<Video2Control>("VideoButton_Click", "_videoControl");
            var list = Field<VirtualObjectListView>(videos, "FilesListView");
            // Loading is done once the list is enabled and no longer shows the loading message.
            // Only then is the download button checked.
            Assert.True(_app.WaitFor(() => list.Enabled && list.EmptyListMsg != Strings.LoadingVideos));
            Assert.True(_app.OnUi(() => Field<Control>(videos, "DownloadFileFromIPhoneButton").Enabled));
        }

        [Fact]
        public void Backup_lists_the_backup_folders()
        {
            // BackupRootPath is static and stays set for later tests in the collection.
            var backup = Directory.CreateDirectory(Path.Combine(_app.Root, "MobileSync/Backup/0123abcd")).FullName;
            File.WriteAllBytes(Path.Combine(backup, "Manifest.db"), new byte[0]);
            // Manifest.db may be empty; the combo box shows the Device Name from Info.plist.
            File.WriteAllText(Path.Combine(backup, "Info.plist"), "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<dict>\n" +
                "\t<key>Device Name</key>\n\t<string>Old Phone</string>\n</dict>\n</plist>\n");
            Evrefen.IDeviceLib.DeviceBackup.BackupRootPath = Path.GetDirectoryName(backup);
            var control = _app.Open<BackupControl>("BackupRibbonButton_Click", "_backupControl");
            var devices = Field<ComboBox>(control, "DeviceComboBox");
            Assert.True(_app.WaitFor(() => devices.Items.Count == 1 && devices.GetItemText(devices.Items[0]) == "Old Phone"));
        }
            [Fact]
        public void Storage_uploads_a_file_into_the_download_folder()
        {
            // The test expects the dropped file to land in Downloads, so that folder must exist
            // first.
            Directory.CreateDirectory(Path.Combine(_app.Root, "var/mobile/Media/Downloads"));
            var file = Path.Combine(Directory.CreateDirectory(Path.Combine(_app.Root, "local")).FullName, "note.txt");
            File.WriteAllText(file, "note");
            var storage = _app.Open<StorageControl>("StorageRibbonButton_Click", "_storageControl");
            var tree = Field<TreeView>(storage, "DirectoryTreeView");
            // The drop goes into the folder selected in the tree, so the test waits for a
            // selection.
            Assert.True(_app.WaitFor(() => tree.SelectedNode != null));
            // The drag-drop handler is called directly by reflection, with the file passed as
            // FileDrop data.
            var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            _app.OnUi(() => Call(storage, "FilesListView_DragDrop", null, drop));
            Assert.True(_app.WaitFor(() => File.Exists(Path.Combine(_app.Root, "var/mobile/Media/Downloads/note.txt"))));
        }

        [Fact]
        public void Photos_downloads_the_selected_photo_into_the_chosen_folder()
        {
            var target = Directory.CreateDirectory(Path.Combine(_app.Root, "photos")).FullName;
            var photos = _app.Open<PictureControl>("PictureButton_Click", "_pictureControl");
            var list = Field<ListView>(photos, "PicturesListView");
            Assert.True(_app.WaitFor(() => list.Items.Count > 0));
            _app.OnUi(() =>
            {
                // A WinForms timer ticks on the UI thread even while the modal dialog runs its own
                // loop, and the call below blocks until that dialog closes.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (sender, args) =>
                {
                    // The dialog is any visible modal form other than the main form.
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != _app.Form && f.Modal && f.Visible);
                    if (dialog == null)
                        return;
                    // Stopped first, so the dialog is answered only once.
                    timer.Stop();
                    var browser = dialog.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Select(f => f.GetValue(dialog)).OfType<FolderBrowserDialog>().Single();
                    browser.SelectedPath = target;
                    dialog.DialogResult = DialogResult.OK;
                };
                timer.Start();
                // The photo must be selected before the click, since the handler downloads the
                // selection.
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "IMG_0002.JPG").Selected = true;
                return Call(photos, "DownloadToolStripMenuItem_Click", null, EventArgs.Empty);
            });
            // No waiting here: the download has finished by the time the click handler returns.
            Assert.True(File.Exists(Path.Combine(target, "IMG_0002.JPG")));
        }

        [Fact]
        public void Photos_uploads_a_picture_into_the_camera_folder()
        {
            var file = Path.Combine(Directory.CreateDirectory(Path.Combine(_app.Root, "local")).FullName, "IMG_9000.JPG");
            File.WriteAllBytes(file, new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            var photos = _app.Open<PictureControl>("PictureButton_Click", "_pictureControl");
            // What the Upload menu does with the files chosen in its dialog.
            _app.OnUi(() => { photos.UploadPictures(file); return true; });
            // The picture is expected in the camera folder, under var/mobile/Media/DCIM/100APPLE.
            Assert.True(File.Exists(Path.Combine(_app.Root, "var/mobile/Media/DCIM/100APPLE/IMG_9000.JPG")));
        }

        [Fact]
        public void WhatsApp_lists_a_chat()
        {
            using (var db = new PhoneDatabase(_app.Root, "/Documents/ChatStorage.sqlite", "WhatsApp2.Chat", "WhatsApp2.Message", "WhatsApp2.Attachment"))
            {
                db.Insert("ZWACHATSESSION", "Z_PK", 1, "ZPARTNERNAME", "Anna", "ZMESSAGECOUNTER", 1, "ZCONTACTJID", "49123@s.whatsapp.net");
                // ZCHATSESSION 1 ties the message to the session with Z_PK 1.
                db.Insert("ZWAMESSAGE", "Z_PK", 10, "ZCHATSESSION", 1, "ZTEXT", "Hello", "ZISFROMME", 1, "ZMESSAGEDATE", 480000000.0);
            }
            var whatsApp = _app.Open<WhatsAppControl>("WhatsAppRibbonButton_Click", "_whatsAppControl");
            var tree = Field<TreeView>(whatsApp, "ChatTreeView");
            Assert.True(_app.WaitFor(() => tree.Nodes.Count == 1 && tree.Nodes[0].Nodes.Cast<TreeNode>().Any(n => (n.Tag as IWhatsAppChat)?.ChatName == "Anna")));
        }

        [Fact]
        public void Mail_lists_the_emlx_files()
        {
            Directory.CreateDirectory(Path.Combine(_app.Root, "var/mobile/Library/Mail/INBOX.mbox/Messages"));
            File.WriteAllText(Path.Combine(_app.Root, "var/mobile/Library/Mail/INBOX.mbox/Messages/12.emlx"), "20\nSubject: Hi\n\nHello\n");
            var mail = _app.Open<EmailControl>("MailRibbonButton_Click", "_emailControl");
            var list = Field<ListView>(mail, "MessagesListView");
            Assert.True(_app.WaitFor(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == "12.emlx")));
        }
    }
}
