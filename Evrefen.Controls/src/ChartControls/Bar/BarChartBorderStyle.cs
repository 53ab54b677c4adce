using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Evrefen.Controls.ChartControls.Bar
{
    /// <summary>
    /// Details eines Border-Style.
    /// </summary>
    [System.ComponentModel.Browsable(false), System.ComponentModel.ToolboxItem(false)]
    public class BarChartBorderStyle : Control
    {
        private BarChart _owner;
        /// <summary>
        /// All border settings live in this single pen. Style, Color and Width read and write it
        /// directly and keep no copies of their own.
        /// </summary>
        private Pen _borderpen;

        /// <summary>
        /// Ändert sich ein Parameter der BorderLine gibt es ein BorderChanged Event aus.
        /// </summary>
        public event EventHandler BorderChanged;

        /// <summary>
        /// Legt den Style für den Rahmen (Border) fest oder gibt ihn zurück.
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Description("Legt den Style für den Rahmen (Border) fest oder gibt ihn zurück.")]
        public DashStyle Style
        {
            get { return _borderpen.DashStyle; }
            set { _borderpen.DashStyle = value; OnBorderChanged(EventArgs.Empty); }
        }

        /// <summary>
        /// Legt die Rahmenfarbe fest oder gibt sie zurück.
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.DefaultValue(typeof(Color), "DarkGray"),
        System.ComponentModel.Description("Legt die Rahmenfarbe fest oder gibt sie zurück.")]
        public Color Color
        {
            get { return _borderpen.Color; }
            set { _borderpen.Color = value; OnBorderChanged(EventArgs.Empty); }
        }

        /// <summary>
        /// Legt die Stärke des Rahmen fest oder gibt den Wert zurück.
        /// </summary>
        [System.ComponentModel.DefaultValue(1.0f),
        System.ComponentModel.Description("Legt die Stärke des Rahmen fest oder gibt den Wert zurück.")]
        public float Width
        {
            get { return _borderpen.Width; }
            set { _borderpen.Width = value; OnBorderChanged(EventArgs.Empty); }
        }

        /// <summary>
        /// Returns the live pen instance, not a copy. Later changes through Style, Color or Width
        /// therefore show up in whatever draws with it.
        /// </summary>
        internal Pen Pen
        {
            get { return _borderpen; }
        }

        /// <summary>
        /// Instantiiert ein neues BorderStyle Objekt.
        /// </summary>
        /// <param name="owner">Das zugeordnete BarChart-Steuerelement.</param>
        public BarChartBorderStyle(BarChart owner)
        {
            _owner = owner;
            
            // The pen must exist before the property setters below run, because each of them
            // writes to it. Moving this line later would throw NullReferenceException.
            _borderpen = new Pen(Color.DarkGray, 1.0f);

            this.Color = Color.DarkGray;
            this.Width = 1.0f;
            // The default line is dotted, DarkGray and 1.0 wide. This must match the DefaultValue
            // attributes so the designer does not serialize unchanged values.
            this.Style = DashStyle.Dot;

        }

        /// <summary>
        /// Behandelt das BorderChanged Event Ereignis.
        /// </summary>
        /// <param name="e">leere EventArgs Parameter.</param>
        protected void OnBorderChanged(EventArgs e)
        {
            // The check avoids a NullReferenceException when no handler is attached.
            if (BorderChanged != null)
            {
                BorderChanged(this, e);
            }
        }

    }
}
