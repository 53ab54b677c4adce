using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Evrefen.SystemControl;
using Evrefen.SystemControl.Forms;
using Xunit;

namespace Evrefen.SystemControl.Tests
{
    /// <summary>
    /// Opens FormMain behind the component licence (design-time context, tests only). The user settings
    /// are written first as "not the first start", so no protection question blocks the run.
    /// </summary>
    public sealed class FormMainFixture : IDisposable
    {
        public FormMain Form { get; }

        /// <summary>The per-user config folder of this run (data path, Firefox profile).</summary>
        public static readonly string ConfigHome = Path.Combine(Path.GetTempPath(), "EvrefenSC" + Guid.NewGuid().ToString("N"));

        public static string FirefoxProfile
        {
            get { return Path.Combine(ConfigHome, "Mozilla", "Firefox", "test.default"); }
        }

        public FormMainFixture()
        {
            LicenseManager.CurrentContext = new System.ComponentModel.Design.DesigntimeLicenseContext();
            // Mono takes ApplicationData from XDG_CONFIG_HOME: program data and the Firefox profile go to a temp folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);
            Directory.CreateDirectory(FirefoxProfile);
            File.WriteAllText(Path.Combine(ConfigHome, "Mozilla", "Firefox", "profiles.ini"), "[Profile0]\nName=default\nIsRelative=1\nPath=test.default\n");
            File.WriteAllText(Path.Combine(FirefoxProfile, "prefs.js"), "user_pref(\"browser.tabs.warnOnClose\", true);\n");
            using (var probe = new Form())
            {
                var frame = new Frame(probe);
                new UserSettings { IsFirstStart = false }.Serialize(frame.DataPath + "UserSettings.xml");
            }
            Form = new FormMain();
            Form.Show();
            Application.DoEvents();
        }

        public static object Get(object target, string name)
        {
            var type = target.GetType();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            var property = type.GetProperty(name, flags);
            return property != null ? property.GetValue(target) : type.GetField(name, flags).GetValue(target);
        }

        public void Click(string handler)
        {
            typeof(FormMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Form, new object[] { null, EventArgs.Empty });
            Application.DoEvents();
        }

        public Control ClientControl
        {
            get { return ((Panel)Get(Form, "pnlClient")).Controls[0]; }
        }

        public static void Pump(Func<bool> done, int seconds = 60)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            Form.Dispose();
            Directory.Delete(ConfigHome, true);
        }
    }

    [CollectionDefinition("FormMain")]
    public class FormMainCollection : ICollectionFixture<FormMainFixture>
    {
    }
}
