using Evrefen.Serialization;

namespace Evrefen.IDeviceLib.Data.iOS13
{
    /// <summary>
    /// Photos of iOS 13, read in the Photos.sqlite layout of the version before (Data.iOS12).
    /// </summary>
    internal class PhotoUploadFacade : iOS12.PhotoUploadFacade
    {
        public PhotoUploadFacade(Device device, IDataAccess dataAccess)
            : base(device, dataAccess)
        {
        }
    }
}
