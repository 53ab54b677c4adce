using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Data.SQLite;
using System.Threading;
using System.Windows.Forms;
using Evrefen.IPhoneExplorer;
using Evrefen.IPhoneExplorer.Forms;

namespace Evrefen.IPhoneExplorer.Tests
{
    /// <summary>
    /// A phone folder served by the stand-in library and the program started by its Program.Main on
    /// its own UI thread, connected to that phone behind the component licence.
    /// </summary>
    public class MainFormFixture : IDisposable
    {
        private readonly Thread _uiThread;

        public string Root { get; }
        public string LocalPath { get; }
        public MainForm Form { get; private set; }
        public string UpdateServerPrefix { get; }
        public string StartStatus { get; private set; }

        public MainFormFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "ipe-phone-" + Guid.NewGuid().ToString("N"));
            LocalPath = Root + "-pc";
            Directory.CreateDirectory(LocalPath);
            Directory.CreateDirectory(Path.Combine(Root, "System/Library/CoreServices"));
            File.WriteAllText(Path.Combine(Root, "System/Library/CoreServices/SystemVersion.plist"),
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<dict>\n" +
                "\t<key>ProductBuildVersion</key>\n\t<string>9B206</string>\n" +
                "\t<key>ProductName</key>\n\t<string>iPhone OS</string>\n" +
                "\t<key>ProductVersion</key>\n\t<string>5.1.1</string>\n" +
                "\t<key>DeviceName</key>\n\t<string>Test Phone</string>\n</dict>\n</plist>\n");
            Directory.CreateDirectory(Path.Combine(Root, "DCIM/100APPLE"));
            File.WriteAllBytes(Path.Combine(Root, "DCIM/100APPLE/IMG_0001.JPG"), new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            File.WriteAllText(Path.Combine(Root, "notes.txt"), "hello phone");
            Directory.CreateDirectory(Path.Combine(Root, "var/mobile/Media/Downloads"));
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", Root);

            // The update address (a setting of the program) points at a free port of this machine,
            // where the update test starts the stand-in update server.
            var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            port.Start();
            UpdateServerPrefix = "http://127.0.0.1:" + ((System.Net.IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            var settings = (System.Configuration.ApplicationSettingsBase)typeof(Frame).Assembly
                .GetType("Evrefen.IPhoneExplorer.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["Evrefen_IPhoneExplorer_EvrefenWebservice_Overview"] = UpdateServerPrefix + "OverviewV1.asmx";

            LicenseManager.CurrentContext = new DesigntimeLicenseContext();

            // The program's own start (Program.Main) on its UI thread.
            _uiThread = new Thread(() => typeof(Frame).Assembly.GetType("Evrefen.IPhoneExplorer.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));
            _uiThread.SetApartmentState(ApartmentState.STA);
            _uiThread.IsBackground = true;
            _uiThread.Start();
            for (int i = 0; i < 600 && !((Form = Application.OpenForms.OfType<MainForm>().FirstOrDefault())?.IsHandleCreated ?? false); i++)
                Thread.Sleep(100);
            // The window's status once the program reports the phone connected (the announced device).
            for (int i = 0; i < 600 && !(StartStatus = OnUi(() => string.Join("|", Form.Controls.OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>().Select(item => item.Text)))).StartsWith("Connected|iOS"); i++)
                Thread.Sleep(100);
        }

        public T OnUi<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        public void OnUi(Action action)
        {
            Form.Invoke(action);
        }

        /// <summary>
        /// Writes an SQLite database into the phone folder: the statements run in order, each
        /// taking its values (if any) as parameters @p0, @p1...
        /// </summary>
        public void CreateDatabase(string phonePath, params (string Sql, object[] Values)[] statements)
        {
            var file = Path.Combine(Root, phonePath.TrimStart('/'));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var connection = new SQLiteConnection("Data Source=" + file))
            {
                connection.Open();
                foreach (var statement in statements)
                {
                    using (var command = new SQLiteCommand(statement.Sql, connection))
                    {
                        for (int i = 0; statement.Values != null && i < statement.Values.Length; i++)
                            command.Parameters.AddWithValue("@p" + i, statement.Values[i]);
                        command.ExecuteNonQuery();
                    }
                }
            }
            SQLiteConnection.ClearAllPools();
        }

        public static (string, object[]) Sql(string sql, params object[] values) => (sql, values);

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

        /// <summary>Clicks a function button of the summary (PhotoButton, MusicButton...) as the user does.</summary>
        public Control Press(string button)
        {
            return OnUi(() =>
            {
                Call(Field<Control>(Form.FunctionSummaryControl, button), "OnClick", EventArgs.Empty);
                return Form.CurrentContent;
            });
        }

        /// <summary>Writes a file into the phone folder.</summary>
        public string PhoneFile(string phonePath, string text)
        {
            var file = Path.Combine(Root, phonePath.TrimStart('/'));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>Answers the next modal dialog the program opens, as the user would.</summary>
        public void AnswerNextDialog(Action<Form> answer)
        {
            OnUi(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, args) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open != Form && open.Modal && open.Visible)
                        {
                            timer.Stop();
                            answer(open);
                            return;
                        }
                    }
                };
                timer.Start();
            });
        }

        /// <summary>Answers a dialog with the result, typing the text into its first text box.</summary>
        public static void Answer(Form dialog, DialogResult result, string text = null)
        {
            if (text != null)
                FindAll<TextBox>(dialog).First().Text = text;
            dialog.DialogResult = result;
        }

        /// <summary>The text of a message box (Mono draws it; it is no control).</summary>
        public static string MessageText(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        }

        public static IEnumerable<T> FindAll<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T found)
                    yield return found;
                foreach (var inner in FindAll<T>(child))
                    yield return inner;
            }
        }

        /// <summary>Calls a (private) handler or method of a control as its menu or button would.</summary>
        public static object Call(object target, string name, params object[] args)
        {
            var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length &&
                            m.GetParameters().Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(ok => ok));
            return method.Invoke(target, args);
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
            Directory.Delete(LocalPath, true);
        }
    }
}
