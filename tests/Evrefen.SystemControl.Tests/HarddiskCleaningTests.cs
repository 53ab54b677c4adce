/*
 * Drives the hard-disk cleaning pages of the main form through their own private handlers, reached
 * by name through the shared FormMain fixture. The scan test adds a drive entry that points at a
 * fresh temp folder holding one empty and one non-empty file. It runs the scan handler, waits
 * until results are listed and the button has left its Cancel state, then checks the empty file
 * and invokes the same handler again to delete it. The manual clearing test lists a single temp
 * file and runs manual clearing. Each test removes what it created in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.SystemControl.Controls;
using Xunit;

namespace Evrefen.SystemControl.Tests
{
    /// <summary>
    /// Joins the FormMain collection, so xUnit runs these tests one after another against the same
    /// form instead of in parallel with other classes in the collection.
    /// </summary>
    [Collection("FormMain")]
    public class HarddiskCleaningTests
    {
        private readonly FormMainFixture _fixture;

        public HarddiskCleaningTests(FormMainFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void ScanFindsEmptyFileInChosenFolderAndCleaningDeletesIt()
        {
            // A GUID in N format makes the folder name unique per run, so the finally block
            // deletes only this test's folder.
            string folder = Path.Combine(Path.GetTempPath(), "EvrefenHdd" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string empty = Path.Combine(folder, "empty.txt");
            string full = Path.Combine(folder, "full.txt");
            File.WriteAllText(empty, string.Empty);
            File.WriteAllText(full, "content");
            try
            {
                _fixture.Click("rbbHarddiskCleaning_Click");
                var control = (HDDAnalysisControl)FormMainFixture.Get(_fixture.Form, "HDDAnalysisControl");
                var drives = (List<NamedDrive>)FormMainFixture.Get(control, "DriveList");
                // The entry has no real drive but an alternative folder, which points the scan at
                // the temp folder.
                drives.Add(new NamedDrive("fixture", null) { AlternativeFolder = folder });
                var combo = (ComboBox)FormMainFixture.Get(control, "cboAvailableDrives");
                // Setting DataSource to null first makes the combo box bind afresh, because
                // WinForms ignores a reassignment of the same list instance.
                combo.DataSource = null;
                combo.DataSource = drives;
                // The fixture entry was added last, so Count - 1 selects it.
                combo.SelectedIndex = drives.Count - 1;
                ((CheckBox)FormMainFixture.Get(control, "ckbFindEmptyFiles")).Checked = true;
                ((CheckBox)FormMainFixture.Get(control, "ckbFindEmptyFolders")).Checked = false;
                ((CheckBox)FormMainFixture.Get(control, "ckbOrphanedShortCuts")).Checked = false;
                var list = (ListView)FormMainFixture.Get(control, "FilesListView");
                var scan = typeof(HDDAnalysisControl).GetMethod("StartHarddiskScan_Click", BindingFlags.Instance | BindingFlags.NonPublic);

                // The same handler starts a scan and, once results are listed, deletes the checked
                // entries; the second call below relies on that.
                scan.Invoke(control, new object[] { null, EventArgs.Empty });
                // A listed result alone could mean the scan is still running; the button type no
                // longer reading Cancel marks it as finished.
                FormMainFixture.Pump(() => list.Items.Count > 0 && FormMainFixture.Get(control, "_buttonType").ToString() != "Cancel");
                // Only empty.txt qualifies: full.txt has content, and the empty-folder and
                // shortcut searches are switched off.
                Assert.Single(list.Items);
                Assert.Equal(empty, list.Items[0].Text);

                list.Items[0].Checked = true;
                scan.Invoke(control, new object[] { null, EventArgs.Empty });
                Assert.False(File.Exists(empty));
                Assert.True(File.Exists(full));
            }
            finally
            {
                // The recursive delete also removes full.txt and anything the cleaning left
                // behind.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ManualClearingDeletesAListedFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "EvrefenClear" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "content");
            try
            {
                _fixture.Click("rbbAutomaticFolderClearing_Click");
                var control = Assert.IsType<HDDAutoClearingControl>(_fixture.ClientControl);
                // Waits for tmrLoad to stop, so the page's delayed loading has run before the list
                // is edited.
                FormMainFixture.Pump(() => !((Timer)FormMainFixture.Get(control, "tmrLoad")).Enabled, 10);
                // Only the file is listed (the preset temp folders are taken off), as AddFile_Click adds it.
                FormMainFixture.Call(control, "RemoveAll_Click");
                ((Evrefen.FileSystem.FilesAsXml)FormMainFixture.Get(control, "FilesToDelete")).Add(file);
                ((ListView)FormMainFixture.Get(control, "FolderFilesListView")).Items.Add(file);
                FormMainFixture.Call(control, "StartManualClearing_Click");
                Assert.False(File.Exists(file));
            }
            finally
            {
                // File.Delete doesn't throw on a missing file, so cleanup works whether or not the
                // clearing deleted it.
                File.Delete(file);
            }
        }
    }
}
