using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace Evrefen.Common.Tests
{
    /// <summary>
    /// Same collection as RegistryTests, so the two classes never run at the same time.
    /// </summary>
    [Collection("Licensed")]
    public class SettingsTests : IDisposable
    {
        // Windows form of the path, as the programs pass it (MONO_IOMAP maps the backslash)
        private readonly string _file = Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar) + "\\EvrefenSettings" + Guid.NewGuid().ToString("N") + ".xml";

        public void Dispose()
        {
            File.Delete(_file);
        }

        [Fact]
        public void Settings_RoundTripsATypedValue()
        {
            Settings.Settings.SetValue(_file, "window", "width", 640);
            Settings.Settings.SetValue(_file, "window", "title", "Main");

            Assert.Equal(640, Settings.Settings.GetValue(_file, "window", "width", 0));
            Assert.Equal("Main", Settings.Settings.GetValue(_file, "window", "title", string.Empty));
        }

        [Fact]
        public void Settings_GivesTheDefaultForAMissingValueOrAnotherType()
        {
            Settings.Settings.SetValue(_file, "window", "width", 640);

            Assert.Equal(5, Settings.Settings.GetValue(_file, "window", "height", 5));
            // stored Int32, asked with an Int64 default: the default wins
            Assert.Equal(5L, Settings.Settings.GetValue(_file, "window", "width", 5L));
        }

        [Fact]
        public void Settings_RoundTripsAColor()
        {
            // Color.Equals also compares the name, and Color.Red is a named color, so the check
            // below compares ToArgb instead.
            Settings.Settings.SetValue(_file, "window", "back", Color.Red);

            Assert.Equal(Color.Red.ToArgb(), ((Color)Settings.Settings.GetValue(_file, "window", "back", Color.Empty)).ToArgb());
        }
    }
}
