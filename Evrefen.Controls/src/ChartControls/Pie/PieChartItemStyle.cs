using System.ComponentModel;

namespace Evrefen.Controls.ChartControls.Pie
{
    /// <summary>
    /// How the slices are shaded: surface alpha (0..1), surface and edge brightness factors (-1..1).
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PieChartItemStyle
    {
        public PieChartItemStyle()
        {
            SurfaceAlphaTransparency = 1f;
        }

        public float SurfaceAlphaTransparency { get; set; }
        public float SurfaceBrightnessFactor { get; set; }
        public float EdgeBrightnessFactor { get; set; }
    }
}
