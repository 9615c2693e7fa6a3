/*
 * Sorts tree nodes by the TagString of one column's cell. Date columns are parsed and compared as
 * dates; every other column type is compared as text, ignoring case. The ascending flag sets the
 * direction.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DevComponents.AdvTree;


namespace ReplyEmailsExcelAddin
{
    class AdvTreeItemComparer : IComparer
    {
        public bool ascending;

        private Utils.ColumnType type;
        int col;
        public SortOrder order = SortOrder.Ascending;
        /// <summary>
        /// This constructor leaves ascending false, so unless the public field is set afterwards,
        /// the comparer sorts column 0 in descending order.
        /// </summary>
        public AdvTreeItemComparer()
        {
            col = 0;
        }
        public AdvTreeItemComparer(int column, bool sort, Utils.ColumnType columnType)
        {
            col = column;
            ascending = sort;
            type = columnType;
        }
        /// <summary>
        /// Descending order comes from swapping the arguments rather than negating the result. Both
        /// objects must be Node instances, or the casts throw.
        /// </summary>
        public int Compare(object x, object y)
        {
            string String1 = ((Node)x).Cells[col].TagString;
            string String2 = ((Node)y).Cells[col].TagString;

            if (type == Utils.ColumnType.DateTime)
            {
                DateTime dateTime1 = GetDate(String1);
                DateTime dateTime2 = GetDate(String2);
                if (ascending)
                {
                    return DateTime.Compare(dateTime1, dateTime2);
                }
                else
                {
                    return DateTime.Compare(dateTime2, dateTime1);
                }
            }
            else
            {
                if (ascending)
                    return string.Compare(String1, String2, true);
                else
                    return string.Compare(String2, String1, true);
            }

        }
        /// <summary>
        /// Null, empty or unparsable text falls back to the current time, so such cells sort as
        /// "now" instead of throwing. Parsing follows the current culture.
        /// </summary>
        private DateTime GetDate(string value)
        {
            DateTime RetVal = DateTime.Now;

            if (value != null)
            {
                if (value.Length > 0)
                {
                    try
                    {
                        RetVal = Convert.ToDateTime(value);
                    }
                    catch
                    {
                    }
                }
            }

            return RetVal;
        }

    }
}
