using Evrefen.Serialization;

namespace Evrefen.IDeviceLib.Data.iOS14
{
    /// <summary>
    /// Photos of iOS 14, read in the Photos.sqlite layout of the version before (Data.iOS13).
    /// </summary>
    internal class PhotoUploadFacade : iOS13.PhotoUploadFacade
    {
        public PhotoUploadFacade(Device device, IDataAccess dataAccess)
            : base(device, dataAccess)
        {
        }
    }
}
