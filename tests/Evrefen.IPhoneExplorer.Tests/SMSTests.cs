/*
 * Checks the SMS area and the device's message queries against an sms.db written into the shared
 * phone folder. CreateSMSDatabase writes one conversation with one message and an empty address
 * book, then has the device reread its databases. A test may add rows to the same file and reload
 * again. The area is opened with ShowArea and its view chosen through the private combo box.
 * Context-menu actions are reached by calling the private right-click handler at a point inside a
 * node, then the menu item's handler, with modal dialogs answered ahead of time by
 * AnswerNextDialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.IPhoneExplorer.Controls;
using Evrefen.IPhoneLib.Data;
using Xunit;
using static Evrefen.IPhoneExplorer.Tests.MainFormFixture;

namespace Evrefen.IPhoneExplorer.Tests
{
    [Collection("MainForm")]
    public class SMSTests
    {
        private readonly MainFormFixture _app;

        public SMSTests(MainFormFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Static, so only the first test that asks writes the database. Later tests, in whatever
        /// order, find the same rows.
        /// </summary>
        private static bool _smsDatabase;

        private void CreateSMSDatabase()
        {
            if (_smsDatabase)
                return;
            _smsDatabase = true;
            // One message from +491701234567 in group 1, plus a group_member row that ties that
            // address to group 1. ROWIDs are left to SQLite, so each of these first rows in the
            // new tables gets 1.
            _app.CreateDatabase("/var/mobile/Library/SMS/sms.db",
                Sql("CREATE TABLE message (ROWID INTEGER PRIMARY KEY, address TEXT, date INTEGER, text TEXT, flags INTEGER, replace INTEGER, svc_center TEXT, group_id INTEGER, association_id INTEGER, height INTEGER, UIFlags INTEGER, version INTEGER, subject TEXT, country TEXT, headers BLOB, recipients BLOB, read INTEGER, is_madrid INTEGER)"),
                Sql("CREATE TABLE group_member (ROWID INTEGER PRIMARY KEY, group_id INTEGER, address TEXT, country TEXT)"),
                Sql("INSERT INTO message (address, date, text, flags, group_id, read) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", "+491701234567", 1300000000, "See you at eight", 2, 1, 1),
                Sql("INSERT INTO group_member (group_id, address, country) VALUES (@p0, @p1, @p2)", 1, "+491701234567", "de"));
            // The grouped views list the conversations under the (here empty) address book.
            _app.CreateDatabase("/var/mobile/Library/AddressBook/AddressBook.sqlitedb", EmailTests.AddressBook);
            _app.OnUi(() => _app.Form.Frame.IDevice.ReloadDatabases());
        }

        /// <summary>
        /// Sets the view mode index (0 iPhone-like, 1 categorized, 2 plain list, as these tests use
        /// them). It then waits until the root node has at least one child and returns the tree for
        /// node lookups.
        /// </summary>
        private TreeView ShowMessages(SMSControl sms, int viewMode)
        {
            var tree = Field<TreeView>(sms, "SMSTreeView");
            _app.OnUi(() => Field<ComboBox>(sms, "ViewModeComboBox").SelectedIndex = viewMode);
            Assert.True(_app.WaitFor(() => tree.Nodes.Count > 0 && tree.Nodes[0].Nodes.Count > 0));
            return tree;
        }

        [Fact]
        public void Reads_the_messages_of_sms_db()
        {
            CreateSMSDatabase();
            var sms = _app.OnUi(() => (SMSControl)_app.Form.ShowArea(ContentType.SMS));
            // The plain list view shows every message under the root.
            var tree = ShowMessages(sms, 2);
            var text = _app.OnUi(() =>
            {
                // Selecting the first node tagged with a single message fills the detail control,
                // whose Text is read in the same UI call.
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(node => node.Tag is ISMSMessage);
                return Field<Control>(sms, "SMSMessageDetailControl").Text;
            });
            Assert.Equal("See you at eight", text);
        }

        /// <summary>A member (row 5) of message group 1.</summary>
        private class Member : ISMSGroupMember
        {
            /// <summary>
            /// The only group_member row written is row 1, so no row 5 exists and a match can come
            /// only through GroupID 1.
            /// </summary>
            public int? ID => 5;
            public int GroupID => 1;
            public string Address => "+491701234567";
            public string Country => "de";
            public System.Globalization.CultureInfo CountryCulture => null;
            public PhoneNumber AddressNormalized => null;
            /// <summary>
            /// A no-op; the search only reads the member's values.
            /// </summary>
            public void Serialize() { }
        }

        [Fact]
        public void Searches_the_messages_of_one_group()
        {
            CreateSMSDatabase();
            var device = _app.Form.Frame.IDevice;
            // No message belongs to group 2, so the search by group ID finds none.
            Assert.Empty(_app.OnUi(() => device.GetSMSMessages(new SMSMessageSearchCriterias { MessageGroupID = 2 })));
            // A member stands for its group, whatever its own row number.
            Assert.Single(_app.OnUi(() => device.GetSMSMessages(new SMSMessageSearchCriterias { GroupMember = new Member() })));
        }

        [Fact]
        public void Deletes_the_messages_of_a_conversation()
        {
            CreateSMSDatabase();
            var device = _app.Form.Frame.IDevice;
            // A second conversation (group 3), which the user deletes from the iPhone-like view.
            _app.CreateDatabase("/var/mobile/Library/SMS/sms.db",
                Sql("INSERT INTO message (address, date, text, flags, group_id, read) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", "+491709876543", 1300000100, "Call me", 2, 3, 1),
                Sql("INSERT INTO group_member (group_id, address, country) VALUES (@p0, @p1, @p2)", 3, "+491709876543", "de"));
            // The new rows go into the tables sms.db already has (no CREATE), so the device must
            // reread the file to see group 3.
            _app.OnUi(() => device.ReloadDatabases());
            var sms = _app.OnUi(() => (SMSControl)_app.Form.ShowArea(ContentType.SMS));
            // From the plain list back to the iPhone-like view, which reloads the tree.
            var tree = ShowMessages(sms, 2);
            // Switching from the plain list back to index 0 makes the tree list again, now
            // including group 3.
            _app.OnUi(() => Field<ComboBox>(sms, "ViewModeComboBox").SelectedIndex = 0);
            // Finds the conversation node whose messages include group 3. It is evaluated anew on
            // each call, so it returns null once that conversation has gone.
            Func<TreeNode> conversation = () => tree.Nodes[0].Nodes.Cast<TreeNode>().FirstOrDefault(node => node.Tag is IEnumerable<ISMSMessage> messages && messages.Any(message => message.GroupID == 3));
            Assert.True(_app.WaitFor(() => tree.Nodes.Count > 0 && conversation() != null));
            // Whatever modal dialog the delete opens is closed as soon as it appears.
            _app.AnswerNextDialog(done => done.Close());
            _app.OnUi(() =>
            {
                var bounds = conversation().Bounds;
                // The right click lands 2 pixels inside the node's left edge at its vertical
                // middle, so the handler takes that node for the context menu. The delete handler
                // then acts on it.
                Call(sms, "SMSTreeView_MouseClick", tree, new MouseEventArgs(MouseButtons.Right, 1, bounds.X + 2, bounds.Y + bounds.Height / 2, 0));
                Call(sms, "DeleteToolStripMenuItem_Click", null, EventArgs.Empty);
            });
            // Checked right after the UI call without polling, so the delete must already have
            // finished when the handler returned.
            Assert.Empty(_app.OnUi(() => device.GetSMSMessages(new SMSMessageSearchCriterias { MessageGroupID = 3 })));
            // The tree is listed again, without the deleted conversation.
            Assert.True(_app.OnUi(() => tree.Nodes.Count > 0 && tree.Nodes[0].Nodes.Count > 0 && conversation() == null));
        }

        [Fact]
        public void Exports_a_conversation_of_the_categorized_view()
        {
            CreateSMSDatabase();
            var sms = _app.OnUi(() => (SMSControl)_app.Form.ShowArea(ContentType.SMS));
            // The categorized view tags each conversation with its group of messages.
            var tree = ShowMessages(sms, 1);
            var folder = Directory.CreateDirectory(Path.Combine(_app.LocalPath, "export")).FullName;
            // The export asks for a folder through this dialog. The answer sets its path, then
            // clicks the OK button of the dialog window.
            var folderDialog = Field<FolderBrowserDialog>(sms, "DownloadDialog");
            _app.AnswerNextDialog(dialog =>
            {
                folderDialog.SelectedPath = folder;
                // Button text is compared with "&" removed, since "&" marks the access key.
                FindAll<Button>(dialog).First(button => button.Text.Replace("&", "") == "OK").PerformClick();
                // Chained, so the completion message is awaited and closed only after the folder
                // has been chosen.
                _app.AnswerNextDialog(done => done.Close());
            });
            _app.OnUi(() =>
            {
                // In the categorized view, each conversation node is tagged with its messages. The
                // one holding group 1 is right-clicked.
                var bounds = tree.Nodes[0].Nodes.Cast<TreeNode>().First(node => node.Tag is IEnumerable<ISMSMessage> messages && messages.Any(message => message.GroupID == 1)).Bounds;
                Call(sms, "SMSTreeView_MouseClick", tree, new MouseEventArgs(MouseButtons.Right, 1, bounds.X + 2, bounds.Y + bounds.Height / 2, 0));
                Call(sms, "TextExportMenuItem_Click", null, EventArgs.Empty);
            });
            // The export's file names and subfolders are not fixed, so every file under the folder
            // is searched for the message text.
            Assert.Contains(Directory.GetFiles(folder, "*", SearchOption.AllDirectories), file => File.ReadAllText(file).Contains("See you at eight"));
        }

        [Fact]
        public void Saves_a_message_as_a_text_file()
        {
            CreateSMSDatabase();
            var sms = _app.OnUi(() => (SMSControl)_app.Form.ShowArea(ContentType.SMS));
            var tree = ShowMessages(sms, 2);
            var file = Path.Combine(_app.LocalPath, "message.txt");
            // The export asks for the file name (typed into the save dialog), then reports that it is done.
            var saveDialog = Field<SaveFileDialog>(sms, "DownloadFileDialog");
            _app.AnswerNextDialog(dialog =>
            {
                // The save dialog's file name box and save button are private fields of the
                // dialog, set and clicked by reflection.
                Field<ComboBox>(saveDialog, "fileNameComboBox").Text = file;
                Field<Button>(saveDialog, "openSaveButton").PerformClick();
                // The completion message that follows the save is closed once it opens.
                _app.AnswerNextDialog(done => done.Close());
            });
            _app.OnUi(() =>
            {
                // A right click on the message opens the menu of that message.
                var bounds = tree.Nodes[0].Nodes.Cast<TreeNode>().First(node => node.Tag is ISMSMessage).Bounds;
                Call(sms, "SMSTreeView_MouseClick", tree, new MouseEventArgs(MouseButtons.Right, 1, bounds.X + 2, bounds.Y + bounds.Height / 2, 0));
                Call(sms, "TextExportMenuItem_Click", null, EventArgs.Empty);
            });
            // Read without polling, so the file is expected to be complete once the export handler
            // returns.
            Assert.Contains("See you at eight", File.ReadAllText(file));
        }
    }
}
