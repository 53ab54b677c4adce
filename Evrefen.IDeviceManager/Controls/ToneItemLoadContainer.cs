/*
 * Extends the serializable tone container with list view items.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Evrefen.IDeviceManager.Controls
{
  [System.Serializable]
  public class ToneItemLoadContainer:ToneLoadContainer
  {
     /// <summary>
     /// Stays null until a caller assigns it.
     /// </summary>
     public List<ListViewItem> ListviewItems { get; set; }
     public ToneItemLoadContainer()
     : base()
     {
     }
  }
}
