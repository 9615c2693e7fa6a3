/*
 * Orders participant tree nodes for sorting. Nodes are grouped by ImageIndex, highest first, and
 * within a group by Text without regard to case.
 */
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;

using DevComponents.AdvTree;

namespace GarneVo.ControlsLib.GridControls
{
    /// <summary>
    /// 联系人树型列表对比器
    /// </summary>
    public class ParticipantAdvTreeGridComparer : IComparer 
    {
        /// <summary>
        /// Compares the Text strings case-insensitively under the current culture, and also
        /// compares the boxed ImageIndex integers.
        /// </summary>
        private System.Collections.CaseInsensitiveComparer ObjectCompare;
        
        /// <summary>
        /// 联系人树型列表对比器构造
        /// </summary>
        public ParticipantAdvTreeGridComparer()
        {
            ObjectCompare = new System.Collections.CaseInsensitiveComparer();
        }

        /// <summary>
        /// 对比函数
        /// </summary>
        /// <param name="x">树型列表节点对象</param>
        /// <param name="y">树型列表节点对象</param>
        public int Compare(object x, object y)
        {
            int result = 0;
            // Both arguments must be Node instances; anything else throws InvalidCastException.
            Node a = (Node)x;
            Node b = (Node)y;
            if (a.ImageIndex == b.ImageIndex)
            {
                object ax = a.Text;
                object bx = b.Text;
                result = ObjectCompare.Compare(ax, bx);
            }
            else
            {
                object ax = a.ImageIndex;
                object bx = b.ImageIndex;
                // The arguments are swapped so the higher index sorts first: ImageIndex 5 comes
                // before 2, while "alice" and "Alice" compare equal.
                result = ObjectCompare.Compare(bx, ax);
            }
            return result;
        }
    }
}
