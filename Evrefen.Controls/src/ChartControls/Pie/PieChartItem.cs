using System.ComponentModel;
using System.Drawing;

namespace Evrefen.Controls.ChartControls.Pie
{
    /// <summary>
    /// One slice of a PieChart: its Weight against the other items' weights, its colour, how far
    /// it is pulled out of the pie (Offset) and its text / tooltip.
    /// </summary>
    [ToolboxItem(false)]
    public class PieChartItem
    {
        private double _weight;

        public PieChartItem()
        {
            Color = Color.SteelBlue;
        }

        public PieChartItem(double weight, Color color)
        {
            _weight = weight;
            Color = color;
        }

        public PieChartItem(double weight, Color color, string text, string toolTipText, float offset)
            : this(weight, color)
        {
            Text = text;
            ToolTipText = toolTipText;
            Offset = offset;
        }

        internal PieChart Parent { get; set; }

        public double Weight
        {
            get { return _weight; }
            set
            {
                _weight = value < 0 ? 0 : value;
                Parent?.Invalidate();
            }
        }

        public Color Color { get; set; }
        public float Offset { get; set; }
        public string Text { get; set; }
        public string ToolTipText { get; set; }
        public object Tag { get; set; }
    }
}
