using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evrefen.SystemControl.Classes;
using Evrefen.SystemControl.Controls;
using Xunit;

namespace Evrefen.SystemControl.Tests
{
    /// <summary>
    /// The tests in this collection share one FormMainFixture and run one after another.
    /// </summary>
    [Collection("FormMain")]
    public class FirefoxTests
    {
        private readonly FormMainFixture _fixture;

        public FirefoxTests(FormMainFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>Firefox tweaks go into user.js of the profile the fixture made (profiles.ini under the config folder).</summary>
        [Fact]
        public void ApplyWritesUncheckedTweakToUserJs()
        {
            _fixture.Click("rbbFirefox_Click");
            var control = (FirefoxControl)FormMainFixture.Get(_fixture.Form, "FirefoxControl");
            var list = (ListView)FormMainFixture.Get(control, "lvwGraph");
            // The list fills after the page opens, so the test pumps until items are present.
            FormMainFixture.Pump(() => list.Items.Count > 0);
            var item = list.Items.Cast<ListViewItem>().Single(i => i.Tag is FirefoxConfig.Tweak && ((FirefoxConfig.Tweak)i.Tag).Pref == "browser.tabs.warnOnClose");
            // The tweak starts checked. Unchecking it must write the value false.
            Assert.True(item.Checked);
            item.Checked = false;

            // The handler is private, so reflection calls it with a null sender.
            typeof(FirefoxControl).GetMethod("ApplySettings_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { null, EventArgs.Empty });

            string userJs = File.ReadAllText(Path.Combine(FormMainFixture.FirefoxProfile, "user.js"));
            Assert.Contains("user_pref(\"browser.tabs.warnOnClose\", false);", userJs);
        }
    }
}
