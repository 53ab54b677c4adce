using System.ComponentModel;
using System.Drawing;

namespace Evrefen.Controls.ThemedControls
{
    /// <summary>
    /// Colours, fonts and chevron images of a Taskbox: header gradient (left/right colour), header
    /// text (normal and highlighted), body colour and text, border.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TaskboxThemeFormat
    {
        public TaskboxThemeFormat()
        {
            LeftHeaderColor = Color.FromArgb(122, 142, 67);
            RightHeaderColor = Color.FromArgb(150, 168, 103);
            HeaderTextColor = Color.White;
            HeaderTextHighlightColor = Color.FromArgb(224, 231, 184);
            BodyColor = Color.FromArgb(246, 246, 236);
            BodyTextColor = Color.FromArgb(150, 168, 103);
            BorderColor = Color.White;
            HeaderFont = new Font("Tahoma", 8f, FontStyle.Bold);
            BodyFont = new Font("Tahoma", 8f);
        }

        public Color LeftHeaderColor { get; set; }
        public Color RightHeaderColor { get; set; }
        public Color HeaderTextColor { get; set; }
        public Color HeaderTextHighlightColor { get; set; }
        public Color BodyColor { get; set; }
        public Color BodyTextColor { get; set; }
        public Color BorderColor { get; set; }
        public Font HeaderFont { get; set; }
        public Font BodyFont { get; set; }
        public Bitmap ChevronUp { get; set; }
        public Bitmap ChevronUpHighlight { get; set; }
        public Bitmap ChevronDown { get; set; }
        public Bitmap ChevronDownHighlight { get; set; }
    }
}
