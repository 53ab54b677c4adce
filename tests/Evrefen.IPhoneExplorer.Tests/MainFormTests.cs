using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Evrefen.IPhoneExplorer.Tests
{
    [CollectionDefinition("MainForm")]
    public class MainFormCollection : ICollectionFixture<MainFormFixture>
    {
    }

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
            var status = _app.OnUi(() => string.Join("|", _app.Form.Controls.OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>().Select(item => item.Text)));
            Assert.Contains("iOS 5.1.1", status);
        }
    }
}
