using System.ComponentModel;
using System.Windows.Forms;

namespace Evrefen.Controls
{
    /// <summary>
    /// A pane headed by a Caption (its Header) along the top.
    /// </summary>
    [ToolboxItem(true)]
    public class CaptionPane2 : Panel
    {
        public CaptionPane2()
        {
            Header = new Caption { Dock = DockStyle.Top, Height = 24 };
            Controls.Add(Header);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Caption Header { get; private set; }
    }
}
