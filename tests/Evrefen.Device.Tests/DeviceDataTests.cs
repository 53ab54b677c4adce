/*
 * Seeds SQLite databases in a phone folder shared through PhoneFixture, then reads them back
 * through the feature classes of Evrefen.IDeviceLib and, in places, Evrefen.IPhoneLib.
 * PhoneDatabase takes the row types whose tables it creates, and its using block ends before the
 * code under test opens the file. Layouts this phone does not use are written to the fixture's
 * temp folder and read through Lookup, which calls a row type's internal static Deserialize by
 * reflection. The remaining tests check logic that needs no database: search filters, phone number
 * normalisation, enum values and dates.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Evrefen.IDeviceLib.Data;
using Evrefen.Serialization;
using LabelType = Evrefen.IDeviceLib.Data.iOS4.LabelType;
using Xunit;

namespace Evrefen.Device.Tests
{
    /// <summary>
    /// The device's databases (iOS 9.3 layout) read through Evrefen.IDeviceLib's feature classes.
    /// </summary>
    [Collection("phone")]
    public class DeviceDataTests
    {
        /// <summary>
        /// Shared by every test in the phone collection; it supplies the phone root, a temp folder
        /// and the IDevice under test.
        /// </summary>
        private readonly PhoneFixture _phone;

        public DeviceDataTests(PhoneFixture phone)
        {
            _phone = phone;
        }

        [Fact]
        public void Lists_the_photos_of_an_album()
        {
            // The listed row types decide which tables exist in Photos.sqlite; the rows below tie
            // asset 1 to album 3.
            using (var db = new PhoneDatabase(_phone.Root, "/var/mobile/Media/PhotoData/Photos.sqlite",
                "iOS9_2.Photo", "iOS9_2.PhotoAdditional", "iOS7.PhotoNumber", "iOS9_2.PhotoAlbum", "iOS9_2.PhotoAlbumJoin"))
            {
                db.Insert("ZGENERICASSET", "Z_PK", 1, "ZFILENAME", "IMG_0001.JPG", "ZDIRECTORY", "DCIM/100APPLE", "ZUNIFORMTYPEIDENTIFIER", "public.jpeg", "ZUUID", "A1");
                db.Insert("ZGENERICALBUM", "Z_PK", 3, "ZTITLE", "Holidays", "ZKIND", 1505);
                // The join table links album 3 to asset 1; without this row the album would list
                // no photos.
                db.Insert("Z_15ASSETS", "Z_15ALBUMS", 3, "Z_22ASSETS", 1);
            }

            var album = _phone.IDevice.Photo.GetPhotoAlbums(true).Single();
            Assert.Equal("Holidays", album.Title);
            Assert.Equal("IMG_0001.JPG", album.Photos.Single().FileName);
            // The media type is derived from the public.jpeg type identifier seeded in
            // ZUNIFORMTYPEIDENTIFIER.
            Assert.Equal(PhotoMediaType.Jpeg, album.Photos.Single().Type);
        }

        [Fact]
        public void Lists_the_music()
        {
            using (var db = new PhoneDatabase(_phone.Root, "/var/mobile/Media/iTunes_Control/iTunes/MediaLibrary.sqlitedb",
                "iOS8.MediaData", "iOS8.MediaItem"))
            {
                // item_extra and item share item_pid 7, so the two rows join into one media entry.
                db.Insert("item_extra", "item_pid", 7, "title", "Song", "location", "ABCD.mp3", "file_size", 1234, "media_kind", (int)MediaType.Song, "total_time_ms", 300000);
                db.Insert("item", "item_pid", 7, "media_type", (int)MediaType.Song, "base_location_id", 5);
            }

            var song = _phone.IDevice.MultiMedia.GetAllMediaData(true).Single();
            Assert.Equal("Song", song.Title);
            Assert.Equal(MediaType.Song, song.MediaType);
            // A five-minute song: 300000 ms, past what an int count of ticks holds.
            Assert.Equal(TimeSpan.FromMinutes(5).Ticks, song.TotalTime.Ticks);
        }

        [Fact]
        public void A_music_video_search_asks_for_the_music_video_kind()
        {
            var filter = new MediaSearchCriterias { MediaTypes = new[] { MediaType.MusicVideo } }.DeserializationFilter.Single();
            // Both libraries must turn MusicVideo into the same filter value; each is checked on
            // its own.
            Assert.Equal(32, filter.FilterValue);
            var iPhoneLibFilter = new Evrefen.IPhoneLib.Data.MediaSearchCriterias { MediaTypes = new[] { Evrefen.IPhoneLib.Data.MediaType.MusicVideo } }.DeserializationFilter.Single();
            Assert.Equal(32, iPhoneLibFilter.FilterValue);
        }

        [Fact]
        public void Finds_an_iOS5_album_by_its_name()
        {
            using (var db = new PhoneDatabase(_phone.TempPath, "/albums5.sqlite", "iOS5.Album"))
            {
                // A second album makes the name filter matter: only the Blue row may come back.
                db.Insert("album", "album_pid", 1, "album", "Blue");
                db.Insert("album", "album_pid", 2, "album", "Red");
            }

            Assert.Equal("Blue", ((IAlbum[])Lookup("iOS5.Album", "/albums5.sqlite", "Blue")).Single().Name);
            // Evrefen.IPhoneLib's lookup for the same table, as a song upload asks it (album and artist).
            var iPhoneLibLookup = typeof(Evrefen.IPhoneLib.DeviceManager).Assembly.GetType("Evrefen.IPhoneLib.Data.iOS5.Album", true).GetMethod("Deserialize",
                BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IDataAccess), typeof(string), typeof(string) }, null);
            // IPhoneLib's lookup also takes an artist; the assertion shows that argument does not
            // stop the Blue album from matching.
            var albums = (Evrefen.IPhoneLib.Data.IAlbum[])iPhoneLibLookup.Invoke(null, new object[] { Manager.ConfigureForSQLite(Path.Combine(_phone.TempPath, "albums5.sqlite")), "Blue", "Anna" });
            Assert.Equal("Blue", albums.Single().Name);
        }

        [Fact]
        public void Deleting_an_older_iOS4_photo_keeps_the_number_for_the_next_upload()
        {
            using (var db = new PhoneDatabase(_phone.TempPath, "/photos4.sqlite", "iOS4.Photo", "iOS4.PhotoAlbum", "iOS4.PhotoExtras", "iOS4.PhotoAlbumToPhotoJoin"))
            {
                // An AUTOINCREMENT table makes the sqlite_sequence table.
                db.Execute("CREATE TABLE Counter (Id INTEGER PRIMARY KEY AUTOINCREMENT)");
                db.Insert("Photo", "PrimaryKey", 1, "Directory", "100TEST", "FileName", "IMG_0001.JPG");
                db.Insert("Photo", "PrimaryKey", 2, "Directory", "100TEST", "FileName", "IMG_0002.JPG");
                // The sequence counter for Photo stands at 2, the highest number used so far.
                db.Insert("sqlite_sequence", "name", "Photo", "seq", 2);
            }

            // The upload facade is internal, so it is created and driven by reflection with the
            // device and an access object for the temp database.
            var type = typeof(Evrefen.IDeviceLib.Device).Assembly.GetType("Evrefen.IDeviceLib.Data.iOS4.PhotoUploadFacade", true);
            var facade = Activator.CreateInstance(type, _phone.IDevice, Manager.ConfigureForSQLite(Path.Combine(_phone.TempPath, "photos4.sqlite")));
            var photos = (IPhoto[])type.GetMethod("LoadPhotos", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(facade, new object[] { false });
            // The older photo, number 1, is deleted; Delete reports success as a bool.
            Assert.True((bool)type.GetMethod("Delete", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(facade, new object[] { photos.Single(p => p.Id == 1) }));
            // The next upload takes the counter plus one as its number: IMG_0003, not IMG_0002 again.
            Assert.Equal(2, ((IPhotoSequence[])Lookup("iOS4.PhotoSequence", "/photos4.sqlite")).Single(s => s.Name == "Photo").Count);
        }

        [Fact]
        public void Numbers_that_differ_only_in_their_zeros_are_not_equal()
        {
            // A leading zero still falls away: 030 is Berlin's 30.
            Assert.True(PhoneNumber.Normalize("030 1020").EqualsNotNull(PhoneNumber.Normalize("30 1020")));
            // Only leading zeros fall away: 201 and 21 differ in an inner zero, so these numbers
            // are unequal.
            Assert.False(PhoneNumber.Normalize("+49 201 5555").EqualsNotNull(PhoneNumber.Normalize("+49 21 5555")));
            // EqualsUnmodifiedTrimmed follows the same rule: one leading zero is dropped, while 30
            // against 3 stays different.
            Assert.True(PhoneNumber.Normalize("0301 020").EqualsUnmodifiedTrimmed(PhoneNumber.Normalize("301 020")));
            Assert.False(PhoneNumber.Normalize("+49 30 1020").EqualsUnmodifiedTrimmed(PhoneNumber.Normalize("+49 3 1020")));
        }

        [Fact]
        public void A_local_number_with_a_leading_zero_has_no_country_code()
        {
            // Without a + there is no country code: the leading zero drops, 30 becomes the prefix
            // and the remaining groups join into 12345678.
            var local = Evrefen.IPhoneLib.Data.PhoneNumber.Normalize("030 1234 5678");
            Assert.Equal(new int?[] { null, 30, 12345678 }, new[] { local.InternationalCode, local.PrefixCode, local.CallingCode });
            // With +49 the first group is the country code, 170 the prefix and 1234567 the number.
            var international = Evrefen.IPhoneLib.Data.PhoneNumber.Normalize("+49 170 1234567");
            Assert.Equal(new int?[] { 49, 170, 1234567 }, new[] { international.InternationalCode, international.PrefixCode, international.CallingCode });
        }

        [Fact]
        public void Reads_the_series_name_of_an_artist()
        {
            using (var db = new PhoneDatabase(_phone.TempPath, "/artists8.sqlite", "iOS8.Artist"))
                db.Insert("item_artist", "item_artist_pid", 1, "item_artist", "Anna", "series_name", "Friends");

            // 1L selects the overload with a long id, because Lookup matches parameters to the
            // runtime types of its arguments.
            var artist = Lookup("iOS8.Artist", "/artists8.sqlite", 1L);
            // The row comes back untyped, so SeriesName is read through reflection.
            Assert.Equal("Friends", artist.GetType().GetProperty("SeriesName").GetValue(artist));
        }

        [Fact]
        public void Reads_the_codec_subtype_of_a_playback()
        {
            using (var db = new PhoneDatabase(_phone.TempPath, "/playback8.sqlite", "iOS8.MediaPlayback"))
                db.Insert("item_playback", "item_pid", 7, "codec_type", 5, "codec_subtype", 9);

            var playback = ((IMediaPlayback[])Lookup("iOS8.MediaPlayback", "/playback8.sqlite")).Single();
            // Both codec columns are read as uints, 5 and 9, not swapped.
            Assert.Equal(new uint[] { 5, 9 }, new[] { playback.Codec, playback.Codec_Subtype });
        }

        [Fact]
        public void Marks_the_last_of_equal_Exchange_mailboxes_as_the_major_account()
        {
            using (var db = new PhoneDatabase(_phone.TempPath, "/mail4.sqlite", "iOS4.Mailbox"))
            {
                db.Insert("mailboxes", "rowid", 1, "url", "as://anna@example.com/a/1");
                db.Insert("mailboxes", "rowid", 2, "url", "as://anna@example.com/b/1");
            }

            var boxes = (IMailbox[])Lookup("iOS4.Mailbox", "/mail4.sqlite");
            // Only the last equal mailbox is marked as the major account; the first is left null,
            // not false.
            Assert.Equal(new bool?[] { null, true }, boxes.Select(b => b.IsExchangeMajorAccount));
        }

        [Fact]
        public void Reads_an_iOS9_note_date_on_the_2001_epoch()
        {
            var type = typeof(Evrefen.IDeviceLib.Device).Assembly.GetType("Evrefen.IDeviceLib.Data.iOS9.Note", true);
            // The constructor is non-public and takes a single argument, passed here as null.
            var note = (INote)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { null }, null);
            // 86400 seconds is exactly one day past the 2001 epoch, which is why the expected date
            // is the day after it.
            type.GetProperty("CreationDateInternal", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(note, 86400.0);
            Assert.Equal(new DateTime(2001, 1, 2), note.CreationDate);
        }

        /// <summary>
        /// Runs a row type's own lookup (its internal static Deserialize) on a database in the temp
        /// folder: rows of other iOS layouts than this phone's, or that no public call reads.
        /// </summary>
        private object Lookup(string rowType, string file, params object[] args)
        {
            // Row types are found by name in the IDeviceLib assembly; true makes an unknown name
            // throw instead of returning null.
            var type = typeof(Evrefen.IDeviceLib.Device).Assembly.GetType("Evrefen.IDeviceLib.Data." + rowType, true);
            // DeclaredOnly ignores inherited methods; the parameter list is IDataAccess followed
            // by each argument's runtime type, so an int argument would not match a long
            // parameter.
            var method = type.GetMethod("Deserialize", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null,
                new[] { typeof(IDataAccess) }.Concat(args.Select(a => a.GetType())).ToArray(), null);
            // The slash is trimmed because Path.Combine treats a rooted second part as the whole
            // path and would drop the temp folder.
            var access = Manager.ConfigureForSQLite(Path.Combine(_phone.TempPath, file.TrimStart('/')));
            // The access object goes first, then the caller's arguments, in the order of the
            // parameter list built above.
            return method.Invoke(null, new object[] { access }.Concat(args).ToArray());
        }

        [Fact]
        public void Reads_the_messages_of_a_chat()
        {
            using (var db = new PhoneDatabase(_phone.Root, "/var/mobile/Library/SMS/sms.db",
                "iOS6.ShortMessage", "iOS6.ChatMessageJoin", "iOS6.ChatHandleJoin", "iOS6.ShortMessageDetail", "iOS6.ShortMessageAttachment", "iOS6.SMSMessageAttachmentJoin"))
            {
                // The chat_identifier is what the chat reports as its Address.
                db.Insert("chat", "ROWID", 1, "chat_identifier", "+49123", "service_name", "SMS", "guid", "SMS;-;+49123");
                db.Insert("message", "ROWID", 10, "text", "Hello", "is_from_me", 1, "date", 480000000.0, "service", "SMS");
                // Message 11 is dated sixty seconds after message 10.
                db.Insert("message", "ROWID", 11, "text", "Hi back", "is_from_me", 0, "date", 480000060.0, "service", "SMS");
                db.Insert("chat_message_join", "chat_id", 1, "message_id", 10);
                db.Insert("chat_message_join", "chat_id", 1, "message_id", 11);
            }

            var chat = _phone.IDevice.ShortMessage.GetMessages(new ShortMessageSearchCriterias()).Single();
            Assert.Equal("+49123", chat.Address);
            var details = _phone.IDevice.ShortMessage.GetShortMessageDetails(chat, new ShortMessageSearchCriterias());
            // Details come newest first, so the later reply comes before Hello.
            Assert.Equal(new[] { "Hi back", "Hello" }, details.Select(d => d.Text));
            // details[1] is Hello, seeded with is_from_me 1, so its mode is Outgoing.
            Assert.Equal(MessageMode.Outgoing, details[1].Mode);
            // With no attachment rows the message gets an empty collection, not null.
            Assert.Empty(details[1].Attachment);
        }

        [Fact]
        public void Lists_the_notes()
        {
            using (var db = new PhoneDatabase(_phone.Root, "/var/mobile/Library/Notes/notes.sqlite",
                "iOS7.NoteAccount", "iOS7.Note", "iOS7.NoteContent"))
            {
                // The account query filters on the migration flag, which no row maps.
                db.Execute("ALTER TABLE ZACCOUNT ADD COLUMN ZDIDCHOOSETOMIGRATE");
                // ZDEFAULTSTORE 2 matches the note's ZSTORE, which ties the note to this account;
                // ZBODY 6 and ZOWNER 5 link note and body in both directions.
                db.Insert("ZACCOUNT", "Z_PK", 1, "ZNAME", "On My iPhone", "ZDEFAULTSTORE", 2);
                db.Insert("ZNOTE", "Z_PK", 5, "ZTITLE", "Shopping", "ZSTORE", 2, "ZBODY", 6);
                db.Insert("ZNOTEBODY", "Z_PK", 6, "ZOWNER", 5, "ZCONTENT", "Milk");
            }

            var note = _phone.IDevice.Note.GetAllNoteItems(true).Single();
            Assert.Equal("Shopping", note.Title);
            Assert.Equal("Milk", note.Content);
        }

        [Fact]
        public void Note_accounts_a_caller_holds_stay_whole_after_a_reload()
        {
            // The file may still hold rows from Lists_the_notes, so it is removed to leave exactly
            // one account.
            var file = Path.Combine(_phone.Root, "var/mobile/Library/Notes/notes.sqlite");
            if (File.Exists(file))
                File.Delete(file);
            try
            {
                using (var db = new PhoneDatabase(_phone.Root, "/var/mobile/Library/Notes/notes.sqlite", "iOS7.NoteAccount"))
                {
                    db.Execute("ALTER TABLE ZACCOUNT ADD COLUMN ZDIDCHOOSETOMIGRATE");
                    db.Insert("ZACCOUNT", "Z_PK", 1, "ZNAME", "On My iPhone", "ZDEFAULTSTORE", 2);
                }

                var accounts = _phone.IDevice.Note.GetNoteAccounts(true);
                // The second load must not change or empty the array that the first call returned.
                _phone.IDevice.Note.GetNoteAccounts(true);
                Assert.Equal("On My iPhone", accounts.Single().Name);
            }
            finally
            {
                // Removing the file keeps this account out of later tests in the collection.
                File.Delete(file);
            }
        }

        [Fact]
        public void Reads_the_WhatsApp_chats_and_their_messages()
        {
            using (var db = new PhoneDatabase(_phone.Root, "/Documents/ChatStorage.sqlite",
                "WhatsApp2.Chat", "WhatsApp2.Message", "WhatsApp2.Attachment"))
            {
                db.Insert("ZWACHATSESSION", "Z_PK", 1, "ZPARTNERNAME", "Anna", "ZMESSAGECOUNTER", 2, "ZCONTACTJID", "49123@s.whatsapp.net");
                db.Insert("ZWAMESSAGE", "Z_PK", 10, "ZCHATSESSION", 1, "ZTEXT", "Hello", "ZISFROMME", 1, "ZMESSAGEDATE", 480000000.0);
                // Message 11 has no text; the media row linked through ZMESSAGE 11 gives it its
                // attachment.
                db.Insert("ZWAMESSAGE", "Z_PK", 11, "ZCHATSESSION", 1, "ZMESSAGETYPE", 1, "ZMESSAGEDATE", 480000060.0);
                db.Insert("ZWAMEDIAITEM", "Z_PK", 20, "ZMESSAGE", 11, "ZMEDIALOCALPATH", "Media/49123@s.whatsapp.net/a.jpg");
            }

            var chat = _phone.IDevice.WhatsApp.GetMessageChats(null, true).Single();
            Assert.Equal("Anna", chat.ChatName);
            // Only message 10's text contains Hel, so exactly one chat matches.
            Assert.Single(_phone.IDevice.WhatsApp.GetMessageChats(new WhatsAppSearchCriterias { Text = "Hel" }, false));
            var messages = _phone.IDevice.WhatsApp.GetMessages(new WhatsAppSearchCriterias { ChatID = chat.ID }).OrderBy(m => m.Date).ToArray();
            // Ordered by date, message 10 comes first; it was sent by the user and has a null
            // attachment, unlike the empty collection of an SMS.
            Assert.Equal(MessageMode.Sent, messages[0].Mode);
            Assert.Null(messages[0].Attachment);
            Assert.True(messages[1].Attachment.IsImageFile);
            // The file name is the last segment of ZMEDIALOCALPATH.
            Assert.Equal("a.jpg", messages[1].Attachment.FileInfo.Name);
        }

        [Fact]
        public void Reads_a_contact_with_its_address()
        {
            using (var db = new PhoneDatabase(_phone.Root, "/var/mobile/Library/AddressBook/AddressBook.sqlitedb",
                "iOS4.Person", "iOS4.Contact", "iOS4.ContactLabel", "iOS4.AddressKey", "iOS4.Address+ABMultiValueEntry"))
            {
                db.Insert("abperson", "rowid", 1, "first", "Anna", "last", "Bell");
                db.Insert("ABMultiValueLabel", "ROWID", 1, "value", "_$!<Home>!$_");
                db.Insert("ABMultiValueEntryKey", "ROWID", 1, "value", "street");
                db.Insert("ABMultiValueEntryKey", "ROWID", 2, "value", "city");
                // property marks this multi-value as an address, and label 1 points to the home
                // label row.
                db.Insert("ABMultiValue", "uid", 7, "record_id", 1, "property", (int)PropertyType.Address, "label", 1);
                // Address parts are key and value entries under parent 7; the street spans two
                // lines, and Street keeps only the first.
                db.Insert("ABMultiValueEntry", "parent_id", 7, "key", 1, "value", "Main St 1\nBuilding B");
                db.Insert("ABMultiValueEntry", "parent_id", 7, "key", 2, "value", "Berlin");
            }

            var person = _phone.IDevice.Contact.GetPersons(true).Single();
            // The display name joins first and last name with a space.
            Assert.Equal("Anna Bell", person.ConcatedDisplayName);
            var address = person.GetAddresses().Single();
            Assert.Equal(LabelType.universaladdresslabel_home, address.LabelType);
            Assert.Equal("Main St 1", address.Street);
            Assert.Equal("Berlin", address.City);
            // The person as the manager sends it to the phone app: the label keeps its own name.
            var shared = Converter.ToPerson(person);
            // After conversion the label keeps its own text, Home, rather than the enum name.
            Assert.Equal("Home", shared.Contacts.Single().LabelType);
            Assert.Equal("Berlin", shared.Addresses.Single().City);
        }

        [Fact]
        public void Each_contact_kind_has_a_number_of_its_own()
        {
            // An e-mail kind is no telephone or fax kind; Email is the one second name (of Private_Email).
            foreach (var type in new[] { typeof(CommunicationType), typeof(Evrefen.IPhoneLib.Data.CommunicationType) })
            {
                // Exactly one pair of names shares a value, so the distinct values come to one
                // fewer than the names; any other duplicate breaks this count.
                Assert.Equal(Enum.GetNames(type).Length - 1, Enum.GetValues(type).Cast<object>().Distinct().Count());
            }
        }
    }
}
