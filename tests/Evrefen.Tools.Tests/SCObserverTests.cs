using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Evrefen.ObserverLib;
using Evrefen.SCObserver;
using Xunit;

namespace Evrefen.Tools.Tests
{
    public class SCObserverTests : ToolsFixture
    {
        /// <summary>
        /// Program.Main is private and static, so it is called by reflection; its exceptions arrive
        /// wrapped in TargetInvocationException.
        /// </summary>
        private static void Main(params string[] args)
        {
            typeof(MainForm).Assembly.GetType("Evrefen.SCObserver.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
        }

        [Fact]
        public void InstallAndUninstallWriteAndRemoveTheRunEntry()
        {
            Main("/install");
            Assert.True(Service.IsInstalled);
            Main("/uninstall");
            Assert.False(Service.IsInstalled);
        }

        [Fact]
        public void ASecondStartOnlyReportsThatTheObserverRuns()
        {
            // Holding the mutex named after the product makes the started observer find one
            // already running.
            using (new Mutex(true, Application.ProductName))
                Assert.Equal(new[] { "Observer is running" }, CloseMessageBoxes(() => Main()));
            // Only the message may appear; no window is left open.
            Assert.Empty(Application.OpenForms);
        }

        [Fact]
        public void StartMainProgramStartsTheRegistryCleanerBesideTheObserver()
        {
            // The observer starts Evrefen.RegistryCleanUP.exe from its own folder; Mono looks the
            // file up in the current directory, so the fixture stands there (a script in its place).
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "evrefen-observer-" + Guid.NewGuid().ToString("N"))).FullName;
            string program = Path.Combine(dir, "Evrefen.RegistryCleanUP.exe");
            File.WriteAllText(program, "#!/bin/sh\necho started > \"$(dirname \"$0\")/started\"\n");
            // Without the execute bit, the shell script can't be started.
            Process.Start("chmod", $"+x \"{program}\"").WaitForExit();
            string current = Environment.CurrentDirectory;
            // The current directory is process-wide, so it is put back in the finally block.
            Environment.CurrentDirectory = dir;
            try
            {
                using (MainForm form = new MainForm())
                    Call(form, "StartMainAppMenuItem_Click", form, EventArgs.Empty);
                // The program starts in its own process, so the test waits for its file.
                WaitFor(() => File.Exists(Path.Combine(dir, "started")), 10);
            }
            finally
            {
                Environment.CurrentDirectory = current;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void BackgroundScanCountsErrorsAndRemoveBacksUpAndDeletes()
        {
            CreateBrokenUninstallEntry();
            using (MainForm form = new MainForm())
            {
                object notifyIcon = Get(form, "notifyIcon1");
                Call(form, "StartTimer_Tick", form, EventArgs.Empty);
                // ScanIsDone (on the scan's thread) sets the icon's text first, then the balloon.
                WaitFor(() => (string)Get(notifyIcon, "Text") == "Analysis finished" && !string.IsNullOrEmpty((string)Get(notifyIcon, "BalloonTipText")), 300);

                int errors = (int)Get(form, "_errorsFound");
                Assert.True(errors > 0);
                Assert.Equal($"Found {errors} registry problems.", Get(notifyIcon, "BalloonTipText"));

                string backupPath = (string)Get(Get(form, "Frame"), "BackupPath");
                // One second earlier allows for file times coarser than DateTime.Now.
                DateTime before = DateTime.Now.AddSeconds(-1);
                Call(form, "RemoveRegistryProblemsMenuItem_Click", form, EventArgs.Empty);

                Assert.False(BrokenUninstallEntryExists());
                // The newest XML file in the backup folder is the one this removal wrote.
                FileInfo backup = new DirectoryInfo(backupPath).GetFiles("*.xml").OrderBy(f => f.LastWriteTime).Last();
                Assert.True(backup.LastWriteTime >= before);
                Assert.Contains(BrokenKey, File.ReadAllText(backup.FullName));
                backup.Delete();
                // The closing handler runs before the form is disposed, as on a real close.
                Call(form, "MainForm_FormClosing", form, new FormClosingEventArgs(CloseReason.UserClosing, false));
            }
        }
    }
}
