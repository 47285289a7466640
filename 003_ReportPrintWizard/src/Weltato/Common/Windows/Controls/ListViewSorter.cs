using System;
using System.Windows.Forms;
using Weltato.Common.Collections;
using SortOrder = Weltato.Common.Collections.SortOrder;

namespace Weltato.Common.Windows.Controls
{
    /// <summary>
    /// Sorts a ListView by the column whose header is clicked. A second click on the same column
    /// reverses the order; another column starts ascending.
    /// </summary>
    public class ListViewSorter
    {
        private ListView listView = null;
        private int column = -1;
        private SortOrder order = SortOrder.None;

        public ListView ListView
        {
            set
            {
                this.listView = value;
                this.listView.ColumnClick += this.listView_ColumnClick;
            }
        }

        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            this.order = (e.Column == this.column && this.order == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            this.column = e.Column;

            ListViewItemComparer comparer = new ListViewItemComparer(this.column);
            comparer.SortOrder = this.order;
            // Setting the sorter sorts the items at once.
            this.listView.ListViewItemSorter = comparer;
            this.listView.Sort();
        }
    }
}
