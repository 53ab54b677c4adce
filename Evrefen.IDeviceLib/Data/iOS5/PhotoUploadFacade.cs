using Evrefen.Serialization;

namespace Evrefen.IDeviceLib.Data.iOS5
{
    /// <summary>
    /// Photos of iOS 5: the photo rows of this version have no reader here, so the pictures are
    /// listed from the camera folders as on iOS 3 (Data.iOS3.PhotoUploadFacade).
    /// </summary>
    internal class PhotoUploadFacade : iOS3.PhotoUploadFacade
    {
        public PhotoUploadFacade(Device device, IDataAccess dataAccess)
            : base(device, dataAccess)
        {
        }
    }
}
