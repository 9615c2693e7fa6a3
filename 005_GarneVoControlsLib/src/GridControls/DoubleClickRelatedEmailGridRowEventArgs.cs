/*
 * Event data for a double-clicked row in the related-email grid, adding the row index and tree
 * node to the inherited entry and store IDs.
 */
using DevComponents.AdvTree;

namespace GarneVo.ControlsLib.GridControls
{
    public class DoubleClickRelatedEmailGridRowEventArgs : AdvTreeGridSingleEmailEventArgs
    {
        #region Properties

        /// <summary>
        /// Not set by the constructor: RowIndex defaults to 0 and CurrentNode to null until the
        /// code raising the event assigns them.
        /// </summary>
        private int _RowIndex;
        public int RowIndex
        {
            get { return _RowIndex; }
            set { _RowIndex = value; }
        }

        private Node _currentNode;
        public Node CurrentNode
        {
            get { return _currentNode; }
            set { _currentNode = value; }
        }

        #endregion

        public DoubleClickRelatedEmailGridRowEventArgs(string entryID, string storeID)
            : base(entryID, storeID)
        {
        }
    }
}
