/*
 * Declares a three-way sort order with description attributes, and an IComparer extension that
 * exposes which order to apply when comparing.
 */
using System.Collections.Generic;

namespace Weltato.Common.Collections
{
    #region SortDirection

    public enum SortOrder
    {
        [System.ComponentModel.Description("Ascending")]
        Ascending = 0,
        [System.ComponentModel.Description("Descending")]
        Descending = 1,
        [System.ComponentModel.Description("None")]
        None = 2
    }

    #endregion // SortDirection

    public interface ISortComparer : System.Collections.IComparer
    {
        SortOrder SortOrder{ get; set;}
    }

}
