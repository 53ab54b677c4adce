using System;
using System.IO;
using Evrefen.Drawing;
using Evrefen.Drawing.Contracts;
using ImageMagick;
using Xunit;

namespace Evrefen.Libraries.Tests
{
    public class DrawingTests
    {
        [Fact]
        public void HighEfficiencyImageFileConverter_ConvertsHeifToJpg()
        {
            var heicPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".heif");
            var jpgPath = Path.ChangeExtension(heicPath, ".jpg");
            try
            {
                using (var image = new MagickImage(MagickColors.Red, 16, 8))
                {
                    // No HEVC encoder ships with Magick.NET: an AV1-coded HEIF (AVIF) stands for the phone photo.
                    image.Write(heicPath, MagickFormat.Avif);
                }

                IHighEfficiencyImageFileConverter converter = new HighEfficiencyImageFileConverter();
                using (var bitmap = converter.ToJpg(heicPath))
                {
                    Assert.Equal(16, bitmap.Width);
                }
                converter.ToJpg(heicPath, jpgPath);

                using (var written = new MagickImage(jpgPath))
                {
                    Assert.Equal(MagickFormat.Jpeg, written.Format);
                }
                Assert.Throws<FormatException>(() => converter.ToJpg(jpgPath));
            }
            finally
            {
                File.Delete(heicPath);
                File.Delete(jpgPath);
            }
        }
    }
}
