/*
 * Supplies a Label whose text is drawn vertically and can also be rotated by an angle, plus three
 * small event-argument types for its change notifications. Each of the three public properties
 * stores its value, invalidates the control and then raises its matching event, so handlers run
 * after the repaint is queued. OnPaint either hands off to normal Label painting when
 * IsStandardLabel is set, or draws the text itself with a StringFormat that StraigthLabel builds
 * from TextAlign and RightToLeft. When Rotate is true, OnPaint first applies a rotation transform.
 * A license is validated on construction and released on disposal.
 */
using Evrefen.Controls.Designers;
using Evrefen.Common.GetLicense;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.CompilerServices;


namespace Evrefen.Controls
{
    /// <summary>
    /// Carries the new Rotate value to ChangeRotate handlers; it is set once in the constructor and
    /// is read-only afterwards.
    /// </summary>
    public class ChangeRotateEventArgs : EventArgs
    {
        private bool _rotate;
        public bool Rotate
        {
            get
            {
                return _rotate;
            }
        }
        public ChangeRotateEventArgs(bool rotate)
        {
            _rotate = rotate;
        }
    }

    /// <summary>
    /// Carries the new RotateRate angle to ChangeRotateRate handlers, read-only after construction.
    /// </summary>
    public class ChangeRotateRateEventArgs : EventArgs
    {
        private float _rotatenrate;
        public float RotatenRate
        {
            get
            {
                return _rotatenrate;
            }
        }
        public ChangeRotateRateEventArgs(float rotatenRate)
        {
            _rotatenrate = rotatenRate;
        }
    }

    /// <summary>
    /// Carries the new IsStandardLabel value to StandardLabel handlers, read-only after
    /// construction.
    /// </summary>
    public class StandardLabelEventArgs : EventArgs
    {
        private bool _isstandard;
        public bool IsStandard
        {
            get
            {
                return _isstandard;
            }
        }
        public StandardLabelEventArgs(bool isStandard)
        {
            _isstandard = isStandard;
        }
    }

    [LicenseProvider(typeof(EvrefenLicenseProvider)), DesignTimeVisible(true), Designer(typeof(RotationLabelDesigner))]
    public class RotationLabel : Label
    {
        private EvrefenLicense _license;
        private bool _rotate;
        /// <summary>
        /// Rotation angle in degrees, handed to Matrix.RotateAt; no range is enforced, so negative
        /// values or values beyond 360 are used as given.
        /// </summary>
        private float _rotaterate;
        private bool _standard_label;
        private System.ComponentModel.Container components;

        public event ChangeRotateEventHandler ChangeRotate;
        public event ChangeRotateRateEventHandler ChangeRotateRate;
        public event StandardLabelEventHandler StandardLabel;

        public bool Rotate
        {
            get
            {
                return _rotate;
            }
            set
            {
                _rotate = value;
                this.Invalidate();
                // The event fires on every assignment, even when the value is unchanged, because
                // no comparison is made; the same holds for RotateRate and IsStandardLabel.
                this.OnChangeRotate(new ChangeRotateEventArgs(value));
            }
        }

        public float RotateRate
        {
            get
            {
                return _rotaterate;
            }
            set
            {
                _rotaterate = value;
                this.Invalidate();
                this.OnChangeRotateRate(new ChangeRotateRateEventArgs(value));
            }
        }

        public bool IsStandardLabel
        {
            get
            {
                return _standard_label;
            }
            set
            {
                _standard_label = value;
                this.Invalidate();
                this.OnStandardLabel(new StandardLabelEventArgs(value));
            }
        }

        public RotationLabel() {
            // Validation runs first; LicenseManager.Validate throws a LicenseException when no
            // valid license is granted, so construction stops before InitializeComponent.
            this._license = (EvrefenLicense)LicenseManager.Validate(base.GetType(), this);
            InitializeComponent();
            // UserPaint with AllPaintingInWmPaint and DoubleBuffer makes OnPaint draw the whole
            // control off-screen, and ResizeRedraw repaints after each size change so the rotation
            // centre follows the new size.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.ContainerControl, true);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // The license is released whether Dispose comes from code or from the finalizer,
                // and is nulled so a repeated Dispose skips it; any exception in the whole
                // sequence is swallowed.
                if (this._license != null)
                {
                    this._license.Dispose();
                    this._license = null;
                }
                if (disposing && this.components != null)
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the container released in Dispose and hooks Resize so the label repaints at its
        /// new size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Resize += new EventHandler(this.RotationLabel_Resize);
        }

        /// <summary>
        /// Raises the event only when a handler is attached, always with this label as sender.
        /// </summary>
        protected virtual void OnChangeRotate(ChangeRotateEventArgs e)
        {
            if (this.ChangeRotate != null)
            {
                this.ChangeRotate(this, e);
            }
        }

        protected virtual void OnChangeRotateRate(ChangeRotateRateEventArgs e)
        {
            if (this.ChangeRotateRate != null)
            {
                this.ChangeRotateRate(this, e);
            }
        }

        protected virtual void OnStandardLabel(StandardLabelEventArgs e)
        {
            if (this.StandardLabel != null)
            {
                this.StandardLabel(this, e);
            }
        }

        /// <summary>
        /// Only queues a repaint; any exception is ignored.
        /// </summary>
        protected virtual void RotationLabel_Resize(object sender, System.EventArgs e)
        {
            try
            {
                this.Invalidate();
            }
            catch
            {
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle ctrlrect = this.ClientRectangle;
            SolidBrush textbrush = new System.Drawing.SolidBrush(this.ForeColor);
            try
            {
                // A standard label ignores Rotate and RotateRate and paints as a plain Label.
                if (this.IsStandardLabel)
                {
                    base.OnPaint(e);
                    return;
                }
                if (this.Rotate)
                {
                    // Rotated text is forced to MiddleCenter, which also makes StraigthLabel
                    // centre it on both axes, so it turns around the middle of the control.
                    this.TextAlign = ContentAlignment.MiddleCenter;
                    Matrix mat = new Matrix();
                    // The pivot uses integer halves of the size, so for a 101 by 40 label the text
                    // turns RotateRate degrees around (50, 20); the new matrix replaces any
                    // transform already on this Graphics.
                    mat.RotateAt(this.RotateRate, new PointF((float)(this.Width / 2), (float)(this.Height / 2)), MatrixOrder.Append);
                    e.Graphics.Transform = mat;
                }
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                // Text is laid out inside the client rectangle. Any error while drawing is caught
                // and dropped, so a failed paint leaves the control partly drawn instead of
                // raising.
                e.Graphics.DrawString(this.Text, this.Font, textbrush, ctrlrect, this.StraigthLabel());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the StringFormat for OnPaint. The vertical part of TextAlign (Top, Middle,
        /// Bottom) selects Alignment Near, Center or Far, and the horizontal part (Left, Center,
        /// Right) selects LineAlignment Near, Center or Far; for example, BottomRight gives Far and
        /// Far, and TopCenter gives Near and Center. A TextAlign outside these nine values leaves
        /// both at their defaults.
        /// </summary>
        private StringFormat StraigthLabel()
        {
            StringFormat sf = new StringFormat();
            try
            {
                if (TextAlign == ContentAlignment.BottomCenter)
                {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Far;
                }
                else if (TextAlign == ContentAlignment.BottomLeft)
                {
                    sf.LineAlignment = StringAlignment.Near;
                    sf.Alignment = StringAlignment.Far;
                }
                else if (TextAlign == ContentAlignment.BottomRight)
                {
                    sf.LineAlignment = StringAlignment.Far;
                    sf.Alignment = StringAlignment.Far;
                }
                else if (TextAlign == ContentAlignment.MiddleCenter)
                {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Center;
                }
                else if (TextAlign == ContentAlignment.MiddleLeft)
                {
                    sf.LineAlignment = StringAlignment.Near;
                    sf.Alignment = StringAlignment.Center;
                }
                else if (TextAlign == ContentAlignment.MiddleRight)
                {
                    sf.LineAlignment = StringAlignment.Far;
                    sf.Alignment = StringAlignment.Center;
                }
                else if (TextAlign == ContentAlignment.TopCenter)
                {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Near;
                }
                else if (TextAlign == ContentAlignment.TopLeft)
                {
                    sf.LineAlignment = StringAlignment.Near;
                    sf.Alignment = StringAlignment.Near;
                }
                else if (TextAlign == ContentAlignment.TopRight)
                {
                    sf.LineAlignment = StringAlignment.Far;
                    sf.Alignment = StringAlignment.Near;
                }
                // DirectionVertical is set in both branches, so the text always runs vertically;
                // RightToLeft.Yes only adds the right-to-left flag.
                if (RightToLeft == RightToLeft.Yes)
                {
                    sf.FormatFlags = StringFormatFlags.DirectionRightToLeft | StringFormatFlags.DirectionVertical;
                }
                else
                {
                    sf.FormatFlags = StringFormatFlags.DirectionVertical;
                }
            }
            catch
            {
            }
            // A new StringFormat is returned on every call, even if setting a value threw.
            return sf;
        }
    }
}
