using Evrefen.App;
using Evrefen.MobileDevice;

namespace Evrefen.iDeviceManager.Factories
{
    /// <summary>
    /// The device path of a photo's thumbnail where the device keeps thumbnails in format 5005 (newer iOS):
    /// /PhotoData/Thumbnails/V2/DCIM/100APPLE/IMG_0001.HEIC/5005.JPG.
    /// </summary>
    public sealed class PhotoFileInfo5005PathBuilder : IBuilder<FileInfo, string>
    {
        public string Build(FileInfo source) => "/PhotoData/Thumbnails/V2" + source.GetAbsoluteFilePath() + "/5005.JPG";
    }
}
