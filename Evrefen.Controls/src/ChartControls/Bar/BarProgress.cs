namespace Evrefen.Controls.ChartControls.Bar
{
    using System.ComponentModel;
    using System.Drawing;

    using Evrefen.Controls.ChartControls.Designers;

    /// <summary>
    ///     Mit diesem Balken können Sie ein Fortschrittsbalken für einen Chart definieren. Das
    ///     erste Item im geerbten Items stellt den Fortschirttsbalken dar.
    /// </summary>
    [ToolboxBitmap(typeof(BarProgress))]
    [Designer(typeof(BarProgressDesigner))]
    [DesignTimeVisible(true)]
    [DefaultProperty("BarProgress")]
    public class BarProgress : BarChart
    {
        #region Fields

        #region Private Fields

        private int _maximum;
        private int _minimum;
        private int _value;
        private string _posttext;
        private string _pretext;
        private bool _showtext;
        #endregion

        #endregion Fields

        #region Properties

        #region Public Properties

        /// <summary>
        /// Legt den Text fest, der hinter dem Text über dem Progress angezeigt wird.
        /// </summary>
        [Browsable(true)]
        [Category("Progress")]
        [DefaultValue("%")]
        [Description("Legt den Text fest, der hinter dem Text über dem Progress angezeigt wird oder gibt ihn zurück.")]
        public virtual string ProgressPostText
        {
            get { return _posttext; }
            set
            {
                // Only the next Value assignment puts this text into the label.
                _posttext = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Legt den Text fest, der vor dem Text über dem Progress angezeigt wird.
        /// </summary>
        [Browsable(true)]
        [Category("Progress")]
        [DefaultValue("%")]
        [Description("Legt den Text fest, der vor dem Text über dem Progress angezeigt wird oder gibt ihn zurück.")]
        public virtual string ProgressPreText
        {
            get { return _pretext; }
            set
            {
                _pretext = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Legt fest ob der Text über den Progress gezeigt wird oder nicht.
        /// </summary>
        [Browsable(true)]
        [Category("Progress")]
        [DefaultValue(true)]
        [Description("Legt fest ob der Text über den Progress gezeigt wird oder nicht.")]
        public virtual bool ShowText
        {
            get { return _showtext; }
            set
            {
                _showtext = value;
                // The Value setter only writes the label while ShowText is true, so turning it off
                // must clear the old text here.
                if (!value) Item.Text = null;
                Invalidate();
            }
        }

        /// <summary>
        ///     Legt den Maximalwert für den Fortschrittsbalken fest.
        /// </summary>
        [Browsable(true)]
        [Category("Progress")]
        [DefaultValue(100)]
        [Description("Legt den Maximalwert für den Progress fest oder gibt ihn zurück.")]
        public virtual int Maximum
        {
            get { return _maximum; }
            set
            {
                // Setting the maximum does not rescale the current bar. The new scale applies from
                // the next Value assignment.
                _maximum = value;
                Invalidate();
            }
        }

        /// <summary>
        ///     Legt den Minimalwert für den Fortschrittsbalken fest.
        /// </summary>
        [Browsable(true)]
        [Category("Progress")]
        [DefaultValue(0)]
        [Description("Legt den Minimalwert für den Progress fest oder gibt ihn zurück.")]
        public virtual int Minimum
        {
            get { return _minimum; }
            set
            {
                _minimum = value;
                Invalidate();
            }
        }

        /// <summary>
        ///     Legt den aktuellen Wert für den Fortschrittsbalken fest.
        /// </summary> 
        [Browsable(true)]
        [Category("Progress")]
        [DefaultValue(0)]
        [Description("Legt den aktuellen Wert für den Progress fest oder gibt ihn zurück.")]
        public virtual int Value
        {
            get { return _value; }
            set
            {
                _value = value;
                // A maximum of zero is replaced by 100 and kept in the field, so the divisions
                // below never divide by zero.
                if (_maximum == 0) _maximum = 100;
                var max = System.Convert.ToSingle(_maximum);
                var val = System.Convert.ToSingle(value);
                var valmax = 0F;
                // The "#,###" format writes nothing for zero, so a value of 0 shows only the pre
                // and post texts. The label is only rebuilt here, so changes to ProgressPreText,
                // ProgressPostText or ShowText appear in the label after the next Value
                // assignment.
                if (_showtext)
                    Item.Text = $"{_pretext}{value.ToString(@"#,###")}{_posttext}";
                if (max > 100)
                {
                    // Both branches give the same result, (Height - 12) * value / maximum. For
                    // example, with Height 112, maximum 200 and value 50, valmax is 1, val becomes
                    // 25 and the bar is 25 units high. With maximum 100 and value 50, it is 50
                    // units high.
                    valmax = System.Convert.ToSingle(Height - 12) / 100;
                    val = (val * 100) / max;
                    if (Height == 0)
                        Item.Value = 0;
                    else Item.Value = valmax * val;
                }

                else
                {
                    // A zero height gives a zero bar. Otherwise, 12 units of the height are left
                    // out of the scale.
                    if (Height == 0)
                        valmax = 0;
                    else
                        valmax = System.Convert.ToSingle(Height - 12) / max;
                    // Minimum is not part of the scaling. The bar always grows from zero.
                    Item.Value = valmax * val;
                }

                Invalidate();
            }
        }
        #endregion Public Properties

        #endregion Properties
        #region Constructors (1)

        /// <summary>
        ///     Initialisiert eine neue Instanz der Evrefen.Controls.ChartControls.Bar.BarProgress
        ///     Klasse.
        /// </summary>
        public BarProgress()
        {
            _maximum = 100;
            _minimum = 0;
            _value = 0;
            _posttext = @"%";
            _showtext = true;
            // Sets the bar to zero directly, because the Value setter is not called during
            // construction.
            Item.Value = 0F;
        }

        #endregion Constructors
    }
}
