/*
 * Defines what the explorer's content controls share: loading and loaded notifications, an
 * assigned Frame, a column sorter and a switchable file view.
 */
using System;

using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.ColumnSorter;

namespace Evrefen.IPhoneExplorer.Controls
{
  public enum ContentType { Music, Video, Picture, Ringtone, RingtoneMaker, SMS, Email, Explorer, Storage }

  public interface IBaseUserControl
  {
    event EventHandler<EventArgs<string>> Loading;
    event EventHandler Loaded;



    Frame Frame { get; set; }
    ListViewColumnSorter Sorter { get; }


    void SetFileView(View view);
  }
}
