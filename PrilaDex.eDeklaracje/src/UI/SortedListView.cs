using System;
using System.Collections;
using System.Windows.Forms;

namespace PrilaDex.eDeklaracje.UI
{
	/// <summary>
	/// A list view kept sorted by the text of one column. With SortedColumns a click on a column
	/// header sorts by that column, and a second click on the same header reverses the order.
	/// SortOrder.None leaves the rows in the order they were added.
	/// </summary>
	public class SortedListView : ListView
	{
		int sortColumn;
		SortOrder sortColumnOrder = SortOrder.None;

		public bool SortedColumns { get; set; }

		public int SortColumn
		{
			get { return sortColumn; }
			set { sortColumn = value; ApplySort(); }
		}

		public SortOrder SortColumnOrder
		{
			get { return sortColumnOrder; }
			set { sortColumnOrder = value; ApplySort(); }
		}

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			base.OnColumnClick(e);
			if (!SortedColumns)
				return;
			sortColumnOrder = (e.Column == sortColumn && sortColumnOrder == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
			SortColumn = e.Column;
		}

		void ApplySort()
		{
			// Setting a sorter sorts the rows at once, and rows added later take their place in it.
			ListViewItemSorter = sortColumnOrder == SortOrder.None ? null : new ColumnComparer(sortColumn, sortColumnOrder);
		}

		class ColumnComparer : IComparer
		{
			readonly int column;
			readonly int sign;

			public ColumnComparer(int column, SortOrder order)
			{
				this.column = column;
				sign = order == SortOrder.Descending ? -1 : 1;
			}

			static string Text(object item, int column)
			{
				ListViewItem row = (ListViewItem)item;
				return column < row.SubItems.Count ? row.SubItems[column].Text : null;
			}

			public int Compare(object x, object y)
			{
				return sign * string.Compare(Text(x, column), Text(y, column), StringComparison.CurrentCultureIgnoreCase);
			}
		}
	}
}
