using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Evrefen.FileSystem;
using Evrefen.SystemControl.Forms;
using Microsoft.Win32;
using Xunit;

namespace Evrefen.SystemControl.Tests
{
    /// <summary>The runs the task scheduler starts with /reg and /dir (Program.Main picks these forms).</summary>
    [Collection("FormMain")]
    public class ScheduledRunTests
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

        public ScheduledRunTests(FormMainFixture fixture)
        {
        }

        private static void RunUntilClosed(Form form)
        {
            // Application.Run returns only once the form closes itself; after two minutes the
            // watchdog closes it, so a hang fails the asserts instead of blocking the run.
            var watchdog = new Timer { Interval = 120000 };
            watchdog.Tick += (s, e) => { watchdog.Stop(); form.Close(); };
            watchdog.Start();
            Application.Run(form);
            watchdog.Stop();
        }

        [Fact]
        public void RegRunCleansBrokenEntryWithRescueFileAndExits()
        {
            // A fresh name per run keeps the value apart from real Run entries and from values
            // left by earlier runs.
            string name = "EvrefenSched" + Guid.NewGuid().ToString("N");
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RunKey))
            {
                // A path that does not exist is what makes the entry broken for the scan.
                key.SetValue(name, @"C:\nonexistent\" + name + ".exe");
            }
            var form = new FormTaskScheduler();
            // Read before the run, because closing the form at the end of Application.Run also
            // disposes it.
            var frame = (Frame)FormMainFixture.Get(form, "_frame");
            RunUntilClosed(form);

            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RunKey))
            {
                Assert.Null(key.GetValue(name));
            }
            // The removed value must turn up in a rescue file in the backup folder.
            Assert.Contains(Directory.GetFiles(frame.BackupPath), f => File.ReadAllText(f).Contains(name));
        }

        [Fact]
        public void DirRunClearsListedFoldersAndFilesAndExits()
        {
            string folder = Path.Combine(Path.GetTempPath(), "EvrefenDir" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "junk.tmp"), "x");
            string file = Path.Combine(Path.GetTempPath(), "EvrefenFile" + Guid.NewGuid().ToString("N") + ".tmp");
            File.WriteAllText(file, "x");
            try
            {
                var form = new FormFolderTaskScheduler();
                var frame = (Frame)FormMainFixture.Get(form, "_frame");
                var directories = new DirectoriesAsXml();
                directories.Add(folder);
                // Both lists are written to the data folder the form reads when it runs.
                directories.Serialize(frame.DataPath);
                var files = new FilesAsXml();
                files.Add(file);
                files.Serialize(frame.DataPath);

                RunUntilClosed(form);

                Assert.Empty(Directory.GetFileSystemEntries(folder));
                Assert.False(File.Exists(file));
            }
            finally
            {
                // The form is expected to delete these; this cleanup covers a run that failed.
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
                if (File.Exists(file)) File.Delete(file);
            }
        }
    }
}
