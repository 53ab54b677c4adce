using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common.RegistryLib;
using Evrefen.Controls;
using Evrefen.Registry.Data;
using Evrefen.RegistryCleanUP;
using Evrefen.RegistryCleanUP.Controls;
using Evrefen.RegistryCleanUP.Forms;
using Microsoft.Win32;
using Xunit;

namespace Evrefen.RegistryCleanUP.Tests
{
    /// <summary>
    /// The main window on a registry fixture: an Uninstall entry (under a unique key name) whose
    /// uninstaller file is missing. The scan paths are the program's own, so the fixture sits in
    /// the real Uninstall key and is removed afterwards.
    /// </summary>
    public class FormMainTests : IDisposable
    {
        /// <summary>
        /// The program scans its own paths, so the fixture has to live in the real HKCU Uninstall
        /// key.
        /// </summary>
        private const string UNINSTALL = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// The Guid suffix keeps the key name from matching any installed program.
        /// </summary>
        private readonly string _fixtureKey = UNINSTALL + @"\EvrefenRCTest" + Guid.NewGuid().ToString("N");

        public FormMainTests()
        {
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(_fixtureKey))
            {
                key.SetValue("DisplayName", "Evrefen test program");
                // A random folder under the missing path ensures the uninstaller can never exist.
                key.SetValue("UninstallString", @"C:\EvrefenMissing\" + Guid.NewGuid().ToString("N") + @"\uninstall.exe");
            }
        }

        public void Dispose()
        {
            // Passing false keeps Dispose from throwing after a clean has already deleted the key.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(_fixtureKey, false);
        }

        private bool FixtureExists()
        {
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_fixtureKey))
                return key != null;
        }

        private bool IsFixture(RegKeyEx regKeyEx)
        {
            // The comparison ignores case because registry key names are case-insensitive and may
            // come back in lower case.
            return regKeyEx != null && string.Equals(regKeyEx.SubKey, _fixtureKey, StringComparison.OrdinalIgnoreCase);
        }

        private static string[] BackupFiles(Frame frame)
        {
            return Directory.GetFiles(frame.BackupPath, "*.xml");
        }

        [Fact]
        public void AnalysisListsTheBrokenUninstallEntry_CleanWritesBackupAndRemovesIt()
        {
            Ui.RunSta(() =>
            {
                using (var form = new FormMain(new Controller()))
                {
                    form.Show();
                    // These are the files present before the clean. The new backup is found by
                    // difference.
                    string[] before = BackupFiles(form.Frame);
                    AnalyseControl analysis = form.AnalyseControl;
                    analysis.StartAnalysis();
                    // Either mode means the analysis has ended.
                    Ui.PumpUntil(() => analysis.StartButtonMode == StartButtonMode.Clear || analysis.StartButtonMode == StartButtonMode.Cleared);

                    var found = new RegKeyExList();
                    // Only the fixture's entries are cleaned, so other real errors on the machine
                    // stay untouched.
                    found.AddRange(analysis.RegKeyExList.FindAll(IsFixture));
                    Assert.NotEmpty(found);

                    Assert.NotEqual(RegistryClearStatus.NoKeyRemoved, analysis.ClearRegistryErrors(found));
                    Assert.False(FixtureExists());
                    // Single requires the clean to write exactly one new backup file.
                    string backup = BackupFiles(form.Frame).Except(before).Single();
                    // Mono's registry keeps key names in lower case.
                    Assert.Contains(_fixtureKey.Substring(UNINSTALL.Length + 1), File.ReadAllText(backup), StringComparison.OrdinalIgnoreCase);
                    form.Close();
                }
            });
        }

        [Fact]
        public void AutoModeScansCleansAndClosesUnattended()
        {
            Ui.RunSta(() =>
            {
                // AutoMode is set before Show. The test then just waits for the form to close
                // itself.
                var form = new FormMain(new Controller()) { AutoMode = true };
                bool closed = false;
                form.FormClosed += (s, e) => closed = true;
                string[] before = BackupFiles(form.Frame);
                form.Show();
                Ui.PumpUntil(() => closed);

                Assert.False(FixtureExists());
                Assert.NotEmpty(BackupFiles(form.Frame).Except(before));
            });
        }

        [Fact]
        public void ScanExceptionPickedInTheKeyTreeHidesTheEntryFromTheNextAnalysis()
        {
            Ui.RunSta(() =>
            {
                using (var form = new FormMain(new Controller()))
                {
                    form.Show();
                    string exceptionsFile = form.Frame.DataPath + Frame.SCANEXCEPTION_FILENAME;
                    try
                    {
                        Ui.Click(form, "rbbScanExceptions");
                        ScanExceptionControl page = form.ScanExceptionControl;
                        TreeView tree = Ui.Find<TreeView>(page, "tvwKeys");
                        TreeNode node = tree.Nodes[0];
                        // The tree starts at the hive name, so the path is walked one level at a
                        // time, starting with "HKEY_CURRENT_USER".
                        foreach (string name in (Microsoft.Win32.Registry.CurrentUser.Name + "\\" + _fixtureKey).Split('\\'))
                        {
                            // Expand and DoEvents run before each lookup so the next level's nodes
                            // are present.
                            node.Expand();
                            Application.DoEvents();
                            node = node.Nodes.Cast<TreeNode>().Single(n => string.Equals(n.Text, name, StringComparison.OrdinalIgnoreCase));
                        }
                        tree.SelectedNode = node;
                        Ui.Click(page, "btnToScanExceptionList");
                        Ui.Click(page, "btnBackAndSave");
                        // After back-and-save, the analysis page must be topmost in its parent.
                        Assert.Same(form.AnalyseControl, form.AnalyseControl.Parent.Controls[0]);
                        Assert.Contains(_fixtureKey.Substring(UNINSTALL.Length + 1), File.ReadAllText(exceptionsFile), StringComparison.OrdinalIgnoreCase);

                        AnalyseControl analysis = form.AnalyseControl;
                        analysis.StartAnalysis();
                        Ui.PumpUntil(() => analysis.StartButtonMode == StartButtonMode.Clear || analysis.StartButtonMode == StartButtonMode.Cleared);
                        Assert.DoesNotContain(analysis.RegKeyExList, IsFixture);
                        // The exception only hides the entry from analysis. The key itself stays.
                        Assert.True(FixtureExists());
                    }
                    finally
                    {
                        // The exceptions file is deleted in finally so the exception cannot hide
                        // the fixture in other tests.
                        File.Delete(exceptionsFile);
                    }
                }
            });
        }

        [Fact]
        public void PackageWithMarkedAndUnmarkedEntriesShowsMixedOnAPagedList()
        {
            Ui.RunSta(() =>
            {
                using (var form = new FormMain(new Controller()))
                {
                    form.Show();
                    // More than 100 packages page the list; the first package holds one marked and one unmarked entry.
                    Guid mixed = Guid.NewGuid();
                    var entries = new RegKeyExList { ErrorEntry(mixed, true), ErrorEntry(mixed, false) };
                    // 100 more packages plus the mixed one make 101, one past the paging limit.
                    for (int i = 0; i < 100; i++)
                        entries.Add(ErrorEntry(Guid.NewGuid(), true));
                    ErrorListControl list = Ui.Find<ErrorListControl>(form.AnalyseControl, "ctlErrorList");
                    list.Add(entries);

                    CollapsibleListView view = Ui.Find<CollapsibleListView>(list, "clvErrorList");
                    // The header row is the item whose tag carries the mixed package's Guid.
                    CollapsibleListItem header = view.Items.Single(item => ((RegKeyEx)item.Tag).PackageGuid == mixed);
                    Assert.Equal(CheckState.Indeterminate, header.CheckboxCheckState);
                    form.Close();
                }
            });
        }

        [Fact]
        public void GroupWithAnEmptyMultiStringAndANegativeDwordOpensAgain()
        {
            Ui.RunSta(() =>
            {
                using (var form = new FormMain(new Controller()))
                {
                    form.Show();
                    Guid package = Guid.NewGuid();
                    // An empty string array and a DWORD of -1 are the edge values that the detail
                    // rows must handle.
                    var multi = new RegKeyEx { MainKey = Microsoft.Win32.Registry.CurrentUser, SubKey = _fixtureKey, KeyName = "Empty", ValueType = RegistryValueKind.MultiString, KeyType = typeof(string[]), KeyValue = new string[0], PackageGuid = package };
                    var dword = new RegKeyEx { MainKey = Microsoft.Win32.Registry.CurrentUser, SubKey = _fixtureKey, KeyName = "Minus", ValueType = RegistryValueKind.DWord, KeyType = typeof(int), KeyValue = -1, PackageGuid = package };
                    ErrorListControl list = Ui.Find<ErrorListControl>(form.AnalyseControl, "ctlErrorList");
                    list.Add(new RegKeyExList { multi, dword });

                    CollapsibleListItem header = Ui.Find<CollapsibleListView>(list, "clvErrorList").Items.Single();
                    // Open, close and open again: the detail rows are built twice.
                    header.PerformClick();
                    header.PerformClick();
                    header.PerformClick();
                    // -1 as a DWORD is 0xFFFFFFFF, that is 4294967295 (2^32 − 1). The entry's
                    // value must hold that unsigned form after the rows are built twice.
                    Assert.Equal(4294967295L, dword.KeyValue);
                    form.Close();
                }
            });
        }

        private RegKeyEx ErrorEntry(Guid package, bool delete)
        {
            var regKey = new RegKey { MainKey = Microsoft.Win32.Registry.CurrentUser, SubKey = _fixtureKey, KeyName = "UninstallString" };
            // All entries point at the same value. Only the package Guid and the delete mark
            // differ.
            return new RegKeyEx(regKey, null, delete, RegKeyErrorType.Undefined, package);
        }
    }
}
