using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Evrefen.IDeviceManager.Controls;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Resources;
using Xunit;
using static Evrefen.IDeviceManager.WinForms.Tests.MainFormFixture;

namespace Evrefen.IDeviceManager.WinForms.Tests
{
    /// <summary>Licence and settings, through MainForm's own menus and controls.</summary>
    [Collection("MainForm")]
    public class ServiceTests
    {
        private readonly MainFormFixture _app;

        public ServiceTests(MainFormFixture app)
        {
            _app = app;
        }

        [Fact]
        public void A_made_up_licence_key_is_refused()
        {
            var licence = _app.OnUi(() =>
            {
                Call(_app.Form, "VersionUpgradeRibbonButton_Click", _app.Form, EventArgs.Empty);
                return Field<LicenseControl>(_app.Form, "_licenseControl");
            });
            // The key has the grouped shape of a licence key but is made up, so activation answers
            // with the invalid-key message.
            Assert.Equal(Strings.InvalidLicenseKey, _app.Dialog(() =>
            {
                Field<TextBox>(licence, "_keyTextBox").Text = "ABCDE-12345-FGHIJ-67890";
                Field<Button>(licence, "_activateButton").PerformClick();
            }));
        }

        [Fact]
        public void A_chosen_language_is_saved_with_the_settings()
        {
            _app.OnUi(() =>
            {
                var deutsch = Field<ToolStripMenuItem>(_app.Form, "DeutschMenuItem");
                // The Deutsch item is passed as the sender, and the handler picks the language
                // from it.
                Call(_app.Form, "LanguagesMenuItem_Click", deutsch, EventArgs.Empty);
                // Settings are saved while German is chosen. English is chosen again afterwards so
                // later tests in the collection run in English.
                _app.Frame.SaveUserSettings();
                Call(_app.Form, "LanguagesMenuItem_Click", Field<ToolStripMenuItem>(_app.Form, "EnglishMenuItem"), EventArgs.Empty);
                return true;
            });
            // The saved file holds the language code as an element value.
            Assert.Contains(">de<", File.ReadAllText(Path.Combine(_app.Frame.DataPath, UserSettings.FILENAME)));
        }
    
        [Fact]
        public void Look_for_updates_tells_of_a_newer_version_online()
        {
            // Port 0 lets the system pick a free port. The listener is stopped at once so the
            // update server can bind to that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string answer = Path.Combine(_app.Root, "update.xml");
            // A major version of 99 makes the online version newer than the running one.
            File.WriteAllText(answer, "<OnlineVersion><Major>99</Major><Minor>0</Minor><Build>0</Build><Revision>0</Revision></OnlineVersion><Name>iDevice Manager</Name>");
            string server = Path.Combine(Path.GetDirectoryName(typeof(ServiceTests).Assembly.Location), "EvrefenUpdateServer.exe");
            // Standard output is redirected so the server's first line can be awaited before the
            // check starts.
            using (var process = Process.Start(new ProcessStartInfo("mono", $"\"{server}\" http://127.0.0.1:{port}/ \"{answer}\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                process.StandardOutput.ReadLine(); // "listening on ..."
                // Frame.WebServiceUrl reads the runner's appSettings (read-only under Mono): the setting is added to the loaded config.
                var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                var config = (System.Configuration.Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(system);
                // The key is removed first so the added value is the only one for WebServiceUrl.
                config.AppSettings.Settings.Remove("WebServiceUrl");
                config.AppSettings.Settings.Add("WebServiceUrl", $"http://127.0.0.1:{port}/OverviewV1.asmx");
                try
                {
                    Assert.Equal(Strings.NewerVersionOnline, _app.Dialog(() => Call(_app.Form, "CheckForUpdatesMenuItem_Click", _app.Form, EventArgs.Empty)));
                }
                finally
                {
                    // The setting and the server are removed even when the assert fails, so later
                    // tests see neither.
                    config.AppSettings.Settings.Remove("WebServiceUrl");
                    process.Kill();
                }
            }
        }

        [Fact]
        public void A_spent_weekly_limit_stops_the_action_with_the_upgrade_offer()
        {
            var ringtones = _app.OnUi(() =>
            {
                Call(_app.Form, "RingtoneButton_Click", _app.Form, EventArgs.Empty);
                DefaultLimitProvider downloads = _app.Frame.GetLimitProvider(LimitationType.Download);
                // Uses are subtracted until AvailableCount reaches zero, which spends the free
                // downloads for RingtoneControl.
                while (downloads.GetLimit(typeof(RingtoneControl)).AvailableCount > 0)
                    downloads.Subtract(typeof(RingtoneControl));
                return Field<RingtoneControl>(_app.Form, "_ringtoneControl");
            });
            // With no uses left, the download stops with the upgrade message instead.
            Assert.Equal(Strings.ERROR_MaxFreeUsagesIsReached, _app.Dialog(() => Call(ringtones, "DownloadAllToolStripMenuItem_Click", ringtones, EventArgs.Empty)));
        }
    }
}
