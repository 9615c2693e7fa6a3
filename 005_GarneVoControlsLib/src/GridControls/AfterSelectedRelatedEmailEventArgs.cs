/*
 * Event data for a related email after it is selected, adding a row index and a tree node to the
 * inherited entry and store IDs.
 */
using DevComponents.AdvTree;

namespace GarneVo.ControlsLib.GridControls
{
    public class AfterSelectedRelatedEmailEventArgs : AdvTreeGridSingleEmailEventArgs
    {
        #region Properties

        /// <summary>
        /// The constructor sets only the IDs, so RowIndex stays 0 and CurrentNode stays null until
        /// they are assigned afterwards.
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

        public AfterSelectedRelatedEmailEventArgs(string entryID, string storeID)
            : base(entryID, storeID)
        {
        }
    }
}
