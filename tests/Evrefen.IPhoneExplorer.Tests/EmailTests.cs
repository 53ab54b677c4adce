/*
 * Runs the explorer's mail page against SQLite mail databases written into the phone folder,
 * checking that one mail is listed, shown, saved and deleted, and separately that the Outlook
 * export folder form returns OK or Cancel. The databases are built through the fixture's
 * CreateDatabase from Sql tuples and loaded with ReloadDatabases before the page is shown. UI work
 * goes through OnUi and WaitFor, and each dialog's answer is registered with AnswerNextDialog
 * before the call that opens it. The delete is checked twice: in the list and by counting rows in
 * the phone's Envelope Index.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.IPhoneExplorer.Controls;
using Evrefen.IPhoneExplorer.Forms;
using Evrefen.IPhoneLib.Data;
using Xunit;
using static Evrefen.IPhoneExplorer.Tests.MainFormFixture;

namespace Evrefen.IPhoneExplorer.Tests
{
    [Collection("MainForm")]
    public class EmailTests
    {
        private readonly MainFormFixture _app;

        public EmailTests(MainFormFixture app)
        {
            _app = app;
        }

        /// <summary>An empty address book (the SMS tests make it too).</summary>
        internal static readonly (string, object[]) AddressBook = Sql("CREATE TABLE IF NOT EXISTS abperson (ROWID INTEGER PRIMARY KEY, first, last, middle, FirstPhonetic, MiddlePhonetic, LastPhonetic, Organization, Department, Kind, Birthday, JobTitle, Nickname, Prefix, Suffix, FirstSort, LastSort, CreationDate, ModificationDate, CompositeNameFallback, ExternalIdentifier, StoreID, DisplayName, ExternalRepresentation, FirstSortSection, LastSortSection, FirstSortLanguageIndex, LastSortLanguageIndex)");

        [Fact]
        public void Reads_saves_and_deletes_a_mail()
        {
            // iOS 5 mail (database version 17): rows in "Envelope Index", headers and body in "Protected Index".
            Directory.CreateDirectory(Path.Combine(_app.Root, "Applications"));
            // The message row's mailbox, remote_mailbox and original_mailbox all point at ROWID 1,
            // the only mailbox, and deleted is 0.
            _app.CreateDatabase("/var/mobile/Library/Mail/Envelope Index",
                Sql("CREATE TABLE properties (ROWID INTEGER PRIMARY KEY, key TEXT, value TEXT)"),
                Sql("CREATE TABLE mailboxes (ROWID INTEGER PRIMARY KEY, url TEXT, sequence_identifier TEXT, total_count INTEGER, unread_count INTEGER, deleted_count INTEGER)"),
                Sql("CREATE TABLE messages (ROWID INTEGER PRIMARY KEY, remote_id INTEGER, date_sent INTEGER, date_received INTEGER, mailbox INTEGER, remote_mailbox INTEGER, original_mailbox INTEGER, flags INTEGER, read INTEGER, deleted INTEGER, size INTEGER, encoding TEXT, external_id TEXT)"),
                Sql("CREATE TABLE message_data (ROWID INTEGER PRIMARY KEY, message_id INTEGER, part TEXT, partial INTEGER, complete INTEGER, length INTEGER)"),
                Sql("INSERT INTO properties (key, value) VALUES (@p0, @p1)", "version", "17"),
                Sql("INSERT INTO mailboxes (url, total_count, unread_count, deleted_count) VALUES (@p0, 1, 0, 0)", "IMAP://ann@example.com/INBOX"),
                Sql("INSERT INTO messages (remote_id, date_sent, date_received, mailbox, remote_mailbox, original_mailbox, flags, read, deleted, size, external_id) VALUES (1, @p0, @p0, 1, 1, 1, 0, 1, 0, 100, @p1)", 1300000000, "1-1"),
                Sql("INSERT INTO message_data (message_id, part, complete, length) VALUES (1, @p0, 1, 100)", "1"));
            // Rows join on message_id 1 for sender, subject and recipient, and the body is stored
            // as UTF-8 bytes under message_data_id 1.
            _app.CreateDatabase("/var/mobile/Library/Mail/Protected Index",
                Sql("CREATE TABLE messages (message_id INTEGER PRIMARY KEY, sender TEXT, subject TEXT, _to TEXT, cc TEXT, bcc TEXT)"),
                Sql("CREATE TABLE message_data (message_data_id INTEGER PRIMARY KEY, data BLOB)"),
                Sql("INSERT INTO messages (message_id, sender, subject, _to) VALUES (1, @p0, @p1, @p2)", "\"Bob\" <bob@example.com>", "Dinner", "ann@example.com"),
                Sql("INSERT INTO message_data (message_data_id, data) VALUES (1, @p0)", System.Text.Encoding.UTF8.GetBytes("Table for two at eight")));
            // The control first fills its contact box from the (here empty) address book.
            _app.CreateDatabase("/var/mobile/Library/AddressBook/AddressBook.sqlitedb", AddressBook);
            // Runs only after all three files exist, so the page reads these databases.
            _app.OnUi(() => _app.Form.Frame.IDevice.ReloadDatabases());

            var email = _app.OnUi(() => (EmailControl)_app.Form.ShowArea(ContentType.Email));
            var tree = Field<TreeView>(email, "AccountTreeView");
            var list = Field<CollapsibleListView>(email, "EmailListview");
            // The IMAP account shows its INBOX; selecting it lists the mail.
            Assert.True(_app.WaitFor(() => tree.Nodes.Count > 0 && tree.Nodes[0].Nodes.Count > 0 && tree.Nodes[0].Nodes[0].Nodes.Count > 0));
            // The wait above checks all three tree levels, so Nodes[0] exists at every depth here.
            _app.OnUi(() => tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0]);
            Assert.True(_app.WaitFor(() => list.Items.Count == 1));
            // The item is fetched on the UI thread; after the wait the list holds exactly one.
            var item = _app.OnUi(() => list.Items.Cast<CollapsibleListItem>().First());
            // A mail that is not deleted is still visible on the phone.
            Assert.Contains("(" + Evrefen.IPhoneExplorer.Resources.Strings.VisibleOnIPhone + ")", item.Text);
            var body = _app.OnUi(() =>
            {
                // The click handler fills the detail control, and its Text is read in the same UI
                // call through the private TextMailMessageDetailControl property.
                Call(email, "EmailListItem_ItemClicked", list, new CollapsibleListItemEventArgs(item));
                return ((Control)email.GetType().GetProperty("TextMailMessageDetailControl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(email)).Text;
            });
            Assert.Contains("Table for two at eight", body);

            // Save to the PC through the save dialog.
            var file = Path.Combine(_app.LocalPath, "mail.eml");
            // The control's own SaveFileDialog is taken first so the answer can fill its private
            // name box and press Save.
            var saveDialog = Field<SaveFileDialog>(email, "DownloadFileDialog");
            // Registered before the click that opens the dialog, since that click blocks until the
            // dialog closes.
            _app.AnswerNextDialog(dialog =>
            {
                Field<ComboBox>(saveDialog, "fileNameComboBox").Text = file;
                Field<Button>(saveDialog, "openSaveButton").PerformClick();
            });
            _app.OnUi(() =>
            {
                // The item is checked on the UI thread, then the hard-disk handler opens the save
                // dialog answered above.
                item.CheckboxCheckState = CheckState.Checked;
                Call(email, "HarddiskToolStripMenuItem_Click", null, EventArgs.Empty);
            });
            // Read after OnUi returns, when the modal save has closed; the .eml must carry the
            // Subject header and the body.
            var saved = File.ReadAllText(file);
            Assert.Contains("Subject: Dinner", saved);
            Assert.Contains("Table for two at eight", saved);

            // Delete: the list empties and the phone's database loses the row.
            _app.OnUi(() => Call(email, "DeleteToolStripMenuItem_Click", null, EventArgs.Empty));
            Assert.Equal(0, _app.OnUi(() => list.Items.Count));
            // Opening the database file directly checks the phone side, not only the list on
            // screen.
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(_app.Root, "var/mobile/Library/Mail/Envelope Index")))
            {
                connection.Open();
                // SQLite returns COUNT(*) as a long, hence 0L.
                Assert.Equal(0L, new SQLiteCommand("SELECT COUNT(*) FROM messages", connection).ExecuteScalar());
            }
        }

        [Fact]
        public void The_Outlook_folder_choice_tells_OK_from_Cancel()
        {
            // The folder choice of the Outlook export, as the mail control opens it: the export
            // goes on only when the form comes back with OK.
            foreach (var (button, expected) in new[] { ("OKButton", DialogResult.OK), ("CancelButton", DialogResult.Cancel) })
            {
                // Each pass builds a new form, so the first pass's result cannot carry over into
                // the second.
                var result = _app.OnUi(() =>
                {
                    var form = new MSOutlookExportForm(_app.Form.Frame);
                    // Registered before ShowDialog, which blocks the UI thread until the chosen
                    // button closes the form.
                    _app.AnswerNextDialog(dialog => Field<Button>(dialog, button).PerformClick());
                    form.ShowDialog(_app.Form);
                    // After the form closes, its DialogResult holds the same value ShowDialog
                    // returned.
                    return form.DialogResult;
                });
                Assert.Equal(expected, result);
            }
        }
    }
}
