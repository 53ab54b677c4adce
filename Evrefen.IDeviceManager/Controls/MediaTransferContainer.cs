using Evrefen.IDeviceLib;
using Evrefen.IDeviceLib.Data;

namespace Evrefen.IDeviceManager.Controls
{
   /// <summary>
   /// The argument of the views' background loads: the device and the search to run on it.
   /// </summary>
   public class MediaTransferContainer
   {
      public Device Device { get; private set; }
      public MediaSearchCriterias SearchCriteria { get; private set; }
      public object Tag { get; set; }
      public bool Reload { get; set; }

      public MediaTransferContainer(Device device, MediaSearchCriterias searchCriteria, object tag = null)
      {
         Device = device;
         SearchCriteria = searchCriteria;
         Tag = tag;
      }
   }
}
