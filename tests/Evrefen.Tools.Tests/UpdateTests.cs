using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evrefen.UpdateServer;
using Evrefen.Common.Update;
using Xunit;

namespace Evrefen.Tools.Tests
{
    public class UpdateTests : ToolsFixture
    {
        [Fact]
        public void UpdateServerSearchFindsTheNewerOnlineVersion()
        {
            string url = StartUpdateServer("2.1.0.0");
            var worker = new UpdateWorker(new CurrentVersionData("TestApp", Path.GetTempPath(), new Version(2, 0, 0, 0), Path.GetTempPath()), new WorkerVisualStyle(true, true)) { Url = url };
            OnlineVersionData found = null;
            // found is read right after Search, so EndSearch has to be raised before Search
            // returns.
            worker.EndSearch += (s, e) => found = e.Value;

            worker.Search(false);

            Assert.Equal(new Version(2, 1, 0, 0), found.OnlineVersion);
            Assert.True(new OnlineVersion().Read(found).CompareVersion(found) > 0);
        }

        [Fact]
        public void UpdateServerInstallAndUninstallWriteAndRemoveTheMachineRunEntry()
        {
            // HKLM needs admin rights, which the tests have (.ci/run runs as root; Mono gives root the Administrator role).
            Action<string> main = arg => typeof(AutoUpdater).Assembly.GetType("Evrefen.UpdateServer.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new[] { arg } });
            // The null-conditional turns a missing Run key into null, which is what the uninstall
            // assertion expects.
            Func<object> entry = () => Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run")?.GetValue("Evrefen-UpdateServer");
            main("/install");
            Assert.Equal(Application.ExecutablePath, entry());
            main("/uninstall");
            Assert.Null(entry());
        }

        [Fact]
        public void UpdateServerDownloadsTheNewerSetupOfAProgramItFinds()
        {
            string name = "evrefen-setup-" + Guid.NewGuid().ToString("N") + ".exe";
            string served = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "evrefen-files-" + Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(served, name), "setup bytes");
            string config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Evrefen", "TestApp", "CurrentData.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            // LastUpdate is set a week back, so the later check that it equals today shows this
            // run wrote it.
            new CurrentVersionData("TestApp", Path.GetTempPath(), new Version(2, 0, 0, 0), Path.GetTempPath()) { LastUpdate = DateTime.Today.AddDays(-7) }.Serialize(config);
            // Changing the in-memory Default settings points the updater at the stub server
            // without writing a config file.
            var settings = (SettingsBase)typeof(AutoUpdater).Assembly.GetType("Evrefen.UpdateServer.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["UpdateServiceUrl"] = StartUpdateServer("2.1.0.0", served, name);
            // Passing true allows the non-public constructor.
            var form = (AutoUpdater)Activator.CreateInstance(typeof(AutoUpdater), true);
            try
            {
                // Reading Handle creates the window handle, which calls marshalled onto the form
                // need.
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                // The elapsed handler is called directly instead of waiting for the timer; the
                // sender is the form and the event args are null.
                Call(form, "StartTimer_Elapsed", form, null);
                // The run ends by disposing the form. WaitFor pumps messages meanwhile, so
                // marshalled calls can complete.
                WaitFor(() => form.IsDisposed, 30);

                Assert.Equal("setup bytes", File.ReadAllText(Path.Combine(Path.GetTempPath(), name)));
                Assert.Equal(DateTime.Today, CurrentVersionData.Deserialize(config).LastUpdate);
            }
            finally
            {
                ((System.Timers.Timer)Get(form, "_exitTimer"))?.Stop();
                ((System.Timers.Timer)Get(form, "_notifyTimer"))?.Stop();
                File.Delete(Path.Combine(Path.GetTempPath(), name));
                Directory.Delete(served, true);
                Directory.Delete(Path.GetDirectoryName(config), true);
            }
        }

        [Theory]
        [InlineData("1.2.3.4", "1.2.3.5", true)]
        [InlineData("1.2.3.4", "1.2.3.4", false)]
        [InlineData("1.3.0.0", "1.2.9.9", false)]
        public void UpdaterComparesTheGivenVersionWithTheOnlineOne(string given, string online, bool newer)
        {
            string url = StartUpdateServer(online);
            Evrefen.Update.Settings.UpdateSettings.SetValue("Update", "updateurl", url);
            try
            {
                // The Controller names the thread it is made on, as the program's main thread.
                string[] args = { "programm=TestApp", "version=" + given };
                Evrefen.Update.Controller controller = null;
                var thread = new System.Threading.Thread(() => controller = new Evrefen.Update.Controller(ref args));
                thread.Start();
                // Join makes sure controller is assigned before it is used.
                thread.Join();

                Assert.True((bool)Call(Get(controller, "oConnect"), "StartConnection"));
                Call(Get(controller, "oOnlineVersion"), "Get");
                Assert.Equal(online, Get(controller, "OnlineFileVersion"));
                Assert.Equal(newer, Call(Get(controller, "oCompareVersions"), "IsNewer"));
            }
            finally
            {
                // The URL is reset to a fixed address so later tests never reach a stub server
                // that has already been killed.
                Evrefen.Update.Settings.UpdateSettings.SetValue("Update", "updateurl", "http://127.0.0.1:8731/OverviewV1.asmx");
            }
        }

        [Fact]
        public void UpdaterWindowShowsTheNewerVersionFoundThroughItsStart()
        {
            Evrefen.Update.Settings.UpdateSettings.SetValue("Update", "updateurl", StartUpdateServer("2.1.0.0"));
            try
            {
                // Main names the thread it runs on (the program's main thread); window mode is the default.
                var main = new System.Threading.Thread(() => Evrefen.Update.Controller.Main(new[] { "programm=TestApp", "version=2.0.0.0" }));
                main.Start();
                main.Join();
                Form window = null;
                // The window is found by its title, which is made of the program name and the
                // given version.
                WaitFor(() => (window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Update TestApp 2.0.0.0")) != null
                    && window.Controls.OfType<Label>().Single().Text.Contains("2.1.0.0"), 30);
                Assert.True(window.Controls.OfType<Button>().Single(b => b.Text == "Download").Enabled);
                // The window may belong to another thread, so Close is marshalled onto the thread
                // that created its handle.
                window.Invoke(new MethodInvoker(window.Close));
            }
            finally
            {
                Evrefen.Update.Settings.UpdateSettings.SetValue("Update", "updateurl", "http://127.0.0.1:8731/OverviewV1.asmx");
            }
        }

        [Fact]
        public void UpdaterDownloadsTheSetupIntoTheSavePathAndStartsIt()
        {
            string name = "evrefen-setup-" + Guid.NewGuid().ToString("N") + ".exe";
            string served = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "evrefen-files-" + Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(served, name), "setup bytes");
            Evrefen.Update.Settings.UpdateSettings.SetValue("Update", "updateurl", StartUpdateServer("2.1.0.0", served, name));
            string[] args = { "programm=TestApp", "version=2.0.0.0" };
            Evrefen.Update.Controller controller = null;
            var thread = new System.Threading.Thread(() => controller = new Evrefen.Update.Controller(ref args));
            thread.Start();
            thread.Join();
            string saved = null;
            try
            {
                Call(Get(controller, "oOnlineVersion"), "Get");
                // The path is built before the download, so the finally block can delete the file
                // even if the download fails.
                saved = Path.Combine((string)Get(controller, "SavePath"), (string)Get(controller, "DownloadFileName"));

                // Saved without the window, the download goes on to StartSetup, which announces the
                // setup and starts it (the file, /silent, in SavePath; under Mono the start of a
                // Windows setup fails and is logged).
                Assert.Equal(new[] { "Update" }, CloseMessageBoxes(() => Call(Get(controller, "oDownloadThread"), "Download")));
                Assert.Equal("setup bytes", File.ReadAllText(saved));
            }
            finally
            {
                Evrefen.Update.Settings.UpdateSettings.SetValue("Update", "updateurl", "http://127.0.0.1:8731/OverviewV1.asmx");
                if (saved != null) File.Delete(saved);
                Directory.Delete(served, true);
            }
        }
    }
}
