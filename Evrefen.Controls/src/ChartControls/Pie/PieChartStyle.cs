using System.ComponentModel;

namespace Evrefen.Controls.ChartControls.Pie
{
    /// <summary>
    /// Geometry and text settings of a PieChart; the chart's own properties of the same names
    /// read and write these.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PieChartStyle
    {
        public PieChartStyle()
        {
            Radius = 100f;
            Thickness = 10f;
            Inclination = 0.5f;
            ShowEdges = true;
            ShowToolTips = true;
            TextDisplayMode = PieChart.TextDisplayTypes.FitOnly;
        }

        public bool AutoSizePie { get; set; }
        public float Radius { get; set; }
        public float Rotation { get; set; }
        public float Thickness { get; set; }
        public float Inclination { get; set; }
        public bool ShowEdges { get; set; }
        public bool ShowToolTips { get; set; }
        public PieChart.TextDisplayTypes TextDisplayMode { get; set; }
    }
}
