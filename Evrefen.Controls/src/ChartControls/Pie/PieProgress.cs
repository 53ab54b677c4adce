using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Controls.ChartControls.Designers;

namespace Evrefen.Controls.ChartControls.Pie
{
    /// <summary>
    /// A progress display drawn as a pie: the slice for Value (in ProgressColor) against the rest
    /// up to Maximum (in StartColor). ShowText writes ProgressPreText + percent + ProgressPostText,
    /// or ValueText / MaximumText when those are set.
    /// </summary>
    [Designer(typeof(PieProgressDesigner))]
    [ToolboxItem(true)]
    public class PieProgress : PieChart
    {
        private readonly PieChartItem _valueItem = new PieChartItem(0, Color.DarkOrange);
        private readonly PieChartItem _restItem = new PieChartItem(1, Color.LimeGreen);
        private double _minimum;
        private double _maximum = 100;
        private double _value;
        private bool _showText = true;

        public PieProgress()
        {
            Items.Add(_valueItem);
            Items.Add(_restItem);
        }

        public double Minimum
        {
            get { return _minimum; }
            set { _minimum = value; Update(); }
        }

        public double Maximum
        {
            get { return _maximum; }
            set { _maximum = value; Update(); }
        }

        public double Value
        {
            get { return _value; }
            set { _value = value; Update(); }
        }

        [DefaultValue(true)]
        public bool ShowText
        {
            get { return _showText; }
            set { _showText = value; Invalidate(); }
        }

        public string ProgressPreText { get; set; }
        public string ProgressPostText { get; set; }
        public string ValueText { get; set; }
        public string MaximumText { get; set; }

        public Color ProgressColor
        {
            get { return _valueItem.Color; }
            set { _valueItem.Color = value; Invalidate(); }
        }

        public Color StartColor
        {
            get { return _restItem.Color; }
            set { _restItem.Color = value; Invalidate(); }
        }

        /// <summary>Value as share of Minimum..Maximum, 0..1.</summary>
        public double Percent
        {
            get
            {
                double range = _maximum - _minimum;
                if (range <= 0)
                    return 0;
                return Math.Max(0, Math.Min(1, (_value - _minimum) / range));
            }
        }

        private new void Update()
        {
            double p = Percent;
            _valueItem.Weight = p;
            _restItem.Weight = 1 - p;
            Invalidate();
        }

        protected override void OnPaintText(PaintEventArgs e, RectangleF pieBounds)
        {
            if (!_showText)
                return;
            string text = !string.IsNullOrEmpty(ValueText) || !string.IsNullOrEmpty(MaximumText)
                ? (ValueText + Environment.NewLine + MaximumText).Trim()
                : ProgressPreText + ((int)Math.Round(Percent * 100)) + "%" + ProgressPostText;
            TextRenderer.DrawText(e.Graphics, text, Font, Rectangle.Round(pieBounds), ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
