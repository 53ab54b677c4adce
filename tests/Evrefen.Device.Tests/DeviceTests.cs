using System;
using System.IO;
using Xunit;

namespace Evrefen.Device.Tests
{
    /// <summary>
    /// The same phone through Evrefen.IDeviceLib's Device and FileSystem.
    /// </summary>
    [Collection("phone")]
    public class DeviceTests
    {
        private readonly PhoneFixture _phone;

        public DeviceTests(PhoneFixture phone)
        {
            _phone = phone;
        }

        [Fact]
        public void Connects_reads_the_version_and_moves_files()
        {
            var device = _phone.IDevice;
            Assert.True(device.IsConnected);
            Assert.True(device.IsJailbreak);
            Assert.Equal(new Version(9, 3, 1), device.ProductVersion);
            Assert.Equal(Evrefen.IDeviceLib.ProductType.iPhone, device.ProductType);
            // The pattern "*.jpg" matches IMG_0001.JPG, so the match ignores case.
            Assert.Equal(new[] { "IMG_0001.JPG" }, device.FileSystem.GetFiles("/DCIM/100APPLE", "*.jpg"));

            var local = Path.Combine(_phone.TempPath, "idevice.txt");
            File.WriteAllText(local, "via IDeviceLib");
            Assert.True(device.FileSystem.Upload(local, "/Media/idevice.txt", DateTime.Now));
            // The local copy is removed first, so the file checked below can only come from the
            // download.
            File.Delete(local);
            Assert.True(device.FileSystem.Download("/Media/idevice.txt", local));
            Assert.Equal("via IDeviceLib", File.ReadAllText(local));
            device.FileSystem.DeleteFile("/Media/idevice.txt");
            // Checked in Root itself, not through the library.
            Assert.False(File.Exists(Path.Combine(_phone.Root, "Media/idevice.txt")));
        }
    }
}
