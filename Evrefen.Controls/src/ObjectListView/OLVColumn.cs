using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls.ObjectListView
{
    /// <summary>
    /// A column of an ObjectListView: gets its cell value from the row object through
    /// AspectGetter, its text through AspectToStringConverter (else the value's ToString), the
    /// cell image through ImageGetter and the row's group key through GroupKeyGetter.
    /// </summary>
    [ToolboxItem(false)]
    public class OLVColumn : ColumnHeader
    {
        private bool _isVisible = true;
        private int _widthBeforeHidden;

        public AspectGetterDelegate AspectGetter { get; set; }
        public ImageGetterDelegate ImageGetter { get; set; }
        public AspectToStringConverterDelegate AspectToStringConverter { get; set; }
        public GroupKeyGetterDelegate GroupKeyGetter { get; set; }

        /// <summary>Extra space around the cell text; null uses the list's default.</summary>
        public Rectangle? CellPadding { get; set; }

        /// <summary>Alignment of the header text; null follows TextAlign.</summary>
        public HorizontalAlignment? HeaderTextAlign { get; set; }

        public bool WordWrap { get; set; }

        /// <summary>
        /// A hidden column keeps its place but is shown with no width.
        /// </summary>
        [DefaultValue(true)]
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (_isVisible == value)
                    return;
                _isVisible = value;
                if (value)
                {
                    Width = _widthBeforeHidden > 0 ? _widthBeforeHidden : 60;
                }
                else
                {
                    _widthBeforeHidden = Width;
                    Width = 0;
                }
            }
        }

        public object GetValue(object rowObject)
        {
            return AspectGetter != null ? AspectGetter(rowObject) : null;
        }

        public string GetStringValue(object rowObject)
        {
            object value = GetValue(rowObject);
            if (AspectToStringConverter != null)
                return AspectToStringConverter(value) ?? string.Empty;
            return value?.ToString() ?? string.Empty;
        }

        public object GetImage(object rowObject)
        {
            return ImageGetter != null ? ImageGetter(rowObject) : null;
        }

        public object GetGroupKey(object rowObject)
        {
            return GroupKeyGetter != null ? GroupKeyGetter(rowObject) : GetValue(rowObject);
        }
    }
}
