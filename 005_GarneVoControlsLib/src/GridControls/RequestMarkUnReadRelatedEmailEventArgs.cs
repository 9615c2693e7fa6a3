/*
 * Cancellable event data for marking related emails as unread, holding the DevComponents node
 * collection involved, in the same shape as the mark-read arguments.
 */
using System;
using DevComponents.AdvTree;

namespace GarneVo.ControlsLib.GridControls
{
    public class RequestMarkUnReadRelatedEmailEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Starts false and changes only through the setter; the constructor fills Nodes alone.
        /// </summary>
        private bool _cancel;
        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
                 
        private NodeCollection _nodes;
        public NodeCollection Nodes
        {
            get { return _nodes; }
            set { _nodes = value; }
        }

        #endregion
        
        public RequestMarkUnReadRelatedEmailEventArgs(NodeCollection nodes)
        {
            _nodes = nodes;
        }
    }
}
