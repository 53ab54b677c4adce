using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Threading;
using Evrefen.IPhoneLib;

namespace Evrefen.Device.Tests
{
    /// <summary>
    /// A phone folder served by the stand-in library, and the library's DeviceManager connected to
    /// it behind the component licence (design-time context).
    /// </summary>
    public class PhoneFixture : IDisposable
    {
        public string Root { get; }
        public string TempPath { get; }
        public DeviceManager Device { get; }
        public Evrefen.IDeviceLib.Device IDevice { get; }

        public PhoneFixture()
        {
            // A fresh folder per fixture. TempPath lies beside Root, not in it, so it is never
            // part of the phone's files.
            Root = Path.Combine(Path.GetTempPath(), "evrefen-phone-" + Guid.NewGuid().ToString("N"));
            TempPath = Root + "-temp";
            Directory.CreateDirectory(TempPath);
            Directory.CreateDirectory(Path.Combine(Root, "System/Library/CoreServices"));
            // Tests read ProductVersion, DeviceName and ProductType from this file.
            File.WriteAllText(Path.Combine(Root, "System/Library/CoreServices/SystemVersion.plist"),
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<dict>\n" +
                "\t<key>ProductBuildVersion</key>\n\t<string>13E238</string>\n" +
                "\t<key>ProductName</key>\n\t<string>iPhone OS</string>\n" +
                "\t<key>ProductVersion</key>\n\t<string>9.3.1</string>\n" +
                "\t<key>DeviceName</key>\n\t<string>Test Phone</string>\n" +
                "\t<key>ProductType</key>\n\t<string>iPhone8,1</string>\n</dict>\n</plist>\n");
            Directory.CreateDirectory(Path.Combine(Root, "DCIM/100APPLE"));
            File.WriteAllBytes(Path.Combine(Root, "DCIM/100APPLE/IMG_0001.JPG"), new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            File.WriteAllText(Path.Combine(Root, "notes.txt"), "hello phone");
            // Tells the library which folder is the phone; it must be set before either connection
            // is made.
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", Root);

            // Needed before ITunes.CreateInstance, because the components check their licence when
            // created.
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            var iTunes = ITunes.CreateInstance();
            // The stand-in lies beside this assembly (the runner's base folder differs under -noappdomain).
            iTunes.SetMobileDeviceComponent(Path.GetDirectoryName(typeof(PhoneFixture).Assembly.Location));
            // The wait result is not checked: after 10 s the tests go on, and a failed connection
            // shows up as IsConnected being false.
            var connected = new ManualResetEvent(false);
            Device = new DeviceManager(iTunes, TempPath);
            Device.Connect += (sender, args) => connected.Set();
            connected.WaitOne(TimeSpan.FromSeconds(10));

            var iDeviceConnected = new ManualResetEvent(false);
            IDevice = Evrefen.IDeviceLib.Device.GetInstance(TempPath);
            IDevice.Connected += (sender, args) => iDeviceConnected.Set();
            // Subscribed before Connect, so an event raised during Connect is not missed.
            IDevice.Connect();
            iDeviceConnected.WaitOne(TimeSpan.FromSeconds(10));
        }

        public void Dispose()
        {
            // Both connections are closed before the folders are deleted.
            Device.Dispose();
            IDevice.Disconnect();
            Directory.Delete(Root, true);
            // Directory.Delete throws on a missing folder, so TempPath is checked first.
            if (Directory.Exists(TempPath))
                Directory.Delete(TempPath, true);
        }
    }
}

namespace Evrefen.Device.Tests
{
    /// <summary>
    /// One phone folder (EVREFEN_PHONE_ROOT) for every test: the libraries keep one device per process.
    /// </summary>
    [Xunit.CollectionDefinition("phone")]
    public class PhoneCollection : Xunit.ICollectionFixture<PhoneFixture>
    {
    }
}
