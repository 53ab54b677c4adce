using System.ComponentModel;

namespace Evrefen.Controls.ObjectListView
{
    public partial class ObjectListView
    {
        /// <summary>
        /// The row index of the only selected row; -1 when none or several are selected. Setting
        /// selects that row alone (an index outside the rows selects none).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get { return SelectedIndices.Count == 1 ? SelectedIndices[0] : -1; }
            set
            {
                SelectedIndices.Clear();
                if (value >= 0 && value < GetItemCount())
                    SelectedIndices.Add(value);
            }
        }
    }
}
