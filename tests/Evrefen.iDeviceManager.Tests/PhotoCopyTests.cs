using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Evrefen.App;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Models;
using Evrefen.IO;
using Evrefen.Shared.Data;
using Xunit;

namespace Evrefen.iDeviceManager.Tests
{
    /// <summary>
    /// The non-WPF parts of the photos page's copy to PC (file name pattern, daily limit) and of the Wi-Fi pairing
    /// QR code, joined as PhotosViewModel and IManagerConnectivityViewModel join them.
    /// </summary>
    public class PhotoCopyTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "idm-copy-tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose() { if (Directory.Exists(_dir)) Directory.Delete(_dir, true); }

        [Fact]
        public async Task FileNamePattern_ExistingTargetGetsTheCountAsSuffix()
        {
            var pattern = new FileSavePatternModel { SaveType = FileSaveType.SourceFileName, SelectedPath = _dir };
            var folder = await StorageFolder.GetFolderFromPathAsync(pattern.SelectedPath);
            File.WriteAllText(Path.Combine(_dir, "IMG_1.jpg"), "");
            File.WriteAllText(Path.Combine(_dir, "IMG_1_1.jpg"), "");

            // PhotosViewModel.CreateFileNameAsync, neither overwrite nor skip chosen (its own method: the view model
            // itself cannot be made under Mono, where WPF's Application is missing).
            var viewModel = Type.GetType("Evrefen.iDeviceManager.ViewModels.PhotosViewModel, Evrefen.iDeviceManager", true);
            var createFileName = viewModel.GetMethod("CreateFileNameAsync", BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(FileSavePatternModel), typeof(StorageFolder), typeof(string), typeof(ulong) }, null);
            var target = await (Task<StorageFileContainer>)createFileName.Invoke(FormatterServices.GetUninitializedObject(viewModel),
                new object[] { pattern, folder, "IMG_1.jpg", 0UL });

            Assert.Equal("IMG_1_2.jpg", target.File.Name);
            Assert.False(target.FileExists);
            Assert.False(await target.File.ExistsAsync());
        }

        [Fact]
        public async Task FileNamePattern_ASuffixLeftByADeletedCopyIsNotReusedOverAnExistingFile()
        {
            var pattern = new FileSavePatternModel { SaveType = FileSaveType.SourceFileName, SelectedPath = _dir };
            var folder = await StorageFolder.GetFolderFromPathAsync(pattern.SelectedPath);
            File.WriteAllText(Path.Combine(_dir, "IMG_1.jpg"), "");
            // IMG_1_1.jpg was deleted, IMG_1_2.jpg is still there: two files match, so the count names IMG_1_2.jpg.
            File.WriteAllText(Path.Combine(_dir, "IMG_1_2.jpg"), "kept");

            var viewModel = Type.GetType("Evrefen.iDeviceManager.ViewModels.PhotosViewModel, Evrefen.iDeviceManager", true);
            var createFileName = viewModel.GetMethod("CreateFileNameAsync", BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(FileSavePatternModel), typeof(StorageFolder), typeof(string), typeof(ulong) }, null);
            var target = await (Task<StorageFileContainer>)createFileName.Invoke(FormatterServices.GetUninitializedObject(viewModel),
                new object[] { pattern, folder, "IMG_1.jpg", 0UL });

            Assert.Equal("IMG_1_3.jpg", target.File.Name);
            Assert.False(await target.File.ExistsAsync());
        }

        [Fact]
        public async Task PhotoDownloadLimit_TodaysCountIsKeptAndStopsAtTheDailyMaximum()
        {
            // As IoC.Registry wires it: the limitation repository over the isolated storage repository.
            ILimitationRepository repository = new LimitationRepository(new IsolatedStorageRepository());
            try
            {
                await repository.SaveAsync(new PhotoDownloadLimitation { Date = DateTime.Today, Transferred = LimitationConstants.MaxPhotoDownloadPerDay });
                var photoLimit = await repository.ReadAsync<PhotoDownloadLimitation>();

                // PhotosViewModel.CopyTo*: today's count is kept at the daily maximum, so the next photo is skipped.
                Assert.Equal(DateTime.Today, photoLimit.Date);
                Assert.Equal(photoLimit.MaxItemsPerDay, photoLimit.Transferred);
            }
            finally
            {
                await repository.DeleteAsync<PhotoDownloadLimitation>();
            }
        }

        [Fact]
        public void PairingQRCode_DecodesBackToTheSerializedAddresses()
        {
            // Magick.NET's native (statically linked GLib) must load before libgdiplus brings the system GLib, or Mono aborts.
            Assert.NotNull(ImageMagick.MagickNET.Features);
            var communications = new List<Communication> { new Communication { IPAddress = "localhost", Port = 8000 } };
            var qrCodeContent = ((Evrefen.Shared.IJsonSerializer) new Evrefen.Core.JsonSerializer()).Serialize(communications);

            IQRCodeGenerator generator = new Evrefen.Barcode.QRCodeGenerator();
            using (Bitmap bitmap = generator.Draw(qrCodeContent, 200, 200))
            {
                var result = new ZXing.BarcodeReader().Decode(bitmap);

                Assert.Equal(200, bitmap.Width);
                Assert.Equal(qrCodeContent, result?.Text);
            }
        }
    }
}
