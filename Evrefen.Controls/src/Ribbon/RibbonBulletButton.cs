/*
 * Draws a round ribbon button that works as a toggle and shows a ribbon tooltip below it. Mouse
 * events set IsPressed and IsHover and then call Invalidate. OnPaint reads those flags to pick the
 * selection look, a gradient for the current scheme, or no background at all. It then draws the
 * text and a 24×24 image. ColorScheme reads either its own field or ThemeManager.ColorScheme,
 * depending on UseBaseColorScheme. One tooltip form, created in the constructor, is shown and
 * hidden by the hover and leave handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Evrefen.Controls.Designers;
using Evrefen.Controls.Forms.Themes;

namespace Evrefen.Controls.Ribbon
{
    /// <summary>
    /// Ribbon bullet button.
    /// </summary>
    [Description("Raises an event when the user clicks it."), ToolboxItemFilter("System.Windows.Forms"), ToolboxItem(true), DesignTimeVisible(true), ToolboxBitmap(typeof(Button)), Designer(typeof(RibbonBulletButtonDesigner))]
    public class RibbonBulletButton : RibbonButton
    {
        /// <summary>
        /// The button's own scheme, used only while UseBaseColorScheme is false.
        /// </summary>
        private ColorScheme _colorScheme;
        private bool _useBaseColorScheme;
        /// <summary>
        /// Tooltip window created once in the constructor and reused on every hover.
        /// </summary>
        private readonly FormRibbonToolTip _ribbonToolTop;

        /// <summary>
        /// Radius of Button
        /// </summary>
        private float Radius
        {
            // Half the width, used as the corner radius for every fill and outline in OnPaint.
            // With the default 48-pixel width it is 24.0. Height plays no part, so on a button
            // that is not square the corners are sized from the width alone.
            get { return Width / 2.0f; }
        }

        /// <summary>
        /// Legt fest, ob für das Control das RibbonControl.ColorScheme
        /// oder ein eigenes benutzt werden soll
        /// oder gibt den Wert zurück.
        /// </summary>
        [DefaultValue(false), Category("Appearance"), Description("Legt fest, ob für das Control das RibbonControl.ColorScheme oder ein eigenes benutzt werden soll oder gibt den Wert zurück.")]
        public bool UseBaseColorScheme
        {
            get { return _useBaseColorScheme; }
            set
            {
                // Repaints because the flag changes where the ColorScheme getter reads from.
                _useBaseColorScheme = value;
                Invalidate();
            }
        }
        
        /// <summary>
        /// Legt das ColorSchema für den <see cref="RibbonBulletButton"/> fest
        /// oder gibt die Einstellung zurück.
        /// </summary>
        [DefaultValue(ColorScheme.Orange), Category("Appearance"), Description("Legt das ColorSchema für den RibbonBulletButton fest oder gibt die Einstellung zurück.")]
        public ColorScheme ColorScheme
        {
            get
            {
                if (UseBaseColorScheme)
                    return ThemeManager.ColorScheme;
                return _colorScheme;
            }
            set
            {
                // While the base scheme is in use, an assignment goes to ThemeManager.ColorScheme
                // and leaves _colorScheme untouched. Turning UseBaseColorScheme off later brings
                // back the earlier private value.
                if (UseBaseColorScheme)
                {
                    ThemeManager.ColorScheme = value;
                }
                else
                {
                    _colorScheme = value;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonBulletButton"/> class.
        /// </summary>
        public RibbonBulletButton()
        {
            Margin = new Padding(1);
            Padding = new Padding(2);
            TextAlign = ContentAlignment.MiddleCenter;
            // Matches the DefaultValue attribute on ColorScheme.
            _colorScheme = ColorScheme.Orange;
            // A 48×48 size makes Radius 24 and places the image at 12,12 in OnPaint.
            Height = 48;
            Width = 48;
            BackColor = Color.Black;
            Cursor = Cursors.Hand;

            // These handlers drive the tooltip. The overrides below drive the painting state.
            MouseHover += RibbonBulletButton_MouseHover;
            MouseLeave += RibbonBulletButton_MouseLeave;

            _ribbonToolTop = new FormRibbonToolTip();
        }

        #region Events

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseDown"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Each press flips the pressed state, so the button stays pressed until the next
            // press. OnMouseUp only repaints and does not clear the state.
            IsPressed = !IsPressed;
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseUp"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseEnter"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // OnPaint checks IsHover first, so while the pointer is over the button the selection
            // rendering replaces the scheme gradient.
            IsHover = true;
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseLeave"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            IsHover = false;
            Invalidate();
        }
        #endregion

        #region Painting
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            // The rectangle is one pixel smaller than the control so outlines on the right and
            // bottom edges stay inside the client area. A 48×48 button gives 0,0,47,47. A width or
            // height of 1 or less makes it non-positive, and then nothing is painted, not even the
            // text.
            var rect = new Rectangle(0, 0, Width - 1, Height - 1);
            if (rect.Width <= 0 || rect.Height <= 0) return;
            // Sets the background to transparent on every paint, replacing the black set in the
            // constructor.
            BackColor = Color.Transparent;
            // Hover takes priority. While hovering, the selection follows IsPressed. When the
            // button is only pressed, the selection is drawn as pressed. When it is neither
            // hovered nor pressed and IsFlat is set, no background is drawn, only text and image.
            if (IsHover)
            {
                RibbonControl.RenderSelection(e.Graphics, rect, Radius, IsPressed);
            }
            else if (IsPressed)
            {
                RibbonControl.RenderSelection(e.Graphics, rect, Radius, true);
            }
            else if (!IsFlat)
            {
                // A scheme value that has no case here gets no background.
                switch (ColorScheme)
                {
                    case ColorScheme.Blue:
                        Color[] colorsInner = {
                                              Color.FromArgb(225, 234, 245),
                                              Color.FromArgb(209, 223, 240),
                                              Color.FromArgb(199, 216, 237),
                                              Color.FromArgb(231, 242, 255)
                                          };
                        // The repeated 0.2 gives a hard colour step instead of a smooth blend. On
                        // a 47-pixel rectangle the first two colours fill about the top 9.4 pixels
                        // and the last two fill the rest.
                        float[] positionsInner = {0f, 0.2f, 0.2f, 1f};

                        var blendInner = new ColorBlend
                        {
                            Colors = colorsInner,
                            Positions = positionsInner
                        };

                        // The transparent start and end colours are replaced by
                        // InterpolationColors, so the four-stop blend decides the fill.
                        var pathBrushInner = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical)
                        {
                            InterpolationColors = blendInner
                        };

                        RibbonControl.FillRoundRectangle(e.Graphics, pathBrushInner, rect, Radius);
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(Color.FromArgb(141, 178, 227)), rect, Radius);
                        // Shrinks the rectangle by one pixel on each side for an inner highlight
                        // ring: 0,0,47,47 becomes 1,1,45,45. The radius stays the same.
                        rect.Offset(1, 1);
                        rect.Width -= 2;
                        rect.Height -= 2;
                        if (rect.Width <= 0 || rect.Height <= 0) return;
                        // The inner ring fades diagonally from a light colour at the top-left to
                        // transparent.
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(new LinearGradientBrush(rect, Color.FromArgb(231, 239, 248), Color.Transparent, LinearGradientMode.ForwardDiagonal)), rect, Radius);
                        break;
                    case ColorScheme.Orange:
                        Color[] colorsCentered = {
                                              Color.FromArgb(255, 254, 227),
                                              Color.FromArgb(255, 231, 151),
                                              Color.FromArgb(255, 215, 80),
                                              Color.FromArgb(255, 231, 150)
                                          };
                        // Orange puts its hard step at 40% instead of 20%, about 18.8 pixels down
                        // on a 47-pixel rectangle.
                        float[] positionsCentered = {0f, 0.4f, 0.4f, 1f};

                        var blendCentered = new ColorBlend
                        {
                            Colors = colorsCentered,
                            Positions = positionsCentered
                        };

                        var pathBrushCentered = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical)
                        {
                            InterpolationColors = blendCentered
                        };

                        RibbonControl.FillRoundRectangle(e.Graphics, pathBrushCentered, rect, Radius);
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(Color.FromArgb(210, 192, 141)), rect, Radius);
                        rect.Offset(1, 1);
                        rect.Width -= 2;
                        rect.Height -= 2;
                        if (rect.Width <= 0 || rect.Height <= 0) return;
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(new LinearGradientBrush(rect, Color.FromArgb(255, 255, 247), Color.Transparent, LinearGradientMode.ForwardDiagonal)), rect, Radius);
                        break;
                    case ColorScheme.Gray:
                        Color[] colorsGray = {
                                              Color.FromArgb(210, 214, 221),
                                              Color.FromArgb(193, 198, 207),
                                              Color.FromArgb(180, 187, 197),
                                              Color.FromArgb(231, 240, 241)
                                          };
                        float[] positionsGray = {0f, 0.2f, 0.2f, 1f};

                        var blendGray = new ColorBlend
                        {
                            Colors = colorsGray,
                            Positions = positionsGray
                        };
                        var pathBrushGray = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical)
                        {
                            InterpolationColors = blendGray
                        };

                        RibbonControl.FillRoundRectangle(e.Graphics, pathBrushGray, rect, Radius);
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(Color.FromArgb(190, 190, 190)), rect, Radius);
                        rect.Offset(1, 1);
                        rect.Width -= 2;
                        rect.Height -= 2;
                        if (rect.Width <= 0 || rect.Height <= 0) return;
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(new LinearGradientBrush(rect, Color.FromArgb(231, 233, 237), Color.Transparent, LinearGradientMode.ForwardDiagonal)), rect, Radius);
                        break;
                    case ColorScheme.Custom:
                        // Custom takes its four stops, its outline and its ring colour from
                        // RibbonControl.GetColor with different factors instead of fixed RGB
                        // values. The fill, outline and shrink steps are the same as in the other
                        // schemes.
                        Color[] colors = {
                                              RibbonControl.GetColor(1.025),
                                              RibbonControl.GetColor(1.000),
                                              RibbonControl.GetColor(0.975),
                                              RibbonControl.GetColor(1.075)
                                          };
                        float[] positions = { 0f, 0.2f, 0.2f, 1f };

                        var blend = new ColorBlend
                        {
                            Colors = colors,
                            Positions = positions
                        };

                        if (rect.Width <= 0 || rect.Height <= 0) return;
                        var pathBrush = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical)
                        {
                            InterpolationColors = blend
                        };

                        RibbonControl.FillRoundRectangle(e.Graphics, pathBrush, rect, Radius);
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(RibbonControl.GetColor(0.75)), rect, Radius);
                        rect.Offset(1, 1);
                        rect.Width -= 2;
                        rect.Height -= 2;
                        if (rect.Width <= 0 || rect.Height <= 0) return;
                        RibbonControl.DrawRoundRectangle(e.Graphics, new Pen(new LinearGradientBrush(rect, RibbonControl.GetColor(1.050), Color.Transparent, LinearGradientMode.ForwardDiagonal)), rect, Radius);
                        break;
                }
            }

            // Text is centered in the full client rectangle, not the shrunk one, and uses one
            // fixed colour whatever the scheme.
            var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            e.Graphics.DrawString(Text, Font, new SolidBrush(Color.FromArgb(21, 66, 139)), ClientRectangle, sf);
            // The image is drawn after the text, so it sits on top of it. Each offset is half the
            // size minus 12, for example 12,12 on a 48×48 button. The x offset comes from Height
            // and the y offset from Width, so they match only on a square button.
            if (Image != null)
                e.Graphics.DrawImage(Image, Height / 2 - 12, Width / 2 - 12, 24, 24);
        }

        #endregion

        #region Data
        private void RibbonBulletButton_MouseLeave(object sender, EventArgs e)
        {
            // Hides only under the same ToolTipExtender.Visible condition that the hover handler
            // uses to show it.
            if (ToolTipExtender.Visible)
                _ribbonToolTop.Hide();
        }

        private void RibbonBulletButton_MouseHover(object sender, EventArgs e)
        {
            // No tooltip is shown while the button is pressed.
            if (ToolTipExtender.Visible && !IsPressed)
            {
                // Screen position of the button's bottom-left corner, so the tooltip opens
                // directly below the button.
                var pt = PointToScreen(new Point(0, Height));
                _ribbonToolTop.Show(this, pt, ToolTipExtender);
            }
        }
        #endregion
    }
}
