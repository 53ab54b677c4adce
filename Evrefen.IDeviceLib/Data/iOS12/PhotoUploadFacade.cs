using Evrefen.Serialization;

namespace Evrefen.IDeviceLib.Data.iOS12
{
    /// <summary>
    /// Photos of iOS 12, read in the Photos.sqlite layout of the version before (Data.iOS11).
    /// </summary>
    internal class PhotoUploadFacade : iOS11.PhotoUploadFacade
    {
        public PhotoUploadFacade(Device device, IDataAccess dataAccess)
            : base(device, dataAccess)
        {
        }
    }
}
