// Stand-in for TD.Eyefinder.NavigationPane: one pane of a navigation bar; a panel with a caption
// (Text) and a large and small image for its button.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TD.Eyefinder
{
    public class NavigationPane : Panel
    {
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        public Image LargeImage { get; set; }

        public Image SmallImage { get; set; }
    }
}
