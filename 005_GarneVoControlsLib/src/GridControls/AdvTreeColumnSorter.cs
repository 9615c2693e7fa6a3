/*
 * Event-argument classes for the related-email tree grid, plus an IComparer that orders its tree
 * nodes by the text of one cell. Each request class passes an entry ID and a store ID straight to
 * its base. Other classes carry no data or an error type and description. Before a sort calls
 * Compare, the sorter needs its column index, order and data type set through its properties.
 * Cells are read as integers or dates when the data type asks for it; otherwise they are compared
 * as text with reply and forward prefixes removed.
 */
using System;
using System.Collections;
using DevComponents.AdvTree;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace GarneVo.ControlsLib.GridControls
{

    /// <summary>
    /// Adds no members of its own; the two IDs go unchanged to the base constructor, as in each
    /// request class below.
    /// </summary>
    public class RequestOpenRelatedEmailEventArgs : AdvTreeGridSingleEmailEventArgs
    {
        public RequestOpenRelatedEmailEventArgs(string entryID, string storeID)
            : base(entryID, storeID)
        { }
    }


    public class RequestPrintRelatedEmailEventArgs : AdvTreeGridSingleEmailEventArgs
    {
        public RequestPrintRelatedEmailEventArgs(string entryID, string storeID)
            : base(entryID, storeID)
        { }
    }



    /// <summary>
    /// 弹出始发邮件
    /// </summary>
    public class RequestPopuOutStarterRelatedEmailEventArgs : AdvTreeGridSingleEmailEventArgs
    {
        public RequestPopuOutStarterRelatedEmailEventArgs(string entryID, string storeID)
            : base(entryID, storeID)
        { }
    }


    /// <summary>
    /// 弹出主题左单邮件
    /// </summary>
    public class RequestPopuOutSubjectLineRelatedEmailEventArgs : AdvTreeGridSingleEmailEventArgs
    {
        public RequestPopuOutSubjectLineRelatedEmailEventArgs(string entryID, string storeID)
            : base(entryID, storeID)
        { }
    }


    /// <summary>
    /// 弹出始发邮件左或主题左单邮件
    /// </summary>
    public class RequestPopuOutStarterOrSubjectLineRelatedEmailEventArgs : AdvTreeGridSingleEmailEventArgs
    {
        public RequestPopuOutStarterOrSubjectLineRelatedEmailEventArgs(string entryID, string storeID)
            : base(entryID, storeID)
        { }
    }





    /// <summary>
    /// 请求转发邮件信息参数
    /// </summary>
    public class RequestForwardRelatedEmailEventArgs : AdvTreeGridSingleEmailEventArgs
    {
        public RequestForwardRelatedEmailEventArgs(string entryID, string storeID)
            : base(entryID, storeID)
        { }
    }


    /// <summary>
    /// 异步删除邮件事件参数,
    /// 类中包含的相关邮件已经删除状态
    /// </summary>
    public class DelComplatedRelatedEmailEventArgs : EventArgs
    {
        /// <summary>
        /// Has no fields, so a handler learns only that the deletion finished.
        /// </summary>
        public DelComplatedRelatedEmailEventArgs()
        { }
    }

    /// <summary>
    /// 操作发生错误事件
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Both properties are plain get/set with no checks, so the description stays null until
        /// set.
        /// </summary>
        private RelatedEmailAdvTreeGrid.OperationErrorTypes _errorType;
        private string _errorDescription;

        public RelatedEmailAdvTreeGrid.OperationErrorTypes ErrorType
        {
            get { return _errorType; }
            set { _errorType = value; }
        }

        public string ErrorDescription
        {
            get { return _errorDescription; }
            set { _errorDescription = value; }
        }
    }

    /// <summary>
	/// 自定义控件RelatedEmailAdvTreeGrid的TreeGridNodeCell的排序类
	/// </summary>
	public class AdvTreeColumnSorter : IComparer
	{
        //数据类型
        public enum ColumnType { String = 0, Int, DateTime };

        /// <summary>
        /// Index into Node.Cells; Compare does not check it against the cell count.
        /// </summary>
        private int ColumnToSort;//要排序的树控件列

		private SortOrder OrderOfSort;//排序顺序

        /// <summary>
        /// Not set in the constructor, so it starts as String (enum value 0).
        /// </summary>
        private ColumnType DataTypeOfColumn;

		/// <summary>
		/// Compares strings without regard to case, using the current culture.
		/// </summary>
		private CaseInsensitiveComparer ObjectCompare;//不区分大小写比较类

		//分类构造函数
		public AdvTreeColumnSorter()
		{
			// With Order left at None, Compare returns 0 for every pair until Order is set.
			ColumnToSort = 0;
			OrderOfSort = SortOrder.None;
			ObjectCompare = new CaseInsensitiveComparer();
		}

        /// <summary>
        /// 如果第一个对象小于第二个对象，则返回 -1；
        /// 如果两个对象相等，则返回 0；
        /// 如果第一个对象大于第二个对象，则返回 1。
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
		public int Compare(Object x, Object y)
		{ 
			int compareResult;

            // Both arguments are read as Node; any other object becomes null here.
            Node nodeX = x as Node;
            Node nodeY = y as Node;

            object objectX, objectY;
            if (DataTypeOfColumn == ColumnType.Int)
            {
                // If either cell fails to parse, both fall back to text, so a pair is never mixed.
                // "9" against "10" gives 9 < 10 as numbers, but "10" sorts before "9" as text.
                try
                {
                    objectX = Convert.ToInt64(nodeX.Cells[ColumnToSort].Text);
                    objectY = Convert.ToInt64(nodeY.Cells[ColumnToSort].Text);
                }
                catch
                {
                    objectX = nodeX.Cells[ColumnToSort].Text;
                    objectY = nodeY.Cells[ColumnToSort].Text;
                }
            }
            else if (DataTypeOfColumn == ColumnType.DateTime)
            {
                try
                {
                    // Convert.ToDateTime parses with the current culture. A failure in either cell
                    // again drops the pair to text comparison.
                    objectX = Convert.ToDateTime(nodeX.Cells[ColumnToSort].Text);
                    objectY = Convert.ToDateTime(nodeY.Cells[ColumnToSort].Text);
                }
                catch
                {
                    objectX = nodeX.Cells[ColumnToSort].Text;
                    objectY = nodeY.Cells[ColumnToSort].Text;
                }
            }
            else
            {
                objectX = nodeX.Cells[ColumnToSort].Text;
                objectY = nodeY.Cells[ColumnToSort].Text;

                // This pattern is not anchored and is rebuilt on every call. It removes each
                // prefix followed by a colon (ASCII or full-width) or by spaces and tabs, ignoring
                // case. For example, "Re: Fw：Hello" becomes "Hello", and "more info" becomes
                // "moinfo".
                Regex Regex_cn = new Regex(@"(" + GetSubjectHeader() + @")[ \t]*([:：]|[ \t]+)[\t ]*", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                objectX = Regex_cn.Replace(objectX.ToString(), "");
                objectY = Regex_cn.Replace(objectY.ToString(), "");
            }

            // 比较两个对象的值
            compareResult = ObjectCompare.Compare(objectX, objectY);
            // 判断排序顺序
            if (OrderOfSort == SortOrder.Ascending)
            {
               return compareResult;
            }
            else if (OrderOfSort == SortOrder.Descending)
            {
                // Negating the result reverses the order. With equal values, 0 stays 0.
                return -compareResult;
            }
            else
            {
                return 0; //目前是不排序
            }
		}

		//获取或设置按照哪一列排序
		public int SortColumn
		{
			set
			{
                ColumnToSort = value;
			}
			get
			{
                return ColumnToSort;
			}
		}

		//获取或设置按照哪一各种方式排序
		public SortOrder Order
		{
			set
			{
                OrderOfSort = value;
			}
			get
			{
                return OrderOfSort;
			}
		}

        public ColumnType ColumnDataType
        {
            set
            {
                DataTypeOfColumn = value;
            }
            get
            {
                return DataTypeOfColumn;
            }
        }

        private string GetSubjectHeader()
        {
            try
            {
                // The alternatives are pasted into the regex unescaped, so a new prefix that
                // contains regex metacharacters would change the pattern.
                return "cc|fw|转发|re|重发|答复";
            }
            catch
            {
                throw;
            }
        }
    }

}
