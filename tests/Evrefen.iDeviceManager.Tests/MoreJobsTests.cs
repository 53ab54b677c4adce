using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.App;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.IoC;
using Evrefen.MobileDevice;
using Evrefen.MobileDevice.AMD;
using Evrefen.MobileDevice.Backup;
using Unity;
using Xunit;

namespace Evrefen.iDeviceManager.Tests
{
    /// <summary>
    /// Further jobs of the WPF manager through the library calls its view models make (ConnectivityViewModel,
    /// BackupViewModel/RestoreViewModel, Evrefen.MobileDevice.Repair's repair wizard), on the stand-in phone.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class MoreJobsTests : IDisposable
    {
        /// <summary>
        /// A fresh folder for each test instance, so repeated runs never see another run's phone
        /// contents.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "idm-more-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read when the instance is built, so Dispose can restore the process's previous value,
        /// null included.
        /// </summary>
        private readonly string _previousPhone = Environment.GetEnvironmentVariable("EVREFEN_PHONE_ROOT");

        public MoreJobsTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "phone", "var", "mobile", "Media"));
            // The phone's UUID and name come out as "phone", the last folder of this path, which
            // the assertions below rely on.
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", Path.Combine(_root, "phone"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", _previousPhone);
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// Maps a device path into the phone's Media folder. Media("") is that folder itself.
        /// </summary>
        private string Media(string path) => Path.Combine(_root, "phone", "var", "mobile", "Media", path);

        [Fact]
        public void ConnectivityObserver_ReportsThePluggedPhoneAndTheConnectorItsName()
        {
            // DeviceClass and ProductVersion in this SystemVersion.plist become DeviceType and
            // OsVersion on the device asserted below.
            var coreServices = Directory.CreateDirectory(Path.Combine(_root, "phone", "System", "Library", "CoreServices")).FullName;
            File.WriteAllText(Path.Combine(coreServices, "SystemVersion.plist"),
                "<plist version=\"1.0\"><dict><key>DeviceClass</key><string>iPad</string>" +
                "<key>ProductVersion</key><string>12.4</string></dict></plist>");
            // The observer raises events on its own thread. A BlockingCollection lets the test
            // wait for them with a timeout.
            var events = new BlockingCollection<ListenerResult>();
            var observer = ContainerTests.Register().Resolve<IConnectivityObserver>();
            observer.Start(events.Add);
            try
            {
                // TryTake returns false after five seconds, so a missing event fails the test
                // instead of hanging it.
                Assert.True(events.TryTake(out var plugged, 5000));
                Assert.Equal(DeviceActionType.Add, plugged.ActionType);
                Assert.Equal("phone", plugged.UUID);

                // ConnectivityViewModel.LoadDevices, then the name it shows.
                var device = ContainerTests.Register().Resolve<IConnector>().GetDevices(new ConnectivityOptions()).Single(d => d.UUID == plugged.UUID);
                Assert.Equal("phone", device.Name);
                Assert.Equal(DeviceConnectionType.USB, device.ConnectionType);
                // What ConnectivityViewModel.SetDeviceName shows ("iPad (iOS 12.4)") and MainViewModel's recordings item checks.
                Assert.Equal("12.4", device.OsVersion);
                Assert.Equal("iPad", device.DeviceType);

                // Removing the Media folder counts as unplugging, so the observer must now report
                // Remove.
                Directory.Delete(Media(""), true);
                Assert.True(events.TryTake(out var unplugged, 5000));
                Assert.Equal(DeviceActionType.Remove, unplugged.ActionType);
            }
            finally
            {
                // Stopped in finally so a failed assertion does not leave the observer running
                // into the next test of the collection.
                observer.Stop();
            }
        }

        [Fact]
        public async Task BackupPage_ListsTheBackupAndTheBackupItselfStopsAtTheMissingTool()
        {
            var backups = Path.Combine(_root, "Backups");
            Directory.CreateDirectory(Path.Combine(backups, "phone"));
            // The content is arbitrary. The backup only has to exist and give a TotalLength above
            // zero.
            File.WriteAllText(Path.Combine(backups, "phone", "Status.plist"), "status");
            var device = new DeviceInfo { UUID = "phone", Name = "phone" };
            var infoService = ContainerTests.Register().Resolve<IBackupInfoService>();
            var found = new List<BackupInfo>();
            infoService.ReadBackupInfo += (sender, e) => found.Add(e.BackupInfo);

            var result = await infoService.GetAsync(device, new DefaultOptions { CustomBackupPath = backups });

            Assert.True(result.Success);
            // BackupViewModel.GetBackupFolder: the backup root joined with the phone's UUID.
            Assert.Equal(Path.Combine(backups, "phone"), Path.GetFullPath(Path.Combine(found.Single().BackupPath, device.UUID)));
            Assert.True(found.Single().TotalLength > 0);
            // idevicebackup2.exe (the phone's backup service) is looked for below the working folder.
            var error = await Assert.ThrowsAsync<MobileDeviceBackupException>(() =>
                ContainerTests.Register().Resolve<IBackupService>().StartAsync(device, new Evrefen.MobileDevice.Backup.BackupOptions { CustomBackupPath = backups, FullBackup = true }));
            // This test puts no idevicebackup2.exe below the working folder, so StartAsync throws
            // BackupCommandFailed instead of returning a result.
            Assert.Equal(MobileDeviceBackupError.BackupCommandFailed, error.Error);
        }

        [Fact]
        public async Task BackupPage_ShowsTheFileAndTotalProgressThatTheBackupToolPrints()
        {
            var backups = Directory.CreateDirectory(Path.Combine(_root, "Backups")).FullName;
            // idevicebackup2.exe is looked for below the working folder, in a path naming x64: here a script
            // that answers the cloud switch and then prints the tool's progress lines.
            var tool = Path.Combine(Directory.CreateDirectory(Path.Combine(_root, "tool", "x64")).FullName, "idevicebackup2.exe");
            // Any argument containing "cloud" is taken as the cloud switch and exits at once.
            // Every other call prints one "(done/total)" line and one "Finished" line.
            File.WriteAllText(tool, "#!/bin/sh\n" +
                "case \"$*\" in *cloud*) echo 'Cloud backup has been disabled successfully.'; exit 0;; esac\n" +
                "echo '[=====               ]  25% (0 Bytes/3.2 GB)'\n" +
                "echo '[=====               ]  25% Finished 1.5 GB'\n" +
                "echo 'Backup Successful.'\n");
            // The script is started directly, so it needs the execute bit. This relies on a Unix
            // chmod.
            System.Diagnostics.Process.Start("chmod", "+x \"" + tool + "\"").WaitForExit();
            var device = new DeviceInfo { UUID = "phone", Name = "phone" };
            var service = ContainerTests.Register().Resolve<IBackupService>();
            var files = new List<FileProgressEventArgs>();
            var totals = new List<TotalProgressEventArgs>();
            service.FileProgress += (sender, e) => files.Add(e);
            service.TotalProgress += (sender, e) => totals.Add(e);
            string previousDirectory = Environment.CurrentDirectory;
            // The tool is found from the process-wide current directory. It is restored in
            // finally, and the collection keeps other tests from running meanwhile.
            Environment.CurrentDirectory = Path.Combine(_root, "tool");
            try
            {
                var result = await service.StartAsync(device, new Evrefen.MobileDevice.Backup.BackupOptions { CustomBackupPath = backups });

                Assert.True(result.Success);
                // From "(0 Bytes/3.2 GB)": Transferred is the text left of the slash, ToTransfer
                // the text right of it.
                Assert.Equal("0 Bytes", files.Single().Transferred);
                Assert.Equal("3.2 GB", files.Single().ToTransfer);
                // "25% Finished 1.5 GB" gives Percentage 25 and Transferred "1.5 GB". Single also
                // proves the "(a/b)" line raises no TotalProgress.
                Assert.Equal(25, totals.Single().Percentage);
                Assert.Equal("1.5 GB", totals.Single().Transferred);
            }
            finally
            {
                Environment.CurrentDirectory = previousDirectory;
            }
        }

        [Fact]
        public async Task RestorePage_SaysWhenThePhoneHasNoBackupAndOtherwiseStopsAtTheMissingTool()
        {
            var backups = Directory.CreateDirectory(Path.Combine(_root, "Backups")).FullName;
            var device = new DeviceInfo { UUID = "phone", Name = "phone" };
            var restore = ContainerTests.Register().Resolve<IRestoreService>();

            // With an empty backup root there is no folder for the UUID. That is reported in the
            // result's Errors, not thrown.
            var result = await restore.StartAsync(device, new RestoreOptions { CustomBackupPath = backups });
            Assert.Contains(ServiceErrors.BackupFilesMissing, result.Errors.Keys);

            // Once the phone's folder with Status.plist exists, the restore passes that check and
            // fails at the tool instead, with an exception.
            Directory.CreateDirectory(Path.Combine(backups, "phone"));
            File.WriteAllText(Path.Combine(backups, "phone", "Status.plist"), "status");
            var error = await Assert.ThrowsAsync<MobileDeviceBackupException>(() => restore.StartAsync(device, new RestoreOptions { CustomBackupPath = backups }));
            Assert.Equal(MobileDeviceBackupError.BackupCommandFailed, error.Error);
        }

        [Fact]
        public void LockdownRepair_StopsAtTheWindowsServiceList()
        {
            // Evrefen.MobileDevice.Repair's MainViewModel: IsInstalled decides between repair and download/msiexec; the repair stops the
            // Apple Mobile Device Service. Windows services are a host: Mono's ServiceController lists none.
            var container = ContainerTests.Register();
            // IsInstalled throws instead of returning false, so neither the repair branch nor the
            // download branch can run on this host.
            Assert.Throws<NotImplementedException>(() => container.Resolve<IAmdService>().IsInstalled());
            var error = Assert.Throws<AggregateException>(() => container.Resolve<IRepairService>().StartAsync(CancellationToken.None));
            // The repair's failure arrives wrapped, with the service list's
            // NotImplementedException as the inner exception.
            Assert.IsType<NotImplementedException>(error.InnerException);
        }
    }
}
