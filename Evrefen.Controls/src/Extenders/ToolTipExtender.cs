using System.ComponentModel;
using System.Drawing;

namespace Evrefen.Controls.Extenders
{
    /// <summary>
    /// Tooltip settings a control carries with it: title, text and image shown in its tooltip
    /// window, whether it is shown at all and for how long.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ToolTipExtender
    {
        public ToolTipExtender()
        {
            Visible = true;
            Duration = 5000;
        }

        [DefaultValue(null)]
        public string ToolTipTitle { get; set; }

        [DefaultValue(null)]
        public string ToolTipText { get; set; }

        [DefaultValue(null)]
        public Image Image { get; set; }

        [DefaultValue(true)]
        public bool Visible { get; set; }

        [DefaultValue(false)]
        public bool ShowAlways { get; set; }

        /// <summary>Milliseconds the tooltip stays open.</summary>
        [DefaultValue(5000)]
        public int Duration { get; set; }

        public override string ToString()
        {
            return ToolTipTitle ?? string.Empty;
        }
    }
}
