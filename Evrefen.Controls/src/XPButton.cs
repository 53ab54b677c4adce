using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls
{
    /// <summary>
    /// XP-style push button: a Button whose image (Image, or ImageList[ImageIndex]) is moved by
    /// AdjustImageLocation; BtnShape Ellipse clips the button to an ellipse.
    /// </summary>
    [ToolboxItem(true)]
    public class XPButton : Button
    {
        private emunType.BtnShape _btnShape = emunType.BtnShape.Rectangle;

        [DefaultValue(emunType.BtnShape.Rectangle)]
        public emunType.BtnShape BtnShape
        {
            get { return _btnShape; }
            set
            {
                _btnShape = value;
                UpdateRegion();
            }
        }

        [DefaultValue(emunType.XPStyle.Default)]
        public emunType.XPStyle BtnStyle { get; set; }

        public Point AdjustImageLocation { get; set; }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            UpdateRegion();
        }

        private void UpdateRegion()
        {
            if (_btnShape == emunType.BtnShape.Ellipse && Width > 0 && Height > 0)
            {
                var path = new System.Drawing.Drawing2D.GraphicsPath();
                path.AddEllipse(0, 0, Width, Height);
                Region = new Region(path);
            }
            else
            {
                Region = null;
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (AdjustImageLocation == Point.Empty)
            {
                base.OnPaint(pevent);
                return;
            }
            Image image = Image;
            Image = null;
            ImageList list = ImageList;
            int index = ImageIndex;
            ImageList = null;
            base.OnPaint(pevent);
            ImageList = list;
            ImageIndex = index;
            Image = image;
            Image draw = image ?? (list != null && index >= 0 && index < list.Images.Count ? list.Images[index] : null);
            if (draw != null)
                pevent.Graphics.DrawImage(draw, 4 + AdjustImageLocation.X, (Height - draw.Height) / 2 + AdjustImageLocation.Y, draw.Width, draw.Height);
        }
    }
}
