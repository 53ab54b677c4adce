using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Evrefen.IDeviceManager;
using Evrefen.IDeviceManager.Forms;

namespace Evrefen.IDeviceManager.WinForms.Tests
{
    /// <summary>
    /// A phone folder served by the stand-in library and the program's MainForm, running on its
    /// own UI thread and connected to that phone behind the component licence.
    /// </summary>
    public class MainFormFixture : IDisposable
    {
        private readonly Thread _uiThread;

        [System.Runtime.InteropServices.DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        public string Root { get; }
        public MainForm Form { get; private set; }

        public MainFormFixture()
        {
            // Magick.NET's native part carries its own GLib, cairo and fontconfig. Mono opens it globally: opened
            // later, it meets libgdiplus' system GLib (abort); opened first, libgdiplus finds its cairo and
            // fontconfig (no fonts, crash). Opened here first, bound to itself and kept local, the two stay apart.
            dlopen(Path.Combine(Path.GetDirectoryName(typeof(MainFormFixture).Assembly.Location), "libMagick.Native-Q8-x64.dll.so"), 2 | 8); // RTLD_NOW | RTLD_DEEPBIND
            Root = Path.Combine(Path.GetTempPath(), "idm-phone-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "System/Library/CoreServices"));
            File.WriteAllText(Path.Combine(Root, "System/Library/CoreServices/SystemVersion.plist"),
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<dict>\n" +
                "\t<key>ProductBuildVersion</key>\n\t<string>13E238</string>\n" +
                "\t<key>ProductName</key>\n\t<string>iPhone OS</string>\n" +
                "\t<key>ProductVersion</key>\n\t<string>9.3.1</string>\n" +
                "\t<key>DeviceName</key>\n\t<string>Test Phone</string>\n" +
                "\t<key>ProductType</key>\n\t<string>iPhone8,1</string>\n</dict>\n</plist>\n");
            Directory.CreateDirectory(Path.Combine(Root, "DCIM/100APPLE"));
            File.WriteAllBytes(Path.Combine(Root, "DCIM/100APPLE/IMG_0001.JPG"), new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            // The phone counts as jailbroken: the whole folder is served, the media under var/mobile/Media.
            Directory.CreateDirectory(Path.Combine(Root, "var/mobile/Media/DCIM/100APPLE"));
            File.WriteAllBytes(Path.Combine(Root, "var/mobile/Media/DCIM/100APPLE/IMG_0002.JPG"), new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", Root);

            LicenseManager.CurrentContext = new DesigntimeLicenseContext();

            var shown = new ManualResetEvent(false);
            _uiThread = new Thread(() =>
            {
                Form = new MainForm();
                Form.Shown += (sender, args) => shown.Set();
                Application.Run(Form);
            });
            _uiThread.SetApartmentState(ApartmentState.STA);
            _uiThread.IsBackground = true;
            _uiThread.Start();
            shown.WaitOne(TimeSpan.FromSeconds(60));
            // The connection as the program reports it in its status bar.
            WaitFor(() => Field<ToolStripItem>(Form, "ConnectionStatusToolStrip").Text == "Connected");
        }

        /// <summary>The form's Frame (the program's device, settings and licence state).</summary>
        public Frame Frame
        {
            get { return (Frame)typeof(MainForm).GetProperty("Frame", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form); }
        }

        /// <summary>Clicks a MainForm ribbon button (its handler) and returns the page it shows.</summary>
        public T Open<T>(string button, string field)
        {
            return OnUi(() =>
            {
                Call(Form, button, Form, EventArgs.Empty);
                return Field<T>(Form, field);
            });
        }

        public T OnUi<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        /// <summary>Waits (off the UI thread) until the condition, read on the UI thread, holds.</summary>
        public bool WaitFor(Func<bool> condition, int seconds = 60)
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                if (OnUi(condition))
                    return true;
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>Calls a (private) handler of the form or a control as its button would.</summary>
        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>Runs the action on the UI thread and returns the text of the message box it opens (answered No, or the given answer).</summary>
        public string Dialog(Action action, DialogResult answer = DialogResult.No)
        {
            string text = null;
            var closed = new ManualResetEvent(false);
            OnUi(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, args) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Modal && f.Visible);
                    if (dialog == null)
                        return;
                    timer.Stop();
                    text = (string)dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog) ?? dialog.Text;
                    dialog.DialogResult = answer;
                    closed.Set();
                };
                timer.Start();
                action();
                return true;
            });
            closed.WaitOne(TimeSpan.FromSeconds(30));
            return text;
        }

        public static T Field<T>(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public void Dispose()
        {
            try
            {
                Form.Invoke(new Action(Form.Close));
                _uiThread.Join(TimeSpan.FromSeconds(10));
            }
            catch (Exception)
            {
            }
            Directory.Delete(Root, true);
        }
    }

    [Xunit.CollectionDefinition("MainForm")]
    public class MainFormCollection : Xunit.ICollectionFixture<MainFormFixture>
    {
    }
}
