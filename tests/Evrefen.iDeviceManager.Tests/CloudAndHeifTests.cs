using System;
using System.IO;
using Evrefen.App;
using Evrefen.iDeviceManager.IoC;
using Evrefen.Media;
using ImageMagick;
using Unity;
using Xunit;

namespace Evrefen.iDeviceManager.Tests
{
    /// <summary>
    /// The photos page's HEIC to JPG conversion, through the container-resolved converter as PhotosViewModel calls it.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class CloudAndHeifTests
    {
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
                ContainerTests.Register().Resolve<IHighEfficiencyImageFileConverter>().ToJpg(source, target);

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
    }
}
