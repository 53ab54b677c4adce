using System;
using System.IO;
using Evrefen.Autorun;
using Evrefen.Autorun.Data;
using Evrefen.Common.Logging;
using Microsoft.Win32;
using Xunit;

namespace Evrefen.Tools.Tests
{
    using Registry = Microsoft.Win32.Registry;

    public class AutorunTests : ToolsFixture
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own value name and backup
        /// folder.
        /// </summary>
        private readonly string _name = "evrefenautoruntest" + Guid.NewGuid().ToString("N");
        private readonly string _backupDir = Path.Combine(Path.GetTempPath(), "evrefen-autorun-" + Guid.NewGuid().ToString("N"));

        private object RunValue()
        {
            // With no Run key, the test's value counts as absent.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RunKey))
                return key == null ? null : key.GetValue(_name);
        }

        [Fact]
        public void RegistryEntryIsAddedReadAndDeletedAfterABackup()
        {
            Directory.CreateDirectory(_backupDir);
            // The host configures the log before it loads a plug-in.
            LogManager.Config(new LogConfig { LogPath = _backupDir, LogFile = "protokoll.txt", ExceptionChecker = new LogManagerExceptionChecker() });
            AutostartSettingsCollection read = null;
            using (var element = new AutorunElement(_backupDir + Path.DirectorySeparatorChar))
            {
                // The loop below reads this collection right after ReadAutorunElements, so the
                // event has to be raised inside that call.
                element.OnReadingFinish += col => read = col;
                var entry = new AutostartSettings
                {
                    Section = "Registry / Current user / Always",
                    LinkName = _name,
                    AppFileName = "/opt/evrefen/app.exe",
                    StartParameter = "-min"
                };
                Assert.True(element.Add(entry));
                // The Run value is the file name and the start parameter joined by one space.
                Assert.Equal("/opt/evrefen/app.exe -min", RunValue());

                element.ReadAutorunElements();
                AutostartSettings found = null;
                foreach (AutostartSettings s in read)
                    if (s.LinkName == _name) found = s;
                Assert.NotNull(found);
                Assert.Equal("-min", found.StartParameter);

                var delete = new AutostartSettingsCollection();
                delete.Add(found);
                Assert.True(element.Delete(delete));
            }
            Assert.Null(RunValue());
            // Deleting must leave a .reg backup of the removed entry in the backup folder.
            Assert.NotEmpty(Directory.GetFiles(_backupDir, "*.reg"));
        }

        [Fact]
        public void RegistryEntryAndStartMenuShortcutDeletedTogetherAreBothRemoved()
        {
            Directory.CreateDirectory(_backupDir);
            LogManager.Config(new LogConfig { LogPath = _backupDir, LogFile = "protokoll.txt", ExceptionChecker = new LogManagerExceptionChecker() });
            string shortcut = Path.Combine(_backupDir, _name + ".lnk");
            File.WriteAllText(shortcut, "");
            using (var element = new AutorunElement(_backupDir + Path.DirectorySeparatorChar))
            {
                var entry = new AutostartSettings
                {
                    Section = "Registry / Current user / Always",
                    LinkName = _name,
                    AppFileName = "/opt/evrefen/app.exe",
                    StartParameter = "-min"
                };
                Assert.True(element.Add(entry));

                var delete = new AutostartSettingsCollection();
                delete.Add(entry);
                // A registry entry and a start menu shortcut go to Delete together; both must be
                // removed.
                delete.Add(new AutostartSettings { Section = "Start menu / Current user / ", LinkName = _name, LinkFilePath = shortcut });
                Assert.True(element.Delete(delete));
            }
            Assert.Null(RunValue());
            Assert.False(File.Exists(shortcut));
        }

        /// <summary>
        /// Runs after each test; the null check and throwOnMissingValue false let it run even when
        /// the value or key is gone.
        /// </summary>
        public override void Dispose()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RunKey, true))
                key?.DeleteValue(_name, false);
            if (Directory.Exists(_backupDir))
                Directory.Delete(_backupDir, true);
            base.Dispose();
        }
    }
}
