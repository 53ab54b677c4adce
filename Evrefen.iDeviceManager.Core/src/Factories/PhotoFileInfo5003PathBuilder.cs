using Evrefen.App;
using Evrefen.MobileDevice;

namespace Evrefen.iDeviceManager.Factories
{
    /// <summary>
    /// The device path of a photo's thumbnail where the device keeps thumbnails in format 5003 (older iOS):
    /// /PhotoData/Thumbnails/V2/DCIM/100APPLE/IMG_0001.JPG/5003.JPG.
    /// </summary>
    public sealed class PhotoFileInfo5003PathBuilder : IBuilder<FileInfo, string>
    {
        public string Build(FileInfo source) => "/PhotoData/Thumbnails/V2" + source.GetAbsoluteFilePath() + "/5003.JPG";
    }
}
