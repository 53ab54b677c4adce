using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Evrefen.App;
using Evrefen.Configuration;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Net;
using Evrefen.Lic;
using Evrefen.Media;
using Evrefen.Shared.Net;
using ImageMagick;
using Unity;
using Xunit;

namespace Evrefen.iDeviceManager.Tests
{
    /// <summary>
    /// The upload, HEIC converter, licence and settings pages and the repair wizard beside the program, through the
    /// library calls their view models and code-behind make (UploadViewModel, HeifConverterPage, LicenseKey,
    /// SettingsViewModel), as the program's container resolves them.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class AppJobTests : IDisposable
    {
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "idm-app-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        [Fact]
        public async Task UploadPage_ListsTheDroppedPhotosAndStopsWithoutAPairedApp()
        {
            var container = ContainerTests.Register();
            var photo = Path.Combine(_folder, "IMG_0001.JPG");
            var text = Path.Combine(_folder, "notes.txt");
            File.WriteAllText(photo, "jpeg");
            File.WriteAllText(text, "text");

            // UploadViewModel.OnFileDrop with the page's settings (photos, videos and contacts).
            var files = FileProcessingSelector.GetSupportedFiles(new[] { photo, text },
                SupportedFiles.ImageFormats.Concat(SupportedFiles.VideoFormats).Concat(SupportedFiles.ContactsFormats),
                container.Resolve<UploadPageSettings>().IncludeSubDirectories).ToList();
            Assert.Equal(new[] { photo }, files);

            // StartTransfer: no iManager app has shaken hands, so the handshake has no app (and MainViewModel registered none).
            Assert.False(container.IsRegistered<Evrefen.Shared.Data.DeviceInfo>());
            await Assert.ThrowsAsync<ConnectionFailedException>(() => container.Resolve<FileTransfer>().SendFilesAsync(
                container.Resolve<ShakeHandsEngine>().AppInfo, container.Resolve<Version>(RegisteredNames.AppVersion), files, null));
        }

        [Fact]
        public void HeifConverterPage_ConvertsTheHeicFilesOfADroppedFolderBesideThem()
        {
            // No HEVC encoder ships with Magick.NET: an AV1-coded HEIF, as in CloudAndHeifTests.
            using (var image = new MagickImage(MagickColors.Red, 16, 8))
                image.Write(Path.Combine(_folder, "IMG_0002.HEIC"), MagickFormat.Avif);
            File.WriteAllText(Path.Combine(_folder, "IMG_0003.PNG"), "png");
            var converter = ContainerTests.Register().Resolve<IHighEfficiencyImageFileConverter>();

            foreach (var file in FileProcessingSelector.GetSupportedFiles(new[] { _folder }, SupportedFiles.HighEfficiencyImageFormats))
                converter.ToJpg(file, Path.ChangeExtension(file, FileExtensions.JpgFileExtension));

            using (var written = new MagickImage(Path.Combine(_folder, "IMG_0002.jpg")))
                Assert.Equal(MagickFormat.Jpeg, written.Format);
            Assert.False(File.Exists(Path.Combine(_folder, "IMG_0003.jpg")));
        }

        [Fact]
        public void LicensePage_KeyCheckRefusesAMadeUpKey()
        {
            // LicenseKey hands a key of the right form to the program licence; only a valid one enables OnlineValidation.
            var license = ContainerTests.Register().Resolve<IProgramLicense>();

            Assert.False(license.Validate("ABCDE-12345-FGHIJ-67890-KLMNO"));
            Assert.NotEqual(LicenseStatus.Valid, license.LicenseStatus);
        }

        [Fact]
        public async Task SettingsPage_ClearPhotoStorageAndResetSettingsWorkOnTheStores()
        {
            var container = ContainerTests.Register();
            // ClearPhotoStorage: the thumbnail folders of every device go.
            var photos = container.Resolve<PhotosPageSettings>();
            var thumbnails = await photos.GetOrCreateThumbnailFolderAsync("app-job-tests");
            File.WriteAllText(Path.Combine(thumbnails.Path, "IMG_0001.JPG"), "jpeg");
            await photos.ClearThumbnailAllFoldersAsync();
            Assert.False(Directory.Exists(thumbnails.Path));

            // ResetSettings with every view ticked, here the upload page's store: stored values read as defaults again.
            var upload = container.Resolve<UploadPageSettings>();
            upload.Photos = false;
            Assert.False(new UploadPageSettings().Photos);
            await upload.ResetSettingsAsync();
            Assert.True(new UploadPageSettings().Photos);
        }

        [Fact]
        public void RepairWizard_SitsBesideTheManagerWhoseVersionItsContainerReads()
        {
            var program = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(AppJobTests).Assembly.Location),
                "..", "..", "..", "..", "Evrefen.IDeviceManager", "WPF", "bin", "Debug"));

            // LauncherService.StartAmdRepair starts it from the manager's folder; Evrefen.MobileDevice.Repair's IoC builds its container only
            // when it finds Evrefen.iDeviceManager.exe there and parses its file version.
            Assert.True(File.Exists(Path.Combine(program, "Evrefen.MobileDevice.Repair.exe")));
            Assert.Equal(new Version(1, 0, 0, 0), Version.Parse(FileVersionInfo.GetVersionInfo(Path.Combine(program, "Evrefen.iDeviceManager.exe")).FileVersion));
        }
    }
}
