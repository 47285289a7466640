/*
 * Sorts ListView rows by the text of one column. Compare reads the sub-item text at the chosen
 * column from both items and hands the two strings to a value comparer. That comparer is either
 * the one supplied or a new StringComparer. Before each comparison it receives this object's sort
 * order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Weltato.Common.Collections;

namespace Weltato.Common.Windows.Controls
{
    class ListViewItemComparer : SortComparerBase
    {
        /// <summary>
        /// Index into SubItems; 0 is the item's own text.
        /// </summary>
        private int col = 0;
        private ISortComparer comparer = null;

        public ListViewItemComparer()
        {
            
        }

        public ListViewItemComparer(ISortComparer comparer)
        {
            this.col = 0;
            this.comparer = comparer;
        }

        public ListViewItemComparer(int column)
        {
            col = column;
        }

        public ListViewItemComparer(int column, ISortComparer comparer)
        {
            col = column;
            this.comparer = comparer;
        }

        public ISortComparer Comparer
        {
            set
            {
                comparer = value;
            }
            get
            {
                return comparer;
            }
        }

        public override int Compare(object x, object y)
        {
            string xItemText = ((System.Windows.Forms.ListViewItem)x).SubItems[col].Text;
            string yItemText = ((System.Windows.Forms.ListViewItem)y).SubItems[col].Text;

            if (this.comparer == null)
            {
                // A fresh StringComparer is built on every call when no comparer is set.
                ISortComparer stringComparer = new Weltato.Common.Collections.StringComparer();
                stringComparer.SortOrder = this.sortorder;
                return stringComparer.Compare(xItemText, yItemText);
            }
            else
            {
                // Writes this object's order onto the supplied comparer, replacing whatever order
                // it had. Any other user of the same instance sees the change.
                this.comparer.SortOrder = this.sortorder;
                return comparer.Compare(xItemText, yItemText);
            }
        }
    }
}
