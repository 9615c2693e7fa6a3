/*
 * Event data for a single-clicked row in the related-email grid, adding the row index and tree
 * node to the inherited entry and store IDs.
 */
using DevComponents.AdvTree;

namespace GarneVo.ControlsLib.GridControls
{
    public class SingleClickRelatedEmailGridRowEventArgs : AdvTreeGridSingleEmailEventArgs
    {
        #region Properties

        /// <summary>
        /// The constructor leaves these unset, so RowIndex reads 0 and CurrentNode null until the
        /// code raising the event fills them.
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

        public SingleClickRelatedEmailGridRowEventArgs(string entryID, string storeID)
            : base(entryID, storeID)
        {
        }
    }
}
