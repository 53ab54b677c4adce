using System;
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

        [Fact]
        public void Reads_the_messages_of_sms_db()
        {
            _app.CreateDatabase("/var/mobile/Library/SMS/sms.db",
                Sql("CREATE TABLE message (ROWID INTEGER PRIMARY KEY, address TEXT, date INTEGER, text TEXT, flags INTEGER, replace INTEGER, svc_center TEXT, group_id INTEGER, association_id INTEGER, height INTEGER, UIFlags INTEGER, version INTEGER, subject TEXT, country TEXT, headers BLOB, recipients BLOB, read INTEGER, is_madrid INTEGER)"),
                Sql("CREATE TABLE group_member (ROWID INTEGER PRIMARY KEY, group_id INTEGER, address TEXT, country TEXT)"),
                Sql("INSERT INTO message (address, date, text, flags, group_id, read) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", "+491701234567", 1300000000, "See you at eight", 2, 1, 1),
                Sql("INSERT INTO group_member (group_id, address, country) VALUES (@p0, @p1, @p2)", 1, "+491701234567", "de"));
            _app.OnUi(() => _app.Form.Frame.IDevice.ReloadDatabases());

            var sms = _app.OnUi(() => (SMSControl)_app.Form.ShowArea(ContentType.SMS));
            var tree = Field<TreeView>(sms, "SMSTreeView");
            // The plain list view shows every message under the root.
            _app.OnUi(() => Field<ComboBox>(sms, "ViewModeComboBox").SelectedIndex = 2);
            Assert.True(_app.WaitFor(() => tree.Nodes.Count > 0 && tree.Nodes[0].Nodes.Count > 0));
            var text = _app.OnUi(() =>
            {
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(node => node.Tag is ISMSMessage);
                return Field<Control>(sms, "SMSMessageDetailControl").Text;
            });
            Assert.Equal("See you at eight", text);
        }
    }
}
