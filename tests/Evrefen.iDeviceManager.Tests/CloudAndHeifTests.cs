using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.App;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Models;
using Evrefen.Media;
using Evrefen.Net;
using ImageMagick;
using Unity;
using Xunit;
using DirectoryInfo = Evrefen.Net.DirectoryInfo;
using FileInfo = Evrefen.Net.FileInfo;

namespace Evrefen.iDeviceManager.Tests
{
    /// <summary>
    /// The photos page's HEIC to JPG conversion and its copy to OneDrive and Dropbox, through the container-resolved
    /// converter and storage clients as PhotosViewModel calls them.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class CloudAndHeifTests
    {
        private static IUnityContainer Container() =>
            Registry.Register(new AppSettings { AppName = "iDevice Manager Tests", AppVersion = new Version(1, 0, 0, 0) });

        [Fact]
        public void CopyToPC_ConvertsTheHeicPhotoToJpg()
        {
            var temp = Path.Combine(Path.GetTempPath(), "idm-heic-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            try
            {
                // The phone photo staged in the temp folder. No HEVC encoder ships with Magick.NET: an AV1-coded HEIF.
                var source = Path.Combine(temp, "IMG_0001.HEIC");
                using (var image = new MagickImage(MagickColors.Red, 16, 8))
                    image.Write(source, MagickFormat.Avif);
                File.SetLastWriteTime(source, new DateTime(2024, 5, 2, 9, 0, 0));
                var target = Path.Combine(temp, "IMG_0001.jpg");

                // PhotosViewModel.CopyToLocal with AutoHeifToJpg on.
                Container().Resolve<IHighEfficiencyImageFileConverter>().ToJpg(source, target);

                using (var written = new MagickImage(target))
                {
                    Assert.Equal(MagickFormat.Jpeg, written.Format);
                    Assert.Equal(16u, written.Width);
                }
                Assert.Equal(new DateTime(2024, 5, 2, 9, 0, 0), File.GetLastWriteTime(target));
            }
            finally
            {
                Directory.Delete(temp, true);
            }
        }

        [Fact]
        public async Task CopyToOneDriveAndDropbox_UploadEndsAtTheRefusedCloudService()
        {
            var container = Container();
            var mapper = container.Resolve<Evrefen.Core.IMapper>();
            var destinationFolder = mapper.Map<DirectoryInfoModel, DirectoryInfo>(new DirectoryInfoModel { Id = "folder", Name = "Photos", Path = "/Photos" });
            var photo = Path.Combine(Path.GetTempPath(), "idm-cloud-" + Guid.NewGuid().ToString("N") + ".JPG");
            File.WriteAllText(photo, "jpeg");
            var authenticationInfo = container.Resolve<IAuthenticationInfo>();
            var previousToken = authenticationInfo.AccessToken;
            try
            {
                // MainWindow.OneDriveSignIn registers the Microsoft account provider the OneDrive client is made with.
                container.RegisterInstance<Microsoft.Graph.IAuthenticationProvider>(
                    new Microsoft.OneDrive.Sdk.Authentication.MsaAuthenticationProvider("app", "https://localhost/", new string[0],
                        new Microsoft.OneDrive.Sdk.Authentication.CredentialVault("app")));
                var oneDrive = container.Resolve<IStorageClient>(RegisteredNames.OneDrive);
                // PhotosViewModel.CopyToNetFileInfo: the temp copy's content is copied into the upload's stream.
                var oneDriveFile = mapper.Map<IO.StorageFile, FileInfo>(await IO.StorageFile.GetFileFromPathAsync(photo));
                using (var readStream = File.OpenRead(photo))
                    readStream.CopyTo(oneDriveFile.Content);
                Assert.Equal(4, oneDriveFile.Content.Length);
                // CopyToOneDrive logs the failed upload per file (and CopyToDropbox per file group) and goes on.
                await Assert.ThrowsAsync<Microsoft.Graph.ServiceException>(() =>
                    oneDrive.UploadFilesAsync(destinationFolder, new[] { oneDriveFile }, null, CancellationToken.None));

                // MainWindow.DropboxSignIn hands the token on; CopyToDropbox uploads the device file's buffer.
                authenticationInfo.AccessToken = "token";
                var dropbox = container.Resolve<IStorageClient>(RegisteredNames.Dropbox);
                var dropboxFile = mapper.Map<MobileDevice.FileInfo, FileInfo>(new MobileDevice.FileInfo { Name = "IMG_0001.JPG", Length = 4 });
                using (dropboxFile.Content = File.OpenRead(photo))
                    await Assert.ThrowsAsync<HttpRequestException>(() =>
                        dropbox.UploadFilesAsync(destinationFolder, new[] { dropboxFile }, info => { }, CancellationToken.None));
            }
            finally
            {
                authenticationInfo.AccessToken = previousToken;
                File.Delete(photo);
            }
        }
    }
}
