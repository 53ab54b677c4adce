using System;
using System.IO;
using Xunit;

namespace Evrefen.Device.Tests
{
    /// <summary>
    /// The "phone" collection gives every test the same PhoneFixture folder and connection, and
    /// xUnit never runs tests of one collection in parallel.
    /// </summary>
    [Collection("phone")]
    public class DeviceManagerTests
    {
        private readonly PhoneFixture _phone;

        public DeviceManagerTests(PhoneFixture phone)
        {
            _phone = phone;
        }

        [Fact]
        public void Connects_and_reads_the_iOS_version_and_device_name()
        {
            Assert.True(_phone.Device.IsConnected);
            Assert.True(_phone.Device.SystemVersion.HasDetected);
            // These values come from the SystemVersion.plist that PhoneFixture writes, so a change
            // there must be made here too.
            Assert.Equal(new Version(9, 3, 1), _phone.Device.SystemVersion.ProductVersion);
            Assert.Equal("Test Phone", _phone.Device.SystemVersion.DeviceName);
        }

        [Fact]
        public void Lists_downloads_uploads_and_deletes_files()
        {
            var device = _phone.Device;
            Assert.Contains("DCIM", device.GetDirectories("/"));
            // GetFiles returns bare names, not paths.
            Assert.Equal(new[] { "IMG_0001.JPG" }, device.GetFiles("/DCIM/100APPLE"));

            var local = Path.Combine(_phone.TempPath, "notes-copy.txt");
            Assert.True(device.Download("/notes.txt", local));
            Assert.Equal("hello phone", File.ReadAllText(local));

            File.WriteAllText(local, "uploaded");
            Assert.True(device.Upload(local, "/Uploads/new.txt", DateTime.Now));
            // PhoneFixture makes no Uploads folder, so the upload also has to create the missing
            // parent folder.
            Assert.Equal("uploaded", File.ReadAllText(Path.Combine(_phone.Root, "Uploads/new.txt")));

            device.DeleteFile("/Uploads/new.txt");
            Assert.False(File.Exists(Path.Combine(_phone.Root, "Uploads/new.txt")));
        }

        [Fact]
        public void Copies_a_folder_with_its_subfolders()
        {
            // The source tree is built straight in Root; the target /Shelf must already exist.
            Directory.CreateDirectory(Path.Combine(_phone.Root, "Books/Novels"));
            File.WriteAllText(Path.Combine(_phone.Root, "Books/list.txt"), "list");
            File.WriteAllText(Path.Combine(_phone.Root, "Books/Novels/a.txt"), "novel");
            Directory.CreateDirectory(Path.Combine(_phone.Root, "Shelf"));

            // The folder itself is copied under the target: /Books becomes /Shelf/Books.
            Assert.True(_phone.Device.CopyDirectory("/Books", "/Shelf"));
            Assert.Equal("list", File.ReadAllText(Path.Combine(_phone.Root, "Shelf/Books/list.txt")));
            Assert.Equal("novel", File.ReadAllText(Path.Combine(_phone.Root, "Shelf/Books/Novels/a.txt")));
        }
    }
}
