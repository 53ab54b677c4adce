using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls.Ribbon
{
    /// <summary>
    /// A small image button on the ribbon (e.g. help or web links): shows its Image, highlights
    /// under the mouse, raises Click and shows its tooltip while hovered.
    /// </summary>
    [ToolboxItem(true)]
    [DefaultEvent("Click")]
    public class RibbonItem : PictureBox, IRibbonBase
    {
        private bool _isPressed;
        private bool _hover;
        private RibbonGroupToolTipExtender _toolTipExtender;
        private FormRibbonToolTip _toolTipForm;

        public RibbonItem()
        {
            SizeMode = PictureBoxSizeMode.CenterImage;
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
        }

        [DefaultValue(false)]
        public bool IsPressed
        {
            get { return _isPressed; }
            set
            {
                _isPressed = value;
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public RibbonGroupToolTipExtender ToolTipExtender
        {
            get { return _toolTipExtender ?? (_toolTipExtender = new RibbonGroupToolTipExtender()); }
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
            _hover = false;
            _toolTipForm?.Hide();
            Invalidate();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            if (ToolTipExtender.Visible && (!IsPressed || ToolTipExtender.ShowIfPressed)
                && !string.IsNullOrEmpty(ToolTipExtender.ToolTipTitle ?? ToolTipExtender.ToolTipText))
            {
                if (_toolTipForm == null)
                    _toolTipForm = new FormRibbonToolTip();
                _toolTipForm.Show(this, PointToScreen(new Point(0, Height)), ToolTipExtender);
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (_hover || _isPressed)
                RibbonControl.RenderSelection(pe.Graphics, new Rectangle(0, 0, Width - 1, Height - 1), 2f, _isPressed);
            base.OnPaint(pe);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _toolTipForm?.Dispose();
            base.Dispose(disposing);
        }
    }
}
