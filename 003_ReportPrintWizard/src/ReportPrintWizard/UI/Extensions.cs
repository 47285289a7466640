/*
 * Adds ListView helpers that collect every item whose text, or a chosen subitem's text, contains a
 * key; the result is an empty list when nothing matches.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ReportPrintWizard.UI
{
    static class Extensions
    {
        public static List<ListViewItem> Find( this ListView listView , string key )
        {
            return FindSubItems( listView , key , 0 );
        }

        public static List<ListViewItem> FindSubItems( this ListView listView , string key , int index )
        {
            List<ListViewItem> found = new List<ListViewItem>();
            foreach ( ListViewItem item in listView.Items )
            {
                // The match is a case-sensitive substring test, and every item must have a subitem
                // at index.
                if ( item.SubItems[index].Text.Contains( key ) )
                {
                    found.Add( item );
                }
            }

            return found;
        }
    }
}
