using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using Evrefen.Controls.ChartControls.Bar;

namespace Evrefen.Controls.ChartControls.Bar
{
    /// <summary>
    /// Details eines Color-Style.
    /// </summary>
    [System.ComponentModel.Browsable(false), System.ComponentModel.ToolboxItem(false)]
    public class BarChartColorStyle : System.ComponentModel.Component
    {
        private Color _color;
        /// <summary>
        /// The transparency is held apart from Color as a 0–255 byte, where 255 is fully opaque and
        /// 0 is fully transparent.
        /// </summary>
        private byte _alpha;

        /// <summary>
        /// Tritt ein, wenn die Farbe oder der Alpha-Wert geändert wird.
        /// </summary>
        public event EventHandler ColorChanged;

        /// <summary>
        /// Legt die Farbe der linke Farbe des Farbverlaufs fest oder gibt ihn zurück.
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Color), "RoyalBlue"),
        System.ComponentModel.Description("Legt die Farbe der linke Farbe des Farbverlaufs fest oder gibt ihn zurück.")]
        public Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                // Raises ColorChanged on every assignment, even when the value is the same.
                OnColorChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Legt den Alpha-Effekt für die rechte Farbverlaufsfarbe fest oder gibt ihn zurück.
        /// </summary>
        [System.ComponentModel.DefaultValue(255),
        System.ComponentModel.Description("Legt den Alpha-Effekt für die rechte Farbverlaufsfarbe fest oder gibt ihn zurück.")]
        public byte Alpha
        {
            get { return _alpha; }
            set
            {
                _alpha = value;
                // Raises ColorChanged on every assignment, even when the value is the same.
                OnColorChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Initialisiert die BarChartColorStyle Instanz.
        /// </summary>
        public BarChartColorStyle()
        {
            // These defaults, opaque RoyalBlue, must match the DefaultValue attributes. Both
            // setters raise ColorChanged, but no handler can be attached yet.
            Alpha = 255;
            Color = Color.RoyalBlue;

        }

        /// <summary>
        /// Initialisiert die BarChartColorStyle Instanz.
        /// </summary>
        /// <param name="color">Die Farbe.</param>
        /// <param name="alpha">Der Alpha-Wert.</param>
        public BarChartColorStyle(Color color, byte alpha)
        {
            // Both setters raise ColorChanged, but no handler can be attached during construction.
            Color = color;
            Alpha = alpha;

        }

        /// <summary>
        /// Behandelt das ColorChanged Event Ereignis.
        /// </summary>
        /// <param name="e">leere EventArgs Parameter.</param>
        protected void OnColorChanged(EventArgs e)
        {
            // The check avoids a NullReferenceException when no handler is attached.
            if (ColorChanged != null)
            {
                ColorChanged(this, e);
            }
        }

    }
}
