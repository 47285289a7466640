/*
 * Sorting comparers for text values taken from list rows, each honouring an ascending, descending
 * or no-sort order held in a shared base class. Every Compare first returns 0 when the order is
 * None, then sends pairs with a null or empty value to a common empty-value rule, and only then
 * compares the values as strings, dates, decimals or parts of a postal-code-and-city string.
 * Descending order is made by swapping the two arguments, not by negating the result. The
 * postal-code comparer reuses the numeric comparer by cutting out the code and calling its
 * Compare.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace Weltato.Common.Collections
{
    /// <summary>
    /// Holds the sort order and the empty-value rules shared by all comparers below; subclasses
    /// supply only the value comparison in Compare.
    /// </summary>
    public abstract class SortComparerBase : ISortComparer, System.Collections.IComparer
    {
        public abstract int Compare(object x, object y);

        public SortOrder SortOrder
        {
            set
            {
                this.sortorder = value;
            }
            get
            {
                return this.sortorder;
            }
        }

        /// <summary>
        /// Defaults to Ascending, so a comparer built without an order sorts ascending; subclasses
        /// read this field directly.
        /// </summary>
        protected SortOrder sortorder = SortOrder.Ascending;

        public SortComparerBase() { }

        public SortComparerBase(SortOrder sortOrder)
        {
            this.sortorder = sortOrder;
        }

        /// <summary>
        /// Treats null and any value whose ToString gives an empty string as empty; true when at
        /// least one side is empty.
        /// </summary>
        protected bool HasEmptyValue(object x, object y)
        {
            if (x == null || x.ToString().Equals("") || y == null || y.ToString().Equals(""))
                return true;
            else return false;
        }

        /// <summary>
        /// Two empty values are equal; one empty value sorts before any non-empty one in ascending
        /// order and after it in descending order.
        /// </summary>
        protected int CompareEmpty(object x, object y)
        {
            if ((x == null || x.ToString().Equals("")) && (y == null || y.ToString().Equals("")))
            {
                return 0;
            }
            else if (x == null || x.ToString().Equals(""))
            {
                // For y = "B", string.Compare("", "B") is negative, so the empty x comes first
                // when ascending; the swapped call gives a positive result when descending.
                if (this.sortorder == SortOrder.Ascending) return string.Compare("", (string)y);
                else return string.Compare((string)y, "");
            }
            else if (y == null || y.ToString().Equals(""))
            {
                if (this.sortorder == SortOrder.Ascending) return string.Compare((string)x, "");
                else return string.Compare("", (string)x);
            }

            else return 0;
        }
    }

    public class StringComparer : SortComparerBase
    {

        public override int Compare(object x, object y)
        {

            // With no sort order every pair counts as equal.
            if (this.sortorder == SortOrder.None) return 0;
            else if (this.HasEmptyValue(x, y)) return this.CompareEmpty(x, y);
            // Uses the culture-sensitive string.Compare; the swapped arguments give descending
            // order.
            if (this.sortorder == SortOrder.Ascending) return string.Compare((string)x, (string)y);
            else return string.Compare((string)y, (string)x);
        }
    }

    public class DateComparer : SortComparerBase
    {

        public override int Compare(object x, object y)
        {
            if (this.sortorder == SortOrder.None) return 0;
            else if (this.HasEmptyValue(x, y)) return this.CompareEmpty(x, y);
            else
            {
                DateTime xDate = DateTime.MinValue;
                DateTime yDate = DateTime.MinValue;

                // Both texts are parsed with the current culture; if either fails to parse, the
                // branch below treats the pair as equal.
                if (DateTime.TryParse(x.ToString(), out xDate) && DateTime.TryParse(y.ToString(), out yDate))
                {
                    if (this.sortorder == SortOrder.Ascending) return DateTime.Compare(xDate, yDate);
                    else return DateTime.Compare(yDate, xDate);
                }
                else
                {
                    return 0;
                }
            }
        }
    }

    public class NumericComparer : SortComparerBase
    {
        public override int Compare(object x, object y)
        {
            if (this.sortorder == SortOrder.None) return 0;
            else if (this.HasEmptyValue(x, y)) return this.CompareEmpty(x, y);
            else
            {
                decimal xDecimal = 0;
                decimal yDecimal = 0;

                // Comparing parsed decimals puts "9" before "10", where a plain string comparison
                // would put "10" first.
                if (decimal.TryParse(x.ToString(), out xDecimal) && decimal.TryParse(y.ToString(), out yDecimal))
                {
                    if (this.sortorder == SortOrder.Ascending)
                        return decimal.Compare(xDecimal, yDecimal);
                    else return decimal.Compare(yDecimal, xDecimal);
                }
                else
                {
                    return 0;
                }
            }
        }
    }

    public class GermanPostalCodeCityByCityComparer : SortComparerBase
    {
        public override int Compare(object x, object y)
        {
            if (this.sortorder == SortOrder.None) return 0;
            else if (this.HasEmptyValue(x, y)) return this.CompareEmpty(x, y);
            else
            {
                string xString = x.ToString();
                string yString = y.ToString();

                // Skips the first six characters, so "12345 Town" becomes "Town" and rows sort by
                // city name; values shorter than six characters make Substring throw.
                xString = xString.Substring(6);
                yString = yString.Substring(6);
                
                if (this.sortorder == SortOrder.Ascending) return string.Compare(xString, yString);
                else return string.Compare(yString, xString);
                    
            }
        }
    }

    public class GermanPostalCodeCityByPostalCodeComparer : NumericComparer
    {
        public override int Compare(object x, object y)
        {
            if (this.sortorder == SortOrder.None) return 0;
            else if (this.HasEmptyValue(x, y)) return this.CompareEmpty(x, y);
            else
            {
                string xString = x.ToString();
                string yString = y.ToString();

                // Keeps the first five characters, the postal code, e.g. "01234 Town" becomes
                // "01234".
                xString = xString.Substring(0, 5);
                yString = yString.Substring(0, 5);

                // NumericComparer applies the sort order and decimal parsing, so "01234" compares
                // as 1234; this class needs no argument swap of its own.
                return base.Compare(xString, yString);
            }
        }
    }
}
