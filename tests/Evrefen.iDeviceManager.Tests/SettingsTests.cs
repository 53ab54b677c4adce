using System.Threading.Tasks;
using Evrefen.Configuration;
using Xunit;

namespace Evrefen.iDeviceManager.Tests
{
    public class SettingsTests
    {
        [Fact]
        public async Task PageSettingsAreStoredAndReset()
        {
            // The program's log lives in the roaming folder, so it exists before any reset.
            System.IO.Directory.CreateDirectory(new SystemConfiguration().RoamingFolder.Path);
            var settings = new ContactsPageSettings();
            // Settings persist between runs, so a reset comes first to make the defaults
            // observable.
            await settings.ResetSettingsAsync();
            Assert.True(settings.ReuseLastSource);
            Assert.Equal(ContactsPageSettings.DefaultImageHeightAndWidth, settings.ImageSize);
            Assert.Null(settings.SelectedPath);

            settings.ReuseLastSource = false;
            var selectedPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "contacts");
            settings.SelectedPath = selectedPath;
            settings.ImageSize = 48;

            // A new instance reads the stored values, so each setter saves at once without a
            // separate save call.
            var reread = new ContactsPageSettings();
            Assert.False(reread.ReuseLastSource);
            Assert.Equal(selectedPath, reread.SelectedPath);
            Assert.Equal(48d, reread.ImageSize);

            // Reset again so later runs and other tests start from the defaults.
            await reread.ResetSettingsAsync();
            Assert.True(new ContactsPageSettings().ReuseLastSource);
        }

        [Fact]
        public void NamedSettingsReadTheirDefaultsUntilSet()
        {
            var settings = new BackupPageSettings();
            // The test is synchronous, so the reset is waited on.
            settings.ResetSettingsAsync().Wait();

            Assert.Equal(5, settings.KeepNumberOfBackups);
            Assert.Equal("0", settings.SortingValue);
            settings.KeepNumberOfBackups = 2;
            // A second instance sees 2, so the named setting was written through.
            Assert.Equal(2, new BackupPageSettings().KeepNumberOfBackups);
            settings.ResetSettingsAsync().Wait();
        }
    }
}
