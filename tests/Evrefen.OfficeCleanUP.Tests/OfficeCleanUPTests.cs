using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Evrefen.OfficeCleanUP.Forms;
using Microsoft.Win32;
using Xunit;

namespace Evrefen.OfficeCleanUP.Tests
{
    /// <summary>
    /// Seeds an Office 2010 (14.0) with Word and Outlook (install keys in HKLM pointing at a temp
    /// folder with the program files), points the application data folder at the fixture and opens
    /// FormMain behind the component licence. Keys and folder are removed afterwards.
    /// </summary>
    public class FormMainFixture : IDisposable
    {
        public const string Office = @"Software\Microsoft\Office\14.0";
        public const string AddinKey = @"Software\Microsoft\Office\Word\Addins\Evrefen.OCU.Connect";
        public readonly string InstallPath;
        public readonly string AppData;
        public readonly FormMain Form;
        readonly string _oldAppData;

        public FormMainFixture()
        {
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            InstallPath = Path.Combine(Path.GetTempPath(), "evrefen-ocu-" + Guid.NewGuid().ToString("N"));
            AppData = Path.Combine(InstallPath, "appdata");
            Directory.CreateDirectory(AppData);
            _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            string programFile = typeof(FormMainFixture).Assembly.Location;
            File.Copy(programFile, Path.Combine(InstallPath, "WINWORD.EXE"));
            File.Copy(programFile, Path.Combine(InstallPath, "OUTLOOK.EXE"));
            foreach (string app in new[] { "Word", "Outlook" })
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Office + @"\" + app + @"\InstallRoot"))
                {
                    key.SetValue("Path", InstallPath + Path.DirectorySeparatorChar);
                }
            }

            Form = new FormMain();
            Form.Frame.UserSettings.ShowRepairSuccess = false;
            Form.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Runs a FormMain handler (the ribbon buttons stay disabled while the product is unlicensed).
        /// </summary>
        public void Click(string handler)
        {
            typeof(FormMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { null, EventArgs.Empty });
            Application.DoEvents();
        }

        public T Page<T>(string property) where T : Control
        {
            return (T)typeof(FormMain).GetProperty(property, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public void Dispose()
        {
            Form.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            Registry.LocalMachine.DeleteSubKeyTree(Office, false);
            Registry.CurrentUser.DeleteSubKeyTree(Office, false);
            Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
            Directory.Delete(InstallPath, true);
        }
    }

    public class OfficeCleanUPTests : IClassFixture<FormMainFixture>
    {
        readonly FormMainFixture _fixture;

        public OfficeCleanUPTests(FormMainFixture fixture)
        {
            _fixture = fixture;
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>A click as the user makes it: the control's own Click (a check box toggles).</summary>
        static void UserClick(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        static void Select(TabControl tabs, TabPage page)
        {
            tabs.SelectedTab = page;
            Application.DoEvents();
        }

        /// <summary>Answers the next message box with the button of the given text.</summary>
        static void Answer(string buttonText)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    Button button = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == buttonText);
                    if (form.Modal && button != null)
                    {
                        timer.Stop();
                        button.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
        }

        [Fact]
        public void LicenceStaysInForceOnTheMainForm()
        {
            Assert.False(Field<Control>(_fixture.Form, "rbbWord").Enabled);
            Assert.Contains(Field<Panel>(_fixture.Form, "pnlClient").Controls.Cast<Control>(), c => c is Controls.LicenseControl);
        }

        [Fact]
        public void WordFactoryResetDeletesTheWordSettings()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FormMainFixture.Office + @"\Word\Options"))
            {
                key.SetValue("AutoSpell", 0);
            }
            _fixture.Click("rbbWord_Click");
            Controls.WordControl word = _fixture.Page<Controls.WordControl>("WordControl");
            UserClick(Field<CheckBox>(word, "ckbRepairFactory"));
            Button quickRepair = Field<Button>(word, "btnQuickRepair");
            Assert.True(quickRepair.Enabled);

            Answer("Yes");
            UserClick(quickRepair);

            Assert.Null(Registry.CurrentUser.OpenSubKey(FormMainFixture.Office + @"\Word\Options"));
        }

        [Fact]
        public void MacroSecurityLevelIsSetFromTheSecurityTab()
        {
            _fixture.Click("rbbWord_Click");
            Controls.WordControl word = _fixture.Page<Controls.WordControl>("WordControl");
            Select(Field<TabControl>(word, "tabControl1"), Field<TabPage>(word, "tabSecurity"));
            UserClick(Field<RadioButton>(word, "rdoLow"));

            Assert.Equal(1, Registry.CurrentUser.OpenSubKey(FormMainFixture.Office + @"\Word\Security").GetValue("VBAWarnings"));
        }

        [Fact]
        public void AddinIsDisabledFromTheAddinsTab()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FormMainFixture.AddinKey))
            {
                key.SetValue("FriendlyName", "Evrefen test add-in");
                key.SetValue("LoadBehavior", 3);
            }
            _fixture.Click("rbbWord_Click");
            Controls.WordControl word = _fixture.Page<Controls.WordControl>("WordControl");
            Select(Field<TabControl>(word, "tabControl1"), Field<TabPage>(word, "tabAddins"));
            ListView addins = Field<ListView>(word, "lvwAddins");
            addins.Items.Cast<ListViewItem>().Single(i => i.Text == "Evrefen test add-in").Selected = true;
            Application.DoEvents();
            ComboBox loadBehavior = Field<ComboBox>(word, "cboLoadBehavior");
            loadBehavior.SelectedItem = LoadBehavior.Find(Evrefen.Office.Data.AddinLoadType.Disconnected);
            UserClick(Field<Button>(word, "btnAddinChange"));

            Assert.Equal(0, Registry.CurrentUser.OpenSubKey(FormMainFixture.AddinKey).GetValue("LoadBehavior"));
        }

        [Fact]
        public void SignatureIsDeletedWithTheRibbonRemoveButton()
        {
            string folder = Path.Combine(Path.Combine(_fixture.AppData, "Microsoft"), "Signatures");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Office.rtf"), @"{\rtf1 Regards}");
            File.WriteAllText(Path.Combine(folder, "Office.txt"), "Regards");
            _fixture.Click("rbbOutlook_Click");
            Controls.OutlookControl outlook = _fixture.Page<Controls.OutlookControl>("OutlookControl");
            Select(Field<TabControl>(outlook, "tabControl1"), Field<TabPage>(outlook, "tabSignatures"));
            Field<ListView>(outlook, "lvwSignatures").Items.Cast<ListViewItem>().Single(i => i.Text == "Office").Selected = true;
            Application.DoEvents();

            _fixture.Click("rbbOutlookRemove_Click");

            Assert.False(File.Exists(Path.Combine(folder, "Office.rtf")));
            Assert.False(File.Exists(Path.Combine(folder, "Office.txt")));
        }
    }
}
