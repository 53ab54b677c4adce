using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.App;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.IoC;
using Evrefen.MobileDevice;
using Unity;
using Xunit;

namespace Evrefen.iDeviceManager.Tests
{
    /// <summary>
    /// The photos page's uploads to OneDrive and Dropbox on the device side, as PhotosViewModel.CopyToLocalAndOneDrive and the buffer
    /// callbacks of PhotosViewModel.BufferedOneDriveUpload/.BufferedDropboxUpload call the program's file system (the view model itself cannot be made under
    /// Mono, where WPF's Application is missing).
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class PhotosJobTests
    {
        [Fact]
        public async Task CopyToOnlineStorage_HandsThePhotoToTheUploadAndFindsItsLiveMovieButNoFolder()
        {
            var root = Path.Combine(Path.GetTempPath(), "idm-upload-" + Guid.NewGuid().ToString("N"));
            var album = Directory.CreateDirectory(Path.Combine(root, "var", "mobile", "Media", "DCIM", "100APPLE")).FullName;
            File.WriteAllText(Path.Combine(album, "IMG_0001.JPG"), "jpeg");
            File.WriteAllText(Path.Combine(album, "IMG_0001.MOV"), "movie");
            Directory.CreateDirectory(Path.Combine(album, "IMG_0002.MOV"));
            var previous = Environment.GetEnvironmentVariable("EVREFEN_PHONE_ROOT");
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", root);
            try
            {
                var container = ContainerTests.Register();
                var device = new Connector().GetDevices(new ConnectivityOptions()).Single();
                var fileSystem = container.Resolve<IFileSystem>();

                // CopyToOneDrive (album folders) and CopyToDropbox hand each file read to their buffer callback.
                var read = new List<string>();
                await fileSystem.CopyFilesToAsync(device, new[] { new Evrefen.MobileDevice.FileInfo { Name = "IMG_0001.JPG", Path = "/DCIM/100APPLE" } },
                    buffer =>
                    {
                        read.Add($"{buffer.Source.GetAbsoluteFilePath()} {File.ReadAllText(buffer.Buffer)} {buffer.FileReadFinished}");
                        return Task.CompletedTask;
                    }, CancellationToken.None);
                Assert.Equal(new[] { "/DCIM/100APPLE/IMG_0001.JPG jpeg True" }, read);

                // CopyToOneDrive uploads a live photo's movie only when it is a file, not a folder.
                var movie = await fileSystem.FindItemOfTypeAsync(device, "/DCIM/100APPLE/IMG_0001.MOV", typeof(PhotoFileInfo));
                Assert.False(movie.IsDirectory);
                Assert.Equal(5UL, movie.Length);
                Assert.True((await fileSystem.FindItemOfTypeAsync(device, "/DCIM/100APPLE/IMG_0002.MOV", typeof(PhotoFileInfo))).IsDirectory);
            }
            finally
            {
                Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", previous);
                Directory.Delete(root, true);
            }
        }
    }
}
