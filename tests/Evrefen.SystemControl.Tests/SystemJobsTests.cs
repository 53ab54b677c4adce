/*
 * Exercises the ribbon and menu jobs of the main form one at a time: each test opens a page
 * through the fixture, calls its private handlers by name and checks a visible result. Results
 * include registry values, files in the data folder, scheduler tasks, label texts and dialog
 * messages. Tests that change shared state undo it in finally blocks, because all of them share
 * one FormMain through the collection fixture. That state covers Run values, scan exceptions, user
 * settings, the protection file and saved profiles. Several tests assert the fallback messages
 * shown when Windows parts such as WMI, advapi32 or the Windows tools are absent. The backup
 * worker tests call its Start and Restart work methods directly on the test thread.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.Controls.ChartControls.Pie;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Registry.Data;
using Evrefen.SysBackup.Data;
using Evrefen.SystemControl.Controls;
using Evrefen.SystemControl.Forms;
using Evrefen.Tweak;
using Microsoft.Win32;
using Xunit;

namespace Evrefen.SystemControl.Tests
{
    /// <summary>One short test per ribbon/menu job, each through FormMain's own controls.</summary>
    [Collection("FormMain")]
    public class SystemJobsTests
    {
        /// <summary>
        /// Per-user autostart key; the scan-exception test writes a value here and the observer
        /// autostart test reads one.
        /// </summary>
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private readonly FormMainFixture _fixture;

        public SystemJobsTests(FormMainFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Casts the member the fixture reads by name, which shortens the many typed lookups below.
        /// </summary>
        private static T Field<T>(object target, string name)
        {
            return (T)FormMainFixture.Get(target, name);
        }

        [Fact]
        public void ScanExceptionKeepsKeyOutOfAnalysis()
        {
            // A unique value name pointing at a missing executable is an entry the registry scan
            // should report unless its key is excepted.
            string name = "EvrefenExcept" + Guid.NewGuid().ToString("N");
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RunKey))
                key.SetValue(name, @"C:\nonexistent\" + name + ".exe");
            _fixture.Click("rbbRegistryScan_Click");
            var analyse = Field<AnalyseControl>(_fixture.Form, "AnalyseControl");
            FormMainFixture.Call(analyse, "btnEditScanExceptions_Click");
            var exceptions = Assert.IsType<ScanExceptionControl>(_fixture.ClientControl);
            var tree = Field<TreeView>(exceptions, "tvwKeys");
            // The tree's first root holds the hives; the walk starts at HKEY_CURRENT_USER and goes
            // down one path part at a time, expanding each node before looking among its children.
            TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "HKEY_CURRENT_USER");
            foreach (string part in RunKey.Split('\\'))
            {
                node.Expand();
                // Mono's registry keeps key names in lower case.
                node = node.Nodes.Cast<TreeNode>().Single(n => string.Equals(n.Text, part, StringComparison.OrdinalIgnoreCase));
            }
            tree.SelectedNode = node;
            // Moves the selected Run key into the exception list; Save then writes it to
            // ScanExceptions.xml in the data folder, which the assert below reads.
            FormMainFixture.Call(exceptions, "btnToScanExceptionList_Click");
            FormMainFixture.Call(exceptions, "btnSave_Click");
            try
            {
                // Compared case-insensitively because the stored key path may be lower case.
                Assert.Contains(RunKey, File.ReadAllText(_fixture.Frame.DataPath + "ScanExceptions.xml"), StringComparison.OrdinalIgnoreCase);
                bool finished = false;
                // The handler is attached before StartAnalysis so that a quick finish is not
                // missed by the wait.
                analyse.AnalysisFinish += (s, e) => finished = true;
                analyse.StartAnalysis();
                FormMainFixture.Pump(() => finished);
                Assert.True(finished);
                // The unique value name must not be among the found keys, because its parent key
                // is now an exception.
                Assert.DoesNotContain(analyse.RegKeyExList, k => k.KeyName == name);
            }
            finally
            {
                // Takes the exception out again by selecting the last list item, the one just
                // added, and saves, so later scans aren't affected.
                Field<ListView>(exceptions, "lvwScanExceptions").Items.Cast<ListViewItem>().Last().Selected = true;
                FormMainFixture.Call(exceptions, "btnFromScanExceptionList_Click");
                FormMainFixture.Call(exceptions, "btnSave_Click");
                // Removes only the test value; the Run key itself stays.
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RunKey, true))
                    key.DeleteValue(name);
            }
        }

        [Fact]
        public void RegistryDefragEndsInTheProgramsErrorMessage()
        {
            _fixture.Click("rbbRegistryDefrag_Click");
            var defrag = Assert.IsType<DefragControl>(_fixture.ClientControl);
            bool finished = false;
            // Subscribing before the click lets the wait end on the finish event.
            defrag.DefragFinish += (s, e) => finished = true;
            // The registry API (advapi32) is not here: the run ends in its DefragException, shown in the
            // status line, and no success message follows.
            Assert.Null(FormMainFixture.CloseDialog(() =>
            {
                FormMainFixture.Call(defrag, "btnStartDefrag_Click");
                FormMainFixture.Pump(() => finished);
            }));
            // The status line ends with the program's own message for a failed save-and-replace of
            // the hives.
            Assert.Equal("The registry hives can't be saved and replaced: administrator rights on Windows are needed.", Field<Label>(defrag, "lblStatusValue").Text);
        }

        [Fact]
        public void MemoryDefragPageGetsNoFiguresWithoutWmi()
        {
            _fixture.Click("rbbMemoryDefrag_Click");
            var ram = Assert.IsType<RAMDefragControl>(_fixture.ClientControl);
            // The two pie slices the page fills from its memory reader.
            var used = Field<PieChartItem>(ram, "UsedPhysicalMem");
            var free = Field<PieChartItem>(ram, "AvailPhysicalMem");
            // The reader's WMI query (Win32_OperatingSystem) answers nothing under Mono: the page shows no figures.
            FormMainFixture.Pump(() => used.Text != null && used.Text.Contains("Megabyte"), 10);
            // A weight sum of zero shows that no memory figures were read.
            Assert.Equal(0, used.Weight + free.Weight);
            // The text begins with a space and the unit, so no number stands in front of it.
            Assert.StartsWith(" Megabyte", used.Text);
        }

        [Fact]
        public void MemoryDefragModeIsSavedWhenTheProgramCloses()
        {
            _fixture.Click("rbbMemoryDefrag_Click");
            var ram = Assert.IsType<RAMDefragControl>(_fixture.ClientControl);
            // Chooses the at-time mode, which the closing handler should store.
            Field<RadioButton>(ram, "rdoAtTime").Checked = true;
            try
            {
                // Runs the handler the page attaches to the main form's closing; it stores the
                // chosen mode, which Deserialize reads back.
                FormMainFixture.Call(ram, "Frame_MainFormClosing");
                Assert.Equal(Evrefen.RAMDefrag.AutoRAMDefragModel.AtTime, Evrefen.RAMDefrag.AutoRAMDefrag.Deserialize().Model);
            }
            finally
            {
                // Puts the page back to the by-timer mode with its memory reader running, so later
                // tests see it as it was.
                Field<RadioButton>(ram, "rdoByTimer").Checked = true;
                Field<System.Windows.Forms.Timer>(ram, "tmrMemoryReader").Start();
            }
        }

        [Fact]
        public void SchedulerPageSavesTheRegistryCleaningTask()
        {
            _fixture.Click("rbbScheduler_Click");
            var page = Assert.IsType<SchedulerControl>(_fixture.ClientControl);
            // Activating saves the task, which is opened again under the name built from the
            // resource format and the app display name.
            FormMainFixture.Call(page, "btnActivateTask_Click");
            var task = page.TaskManager.OpenTask(string.Format(Resources.strings.TaskSchedulerNameDE, _fixture.Frame.AppSettings.AppDisplayName));
            Assert.Equal(_fixture.Frame.ExecutablePath, task.ApplicationName);
            // The task must start this executable with the registry-cleaning parameter.
            Assert.Contains(Frame.SCHEDULE_REGSITRYCLEAN_PARAM, task.Parameters);
        }

        [Fact]
        public void SchedulerPageSavesTheDailyIntervalChosenInThePicker()
        {
            _fixture.Click("rbbScheduler_Click");
            var page = Assert.IsType<SchedulerControl>(_fixture.ClientControl);
            var taskControl = Field<Control>(page, "TaskControl");
            Field<TabControl>(taskControl, "tabControl1").SelectedTab = Field<TabPage>(taskControl, "tabProperties");
            // Index 0 is the daily start type; DoEvents lets the panel show the matching
            // sub-control before it is read.
            Field<ComboBox>(taskControl, "cboStarttype").SelectedIndex = 0;
            Application.DoEvents();
            var daily = Field<Panel>(taskControl, "pnlStarttype").Controls[0];
            // Only the picker's day is used: 3 January gives a days interval of 3, which the saved
            // daily trigger must carry.
            Field<DateTimePicker>(daily, "dtpInterval").Value = new DateTime(2006, 1, 3);
            FormMainFixture.Call(page, "btnActivateTask_Click");
            var task = page.TaskManager.OpenTask(string.Format(Resources.strings.TaskSchedulerNameDE, _fixture.Frame.AppSettings.AppDisplayName));
            Assert.Equal(3, ((Evrefen.TaskScheduler.DailyTrigger)task.Triggers[0]).DaysInterval);
        }

        [Fact]
        public void SchedulerPageSavesTheIdleMinutesChosenInThePickerAndShowsThemAtTheNextStart()
        {
            _fixture.Click("rbbScheduler_Click");
            var page = Assert.IsType<SchedulerControl>(_fixture.ClientControl);
            var taskControl = Field<Control>(page, "TaskControl");
            Field<TabControl>(taskControl, "tabControl1").SelectedTab = Field<TabPage>(taskControl, "tabProperties");
            // Index 6 is the idle start type, whose panel holds a picker for the idle wait.
            Field<ComboBox>(taskControl, "cboStarttype").SelectedIndex = 6;
            Application.DoEvents();
            // Today plus 25 minutes is 00:25, so the picker's minute stands for 25 idle minutes.
            Field<DateTimePicker>(Field<Panel>(taskControl, "pnlStarttype").Controls[0], "dateTimePicker1").Value = DateTime.Today.AddMinutes(25);
            FormMainFixture.Call(page, "btnActivateTask_Click");
            var task = page.TaskManager.OpenTask(string.Format(Resources.strings.TaskSchedulerNameDE, _fixture.Frame.AppSettings.AppDisplayName));
            Assert.Equal(25, task.IdleWaitMinutes);
            // A second page on a new form stands for the next start: it loads the saved task and
            // must show the 25 minutes again.
            using (var form = new Form())
            {
                var next = new SchedulerControl(_fixture.Frame);
                form.Controls.Add(next);
                form.Show();
                var nextTaskControl = Field<Control>(next, "TaskControl");
                Field<TabControl>(nextTaskControl, "tabControl1").SelectedTab = Field<TabPage>(nextTaskControl, "tabProperties");
                Application.DoEvents();
                Assert.Equal(25, Field<DateTimePicker>(Field<Panel>(nextTaskControl, "pnlStarttype").Controls[0], "dateTimePicker1").Value.Minute);
            }
        }

        [Fact]
        public void SchedulerTaskSavedWithoutTheLoggedOnFlagKeepsItOffWhenSavedAgain()
        {
            _fixture.Click("rbbScheduler_Click");
            var page = Assert.IsType<SchedulerControl>(_fixture.ClientControl);
            // Clears the logged-on option before the first save.
            Field<CheckBox>(Field<Control>(page, "TaskControl"), "ckbRunOnlyIfLoggedOn").Checked = false;
            FormMainFixture.Call(page, "btnActivateTask_Click");
            // The page of a next start opens the saved task and saves it again.
            using (var form = new Form())
            {
                var next = new SchedulerControl(_fixture.Frame);
                form.Controls.Add(next);
                form.Show();
                Application.DoEvents();
                FormMainFixture.Call(next, "btnActivateTask_Click");
            }
            var task = page.TaskManager.OpenTask(string.Format(Resources.strings.TaskSchedulerNameDE, _fixture.Frame.AppSettings.AppDisplayName));
            // Masking keeps only RunOnlyIfLoggedOn; zero means the second save did not switch it
            // back on.
            Assert.Equal((Evrefen.TaskScheduler.TaskFlags)0, task.Flags & Evrefen.TaskScheduler.TaskFlags.RunOnlyIfLoggedOn);
        }

        [Fact]
        public void BackupProfileFileChosenForImportIsCopiedIntoTheDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "EvrefenImport" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The profile is saved into the temp folder, not the data folder, so only the import
            // can put it there.
            var profile = new Profile { Name = "EvrefenImport" + Guid.NewGuid().ToString("N"), BackupPath = folder };
            Profile.Save(profile, folder);
            // Where the import should put the copy: the data folder plus the profile's file name.
            string imported = _fixture.Frame.DataPath + profile.ProfileFileName;
            try
            {
                _fixture.Click("rbbBackup_Click");
                var main = Assert.IsType<BackupMainControl>(_fixture.ClientControl);
                FormMainFixture.Call(FormMainFixture.Get(main, "BackupRestoreStartupControl"), "ImportExportButton_Click");
                var page = Assert.IsType<BackupProfileManagement>(((Control)FormMainFixture.Get(main, "ContentPanel")).Controls[0]);
                var dialog = Field<OpenFileDialog>(page, "FileOpen");
                // CloseDialog runs the import button, and the callback drives the open-file dialog
                // through private FileDialog fields: it types the profile path into the file name
                // box and clicks the open button.
                FormMainFixture.CloseDialog(() => FormMainFixture.Call(page, "ImportButton_Click"), inDialog: f =>
                {
                    const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                    ((Control)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog)).Text = Path.Combine(folder, profile.ProfileFileName);
                    ((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(dialog)).PerformClick();
                });
                Assert.True(File.Exists(imported));
            }
            finally
            {
                // File.Delete doesn't throw if the import never copied the file.
                File.Delete(imported);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void WindowsToolsReportTheyAreNotAvailable()
        {
            _fixture.Click("rbbWindowsTools_Click");
            var tools = Assert.IsType<WindowsToolsControl>(_fixture.ClientControl);
            // CloseDialog returns the text of the dialog the handler shows, which must say the
            // tool was not found.
            string message = FormMainFixture.CloseDialog(() => FormMainFixture.Call(tools, "DiskDefrag_Click"));
            Assert.Contains("was not found", message);
        }

        [Fact]
        public void DiskDefragOnAnUnmatchedWindowsVersionLooksForTheCurrentDefragmenter()
        {
            // Mono's platform matches no Windows version: it is unknown, not Windows Server 2003 x64.
            _fixture.Click("rbbWindowsTools_Click");
            var tools = Assert.IsType<WindowsToolsControl>(_fixture.ClientControl);
            // The message names the current defragmenter, dfrgui.exe, which an unknown version
            // leads to.
            Assert.Contains("dfrgui.exe", FormMainFixture.CloseDialog(() => FormMainFixture.Call(tools, "DiskDefrag_Click")));
        }

        /// <summary>
        /// Sets one named tweak in a list to the given state and runs the page's apply handler. It
        /// first waits until the item exists and differs from the wanted state, so that the timer's
        /// reload after an earlier apply doesn't undo the new check.
        /// </summary>
        private void CheckAndApply(Control control, string listName, string tweak, string applyHandler, bool check)
        {
            var list = Field<ListView>(control, listName);
            // The lookup is a function run afresh on each use, so it finds the current item even
            // after the list has been refilled.
            Func<ListViewItem> item = () => list.Items.Cast<ListViewItem>().SingleOrDefault(i => ((BaseConfig)i.Tag).Name == tweak);
            // Applying reloads the list on a timer: the item shows the stored state again.
            FormMainFixture.Pump(() => item() != null && item().Checked != check, 10);
            item().Checked = check;
            FormMainFixture.Call(control, applyHandler);
        }

        [Fact]
        public void ControlPanelTweakIsWrittenToTheRegistryAndRemovedAgain()
        {
            const string policies = @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer";
            _fixture.Click("rbbControlPanel_Click");
            var panel = Assert.IsType<ControlPanelControl>(_fixture.ClientControl);
            CheckAndApply(panel, "lvwDesktop", "NoRun", "ApplySettings_Click", true);
            // Applying writes NoRun as 1 under the current user's Explorer policies key.
            Assert.Equal(1, Microsoft.Win32.Registry.CurrentUser.OpenSubKey(policies).GetValue("NoRun"));
            CheckAndApply(panel, "lvwDesktop", "NoRun", "ApplySettings_Click", false);
            // Unchecking deletes the value instead of writing 0.
            Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(policies).GetValue("NoRun"));
        }

        [Fact]
        public void ResetChangesOnTheRegistrationTabUndoesAPendingTweak()
        {
            _fixture.Click("rbbControlPanel_Click");
            var panel = Assert.IsType<ControlPanelControl>(_fixture.ClientControl);
            var list = Field<ListView>(panel, "lvwDesktop");
            var tabs = Field<TabControl>(panel, "tabControl1");
            tabs.SelectedIndex = 0;
            // Waits until the desktop list is filled before its first item is used.
            FormMainFixture.Pump(() => list.Items.Count > 0, 10);
            var item = list.Items[0];
            bool stored = item.Checked;
            // Flips the first item, making a change that is pending but not applied.
            item.Checked = !stored;
            // The Registration tab has no select-all box.
            tabs.SelectedIndex = 8;
            // Counts ItemCheck events during the reset; above 10 it throws, so a reset that keeps
            // flipping the item ends the test instead of hanging it.
            int toggles = 0;
            ItemCheckEventHandler count = (s, e) => { if (++toggles > 10) throw new InvalidOperationException("Reset keeps toggling the item"); };
            list.ItemCheck += count;
            try
            {
                FormMainFixture.Call(panel, "ResetChanges_Click");
            }
            finally
            {
                list.ItemCheck -= count;
                // Back to the first tab so later tests find the page as before.
                tabs.SelectedIndex = 0;
            }
            // Reset must restore the stored state of the item.
            Assert.Equal(stored, item.Checked);
        }

        [Fact]
        public void InternetExplorerTweakIsWrittenToTheRegistryAndRemovedAgain()
        {
            const string policies = @"Software\Policies\Microsoft\Internet Explorer\Control Panel";
            _fixture.Click("rbbInternetExplorer_Click");
            var ie = Assert.IsType<IExplorerControl>(_fixture.ClientControl);
            CheckAndApply(ie, "lvwGeneral", "HomePage", "ApplySettings_Click", true);
            // Applying writes HomePage as 1 under the Internet Explorer control panel policies
            // key; unchecking removes it.
            Assert.Equal(1, Microsoft.Win32.Registry.CurrentUser.OpenSubKey(policies).GetValue("HomePage"));
            CheckAndApply(ie, "lvwGeneral", "HomePage", "ApplySettings_Click", false);
            Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(policies).GetValue("HomePage"));
        }

        [Fact]
        public void RescuedGroupWithAnEmptyMultiStringAndANegativeDwordOpensAgain()
        {
            // The rescue page is taken from the form directly, without a ribbon click.
            var rescue = (RescueErrorListControl)FormMainFixture.Get(_fixture.Form, "RescueControl");
            Guid package = Guid.NewGuid();
            // Both values share one package GUID, so they form a single group in the error list;
            // one is an empty string array and the other a DWORD of -1.
            var multi = new RegKeyEx { MainKey = Microsoft.Win32.Registry.CurrentUser, SubKey = @"Software\EvrefenTest", KeyName = "Empty", ValueType = RegistryValueKind.MultiString, KeyType = typeof(string[]), KeyValue = new string[0], PackageGuid = package };
            var dword = new RegKeyEx { MainKey = Microsoft.Win32.Registry.CurrentUser, SubKey = @"Software\EvrefenTest", KeyName = "Minus", ValueType = RegistryValueKind.DWord, KeyType = typeof(int), KeyValue = -1, PackageGuid = package };
            rescue.AddErrorList(new RegKeyExList { multi, dword }, true);
            var group = Field<CollapsibleListView>(Field<ErrorListControl>(rescue, "errorListControl1"), "clvErrorList").Items.Single();
            // Open, close and open again: the detail rows are built twice.
            group.PerformClick();
            group.PerformClick();
            group.PerformClick();
            // Two values give two detail rows; building them a second time must neither fail nor
            // duplicate them.
            Assert.Equal(2, ((CollapsibleListViewContainer)group.DetailsContainer).ListItems.Count);
            // The DWORD ends up as its unsigned value: -1 as 32 bits is 0xFFFFFFFF, which is
            // 4294967295.
            Assert.Equal(4294967295L, dword.KeyValue);
        }

        [Fact]
        public void BackupOfAProfileWritesItsArchiveToDiskAndRestoreBringsTheFilesBack()
        {
            string root = Path.Combine(Path.GetTempPath(), "EvrefenBackup" + Guid.NewGuid().ToString("N"));
            string source = Path.Combine(root, "source");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "letter.txt"), "hello backup");
            // With Compress on, the backup is expected as one .sbp archive under the backup path.
            var profile = new Profile { Name = "EvrefenTest" + Guid.NewGuid().ToString("N"), BackupPath = Path.Combine(root, "backup"), Compress = true };
            profile.AddCheckedElement(source, BackupElementType.Folder);
            Directory.CreateDirectory(profile.BackupPath);
            // Saved into the data folder so that FillProfiles lists it in the profile box.
            Profile.Save(profile, _fixture.Frame.DataPath);
            try
            {
                _fixture.Click("rbbBackup_Click");
                var main = Assert.IsType<BackupMainControl>(_fixture.ClientControl);
                FormMainFixture.Call(FormMainFixture.Get(main, "BackupRestoreStartupControl"), "StartBackup_Click");
                var backup = Field<BackupControl>(main, "BackupControl");
                backup.FillProfiles();
                backup.ProfileComboBox.SelectedItem = backup.ProfileComboBox.Items.Cast<Profile>().Single(p => p.Name == profile.Name);
                bool finished = false;
                backup.BackupFinished += (s, e) => finished = true;
                Field<Button>(backup, "btnStartBackup").PerformClick();
                FormMainFixture.Pump(() => finished);
                // If the finish event never came, the status label text explains the failure.
                Assert.True(finished, backup.StatusLabel.Text);
                Assert.Single(Directory.GetFiles(profile.BackupPath, "*.sbp", SearchOption.AllDirectories));
                // Deleting the source file makes the restore's effect visible.
                File.Delete(Path.Combine(source, "letter.txt"));
                FormMainFixture.Call(FormMainFixture.Get(main, "BackupRestoreStartupControl"), "StartRestore_Click");
                FormMainFixture.Call(Assert.IsType<RestoreControl>(((Control)FormMainFixture.Get(main, "ContentPanel")).Controls[0]), "StartRestoreButton_Click");
                Assert.Equal("hello backup", File.ReadAllText(Path.Combine(source, "letter.txt")));
            }
            finally
            {
                // Removes the saved profile file from the data folder, then the whole temp tree.
                File.Delete(_fixture.Frame.DataPath + profile.ProfileFileName);
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void BackupPausedAfterTheFirstFileGoesOnWithTheNextFileWhenResumed()
        {
            string root = Path.Combine(Path.GetTempPath(), "EvrefenBackup" + Guid.NewGuid().ToString("N"));
            string source = Path.Combine(root, "source");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "a.txt"), "a");
            File.WriteAllText(Path.Combine(source, "b.txt"), "b");
            var profile = new Profile { Name = "EvrefenTest" + Guid.NewGuid().ToString("N"), BackupPath = Path.Combine(root, "backup") };
            profile.AddCheckedElement(source, BackupElementType.Folder);
            Directory.CreateDirectory(profile.BackupPath);
            try
            {
                // The worker is built without its page, so its work methods run on the test
                // thread.
                var worker = new Evrefen.SysBackup.Worker.BackupOnDisk(_fixture.Frame, profile);
                var copied = new System.Collections.Generic.List<string>();
                // The list holds the folder and then its files; the pause comes while the first file is copied.
                worker.CurrentCopiedFile += (s, e) =>
                {
                    // Break on the first copied-file event pauses the run during the first file.
                    if (copied.Count == 0)
                        worker.Break();
                    copied.Add(e.Value.Name);
                };
                // What the background workers of the start and of the resume run.
                FormMainFixture.Call(worker, "Start", null, new DoWorkEventArgs(null));
                FormMainFixture.Call(worker, "Restart", null, new DoWorkEventArgs(null));
                // Sorted so the check doesn't depend on copy order; each file must appear once,
                // showing the resume neither skips nor repeats a file.
                Assert.Equal(new[] { "a.txt", "b.txt" }, copied.OrderBy(n => n));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void BackupPausedAndThenStoppedRemovesThePartialBackup()
        {
            string root = Path.Combine(Path.GetTempPath(), "EvrefenBackup" + Guid.NewGuid().ToString("N"));
            string source = Path.Combine(root, "source");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "a.txt"), "a");
            File.WriteAllText(Path.Combine(source, "b.txt"), "b");
            var profile = new Profile { Name = "EvrefenTest" + Guid.NewGuid().ToString("N"), BackupPath = Path.Combine(root, "backup") };
            profile.AddCheckedElement(source, BackupElementType.Folder);
            Directory.CreateDirectory(profile.BackupPath);
            try
            {
                var worker = new Evrefen.SysBackup.Worker.BackupOnDisk(_fixture.Frame, profile);
                // Every copied-file event pauses the worker, so Start returns with only part of
                // the backup on disk.
                worker.CurrentCopiedFile += (s, e) => worker.Break();
                FormMainFixture.Call(worker, "Start", null, new DoWorkEventArgs(null));
                Assert.NotEmpty(Directory.GetFileSystemEntries(profile.BackupPath));
                // Stopping a paused backup must delete everything it wrote under the backup path.
                worker.Stop();
                Assert.Empty(Directory.GetFileSystemEntries(profile.BackupPath));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void SecondBackupOnTheSameWorkerWithAnotherProfileGoesIntoThatProfilesFolder()
        {
            string root = Path.Combine(Path.GetTempPath(), "EvrefenBackup" + Guid.NewGuid().ToString("N"));
            // Builds a profile whose source folder holds one file named after the given letter and
            // whose backup goes to its own folder under root.
            Func<string, Profile> profileOf = file =>
            {
                string source = Path.Combine(root, file);
                Directory.CreateDirectory(source);
                File.WriteAllText(Path.Combine(source, file + ".txt"), file);
                var profile = new Profile { Name = "EvrefenTest" + Guid.NewGuid().ToString("N"), BackupPath = Path.Combine(root, "backup" + file) };
                profile.AddCheckedElement(source, BackupElementType.Folder);
                Directory.CreateDirectory(profile.BackupPath);
                return profile;
            };
            var first = profileOf("a");
            var second = profileOf("b");
            try
            {
                var worker = new Evrefen.SysBackup.Worker.BackupOnDisk(_fixture.Frame, first);
                FormMainFixture.Call(worker, "Start", null, new DoWorkEventArgs(null));
                // What Start(profile) runs on its background worker.
                worker.WorkerProfile = second;
                FormMainFixture.Call(worker, "Start", null, new DoWorkEventArgs(null));
                // The second profile's backup path must hold exactly one folder, named after that
                // profile, whose only file starts with b.txt.
                string folder = Assert.Single(Directory.GetDirectories(second.BackupPath));
                Assert.StartsWith(second.Name, Path.GetFileName(folder));
                Assert.StartsWith("b.txt", Path.GetFileName(Assert.Single(Directory.GetFiles(folder, "*", SearchOption.AllDirectories))));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void PasswordSetInTheAppIsAskedAtTheNextStart()
        {
            string password = Guid.NewGuid().ToString("N");
            // The protection file lies in the common application data folder, outside the data
            // path; its text, if any, is kept for restoring.
            string protectionFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Evrefen", "protection.config");
            string protectionBefore = File.Exists(protectionFile) ? File.ReadAllText(protectionFile) : null;
            string userSettings = _fixture.Frame.DataPath + "UserSettings.xml";
            // The user settings are read first so the finally block can write them back.
            string settingsBefore = File.ReadAllText(userSettings);
            try
            {
                // A new FormMain stands for a program start, apart from the fixture's form.
                using (var first = new FormMain())
                {
                    first.Show();
                    // The window has faded in (the fade's end is where the start asks for the password).
                    var slider = ((Frame)FormMainFixture.Get(first, "Frame")).FormSlider;
                    FormMainFixture.Pump(() => !Field<System.Windows.Forms.Timer>(slider, "SlideTimer").Enabled);
                    FormMainFixture.CloseDialog(() => FormMainFixture.Call(first, "mnuAppProtect_Click"), inDialog: f =>
                    {
                        Field<TextBox>(f, "PasswordTextBox").Text = password;
                        Field<TextBox>(f, "RepeatPasswordTextBox").Text = password;
                        FormMainFixture.Call(f, "OKButton_Click");
                    });
                    // The first instance is closed before the second one starts.
                    first.Close();
                }
                bool asked = false;
                using (var second = new FormMain())
                {
                    // Show runs inside CloseDialog, so the password dialog opened during start-up
                    // reaches the callback; the wait ends once it was asked and no FormProtection
                    // is open.
                    FormMainFixture.CloseDialog(() =>
                    {
                        second.Show();
                        FormMainFixture.Pump(() => asked && !Application.OpenForms.OfType<FormProtection>().Any());
                    }, inDialog: f =>
                    {
                        asked = f is FormProtection;
                        Field<TextBox>(f, "PasswordTextBox").Text = password;
                        FormMainFixture.Call(f, "OKButton_Click");
                    });
                    Assert.True(asked);
                    // With the right password the form stays open instead of being disposed.
                    Assert.False(second.IsDisposed);
                }
            }
            finally
            {
                File.WriteAllText(userSettings, settingsBefore);
                // A file that didn't exist before is deleted; otherwise its old text is written
                // back.
                if (protectionBefore == null)
                    File.Delete(protectionFile);
                else
                    File.WriteAllText(protectionFile, protectionBefore);
            }
        }

        [Fact]
        public void MadeUpLicenceKeyIsRefused()
        {
            _fixture.Click("ConvertToFullversionToolStripMenuItem_Click");
            var licence = Assert.IsType<LicenseControl>(_fixture.ClientControl);
            // A key in the usual grouped shape that is not a valid licence.
            licence.LicenseKeyTextBox.Text = "ABCDE-12345-FGHIJ-67890";
            Field<Button>(licence, "btnActivate").PerformClick();
            Assert.Equal("License key invalid", licence.ResultLabel.Text);
        }

        [Fact]
        public void ObserverAutostartIsSwitchedOnAndOff()
        {
            Func<object> run = () => Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RunKey).GetValue("Evrefen Registry Observer");
            // Raises the options menu's Opening handler, as opening the menu would before a click.
            FormMainFixture.Call(_fixture.Form, "cmsOptions_Opening", null, new CancelEventArgs());
            _fixture.Click("SystemObserverAutomaticallyStartToolStripMenuItem_Click");
            // The first click adds a Run value pointing at the observer executable; the second
            // removes it.
            Assert.EndsWith("Evrefen.SCObserver.exe", (string)run());
            _fixture.Click("SystemObserverAutomaticallyStartToolStripMenuItem_Click");
            Assert.Null(run());
        }

        [Fact]
        public void OptionsAreSavedInTheUserSettings()
        {
            var settings = _fixture.Frame.UserSettings;
            FormMainFixture.Call(_fixture.Form, "cmsOptions_Opening", null, new CancelEventArgs());
            // The language and colour scheme handlers get the chosen menu item as their sender.
            FormMainFixture.Call(_fixture.Form, "Language_Changed", FormMainFixture.Get(_fixture.Form, "mnuLanguagesGerman"));
            FormMainFixture.Call(_fixture.Form, "ColorScheme_Changed", FormMainFixture.Get(_fixture.Form, "mnuColorSchemeBlue"));
            _fixture.Click("mnuShowRAMDefragSuccessMessage_Click");
            _fixture.Click("mnuDeleteRecuseFiles_Click");
            try
            {
                // Writes the settings file, which Deserialize then reads back from the data
                // folder.
                FormMainFixture.Call(_fixture.Frame, "SaveUserSettingsFile");
                var saved = UserSettings.Deserialize(_fixture.Frame.DataPath + "UserSettings.xml");
                Assert.Equal("de", saved.Culture);
                Assert.Equal(ColorScheme.Blue, saved.ColorScheme);
                Assert.False(saved.ShowRAMDefragSuccess);
                Assert.True(saved.DeleteRescueFileAfterXDays);
                // 30 days is the period stored with the rescue-file option.
                Assert.Equal(30, saved.DaysToDeleteRescueFiles);
            }
            finally
            {
                // Sets English and Orange and clicks both toggles again, returning the options to
                // the states the asserts above started from.
                FormMainFixture.Call(_fixture.Form, "Language_Changed", FormMainFixture.Get(_fixture.Form, "mnuLanguagesEnglish"));
                FormMainFixture.Call(_fixture.Form, "ColorScheme_Changed", FormMainFixture.Get(_fixture.Form, "mnuColorSchemeOrange"));
                _fixture.Click("mnuShowRAMDefragSuccessMessage_Click");
                _fixture.Click("mnuDeleteRecuseFiles_Click");
            }
        }
    }
}
