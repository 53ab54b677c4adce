/*
 * A serializable ToneLoadContainer that also carries an array of person list view items.
 */
namespace Evrefen.IDeviceManager.DataTransfer
{
    using System;

    using Evrefen.IDeviceLib;
    using Evrefen.IDeviceLib.Data;
    using ID3Lib;
    using Evrefen.IDeviceManager.Controls;
    using System.Windows.Forms;

    [Serializable]
    public class PersonLoadContainer : ToneLoadContainer
    {
        public ListViewItem[] PersonListItem { get; set; }
    }
}
