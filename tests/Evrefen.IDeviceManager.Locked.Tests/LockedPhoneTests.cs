using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Evrefen.IDeviceManager.Controls;
using Evrefen.IDeviceManager.Forms;
using Xunit;

namespace Evrefen.IDeviceManager.Locked.Tests
{
    /// <summary>
    /// A phone locked with a passcode (its own process: the library keeps one device per process).
    /// </summary>
    public class LockedPhoneTests
    {
        [Fact]
        public void A_locked_phone_shows_the_passcode_notice()
        {
            var root = Path.Combine(Path.GetTempPath(), "idm-locked-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "System/Library/CoreServices"));
            File.WriteAllText(Path.Combine(root, "System/Library/CoreServices/SystemVersion.plist"),
                "<plist version=\"1.0\">\n<dict>\n\t<key>ProductVersion</key>\n\t<string>9.3.1</string>\n" +
                "\t<key>ProductType</key>\n\t<string>iPhone8,1</string>\n</dict>\n</plist>\n");
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", root);
            // Not reset afterwards; this process runs only this test.
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_LOCKED", "1");
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();

            MainForm form = null;
            var ui = new Thread(() =>
            {
                form = new MainForm();
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            // A private field read by reflection, so renaming ControlContainerPanel breaks the
            // test.
            var panel = typeof(MainForm).GetField("ControlContainerPanel", BindingFlags.Instance | BindingFlags.NonPublic);
            var shown = false;
            // Up to 300 tries at 100 ms, about 30 s.
            for (int i = 0; i < 300 && !shown; i++)
            {
                Thread.Sleep(100);
                shown = form != null && form.IsHandleCreated
                        && (bool)form.Invoke(new Func<bool>(() => ((Control)panel.GetValue(form)).Controls.OfType<DevicePasswordProtectedControl>().Any()));
            }
            // The form is closed and its thread joined before the folder is deleted. The assertion
            // comes after, so the folder is removed even when the notice never showed.
            form.Invoke(new Action(form.Close));
            ui.Join(TimeSpan.FromSeconds(10));
            Directory.Delete(root, true);
            Assert.True(shown);
        }
    }
}
