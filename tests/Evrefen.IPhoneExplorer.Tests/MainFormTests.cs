using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static Evrefen.IPhoneExplorer.Tests.MainFormFixture;

namespace Evrefen.IPhoneExplorer.Tests
{
    /// <summary>
    /// Every class marked [Collection("MainForm")] shares this one fixture, and xUnit runs the
    /// tests of one collection one after another, so they all drive the same form and phone.
    /// </summary>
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

        /// <summary>
        /// Finds one of the form's menu items by its field name.
        /// </summary>
        private ToolStripMenuItem MenuItem(string name) => Field<ToolStripMenuItem>(_app.Form, name);

        [Fact]
        public void Connects_and_shows_the_iOS_version()
        {
            Assert.Equal("Connected|iOS 5.1.1", _app.StartStatus);
        }

        [Fact]
        public void Switches_the_language_and_keeps_it_in_the_user_settings()
        {
            try
            {
                // Invoke runs each call in the caller's culture, so the click and the save (done
                // when the window closes) go in one call.
                var culture = _app.OnUi(() =>
                {
                    Call(_app.Form, "LanguageMenuItem_Click", MenuItem("LanguageMenuItem").DropDownItems.Cast<ToolStripItem>().Single(item => (string)item.Tag == "de"), EventArgs.Empty);
                    Call(_app.Form.Frame, "SaveUserSettingsFile");
                    return Thread.CurrentThread.CurrentUICulture.Name;
                });
                Assert.Equal("de-DE", culture);
                Assert.Contains("de-DE", File.ReadAllText(_app.Form.Frame.DataPath + "UserSettings.xml"));
            }
            finally
            {
                // Goes back to English even when an assert fails, so later tests on the shared
                // form see their usual texts.
                _app.OnUi(() => _app.Form.Frame.SetCulture("en"));
            }
        }

        [Fact]
        public void Checks_for_an_update_on_the_update_server()
        {
            var answer = Path.Combine(_app.LocalPath, "update.xml");
            // Major 99 makes the offered version newer than the running one, which is what makes
            // the newer-version message appear.
            File.WriteAllText(answer, "<OnlineVersion><Major>99</Major><Minor>0</Minor><Revision>0</Revision><Build>0</Build></OnlineVersion><Name>iPhone Explorer</Name>");
            var server = Path.Combine(Path.GetDirectoryName(typeof(MainFormTests).Assembly.Location), "EvrefenUpdateServer.exe");
            using (var process = Process.Start(new ProcessStartInfo("mono", $"\"{server}\" {_app.UpdateServerPrefix} \"{answer}\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                try
                {
                    // Blocks until the server writes its first line, so the check does not start
                    // before the server is up.
                    process.StandardOutput.ReadLine();
                    string message = null;
                    // Registered before the click, because the click opens the message box.
                    _app.AnswerNextDialog(dialog =>
                    {
                        message = MessageText(dialog);
                        dialog.Close();
                    });
                    _app.OnUi(() => MenuItem("CheckForUpdateMenuItem").PerformClick());
                    Assert.Equal(Resources.Strings.NewerVersionOnline, message);
                }
                finally
                {
                    // The server keeps running until it is killed, so it is killed even when an
                    // assert fails.
                    process.Kill();
                }
            }
        }

        [Fact]
        public void Writes_and_removes_the_launcher_autostart_entry()
        {
            string Entry() => (string)Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run")?.GetValue("iDevice Manager Launcher");
            // The test needs a Run key with no launcher entry. The second click removes the entry
            // again, leaving the key as it was found.
            Assert.Null(Entry());
            _app.OnUi(() => MenuItem("RunAppLauncherMenuItem").PerformClick());
            Assert.EndsWith("Evrefen.IPELauncher.exe\" /run", Entry());
            Assert.True(_app.OnUi(() => MenuItem("RunAppLauncherMenuItem").Checked));
            _app.OnUi(() => MenuItem("RunAppLauncherMenuItem").PerformClick());
            Assert.Null(Entry());
        }
    }
}
