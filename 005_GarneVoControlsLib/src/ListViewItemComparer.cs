/*
 * Compares two ListViewItems on one column for ListView sorting, reading the cell as a date, an
 * integer or text according to enumcolumnType. sort_b sets the direction: true ascends, and false
 * swaps the operands to descend.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace GarneVo.ControlsLib
{
	public class ListViewItemComparer : IComparer 
	{
        /// <summary>
        /// DataTime parses the cell text, Number reads the subitem Tag rather than its text, and
        /// String compares the text.
        /// </summary>
        public enum ColumnTypes
        {
            DataTime,
            Number,
            String
        }
		public SortOrder order=SortOrder.Ascending;
        public ColumnTypes enumcolumnType;
		/// <summary>
		/// Defaults to false, so an instance made with the parameterless constructor sorts
		/// descending, and enumcolumnType keeps its zero value DataTime on column 0.
		/// </summary>
		public bool sort_b =false;

		private int col;
		public ListViewItemComparer()
		{
			col=0;
		}
		
		public ListViewItemComparer(int column,ColumnTypes columnType,bool sort)
		{
			// Used directly as a SubItems index; an index beyond an item's subitems makes Compare
			// throw ArgumentOutOfRangeException.
			col=column;
            sort_b = sort;
            enumcolumnType = columnType;
		}

		//继承IComparer的Compare方法
		public int Compare(object x,object y)
		{
            // Every branch casts both arguments to ListViewItem, so any other object throws
            // InvalidCastException.
            if (sort_b)
            {
                switch (enumcolumnType)//根据输入值确定排序方法
                {
                    case ColumnTypes.DataTime:
                        {
                            // Convert.ToDateTime parses with the current culture, and text that
                            // does not parse throws FormatException.
                            DateTime dx = Convert.ToDateTime(((ListViewItem)x).SubItems[col].Text);
                            DateTime dy = Convert.ToDateTime(((ListViewItem)y).SubItems[col].Text);
                            return dx.CompareTo(dy);
                        }
                    case ColumnTypes.Number:
                        {
                            // Convert.ToInt32 of a null Tag gives 0, so an item without a Tag
                            // sorts as zero.
                            int iNumberDesc1 = Convert.ToInt32(((ListViewItem)x).SubItems[col].Tag);
                            int iNumberDesc2 = Convert.ToInt32(((ListViewItem)y).SubItems[col].Tag);
                            return iNumberDesc1.CompareTo(iNumberDesc2);
                        }
                    case ColumnTypes.String:
                        // string.Compare is culture-sensitive.
                        return string.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
                    default:
                        return string.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text); 
                }
            }
            else
            { 
                switch(enumcolumnType)//根据输入值确定排序方法
                {
                    case  ColumnTypes.DataTime:
                       {
                           DateTime dx = Convert.ToDateTime(((ListViewItem)x).SubItems[col].Text);
                           DateTime dy = Convert.ToDateTime(((ListViewItem)y).SubItems[col].Text);
                           return dy.CompareTo(dx);
                       }
                    case ColumnTypes.Number:
                        {
                            int iNumberDesc1 = Convert.ToInt32(((ListViewItem)x).SubItems[col].Tag);
                            int iNumberDesc2 = Convert.ToInt32(((ListViewItem)y).SubItems[col].Tag);
                            // Descending order comes from swapping operands: with Tags 3 and 7,
                            // 7.CompareTo(3) is 1, so the item tagged 3 goes after the one tagged
                            // 7.
                            return iNumberDesc2.CompareTo(iNumberDesc1);
                        }
                    case ColumnTypes.String:
                        return string.Compare(((ListViewItem)y).SubItems[col].Text,((ListViewItem)x).SubItems[col].Text);
                    default:
                        return string.Compare(((ListViewItem)y).SubItems[col].Text,((ListViewItem)x).SubItems[col].Text); 
                }
            }
		}
	} 
}
