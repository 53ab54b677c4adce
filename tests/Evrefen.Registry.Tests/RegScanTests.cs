/*
 * Builds a throwaway registry tree under a unique HKCU key in the constructor, runs RegScan over
 * it and waits for ScanIsDone, then checks what the scan reported and what BackupErrors,
 * DeleteErrors and RestoreErrors do to that tree. xUnit makes a new instance for each test, so
 * each test gets its own GUID-named root and backup folder, and Dispose removes both. ScanAndWait
 * is the shared path: it hooks the events, starts the scan and blocks for up to a minute before it
 * reads RegKeyExList. The autorun test adds its own Run key under the same root.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Threading;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Registry;
using Evrefen.Registry.Data;
using Microsoft.Win32;
using Xunit;

namespace Evrefen.Registry.Tests
{
    using Registry = Microsoft.Win32.Registry;

    /// <summary>
    /// A registry fixture under a unique HKCU test key: broken Uninstall and App Paths entries,
    /// one good entry and one broken entry named by a scan exception.
    /// </summary>
    public class RegScanTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps runs from sharing keys; the "N" format gives 32 hex
        /// digits with no dashes or braces.
        /// </summary>
        private readonly string _root = @"Software\EvrefenRegistryTests\" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Only the name is made here; a test creates the folder when it needs it, and Dispose
        /// deletes it only if it exists.
        /// </summary>
        private readonly string _backupDir = Path.Combine(Path.GetTempPath(), "EvrefenRegistryTests" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// These paths copy the real Uninstall and App Paths layout but sit under the test root, so
        /// the scans read and change nothing outside _root.
        /// </summary>
        private string Uninstall => _root + @"\Microsoft\Windows\CurrentVersion\Uninstall";
        private string AppPaths => _root + @"\Microsoft\Windows\CurrentVersion\App Paths";

        public RegScanTests()
        {
            // Licensed components are built under a design-time licence context in these tests.
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Uninstall + @"\BrokenApp"))
            {
                key.SetValue("DisplayName", "Broken App");
                // The uninstaller lies in a folder the tests expect not to exist, which is what
                // makes this entry broken.
                key.SetValue("UninstallString", @"C:\EvrefenMissing\uninstall.exe");
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Uninstall + @"\ExceptedApp"))
            {
                key.SetValue("DisplayName", "Excepted App");
                // This path is broken in the same way as BrokenApp; only the ScanException in the
                // first test keeps it out of the findings.
                key.SetValue("UninstallString", @"C:\EvrefenMissing\excepted.exe");
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Uninstall + @"\GoodApp"))
            {
                key.SetValue("DisplayName", "Good App");
                // A bare word, not a rooted path; the first test expects this entry not to be
                // reported.
                key.SetValue("UninstallString", "uninstall-good");
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AppPaths + @"\missing.exe"))
            {
                // string.Empty writes the key's default value, which holds the program path for an
                // App Paths entry.
                key.SetValue(string.Empty, @"C:\EvrefenMissing\missing.exe");
            }
        }

        public void Dispose()
        {
            // The false flag stops Dispose from throwing if the tree is already gone.
            Registry.CurrentUser.DeleteSubKeyTree(_root, false);
            if (Directory.Exists(_backupDir))
                Directory.Delete(_backupDir, true);
        }

        /// <summary>
        /// Both paths go into one category, so the first test expects one FoundCategoryErrors event
        /// that counts the findings of both paths.
        /// </summary>
        private List<Category> Categories()
        {
            return new List<Category>
            {
                new Category("Test", 99,
                    new ScanPath("CheckSoftware", Registry.CurrentUser, Uninstall, true, "Uninstall"),
                    new ScanPath("CheckProgressEntries", Registry.CurrentUser, AppPaths, false, "App Paths"))
            };
        }

        private RegKeyExList ScanAndWait(RegScan scan, ScanExceptionList exceptions, List<CategoryErrorEventArgs> categoryErrors, params ScanPath[] scanPaths)
        {
            // A ManualResetEvent stays set once signalled, so a ScanIsDone raised before WaitOne
            // is not lost.
            var done = new ManualResetEvent(false);
            // The handlers are attached before Start so that events raised early are still caught.
            scan.ScanIsDone += (s, e) => done.Set();
            scan.FoundCategoryErrors += (s, e) => categoryErrors.Add(e);
            // With no scan paths given, the default two-path category is used; any given paths
            // form their own "Test" category instead.
            scan.Start(scanPaths.Length == 0 ? Categories() : new List<Category> { new Category("Test", 99, scanPaths) }, Thread.CurrentThread.CurrentCulture, exceptions);
            // WaitOne returns false after 60 s, and the assert then fails the test instead of
            // letting it hang.
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)), "scan did not finish");
            return scan.RegKeyExList;
        }

        private static bool Exists(string subKey)
        {
            // OpenSubKey returns null for a missing key; using disposes a key that was opened and
            // skips null.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey))
                return key != null;
        }

        [Fact]
        public void ScanFindsBrokenEntries_CleanBacksUpAndDeletesThem_ExceptionsAreKept()
        {
            var exceptions = new ScanExceptionList();
            // The exception names the whole ExceptedApp key, so the scan must not report it even
            // though its path is broken.
            exceptions.Add(new ScanException(Registry.CurrentUser, Uninstall + @"\ExceptedApp"));
            var categoryErrors = new List<CategoryErrorEventArgs>();
            var scan = new RegScan();

            RegKeyExList errors = ScanAndWait(scan, exceptions, categoryErrors);

            // A null KeyName means the finding names the whole key rather than one of its values.
            Assert.Contains(errors, e => e.SubKey.EndsWith(@"\BrokenApp", StringComparison.OrdinalIgnoreCase) && e.KeyName == null);
            Assert.Contains(errors, e => e.SubKey.EndsWith(@"\missing.exe", StringComparison.OrdinalIgnoreCase));
            Assert.DoesNotContain(errors, e => e.SubKey.IndexOf("ExceptedApp", StringComparison.OrdinalIgnoreCase) >= 0 || e.SubKey.IndexOf("GoodApp", StringComparison.OrdinalIgnoreCase) >= 0);
            // There is one event for the one category, and its ErrorCount must equal the total
            // count, so every finding belongs to that category.
            Assert.Single(categoryErrors);
            Assert.Equal(errors.Count, categoryErrors[0].ErrorCount);

            string backupFile = Path.Combine(_backupDir, "backup.xml");
            // The backup is written before DeleteErrors runs, while the broken keys still exist.
            Assert.True(scan.BackupErrors(backupFile, BackupTypes.XmlFormat));
            Assert.True(File.Exists(backupFile));
            // BrokenApp and missing.exe give at least 2; the ">=" allows for further findings.
            Assert.True(scan.DeleteErrors() >= 2);

            Assert.False(Exists(Uninstall + @"\BrokenApp"));
            // Cleaning may remove the App Paths key or only its default value; either result
            // passes.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(AppPaths + @"\missing.exe"))
                Assert.True(key == null || key.GetValue(string.Empty) == null);
            Assert.True(Exists(Uninstall + @"\ExceptedApp"));
            Assert.True(Exists(Uninstall + @"\GoodApp"));
        }

        /// <summary>
        /// A Run command whose program path is followed by a quoted argument is checked by its
        /// program, not by the argument.
        /// </summary>
        [Fact]
        public void AutorunCommandWithQuotedArgumentIsCheckedByItsProgram()
        {
            // Creating the backup folder here gives the Run commands a real folder; '/' is
            // replaced so the path uses backslashes on a '/'-separated temp path.
            string folder = Directory.CreateDirectory(_backupDir).FullName.Replace('/', '\\');
            // An empty file stands in as the present program; the check only needs the file to
            // exist.
            File.WriteAllText(Path.Combine(_backupDir, "app.exe"), string.Empty);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_root + @"\Run"))
            {
                // The value has the form folder\app.exe "--tray": a program path, a space, then an
                // argument in quotes.
                key.SetValue("Present", folder + @"\app.exe ""--tray""");
                key.SetValue("Missing", folder + @"\missing.exe ""--tray""");
            }

            // Passing a ScanPath replaces the default category, so only this Run key is scanned.
            RegKeyExList errors = ScanAndWait(new RegScan(), new ScanExceptionList(), new List<CategoryErrorEventArgs>(),
                new ScanPath("CheckAutorun", Registry.CurrentUser, _root + @"\Run", false, "Run"));

            // Run findings name the value through KeyName, not the whole key.
            Assert.Contains(errors, e => e.KeyName == "Missing");
            Assert.DoesNotContain(errors, e => e.KeyName == "Present");
        }

        [Fact]
        public void RescueFileRestoresCleanedKeyWithItsValues()
        {
            var scan = new RegScan();
            // No exceptions are given here, so ExceptedApp is also found and cleaned.
            ScanAndWait(scan, new ScanExceptionList(), new List<CategoryErrorEventArgs>());
            string backupFile = Path.Combine(_backupDir, "rescue.xml");
            Assert.True(scan.BackupErrors(backupFile, BackupTypes.XmlFormat));
            scan.DeleteErrors();
            Assert.False(Exists(Uninstall + @"\BrokenApp"));

            IList<RegKey> failed;
            // The XML written by BackupErrors is read back; the out list is not checked, only the
            // returned flag and the restored value.
            Assert.True(scan.RestoreErrors(RegKeyExList.Deserialize(backupFile), out failed));

            // The restored key must carry its old UninstallString, so values are restored along
            // with the key.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Uninstall + @"\BrokenApp"))
                Assert.Equal(@"C:\EvrefenMissing\uninstall.exe", key.GetValue("UninstallString"));
        }
    }
}
