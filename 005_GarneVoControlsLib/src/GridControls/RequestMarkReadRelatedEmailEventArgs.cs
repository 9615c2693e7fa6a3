/*
 * Cancellable event data for marking related emails as read, carrying the DevComponents node
 * collection involved.
 */
using System;
using DevComponents.AdvTree;

namespace GarneVo.ControlsLib.GridControls
{
    public class RequestMarkReadRelatedEmailEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Starts false; the constructor sets only Nodes, so Cancel changes only through its
        /// setter.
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
        
        public RequestMarkReadRelatedEmailEventArgs(NodeCollection nodes)
        {
            _nodes = nodes;
        }
    }
}
