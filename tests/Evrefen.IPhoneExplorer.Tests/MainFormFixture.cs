using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Evrefen.IPhoneExplorer;
using Evrefen.IPhoneExplorer.Forms;

namespace Evrefen.IPhoneExplorer.Tests
{
    /// <summary>
    /// A phone folder served by the stand-in library and the program's MainForm, running on its
    /// own UI thread and connected to that phone behind the component licence.
    /// </summary>
    public class MainFormFixture : IDisposable
    {
        private readonly Thread _uiThread;

        public string Root { get; }
        public string LocalPath { get; }
        public MainForm Form { get; private set; }

        public MainFormFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "ipe-phone-" + Guid.NewGuid().ToString("N"));
            LocalPath = Root + "-pc";
            Directory.CreateDirectory(LocalPath);
            Directory.CreateDirectory(Path.Combine(Root, "System/Library/CoreServices"));
            File.WriteAllText(Path.Combine(Root, "System/Library/CoreServices/SystemVersion.plist"),
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<dict>\n" +
                "\t<key>ProductBuildVersion</key>\n\t<string>9B206</string>\n" +
                "\t<key>ProductName</key>\n\t<string>iPhone OS</string>\n" +
                "\t<key>ProductVersion</key>\n\t<string>5.1.1</string>\n" +
                "\t<key>DeviceName</key>\n\t<string>Test Phone</string>\n</dict>\n</plist>\n");
            Directory.CreateDirectory(Path.Combine(Root, "DCIM/100APPLE"));
            File.WriteAllBytes(Path.Combine(Root, "DCIM/100APPLE/IMG_0001.JPG"), new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            File.WriteAllText(Path.Combine(Root, "notes.txt"), "hello phone");
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", Root);

            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            Frame.ITunes.SetMobileDeviceComponent(AppDomain.CurrentDomain.BaseDirectory);

            var shown = new ManualResetEvent(false);
            _uiThread = new Thread(() =>
            {
                Form = new MainForm();
                Form.Shown += (sender, args) => shown.Set();
                Application.Run(Form);
            });
            _uiThread.SetApartmentState(ApartmentState.STA);
            _uiThread.IsBackground = true;
            _uiThread.Start();
            shown.WaitOne(TimeSpan.FromSeconds(60));
            for (int i = 0; i < 100 && !OnUi(() => Form.Frame.IDevice != null && Form.Frame.IDevice.IsConnected); i++)
                Thread.Sleep(100);
        }

        public T OnUi<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        public void Dispose()
        {
            try
            {
                Form.Invoke(new Action(Form.Close));
                _uiThread.Join(TimeSpan.FromSeconds(10));
            }
            catch (Exception)
            {
            }
            Directory.Delete(Root, true);
            Directory.Delete(LocalPath, true);
        }
    }
}
