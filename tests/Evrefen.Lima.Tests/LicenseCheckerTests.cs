using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace Evrefen.Lima.Tests
{
    public class LicenseCheckerTests : IDisposable
    {
        private const string AppName = "LimaTest";
        private readonly string _dataDir;
        private readonly string _pathFile;
        private readonly string _regPath;

        public LicenseCheckerTests()
        {
            // A design-time licence context lets LicenseChecker be created without a runtime
            // licence. The setting is static, so it holds for every test in the process.
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            // licence settings go to a temp folder through Lima's own licensespath.xml
            _dataDir = Path.Combine(Path.GetTempPath(), "evrefen-lima-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dataDir);
            // The file is written beside the LicenseChecker assembly and deleted in Dispose, so
            // other runs never read this temporary licence folder.
            _pathFile = Path.Combine(Path.GetDirectoryName(typeof(LicenseChecker).Assembly.Location), "licensespath.xml");
            File.WriteAllText(_pathFile, "<config><licensespath>" + _dataDir + "</licensespath></config>");
            // The key is named after the entry assembly, not the test assembly. It is cleared
            // before and after each test, so every test starts with no trial start date.
            _regPath = @"Software\Evrefen\" + Assembly.GetEntryAssembly().GetName().Name;
            Registry.CurrentUser.DeleteSubKeyTree(_regPath, false);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(_regPath, false);
            File.Delete(_pathFile);
            Directory.Delete(_dataDir, true);
        }

        [Fact]
        public void FirstRunStartsTheTrialWithAllDemoDaysLeft()
        {
            var checker = new LicenseChecker(AppName);

            Assert.Equal(LicenseStatus.DemoOn, checker.LicenseStatus);
            Assert.Equal(checker.MaxExpirePeriod, checker.RemainingPeriod);
        }

        [Fact]
        public void ExpiredTrialIsDemoOutAndTheStartQuits()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(_regPath))
            {
                // "d" holds the trial start as ticks in a QWord value. A start 40 days back must
                // count as an expired trial.
                key.SetValue("d", DateTime.Now.AddDays(-40).Ticks, RegistryValueKind.QWord);
            }
            var checker = new LicenseChecker(AppName);

            Assert.Equal(LicenseStatus.DemoOut, checker.LicenseStatus);
            // An expired trial reports 0 days left, never a negative count.
            Assert.Equal(0, checker.RemainingPeriod);
            Assert.Equal(LicenseStatus.Quit, checker.Validate("en", null));
        }

        [Fact]
        public void MadeUpKeyIsRefused()
        {
            var checker = new LicenseChecker(AppName);

            Assert.False(checker.Validate("ABCDE-FGHIJ-KLMNP-QRSTU-VWXYZ"));
            Assert.NotEqual(LicenseStatus.Licensed, checker.LicenseStatus);
        }
    }
}
