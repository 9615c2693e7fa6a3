/*
 * A WinForms user control that wraps one DevComponents AdvTree, docked to fill its whole area, and
 * gives subclasses a column-sort routine plus designer properties that pass header and grid-line
 * visibility to the inner tree. Each column's sort direction is stored in that column's Tag. The
 * index of the last sorted column is kept so that its arrow image can be cleared when a sort runs
 * again. Column sizing and header text are virtual hooks with empty bodies here.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;

namespace GarneVo.ControlsLib.GridControls
{
    /// <summary>
    /// 列表表格
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class AdvTreeGrid : UserControl
    {
        #region 私有变量

        private System.ComponentModel.IContainer components = null;

        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        /// <summary>
        /// Protected so that derived grids can add columns and nodes themselves and then call
        /// DoColumnSort.
        /// </summary>
        protected DevComponents.AdvTree.AdvTree advTreeGridControl;

        /// <summary>
        /// 是否隐藏表格类头
        /// </summary>
        private bool _columnsVisible = true;
        /// <summary>
        /// 纵线是否可见
        /// </summary>
        private bool _gridColumnLineVisible = true;
        /// <summary>
        /// 横线是否可见
        /// </summary>
        private bool _gridRowLineVisible = true;

        /// <summary>
        /// 当前排序字段索引
        /// </summary>
        private int _sortColumnIndex = -1;
        
        #endregion

        #region 构造方法

        public AdvTreeGrid()
        {
            InitializeComponent();
        }
        #endregion

        #region 方法

        /// <summary>
        /// Reads the column's stored SortOrder from its Tag, or uses Ascending when the Tag is
        /// null, and flips it only when isChangeDirection is true. It writes the order back and
        /// sorts the nodes. For example, if the Tag holds Ascending and isChangeDirection is true,
        /// the order becomes Descending and the down arrow is shown. The first sort of any column
        /// is always ascending. An invalid sortField makes the Columns indexer throw, and the catch
        /// rethrows the exception unchanged.
        /// </summary>
        protected virtual void DoColumnSort(int sortField, AdvTreeColumnSorter.ColumnType sortColumnType, bool isChangeDirection)
        {
            try
            {
                // Removes the arrow from the previously sorted column so that only the newly
                // sorted column shows one.
                if (_sortColumnIndex != -1)
                {
                    advTreeGridControl.Columns[_sortColumnIndex].Image = null;
                }

                System.Windows.Forms.SortOrder order = System.Windows.Forms.SortOrder.Ascending;
                if (advTreeGridControl.Columns[sortField].Tag == null)
                {
                    order = System.Windows.Forms.SortOrder.Ascending;
                }
                else
                {
                    order = (System.Windows.Forms.SortOrder)advTreeGridControl.Columns[sortField].Tag;
                    if (isChangeDirection)//变更排序方式
                    {
                        if (order == System.Windows.Forms.SortOrder.Ascending)
                            order = System.Windows.Forms.SortOrder.Descending;
                        else
                            order = System.Windows.Forms.SortOrder.Ascending;
                    }
                }

                advTreeGridControl.Columns[sortField].Tag = order;

                // Remembered so that the next call can clear this column's arrow.
                _sortColumnIndex = sortField;

                AdvTreeColumnSorter treeSorter = new AdvTreeColumnSorter();
                treeSorter.SortColumn = _sortColumnIndex;
                treeSorter.Order = order;
                treeSorter.ColumnDataType = sortColumnType;
                // The sorter gets the column index, the order and the column data type, which it
                // uses to compare nodes.
                advTreeGridControl.Nodes.Sort(treeSorter);

                // The arrow shows the order just applied: down for Descending, up otherwise.
                if (order == System.Windows.Forms.SortOrder.Descending)
                    advTreeGridControl.Columns[_sortColumnIndex].Image = GarneVo.ControlsLib.Properties.Resources.bullet_arrow_down;
                else
                    advTreeGridControl.Columns[_sortColumnIndex].Image = GarneVo.ControlsLib.Properties.Resources.bullet_arrow_up;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 设置
        /// </summary>
        public virtual void SetAdvTreeColumnSize()
        { 

        }

        /// <summary>
        /// Empty virtual hook that subclasses can override to fill in column header text.
        /// </summary>
        public virtual void InitAdvTreeColumnText()
        {

        }

        /// <summary>
        /// 重写资源回收方法
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose, not from the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 属性

        [System.ComponentModel.Category("AdvTreeGridProperty"),
         System.ComponentModel.Description("表格类头是否可见"),
         System.ComponentModel.DefaultValue(true)]
        public bool ColumnsVisible
        {
            get
            {
                return _columnsVisible;
            }
            set
            {
                _columnsVisible = value;
                // The setter forwards the value to the inner tree at once. The initial true
                // matches DefaultValue, so the designer does not serialize an unchanged setting.
                advTreeGridControl.ColumnsVisible = _columnsVisible;
            }
        }

        [System.ComponentModel.Category("AdvTreeGridProperty"),
         System.ComponentModel.Description("表格竖线是否可见"),
         System.ComponentModel.DefaultValue(true)]
        public bool GridColumnLineVisible
        {
            set
            {
                _gridColumnLineVisible = value;
                advTreeGridControl.GridColumnLines = _gridColumnLineVisible;
            }
            get
            {
                return _gridColumnLineVisible;
            }
        }


        [System.ComponentModel.Category("AdvTreeGridProperty"),
         System.ComponentModel.Description("表格横是否可见"),
         System.ComponentModel.DefaultValue(true)]
        public bool GridRowLineVisible
        {
            set
            {
                _gridRowLineVisible = value;
                advTreeGridControl.GridRowLines = _gridRowLineVisible;
            }
            get
            {
                return _gridRowLineVisible;
            }
        }


        #endregion

        #region 事件处理
        /// <summary>
        /// Designer-style setup that creates the tree, its node connector and its node style.
        /// BeginInit/EndInit and SuspendLayout/ResumeLayout apply the settings in one batch.
        /// </summary>
        private void InitializeComponent()
        {
            this.advTreeGridControl = new DevComponents.AdvTree.AdvTree();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            ((System.ComponentModel.ISupportInitialize)(this.advTreeGridControl)).BeginInit();
            this.SuspendLayout();
            // 
            // advTreeGridControl
            // 
            this.advTreeGridControl.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advTreeGridControl.AllowDrop = true;
            this.advTreeGridControl.BackColor = System.Drawing.SystemColors.Window;
            this.advTreeGridControl.BackgroundStyle.Class = "TreeBorderKey";
            this.advTreeGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advTreeGridControl.Location = new System.Drawing.Point(0, 0);
            this.advTreeGridControl.Name = "advTreeGridControl";
            this.advTreeGridControl.NodesConnector = this.nodeConnector1;
            this.advTreeGridControl.NodeStyle = this.elementStyle1;
            this.advTreeGridControl.PathSeparator = ";";
            this.advTreeGridControl.SelectionBoxStyle = DevComponents.AdvTree.eSelectionStyle.None;
            this.advTreeGridControl.Size = new System.Drawing.Size(524, 181);
            this.advTreeGridControl.Styles.Add(this.elementStyle1);
            this.advTreeGridControl.TabIndex = 0;
            this.advTreeGridControl.Text = "advTree1";
            this.advTreeGridControl.SizeChanged += new System.EventHandler(this.advTreeGridControl_SizeChanged);
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // AdvTreeGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.advTreeGridControl);
            this.Name = "AdvTreeGrid";
            this.Size = new System.Drawing.Size(524, 181);
            ((System.ComponentModel.ISupportInitialize)(this.advTreeGridControl)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Attached to the inner tree's SizeChanged event in InitializeComponent, and its body is
        /// empty.
        /// </summary>
        private void advTreeGridControl_SizeChanged(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
