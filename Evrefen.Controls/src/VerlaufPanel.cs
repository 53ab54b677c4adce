/*
 * Paints a panel's background as a two-color linear gradient and raises an event whenever one of
 * the four gradient settings changes. Each setter stores its value, raises its event with a
 * VerlaufEventArgs carrying the full current set of settings, and invalidates the control so
 * OnPaintBackground redraws with the new values. The constructor validates a license through
 * LicenseManager, turns on user painting and double buffering, and then assigns the initial
 * colors, angle and orientation through the setters. Painting uses the angle-based brush unless
 * RotationRate is zero, in which case Vertical decides between a vertical and a horizontal
 * gradient.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Evrefen.Common.GetLicense;
using Evrefen.Controls.Designers;

namespace Evrefen.Controls
{
    /// <summary>
    /// Diese Klasse dient zum anzeigen von generische Panel mit Verlaufsfunktion.
    /// </summary>
    [LicenseProvider(typeof(EvrefenLicenseProvider))]
    [Designer(typeof(Evrefen.Controls.Designers.VerlaufPanelDesigner))]
    [DesignTimeVisible(true)]
    public class VerlaufPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// License returned by LicenseManager.Validate in the constructor; Dispose releases it
        /// whether or not disposing is true.
        /// </summary>
        private EvrefenLicense _license;

		private System.ComponentModel.Container components;

        #region member
        private System.Drawing.Color _leftcolor = Color.CornflowerBlue;
        private Color _rightcolor = Color.WhiteSmoke;
        private bool _vertical;
        /// <summary>
        /// Gradient angle in degrees; any nonzero value overrides _vertical when OnPaintBackground
        /// chooses the brush.
        /// </summary>
        private float _rotationrate;
        #endregion
        #region public event
        public event VerlaufEventHandler ChangeLeftColor;
        public event VerlaufEventHandler ChangeRightColor;
        public event VerlaufEventHandler IsVertical;
        public event VerlaufEventHandler ChangeRotationRate;
        #endregion
        #region public events methode
        protected virtual void OnChangeLeftColor(VerlaufEventArgs e)
        {
            // The event is raised only when at least one handler is attached; the three methods
            // below follow the same pattern.
            if (ChangeLeftColor != null)
                ChangeLeftColor(this, e);
        }
        protected virtual void OnChangeRightColor( VerlaufEventArgs e)
        {
            if (ChangeRightColor != null)
                ChangeRightColor(this, e);
        }
        protected virtual void OnIsVertical( VerlaufEventArgs e)
        {
            if (IsVertical != null)
                IsVertical(this, e);
        }
        protected virtual void OnRotationRate( VerlaufEventArgs e)
        {
            if (ChangeRotationRate != null)
                ChangeRotationRate(this, e);
        }
        #endregion
        #region public Property Tree
        [Category("Appearance"),DefaultValue(typeof(Color),"200, 226, 247"),
            Description("Legt die linke Farbe des Verlaufs fest.")]
        public System.Drawing.Color LeftColor
        {
            get { return _leftcolor; }
            set
            {
                _leftcolor = value;
                // The args carry the new left color together with the current right color,
                // orientation and angle, so handlers see the complete state after the change.
                OnChangeLeftColor(new VerlaufEventArgs(_vertical,
                    value, _rightcolor, _rotationrate));
                this.Invalidate();
            }
        }
        
        [Category("Appearance"),DefaultValue(typeof(Color),"CornflowerBlue"),
        Description("Legt die rechte Farbe des Verlaufs fest.")]
        public System.Drawing.Color RightColor
        {
            get { return _rightcolor; }
            set
            {
                _rightcolor = value;
                OnChangeRightColor(new VerlaufEventArgs(_vertical,
                    _leftcolor, value, _rotationrate));
                this.Invalidate();
            }
        }

        [Category("Appearance"),DefaultValue(false),
        Description("Legt fest, ob der Verlauf horizontal oder Vertical verläuft.")]
        public bool Vertical
        {
            get { return _vertical; }
            set
            {
                _vertical = value;
                OnIsVertical(new VerlaufEventArgs(value,
                    _leftcolor, _rightcolor, _rotationrate));
                this.Invalidate();
            }
        }
        
        /// <summary>Same as Vertical (name used by older forms).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Vertikal
        {
            // Forwards to Vertical so the IsVertical event and the repaint happen exactly as
            // through the visible property; hidden from the designer so it is not written into
            // form code.
            get { return Vertical; }
            set { Vertical = value; }
        }

        [Category("Appearance"),DefaultValue(250.0f),
        Description("Legt gibt die Gradzahl an, in der der Verlauf gezeichnet werden soll.")]
        public float RotationRate
        {
            get { return (_rotationrate); }
            set
            {
                _rotationrate = value;
                OnRotationRate(new VerlaufEventArgs(_vertical,
                    _leftcolor, _rightcolor, value));
                this.Invalidate();
            }
        }
        #endregion	
		#region private constructor/destructor
        public VerlaufPanel()
		{
            try
            {
                // Validate throws a LicenseException when no valid license is granted; the empty
                // catch below then leaves the panel without the styles and initial colors set
                // after this call.
                _license = ((EvrefenLicense)System.ComponentModel.LicenseManager.Validate(
                    this.GetType(),
                    this));
                
				InitializeComponent();
		 
                // VerlaufPanel
                // -> Warum auch immer diese Property 2007 im Designer nicht unterstützt wird 
                //    muß das hier explizit gesetzt werden
                this.SetStyle(ControlStyles.ResizeRedraw, true);
                // With AllPaintingInWmPaint and UserPaint the background is drawn by this class
                // during WM_PAINT, and DoubleBuffer composes it off-screen to avoid flicker while
                // resizing.
                this.SetStyle(ControlStyles.AllPaintingInWmPaint,true);
                this.SetStyle(ControlStyles.UserPaint,true);
                this.SetStyle(ControlStyles.DoubleBuffer,true);
                this.SetStyle(ControlStyles.SupportsTransparentBackColor,true);
                this.SetStyle(ControlStyles.ContainerControl,true);
                // Initial values go through the setters, so each one raises its event and
                // invalidates; handlers attached after construction never see these calls.
                LeftColor = Color.FromArgb(255,200, 226, 247);
                RightColor = Color.CornflowerBlue;
                RotationRate = 250;
                Vertical = false;                
			}
			catch{}
		}		
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The license is released outside the disposing check, so it is also freed when
                // Dispose is called from the finalizer.
                if (null != _license)
                {
                    _license.Dispose();
                    _license = null;
                }
                if (disposing)
                {
                    if (null != components)
                    { components.Dispose(); }
                }
                base.Dispose(disposing);
            }
            catch
            { }
        }
		private void InitializeComponent()
		{
		}
		#endregion
		#region Methode 
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				// The gradient is drawn before base painting, so Paint handlers run by
				// base.OnPaint draw on top of it.
				this.OnPaintBackground(e);
				base.OnPaint(e);
			}
			catch{}
		}
		protected override void OnPaintBackground(PaintEventArgs e)
		{
            System.Drawing.Drawing2D.LinearGradientBrush _verlaufbrush;
            _verlaufbrush =null;
            
            try
			{
                // A zero width or height gives an empty rectangle that cannot define a gradient,
                // so nothing is drawn.
                if ((this.Height > 0) && (this.Width > 0))
                {                    
                    base.OnPaintBackground(e);

                    // Example: with the default RotationRate of 250 the angle brush is used and
                    // Vertical has no effect; only once RotationRate is set to 0 does Vertical
                    // choose between top-to-bottom and left-to-right.
                    if (RotationRate != 0.0f)
                    {
                        _verlaufbrush = new LinearGradientBrush(ClientRectangle,
                            LeftColor, RightColor, RotationRate);
                    }
                    else if (this.Vertical)
                    {
                        _verlaufbrush = new LinearGradientBrush(ClientRectangle,
                            LeftColor, RightColor, LinearGradientMode.Vertical);
                    }
                    else
                    {
                        _verlaufbrush = new LinearGradientBrush(ClientRectangle,
                            LeftColor, RightColor, LinearGradientMode.Horizontal);
                    }

                    _verlaufbrush.GammaCorrection = true;
					e.Graphics.FillRectangle(_verlaufbrush,this.ClientRectangle);
                    // Set after the fill, so anti-aliasing affects only later drawing on this
                    // Graphics in the same paint pass.
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                }
			}
			catch{}
            finally
            {
                // Runs even when the fill throws, so the GDI+ brush is released on every path.
                if (_verlaufbrush != null)
                    _verlaufbrush.Dispose();
            }
		}
        protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			try
			{
				// Refresh invalidates and repaints at once, so the gradient is stretched to the
				// new size immediately.
				this.Refresh();
			}
			catch{}
		}
		#endregion
    }
}
