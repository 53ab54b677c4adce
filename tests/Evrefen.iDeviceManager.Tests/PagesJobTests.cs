using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Contacts;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.Factories;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Models;
using Evrefen.iDeviceManager.Net;
using Evrefen.MobileDevice;
using Evrefen.Shared.Net;
using Unity;
using Xunit;
using IMapper = Evrefen.Core.IMapper;

namespace Evrefen.iDeviceManager.Tests
{
    /// <summary>
    /// The file explorer, tones and contacts pages, followed as their view models (FileExplorerViewModel,
    /// TonesViewModel, ContactsViewModel; their WPF base cannot load under Mono) call the program's container, on
    /// the stand-in phone.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class PagesJobTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "idm-pages-" + Guid.NewGuid().ToString("N"));
        private readonly string _previousPhone = Environment.GetEnvironmentVariable("EVREFEN_PHONE_ROOT");
        /// <summary>
        /// Each test instance resolves from ContainerTests.Register. The collection keeps its first
        /// build away from other threads.
        /// </summary>
        private readonly IUnityContainer _container = ContainerTests.Register();

        public PagesJobTests()
        {
            // Media("") lies under _root, so the phone folder exists before the variable points at
            // it.
            Directory.CreateDirectory(Media(""));
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", Path.Combine(_root, "phone"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", _previousPhone);
            Directory.Delete(_root, true);
        }

        private string Media(string path) => Path.Combine(_root, "phone", "var", "mobile", "Media", path);

        /// <summary>
        /// Single requires exactly one phone under the root.
        /// </summary>
        private DeviceInfo Device() => _container.Resolve<IConnector>().GetDevices(new ConnectivityOptions()).Single();

        [Fact]
        public async Task FileExplorerPage_ShowsTheFolderTreeAndCopiesAFileOfASubfolder()
        {
            Directory.CreateDirectory(Media("DCIM/100APPLE"));
            File.WriteAllText(Media("DCIM/100APPLE/IMG_0001.JPG"), "jpeg");
            Directory.CreateDirectory(Media("Downloads"));
            var device = Device();
            var fileSystem = _container.Resolve<IFileSystem>();
            var mapper = _container.Resolve<IMapper>();

            // LoadDirectoriesAsync of the root, then LoadFilesAsync of a folder picked in the tree.
            var root = mapper.Map<DirectoryInfoModel, Evrefen.MobileDevice.DirectoryInfo>(new DirectoryInfoModel { Name = "/" });
            // Depth 1 still fills the SubDirectories of the top folders, such as 100APPLE under
            // DCIM. Sorting makes the order independent of the file system.
            var tree = mapper.Map<IEnumerable<Evrefen.MobileDevice.DirectoryInfo>, List<DirectoryInfoModel>>(
                (await fileSystem.GetDirectoriesAsync(device, root, 1, CancellationToken.None)).OrderBy(d => d.Name));
            Assert.Equal(new[] { "DCIM", "Downloads" }, tree.Select(d => d.Name));
            var album = tree[0].SubDirectories.Single();
            Assert.Equal("100APPLE", album.Name);
            Assert.False(tree[1].HasSubdirectories);

            var file = (await fileSystem.GetFilesAsync(device, mapper.Map<DirectoryInfoModel, Evrefen.MobileDevice.DirectoryInfo>(album), CancellationToken.None)).Single();
            Assert.Equal("IMG_0001.JPG", file.Name);
            // WriteFileAsync: the device file into the chosen PC file.
            var copy = Path.Combine(_root, "IMG_0001.JPG");
            await fileSystem.CopyFileToAsync(device, file, copy, CancellationToken.None);
            Assert.Equal("jpeg", File.ReadAllText(copy));
        }

        [Fact]
        public async Task TonesPage_ListsTheRingtonesOfThePhoneAndTheRepositoryAddsOneToThePhonesList()
        {
            Directory.CreateDirectory(Media("iTunes_Control/iTunes"));
            // Total Time is in milliseconds: 30000 gives a Duration of 30 seconds, shown as
            // "0:00:30".
            File.WriteAllText(Media("iTunes_Control/iTunes/Ringtones.plist"),
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?><plist version=\"1.0\"><dict><key>Ringtones</key><dict>" +
                "<key>ABCD.m4r</key><dict><key>Name</key><string>Bell</string><key>GUID</key><string>0123456789ABCDEF</string>" +
                "<key>Total Time</key><integer>30000</integer></dict></dict></dict></plist>");

            var device = Device();

            // The local copy the container registers, filled with the phone's list as the view model loads it.
            var databaseFile = _container.Resolve<DatabaseFile>(RegisteredNames.MobileRingtonesDatabaseFile);
            var transfer = _container.Resolve<IDatabaseTransferFactory>().Create(DatabaseName.Ringtones);
            // The repository reads and writes the local copy at FilePath, so FilePath must be set
            // before LoadAsync.
            var local = databaseFile.FilePath = await transfer.DownloadAsync(device, databaseFile.Path, CancellationToken.None);
            var repository = _container.Resolve<IMobileRingtoneRepository>();
            var ringtone = (await repository.LoadAsync(CancellationToken.None)).Single();
            var tone = _container.Resolve<IMapper>().Map<Ringtone, ToneModel>(ringtone);

            Assert.Equal("Bell", tone.Title);
            Assert.Equal(TimeSpan.FromSeconds(30), ringtone.Duration);
            Assert.Equal("0:00:30", tone.Duration);
            Assert.Equal("ABCD.m4r", tone.FileName);
            // The path is /iTunes_Control/Ringtones plus the plist key. It is not taken from where
            // the plist itself lies.
            Assert.Equal("/iTunes_Control/Ringtones/ABCD.m4r", tone.FilePath);

            // A tone saved into the local copy goes back onto the phone with the list.
            await repository.SaveAsync(new Ringtone { Title = "Chime", FileInfo = new Evrefen.iDeviceManager.Data.FileInfo { Name = "EFGH.m4r" } }, CancellationToken.None);
            // SaveAsync only changes the local copy. The copy is then deleted and downloaded
            // again, which proves the phone's list now holds both tones.
            await transfer.UploadAsync(device, local, CancellationToken.None);

            File.Delete(local);
            await transfer.DownloadAsync(device, databaseFile.Path, CancellationToken.None);
            Assert.Equal(new[] { "Bell", "Chime" }, (await repository.LoadAsync(CancellationToken.None)).Select(t => t.Title).OrderBy(t => t));
        }

        [Fact]
        public async Task ContactsPage_WritesTheCsvContactForThePhoneAppAndStopsAtTheMissingPairing()
        {
            var csv = Path.Combine(_root, "contacts.csv");
            File.WriteAllText(csv, "First Name,Last Name,Mobile Phone,E-mail Address\r\nJane,Doe,+1 555 0100,jane@example.org\r\n");
            // OpenCsvFile, then LoadAsync: the CSV source (service type 3) over the chosen file.
            _container.Resolve<ICsvContactFileResolver>().SetFilePath(csv);
            var source = _container.Resolve<IContactServiceFactory>().Create(3);
            var preview = (await source.GetPreviewAsync(CancellationToken.None)).Single();

            // TransferContacts: the selected contact read in full, mapped and written by the transfer engine.
            var person = _container.Resolve<IMapper>().Map<Person, Evrefen.Shared.Data.Person>(await source.GetAsync(preview.Id, CancellationToken.None));
            var files = await _container.Resolve<PersonToTransferEngine>().ToBinaryFileAsync(new[] { person });

            var content = File.ReadAllText(files.Single());
            // The file is named from the last name, then the first name, with ".bin".
            Assert.Equal("Doe Jane.bin", Path.GetFileName(files.Single()));
            Assert.Contains("\"FirstName\":\"Jane\"", content);
            Assert.Contains("+1 555 0100", content);
            Assert.Contains("jane@example.org", content);
            // No phone app has paired over Wi-Fi: the transfer refuses.
            await Assert.ThrowsAsync<ConnectionFailedException>(() => _container.Resolve<FileTransfer>().SendFilesAsync(
                _container.Resolve<ShakeHandsEngine>().AppInfo, new Version(1, 0, 0, 0), files, null));
            File.Delete(files.Single());
        }

        [Fact]
        public async Task ContactsPage_WritesOneFileForEachOfTwoContactsOfTheSameName()
        {
            var files = await _container.Resolve<PersonToTransferEngine>().ToBinaryFileAsync(new[]
            {
                new Evrefen.Shared.Data.Person { FirstName = "Jane", LastName = "Doe", Contacts = new[] { new Evrefen.Shared.Data.Contact { Address = "+1 555 0100" } } },
                new Evrefen.Shared.Data.Person { FirstName = "Jane", LastName = "Doe", Contacts = new[] { new Evrefen.Shared.Data.Contact { Address = "+1 555 0200" } } }
            });

            // Two people with the same name must get distinct files, in input order, rather than
            // one overwriting the other.
            Assert.Equal(2, files.Distinct().Count());
            Assert.Contains("+1 555 0100", File.ReadAllText(files.First()));
            Assert.Contains("+1 555 0200", File.ReadAllText(files.Last()));
            foreach (var file in files)
                File.Delete(file);
        }
    }
}
