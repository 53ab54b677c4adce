/*
 * Drives the SystemControl main window that the "FormMain" collection fixture shares: each test
 * calls handlers by name through reflection, then checks the control shown in the client panel, or
 * the registry and files the action changed. All tests share one FormMain, one Frame and the
 * static BackupBaseControl.CurrentProfile, so a test can't assume a page is fresh; several tests
 * run a page's startup tick or refresh again for that reason. Registry names carry GUIDs and are
 * removed at the end. The fixture's Pump and CloseDialog keep the message loop turning while a
 * test waits for an analysis or a modal dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Registry.Data;
using Evrefen.SystemControl.Controls;
using Microsoft.Win32;
using Xunit;

namespace Evrefen.SystemControl.Tests
{
    /// <summary>
    /// xUnit gives every test in this collection the same FormMainFixture instance and does not run
    /// those tests in parallel with each other.
    /// </summary>
    [Collection("FormMain")]
    public class FormMainTests
    {
        /// <summary>
        /// This is the real HKCU Run key, not a test root; the values added here have unique names
        /// and are deleted again.
        /// </summary>
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private readonly FormMainFixture _fixture;

        public FormMainTests(FormMainFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Each row pairs a handler with the control type it must put into pnlClient; ClientControl
        /// reads Controls[0], so the first child is the one checked.
        /// </summary>
        [Theory]
        [InlineData("rbbRegistryScan_Click", typeof(AnalyseControl))]
        [InlineData("rbbRegistryDefrag_Click", typeof(DefragControl))]
        [InlineData("rbbRegistryEditor_Click", typeof(RegistryEditControl))]
        [InlineData("rbbAutoStart_Click", typeof(AutostartControl))]
        [InlineData("WMIDefragButton_Click", typeof(DefragWMIControl))]
        [InlineData("rbbScheduler_Click", typeof(SchedulerControl))]
        [InlineData("rbiUpdate_Click", typeof(UpdateControl))]
        [InlineData("rbbOfficeWizard_Click", typeof(OfficeWizardControl))]
        [InlineData("rbbOffice_Click", typeof(OfficeControl))]
        [InlineData("rbbAccess_Click", typeof(AccessControl))]
        [InlineData("rbbExcel_Click", typeof(ExcelControl))]
        [InlineData("rbbPowerpoint_Click", typeof(PowerpointControl))]
        [InlineData("rbbWord_Click", typeof(WordControl))]
        [InlineData("rbbOutlook_Click", typeof(OutlookControl))]
        [InlineData("rbbOneNote_Click", typeof(OneNoteControl))]
        [InlineData("rbbFrontpage_Click", typeof(FrontpageControl))]
        [InlineData("rbbInfopath_Click", typeof(InfopathControl))]
        [InlineData("rbbProject_Click", typeof(ProjectControl))]
        [InlineData("rbbPublisher_Click", typeof(PublisherControl))]
        [InlineData("rbbVisio_Click", typeof(VisioControl))]
        [InlineData("rbbMemoryDefrag_Click", typeof(RAMDefragControl))]
        [InlineData("rbbWindowsTools_Click", typeof(WindowsToolsControl))]
        [InlineData("rbbHarddiskCleaning_Click", typeof(HDDAnalysisControl))]
        [InlineData("rbbAutomaticFolderClearing_Click", typeof(HDDAutoClearingControl))]
        [InlineData("rbbControlPanel_Click", typeof(ControlPanelControl))]
        [InlineData("rbbInternetExplorer_Click", typeof(IExplorerControl))]
        [InlineData("rbbFirefox_Click", typeof(FirefoxControl))]
        [InlineData("rbbBackup_Click", typeof(BackupMainControl))]
        [InlineData("ConvertToFullversionToolStripMenuItem_Click", typeof(LicenseControl))]
        public void RibbonFunctionShowsItsControl(string handler, Type controlType)
        {
            // The handler gets a null sender and EventArgs.Empty, and events are pumped
            // afterwards.
            _fixture.Click(handler);
            Assert.IsType(controlType, _fixture.ClientControl);
        }

        [Fact]
        public void RegistryAnalysisFindsBrokenRunEntryCleaningWritesRescueFileAndRescueRestoresIt()
        {
            // The GUID suffix keeps the value from clashing with real Run entries and lets the
            // test pick out its own finding.
            string name = "EvrefenTest" + Guid.NewGuid().ToString("N");
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RunKey))
            {
                // The program sits in a folder the test expects not to exist, so the entry is
                // broken.
                key.SetValue(name, @"C:\nonexistent\" + name + ".exe");
            }
            // The analysis control is read from the form's member, so the test does not need to
            // open the scan page first.
            var analyse = (AnalyseControl)FormMainFixture.Get(_fixture.Form, "AnalyseControl");
            bool finished = false;
            // The handler is attached before StartAnalysis so a finish at any point sets the flag.
            analyse.AnalysisFinish += (s, e) => finished = true;
            analyse.StartAnalysis();
            // Pump gives up after 60 seconds even if the analysis has not finished; the next
            // assert then fails.
            FormMainFixture.Pump(() => finished);
            Assert.True(finished);

            var found = new RegKeyExList();
            // The Run key is reached by more than one category; one finding is cleaned.
            found.AddRange(analyse.RegKeyExList.Where(k => k.KeyName == name).Take(1));
            // Single also proves that the value was found at all.
            Assert.Single(found);
            // The Delete flag is set on the one finding that is passed to ClearRegistryErrors.
            found[0].Delete = true;
            // Counting the XML files first lets the test spot exactly one new rescue file even
            // when earlier tests left files behind.
            var backupFiles = Directory.GetFiles(((Frame)FormMainFixture.Get(_fixture.Form, "Frame")).BackupPath, "*.xml").Length;

            analyse.ClearRegistryErrors(found);

            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RunKey))
            {
                // GetValue returns null once the value has been removed.
                Assert.Null(key.GetValue(name));
            }
            var rescueFiles = Directory.GetFiles(((Frame)FormMainFixture.Get(_fixture.Form, "Frame")).BackupPath, "*.xml");
            Assert.Equal(backupFiles + 1, rescueFiles.Length);
            // Only the new rescue file holds the unique value name, so Single picks it out from
            // older files.
            string rescueFile = rescueFiles.Single(f => File.ReadAllText(f).Contains(name));

            // Rescue: the popup lists the rescue file; Restore writes the cleaned entry back.
            _fixture.Click("rbbRegistryRescue_Click");
            // RescueForm is read after the click, so it is the form the rescue handler just set
            // up.
            var rescue = FormMainFixture.Get(_fixture.Form, "RescueForm");
            ((ListView)FormMainFixture.Get(rescue, "lvwBackupFiles")).Items.Cast<ListViewItem>()
                .Single(i => i.Text == Path.GetFileName(rescueFile)).Selected = true;
            // Restore works on the rescue file selected in lvwBackupFiles.
            FormMainFixture.Call(rescue, "btnRestore_Click");
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RunKey, true))
            {
                Assert.Equal(@"C:\nonexistent\" + name + ".exe", key.GetValue(name));
                // The restored value is deleted so that HKCU Run is left as the test found it.
                key.DeleteValue(name);
            }
        }

        [Fact]
        public void AutostartManagerAddsDisablesEnablesAndDeletes()
        {
            string name = "EvrefenAuto" + Guid.NewGuid().ToString("N");
            _fixture.Click("rbbAutoStart_Click");
            var autostart = (AutostartControl)FormMainFixture.Get(_fixture.Form, "AutostartControl");
            // Each call opens the key again, so every check reads the current registry state.
            Func<object> value = () => { using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RunKey)) return key.GetValue(name); };
            // The item is looked up again each time, and Single fails if the entry is missing or
            // listed twice.
            Func<ListViewItem> item = () => autostart.ListView.Items.Cast<ListViewItem>().Single(i => i.Text == name);

            autostart.Add(name, "/bin/true");
            Assert.Equal("/bin/true", value());

            // Each ribbon action works on the selected item, so the item is selected again before
            // every click.
            item().Selected = true;
            _fixture.Click("rbiAutostartDisable_Click");
            // Disabling removes the value from Run, while the list keeps the entry with its box
            // unchecked.
            Assert.Null(value());
            Assert.False(item().Checked);

            item().Selected = true;
            _fixture.Click("rbiAutostartEnable_Click");
            // Enabling writes the same command back into Run.
            Assert.Equal("/bin/true", value());

            item().Selected = true;
            _fixture.Click("rbiAutostartDelete_Click");
            Assert.Null(value());
            // After the delete, both the registry value and the list item are gone.
            Assert.DoesNotContain(autostart.ListView.Items.Cast<ListViewItem>(), i => i.Text == name);
        }

        [Fact]
        public void RegistryEditorAddsAndDeletesValue()
        {
            string sub = @"Software\EvrefenEditTest" + Guid.NewGuid().ToString("N");
            // The key is created and closed at once; the editor opens it itself.
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey(sub).Close();
            try
            {
                _fixture.Click("rbbRegistryEditor_Click");
                var editor = (RegistryEditControl)FormMainFixture.Get(_fixture.Form, "EditControl");
                // SelectKey takes the full path, hive name included, and returns true when it
                // finds the key.
                Assert.True(editor.SelectKey(@"HKEY_CURRENT_USER\" + sub));

                // The new value takes its key from the editor's selection, so it lands in the
                // subkey created above.
                editor.SetValue(new RegKeyEx { MainKey = editor.SelectedMainKey, SubKey = editor.SelectedSubKey, KeyName = "Answer", KeyValue = "42" });
                Assert.Equal("42", Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sub).GetValue("Answer"));
                // The subkey holds only this value, so the list must show exactly one item.
                Assert.Single(editor.ValueList.Items);

                editor.ValueList.Items[0].Selected = true;
                _fixture.Click("rbiEditorDelete_Click");
                Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sub).GetValue("Answer"));
            }
            finally
            {
                // Without the false flag this throws if the key is missing; here the key was
                // created before the try.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(sub);
            }
        }

        [Fact]
        public void RegistryEditorWritesDWordAndBinaryValuesFromTheValueDialog()
        {
            string sub = @"Software\EvrefenEditTest" + Guid.NewGuid().ToString("N");
            try
            {
                _fixture.Click("rbbRegistryEditor_Click");
                var editor = (RegistryEditControl)FormMainFixture.Get(_fixture.Form, "EditControl");
                // Only the hive is selected; the test never creates the subkey, so writing the
                // values has to create it.
                Assert.True(editor.SelectKey("HKEY_CURRENT_USER"));
                // A failed write shows the error dialog: it is read and closed.
                string error = null;
                // This second timer runs next to CloseDialog's own and closes any other modal
                // window, so a failed write cannot block the loop.
                var errorDialog = new Timer { Interval = 100 };
                errorDialog.Tick += (s, e) =>
                {
                    // FormEditRegistry is skipped so that this timer never closes the value dialog
                    // itself.
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !(f is Evrefen.Registry.Forms.FormEditRegistry));
                    // ?? keeps the first caption if more than one error dialog appears.
                    error = error ?? box?.Text;
                    box?.Close();
                };
                errorDialog.Start();
                // The dialog's types: 0 binary, 3 number.
                foreach (var value in new[] { Tuple.Create("Number", 3, "42"), Tuple.Create("Bytes", 0, "AB") })
                {
                    // inDialog fills the dialog and presses OK inside it, so CloseDialog neither
                    // answers the dialog nor closes it.
                    FormMainFixture.CloseDialog(() => _fixture.Click("rbbEditorAdd_Click"), inDialog: dialog =>
                    {
                        ((TextBox)FormMainFixture.Get(dialog, "txtSubKey")).Text = sub;
                        ((TextBox)FormMainFixture.Get(dialog, "txtKeyName")).Text = value.Item1;
                        var type = (ComboBox)FormMainFixture.Get(dialog, "cboType");
                        // The type is chosen by setting the text of the item at that index.
                        type.Text = type.Items[value.Item2].ToString();
                        ((Evrefen.Controls.HexTextbox)FormMainFixture.Get(dialog, "hexTextbox1")).TextUniCode = value.Item3;
                        FormMainFixture.Call(dialog, "btnOK_Click");
                    });
                }
                // The timer is disposed before the asserts so it stops closing dialogs.
                errorDialog.Dispose();
                Assert.Null(error);
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sub))
                {
                    Assert.Equal(RegistryValueKind.DWord, key.GetValueKind("Number"));
                    // The text "42" must be stored as the number 42, so the dialog reads it as a
                    // decimal number.
                    Assert.Equal(42, key.GetValue("Number"));
                    Assert.Equal(RegistryValueKind.Binary, key.GetValueKind("Bytes"));
                    // The text "AB" set through TextUniCode must be stored as bytes 0x41 0x42, the
                    // character codes of A and B, one byte for each character.
                    Assert.Equal(new byte[] { 0x41, 0x42 }, key.GetValue("Bytes"));
                }
            }
            finally
            {
                // The false flag stops a failed write, which leaves no key, from throwing in
                // finally.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(sub, false);
            }
        }

        /// <summary>The backup page's profile settings, opened with its button.</summary>
        private BackupProfileControl OpenBackupProfilePage()
        {
            // The backup page opens first; its startup control's button then puts the profile page
            // into ContentPanel as that panel's first child.
            _fixture.Click("rbbBackup_Click");
            var main = Assert.IsType<BackupMainControl>(_fixture.ClientControl);
            FormMainFixture.Call(FormMainFixture.Get(main, "BackupRestoreStartupControl"), "ConfigureProfilesButton_Click");
            return Assert.IsType<BackupProfileControl>(((Control)FormMainFixture.Get(main, "ContentPanel")).Controls[0]);
        }

        [Fact]
        public void BackupProfilePageTakesTheShownProfileWhenAFolderIsCheckedRightAway()
        {
            var page = OpenBackupProfilePage();
            // Waits up to 10 s for the page's own StartupTimer to stop, so it cannot run again
            // over the test's setup.
            FormMainFixture.Pump(() => !((Timer)FormMainFixture.Get(page, "StartupTimer")).Enabled, 10);
            // As at the program's start, no page has chosen a profile yet; the page may have been open
            // before, so its start runs again.
            BackupBaseControl.CurrentProfile = null;
            // The startup now runs with no current profile.
            FormMainFixture.Call(page, "StartupTimer_Tick");
            var profiles = (ComboBox)FormMainFixture.Get(page, "ProfileComboBox");
            var tree = (TreeView)FormMainFixture.Get(FormMainFixture.Get(page, "FileSystemTreeObject"), "_tree");
            // Checking and then unchecking the first node edits the profile; the page must then
            // take the combo's shown profile as CurrentProfile and mark it as changed.
            tree.Nodes[0].Checked = true;
            tree.Nodes[0].Checked = false;
            Assert.Same(profiles.SelectedItem, BackupBaseControl.CurrentProfile);
            Assert.True(BackupBaseControl.CurrentProfile.IsChanged);
        }

        [Fact]
        public void BackupProfilePageShowsTheFirstProfileWhenThePreviousOneIsGone()
        {
            var page = OpenBackupProfilePage();
            FormMainFixture.Pump(() => !((Timer)FormMainFixture.Get(page, "StartupTimer")).Enabled, 10);
            // The profile chosen before was deleted meanwhile.
            BackupBaseControl.CurrentProfile = new Evrefen.SysBackup.Data.Profile { Name = "EvrefenGone" + Guid.NewGuid().ToString("N") };
            FormMainFixture.Call(page, "StartupTimer_Tick");
            var profiles = (ComboBox)FormMainFixture.Get(page, "ProfileComboBox");
            // This profile is not in the list, so the page falls back to Items[0]; Same requires
            // the very object held in the list.
            Assert.Same(profiles.Items[0], BackupBaseControl.CurrentProfile);
        }

        [Fact]
        public void BackupProfileEditedStaysShownOnRefreshAndResetTakesBackItsValues()
        {
            var page = OpenBackupProfilePage();
            FormMainFixture.Pump(() => !((Timer)FormMainFixture.Get(page, "StartupTimer")).Enabled, 10);
            var profiles = (ComboBox)FormMainFixture.Get(page, "ProfileComboBox");
            var compression = (CheckBox)FormMainFixture.Get(page, "CompressionCheckBox");
            // The user picks the last built-in profile and switches compression off.
            profiles.SelectedIndex = profiles.Items.Count - 1;
            var edited = BackupBaseControl.CurrentProfile;
            // The last built-in profile starts with compression switched on.
            Assert.True(edited.Compress);
            compression.Checked = false;
            // Setting Checked does not raise Click, so the handler is called as a user's click
            // would call it.
            FormMainFixture.Call(page, "CompressionCheckBox_Click");

            // After a refresh, the edited object must stay selected and current, with compression
            // still off, so a refresh keeps unsaved edits.
            FormMainFixture.Call(page, "RefreshMenu_Click");
            Assert.Equal(edited.Name, ((Evrefen.SysBackup.Data.Profile)profiles.SelectedItem).Name);
            Assert.Same(edited, BackupBaseControl.CurrentProfile);
            Assert.False(compression.Checked);

            // Reset must bring back the saved values: Compress true, the box checked and IsChanged
            // false.
            FormMainFixture.Call(page, "ResetChangesButton_Click");
            Assert.Equal(edited.Name, BackupBaseControl.CurrentProfile.Name);
            Assert.True(BackupBaseControl.CurrentProfile.Compress);
            Assert.True(compression.Checked);
            Assert.False(BackupBaseControl.CurrentProfile.IsChanged);
        }

        [Fact]
        public void BackupProfileSavedUnderItsNameInOtherLetterCaseStaysSelected()
        {
            // This folder serves as the user profile's backup path and is deleted at the end.
            string folder = Path.Combine(Path.GetTempPath(), "EvrefenCase" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var profile = new Evrefen.SysBackup.Data.Profile { Name = "EvrefenCase" + Guid.NewGuid().ToString("N"), BackupPath = folder, Type = Evrefen.SysBackup.Data.ProfileType.User };
            // The profile is written into the Frame's data path before the page reads its list.
            Evrefen.SysBackup.Data.Profile.Save(profile, _fixture.Frame.DataPath);
            try
            {
                var page = OpenBackupProfilePage();
                FormMainFixture.Pump(() => !((Timer)FormMainFixture.Get(page, "StartupTimer")).Enabled, 10);
                // The page may have been open before the profile was written.
                FormMainFixture.Call(page, "RefreshMenu_Click");
                var profiles = (ComboBox)FormMainFixture.Get(page, "ProfileComboBox");
                // The profile is selected by its exact name.
                profiles.SelectedItem = profiles.Items.Cast<Evrefen.SysBackup.Data.Profile>().Single(p => p.Name == profile.Name);
                // The user types the name again in capitals into the box (Mono's edit box of the combo) and saves;
                // the dialog's "edit profile" stays on the page.
                ((TextBox)typeof(ComboBox).GetField("textbox_ctrl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(profiles)).Text = profile.Name.ToUpperInvariant();
                // The save question that follows is answered with its EditProfile button.
                FormMainFixture.CloseDialog(() => FormMainFixture.Call(page, "ApplyProfileSettingsButton_Click"),
                    inDialog: f => ((Button)FormMainFixture.Get(f, "EditProfile")).PerformClick());
                // The current profile keeps its original letter case, so a name that differs only
                // in case counts as the same profile.
                Assert.Equal(profile.Name, BackupBaseControl.CurrentProfile.Name);
            }
            finally
            {
                // The profile file sits under DataPath with the name ProfileFileName gives; it is
                // removed along with the folder.
                File.Delete(_fixture.Frame.DataPath + profile.ProfileFileName);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void OutlookPstImportOpensItsFileDialogForDataFiles()
        {
            _fixture.Click("rbbOutlook_Click");
            var outlook = Assert.IsType<OutlookControl>(_fixture.ClientControl);
            // With no answer given, CloseDialog joins the dialog's caption, message text and child
            // control texts with "|" and then closes it.
            string dialog = FormMainFixture.CloseDialog(() => FormMainFixture.Call(outlook, "PSTFileImport_Click"));
            // The joined texts must include the Outlook data file type.
            Assert.Contains("Outlook data file (*.pst)", dialog);
        }
    }
}
