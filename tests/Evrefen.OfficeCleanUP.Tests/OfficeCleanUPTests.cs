using System;
using System.Collections.Generic;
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
    /// Seeds an Office 2010 (14.0) with its common part, Word and Outlook (install keys in HKLM pointing at a temp
    /// folder with the program files), points the application data folder at the fixture and opens
    /// FormMain behind the component licence. Keys and folder are removed afterwards.
    /// </summary>
    public class FormMainFixture : IDisposable
    {
        public const string Office = @"Software\Microsoft\Office\14.0";
        /// <summary>
        /// This key lies outside the 14.0 tree, so Dispose deletes it separately.
        /// </summary>
        public const string AddinKey = @"Software\Microsoft\Office\Word\Addins\Evrefen.OCU.Connect";
        /// <summary>
        /// The profile path must match the one the application reads, which depends on whether the
        /// system is NT.
        /// </summary>
        public static readonly string Profile = (Evrefen.Common.Windows.IsNTOS
            ? @"Software\Microsoft\Windows NT\CurrentVersion" : @"Software\Microsoft") + @"\Windows Messaging Subsystem\Profiles\Evrefen";
        public const string Journaling = @"Software\Microsoft\Shared Tools\Outlook\Journaling\Microsoft Word";
        public readonly string InstallPath;
        public readonly string PstFile;
        public readonly string AppData;
        public readonly FormMain Form;
        readonly string _oldAppData;

        public FormMainFixture()
        {
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            // Tests only: every product in the Office library's licence list (its lic.xml ships without products).
            List<string> products = Enum.GetNames(typeof(Evrefen.Office.OfficeProducts)).Select(name => name.ToLower()).ToList();
            // As in the Office tests, the static licence list is replaced for the whole process.
            products.Sort();
            typeof(Evrefen.Office.OfficeVersionReader).GetField("_licenses", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, products);
            // The defaults cover threads started later, and the current thread is set as well.
            // Button texts ("Yes", "Finish"), trace messages and list titles are matched in
            // English.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            InstallPath = Path.Combine(Path.GetTempPath(), "evrefen-ocu-" + Guid.NewGuid().ToString("N"));
            AppData = Path.Combine(InstallPath, "appdata");
            Directory.CreateDirectory(AppData);
            // Under Mono, the application data folder comes from XDG_CONFIG_HOME. Settings and
            // signatures therefore land in the fixture folder, and the old value is restored in
            // Dispose.
            _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            string programFile = typeof(FormMainFixture).Assembly.Location;
            File.Copy(programFile, Path.Combine(InstallPath, "WINWORD.EXE"));
            File.Copy(programFile, Path.Combine(InstallPath, "OUTLOOK.EXE"));
            // The Common part is seeded too, so that the Office page and the wizard find it
            // installed.
            foreach (string app in new[] { "Common", "Word", "Outlook" })
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Office + @"\" + app + @"\InstallRoot"))
                {
                    key.SetValue("Path", InstallPath + Path.DirectorySeparatorChar);
                }
            }

            PstFile = Path.Combine(InstallPath, "outlook.pst");
            File.WriteAllText(PstFile, "mailbox");
            // This mail account (Account Name and Email) is what the backup test expects to see
            // listed and restored.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Profile + @"\9375CFF0413111d3B88A00104B2A6676\00000001"))
            {
                key.SetValue("Account Name", "Evrefen mail");
                key.SetValue("Email", "user@example.invalid");
            }
            // This data file entry points at PstFile. The PST tab lists it as "Evrefen data".
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Profile + @"\0a0d020000000000c000000000000046"))
            {
                key.SetValue("001f6700", PstFile);
                key.SetValue("001f3001", "Evrefen data");
            }

            Form = new FormMain();
            // With the success messages off, no extra message box appears after a repair, export
            // or import. The dialog steps handed to Answer and OnDialogs count only the expected
            // boxes.
            Form.Frame.UserSettings.ShowRepairSuccess = false;
            Form.Frame.UserSettings.ShowExportSuccess = false;
            Form.Frame.UserSettings.ShowImportSuccess = false;
            // The form is shown and messages are pumped, so its handles exist and its load
            // handlers have run before any test.
            Form.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Runs a FormMain handler (the ribbon buttons stay disabled while the product is unlicensed).
        /// </summary>
        public void Click(string handler)
        {
            // The handler is called with a null sender. An exception it throws arrives wrapped in
            // a TargetInvocationException.
            typeof(FormMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { null, EventArgs.Empty });
            Application.DoEvents();
        }

        public T Page<T>(string property) where T : Control
        {
            return (T)typeof(FormMain).GetProperty(property, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public void Dispose()
        {
            // The form is disposed first, so it releases files and keys before the folder and keys
            // are deleted.
            Form.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            Registry.LocalMachine.DeleteSubKeyTree(Office, false);
            Registry.CurrentUser.DeleteSubKeyTree(Office, false);
            Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
            Registry.CurrentUser.DeleteSubKeyTree(Profile, false);
            Registry.CurrentUser.DeleteSubKeyTree(Journaling, false);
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
            // Only fields of the control's own type are looked up. A private field declared on a
            // base type is not found.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>A click as the user makes it: the control's own Click (a check box toggles).</summary>
        static void UserClick(Control control)
        {
            // Enabled is not checked on this path, so tests assert it themselves where it matters.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        static void Select(TabControl tabs, TabPage page)
        {
            // Pumping messages lets the tab's selection handlers fill their lists before the test
            // reads them.
            tabs.SelectedTab = page;
            Application.DoEvents();
        }

        static IEnumerable<Control> All(Control control)
        {
            // The walk is depth-first, each parent before its children. Dialog texts are joined in
            // that order.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>Handles the next modal dialogs in turn, one step each; returns their texts.</summary>
        static List<string> OnDialogs(params Action<Form>[] steps)
        {
            var texts = new List<string>();
            var seen = new HashSet<Form>();
            // Set this up before the click that opens the dialog. The click blocks until the
            // dialog closes, and the timer ticks inside the dialog's modal message loop.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // A form that is created but not yet visible is skipped until a later tick. The
                // seen set keeps a closing dialog from being handled twice.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !seen.Contains(f));
                if (form == null)
                {
                    return;
                }
                seen.Add(form);
                texts.Add(string.Join(" ", All(form).Select(c => c.Text)));
                // The timer stops before the last step runs, because a step may block in a nested
                // loop. While steps remain, it keeps ticking there and takes the next dialog.
                if (texts.Count == steps.Length)
                {
                    timer.Stop();
                }
                // texts.Count was just raised, so the first dialog runs step 0.
                steps[texts.Count - 1](form);
            };
            timer.Start();
            return texts;
        }

        static Action<Form> Press(string text)
        {
            // The mnemonic marker is dropped, so "&Yes" matches "Yes". First throws when no button
            // has that text.
            return form => All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>Answers the next message boxes with the buttons of the given texts.</summary>
        static List<string> Answer(params string[] buttonTexts)
        {
            return OnDialogs(buttonTexts.Select(Press).ToArray());
        }

        /// <summary>Chooses a path in the open file or folder dialog.</summary>
        static Action<Form> Choose(CommonDialog dialog, string path)
        {
            return form =>
            {
                // The folder dialog takes the path on the dialog object and is closed with its OK
                // button.
                var folders = dialog as FolderBrowserDialog;
                if (folders != null)
                {
                    folders.SelectedPath = path;
                    Press("OK")(form);
                    return;
                }
                ((Control)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
            };
        }

        /// <summary>Selects the list row with the given text, as a user click does.</summary>
        static void SelectRow(ListView list, string text)
        {
            // Selecting the item raises the list's selection events, as a user click would.
            list.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;
            Application.DoEvents();
        }

        static object Value(string subKey, string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey))
            {
                // This gives null when the key is missing. DWORD values come back as boxed ints
                // and REG_SZ values as strings, so the assertions compare against ints or strings
                // to match.
                return key == null ? null : key.GetValue(name);
            }
        }

        T Page<T>(string product, string tab) where T : Control
        {
            _fixture.Click("rbb" + product + "_Click");
            T control = _fixture.Page<T>(product + "Control");
            TabControl tabs = Field<TabControl>(control, "tabControl1");
            TabPage page = Field<TabPage>(control, tab);
            // Another tab is selected first, so the selection change fires even if an earlier test
            // on the shared form left the wanted tab open.
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(t => t != page);
            Select(tabs, page);
            return control;
        }

        [Fact]
        public void LicenceStaysInForceOnTheMainForm()
        {
            // In the design-time context the product counts as unlicensed. The ribbon stays
            // disabled and the licence page is shown, which is why tests call the handlers
            // directly.
            Assert.False(Field<Control>(_fixture.Form, "rbbWord").Enabled);
            Assert.Contains(Field<Panel>(_fixture.Form, "pnlClient").Controls.Cast<Control>(), c => c is Controls.LicenseControl);
        }

        [Fact]
        public void WordFactoryResetDeletesTheWordSettings()
        {
            // Seeding the Options key gives the factory reset something to delete.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FormMainFixture.Office + @"\Word\Options"))
            {
                key.SetValue("AutoSpell", 0);
            }
            _fixture.Click("rbbWord_Click");
            Controls.WordControl word = _fixture.Page<Controls.WordControl>("WordControl");
            UserClick(Field<CheckBox>(word, "ckbRepairFactory"));
            Button quickRepair = Field<Button>(word, "btnQuickRepair");
            // The factory box must enable quick repair, because UserClick would fire even on a
            // disabled button.
            Assert.True(quickRepair.Enabled);

            // The answer is queued before the click, because the click blocks on the confirmation
            // box.
            Answer("Yes");
            UserClick(quickRepair);

            Assert.Null(Registry.CurrentUser.OpenSubKey(FormMainFixture.Office + @"\Word\Options"));
        }

        [Fact]
        public void MacroSecurityLevelIsSetFromTheSecurityTab()
        {
            Controls.WordControl word = Page<Controls.WordControl>("Word", "tabSecurity");
            UserClick(Field<RadioButton>(word, "rdoLow"));

            // The low macro security level is stored as VBAWarnings 1.
            Assert.Equal(1, Registry.CurrentUser.OpenSubKey(FormMainFixture.Office + @"\Word\Security").GetValue("VBAWarnings"));
        }

        [Fact]
        public void AddinIsDisabledAndRemovedFromTheAddinsTab()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FormMainFixture.AddinKey))
            {
                key.SetValue("FriendlyName", "Evrefen test add-in");
                key.SetValue("LoadBehavior", 3);
            }
            Controls.WordControl word = Page<Controls.WordControl>("Word", "tabAddins");
            ListView addins = Field<ListView>(word, "lvwAddins");
            // Every load behaviour must carry a display name in the current culture.
            Assert.DoesNotContain(Field<ComboBox>(word, "cboLoadBehavior").Items.Cast<LoadBehavior>(), b => string.IsNullOrEmpty(b.Name));
            SelectRow(addins, "Evrefen test add-in");
            Field<ComboBox>(word, "cboLoadBehavior").SelectedItem = LoadBehavior.Find(Evrefen.Office.Data.AddinLoadType.Disconnected);
            UserClick(Field<Button>(word, "btnAddinChange"));
            // Disconnected is stored as LoadBehavior 0.
            Assert.Equal(0, Value(FormMainFixture.AddinKey, "LoadBehavior"));

            // The remove menu item acts on the selected row, so the row is selected again.
            SelectRow(addins, "Evrefen test add-in");
            Field<ToolStripMenuItem>(word, "mnuAddinsRemove").PerformClick();
            Assert.Null(Registry.CurrentUser.OpenSubKey(FormMainFixture.AddinKey));
            Assert.DoesNotContain(addins.Items.Cast<ListViewItem>(), i => i.Text == "Evrefen test add-in");
        }

        [Fact]
        public void DisabledItemIsListedAndReEnabled()
        {
            string disabled = FormMainFixture.Office + @"\Word\Resiliency\DisabledItems";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(disabled))
            {
                // The item's data is the path as UTF-16 bytes. The list shows the value name.
                key.SetValue("5a1b2c", System.Text.Encoding.Unicode.GetBytes(@"c:\addins\evrefen.dll"), RegistryValueKind.Binary);
            }
            Controls.WordControl word = Page<Controls.WordControl>("Word", "tabRepair");
            Field<ToolStripMenuItem>(word, "mnuRefreshDisabledItems").PerformClick();
            Assert.Contains(Field<ListView>(word, "lvwDisabledItems").Items.Cast<ListViewItem>(), i => i.Text == "5a1b2c");
            // After a refresh, the correction box starts ticked, so Correct deletes the listed
            // items.
            Assert.True(Field<CheckBox>(word, "ckbCorrectDisabledElements").Checked);

            UserClick(Field<Button>(word, "btnCorrect"));

            Assert.Null(Value(disabled, "5a1b2c"));
            Assert.Empty(Field<ListView>(word, "lvwDisabledItems").Items);
        }

        [Fact]
        public void TrustSettingsAreWrittenFromTheSecurityTab()
        {
            string security = FormMainFixture.Office + @"\Word\Security";
            Controls.WordControl word = Page<Controls.WordControl>("Word", "tabSecurity");
            foreach (string box in new[] { "ckbTrustVBProjects", "ckbRequireAddSign", "ckbDisableAllAddins" })
            {
                // Unticking first makes the click always tick the box, whatever an earlier test
                // left on the shared form.
                Field<CheckBox>(word, box).Checked = false;
                UserClick(Field<CheckBox>(word, box));
            }
            // Ticked and then clicked, the trust box ends unticked. That is stored inverted as
            // DontTrustInstalledFiles 1.
            Field<CheckBox>(word, "ckbTrustAddins").Checked = true;
            UserClick(Field<CheckBox>(word, "ckbTrustAddins"));

            Assert.Equal(1, Value(security, "AccessVBOM"));
            Assert.Equal(1, Value(security, "RequireAddinSig"));
            Assert.Equal(1, Value(security, "DisableAllAddins"));
            Assert.Equal(1, Value(security, "DontTrustInstalledFiles"));
        }

        [Fact]
        public void StandardFolderIsChangedAndRemoved()
        {
            string options = FormMainFixture.Office + @"\Word\Options";
            Controls.WordControl word = Page<Controls.WordControl>("Word", "tabFolder");
            ListView folders = Field<ListView>(word, "lvwDefaultFolders");
            // The row is found by its registry value name, because its title text depends on the
            // culture.
            string title = folders.Items.Cast<ListViewItem>().First(i => ((Evrefen.Office.Data.Folder)i.Tag).ValueName == "DOC-PATH").Text;
            SelectRow(folders, title);
            Field<TextBox>(word, "txtFolderPath").Text = _fixture.InstallPath;
            UserClick(Field<Button>(word, "btnFolderApply"));
            Assert.Equal(_fixture.InstallPath, Value(options, "DOC-PATH"));
            Assert.Contains(folders.Items.Cast<ListViewItem>(), i => i.Text == title && i.SubItems[1].Text == _fixture.InstallPath);

            SelectRow(folders, title);
            Field<ToolStripMenuItem>(word, "mnuFolderRemove").PerformClick();
            // Removing a standard folder writes an empty string instead of deleting the value.
            Assert.Equal("", Value(options, "DOC-PATH"));
        }

        [Fact]
        public void RepairWithInstallerEndsAtInstallerNotFound()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FormMainFixture.Office + @"\Word\Options"))
            {
                key.SetValue("AutoSpell", 0);
            }
            Controls.WordControl word = Page<Controls.WordControl>("Word", "tabRepair");
            Button installer = Field<Button>(word, "btnRepairWithInstaller");
            Assert.True(installer.Visible);
            var log = new StringWriter();
            var listener = new System.Diagnostics.TextWriterTraceListener(log);
            // The trace listener captures the message the installer repair writes when it gives
            // up.
            System.Diagnostics.Trace.Listeners.Add(listener);

            Answer("Yes");
            UserClick(installer);

            System.Diagnostics.Trace.Listeners.Remove(listener);
            Assert.Contains("Word 2010 is not installed", log.ToString());
            // The repair stops before touching settings, so AutoSpell keeps its seeded 0.
            Assert.Equal(0, Value(FormMainFixture.Office + @"\Word\Options", "AutoSpell"));
        }

        static void WaitFor(Func<bool> condition)
        {
            // This waits up to 400 × 50 ms = 20 s, pumping messages so results from other threads
            // reach the controls. The final assertion reports a timeout.
            for (int i = 0; i < 400 && !condition(); i++)
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }
            Assert.True(condition());
        }

        /// <summary>The update page asks the stand-in server (the setting points at 127.0.0.1:8731), which answers from a file.</summary>
        [Fact]
        public void UpdatePageShowsTheVersionOfTheServersAnswer()
        {
            string answer = Path.Combine(_fixture.InstallPath, "update.xml");
            File.WriteAllText(answer, "<OnlineVersion><Major>99</Major><Minor>0</Minor><Revision>0</Revision><Build>0</Build></OnlineVersion><Name>OfficeCleanUP</Name><DownloadUrl>http://127.0.0.1:8731/setup.exe</DownloadUrl>");
            string server = Path.Combine(Path.GetDirectoryName(typeof(FormMainFixture).Assembly.Location), "EvrefenUpdateServer.exe");
            var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono", string.Format("\"{0}\" http://127.0.0.1:8731/ \"{1}\"", server, answer)) { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // The server's first line of output signals that it is listening, so the request
                // waits until then.
                process.StandardOutput.ReadLine();
                _fixture.Click("rbiUpdate_Click");
                Controls.UpdateControl update = _fixture.Page<Controls.UpdateControl>("UpdateControl");
                Label result = Field<Label>(update, "lblResult");
                UserClick(Field<Control>(update, "btnLookForUpdates"));
                WaitFor(() => result.Text != "");
                Assert.Contains("99.0.0.0", result.Text);
            }
            finally
            {
                // The server is killed even when an assertion fails, so the port is free for the
                // next run.
                process.Kill();
            }
        }

        [Fact]
        public void WizardRepairsAllInstalledOfficeApplications()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FormMainFixture.Office + @"\Word\Options"))
            {
                key.SetValue("AutoSpell", 0);
            }
            _fixture.Click("rbbWizard_Click");
            Controls.WizardControl wizard = _fixture.Page<Controls.WizardControl>("WizardControl");
            CheckBox all = Field<CheckBox>(wizard, "ckbAllInstalledOfficeApplications");
            // The wizard finds installed applications on a timer, so the Enabled states are read
            // only after that timer stops.
            WaitFor(() => !Field<System.Windows.Forms.Timer>(wizard, "tmrLoading").Enabled);
            Assert.True(all.Enabled);
            // Excel has no install key, so its box stays disabled.
            Assert.False(Field<CheckBox>(wizard, "ckbExcel").Enabled);

            UserClick(all);
            // The "all installed" box ticks exactly the boxes of the installed applications.
            Assert.True(Field<CheckBox>(wizard, "ckbWord").Checked && Field<CheckBox>(wizard, "ckbOutlook").Checked);
            UserClick(Field<Button>(wizard, "btnStartWizard"));

            Assert.Null(Registry.CurrentUser.OpenSubKey(FormMainFixture.Office + @"\Word\Options"));
            // After the run, the wizard clears its selection.
            Assert.False(all.Checked || Field<CheckBox>(wizard, "ckbWord").Checked);
        }

        [Fact]
        public void CommonActiveXOptionsAreWrittenFromTheOfficePage()
        {
            // Common\Security lies outside the 14.0 tree that Dispose removes, so it is deleted
            // here.
            const string security = @"Software\Microsoft\Office\Common\Security";
            Controls.OfficeControl office = Page<Controls.OfficeControl>("Office", "tabActiveX");
            Assert.DoesNotContain(Field<ComboBox>(office, "cboMenuAnimation").Items.Cast<NamedMenuAnimation>(), a => string.IsNullOrEmpty(a.Name));
            try
            {
                UserClick(Field<RadioButton>(office, "rdoPromptBeforeActivateUFIControls"));
                // "Prompt before activating" is stored as 4. With secured mode unticked, the value
                // becomes 3.
                Assert.Equal(4, Value(security, "UFIControls"));
                Assert.True(Field<CheckBox>(office, "ckbSecuredMode").Checked);
                UserClick(Field<CheckBox>(office, "ckbSecuredMode"));
                Assert.Equal(3, Value(security, "UFIControls"));
                UserClick(Field<RadioButton>(office, "rdoDisableAllControlsWithoutNotice"));
                Assert.Equal(1, Value(security, "DisableAllActiveX"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(security, false);
            }
        }

        [Fact]
        public void LanguageChangeKeepsTheChosenMenuAnimation()
        {
            Controls.OfficeControl office = Page<Controls.OfficeControl>("Office", "tabRepair");
            Field<ComboBox>(office, "cboMenuAnimation").SelectedItem = NamedMenuAnimation.Find(Evrefen.Office.Data.MenuAnimation.Slide);
            // Slide is stored as Animation 3.
            Assert.Equal(3, Value(FormMainFixture.Office + @"\Common\Toolbars", "Animation"));
            Select(Field<TabControl>(office, "tabControl1"), Field<TabPage>(office, "tabFolder"));
            string language = _fixture.Form.Frame.UserSettings.Culture;
            try
            {
                // The culture change rebuilds the page texts, but the stored animation must stay
                // 3.
                _fixture.Form.Frame.SetCulture("de");
                Assert.Equal(3, Value(FormMainFixture.Office + @"\Common\Toolbars", "Animation"));
            }
            finally
            {
                // The culture, the stored setting and the thread cultures are restored, because
                // later tests on the shared form match English texts.
                _fixture.Form.Frame.SetCulture("en");
                _fixture.Form.Frame.UserSettings.Culture = language;
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            }
        }

        [Fact]
        public void DataFileIsListedExportedImportedAndDeleted()
        {
            Controls.OutlookControl outlook = Page<Controls.OutlookControl>("Outlook", "tabPSTFiles");
            ListView files = Field<ListView>(outlook, "lvwPSTFiles");
            string exportFolder = Directory.CreateDirectory(Path.Combine(_fixture.InstallPath, "export")).FullName;
            SelectRow(files, "Evrefen data");
            // The folder choice is queued before the export click, which opens the folder dialog
            // modally.
            OnDialogs(Choose(Field<FolderBrowserDialog>(outlook, "folderBrowserDialog1"), exportFolder));
            _fixture.Click("rbbOutlookExport_Click");
            Assert.Equal("mailbox", File.ReadAllText(Path.Combine(exportFolder, "outlook.pst")));

            File.WriteAllText(Path.Combine(exportFolder, "outlook.pst"), "restored mailbox");
            OnDialogs(Choose(Field<OpenFileDialog>(outlook, "openFileDialog1"), Path.Combine(exportFolder, "outlook.pst")));
            _fixture.Click("rbbOutlookImport_Click");
            Assert.Equal("restored mailbox", File.ReadAllText(_fixture.PstFile));

            SelectRow(files, "Evrefen data");
            Answer("Yes");
            _fixture.Click("rbbOutlookRemove_Click");
            Assert.False(File.Exists(_fixture.PstFile));
            // The data file is written again, because the mail backup test copies it.
            File.WriteAllText(_fixture.PstFile, "mailbox");
        }

        [Fact]
        public void PstRepairToolReportsNotFound()
        {
            _fixture.Click("rbbOutlook_Click");
            // The reflective call wraps the handler's FileNotFoundException. No SCANPST.EXE exists
            // in the install folder.
            var ex = Assert.Throws<TargetInvocationException>(() => _fixture.Click("mnuOpenPSTRepairTool_Click"));
            Assert.IsType<FileNotFoundException>(ex.InnerException);
            Assert.Contains("SCANPST.EXE", ex.InnerException.Message);
        }

        [Fact]
        public void AttachmentIsUnblockedAndBlockedAgain()
        {
            string security = FormMainFixture.Office + @"\Outlook\Security";
            Controls.OutlookControl outlook = Page<Controls.OutlookControl>("Outlook", "tabAttachments");
            SelectRow(Field<ListView>(outlook, "lvwAttachBlocked"), "exe");
            UserClick(Field<Button>(outlook, "btnAttachUnblockCurrent"));
            // Unblocking the "exe" row writes "exe" to Level1Remove. Blocking all deletes the
            // value again.
            Assert.Equal("exe", Value(security, "Level1Remove"));
            Assert.Contains(Field<ListView>(outlook, "lvwAttachUnblocked").Items.Cast<ListViewItem>(), i => i.Text == "exe");

            UserClick(Field<Button>(outlook, "btnAttachBlockAll"));
            Assert.Null(Value(security, "Level1Remove"));
        }

        [Fact]
        public void OutlookTrustBoxUntickedStopsTrustingInstalledAddins()
        {
            string security = FormMainFixture.Office + @"\Outlook\Security";
            Controls.OutlookControl outlook = Page<Controls.OutlookControl>("Outlook", "tabSecurity");
            Field<CheckBox>(outlook, "ckbTrustAddins").Checked = true;
            UserClick(Field<CheckBox>(outlook, "ckbTrustAddins"));

            Assert.Equal(1, Value(security, "DontTrustInstalledFiles"));
        }

        [Fact]
        public void JournalEntryIsSwitchedOn()
        {
            Controls.OutlookControl outlook = Page<Controls.OutlookControl>("Outlook", "tabJournal");
            // Checking the item raises the list's check event, which writes Enabled.
            Field<ListView>(outlook, "lvwJournals").Items.Cast<ListViewItem>().Single(i => i.Text == "Microsoft Word").Checked = true;
            Application.DoEvents();
            // ToString lets the check pass whether Enabled was stored as a number or as text.
            Assert.Equal("1", Value(FormMainFixture.Journaling, "Enabled").ToString());
        }

        [Fact]
        public void MailAccountIsBackedUpAndRestored()
        {
            string backupFolder = Directory.CreateDirectory(Path.Combine(_fixture.InstallPath, "backup")).FullName;
            // Only the test folder is left in the recent backup folders.
            _fixture.Form.Frame.UserSettings.OutlookBackupFolders.Clear();
            _fixture.Form.Frame.UserSettings.OutlookBackupFolders.Add(new RecentFolder(backupFolder));
            string listed = null;
            OnDialogs(form =>
            {
                listed = All(form).OfType<ListView>().Single().Items[0].Text;
                Press("Finish")(form);
            });
            _fixture.Click("StartButtonForm_OpenOutlookExport");
            Assert.Equal("Evrefen mail", listed);
            // The backup writes exactly one .ocb2 file plus a copy of the data file.
            Assert.Single(Directory.GetFiles(backupFolder, "*.ocb2"));
            Assert.True(File.Exists(Path.Combine(backupFolder, "outlook.pst")));

            string account = FormMainFixture.Profile + @"\9375CFF0413111d3B88A00104B2A6676\00000001";
            // With the account key deleted, only the import can bring its Email back.
            Registry.CurrentUser.DeleteSubKeyTree(account);
            OnDialogs(form =>
            {
                All(form).OfType<ListView>().Single().Items[0].Selected = true;
                Application.DoEvents();
                Press("Finish")(form);
            });
            _fixture.Click("StartButtonForm_OpenOutlookImport");
            Assert.Equal("user@example.invalid", Value(account, "Email"));
        }

        [Fact]
        public void SignatureIsDeletedWithTheRibbonRemoveButton()
        {
            // The AppData used here is the folder XDG_CONFIG_HOME points at.
            string folder = Path.Combine(Path.Combine(_fixture.AppData, "Microsoft"), "Signatures");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Office.rtf"), @"{\rtf1 Regards}");
            File.WriteAllText(Path.Combine(folder, "Office.txt"), "Regards");
            _fixture.Click("rbbOutlook_Click");
            Controls.OutlookControl outlook = _fixture.Page<Controls.OutlookControl>("OutlookControl");
            Select(Field<TabControl>(outlook, "tabControl1"), Field<TabPage>(outlook, "tabSignatures"));
            Field<ListView>(outlook, "lvwSignatures").Items.Cast<ListViewItem>().Single(i => i.Text == "Office").Selected = true;
            Application.DoEvents();

            // Removing the selected signature deletes both files that share its name.
            _fixture.Click("rbbOutlookRemove_Click");

            Assert.False(File.Exists(Path.Combine(folder, "Office.rtf")));
            Assert.False(File.Exists(Path.Combine(folder, "Office.txt")));
        }

        /// <summary>
        /// The options dialog of Evrefen.OfficeCleanUP.Common as the older Controller opened it (section "Main" of the settings file); the
        /// FormMain in the tree keeps these settings in its own Options menu and does not open it.
        /// </summary>
        [Fact]
        public void OptionsDialogSavesItsSettings()
        {
            // Settings and log are pointed at the fixture folder before the dialog is built.
            Evrefen.Common.Settings.Settings.Config(_fixture.AppData, "settings.xml");
            Evrefen.Common.Logging.LogManager.Config(new Evrefen.Common.Logging.LogConfig { LogPath = _fixture.AppData });
            using (var options = new Evrefen.OfficeCleanUP.Common.Forms.FormOptions("Main"))
            {
                // The dialog steps are queued before ShowDialog, because that call blocks until
                // the dialog closes.
                OnDialogs(form =>
                {
                    UserClick(Field<CheckBox>(form, "ckbBackupBeforeDelete"));
                    Field<Button>(form, "btnOK").PerformClick();
                });
                options.ShowDialog();
            }
            // The settings are read again after the dialog, as the Controller did.
            Evrefen.Common.Settings.Settings.Config(_fixture.AppData, "settings.xml");
            // The default passed is true, so reading false proves the dialog wrote the value.
            Assert.False((bool)Evrefen.Common.Settings.Settings.GetValue("Main", "BackupBeforeDel", true));
        }
    }
}
