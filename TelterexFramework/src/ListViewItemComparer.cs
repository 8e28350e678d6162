/*
 * Sort puts a new comparer on the ListView and sorts at once. Compare parses both cells with the
 * current culture and otherwise falls back to case-insensitive text order.
 */
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>Orders list view rows by the text of one column, as numbers when both texts are numbers.</summary>
	public class ListViewItemComparer : IComparer
	{
		readonly int column;
		readonly bool ascending;

		ListViewItemComparer( int column, bool ascending )
		{
			this.column = column;
			this.ascending = ascending;
		}

		public static void Sort( ListView listView, int column, bool ascending )
		{
			listView.ListViewItemSorter = new ListViewItemComparer( column, ascending );
			listView.Sort();
		}

		public int Compare( object x, object y )
		{
			string a = Text( (ListViewItem)x ), b = Text( (ListViewItem)y );
			double da, db;
			// Both texts must parse: "10" against "9" compares as numbers, but "10" against "abc"
			// compares as text.
			int result = double.TryParse( a, NumberStyles.Float, CultureInfo.CurrentCulture, out da ) && double.TryParse( b, NumberStyles.Float, CultureInfo.CurrentCulture, out db )
				? da.CompareTo( db ) : string.Compare( a, b, true, CultureInfo.CurrentCulture );
			// Negating the result reverses the order for a descending sort.
			return ascending ? result : -result;
		}

		string Text( ListViewItem item )
		{
			// A row with fewer subitems than the column index counts as empty text, so it sorts
			// first when ascending.
			return column < item.SubItems.Count ? item.SubItems[column].Text : "";
		}
	}
}
