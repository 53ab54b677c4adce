/*
 * Draws one vertical bar shaped like a cylinder: a gradient-filled body Item.Value pixels tall,
 * with an ellipse as its top cap, an ellipse as its base, a label, and an optional caption.
 * Appearance comes from the lazily created Border and Item style objects, whose change events call
 * Invalidate. OnPaint lays everything out from the control's bottom edge upward, and DrawText
 * centres both strings on the control's width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Evrefen.Controls.ChartControls.Bar
{   
    /// <summary>
    ///     Represents a windows user control, that shows basic information in a bar chart.
    /// </summary>   
    [ToolboxBitmap(typeof(BarChart))]
    [LicenseProvider(typeof(Evrefen.Common.GetLicense.EvrefenLicenseProvider))]        
    [System.ComponentModel.Designer(typeof(Designers.BarChartDesigner))]
    [DesignTimeVisible(true)]
    [DefaultProperty("BarChart")]
    public class BarChart : System.Windows.Forms.UserControl
    {
        #region Members
        private const int BASEHEIGHT = 20;
        private const int BASEWIDTH = 135;
        private Evrefen.Common.GetLicense.EvrefenLicense _license;
        private System.ComponentModel.IContainer components = null;
        private bool _autosize = true;
        private BarChartBorderStyle _border = null;
        private BarChartItemStyle _item = null;
        #endregion
        #region Properties
        [Browsable(true)]
        [Category("Bar")]
        [Description("Legt die Rahmeneinstellungen fest oder gibt sie zurück.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BarChartBorderStyle Border
        {
            get
            {
                // Built on first access, when its BorderChanged event is also hooked to the
                // repaint handler; every use in this class goes through this getter.
                if (_border == null)
                {
                    _border = new BarChartBorderStyle(this);
                    _border.BorderChanged += new EventHandler(this._border_Changed);
                }
                return _border;
            }
        }
        [Browsable(true)]
        [Category("Bar")]
        [Description("Legt die Charteinstellungen fest oder gibt sie zurück.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BarChartItemStyle Item
        {
            get
            {
                // The item's constructor reads this control's Width and Height, so its defaults
                // follow the size at first access: a 54-pixel-wide control gives a 50 by 10 bar.
                // Only the colour and value events are wired to repaint; text, font and size
                // changes show at the next paint caused elsewhere.
                if (_item == null)
                {
                    _item = new BarChartItemStyle(this);
                    _item.LeftColorChanged += new EventHandler(this._border_Changed);
                    _item.RightColorChanged += new EventHandler(this._border_Changed);
                    _item.LineColorChanged += new EventHandler(this._border_Changed);
                    _item.ValueChanged += new EventHandler(this._border_Changed);
                }
                return _item;
            }
        }
        [Browsable(true)]
        [Category("Bar")]
        [Description("Legt fest, ob die Breite des Bars automatisch gezoomt wird oder gibt die Einstellung zurück.")]
        [DefaultValue(typeof(bool), "True")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool AutoSize
        {
            get
            {
                return _autosize;
            }
            set
            {
                _autosize = value;
                Invalidate();
            }
        }
        #endregion
        #region Constructors
        public BarChart()
        {            
            // LicenseManager.Validate throws a LicenseException when no valid license is granted,
            // so construction stops before any initialisation.
            _license = (Evrefen.Common.GetLicense.EvrefenLicense)System.ComponentModel.LicenseManager.Validate(GetType(), this);            

            InitializeComponent();
            AutoSize = true;
            
            // UserPaint and AllPaintingInWmPaint send all drawing through OnPaint without a
            // separate background erase. DoubleBuffer draws off-screen to avoid flicker, and
            // ResizeRedraw repaints the whole surface on every resize.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }
        #endregion
        #region Methods
        #region Overrides
        protected override void OnPaint(PaintEventArgs e)
        {
            SizeF size = Item.Size;
            PointF blockLocation;
            PointF blockLocationChart;
            PointF blockLocationText;
            // The base ellipse sits just inside the border at the bottom. With a caption it is
            // lifted by the caption font height plus 4 pixels, and the caption takes the lower
            // spot. Example: Height 150, Size.Height 10, Border.Width 0 and no caption give Y =
            // 150 - 10 - 1 = 139.
            if (string.IsNullOrEmpty(Item.InfoText))
            {
                blockLocation = new PointF(0 + (int)Border.Width + 1, Height - Item.Size.Height - (Border.Width + 1));
                blockLocationText = blockLocation;
            }
            else
            {
                blockLocation = new PointF(0 + Border.Width + 1, Height - Item.Size.Height - (Border.Width + 5) - Item.FontInfoText.Height);
                blockLocationText = new PointF(0 + Border.Width + 1, Height - Item.Size.Height - Border.Width - 1);
            }

            // The cap sits Value pixels above the base; with Value 40 the example gives Y = 139 -
            // 40 - 0 + 1 = 100.
            blockLocationChart = new PointF(0 + (int)Border.Width + 1, blockLocation.Y - Item.Value - Border.Width + 1);            
            e.Graphics.SmoothingMode = SmoothingMode.None;
            e.Graphics.TextRenderingHint = Item.TextRendering;

            // The autosized width leaves room for the border plus 3 pixels, e.g. 54 - 3 = 51 with
            // no border; the height still comes from Item.Size.
            if (_autosize)
            {
                size = new SizeF(Width - ((int)Border.Width + 3), Item.Size.Height);
            }

            // The end point lies one control width to the right of the base, so the fill shades
            // horizontally from the left colour to the right colour.
            PointF p3 = new PointF(blockLocation.X + Width, blockLocation.Y);

            LinearGradientBrush gradientBrush;
            {                
                Color fillColorLeft = Color.FromArgb((int)Item.LeftColor.Alpha, Item.LeftColor.Color);
                Color fillColorRight= Color.FromArgb((int)Item.RightColor.Alpha, Item.RightColor.Color);
                gradientBrush = new LinearGradientBrush(blockLocation, p3, fillColorLeft, fillColorRight);                
            }
            Pen borderPen;
            {                
                Color borderColor = Color.FromArgb((int)Item.LineColor.Alpha, Item.LineColor.Color);
                Color borderColor2 = Color.FromArgb((int)Item.LineColor.Alpha, Item.LineColor.Color);
                using (LinearGradientBrush borderBrush = new LinearGradientBrush(blockLocation, p3, borderColor, borderColor2))
                {
                    borderPen = new Pen(borderBrush, 0.5F);
                }
            }

            //Build and draw the regions         
            RectangleF rectLine = new RectangleF(blockLocationChart.X, (blockLocationChart.Y) + size.Height / 2, size.Width, Item.Value);
            RectangleF rectFrontCircle = new RectangleF(blockLocation, size);
            RectangleF rectBackCircle = new RectangleF(blockLocationChart, size);

            // The body runs from the cap's vertical middle down by Value: in the example, Y = 100
            // + 10 / 2 = 105 to 145, near the base centre at 144. Order matters: the base ellipse
            // is filled after the body to round its bottom, and the cap is filled and outlined
            // last so it covers the body's top edge.
            e.Graphics.FillRectangle(gradientBrush, rectLine);
            e.Graphics.DrawRectangle(borderPen, Rectangle.Round(rectLine));

            e.Graphics.FillEllipse(gradientBrush, rectFrontCircle);
            e.Graphics.FillEllipse(gradientBrush, rectBackCircle);
            e.Graphics.DrawEllipse(borderPen, rectBackCircle);
            // Both are created on every paint and freed here; Border.Pen is not disposed.
            gradientBrush.Dispose();
            borderPen.Dispose();

            // The frame is inset one pixel on the right and bottom so the line stays inside the
            // client area; it is skipped for a zero-width pen.
            if(Border.Pen.Width > 0)
            {
                e.Graphics.DrawRectangle(Border.Pen, 0, 0, Width - 1, Height - 1);
            }

            DrawText(e.Graphics, Item, blockLocationChart, false);
            DrawText(e.Graphics, Item, blockLocationText, true);
            // Called last so that Paint event handlers draw on top of the chart.
            base.OnPaint(e);
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }
        #endregion      
        #region Events
        /// <summary>
        /// Shared repaint handler for every style event wired in the Border and Item getters.
        /// </summary>
        private void _border_Changed(object sender, EventArgs e)
        {
            Invalidate();
        }
        #endregion
        /// <summary>
        /// Centres one string horizontally at Width / 2 and vertically on a computed Y. The label
        /// sits Size.Height + 10 pixels below the cap's top (100 + 10 + 10 = 120 in the example);
        /// the caption sits at targetPoint.Y. NoClip lets text run past its anchor, and the
        /// StringFormat is disposed in either branch.
        /// </summary>
        private void DrawText(Graphics g, BarChartItemStyle item, PointF targetPoint, bool drawInfoText)
        {
            StringFormat stringFormat = new StringFormat(StringFormatFlags.NoClip);            
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.Trimming = StringTrimming.EllipsisPath;

            if (drawInfoText)
            {                
                using (SolidBrush textBrush = new SolidBrush(item.ForeColorInfoText))
                {
                    g.DrawString(item.InfoText, item.FontInfoText, textBrush, Width / 2, targetPoint.Y, stringFormat);
                }
                stringFormat.Dispose();
            }
            else
            {               
                using (SolidBrush textBrush = new SolidBrush(item.ForeColorText))
                {
                    g.DrawString(item.Text, item.FontText, textBrush, Width / 2, targetPoint.Y + item.Size.Height + 10, stringFormat);
                }
                stringFormat.Dispose();
            }                       
        }
        #region Constructor and Destructor
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BarChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BarChart";
            this.Size = new System.Drawing.Size(54, 150);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
        #endregion
    }

}
