using System.Collections;
using System.Windows.Forms;

namespace Evrefen.Common.ColumnSorter
{
	/// <summary>
	/// Sorts the items of a ListView by the text of one column, ignoring case, in the order set.
	/// Assign it to ListView.ListViewItemSorter and call Sort after changing column or order.
	/// </summary>
	public class ListViewColumnSorter : IComparer
	{
		private readonly CaseInsensitiveComparer _objectCompare = new CaseInsensitiveComparer();

		public ListViewColumnSorter()
		{
			SortColumn = 0;
			Order = SortOrder.None;
		}

		/// <summary>
		/// Index of the column to sort by.
		/// </summary>
		public int SortColumn { get; set; }

		/// <summary>
		/// Ascending, Descending, or None (items keep their order).
		/// </summary>
		public SortOrder Order { get; set; }

		public int Compare(object x, object y)
		{
			ListViewItem itemX = (ListViewItem)x;
			ListViewItem itemY = (ListViewItem)y;
			string textX = SortColumn < itemX.SubItems.Count ? itemX.SubItems[SortColumn].Text : string.Empty;
			string textY = SortColumn < itemY.SubItems.Count ? itemY.SubItems[SortColumn].Text : string.Empty;
			int result = _objectCompare.Compare(textX, textY);
			if (Order == SortOrder.Ascending)
				return result;
			if (Order == SortOrder.Descending)
				return -result;
			return 0;
		}
	}
}
