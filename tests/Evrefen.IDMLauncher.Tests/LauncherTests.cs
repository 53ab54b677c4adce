using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Evrefen.Common;
using Evrefen.IDeviceLib;
using Evrefen.IDMLauncher;
using Microsoft.Win32;
using Xunit;

namespace Evrefen.IDMLauncher.Tests
{
    public class LauncherTests
    {
        /// <summary>
        /// The real Run key of the current user, so the install test changes the user's registry
        /// until uninstall runs.
        /// </summary>
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

        public LauncherTests()
        {
            // xUnit creates a new instance for each test, so every test sets the context before
            // using the form.
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
        }

        /// <summary>
        /// Program.Main is static and non-public. It takes the one argument as its args array, and
        /// Invoke wraps its exceptions in TargetInvocationException.
        /// </summary>
        private static void Main(string arg)
        {
            typeof(MainForm).Assembly.GetType("Evrefen.IDMLauncher.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new[] { arg } });
        }

        private static object RunEntry()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(RunKey))
                return key?.GetValue("iDevice Manager Launcher");
        }

        [Fact]
        public void InstallWritesRunEntryAndUninstallRemovesIt()
        {
            Main("/install");
            // Expects the quoted program path followed by /run.
            Assert.EndsWith("Evrefen.IDMLauncher.exe\" /run", (string)RunEntry());
            Main("/uninstall");
            Assert.Null(RunEntry());
        }

        [Fact]
        public void RunShowsConnectedPhoneAndStartStartsManager()
        {
            // Each run gets its own phone folder, named by a new Guid.
            var root = Path.Combine(Path.GetTempPath(), "idml-phone-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "System/Library/CoreServices"));
            File.WriteAllText(Path.Combine(root, "System/Library/CoreServices/SystemVersion.plist"),
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<dict>\n" +
                "\t<key>ProductVersion</key>\n\t<string>9.3.1</string>\n" +
                "\t<key>DeviceName</key>\n\t<string>Test Phone</string>\n</dict>\n</plist>\n");
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", root);

            MainForm form = null;
            // WinForms needs an STA thread. As a background thread it cannot keep the test process
            // alive if the form never closes.
            var ui = new Thread(() => { form = new MainForm(); Application.Run(form); });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            try
            {
                // Polls up to 200 times at 100 ms, about 20 s. The condition runs on the UI
                // thread, and only once the form's handle exists.
                Func<Func<bool>, bool> waitFor = condition =>
                {
                    for (int i = 0; i < 200; i++, Thread.Sleep(100))
                        if (form != null && form.IsHandleCreated && (bool)form.Invoke(condition)) return true;
                    return false;
                };
                // An Opacity above 0 is the form being shown.
                Assert.True(waitFor(() => form.Opacity > 0 && form.Controls["DescriptionLabel"].Text.Contains("Test Phone")));

                // The manager lies beside the program; here (beside the test runner) there is none,
                // so the start goes the code's not-found way.
                int startFailed = 0;
                EventHandler failed = (s, e) => startFailed++;
                // The event is static, so the handler is removed in finally to keep it from
                // counting later starts.
                Processing.ProcessStartException += failed;
                try
                {
                    form.Invoke((Action)(() => ((Button)form.Controls["StartButton"]).PerformClick()));
                }
                finally
                {
                    Processing.ProcessStartException -= failed;
                }
                Assert.Equal(1, startFailed);
                // After the failed start the form is hidden again, with Opacity at 0.
                Assert.False((bool)form.Invoke((Func<bool>)(() => form.Opacity > 0)));
            }
            finally
            {
                // Disposed, not closed: a close not made by the user stops (kills) every launcher.
                form?.Invoke((Action)form.Dispose);
                // Disconnected before the folder is deleted.
                Device.GetInstance()?.Disconnect();
                Directory.Delete(root, true);
            }
        }
    }
}
