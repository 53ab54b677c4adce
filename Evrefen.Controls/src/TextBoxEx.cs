/*
 * Wraps a borderless TextBox inside a UserControl that paints its own rounded border, background
 * and focus underline. The inner box's text, key, validation and focus events are re-raised
 * through same-named events declared here, with the wrapper as sender; its focus changes also set
 * the HasFocus flag and trigger a repaint. Appearance properties store their value, push it to the
 * inner box where it applies, and invalidate. OnPaint and OnResize both call PositionTextBox,
 * which keeps a 5 pixel margin and, for a single-line box, sizes the control to the inner box's
 * height. A license is validated at construction.
 */
using Evrefen.Controls.Designers;
using Evrefen.Common.GetLicense;
using Evrefen.Controls.Helper;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace Evrefen.Controls
{
    [LicenseProvider(typeof(EvrefenLicenseProvider)), DesignTimeVisible(true), Designer(typeof(TextBoxExDesigner))]
    public class TextBoxEx : UserControl
    {
        #region Declarations

        /// <summary>
        /// Overwritten with SystemColors.ActiveBorder in the constructor before any painting.
        /// </summary>
        private Color _bordercolor = System.Drawing.Color.Orange;
        private Evrefen.Common.GetLicense.EvrefenLicense _license = null;
        /// <summary>
        /// True while the inner TextBox has focus; it is set by that box's GotFocus and LostFocus
        /// handlers and read by OnPaint to draw the underline.
        /// </summary>
        private bool _hasfocus;
        /// <summary>
        /// Colour used to fill the rounded area and given to the inner box; it is kept separate
        /// from base.BackColor, which OnPaint sets to the parent's colour.
        /// </summary>
        private Color _backcolor;
        private Color _forecolor;
  
        /// <summary>
        /// The editing box itself; it is created with the control, added to Controls in the
        /// constructor and disposed along with the other child controls.
        /// </summary>
        private readonly TextBox _myTextBox = new TextBox();

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Custom Events

        /// <summary>
        /// These events share names with Control's own events; their subscribers receive what the
        /// inner TextBox raises, re-sent with this control as sender.
        /// </summary>
        public virtual event System.EventHandler TextChanged;
        public virtual event System.EventHandler Validated;
        public virtual event System.ComponentModel.CancelEventHandler Validating;
        public virtual event System.Windows.Forms.KeyEventHandler KeyDown;
        public virtual event System.Windows.Forms.KeyPressEventHandler KeyPress;
        public virtual event System.Windows.Forms.KeyEventHandler KeyUp;
        public virtual event System.EventHandler GotFocus;
        public virtual event System.EventHandler LostFocus;
        public virtual event System.EventHandler ParentChanged;
        #endregion

        #region Event Delegates

        private void _myTextBox_TextChanged(object sender, EventArgs e)
        {
            if (TextChanged != null)
                TextChanged(this, e);
        }

        private void _myTextBox_Validated(object sender, EventArgs e)
        {
            if (Validated != null)
                Validated(this, e);
        }

        /// <summary>
        /// The same CancelEventArgs object is passed on, so a handler that sets Cancel cancels
        /// validation of the inner box.
        /// </summary>
        private void _myTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (Validating != null)
                Validating(this, e);
        }

        private void _myTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyDown != null)
                KeyDown(this, e);
        }

        private void _myTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (KeyPress != null)
                KeyPress(this, e);
        }

        private void _myTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (KeyUp != null)
                KeyUp(this, e);
        }

        /// <summary>
        /// Focus state is updated and a repaint queued before handlers run, so a handler reading
        /// HasFocus already sees true.
        /// </summary>
        private void _myTextBox_GotFocus(object sender, EventArgs e)
        {
            _hasfocus = true;
            Invalidate();

            if (GotFocus != null)
                GotFocus(this, e);
        }

        private void _myTextBox_LostFocus(object sender, EventArgs e)
        {
            _hasfocus = false;
            Invalidate();

            if (LostFocus != null)
                LostFocus(this, e);
        }

        /// <summary>
        /// Repaints after a move to another parent, because OnPaint takes the corner background
        /// from Parent.BackColor.
        /// </summary>
        private void TextBoxEx_ParentChanged(object sender, EventArgs e)
        {
            Invalidate();
        }
        #endregion

        /// <summary>
        /// gets the focus status of the control
        /// </summary>
        [Browsable(false),
        Description("Gibt zurück, ob das Objekt den Focus hat"),
        Category("Appearance"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool HasFocus
        {
            get { return _hasfocus; }
        }

        /// <summary>
        /// sets the backcolor of the control
        /// </summary>
        [Browsable(true),
        Description("The Backgroundcolor"),
        Category("Appearance"),
        DefaultValue(typeof(Color), "Window"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public new Color BackColor
        {
            // Hides Control.BackColor: the value is kept in _backcolor and in the inner box, while
            // base.BackColor is left for OnPaint to set to the parent's colour.
            get { return _backcolor; }
            set
            {
                _backcolor = value;
                _myTextBox.BackColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// sets the bordercolor of the control
        /// </summary>
        [Browsable(true),
        Description("the border color for the textbox"),
        Category("Appearance"),
        DefaultValue(typeof(Color), "ActiveBorder"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BorderColor
        {
            get { return _bordercolor; }
            set
            {
                _bordercolor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// sets the font of the control
        /// </summary>
        [Browsable(true),
        Description("the font of the textbox"),
        Category("Appearance"),
        DefaultValue(typeof(Font), "Microsoft Sans Serif, 8.25pt"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override System.Drawing.Font Font
        {
            get { return base.Font; }
            set
            {
                // The font goes to both the wrapper and the inner box; any change in the inner
                // box's height reaches the control height on the next PositionTextBox call from a
                // paint or resize.
                base.Font = value;
                _myTextBox.Font = value;
                _myTextBox.Invalidate();
                Invalidate();
            }
        }

        /// <summary>
        /// sets the control multiline or single line
        /// </summary>
        [Browsable(true),
        Description("show multiple lines of text in the control"),
        Category("Behavior"),
        DefaultValue(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Multiline
        {
            get { return _myTextBox.Multiline; }
            set
            {
                // Switching modes changes which way PositionTextBox couples the heights on the
                // next repaint.
                _myTextBox.Multiline = value;
                Invalidate();
            }
        }

        /// <summary>
        /// sets the forecolor of the control
        /// </summary>
        [Browsable(true),
        Description("the forecolor (font color) of the control"),
        Category("Appearance"),
        DefaultValue(typeof(Color), "WindowText"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Color ForeColor
        {
            get
            {
                return _forecolor;
            }
            set
            {
                _forecolor = value;
                _myTextBox.ForeColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// sets the text of the control
        /// </summary>
        [Browsable(true),
        Localizable(true),
        Description("the text to display in the control"),
        Category("Appearance"),
        DefaultValue(""),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            // The text is held only by the inner box, and reads and writes go straight to it.
            get { return _myTextBox.Text; }
            set
            {
                _myTextBox.Text = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Hides Control.Enabled but uses the same base state, adding a repaint so the enabled or
        /// disabled look is drawn.
        /// </summary>
        [Browsable(true),
        Localizable(true),
        Description("checks if the control is enabled or disabled"),
        Category("Appearance"),
        DefaultValue(true)]
        public virtual bool Enabled
        {
            set
            {
                base.Enabled = value;
                Invalidate();
            }
            get { return base.Enabled; }
        }

        /// <summary>
        /// sets the char to display instead of the real text (useful for passwords)
        /// </summary>
        [Browsable(true),
        Localizable(true),
        Description("sets the character that is displayed instead of the real typed char"),
        Category("Appearance"),
        DefaultValue("")]
        public char PasswortChar
        {
            // Passed straight through to the inner box's PasswordChar.
            get { return _myTextBox.PasswordChar; }
            set { _myTextBox.PasswordChar = value; }
        }

        public TextBoxEx()
        {
            // The license check comes first, so an invalid license stops construction before
            // InitializeComponent runs or the inner box is added.
            _license = (Evrefen.Common.GetLicense.EvrefenLicense)LicenseManager.Validate(GetType(), this);
            InitializeComponent();

            _hasfocus = false;
            // These defaults match the DefaultValue attributes on BackColor, BorderColor and
            // ForeColor, so the designer treats them as unchanged.
            _backcolor = System.Drawing.SystemColors.Window;
            _bordercolor = System.Drawing.SystemColors.ActiveBorder;
            _forecolor = System.Drawing.SystemColors.WindowText;

            _myTextBox.TabIndex = 0;
            _myTextBox.BorderStyle = BorderStyle.None;
            // This location is temporary; PositionTextBox moves the box to (5, 5) on the first
            // resize or paint.
            _myTextBox.Location = new Point(2, 2);


            _myTextBox.TextChanged += _myTextBox_TextChanged;
            _myTextBox.Validated += _myTextBox_Validated;
            _myTextBox.Validating += _myTextBox_Validating;
            _myTextBox.KeyDown += _myTextBox_KeyDown;
            _myTextBox.KeyPress += _myTextBox_KeyPress;
            _myTextBox.KeyUp += _myTextBox_KeyUp;
            _myTextBox.LostFocus += _myTextBox_LostFocus;
            _myTextBox.GotFocus += _myTextBox_GotFocus;
            // Adding the box to Controls makes it a child drawn over the painted frame and
            // disposed with this control.
            Controls.Add(_myTextBox);
            ParentChanged += TextBoxEx_ParentChanged;

        }

        #region 'Methods

        /// <summary>
        /// Paints the frame around the inner box. base.BackColor takes the parent's colour so the
        /// area outside the rounded corners blends with the parent, and the box is repositioned on
        /// every paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            //draw the background
            base.BackColor = Parent.BackColor;
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            PositionTextBox();

            Pen borderpen = new Pen(BorderColor) {Alignment = PenAlignment.Inset};

            // When enabled, the path is filled with _backcolor and the inner box is matched to it;
            // when disabled, the path is filled with the parent's colour and the inner box gets
            // the colour from CtrlHelper.GetNonTransparentBackColor.
            using (var path = Paths.RoundedRect(CtrlHelper.CheckedRectangle(0, 0, Width, Height), 3, 1, Corner.All))
            {
                if (Enabled)
                {
                    e.Graphics.FillPath(new SolidBrush(_backcolor), path);
                    _myTextBox.BackColor = _backcolor;

                    // The focus mark is a 2 pixel orange line near the bottom edge; for a 116 by
                    // 21 control it runs from (1, 19) to (114, 19), beneath the border drawn next.
                    if (_hasfocus)
                        e.Graphics.DrawLine(new Pen(Color.Orange, 2f), 1, Height - 2, Width - 2, Height - 2);

                    // The inset border is drawn last, so it sits on top of the fill and the
                    // underline.
                    e.Graphics.DrawPath(borderpen, path);
                }
                else
                {
                    _myTextBox.BackColor = CtrlHelper.GetNonTransparentBackColor(this);

                    e.Graphics.FillPath(new SolidBrush(Parent.BackColor), path);
                    e.Graphics.DrawPath(borderpen, path);
                }
            }

            borderpen.Dispose();
            // base.OnPaint runs after the custom drawing, so Paint handlers draw over it.
            base.OnPaint(e);
        }

        /// <summary>
        /// The base resize work runs first, then the inner box is refitted; in single-line mode
        /// this can set Height, which raises one more resize that leaves the height unchanged.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            PositionTextBox();
        }

        //places the textbox in the correct location of the control
        private void PositionTextBox()
        {
            // Keeps a 5 pixel margin on each side, so a 116 wide control gives a 106 wide box. A
            // multiline box takes the control height minus 10; a single-line box keeps its own
            // height and the control becomes that plus 10, so a 20 pixel box makes a 30 pixel
            // control.
            _myTextBox.Left = 5;
            _myTextBox.Top = 5;
            _myTextBox.Width = Width - 10;
            if (_myTextBox.Multiline)
                _myTextBox.Height = Height - 10;
            else
                Height = _myTextBox.Height + 10;
        }

        /// <summary>
        /// Releases the designer container; the inner box is a child control and is disposed by the
        /// base call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region "Component Designer generated code"

        /// <summary>
        /// Designer setup: initial size 116 by 21 with font-based autoscaling; ResumeLayout(false)
        /// skips an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TextBoxEx
            // 
            this.Size = new Size(116, 21);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "TextBoxEx";
            this.ResumeLayout(false);
        }
            #endregion

        #endregion
    }
}
