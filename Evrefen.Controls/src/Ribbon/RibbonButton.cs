/*
 * A Label-based ribbon button that paints its own rounded background and can open a context menu
 * below itself. Mouse handlers and the context menu's Closed event share the _hover and _pressed
 * flags, and OnPaint reads those flags, IsPressed and IsFlat to choose between the selection look
 * and a colour-scheme gradient. While a context menu is set, a press opens it and the button stays
 * highlighted until the menu closes or the button is pressed again. A static theme event triggers
 * repaints until Dispose unsubscribes it, and Text changes fill empty tooltip fields.
 */
using Evrefen.Controls.Designers;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Common.GetLicense;
using Evrefen.Controls.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Evrefen.Controls.Ribbon
{
    [LicenseProvider(typeof(EvrefenLicenseProvider))]
    [Designer(typeof(RibbonButtonDesigner))]
    [DesignTimeVisible(true)]
    [ToolboxBitmap(typeof(Button))]
    [ToolboxItem(true)]
    [ToolboxItemFilter("System.Windows.Forms")]
    [Description("Raises an event when the user clicks it.")]
    public class RibbonButton : Label, IRibbonBase
    {
        /// <summary>
        /// License object returned by LicenseManager.Validate in the constructor.
        /// </summary>
        private EvrefenLicense _license;
        private bool _isFlat;
        /// <summary>
        /// Public toggle state behind IsPressed. It is separate from _pressed, which only tracks
        /// the current mouse or menu press.
        /// </summary>
        private bool _isPressed;
        private bool _hover;
        private bool _pressed;
        /// <summary>
        /// Mirrors whether ContextMenuStrip is non-null, so the mouse handlers can branch on it.
        /// </summary>
        private bool _contextMenuExists;
        private bool _showArrow;
        private RibbonGroupToolTipExtender _toolTipExtender;

        [Category("Appearance")]
        [Description("Raises an event when the Popup changed.")]
        public event EventHandler Popup;

        [Category("Property Changed")]
        [Description("Raises an event when the IsPressed property was changed.")]
        public event EventHandler PressedChanged;

        /// <summary>
        /// Raised from OnClick after the base Click handlers, so Popup fires once per click.
        /// </summary>
        protected virtual void OnPopup(EventArgs e)
        {
            if (this.Popup != null)
                Popup(this, e);
        }

        protected virtual void OnPressedChanged(EventArgs e)
        {
            if (this.PressedChanged != null)
                PressedChanged(this, e);
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get => base.ContextMenuStrip;
            // Hooking Closed lets the button clear its hover and pressed highlight when the menu
            // is dismissed by any means.
            set
            {
                base.ContextMenuStrip = value;
                if (value != null)
                {
                    this.ContextMenuStrip.Closed += new ToolStripDropDownClosedEventHandler(ContextMenuStrip_Closed);
                    _contextMenuExists = true;
                }
                else
                    _contextMenuExists = false;
            }
        }

        [DefaultValue(false)]
        [Category("Appearance")]
        [Description("Legt fest, ob ein Pfeil am rechten Rand des Buttons angezeigt wird oder gibt den Wert zurück.")]
        public bool ShowArrow
        {
            get { return _showArrow;}
            set { _showArrow = value; Invalidate(); }
        }

        [DefaultValue(false)]
        [Category("Appearance")]
        [Description("Legt fest, ob der Button flach gezeichnet wird oder gibt den Wert zurück.")]
        public virtual bool IsFlat
        {
            get => _isFlat;
            set
            {
                this._isFlat = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Gibt zurück, ob der Eintrag geklickt ist oder nicht.")]
        public virtual bool IsPressed
        {
            get => _isPressed;
            // Repaints and raises PressedChanged only on a real change, so assigning the same
            // value twice fires nothing.
            set
            {
                if (this._isPressed != value)
                {
                    this._isPressed = value;
                    this.Invalidate();
                    this.OnPressedChanged(EventArgs.Empty);
                }
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Legt fest, ob die Mause sich über dem Button befindet oder nicht.")]
        protected virtual bool IsHover
        {
            get => _hover;
            set
            {
                _hover = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("Appearance")]
        [Description("ToolTip unter einem RibbonTab angezeigt werden kann.")]
        public RibbonGroupToolTipExtender ToolTipExtender => _toolTipExtender ?? (_toolTipExtender = new RibbonGroupToolTipExtender()
        {
            Image = this.Image,
        });

        public RibbonButton()
        {
            _license = (EvrefenLicense)LicenseManager.Validate(this.GetType(), this);
            // Static event: the subscription is removed in Dispose; until then the theme manager
            // repaints the button on each scheme change.
            ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;
            // UserPaint with AllPaintingInWmPaint and DoubleBuffer routes all drawing through
            // OnPaint without flicker. ResizeRedraw repaints the button on every size change.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.Margin = new Padding(1);
            this.Padding = new Padding(2);
            this.TextAlign = ContentAlignment.MiddleCenter;
            // Fills empty tooltip fields from the button text.
            this.TextChanged += new EventHandler(this.RibbonButton_TextChanged);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Runs after the handle exists, so the button keeps its set size instead of resizing
            // to its text.
            this.AutoSize = false;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            this.OnPopup(e);
        }

        /// <summary>
        /// Press state machine. If the menu is already open, a second press clears the state
        /// through the Closed handler. If a menu exists but is closed, the press opens it and marks
        /// the button hovered and pressed so it stays highlighted. With no menu, _pressed holds
        /// only until the mouse is released.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (_contextMenuExists && _pressed)     // wenn das Context Menu geöffnet ist und man nochmals auf den Button drückt
            {
                ContextMenuStrip_Closed(this, new ToolStripDropDownClosedEventArgs(ToolStripDropDownCloseReason.CloseCalled));
            }
            else if (_contextMenuExists && !_pressed)
            {
                // Point (2, Height) is in button coordinates, so the menu opens just below the
                // bottom edge, 2 px in from the left.
                this.ContextMenuStrip.Show(this, new Point(2, Height));
                _hover = true;
                _pressed = true;
            }
            else
                _pressed = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // With a menu, _pressed stays set after release and is cleared only when the menu
            // closes.
            if (!_contextMenuExists)
                _pressed = false;
            this.Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _hover = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // Hover is kept while the context menu is visible, so the button stays highlighted
            // when the pointer moves into the menu.
            if (!_contextMenuExists || (ContextMenuStrip != null && !ContextMenuStrip.Visible))
                _hover = false;

            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            // Width - 1 and Height - 1 keep the right and bottom border pixels inside the client
            // area.
            Rectangle rectangle = new Rectangle(0, 0, Width - 1, Height - 1);
            // A 7x4 arrow placed 10 px from the right edge and centred vertically. For a 60x24
            // button it is (50, 10, 7, 4).
            Rectangle arrowRect = new Rectangle(Width - 10, (Height / 2) - 2, 7, 4);

            // A 1 px wide or tall button gives a zero-size rectangle; nothing is painted, not even
            // the base label content.
            if (rectangle.Width <= 0 || rectangle.Height <= 0)
                return;
            // Precedence: hover first, drawn pressed if a press is active; then the IsPressed
            // toggle; then the scheme gradient, only when not flat. A flat, idle, unpressed button
            // gets no background.
            if (_hover)
                RibbonControl.RenderSelection(e.Graphics, rectangle, 2f, _pressed);
            else if (_isPressed)
                RibbonControl.RenderSelection(e.Graphics, rectangle, 2f, true);
            else if (!_isFlat)
                switch (ThemeManager.ColorScheme)
                {
                    case ColorScheme.Blue:
                        Color[] blendColors1 = { Color.FromArgb(225, 234, 245), Color.FromArgb(209, 223, 240), Color.FromArgb(199, 216, 237), Color.FromArgb(231, 242, 255) };
                        // The repeated 0.2 position makes a hard edge: the top 20% blends between
                        // the first two colours, then the fill jumps to the third colour and
                        // blends to the fourth at the bottom.
                        float[] blendPositions1 = new float[4] { 0, 0.2f, 0.2f, 1f };
                        ColorBlend colorBlend1 = new ColorBlend() { Colors = blendColors1, Positions = blendPositions1 };
                        LinearGradientBrush gradientBrush2Soft = new LinearGradientBrush(rectangle, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical) { InterpolationColors = colorBlend1 };
                        RibbonControl.FillRoundRectangle(e.Graphics, gradientBrush2Soft, rectangle, 2f);
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(Color.FromArgb(141, 178, 227)), rectangle, 2f);
                        // Shrinking by 1 px on each side places the inner highlight ring just
                        // inside the outer border. The ring fades diagonally to transparent.
                        rectangle.Offset(1, 1);
                        rectangle.Width -= 2;
                        rectangle.Height -= 2;
                        if (rectangle.Width <= 0 || rectangle.Height <= 0)
                            return;
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(new LinearGradientBrush(rectangle, Color.FromArgb(231, 239, 248), Color.Transparent, LinearGradientMode.ForwardDiagonal)), rectangle, 2f);
                        break;
                    case ColorScheme.Orange:
                        Color[] blendColors2 = { Color.FromArgb(255, 254, 227), Color.FromArgb(255, 231, 151), Color.FromArgb(255, 215, 80), Color.FromArgb(255, 231, 150) };
                        float[] blendPositions2 = new float[4] { 0, 0.4f, 0.4f, 1f };
                        ColorBlend colorBlend2 = new ColorBlend() { Colors = blendColors2, Positions = blendPositions2 };
                        LinearGradientBrush gradientBrush2Orange = new LinearGradientBrush(rectangle, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical) { InterpolationColors = colorBlend2 };
                        RibbonControl.FillRoundRectangle(e.Graphics, gradientBrush2Orange, rectangle, 2f);
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(Color.FromArgb(210, 192, 141)), rectangle, 2f);
                        rectangle.Offset(1, 1);
                        rectangle.Width -= 2;
                        rectangle.Height -= 2;
                        if (rectangle.Width <= 0 || rectangle.Height <= 0)
                            return;
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(new LinearGradientBrush(rectangle, Color.FromArgb(255, 255, 247), Color.Transparent, LinearGradientMode.ForwardDiagonal)), rectangle, 2f);
                        break;
                    // Gray and YellowGreen share one palette. Schemes without a case here get no
                    // background.
                    case ColorScheme.Gray:
                    case ColorScheme.YellowGreen:
                        Color[] blendColors3 = { Color.FromArgb(210, 214, 221), Color.FromArgb(193, 198, 207), Color.FromArgb(180, 187, 197), Color.FromArgb(231, 240, 241) };
                        float[] blendPositions3 = new float[4] { 0, 0.2f, 0.2f, 1f };
                        ColorBlend colorBlend3 = new ColorBlend() { Colors = blendColors3, Positions = blendPositions3 };
                        LinearGradientBrush gradientBrush2Grey = new LinearGradientBrush(rectangle, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical) { InterpolationColors = colorBlend3 };
                        RibbonControl.FillRoundRectangle(e.Graphics, gradientBrush2Grey, rectangle, 2f);
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(Color.FromArgb(190, 190, 190)), rectangle, 2f);
                        rectangle.Offset(1, 1);
                        rectangle.Width -= 2;
                        rectangle.Height -= 2;
                        if (rectangle.Width <= 0 || rectangle.Height <= 0)
                            return;
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(new LinearGradientBrush(rectangle, Color.FromArgb(231, 233, 237), Color.Transparent, LinearGradientMode.ForwardDiagonal)), rectangle, 2f);
                        break;
                    case ColorScheme.Custom:
                        // Colours come from RibbonControl.GetColor with factors around 1, so this
                        // look follows the custom scheme colour.
                        Color[] blendColors4 = { RibbonControl.GetColor(1.025), RibbonControl.GetColor(1), RibbonControl.GetColor(0.975), RibbonControl.GetColor(1.075) };
                        float[] blendPositions4 = new float[4] { 0, 0.2f, 0.2f, 1f };
                        ColorBlend colorBlend4 = new ColorBlend() { Colors = blendColors4, Positions = blendPositions4 };
                        if (rectangle.Width <= 0 || rectangle.Height <= 0)
                            return;
                        LinearGradientBrush gradientBrush2Default = new LinearGradientBrush(rectangle, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical) { InterpolationColors = colorBlend4 };
                        RibbonControl.FillRoundRectangle(e.Graphics, gradientBrush2Default, rectangle, 2f);
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(RibbonControl.GetColor(0.75)), rectangle, 2f);
                        rectangle.Offset(1, 1);
                        rectangle.Width -= 2;
                        rectangle.Height -= 2;
                        if (rectangle.Width <= 0 || rectangle.Height <= 0)
                            return;
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(new LinearGradientBrush(rectangle, RibbonControl.GetColor(1.05), Color.Transparent, LinearGradientMode.ForwardDiagonal)), rectangle, 2f);
                        break;
                }
            // The arrow is drawn over the background, and base.OnPaint runs last so the label's
            // image and text sit on top.
            if (_showArrow)
                e.Graphics.DrawImage(Resources.buttonArrow, arrowRect);
            base.OnPaint(e);
        }

        protected virtual void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // Without this, the static event would keep a reference to the disposed button and
            // keep invalidating it.
            if (disposing)
                ThemeManager.SchemeChanged -= ThemeManager_SchemeChanged;
            base.Dispose(disposing);
        }

        private void ContextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Acts only while a press is active, so a Closed event after the state was already
            // cleared does nothing.
            if (ContextMenuStrip != null && _pressed)
            {
                _hover = false;
                _pressed = false;

                // When OnMouseDown calls this with the button as sender, it repaints right
                // afterwards, so the Invalidate here is skipped.
                if (!(sender is RibbonButton))
                    Invalidate();
            }
        }

        /// <summary>
        /// Only empty tooltip fields are filled, so explicitly set values are kept. Once filled,
        /// they no longer follow the text: with Text "Save" and then "Save As", the tooltip stays
        /// "Save".
        /// </summary>
        protected virtual void RibbonButton_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.ToolTipExtender.ToolTipText))
                this.ToolTipExtender.ToolTipText = this.Text;
            if (string.IsNullOrEmpty(this.ToolTipExtender.ToolTipTitle))
                this.ToolTipExtender.ToolTipTitle = this.Text;
        }
    }
}
