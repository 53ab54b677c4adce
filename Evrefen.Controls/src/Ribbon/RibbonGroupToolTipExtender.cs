using System.ComponentModel;
using Evrefen.Controls.Extenders;

namespace Evrefen.Controls.Ribbon
{
    /// <summary>
    /// Tooltip settings of a ribbon element; ShowIfPressed also shows it while the element is pressed.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RibbonGroupToolTipExtender : ToolTipExtender
    {
        [DefaultValue(false)]
        public bool ShowIfPressed { get; set; }
    }
}
