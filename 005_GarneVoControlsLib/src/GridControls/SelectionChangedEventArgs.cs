/*
 * Selection-change data made of the inherited entry and store IDs plus the selected tree node.
 */
using DevComponents.AdvTree;

namespace GarneVo.ControlsLib.GridControls
{
    public class SelectionChangedEventArgs : AdvTreeGridSingleEmailEventArgs
    {
        #region Properties

        /// <summary>
        /// Null until assigned, since the constructor passes only the IDs to the base.
        /// </summary>
        private Node _currentNode;
        public Node CurrentNode
        {
            get { return _currentNode; }
            set { _currentNode = value; }
        }

        #endregion

        public SelectionChangedEventArgs(string entryID, string storeID)
            : base (entryID,storeID)
        {
        }
    }
}
