/*
 * Holds the data and look of the bar drawn by a BarChart: its ellipse size, height value, three
 * colour styles, label and caption texts with their fonts and colours, and the text rendering
 * hint. Most setters store the value and raise a matching change event, which the owning chart may
 * subscribe to for repainting. The owner is read during construction and by the Value setter, so
 * an item needs a live control whose size is already set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;

namespace Evrefen.Controls.ChartControls.Bar
{
    /// <summary>
    /// Browsable(false) and ToolboxItem(false) keep the class out of the property listing and the
    /// toolbox; it is reached through a BarChart's Item property.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)] 
    public class BarChartItemStyle : System.ComponentModel.Component
    {
        #region Members
        /// <summary>
        /// The chart whose Height bounds Value and whose Width sets the first Size; assigned once
        /// in the constructor.
        /// </summary>
        private BarChart _owner;
        /// <summary>
        /// Colour-plus-alpha styles for the outline and the left and right gradient ends, exposed
        /// as read-only references, so callers change the style objects rather than replace them.
        /// </summary>
        private BarChartColorStyle _linestyle;
        private BarChartColorStyle _leftstyle;
        private BarChartColorStyle _rightstyle;
        private Pen _borderpen;
        private SizeF _size;
        private Font _font_infotext;
        private Font _font_text;
        private Color _forecolor_infotext;
        private Color _forecolor_text;
        private TextRenderingHint _textrendering;
        private string _text;
        private string _infotext;
        /// <summary>
        /// Bar height in pixels above the base ellipse, written only through Value so the
        /// owner-height check applies.
        /// </summary>
        private float _value;
        #endregion
        #region Events
        public event System.EventHandler LeftColorChanged;
        public event System.EventHandler LineColorChanged;
        public event System.EventHandler RightColorChanged;
        public event System.EventHandler TextChanged;
        public event System.EventHandler InfoTextChanged;
        public event System.EventHandler SizeChanged;
        public event System.EventHandler ValueChanged;
        public event System.EventHandler FontChanged;
        public event System.EventHandler ForeColorChanged;
        #endregion
        #region Properties
        [DefaultValue(typeof(float), "0")]
        [Description("Legt die Größe den Chart fest oder gibt den Wert zurück.")]
        public float Value
        {
            get
            {
                return this._value;
            }
            // If the bar plus the ellipse height and 2 pixels would exceed the owner's Height,
            // Size.Height + 2 is subtracted once, with no further clamping. Example: Height 150
            // and Size.Height 10 turn 145 into 133 (145 + 12 = 157 > 150), while 130 gives 142 and
            // stays 130. ValueChanged fires in every case, even when nothing changed.
            set
            {
                if ((float)((float)value + this.Size.Height + 2) > (float)this._owner.Height)
                {
                    value -= ((float)(this.Size.Height + 2));
                }
                this._value = value;
                this.OnValueChanged(System.EventArgs.Empty);
            }
        }
        [Browsable(true)]
        [Description("Gibt die Möglichkeit die linke Farbe des Charts zu konfigurieren.")]
        public BarChartColorStyle LeftColor
        {
            get
            {
                return this._leftstyle;
            }
        }
        [DefaultValue(typeof(TextRenderingHint), "SystemDefault")]
        [Description("Legt die Renderung für die Texte fest oder gibt den Wert zurück.")]
        public TextRenderingHint TextRendering
        {
            get
            {
                return this._textrendering;
            }
            // Only stored; no event is raised, so the chart uses it at its next paint.
            set
            {
                this._textrendering = value;
            }
        }
        [DefaultValue(typeof(Font), "Microsoft Sans Serif")]
        [Description("Legt die Schriftart für den Text und InfoText fest oder gibt den Wert zurück.")]
        public Font FontText
        {
            get
            {
                return this._font_text;
            }
            // Both font setters raise the shared FontChanged event, so a handler cannot tell which
            // font changed; the Font object is kept by reference.
            set
            {
                this._font_text = value;
                this.OnFontChanged(System.EventArgs.Empty);
            }
        }
        [DefaultValue(typeof(Font), "Microsoft Sans Serif")]
        [Description("Legt die Schriftart für den Text und InfoText fest oder gibt den Wert zurück.")]
        public Font FontInfoText
        {
            get
            {
                return this._font_infotext;
            }
            set
            {
                this._font_infotext = value;
                this.OnFontChanged(System.EventArgs.Empty);
            }
        }
        [DefaultValue(typeof(Color), "Black")]
        [Description("Legt die Schriftfarbe für den Text und InfoText fest oder gibt den Wert zurück.")]
        public Color ForeColorText
        {
            get
            {
                return this._forecolor_text;
            }
            // Both colour setters raise the same ForeColorChanged event.
            set
            {
                this._forecolor_text = value;
                this.OnForeColorChanged(System.EventArgs.Empty);
            }
        }
        [DefaultValue(typeof(Color), "Black")]
        [Description("Legt die Schriftfarbe für den Text und InfoText fest oder gibt den Wert zurück.")]
        public Color ForeColorInfoText
        {
            get
            {
                return this._forecolor_infotext;
            }
            set
            {
                this._forecolor_infotext = value;
                this.OnForeColorChanged(System.EventArgs.Empty);
            }
        }
        /// <summary>
        /// Size of the cap and base ellipses; its height also feeds the Value check, but setting
        /// Size does not re-check a Value already stored.
        /// </summary>
        [DefaultValue(typeof(Size), "150f, 54f")]
        [Description("Legt die Größe des Charts fest oder gibt ihn zurück.")]
        public SizeF Size
        {
            get
            {
                return this._size;
            }
            set
            {
                this._size = value;
                this.OnSizeChanged(System.EventArgs.Empty);
            }
        }
        [Browsable(true)]
        [Description("Gibt die Möglichkeit die rechte Farbe des Charts zu konfigurieren.")]
        public BarChartColorStyle RightColor
        {
            get
            {
                return this._rightstyle;
            }
        }
        [Browsable(true)]
        [Description("Gibt die Möglichkeit die Linienfarbe des Charts zu konfigurieren.")]
        public BarChartColorStyle LineColor
        {
            get
            {
                return this._linestyle;
            }
        }
        [DefaultValue(typeof(string), "")]
        [Description("Legt den Text im Chart fest oder ihn zurück.")]
        public string Text
        {
            get
            {
                return _text;
            }
            // The label is drawn inside the bar, below the cap.
            set
            {
                _text = value;
                OnTextChanged(EventArgs.Empty);
            }
        }
        [DefaultValue(typeof(string), "")]
        [Description("Legt die Beschreibung des Charts fest oder ihn zurück.")]
        public string InfoText
        {
            get
            {
                return _infotext;
            }
            // A non-empty caption makes the chart reserve space for it under the bar.
            set
            {
                _infotext = value;
                OnInfoTextChanged(EventArgs.Empty);
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// The owner must be assigned first and Size set before Value, because Size reads the
        /// owner's width and Value reads Size and the owner's height. With an owner 54 wide and 150
        /// high, Size becomes 50 by 10, and 40 + 12 ≤ 150 keeps Value at 40. No handler can be
        /// attached yet, so these setters raise nothing here.
        /// </summary>
        public BarChartItemStyle(BarChart owner)
        {
            this._owner = owner;
            
            this._leftstyle = new BarChartColorStyle(Color.LightSkyBlue, 255);
            this._linestyle = new BarChartColorStyle(Color.Blue, 70);
            this._rightstyle = new BarChartColorStyle(Color.RoyalBlue, 255);
            this.Size = new SizeF(_owner.Width - 4, 10);
            this.Value = 40;
            this.FontText = new Font("Microsoft Sans Serif", 8.25F);
            this.ForeColorText = Color.Black;
            this.FontInfoText = new Font("Microsoft Sans Serif", 8.25F);
            this.ForeColorInfoText = Color.Black;
            this.TextRendering = TextRenderingHint.SystemDefault;
            this._borderpen = new Pen(Color.Black, 1);
        }
        #endregion
        #region Events
        /// <summary>
        /// Each On method checks for subscribers first, so raising an event with no handlers does
        /// nothing; the methods are protected and not virtual.
        /// </summary>
        protected void OnRightColorChanged(EventArgs e)
        {
            if (RightColorChanged != null)
            {
                RightColorChanged(this, e);
            }
        }
        protected void OnLeftColorChanged(EventArgs e)
        {
            if (LeftColorChanged != null)
            {
                LeftColorChanged(this, e);
            }
        }
        protected void OnLineColorChanged(EventArgs e)
        {
            if (LineColorChanged != null)
            {
                LineColorChanged(this, e);
            }
        }
        protected void OnSizeChanged(EventArgs e)
        {
            if (SizeChanged != null)
            {
                SizeChanged(this, e);
            }
        }
        protected void OnTextChanged(EventArgs e)
        {
            if (TextChanged != null)
            {
                TextChanged(this, e);
            }
        }
        protected void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }
        protected void OnInfoTextChanged(EventArgs e)
        {
            if (InfoTextChanged != null)
            {
                InfoTextChanged(this, e);
            }
        }
        protected void OnFontChanged(EventArgs e)
        {
            if (FontChanged != null)
            {
                FontChanged(this, e);
            }
        }
        protected void OnForeColorChanged(EventArgs e)
        {
            if (ForeColorChanged != null)
            {
                // Invoke behaves like the direct calls in the other raisers.
                ForeColorChanged.Invoke(this, e);
            }
        }
        #endregion
    }
}
