using System;
using System.IO;
using Evrefen.Lic;
using Xunit;

namespace Evrefen.Libraries.Tests
{
    public class LicTests
    {
        [Fact]
        public void LicenseChecker_RefusesMadeUpKey()
        {
            // A unique app name gives the checker a data folder of its own under
            // ApplicationData\Evrefen, which the finally block deletes.
            var appName = "LibrariesTest" + Guid.NewGuid().ToString("N");
            var dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Evrefen", appName);
            try
            {
                using (var checker = new LicenseChecker(appName))
                {
                    IProgramLicense license = checker;

                    // A key in the right shape but made up must fail, and the status must become
                    // InValid.
                    Assert.False(license.Validate("ABCDE-FGHIJ-KLMNO-PQRST-UVWXY"));
                    Assert.Equal(LicenseStatus.InValid, license.LicenseStatus);
                }
            }
            finally
            {
                if (Directory.Exists(dataPath))
                {
                    Directory.Delete(dataPath, true);
                }
            }
        }
    }
}
