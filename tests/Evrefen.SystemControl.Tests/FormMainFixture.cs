using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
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

        public const string OfficeKey = @"Software\Microsoft\Office\14.0";

        private const string HiveListKey = @"SYSTEM\CurrentControlSet\Control\hivelist";

        /// <summary>The per-user config folder of this run (data path, Firefox profile).</summary>
        public static readonly string ConfigHome = Path.Combine(Path.GetTempPath(), "EvrefenSC" + Guid.NewGuid().ToString("N"));

        public static string FirefoxProfile
        {
            get { return Path.Combine(ConfigHome, "Mozilla", "Firefox", "test.default"); }
        }

        public FormMainFixture()
        {
            LicenseManager.CurrentContext = new System.ComponentModel.Design.DesigntimeLicenseContext();
            // Tests only: every product in the Office library's licence list (its lic.xml ships without products).
            var products = Enum.GetNames(typeof(Evrefen.Office.OfficeProducts)).Select(name => name.ToLower()).ToList();
            products.Sort();
            typeof(Evrefen.Office.OfficeVersionReader).GetField("_licenses", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, products);
            // Mono takes ApplicationData from XDG_CONFIG_HOME: program data and the Firefox profile go to a temp folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);
            Directory.CreateDirectory(FirefoxProfile);
            File.WriteAllText(Path.Combine(ConfigHome, "Mozilla", "Firefox", "profiles.ini"), "[Profile0]\nName=default\nIsRelative=1\nPath=test.default\n");
            File.WriteAllText(Path.Combine(FirefoxProfile, "prefs.js"), "user_pref(\"browser.tabs.warnOnClose\", true);\n");
            // Office 2010 with Word and Outlook: install keys point at a folder holding this test assembly
            // (version 14.0.4760.1000) as WINWORD.EXE and OUTLOOK.EXE.
            string office = Path.Combine(ConfigHome, "Office14");
            Directory.CreateDirectory(office);
            foreach (var app in new[] { "Word", "Outlook" })
            {
                File.Copy(typeof(FormMainFixture).Assembly.Location, Path.Combine(office, app == "Word" ? "WINWORD.EXE" : "OUTLOOK.EXE"));
                using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(OfficeKey + @"\" + app + @"\InstallRoot"))
                    key.SetValue("Path", office + Path.DirectorySeparatorChar);
            }
            // The Office page works on the common Office settings, installed in the same folder.
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(OfficeKey + @"\Common\InstallRoot"))
                key.SetValue("Path", office + Path.DirectorySeparatorChar);
            // The hive list names one hive (a file of this run) for the registry defrag page.
            using (var hiveList = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(HiveListKey))
                hiveList.SetValue(@"\REGISTRY\MACHINE\EVREFENTEST", typeof(FormMainFixture).Assembly.Location);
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

        public Frame Frame
        {
            get { return (Frame)Get(Form, "Frame"); }
        }

        public void Click(string handler)
        {
            Call(Form, handler);
        }

        /// <summary>Calls an event handler of the control (sender, EventArgs) as its button would, or a method without parameters.</summary>
        public static void Call(object target, string handler, object sender = null, EventArgs e = null)
        {
            var method = target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { sender, e ?? EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>Runs the action; the first modal window it opens is read (caption, texts) and closed, answered, or used.</summary>
        public static string CloseDialog(Action action, DialogResult answer = DialogResult.None, Action<Form> inDialog = null)
        {
            string text = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                timer.Stop();
                if (inDialog != null)
                {
                    inDialog(dialog);
                    return;
                }
                if (answer != DialogResult.None)
                {
                    dialog.DialogResult = answer;
                    return;
                }
                var message = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                text = string.Join("|", new[] { dialog.Text, message == null ? null : (string)message.GetValue(dialog) }
                    .Concat(Texts(dialog)));
                dialog.Close();
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return text;
        }

        public Control ClientControl
        {
            get { return ((Panel)Get(Form, "pnlClient")).Controls[0]; }
        }

        private static System.Collections.Generic.IEnumerable<string> Texts(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c.Text }.Concat(Texts(c)));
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
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(HiveListKey, false);
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(OfficeKey, false);
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(OfficeKey, false);
            Directory.Delete(ConfigHome, true);
        }
    }

    [CollectionDefinition("FormMain")]
    public class FormMainCollection : ICollectionFixture<FormMainFixture>
    {
    }
}
