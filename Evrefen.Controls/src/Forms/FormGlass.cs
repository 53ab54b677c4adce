/*
 * Turns a standard form into a borderless window that paints its own header, chamfered border,
 * caption, icon and minimise, maximise and close buttons, and handles moving, edge resizing and
 * button clicks from raw mouse events. OnResize places the three button regions against the right
 * edge, and OnPaint, OnMouseMove and OnMouseUp all read those regions to draw, highlight and act
 * on the buttons. The static FocusForm, shared by every instance, decides which form paints with
 * the active colours. When a form deactivates, its child controls are disabled and a one-second
 * timer starts repainting it; activation reverses both.
 */
using Evrefen.Common.GetLicense;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Controls.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Evrefen.Controls.Forms {
    // טופס גלאס
    /// <summary>
    /// Клас наслідує роботу стандартної Form.
    /// Має різні дзикавинки.
    /// </summary>
    [LicenseProvider(typeof(EvrefenLicenseProvider))]
    public class FormGlass : Form {
        #region Description
        /// <summary>
        /// Ліцензія для роботи FormGlass
        /// </summary>
        private readonly EvrefenLicense _license;
        /// <summary>
        /// Ширина рамки
        /// </summary>
        private const int BORDER_WIDTH = 6;
        /// <summary>
        /// Висота шапки.
        /// </summary>
        private const int HEADER_HEIGHT = 23;
        /// <summary>
        /// Регіон кнопки Мінімізації
        /// </summary>
        private Region _minRegion;
        /// <summary>
        /// Регіон кнопки Максимізації
        /// </summary>
        private Region _maxRegion;
        /// <summary>
        /// Регіон кнопки Закриття вікна
        /// </summary>
        private Region _closeRegion;
        /// <summary>
        /// Чи активна кнопка мінімізації
        /// </summary>
        private bool _isMinOn;
        /// <summary>
        /// Чи активна кнопка максімізації
        /// </summary>
        private bool _isMaxOn;
        /// <summary>
        /// Чи активна кнопка закриття вікна.
        /// </summary>
        private bool _isCloseOn;
        /// <summary>
        /// Форма що активна на даний момент
        /// </summary>
        private static FormGlass FocusForm;
        /// <summary>
        /// Стандартні настройки кольорів.
        /// </summary>
        private FormGlassColor _colorSetting;
        /// <summary>
        /// Стартова х і у, для зміни розмірів форми.
        /// </summary>
        private Point _startPoint;
        /// <summary>
        /// Чи переміщається вікно
        /// </summary>
        private bool _isWindowMoving;
        /// <summary>
        /// Чи відпушена ліва кнопка мишки
        /// </summary>
        private bool _mouseIsClickedDown;
        /// <summary>
        /// Вирівнювання тексту в заголовку
        /// </summary>
        private HorizontalAlignment _textAlign = HorizontalAlignment.Center;
        /// <summary>
        /// Контроли, вимкнені при деактивації форми
        /// </summary>
        private readonly List<Control> _disabledControls = new List<Control>();
        /// <summary>
        /// Hides Padding behind an internal getter, so code holding a FormGlass reference cannot
        /// set it through this type; the constructor fixes base.Padding at (4, 24, 5, 4) so docked
        /// children stay inside the drawn header and border.
        /// </summary>
        internal new Padding Padding => base.Padding;
        /// <summary>
        /// Вирівнювання тексту в заголовку форми.
        /// </summary>
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(typeof(HorizontalAlignment), "Center")]
        [Category("Appearance")]
        public virtual HorizontalAlignment TextAlign {
            get => _textAlign;
            // The setter does not invalidate, so a new alignment only shows on the next repaint.
            set {
                _textAlign = value;
            }
        }
        /// <summary>
        /// Кольори заливки.
        /// </summary>
        internal FormGlassColor ColorSetting {
            get {
                // Built lazily from _colorScheme, whose field initializer has already run by the
                // time any constructor or paint code reads this property.
                if (_colorSetting == null) {
                    _colorSetting = new FormGlassColor(_colorScheme);
                }
                return _colorSetting;
            }
            set {
                // Invalidate makes OnPaint redraw the header, border and body with the new
                // colours.
                _colorSetting = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Стара інтенсивность фона.
        /// </summary>
        private double _oldOpacity;
        /// <summary>
        /// Показувати/ховати кнопку Maximize
        /// </summary>
        [DefaultValue(true)]
        public new bool MaximizeBox {
            get => base.MaximizeBox;
            set {
                // OnPaint chooses between normal, highlighted and gray button images from
                // MinimizeBox, MaximizeBox and ControlBox together, so any of the three changing
                // needs a repaint.
                base.MaximizeBox = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Показувати/ховати кнопку Minimize
        /// </summary>
        [DefaultValue(true)]
        public new bool MinimizeBox {
            get => base.MinimizeBox;
            set {
                base.MinimizeBox = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Показувати/ховати кнопку Closing
        /// </summary>
        [DefaultValue(true)]
        public new bool ControlBox {
            get => base.ControlBox;
            set {
                base.ControlBox = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Colour scheme of this form; picks the header, border and back colours.
        /// </summary>
        private ColorScheme _colorScheme = ThemeManager.ColorScheme;
        /// <summary>
        /// Setting the scheme replaces the whole FormGlassColor through ColorSetting, which also
        /// triggers the repaint.
        /// </summary>
        [Category("Appearance")]
        public ColorScheme ColorScheme {
            get => _colorScheme;
            set {
                _colorScheme = value;
                ColorSetting = new FormGlassColor(value);
            }
        }
        /// <summary>
        /// The icon is shown in the taskbar/tray only, not in the form's header.
        /// </summary>
        [DefaultValue(false)]
        [Category("Appearance")]
        public bool ShowIconOnlyInTray { get; set; }
        /// <summary>
        /// Dims the form while the mouse button is held on it (moving/resizing).
        /// </summary>
        [DefaultValue(true)]
        [Category("Behavior")]
        public bool UseOpacityEffectAtMoving { get; set; } = true;
        #endregion
        // טופס גלאס
        /// <summary>
        /// Ініціалізація FormGlass
        /// </summary>
        public FormGlass() {
            // LicenseManager.Validate throws a LicenseException when no licence can be granted, so
            // construction fails rather than producing an unlicensed form.
            _license = (EvrefenLicense)LicenseManager.Validate(GetType(), this);
            _minRegion = new Region();
            _maxRegion = new Region();
            _closeRegion = new Region();
            _startPoint = new Point(0, 0);
            // InitializeComponent sets FormBorderStyle to FixedSingle, so the lines after it must
            // run later to switch to the custom, border-less frame.
            InitializeComponent();
            base.Padding = new Padding(4, 24, 5, 4);
            FormBorderStyle = FormBorderStyle.None;
            // With UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer the whole frame,
            // background included, is drawn in OnPaint into an off-screen buffer.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // ResizeRedraw is needed because the border path, body rectangle and caption position
            // all depend on Width and Height.
            SetStyle(ControlStyles.ResizeRedraw, true);
        }
        /// <summary>
        /// The chained default constructor has already validated once; this body then either keeps
        /// the given licence or validates again.
        /// </summary>
        public FormGlass(EvrefenLicense license)
            : this() {
            // A null licence, or an object of a derived type, falls back to validating through
            // LicenseManager. Only an exact EvrefenLicense is kept as given.
            if ((license == null) || (license.GetType() != typeof(EvrefenLicense))) {
                _license = (EvrefenLicense)LicenseManager.Validate(GetType(), this);
            } else {
                _license = license;
            }
        }
        #region Виклики
        protected override void OnDeactivate(EventArgs e) {
            base.OnDeactivate(e);
            // The timer's tick repaints this form while it is not FocusForm, so it switches to the
            // inactive colours.
            timerBackGround.Start();
            // Children are disabled here and remembered in _disabledControls so OnActivated can
            // re-enable exactly those.
            DisableAllControls();
        }
        protected override void OnActivated(EventArgs e) {
            base.OnActivated(e);
            // FocusForm is not cleared on deactivation, so a form keeps the active colours until
            // another FormGlass activates.
            FocusForm = this;
            timerBackGround.Stop();
            Invalidate();
            EnableAllControls();
        }
        protected override void OnLocationChanged(EventArgs e) {
            base.OnLocationChanged(e);
            Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e) {
            StringFormat stringFormat = null;
            base.OnPaint(e);
            // The whole surface is cleared and filled with the header colour first; the body
            // rectangle is painted over it further down.
            e.Graphics.Clear(Color.White);
            if (FocusForm == this) {
                e.Graphics.FillRectangle(new SolidBrush(ColorSetting.ActiveHeaderColor), new Rectangle(new Point(0, 0), Size));
            } else {
                e.Graphics.FillRectangle(new SolidBrush(ColorSetting.HeaderColor), new Rectangle(new Point(0, 0), Size));
            }

            // _mouseIsClickedDown is only set by a press below the header, so the faster,
            // lower-quality settings apply while the form is being resized.
            if (_mouseIsClickedDown) {
                e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
                e.Graphics.CompositingQuality = CompositingQuality.HighSpeed;
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            } else {
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            }

            Rectangle lastRect;

            // path1 is the visible outline, with each corner cut by 2 px; for a 300x200 form its
            // top edge runs from (2,0) to (296,0), then diagonally to (298,2).
            GraphicsPath path1 = new GraphicsPath();
            path1.AddLine(2, 0, Width - 4, 0);
            path1.AddLine(Width - 4, 0, Width - 2, 2);
            path1.AddLine(Width - 2, 2, Width - 2, Height - 4);
            path1.AddLine(Width - 2, Height - 4, Width - 4, Height - 2);
            path1.AddLine(Width - 4, Height - 2, 2, Height - 2);
            path1.AddLine(2, Height - 2, 0, Height - 4);
            path1.AddLine(0, Height - 4, 0, 2);
            path1.AddLine(0, 2, 2, 0);

            // This path sits one pixel further out and becomes the window Region, clipping the
            // form to the same chamfered shape so the cut corners are transparent.
            GraphicsPath path = new GraphicsPath();
            path.AddLine(2, 0, Width - 3, 0);
            path.AddLine(Width - 3, 0, Width - 1, 2);
            path.AddLine(Width - 1, 2, Width - 1, Height - 3);
            path.AddLine(Width - 1, Height - 4, Width - 4, Height - 1);
            path.AddLine(Width - 4, Height - 1, 2, Height - 1);
            path.AddLine(2, Height - 1, 0, Height - 4);
            path.AddLine(0, Height - 4, 0, 2);
            path.AddLine(0, 2, 2, 0);

            // The Region is rebuilt on every paint, so it follows the current size without a
            // separate resize handler.
            Region = new Region(path);

            BackColor = ColorSetting.BackColor;
            if (FocusForm == this) {
                e.Graphics.DrawPath(new Pen(ColorSetting.ActiveBorderColor), path1);
            } else {
                e.Graphics.DrawPath(new Pen(ColorSetting.BorderColor), path1);
            }
            // Body area below the header: for 300x200 it is (3, 23, 292, 172), ending at x 295 and
            // y 195 inside the outline.
            Rectangle rect = new Rectangle(3, HEADER_HEIGHT, Width - 8, Height - 28);
            e.Graphics.FillRectangle(new SolidBrush(ColorSetting.BackColor), rect);
            if (FocusForm == this) {
                e.Graphics.DrawRectangle(new Pen(ColorSetting.ActiveBorderColor), rect);
            } else {
                e.Graphics.DrawRectangle(new Pen(ColorSetting.BorderColor), rect);
            }
            // A background image is stretched to the body rectangle, not drawn under the header.
            if (BackgroundImage != null) {

                e.Graphics.DrawImage(BackgroundImage, rect);
            }
            if (Icon != null && !ShowIconOnlyInTray) {
                // The icon takes the header's left 16x18 px cell, which is why left-aligned text
                // is moved 21 px right below.
                e.Graphics.DrawIcon(Icon, new Rectangle(3, 3, 16, 18));
            }
            // The caption uses the full client rectangle moved 5 px down; with no system border
            // the client width equals Width.
            lastRect = ClientRectangle;
            lastRect.Y += 5;
            stringFormat = new StringFormat();
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            if (TextAlign == HorizontalAlignment.Center) {
                stringFormat.Alignment = StringAlignment.Center;
            } else if (TextAlign == HorizontalAlignment.Left) {
                stringFormat.Alignment = StringAlignment.Near;
                lastRect.X += 21;
            } else if (TextAlign == HorizontalAlignment.Right) {
                stringFormat.Alignment = StringAlignment.Far;
                if (MinimizeBox || MaximizeBox) {
                    // Only X moves and the width stays, so the right edge moves left by 100 px;
                    // for Width 300 the text ends at x 200, just before the minimise button at
                    // 202.
                    lastRect.X -= 24 * 4 + 4;
                } else if (ControlBox) {
                    // With only the close button the caption's right edge moves left by 55 px,
                    // clearing the 41 px close image that starts at Width - 50.
                    lastRect.X -= 55;
                }
            }
            e.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), lastRect, stringFormat);

            // When only one of minimise and maximise is enabled, the other is still drawn in gray
            // so the two buttons always appear as a pair.
            if (MinimizeBox && ControlBox) {
                if (_isMinOn) {
                    e.Graphics.DrawImage(Resources.Minimize_square_High, _minRegion.GetBounds(e.Graphics));
                } else {
                    e.Graphics.DrawImage(Resources.Minimize_square, _minRegion.GetBounds(e.Graphics));
                }
            } else if (MaximizeBox && ControlBox) {
                e.Graphics.DrawImage(Resources.Minimize_square_gray, _minRegion.GetBounds(e.Graphics));
            }

            if (MaximizeBox && ControlBox) {
                if (_isMaxOn) {
                    e.Graphics.DrawImage(Resources.Maximize_square_High, _maxRegion.GetBounds(e.Graphics));
                } else {
                    e.Graphics.DrawImage(Resources.Maximize_square, _maxRegion.GetBounds(e.Graphics));
                }
            } else if (MinimizeBox && ControlBox) {
                e.Graphics.DrawImage(Resources.Maximize_square_gray, _maxRegion.GetBounds(e.Graphics));
            }

            // The square close image is used beside the other buttons; the plain Close image is
            // used when it is the only button, in the same 41 px region.
            if (MinimizeBox || MaximizeBox) {
                if (ControlBox) {
                    if (_isCloseOn) {
                        e.Graphics.DrawImage(Resources.Close_square_High, _closeRegion.GetBounds(e.Graphics));
                    } else {
                        e.Graphics.DrawImage(Resources.Close_square, _closeRegion.GetBounds(e.Graphics));
                    }
                }
            } else if (ControlBox) {
                if (_isCloseOn) {
                    e.Graphics.DrawImage(Resources.CloseHigh, _closeRegion.GetBounds(e.Graphics));
                } else {
                    e.Graphics.DrawImage(Resources.Close, _closeRegion.GetBounds(e.Graphics));
                }
            }
        }

        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            try {
                // Regions are anchored to the right edge; for Width 300 minimise covers x 202–225,
                // maximise 226–249 and close 250–290, all at y 1–16.
                _minRegion = new Region(new Rectangle(Width - 98, 1, 24, 16));
                _maxRegion = new Region(new Rectangle(Width - 74, 1, 24, 16));
                _closeRegion = new Region(new Rectangle(Width - 50, 1, 41, 16));
            } catch (Exception) {
            }
        }
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            // base.OnMouseDown has already raised MouseDown, so FormGlass_MouseDown's opacity
            // change happens before these flags are set.
            _startPoint = e.Location;
            if (e.Y < HEADER_HEIGHT) {
                // A header press counts as a move only away from the buttons, which are handled on
                // mouse up.
                if (!_minRegion.IsVisible(e.Location) && !_maxRegion.IsVisible(e.Location) && !_closeRegion.IsVisible(e.Location)) {
                    _isWindowMoving = true;
                }
            } else {
                _mouseIsClickedDown = true;
            }
        }
        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
        }
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);

            // Each of the three blocks makes its button the only highlighted one, and the
            // !_isXxxOn test keeps it from repainting on every move inside the same button.
            if (_minRegion.IsVisible(e.Location) && !_isMinOn) {
                _isMinOn = true;
                _isMaxOn = false;
                _isCloseOn = false;
                Cursor = Cursors.Hand;
                Invalidate(_minRegion);
                Invalidate(_closeRegion);
                Invalidate(_maxRegion);
            }

            if (_maxRegion.IsVisible(e.Location) && !_isMaxOn) {
                _isMinOn = false;
                _isCloseOn = false;
                _isMaxOn = true;
                Cursor = Cursors.Hand;
                Invalidate(_minRegion);
                Invalidate(_maxRegion);
                Invalidate(_closeRegion);
            }
            if (_closeRegion.IsVisible((e.Location)) && !_isCloseOn) {
                _isMinOn = false;
                _isMaxOn = false;
                _isCloseOn = true;
                Cursor = Cursors.Hand;
                Invalidate(_minRegion);
                Invalidate(_closeRegion);
                Invalidate(_maxRegion);
            }




            // e.Location is relative to the form, which moves with it, so _startPoint stays the
            // grab offset: grabbed at (50,10), pointer at (55,12) moves the form 5 right and 2
            // down, putting the pointer back at (50,10).
            if (_isWindowMoving) {
                Left += e.X - _startPoint.X;
                Top += e.Y - _startPoint.Y;
            }
            // For 300x200: x > 294 with 23 ≤ y ≤ 184 is the right edge, x > 284 with y > 184 the
            // bottom-right corner, and y > 194 the bottom edge.
            if (e.X > Width - BORDER_WIDTH && e.Y >= HEADER_HEIGHT && e.Y <= Height - BORDER_WIDTH - 10) {
                Cursor = Cursors.SizeWE;
            } else if (e.X > Width - BORDER_WIDTH - 10 && e.Y > Height - BORDER_WIDTH - 10) {
                Cursor = Cursors.SizeNWSE;
            } else if (e.Y > Height - BORDER_WIDTH) {
                Cursor = Cursors.SizeNS;
            } else if (!_mouseIsClickedDown) {
                Cursor = Cursors.Default;
            }
            // The form does not move while resizing, so _startPoint is reset after each step and
            // every move adds only its own delta.
            if (_mouseIsClickedDown && Cursor == Cursors.SizeWE) {
                Width += e.X - _startPoint.X;
                _startPoint = e.Location;
            }

            if (_mouseIsClickedDown && Cursor == Cursors.SizeNWSE) {
                Width += e.X - _startPoint.X;
                Height += e.Y - _startPoint.Y;
                _startPoint = e.Location;
            }

            if (_mouseIsClickedDown && Cursor == Cursors.SizeNS) {
                Height += e.Y - _startPoint.Y;
                _startPoint = e.Location;
            }


            // Leaving a highlighted button clears its flag and repaints the whole form so the
            // normal image returns.
            if (!_minRegion.IsVisible(e.Location) && _isMinOn) {
                _isMinOn = false;
                Invalidate();
            }
            if (!_maxRegion.IsVisible(e.Location) && _isMaxOn) {
                _isMaxOn = false;
                Invalidate();
            }
            if (!_closeRegion.IsVisible(e.Location) && _isCloseOn) {
                _isCloseOn = false;
                Invalidate();
            }
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            // A button acts when the mouse is released over it, whatever was pressed before. Close
            // does not act while ControlBox is off, and neither do the others.
            if (_minRegion.IsVisible(e.Location) && MinimizeBox && ControlBox) {
                WindowState = FormWindowState.Minimized;
            }


            if (_maxRegion.IsVisible(e.Location) && MaximizeBox && ControlBox) {
                if (WindowState == FormWindowState.Normal) {
                    WindowState = FormWindowState.Maximized;
                } else {
                    WindowState = FormWindowState.Normal;
                }
            }

            if (_closeRegion.IsVisible(e.Location) && ControlBox) {
                Close();
            }

            // Resets drag state after any button action; FormGlass_MouseUp already restored
            // opacity inside base.OnMouseUp.
            Cursor = Cursors.Default;
            _mouseIsClickedDown = false;
            _isWindowMoving = false;
            _startPoint = new Point(0, 0);
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e) {
            base.OnMouseDoubleClick(e);
            // Only a double-click in the header toggles the state, and unlike OnMouseUp this path
            // does not check ControlBox.
            if (e.Y >= HEADER_HEIGHT || !MaximizeBox) {
                return;
            }
            if (WindowState != FormWindowState.Maximized) {
                WindowState = FormWindowState.Maximized;
            } else {
                WindowState = FormWindowState.Normal;
            }
        }
        private void timerBackGround_Tick(object sender, EventArgs e) {
            if (this != FocusForm) {
                // Invalidate(false) repaints the form itself but not its child controls.
                Invalidate(false);
            }
        }
        private void FormGlass_MouseDown(object sender, MouseEventArgs e) {
            // The opacity in effect at press time is saved so FormGlass_MouseUp can restore it;
            // this runs for header and body presses alike.
            _oldOpacity = Opacity;
            if (UseOpacityEffectAtMoving) Opacity = .8;
        }

        private void FormGlass_MouseUp(object sender, MouseEventArgs e) {
            if (UseOpacityEffectAtMoving) Opacity = _oldOpacity;
        }
        // Робить активними всі контроли на формі
        private void EnableAllControls() {
            // Re-enables only what DisableAllControls turned off, then empties the list so a later
            // deactivation starts fresh.
            if (Controls == null) {
                return;
            }
            foreach (Control item in _disabledControls) {
                item.Enabled = true;
            }
            _disabledControls.Clear();
        }

        private void DisableAllControls() {
            if (Controls == null) {
                return;
            }
            // Only direct children that are currently enabled are turned off and recorded, so
            // controls that were already disabled stay disabled after activation.
            foreach (Control item in Controls) {
                if (item.Enabled) {
                    item.Enabled = false;
                    _disabledControls.Add(item);
                }
            }
        }
        #endregion

        /// <summary>
        /// components owns the timer, so disposing the container in Dispose also stops and releases
        /// it.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.Timer timerBackGround;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer starts enabled at 1000 ms, and several values here, such as the border style
        /// and back colour, are later overridden by the constructor and OnPaint.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            timerBackGround = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            timerBackGround.Enabled = true;
            timerBackGround.Interval = 1000;
            timerBackGround.Tick += new EventHandler(timerBackGround_Tick);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(292, 296);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "FormGlass";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Form";
            MouseUp += new MouseEventHandler(FormGlass_MouseUp);
            MouseDown += new MouseEventHandler(FormGlass_MouseDown);
            ResumeLayout(false);
        }
    }
}
