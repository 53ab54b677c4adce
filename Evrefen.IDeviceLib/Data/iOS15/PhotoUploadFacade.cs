using Evrefen.Serialization;

namespace Evrefen.IDeviceLib.Data.iOS15
{
    /// <summary>
    /// Photos of iOS 15, read in the Photos.sqlite layout of the version before (Data.iOS14).
    /// </summary>
    internal class PhotoUploadFacade : iOS14.PhotoUploadFacade
    {
        public PhotoUploadFacade(Device device, IDataAccess dataAccess)
            : base(device, dataAccess)
        {
        }
    }
}
